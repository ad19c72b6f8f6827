/*
 * Attaches a physics-driven player to a zipline segment and pulls it along. StartZipline projects
 * a point in front of the camera onto the line to pick a starting distance, then turns off
 * movement input and gravity. OnPhysicsUpdate runs only where the entity has network authority: it
 * advances that distance toward the lower end and pulls the Anchor toward the matching point with
 * a force, then damps and caps velocity. StopZipline restores input and gravity; it runs on jump,
 * on a fresh interact press, on ragdolling, or before a new zipline is attached. A reliably
 * replicated running flag switches the audio and particles.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ZiplineUserComponent : Node3D, IComponent, ILifecycleHandler
{
	public ZiplineComponent CurrentZipline => _zipline;

	[Export] public Node3D Anchor;

	[Export] public AudioStreamPlayer3D ZiplineAudioPlayer;
	[Export] public float Speed = 5;
	[Export] public float PullForce = 300;
	[Export] public float Dampening = 10;
	[Export] public float MaxSpeed = 3;
	[Export] public float MaxDistanceForProgress = 3;
	[Export] public GpuParticles3D ZipParticles;
	
	private ZiplineComponent _zipline;
	private float _progress;
	private Vector3 _anchorOffset;
	private float _length;
	private bool _releasedInteractAction;
	
	private NetworkVarBool _isRunning = new NetworkVarBool(false);
	
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_isRunning, NetworkMessageSendOption.Reliable);
		_isRunning.OnValueChanged += (b) =>
		{
			if (b)
			{
				ZiplineAudioPlayer.Play();
			}
			else
			{
				ZiplineAudioPlayer.Stop();
			}

			ZipParticles.Emitting = b;
		};
	}

	public void OnStart()
	{
		var rigidbody = GetEntity<RigidBody3D>();
		// Captured once, this offset runs from the Anchor to the body and is reused by
		// IsFreeAtPosition to raycast from a line point to where the body would hang.
		_anchorOffset = rigidbody.GlobalPosition - Anchor.GlobalPosition;
		
		Entity.RagdollComponent.OnRagdollChanged += (b) =>
		{
			if (b)
			{
				if (_zipline != null)
				{
					StopZipline();
				}
			}
		};
	}

	public void StartZipline(ZiplineComponent zipline)
	{
		// Detaching first resets input, gravity and the running flag before the new zipline takes
		// over.
		if (_zipline != null)
		{
			StopZipline();
		}
		_zipline = zipline;

		Entity.FirstPersonMovementComponent.ProcessMovementInput = false;

		// Godot cameras look along -Z, so subtracting Basis.Z places this point 1.5 units ahead of
		// the view.
		var camPoint = Entity.FirstPersonMovementComponent.Camera.GlobalPosition -
		               Entity.FirstPersonMovementComponent.Camera.GlobalBasis.Z * 1.5f;
		
		_progress = ClosestProgressOnLine(_zipline.StartPosition.Value, _zipline.EndPosition.Value, camPoint);
		_progress = Mathf.Clamp(_progress, 0f, 1f);
		_length = (_zipline.StartPosition.Value - _zipline.EndPosition.Value).Length();
		// Progress is kept in world units along the line, not as a fraction. For example, a
		// fraction of 0.3 on a 10-unit line becomes 3.
		_progress *= _length;
		
		_isRunning.Value = true;
		var rigidBody = GetEntity<RigidBody3D>();
		rigidBody.LinearVelocity = Vector3.Zero;
		// With gravity off, only the pull force holds the player on the line.
		rigidBody.GravityScale = 0;
		
		Entity.PlayerFallDamageComponent.ResetFallDamage();
		_releasedInteractAction = false;
	}

	private bool IsFreeAtPosition(float progress)
	{
		var progressPosition = (_zipline.StartPosition.Value + (_zipline.EndPosition.Value - _zipline.StartPosition.Value).Normalized() * progress);
		
		if (PhysicsHelper.RaycastGround(GetWorld3D().DirectSpaceState, progressPosition, progressPosition + _anchorOffset, out Vector3 contactPoint, out Vector3 contactNormal, out Node contactCollider))
		{
			return false;
		}
		
		return true;
	}
	
	public void StopZipline()
	{
		_zipline = null;
		Entity.FirstPersonMovementComponent.ProcessMovementInput = true;
		var rigidBody = GetEntity<RigidBody3D>();
		rigidBody.LinearVelocity = Vector3.Zero;
		rigidBody.GravityScale = 1;
		_isRunning.Value = false;
	}

	public void OnPhysicsUpdate(double delta)
	{
		if (!Entity.NetworkComponent.HasAuthority())
		{
			return;
		}
		
		if (_zipline == null)
		{
			return;
		}

		if (Input.IsActionPressed(InputActions.Jump))
		{
			StopZipline();
			Entity.FirstPersonMovementComponent.Jump();
			return;
		}
		
		// StartZipline clears the flag, so the press that attached the player cannot also detach
		// it. At least one physics tick without a fresh press must pass first.
		if (Input.IsActionJustPressed(InputActions.Interact))
		{
			if (_releasedInteractAction)
			{
				StopZipline();
				return;
			}
		}
		else
		{
			_releasedInteractAction = true;
		}

		var downHill = _zipline.StartPosition.Value.Y > _zipline.EndPosition.Value.Y;
		float dir = downHill ? 1 : -1;
		
		// Progress only advances while the Anchor is close to its target point, so the target
		// cannot run away from a lagging player.
		if (GetProgressPosition(_progress).DistanceTo(Anchor.GlobalPosition) < MaxDistanceForProgress)
		{
			_progress += dir * (float)delta * Speed;	
		}
		
		var distance = _zipline.StartPosition.Value.DistanceTo(_zipline.EndPosition.Value);
		_progress = Mathf.Clamp(_progress, 0, distance);

		// Reaching the end only silences audio and particles; the player stays attached until
		// jumping or interacting.
		if (_progress >= distance)
		{
			_isRunning.Value = false;
		}

		var posDiff = GetProgressPosition(_progress) - Anchor.GlobalPosition;
		var len = posDiff.Length();
		// The force grows with the square of the gap. A 0.5-unit gap with PullForce 300 gives 0.25
		// × 300 = 75 toward the point.
		var calculatedForce = (posDiff.Normalized() * len * len) * PullForce;

		var rigidBody = GetEntity<RigidBody3D>();
		rigidBody.ApplyCentralForceSafe(calculatedForce);
		DampLinearMovement(delta);

		if (rigidBody.LinearVelocity.LengthSquared() > MaxSpeed * MaxSpeed)
		{
			rigidBody.LinearVelocity = rigidBody.LinearVelocity.Normalized() * MaxSpeed;
		}
	}

	private Vector3 GetProgressPosition(float p)
	{
		return (_zipline.StartPosition.Value + (_zipline.EndPosition.Value - _zipline.StartPosition.Value).Normalized() * p);
	}

	private void DampLinearMovement(double delta)
	{
		var rigidBody = GetEntity<RigidBody3D>();
		var linearVelocity = rigidBody.LinearVelocity;
		// Each tick divides velocity by (1 + Dampening·delta). At Dampening 10 and 60 Hz, that
		// divisor is about 1.17. The Y component is then restored, so only horizontal motion is
		// damped.
		linearVelocity /= (1 + Dampening * (float)delta);
		linearVelocity.Y = rigidBody.LinearVelocity.Y;
		rigidBody.LinearVelocity = linearVelocity;
	}
	
	// https://stackoverflow.com/questions/10983872/closest-point-from-a-point-to-a-line
	public static float ClosestProgressOnLine(Vector3 A, Vector3 B, Vector3 P)
	{
		Vector3 AB = B - A;
		float magnitude2 = AB.LengthSquared();

		// A zero-length line has no direction, so 0 is returned instead of dividing by zero.
		if (magnitude2 == 0)
		{
			return 0;
		}
		
		float dot = (P - A).Dot(AB);
		// The result is the projection parameter: 0 at A, 1 at B, and it can fall outside that
		// range. With A=(0,0,0), B=(10,0,0), P=(3,5,0): 30/100 = 0.3.
		return dot / magnitude2;
	}

	/// <summary>
	/// Engine notifications are routed through LifecycleHelper; GetUpdateType reports PhysicUpdate
	/// for this component.
	/// </summary>
	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}
	
	private IEntity __internalEntity;
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.ZiplineUserComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
