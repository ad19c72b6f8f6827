/*
 * Drives a networked enemy that spits projectiles at players. Only the peer with network authority
 * does the work: at a fixed interval it picks the closest living player it can see within the
 * aggro radius, then turns a pivot node toward that player every frame and fires on a timer. Two
 * registered network variables share the aim rotation and whether a target exists. Each shot also
 * sends a spit event, so other peers run the same Shoot method, which for them only plays the
 * sound. OnReady must run before OnUpdate so the variables are registered and the handler is
 * subscribed.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class SpittingEnemyComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export] public Node3D LookParent;
	[Export] public float AggroRadius = 15.0f;
	[Export] public float AggroCheckInterval = 1.0f;
	[Export] public float ShootInterval = 1.0f;
	[Export] public float ShootPower = 10.0f;
	[Export] public float ShootDelay = 3.0f;
	[Export] public PackedScene ProjectileScene;
	[Export] public Node3D ProjectileOrigin;
	[Export] public AudioClip ShootAudio;
	[Export] public AudioClip AlertAudio;
	[Export] public Node3D AggroVisual;

	float _aggroTimer = 0.0f;
	float _shootTimer = 0.0f;
	Player _target = null;

	NetworkVarBool _hasTarget = new NetworkVarBool(false);
	NetworkVarVector3 _rotation = new NetworkVarVector3(Vector3.Zero);

	public void OnReady()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
		Entity.NetworkComponent.RegisterVar(_hasTarget, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_rotation, NetworkMessageSendOption.Reliable);
		// Visibility follows every change of _hasTarget. Rotation is applied only from remote
		// updates, because the authority already sets LookParent itself in LookAtTarget.
		_hasTarget.OnValueChanged += (b) => AggroVisual.Visible = b;
		_rotation.OnRemoteValueChanged += (rotation) => LookParent.GlobalRotation = rotation;
	}

	void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		// On a peer without authority, Shoot skips the sight check and the spawn, so it only plays
		// ShootAudio.
		if (eventId == Constants.EventIdEnemySpit)
			Shoot();
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	public void OnUpdate(double delta)
	{
		// For now the server is handling the spitter

		if (Entity.NetworkComponent.HasAuthority())
		{
			// Check for targets
			_aggroTimer += (float)delta;
			// Resetting to zero drops any overshoot, so target checks run about once per
			// AggroCheckInterval.
			if (_aggroTimer >= AggroCheckInterval)
			{
				_aggroTimer = 0.0f;
				UpdateTarget();
			}

			// A target is kept between checks even if it walks out of range. Here only being valid
			// and alive is tested; line of sight is tested at checks and again in Shoot.
			bool hasTarget = IsValidPlayer(_target);
			_hasTarget.Value = hasTarget;

			if (hasTarget)
			{
				LookAtTarget();

				_shootTimer += (float)delta;
				if (_shootTimer >= ShootInterval)
				{
					// Subtracting keeps the leftover time: with a 1.0 interval, a timer of 1.2
					// becomes 0.2, so the firing rate doesn't drift.
					_shootTimer -= ShootInterval;
					Shoot();
				}
			}
			else
			{
				// With ShootDelay 3 and ShootInterval 1, the timer climbs from -3 to 1, so the
				// first shot comes 4 seconds after a target is acquired.
				_shootTimer = -ShootDelay; // To avoid shooting immediately
			}
		}
	}

	bool CanSeeTarget(Player player)
	{
		// Add some offset since the origin is a bit higher
		var entity = GetEntity<Node3D>();
		var desiredPoint = player.GlobalPosition + Vector3.Up * player.PlayerHeight * 0.5f;

		// Check if we're within our max angle
		if (entity.GlobalBasis.Y.Dot((desiredPoint - ProjectileOrigin.GlobalPosition).Normalized()) < 0.0f)
			return false;

		// Check for obstructions
		if (PhysicsHelper.RaycastGround(
				entity.GetWorld3D().DirectSpaceState,
				ProjectileOrigin.GlobalPosition,
				desiredPoint,
				out _,
				out _,
				out _,
				false))
			return false;

		return true;
	}

	void Shoot()
	{
		var entity = GetEntity<Node3D>();

		// The shot interval is already used up, so a blocked shot is skipped until the next
		// interval.
		if (Entity.NetworkComponent.HasAuthority() && !CanSeeTarget(_target))
			return;

		ShootAudio.Play(ProjectileOrigin.GlobalPosition);

		// This must be called on all clients
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdEnemySpit, new NetworkEvent(), NetworkMessageSendOption.Reliable, "Constants.EventIdEnemySpit");

			var projectile = Network.ComponentManager.SpawnNetworkPrefab(ProjectileScene, null).RootNode as RigidBody3DEntity;
			projectile.GlobalPosition = ProjectileOrigin.GlobalPosition;
			// Keeps the new projectile from colliding with the spitter that fired it.
			projectile.AddCollisionExceptionWith(entity);
			projectile.LookAtSafe(GetTargetPosition(), Vector3.Up);
			// LookAtSafe points -Z at the target's mid-height, so this velocity heads there at
			// ShootPower.
			projectile.LinearVelocity = -projectile.GlobalBasis.Z * ShootPower;
		}
	}

	void LookAtTarget()
	{
		LookParent.LookAtSafe(GetTargetPosition(), Vector3.Up);
		_rotation.Value = LookParent.GlobalRotation;
	}

	bool IsValidPlayer(Player player, bool lineOfSight = false)
	{
		if (!player.IsValid())
			return false;

		if (player.DeathComponent.IsDead())
			return false;

		if (lineOfSight && !CanSeeTarget(player))
			return false;

		return true;
	}

	Vector3 GetTargetPosition()
	{
		if (_target.IsValid())
			return _target.GlobalPosition + Vector3.Up * _target.PlayerHeight * 0.5f;

		return Vector3.Zero;
	}

	void UpdateTarget()
	{
		// Read before _target is replaced, so the alert plays only when going from no valid target
		// to one.
		bool hadValidTarget = IsValidPlayer(_target);

		var player = GetClosestPlayer(out float sqrDistance);
		// Compares squared distances, for example a radius of 15 gives 225. When no player
		// qualifies, player is null and sqrDistance stays float.MaxValue.
		if (player != null && sqrDistance < AggroRadius * AggroRadius)
		{
			_target = player;

			// Notify target
			if (IsValidPlayer(_target) && !hadValidTarget)
			{
				AlertAudio.Play(ProjectileOrigin.GlobalPosition);
			}
		}
		else
		{
			_target = null;
		}
	}

	Player GetClosestPlayer(out float sqrDistance)
	{
		var entity = GetEntity<Node3D>();

		float closestDistanceSqr = float.MaxValue;
		Player closestPlayer = null;

		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			// Only consider living players in line of sight
			if (IsValidPlayer(player, true))
			{
				// Measured from the player's origin, not from the raised aim point.
				var sqrDist = player.GlobalPosition.DistanceSquaredTo(entity.GlobalPosition);
				if (sqrDist < closestDistanceSqr)
				{
					closestDistanceSqr = sqrDist;
					closestPlayer = player;
				}
			}
		}

		sqrDistance = closestDistanceSqr;
		return closestPlayer;
	}

	public override void _Notification(int what) => this.ProcessNotification(what);
}
