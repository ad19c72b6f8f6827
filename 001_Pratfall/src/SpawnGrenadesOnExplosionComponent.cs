/*
 * Splits an exploding rigid body into several networked grenades. OnStart subscribes to the
 * entity's explosion event and records the normal of each new contact in _lastNormal. On
 * explosion, every peer plays SplitSound, but only the peer with authority spawns Amount grenades.
 * Each grenade is launched along a random direction that is bent toward the last contact normal
 * whenever one has been recorded.
 */
using Godot;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class SpawnGrenadesOnExplosionComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public PackedScene GrenadeScene;
	[Export] public int Amount = 3;
	[Export] public float Spread = 0.5f;
	[Export] public float Power;
	[Export] public AudioClip SplitSound;

	/// <summary>
	/// Stays zero until the first contact, which turns off the bias toward a surface normal.
	/// </summary>
	private Vector3 _lastNormal;

	public void OnStart()
	{
		Entity.ExplosionComponent.OnExplosion += OnExplosion;
		Entity.ContactListenerComponent.OnNewContact += (contact) =>
		{
			_lastNormal = contact.Normal;
		};
	}

	private void OnExplosion(ExplosionComponent obj)
	{
		var entity = this.GetEntity<RigidBody3DEntity>();
		SplitSound.Play(entity.GlobalPosition);

		if (Entity.NetworkComponent.HasAuthority())
		{
			for (int i = 0; i < Amount; i++)
			{
				// Each axis is drawn from -1 to 1 and the vector is normalized, giving a random
				// unit direction.
				Vector3 direction = Vector3.Zero;
				direction.X = (float)GD.RandRange(-1.0, 1.0);
				direction.Y = (float)GD.RandRange(-1.0, 1.0);
				direction.Z = (float)GD.RandRange(-1.0, 1.0);
				direction = direction.Normalized();

				if (!_lastNormal.IsZeroApprox())
				{
					// Spread scales the random part against the unit normal: with normal (0,1,0),
					// random (1,0,0) and Spread 0.5, the sum (0.5,1,0) normalizes to about
					// (0.45,0.89,0).
					direction = _lastNormal + direction * Spread;
					direction = direction.Normalized();
				}

				SpawnGrenade(direction);
			}
		}

	}

	private void SpawnGrenade(Vector3 direction)
	{
		var entity = this.GetEntity<RigidBody3DEntity>();
		var result = Network.ComponentManager.SpawnNetworkPrefab(GrenadeScene, null);
		var body = result.RootNode as RigidBody3D;
		// Places the grenade 0.2 units out from the exploding body along its launch direction. The
		// impulse is direction times Power, so the default Power of 0 gives no push.
		body.GlobalPosition = entity.GlobalPosition + direction * 0.2f;

		body.ApplyCentralImpulseSafe(direction * Power);
	}
	#region IComponent

	public IEntity Entity { get { return EcsHelper.GetEntityRef(ref __internalEntity, this); } }
	public T GetEntity<T>() where T : class { return EcsHelper.CastEntityTo<T>(Entity); }
	public ComponentType GetComponentType() { return ComponentType.SpawnGrenadesOnExplosionComponent; }
	public void RegisterComponent() { EcsHelper.RegisterComponent(this); }

	private IEntity __internalEntity;

	#endregion

	#region ILifecycleHandler

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() { return LifecycleUpdateType.None; }
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) { LifecycleHelper.ProcessNotification(this, this, what); }
	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}
	#endregion
}
