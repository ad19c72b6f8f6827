/*
 * Starts and stops a 3D audio player in response to an InteractableComponent, using two exported
 * ActivationStrategy values as triggers. OnReady binds each strategy to this entity and the
 * interactable, with a callback that plays or stops AudioPlayer. OnDestroy then calls
 * CleanupIfNotNull on both strategies.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableAudioPlayerComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public InteractableComponent InteractableComponent;
	[Export] public AudioStreamPlayer3D AudioPlayer;
	[Export] public ActivationStrategy StartAudioPlayerActivation;
	[Export] public ActivationStrategy StopAudioPlayerActivation;
	
	/// <summary>
	/// EcsHelper receives __internalEntity by reference, so it can read or set that field when
	/// resolving the entity.
	/// </summary>
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	private IEntity __internalEntity;

	public void OnReady()
	{
		// The field is overwritten with what Instantiate returns, so after OnReady it holds that
		// result rather than the exported value. The callback ignores its entity and activation
		// arguments.
		StartAudioPlayerActivation = StartAudioPlayerActivation.Instantiate(Entity, InteractableComponent, 
			(entity, activation) =>
		{
			AudioPlayer.Play();
		});
		StopAudioPlayerActivation = StopAudioPlayerActivation.Instantiate(Entity, InteractableComponent, 
			(entity, activation) =>
		{
			AudioPlayer.Stop();
		});
	}

	/// <summary>
	/// This acts on the values OnReady stored in these fields.
	/// </summary>
	public void OnDestroy()
	{
		StartAudioPlayerActivation.CleanupIfNotNull();
		StopAudioPlayerActivation.CleanupIfNotNull();
	}
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.InteractableAudioPlayerComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent<InteractableAudioPlayerComponent>(this);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
	public override void _Notification(int what) => ProcessNotification(what);
}
