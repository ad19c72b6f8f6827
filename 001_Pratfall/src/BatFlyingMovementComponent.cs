/*
 * Drives a flying bat enemy as a networked rigid body. On every physics tick the authoritative
 * peer steers it by adding together its current heading, optional random jitter and a pull toward
 * a target, then clamps its speed and turns the body toward its velocity. Pickaxe hits, contacts
 * with thrown ragdoll objects and kill requests all go through HandlePickaxeHit; it applies
 * damage, knockback and stun only on the authority, while sound and particles play on every peer.
 * Two synced booleans, target presence and the flying animation, drive the aggro speed scale,
 * sounds and animations on all peers. OnReady builds the per-instance material and hooks the
 * listeners that the update loop relies on.
 */
using System;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class BatFlyingMovementComponent : Node, IComponent, ILifecycleHandler
{
	// Constants.
	private static readonly StringName HitFlashMixShaderParam = new("hit_flash_mix");
	/// <summary>
	/// Played on death, and when the flying animation switches off while the bat is dead.
	/// </summary>
	private static readonly StringName HangAnimation = new("Hang");

	#region Inspector Variables
	
	[Export] public AudioClip BarkSound;
	[Export] public AudioClip AggroSound;
	[Export] public GpuParticles3D AggroParticles;
	[Export] public AnimationPlayer AnimationPlayer;
	[Export] public AudioStreamPlayer3D FlyingAudioPlayer;
	/// <summary>
	/// Only BatFlyingMode.Random adds jitter to the steering direction; any other value uses just
	/// the heading and the target pull.
	/// </summary>
	[Export] public BatFlyingMode FlyingMode;
	[Export] public AudioClip HitWithPickaxeSound;
	[Export] public PackedScene HitParticleScene;
	[Export] public MeshInstance3D[] Meshes;
	[Export] public Material Material;
	
	#endregion

	#region Inspector Network Variables

	[Export] public float Force = 1f;
	[Export] public bool MovementEnabled = true;
	[Export] public bool CanLooseTarget = true;
	[Export] public float MaxSpeedIdle = 1;
	[Export] public float MaxSpeedAggro = 2;
	/// <summary>
	/// Scales each axis of the random jitter before it is normalized, so the default Y of 0.2 keeps
	/// wandering mostly horizontal.
	/// </summary>
	[Export] public Vector3 RandomMovementAxisMultiplier = new(1, 0.2f, 1);
	[Export] public float RandomDirectionFactor = 2;
	[Export] public float TargetingFactor = 2;
	/// <summary>
	/// Squared and compared with the squared distance to the target each tick, and only while
	/// CanLooseTarget is true.
	/// </summary>
	[Export] public float LooseTargetDistance = 10;
	[Export] public float AggroDistance = 4;
	/// <summary>
	/// Seconds between nearest-player searches, counted only while there is no target.
	/// </summary>
	[Export] public float AggroCheckInterval = 1;
	[Export] public float HitKnockbackForce = 20;
	[Export] public float KnockbackStunDuration = 0.5f;
	[Export] public float HitWithObjectStunDuration = 1f;
	/// <summary>
	/// X and Y are the minimum and maximum seconds between barks; a new delay is rolled after each
	/// bark.
	/// </summary>
	[Export] public Vector2 BarkDelay = new(3, 8);
	[Export] public float AnimationScaleIdle = 2;
	[Export] public float AnimationScaleAggro = 3;
	[Export] public float LookAtLerp = 10;
	[Export] public float HitFlashDuration = 0.2f;
	[Export] public ushort DamageOnHitWithObject = 20;
	[Export] public StringName FlyingAnimationName = new StringName("Flying");
	/// <summary>
	/// Upper bound of the extra close-range pickaxe damage; see GetAdditionalDamageBasedOnDistance.
	/// </summary>
	[Export] public float DamageFallCloseRange = 60;
	public bool AllowMoreDamageCloseRange = true;
	
	#endregion

	#region variables

	/// <summary>
	/// Reads the synced value, so peers without authority see the same aggro state.
	/// </summary>
	public bool HasTarget => _hasTarget.Value;
	public Node3D Target => TargetNode;
    
	// Callables.
	public Action<Node3D> OnTargetChange;
	/// <summary>
	/// Optional filter used by CheckForTarget; when null, any living player is accepted.
	/// </summary>
	public Func<Node3D, bool> IsValidTarget;
	/// <summary>
	/// Optional override of the point the bat steers toward; when null, the target's global
	/// position is used.
	/// </summary>
	public Func<Node3D, Vector3> OnGetTargetPosition;
	/// <summary>
	/// When null, the bat always follows its target.
	/// </summary>
	public Func<bool> ShouldFollowTarget;
	
	/// <summary>
	/// Both vars are registered in OnReady, and their change handlers run on each peer.
	/// </summary>
	private readonly NetworkVarBool _hasTarget = new(false);
	private readonly NetworkVarBool _playFlyingAnimation = new(false);
	
	// Internal.
	public Node3D TargetNode;
	/// <summary>
	/// Millisecond tick of the last hit point change; -100 marks that no flash is active.
	/// </summary>
	private double _lastHitTime = -100;
	private float _aggroCheckTimer = 0;
	private float _barkTimer = 0;
	private bool _movementWasEnabled = false;
	private bool _isStunned = false;
	/// <summary>
	/// Pending stun-end job, cancelled on each new stun so the latest hit's duration wins.
	/// </summary>
	private JobHandle _stunJob;
	private ShaderMaterial _instancedMaterial;
	
	#endregion
			
	// Lifecycle methods.
	public void OnReady()
	{
		// Duplicated so one bat's flash does not tint other bats that share the material; the copy
		// is set as the overlay on every mesh.
		_instancedMaterial = (ShaderMaterial)Material.Duplicate();
		foreach (MeshInstance3D meshInstance3D in Meshes)
			meshInstance3D.SetMaterialOverlay(_instancedMaterial);
		
		
		#region Network Variables
		
		Entity.NetworkComponent.RegisterVar(_hasTarget);
		Entity.NetworkComponent.RegisterVar(_playFlyingAnimation);
		// Switches the animation speed on each change; the aggro sound and particles fire only
		// when a target is gained.
		_hasTarget.OnValueChanged += b =>
		{
			AnimationPlayer.SpeedScale = b ? AnimationScaleAggro : AnimationScaleIdle;
			if (b)
			{
				Node3D entityNode = this.GetEntity<Node3D>(); 
				AggroSound.Play(entityNode.GlobalPosition);
				AggroParticles.Emitting = true;
			}
		};
		#endregion
		
		#region Listeners
		
		// Only the peer with authority over the hitting player handles the hit. It broadcasts the
		// hold transform's Z axis as the knock direction, then applies it locally.
		Entity.PickaxeHittableComponent.OnHit += (hitPoint, player) =>
		{
			if (player.NetworkComponent.HasAuthority())
			{
				// Send knockback event.
				Vector3 dir = player.InteractableHolderComponent.HoldTransform.GlobalTransform.Basis.Z;
				Entity.NetworkComponent.SendEvent(Constants.EventIdKnockBat,
					new NetworkEvent<Vector3, NetworkId>(dir, player.NetworkComponent.NetworkId),
					NetworkMessageSendOption.Reliable, "Constants.EventIdKnockBat");
				HandlePickaxeHit(dir, player.NetworkComponent, false);
			}
		};
		
		// Only the authority stops movement, but every peer plays Hang.
		Entity.DeathComponent.OnDeath += () =>
		{
			if (Entity.NetworkComponent.HasAuthority())
				DisableMovement();
			AnimationPlayer.Play(HangAnimation);
		};
		
		Entity.HitPointsComponent.OnHitPointsChange += (_, _) =>
		{
			// Any hit point change restarts the flash timer read in OnPhysicsUpdate.
			_lastHitTime = Time.GetTicksMsec();
		};
		
		// Turning off plays Hang if the bat is dead and otherwise stops; the flying audio loop is
		// started or stopped only when its state differs, so it is never restarted mid-play.
		_playFlyingAnimation.OnValueChanged += b =>
		{
			if (b)
			{
				AnimationPlayer.Play(FlyingAnimationName);
			}
			else
			{
				if (Entity.DeathComponent.IsDead())
					AnimationPlayer.Play(HangAnimation);
				else
					AnimationPlayer.Stop();
			}
			
			if (b && !FlyingAudioPlayer.IsPlaying())
				FlyingAudioPlayer.Play();
			else if (!b && FlyingAudioPlayer.IsPlaying())
				FlyingAudioPlayer.Stop();
		};
		#endregion

		// The first bark waits a random delay within BarkDelay.
		_barkTimer = (float)GD.RandRange(BarkDelay.X, BarkDelay.Y);
	}

	public void OnStart()
	{
		// These subscriptions are removed in OnDestroy, so a destroyed bat gets no further contact
		// or network callbacks.
		Entity.ContactListenerComponent.OnNewContact += OnNewContact;
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

		NodeInstanceRegistry.Instance.RegisterNode(this);
	}

	public void OnDestroy()
	{
		Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;

		NodeInstanceRegistry.Instance.UnregisterNode(this);
	}
	
	
	/// <summary>
	/// Pushes the bat directly away from pos, applies the kill locally, then asks the other peers
	/// to do the same.
	/// </summary>
	public void KnockbackAndKillFrom(Vector3 pos)
	{
		RigidBody3DEntity body = this.GetEntity<RigidBody3DEntity>();
		Vector3 dir = (body.GlobalPosition - pos).Normalized();
		
		HandlePickaxeHit(dir, null, true);
		Entity.NetworkComponent.SendEvent(Constants.EventIdKnockbackAndKillBat,
			new NetworkEvent<Vector3>(dir),
			NetworkMessageSendOption.Reliable, "Constants.EventIdKnockbackAndKillBat");
	}
	
	
	/// <summary>
	/// The three event ids are checked independently. A knock event carries the hitting player's
	/// NetworkId, which is resolved back to its component so it can become the target.
	/// </summary>
	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdKnockBat)
		{
			var data = eventData.GetEvent<NetworkEvent<Vector3, NetworkId>>();
			NetworkComponent origin = Network.ComponentManager.GetNetworkComponent(data.Value2);
			
			HandlePickaxeHit(data.Value1, origin, false);
		}

		if (eventId == Constants.EventIdKnockbackAndKillBat)
		{
			var d = eventData.GetEvent<NetworkEvent<Vector3>>();
			HandlePickaxeHit(d.Value, null, true);
		}

		if (eventId == Constants.EventIdBatHitWithObject)
		{
			NetworkEvent<Vector3> data = eventData.GetEvent<NetworkEvent<Vector3>>();
			HandleBatHitWithObject(data.Value, false);
		}
	}

	/// <summary>
	/// Object hits and kill requests pass a null origin; both origin-dependent steps are guarded by
	/// origin.IsValid().
	/// </summary>
	private void HandlePickaxeHit(Vector3 dir, NetworkComponent origin, bool kill)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			if (AllowMoreDamageCloseRange && origin.IsValid())
			{
				Node3D originNode = origin.GetEntity<Node3D>();
				if (originNode.IsValid())
					Entity.HitPointsComponent.TakeDamage(GetAdditionalDamageBasedOnDistance(originNode.GlobalPosition));
			}

			// 100 damage is applied on top of any distance bonus.
			if (kill)
				Entity.HitPointsComponent.TakeDamage(100);
			
			KnockbackAndStun(dir, KnockbackStunDuration);
			// A bat that already has a target keeps it.
			if (!HasTarget && origin.IsValid())
				SetTarget(origin.Entity as Node3D);
		}

		// Spawn hit particles.
		Node3D entityNode = this.GetEntity<Node3D>();
		
		HitWithPickaxeSound.Play(entityNode.GlobalPosition);

		// Particles are only spawned when an active world root exists.
		if (LevelManager.GetActiveWorldRoot(out Node3D worldRoot))
		{
			Node3D hitParticles = HitParticleScene.Instantiate<Node3D>();
			worldRoot.AddChild(hitParticles);
			hitParticles.GlobalPosition = entityNode.GlobalPosition;
		}
	}

	/// <summary>
	/// Impulse is dir times HitKnockbackForce, e.g. a unit dir with the default 20 gives an impulse
	/// of length 20. While stunned, OnPhysicsUpdate skips force, speed clamp and rotation.
	/// </summary>
	private void KnockbackAndStun(Vector3 dir, float duration)
	{
		// Knockback and stun.
		this.GetEntity<RigidBody3DEntity>().ApplyCentralImpulseSafe(dir * HitKnockbackForce);
		_isStunned = true;
		Job.Cancel(ref _stunJob);
		// The IsValid check covers the job firing after the bat's node is no longer valid.
		_stunJob = WaitJob.Create(_ =>
		{
			// Check if we are still valid (in case of an entity is currently unloaded).
			if (this.IsValid())
				_isStunned = false;
		}, duration);
	}

	/// <summary>
	/// GravityScale 1 makes the body fall; the flying-animation flag propagates to other peers.
	/// </summary>
	public void DisableMovement()
	{
		MovementEnabled = false;
		RigidBody3DEntity body = this.GetEntity<RigidBody3DEntity>();
		body.GravityScale = 1;
		_playFlyingAnimation.Value = false;
	}

	private void OnNewContact(PhysicsContact obj)
	{
		this.GetEntity<RigidBody3DEntity>();
		// Reacts only to rigid bodies this peer has authority over whose projectile ragdoll is
		// valid, enabled and not yet rested.
		if (obj.Body is RigidBody3DEntity otherBody && otherBody.NetworkComponent.IsValid() && otherBody.NetworkComponent.HasAuthority())
		{
			if (!otherBody.ProjectileRagdollComponent.IsValid() || otherBody.ProjectileRagdollComponent.IsRested || !otherBody.ProjectileRagdollComponent.IsEnabled)
				return;
			// The contact normal doubles as the knockback direction.
			HandleBatHitWithObject(obj.Normal, true);
			GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Bat_Hit, new GameEvent());
		}
	}

	/// <summary>
	/// Formula (1 - (d - 1) / 3)^1.7 times DamageFallCloseRange, clamped to 0..max. With 60: d = 1
	/// gives 60, d = 2.5 gives 0.5^1.7 ≈ 0.31, so 18 after truncation, and d = 4 gives 0.
	/// </summary>
	private ushort GetAdditionalDamageBasedOnDistance(Vector3 to)
	{
		Node3D entityNode = this.GetEntity<Node3D>();

		float dist = entityNode.GlobalPosition.DistanceTo(to);
		if (Mathf.IsZeroApprox(dist))
			return (ushort)DamageFallCloseRange;

		return (ushort)Mathf.Clamp(Mathf.Pow(1f - ((dist - 1f) / 3f), 1.7f) * DamageFallCloseRange, 0, DamageFallCloseRange);
	}

	private void HandleBatHitWithObject(Vector3 normal, bool sendEvent)
	{
		// A peer without authority forwards the hit only when sendEvent is true, so hits that
		// arrived as events are not sent back.
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.HitPointsComponent.TakeDamage(DamageOnHitWithObject);
		}
		else if (sendEvent)
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdBatHitWithObject,
				new NetworkEvent<Vector3>(normal),
				NetworkMessageSendOption.Reliable, "Constants.EventIdBatHitWithObject");
		}

		// Every peer then plays the hit effects; the authority also knocks back and stuns.
		HandlePickaxeHit(normal, null, false);
	}

	#region Main logic

	/// <summary>
	/// Barking and the hit flash run on every peer; target and steering logic run only on the
	/// authority.
	/// </summary>
	public void OnPhysicsUpdate(double delta)
	{
		if (PlayerManager.Instance.AreAllPlayersPaused)
			return;
		
		RigidBody3DEntity body = this.GetEntity<RigidBody3DEntity>();
		
		// Bark logic.
		if (!Entity.DeathComponent.IsDead())
		{
			_barkTimer -= (float)delta;
			if (_barkTimer <= 0)
			{
				_barkTimer = (float)GD.RandRange(BarkDelay.X, BarkDelay.Y);
				BarkSound.Play(body.GlobalPosition);
			}
		}
		
		// Hit flash.
		if (Time.GetTicksMsec() - _lastHitTime < HitFlashDuration * 1000)
		{
			// E.g. HitFlashDuration 0.2 and 50 ms since the hit gives 0.25, so mix is 0.75.
			var mix = (float)(Time.GetTicksMsec() - _lastHitTime) / 1000 / HitFlashDuration;
			mix = 1f - Mathf.Clamp(mix, 0, 1);
			_instancedMaterial.SetShaderParameter(HitFlashMixShaderParam, mix);
		}
		else if (!Mathf.IsEqualApprox(_lastHitTime, -100))
		{
			_lastHitTime = -100;
			_instancedMaterial.SetShaderParameter(HitFlashMixShaderParam, 0);
		}

		
		if (!Entity.NetworkComponent.HasAuthority())
			return;
		
		// Set play animation var.
		bool playAnimation = MovementEnabled && !Entity.DeathComponent.IsDead();
		// Written only on change, so the synced handler runs only on transitions.
		if (_playFlyingAnimation.Value != playAnimation)
			_playFlyingAnimation.Value = playAnimation;
		
		if (!MovementEnabled)
			return;

		if (HasTarget)
		{
			// Drops a target that is an entity which has died.
			if (TargetNode is IEntity e && e.IsEntityValid() && e.DeathComponent.IsValid() && e.DeathComponent.IsDead())
				SetTarget(null);
		}
		
		// Check if no target, then check for nearest player.
		if (!HasTarget)
		{
			_aggroCheckTimer += (float)delta;

			if (_aggroCheckTimer >= AggroCheckInterval)
			{
				_aggroCheckTimer = 0;
				CheckForTarget();
			}
		}
		
		// Starting from the current heading keeps momentum; jitter and target pull are added with
		// their weights, e.g. heading plus 2 times jitter plus 2 times pull.
		Vector3 randomDirection = new Vector3((float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.X,
			(float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.Y,
			(float)GD.RandRange(-1.0, 1.0) * RandomMovementAxisMultiplier.Z).Normalized();
		Vector3 finalDirection = body.LinearVelocity.Normalized();
		if (FlyingMode == BatFlyingMode.Random)
			finalDirection += randomDirection * RandomDirectionFactor;

		if (TargetNode.IsValid())
		{
			if (ShouldFollowTarget == null || ShouldFollowTarget())
			{
				Vector3 targetPos = TargetNode.GlobalPosition;
				if (OnGetTargetPosition != null)
					targetPos = OnGetTargetPosition.Invoke(TargetNode);
				
				Vector3 toTarget = targetPos - body.GlobalPosition;
				
				// Target logic.
				
				if (CanLooseTarget && toTarget.LengthSquared() > LooseTargetDistance * LooseTargetDistance)
					SetTarget(null);
				else
					finalDirection += toTarget.Normalized() * TargetingFactor;
			}
		}

		// Normalizing first makes Force the magnitude no matter how the weights add up.
		finalDirection = finalDirection.Normalized();
		finalDirection *= Force;

		if (!_isStunned)
		{
			// Apply force.
			body.ApplyCentralForceSafe(finalDirection);

			// Speed is capped at MaxSpeedAggro with a target and MaxSpeedIdle without.
			float speed = HasTarget ? MaxSpeedAggro : MaxSpeedIdle;
			if (body.LinearVelocity.LengthSquared() > speed * speed)
				body.LinearVelocity = body.LinearVelocity.Normalized() * speed;

			// Rotate flying direction.
			if (body.LinearVelocity.Length() > 0.01f)
			{
				// Turns the body toward the velocity, slerping by LookAtLerp * delta per tick;
				// non-finite results are skipped.
				Basis flyingDir = Basis.Identity.LookingAtSafe(Vector3.Zero, -body.LinearVelocity.Normalized(), Vector3.Up);
				Basis final = body.GlobalBasis.Slerp(flyingDir, LookAtLerp * (float)delta);
				if (final.IsFinite())
					body.GlobalBasis = final;
			}
		}
	}
	
	

	/// <summary>
	/// Picks the nearest player within AggroDistance who is alive and passes IsValidTarget.
	/// </summary>
	private void CheckForTarget()
	{
		// Find nearest player.
		Player closestPlayer = PhysicsHelper.GetClosestPlayer(this.GetEntity<RigidBody3DEntity>().GlobalPosition, AggroDistance, out _,
			player =>
			{
				if (IsValidTarget != null && !IsValidTarget.Invoke(player))
					return false;
				
				if (player.DeathComponent.IsDead())
					return false;

				return true;
			});

		if (closestPlayer.IsValid())
			SetTarget(closestPlayer);
	}

	/// <summary>
	/// Passing null clears the target; the synced flag follows validity, and OnTargetChange fires
	/// even for null.
	/// </summary>
	public void SetTarget(Node3D target)
	{
		TargetNode = target;
		_hasTarget.Value = target.IsValid();
		OnTargetChange?.Invoke(target);
	}

	#endregion

	/// <inheritdoc />
	public override void _Notification(int what) => this.ProcessNotification(what);

	#region Interface Impl.

	/// <inheritdoc />
	public IEntity Entity
	{
		// Resolved through a cached reference field.
		get => EcsHelper.GetEntityRef(ref __internalEntity, this);
	}
	
	/// <inheritdoc />
	public T GetEntity<T>()
		where T : class
	{
		return EcsHelper.CastEntityTo<T>(Entity);
	}
	
	/// <inheritdoc />
	public ComponentType GetComponentType()
	{
		return ComponentType.BatFlyingMovementComponent;
	}

	/// <inheritdoc />
	public void RegisterComponent() =>
		EcsHelper.RegisterComponent<BatFlyingMovementComponent>(this);
	
	/// <inheritdoc />
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;
	
	/// <inheritdoc />
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) =>
		LifecycleHelper.ProcessNotification(this, this, what);


#pragma warning disable
	private IEntity __internalEntity;
#pragma warning restore

	#endregion
}
