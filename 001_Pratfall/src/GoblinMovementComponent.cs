/*
 * Drives a hopping rigid body through three modes, Idle, Random and RunAway, on the peer with
 * network authority. OnUpdate runs the timers: Idle and Random swap after random durations, a
 * periodic range check switches to RunAway (nothing here leaves it) and sets a replicated alert
 * flag, and in RunAway a stall in depth triggers a dig. The alert flag's handler from OnReady
 * plays the alert and shows the HUD bar on each peer where it fires. DigDown on the authority also
 * sends an event, and receivers run DigDown with the same position.
 */
using Godot;
using System;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class GoblinMovementComponent : Node, IComponent, ILifecycleHandler
{
	public GoblinMovementMode Mode { get { return _mode; } }

	[Export]
	public Vector3 RandomMovementAxisMultiplier = new Vector3(1, 0, 1);
	[Export]
	public float RandomDirectionFactor = 1.0f;
	[Export]
	public float AwayFromPlayersFactor = 1.0f;
	[Export]
	public float ForceIdle = 3.0f;
	[Export]
	public float ForceRandom = 5.0f;
	[Export]
	public float ForceRunAway = 5.0f;
	[Export]
	public float MaxSpeedIdle = 10.0f;
	[Export]
	public float LookAtLerp = 10.0f;
	[Export]
	public float HopCooldownIdle = 5.0f;
	[Export]
	public float HopCooldownRandom = 2.0f;
	[Export]
	public float HopCooldownRunAway = 1.0f;
	[Export]
	public float HopFactor = 0.5f;
	[Export]
	public float PlayerCheckRange = 5.0f;
	[Export]
	public float MovementCheckInterval = 0.5f;
	[Export]
	public Vector2 DurationRandomMovement = new Vector2(5, 10);
	[Export]
	public Vector2 DurationIdleMovement = new Vector2(5, 10);
	[Export]
	public AudioClip AlertSound;
	[Export]
	public float DigNoProgressDuration = 6.0f;
	[Export]
	public float DigDownRadius = 2.0f;
	[Export]
	public AudioClip DigSound;

	/// <summary>
	/// Replicated so the alert effects in OnReady's handler run wherever the value changes to true.
	/// </summary>
	private NetworkVarBool _isAlerted = new NetworkVarBool(false);
	private GoblinMovementMode _mode = GoblinMovementMode.Idle;
	private float _hopTimer = 0;
	private float _movementCheckTimer = 0;
	private float _durationUntilNextMovement = 0;
	/// <summary>
	/// Deepest point reached, stored as negated Y so a larger value means deeper.
	/// </summary>
	private float _lastMaxDepth = 0;
	/// <summary>
	/// Seconds spent in RunAway without passing _lastMaxDepth.
	/// </summary>
	private float _noProgressDuration = 0;

	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_isAlerted, NetworkMessageSendOption.Reliable);
		// Only a change to true does anything; a change back to false leaves the marker and bar as
		// they are.
		_isAlerted.OnValueChanged += (b) =>
		{
			if (b)
			{
				Node3D entity = GetEntity<Node3D>();
				AlertSound.Play(entity.GlobalPosition);
				Entity.HudMarkerComponent.Enabled = true;
				PlayerHudController.Instance.BossHealthBar.SetTargetEntity(Entity);
				PlayerHudController.Instance.BossHealthBar.Visible = true;
				PlayerHudController.Instance.BossHealthBar.Label.Text = Localization.EnemyGoblin;
			}
		};
		Entity.DeathComponent.OnDeath += () =>
		{
			ToastUIController.Instance.Show("Killed a goblin!");
		};
	}
	public void OnStart()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}
	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdBatEat)
		{
			NetworkEvent<Vector3> e = eventData.GetEvent<NetworkEvent<Vector3>>();
			DigDown(e.Value);
		}
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
		PlayerHudController.Instance.BossHealthBar.Visible = false;
	}

	public void OnUpdate(double delta)
	{
		// Mode changes, hops and stall digs happen only on the authority.
		if (!Entity.NetworkComponent.HasAuthority()) return;

		if (_mode == GoblinMovementMode.RunAway)
		{
			Node3D entity = GetEntity<Node3D>();
			// Example: at Y = -3 with a previous max of 2, depth 3 is recorded and the stall count
			// resets; otherwise the count grows until DigNoProgressDuration, then a dig at the
			// current position restarts it.
			if (_lastMaxDepth < -entity.GlobalPosition.Y)
			{
				_lastMaxDepth = -entity.GlobalPosition.Y;
				_noProgressDuration = 0;
			}
			else
			{
				_noProgressDuration += (float)delta;
				if (_noProgressDuration >= DigNoProgressDuration)
				{
					_noProgressDuration = 0.0f;
					DigDown(entity.GlobalPosition);
				}
			}
		}

		// Check for players in range
		_movementCheckTimer += (float)delta;
		if (_movementCheckTimer >= MovementCheckInterval)
		{
			_movementCheckTimer = 0;
			// Range checks stop once in RunAway, so the alert flag is set at most once per change
			// of mode.
			if (_mode != GoblinMovementMode.RunAway && IsPlayerInRange())
			{
				_mode = GoblinMovementMode.RunAway;
				_isAlerted.Value = true;
			}
		}

		// Check for movement change
		_durationUntilNextMovement -= (float)delta;
		// RunAway is excluded, so this timer only swaps Idle and Random, each drawing its next
		// duration from its own range.
		if (_durationUntilNextMovement <= 0 && _mode != GoblinMovementMode.RunAway)
		{
			if (_mode == GoblinMovementMode.Idle)
			{
				_mode = GoblinMovementMode.Random;
				_durationUntilNextMovement = (float)GD.RandRange(DurationRandomMovement.X, DurationRandomMovement.Y);
			}
			else
			{
				_mode = GoblinMovementMode.Idle;
				_durationUntilNextMovement = (float)GD.RandRange(DurationIdleMovement.X, DurationIdleMovement.Y);
			}
		}

		// Hop
		_hopTimer -= (float)delta;
		if (_hopTimer <= 0) DoHop(delta);
	}

	private void DoHop(double delta)
	{
		_hopTimer = GetHopCooldown();
		RigidBody3DEntity entity = GetEntity<RigidBody3DEntity>();
		Vector3 randomDir = new Vector3(
			(float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.X,
			(float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.Y,
			(float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.Z
		).Normalized();
		// Current heading keeps momentum; a zero velocity normalizes to zero, leaving only the
		// random and away terms.
		Vector3 direction = entity.LinearVelocity.Normalized();
		direction += randomDir * RandomDirectionFactor;
		if (_mode == GoblinMovementMode.RunAway)
		{
			direction += GetAwayFromPlayersDirection() * AwayFromPlayersFactor;
		}
		// The blend is normalized, then Y is replaced by HopFactor and normalized again, fixing
		// the upward share. Example: (1,0,0) becomes (1,0.5,0), then about (0.894,0.447,0), times
		// force 5 gives (4.47,2.24,0).
		direction = direction.Normalized();
		direction.Y = HopFactor;
		direction = direction.Normalized();
		direction *= GetForce();
		entity.ApplyCentralImpulseSafe(direction);

		// Cap speed 
		float maxLinearVelocity = MaxSpeedIdle;
		// Squared lengths avoid a square root; the clamp keeps the direction and scales it to the
		// limit.
		if (entity.LinearVelocity.LengthSquared() > maxLinearVelocity * maxLinearVelocity)
		{
			entity.LinearVelocity = entity.LinearVelocity.Normalized() * maxLinearVelocity;
		}

		// Look at movement dir
		if (entity.LinearVelocity.Length() > 0.01f)
		{
			Transform3D newTransform = Transform3D.Identity;
			newTransform = newTransform.LookingAtSafe(-entity.LinearVelocity.Normalized(), Vector3.Up);
			// This runs only on hop frames, so each hop turns a fraction LookAtLerp * delta toward
			// the target; 10 at delta 0.016 is 16%.
			entity.GlobalBasis = entity.GlobalBasis.Slerp(newTransform.Basis, LookAtLerp * (float)delta);
		}
	}

	private float GetHopCooldown()
	{
		if (_mode == GoblinMovementMode.Idle) { return HopCooldownIdle; }
		else if (_mode == GoblinMovementMode.Random) { return HopCooldownRandom; }
		else { return HopCooldownRunAway; }
	}

	private float GetForce()
	{
		if (_mode == GoblinMovementMode.Idle) { return ForceIdle; }
		else if (_mode == GoblinMovementMode.Random) { return ForceRandom; }
		else { return ForceRunAway; }
	}

	/// <summary>
	/// Averages unit vectors pointing away from each player inside PlayerCheckRange; returns zero
	/// with none in range, and two players on opposite sides cancel out.
	/// </summary>
	private Vector3 GetAwayFromPlayersDirection()
	{
		Node3D entity = GetEntity<Node3D>();
		Vector3 dir = Vector3.Zero;
		int playerCount = 0;
		foreach (Player player in PlayerManager.Instance.GetAllPlayer())
		{
			Vector3 playerPos = player.GlobalPosition;
			Vector3 moveDir = entity.GlobalPosition - playerPos;
			if (moveDir.LengthSquared() < PlayerCheckRange * PlayerCheckRange)
			{
				dir += moveDir.Normalized();
				playerCount++;
			}
		}
		if (playerCount > 0)
		{
			dir /= playerCount;
		}
		return dir;
	}

	private bool IsPlayerInRange()
	{
		Node3D entity = GetEntity<Node3D>();
		foreach (Player player in PlayerManager.Instance.GetAllPlayer())
		{
			Vector3 playerPos = player.GlobalPosition;
			if ((entity.GlobalPosition - playerPos).LengthSquared() < PlayerCheckRange * PlayerCheckRange)
			{
				return true;
			}
		}
		return false;
	}

	private void DigDown(Vector3 pos)
	{
		// Only the authority broadcasts, so receivers running this method do not send the event
		// again.
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdBatEat, new NetworkEvent<Vector3>(pos), NetworkMessageSendOption.Reliable, "Constants.EventIdBatEat");
		}

		// The material found below pos is passed on to the shovel.
		ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(pos, Vector3.Down, out byte materialId);
		ExplosionManager.Instance.DoShovel(pos, Vector3.Up, materialId, DigDownRadius, false);
		DigSound.Play(pos);
	}
}
