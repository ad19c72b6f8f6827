/*
 * Tracks whether an entity is dead in a boolean network variable and turns changes into effects:
 * becoming true plays the death clip at the entity's position and raises OnDeath, and becoming
 * false raises OnResurrect. Kill and Resurrect only write the variable, guarded by CanDie and
 * CanResurrect. When IsNetworked is set, OnReady registers the variable with the entity's
 * NetworkComponent.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DeathComponent : Node, IComponent, ILifecycleHandler
{
	[ExportGroup("Settings")]
	[Export] public bool CanDie = true;
	[Export] public bool CanResurrect = true;
	[Export] public bool IsNetworked = true;
	[Export] public AudioClip DeathClip;

	public System.Action OnDeath;
	public System.Action OnResurrect;

	private readonly NetworkVarBool _isDead = new(false);

	public void OnReady()
	{
		if (IsNetworked)
		{
			Entity.NetworkComponent.RegisterVar(_isDead);
		}
		else
		{
			// Left unregistered, the variable has its network-component error emission switched
			// off.
			_isDead.EmitNetworkComponentError = false;
		}

		// One handler covers both directions; the early return keeps a death from also raising
		// OnResurrect.
		_isDead.OnValueChanged += (bool newValue) =>
		{
			if (newValue)
			{
				var node3D = GetEntity<Node3D>();
				DeathClip.Play(node3D.GlobalPosition);
				OnDeath?.Invoke();
				return;
			}

			OnResurrect?.Invoke();
		};
	}

	private void OnMissionStart()
	{
		if (IsDead())
		{
			// Only a non-networked instance or the one holding authority writes the flag.
			if (!IsNetworked || Entity.NetworkComponent.HasAuthority())
			{
				Resurrect();
			}
		}
	}

	private void OnMissionEnd(bool obj)
	{
		if (IsDead())
		{
			if (!IsNetworked || Entity.NetworkComponent.HasAuthority())
			{
				Resurrect();
			}
		}
	}

	public void Kill()
	{
		// This is a no-op when the entity is already dead or death is disabled, so repeated calls
		// write nothing.
		if (_isDead.Value || !CanDie)
		{
			return;
		}

		_isDead.Value = true;
	}

	public void Resurrect()
	{
		if (!_isDead.Value || !CanResurrect)
		{
			return;
		}

		_isDead.Value = false;
	}

	public bool IsDead()
	{
		return _isDead.Value;
	}

	public override void _Notification(int what) => ProcessNotification(what);

	//<IComponent>//
	private IEntity _internalEntity;
	public IEntity Entity => EcsHelper.GetEntityRef(ref _internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.DeathComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);
	//</IComponent>//

	//<ILifecycleHandler>//
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
	//</ILifecycleHandler>//
}
