/*
 * Makes an interactable entity explode, with all arming and detonation decided on the authority
 * peer. A networked flag arms the object when it is thrown and disarms it when it is picked up.
 * The explode activation detonates only an armed object. A plain drop with a positive
 * AutoTriggerDelay schedules a wait job. If the object is still unarmed when that job fires, the
 * job pushes the body in a random direction and detonates it.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableExplosionComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public InteractableComponent InteractableComponent;
	[Export] public MaterialConfig MaterialConfig;
	[Export] public float Radius = 3f;
	[Export] public ActivationStrategy ExplodeActivation;
	[Export] public float DetonationDamage = 500f;
	/// <summary>
	/// Zero or below disables the timed detonation after a plain drop. The default of -1 means no
	/// wait job is ever scheduled.
	/// </summary>
	[Export] public float AutoTriggerDelay = -1f;
	[Export] public float AutoTriggerForce = 20f;

	/// <summary>
	/// Registered reliably on ready. It is set by a throw or by detonation and cleared by a
	/// pick-up.
	/// </summary>
	private NetworkVarBool _triggered = new(false);
	private float _startGravityScale;
	private JobHandle _detonateJob;

	public void OnReady() 
	{
		Entity.NetworkComponent.RegisterVar(_triggered, NetworkMessageSendOption.Reliable);

		ExplodeActivation = ExplodeActivation.Instantiate(Entity, InteractableComponent, (entity, activation) => 
		{
			if (Entity.NetworkComponent.HasAuthority())
			{
				// An object that was dropped without being thrown stays unarmed, so activating it
				// does nothing.
				if (_triggered.Value) 
				{
					TriggerExplosion();
				}
			}
		});

		InteractableComponent.OnDropped += (component, holderComponent, thrown) => 
		{
			if (Entity.NetworkComponent.HasAuthority()) 
			{
				if (thrown)
				{
					_triggered.Value = true;
				}
			} 

			if (Entity.NetworkComponent.HasAuthority() &&
				AutoTriggerDelay > 0f &&
				!thrown) 
			{
				// Cancelling first makes a repeated drop restart the countdown instead of running
				// two timers.
				Job.Cancel(ref _detonateJob);

				_detonateJob = WaitJob.Create((j) => 
				{
					if (this.IsValid()) 
					{
						// An object that was already armed by a throw in the meantime is not
						// detonated by the timer.
						if (!_triggered.Value) 
						{
							var body = GetEntity<RigidBody3D>();
							if (body.IsValid()) 
							{
								Vector3 dir = Vector3.Zero;
								// Each axis is random in [-1, 1], so the push reaches at most
								// √3 × 20 ≈ 34.6 at the default force.
								dir.X = (float)GD.RandRange(-1.0, 1.0);
								dir.Y = (float)GD.RandRange(-1.0, 1.0);
								dir.Z = (float)GD.RandRange(-1.0, 1.0);

								body.ApplyCentralImpulseSafe(dir * AutoTriggerForce); 

								TriggerExplosion();
							}
						}
					}
				}, AutoTriggerDelay);
			}
		};

		InteractableComponent.OnPickedUp += (component, holderComponent) => 
		{
			if (Entity.NetworkComponent.HasAuthority()) 
			{
				_triggered.Value = false;
				Job.Cancel(ref _detonateJob);
			}
		};
	}

	private void TriggerExplosion() 
	{
		if (Entity.NetworkComponent.HasAuthority()) 
		{
			// Stops ownership from moving away from this peer once detonation starts.
			Entity.NetworkComponent.CanChangeOwner = false;

			// Needed for the timed path, which reaches this point while the flag is still false.
			_triggered.Value = true;

			Node3D node = GetEntity<Node3D>();
			ExplosionManager.Instance.SpawnExplosionInNetwork(node.GlobalPosition, Radius, DetonationDamage, 1f, MaterialConfig, false);
		}
	}

	public void OnDestroy()
	{
		ExplodeActivation.CleanupIfNotNull();
	}
}
