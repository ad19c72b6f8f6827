using Godot;
using System;
using System.Collections.Generic;

/// <summary>
/// Component to handle a player's pickaxe.
/// </summary>
[RequireComponent<NetworkComponent>()]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerPickaxeComponent : Node, IComponent, ILifecycleHandler {
	/// <summary>
	/// The maximum range of the raycast.
	/// </summary>
	[Export]
	public int Range = 2;
	/// <summary>
	/// Gameplay tag filtering.
	/// </summary>
	[Export]
	public GameplayTagFilter GameplayTag;
	/// <summary>
	/// The hit strength of the pickaxe.
	/// </summary>
	[Export]
	public ushort DamagePerHit = 20;
	/// <summary>
	/// The decal scene.
	/// </summary>
	[Export]
	public PackedScene DecalScene;
	/// <summary>
	/// The decal duration.
	/// </summary>
	[Export]
	public float DecalDuration = 5f;
	[Export]
	public float HitToDecalDistance = 0.5f;
	/// <summary>
	/// The radius dug by the pickaxe.
	/// </summary>
	[Export]
	public float DiggableRadius = 1f;
	[Export]
	public int NumParticlesOnDecal = 5;
	[Export]
	public int NumParticlesOnDig = 20;
	/// <summary>
	/// How long does the player need to hold RMB for the primary action to trigger?
	/// </summary>
	[Export]
	public float HoldDuration = 0.5f;
	//list of decal positions
	private List<(Vector3, Node3D)> _decalPositions = new();
	[Export]
	public DynamicParticleSystem ParticleSystem;
	[Export]
	public PackedScene HitParticleScene;

	[Export]
	public AudioClip HitSound;
	[Export]
	public AudioClip SwingSound;

	public bool ForcePickaxeUse = false;

	private NetworkVarBool _isSwingingPickaxe = new NetworkVarBool(false);
	public bool IsSwingingPickaxe => _isSwingingPickaxe.Value;

	/// <summary>
	/// For callbacks.
	/// </summary>
	public Action OnPickaxeUsed;

	private ulong _lastPriamryActionTicks = 0;
	private float _holdDuration = 0f; //the current hold duration of the player
	private bool _wasRightClicking = false; //was right clicking last frame?

	private JobHandle _swingJob = default;

	/// <summary>
	/// Godot event. Called when the node is ready.
	/// </summary>
	public void OnReady() {
		// Registration happens in OnReady, before OnStart or any update can set the value.
		Entity.NetworkComponent.RegisterVar(_isSwingingPickaxe, NetworkMessageSendOption.Reliable);
	}

	/// <summary>
	/// Godot event. Called when the node is safe to access the world.
	/// </summary>
	public void OnStart() {
		// This subscription is undone in OnDestroy; the two must stay paired.
		Entity.NetworkComponent.OnNetworkEventReceived += NetworkEventReceived;
		LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
	}

	private void OnPostLevelLoad() {
		// A forced swing never carries over into a newly loaded level.
		ForcePickaxeUse = false;
	}

	/// <summary>
	/// Godot event. Called when the node is being destroyed.
	/// </summary>
	public void OnDestroy() {
		Entity.NetworkComponent.OnNetworkEventReceived -= NetworkEventReceived;
		LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
	}

	/// <summary>
	/// Event called when a network event is received.
	/// </summary>
	/// <param name="eventId"></param>
	/// <param name="eventData"></param>
	private void NetworkEventReceived(ushort eventId, NetworkFrameEvent eventData) {
		switch (eventId) {
			case Constants.EventIdPickaxeAction:
				TriggerPrimaryAction();
				break;
		}
	}

	/// <summary>
	/// Check if a decal is super close to the target position.
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	private bool IsCloseToDecal(Vector3 pos, int neededAmount) {
		int count = 0;
		foreach ((Vector3, Node3D) decalPos in _decalPositions) {
			if (decalPos.Item1.DistanceSquaredTo(pos) < HitToDecalDistance * HitToDecalDistance) {
				count++;
			}
		}
		// The new hit counts toward the total, so only HitsNeededToBreak - 1 earlier decals must
		// lie within HitToDecalDistance. For example, 3 hits needed means 2 nearby decals turn
		// this hit into a dig. A value of 0 or 1 always passes.
		return count >= neededAmount - 1; //higher hit to dig ratio? subtract for each hit;
	}

	/// <summary>
	/// Called after digging: this should ensure the hole is fully open if the hit-to-dig ratio is high, and it needs to clear away old decals.
	/// </summary>
	/// <param name="pos">The position to clear near.</param>
	private void ClearDecalsCloseTo(Vector3 pos) {
		foreach ((Vector3, Node3D) decalPos in _decalPositions) {
			if (decalPos.Item1.DistanceSquaredTo(pos) < HitToDecalDistance * HitToDecalDistance) {
				if (decalPos.Item2.IsValid()) {
					decalPos.Item2.QueueFree();
				}
			}
		}
	}

	private void SpawnParticles(int num, Vector3 pos, byte materialId) {
		var matConfig = ProceduralCaveComponent.Instance.GetMaterialForId(materialId);
		// The shared particle system resource is changed before each spawn, so the count must be
		// set on every call.
		ParticleSystem.NumParticles = num;
		DynamicParticleManager.Instance.SpawnParticleSystem(ParticleSystem, pos, matConfig.ParticleColor);
	}

	private void SpawnHitParticles(Vector3 pos, Vector3 normal) {

		if (LevelManager.GetActiveWorldRoot(out var root)) {
			var decal = (Node3D)HitParticleScene.Instantiate();
			root.AddChild(decal);
			decal.GlobalPosition = pos;
			// The up vector is the surface normal, and the target is perpendicular to it, which
			// orients the effect along the surface.
			decal.LookAtSafe(pos + normal.Cross(Vector3.Up), normal);
		}
	}

	private void SpawnDecal(Vector3 pos, Vector3 normal, bool spawnParticles, byte materialId) {

		var renderer = GodotHelper.GetRenderer();

		if (LevelManager.GetActiveWorldRoot(out var root)) {

			var decal = DecalScene.Instantiate() as Node3D;
			root.AddChild(decal);
			decal.GlobalPosition = pos;
			decal.LookAtSafe(pos + normal, Vector3.Up);
			_decalPositions.Add((pos, decal));

			if (spawnParticles) {
				SpawnParticles(NumParticlesOnDecal, pos, materialId);
			}

			// The callback may run after this component or the decal is freed, so both are checked
			// before use.
			WaitJob.Create((j) => {
				if (this.IsValid()) {
					for (int i = 0; i < _decalPositions.Count; i++) {
						// Entries are matched by exact position, so every decal placed at the same
						// point is dropped together. The index steps back after each removal so no
						// entry is skipped.
						if (_decalPositions[i].Item1 == pos) {
							_decalPositions.RemoveAt(i--);
						}
					}
				}

				if (decal.IsValid()) {
					decal.QueueFree();
				}
			}, DecalDuration);
		}
	}

	private Node3D RaycastForTarget(out Vector3 hitPoint, out Vector3 hitNormal) {
		var camFwd = GetEntity<Player>().CameraForward;
		PhysicsDirectSpaceState3D spaceState = GetEntity<Node3D>().GetWorld3D().DirectSpaceState;
		PhysicsRayQueryParameters3D query = new PhysicsRayQueryParameters3D {
			From = camFwd.GlobalPosition,
			To = camFwd.GlobalPosition + camFwd.GlobalBasis.Z * Range,
			CollisionMask = 1 | (1 << 2) // Raycast checks environment and enemies. as defined on project wide 3D physics layers
		};
		var dict = spaceState.IntersectRay(query);
		if (dict.Count > 0) {
			// The result dictionary is filled only on a hit; the zero outputs below signal a miss,
			// together with a null return.
			hitPoint = (Vector3)dict[Constants.PositionKey];
			hitNormal = (Vector3)dict[Constants.NormalKey];
			return dict[Constants.ColliderKey].Obj as Node3D;
		}
		hitPoint = Vector3.Zero;
		hitNormal = Vector3.Zero;
		return null;
	}

	/// <summary>
	/// Performs the pickaxe action.
	/// </summary>
	private void TriggerPrimaryAction() {

		// Returning here also skips the network event, so no swing is shared while the cave is not
		// ready.
		if (!ProceduralCaveComponent.Instance.IsValid() || ProceduralCaveComponent.Instance.VoxelField == null) {
			return; //invalid/not ready
		}

		OnPickaxeUsed?.Invoke();

		// Only the authority broadcasts. Other peers receive the event and run this same method
		// for sound, animation and decals, while damage and digging below stay gated on authority.
		if (Entity.NetworkComponent.HasAuthority()) {
			Entity.NetworkComponent.SendEvent(Constants.EventIdPickaxeAction, default(NetworkEvent), NetworkMessageSendOption.Reliable);
		}

		Entity.PlayerAnimationComponent.SetSwingingPickaxe(true);

		// Cancelling the previous timer stops an earlier swing's end from clearing the animation
		// of this newer swing.
		Job.Cancel(ref _swingJob);
		float dur = 0.33f;

		// The same multiplier scales both the animation time and the hold interval, so the two
		// stay in step.
		dur *= CustomGameManager.GetGameSettings<bool>(CustomGameSettings.HighSpeedPickaxe) ? CustomGameManager.HighSpeedPickaxeCooldownMultiplier : 1f;

		_swingJob = WaitJob.Create((j) => {
			if (Entity.IsEntityValid() && Entity.PlayerAnimationComponent.IsValid()) {
				Entity.PlayerAnimationComponent.SetSwingingPickaxe(false);
			}
		}, dur);

		//local "effects"
		var ent3D = GetEntity<Node3D>();

		//local sound
		SwingSound.Play(ent3D.GlobalPosition);

		//continue with raycast and authoritative logic...
		var target = RaycastForTarget(out var hitPoint, out var hitNormal);
		if (target.IsValid()) {

			bool hasHit = false;
			bool skipDecal = false;
			bool cannotBreak = false;
			// The ray starts 0.05 outside the surface along the normal and points back in, so it
			// samples the voxel material at the hit point.
			bool rayHit = ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(hitPoint + hitNormal * 0.05f, -hitNormal * 0.05f, out var matId);

			if (target is IEntity ientity && ientity.PickaxeHittableComponent.IsValid()) {
				ientity.PickaxeHittableComponent.HitSound.Play(hitPoint);
				cannotBreak = !ientity.PickaxeHittableComponent.CanBreak;
				hasHit = true;
				ientity.PickaxeHittableComponent.TriggerHit(hitPoint, Entity);
				skipDecal = ientity.PickaxeHittableComponent.SkipDecalOnHit;
				if (ientity.PickaxeHittableComponent.UseOverrideMaterial) {
					matId = ientity.PickaxeHittableComponent.OverrideMaterial.MaterialId;
				}
			}

			var matConfig = ProceduralCaveComponent.Instance.GetMaterialForId(matId);
			if (!hasHit) {
				matConfig.HitClip.Play(hitPoint);
			}

			//adjust hits needed?
			bool doesDecimate = matConfig.HitsNeededToBreak <= 1;
			bool isDiggable = matConfig.DestructibleByPickaxe;
			// Only colliders under the cave component can be dug; anything else, or a hittable
			// marked unbreakable, only gets effects.
			if ((target.GetParentOfType<ProceduralCaveComponent>() == null || ProceduralCaveComponent.Instance == null) || cannotBreak) {
				//target is not a terrain node
				isDiggable = false;
			}
			if (!doesDecimate) {
				if (IsCloseToDecal(hitPoint, matConfig.HitsNeededToBreak)) {
					doesDecimate = true;
				}
			}

			// Tagged entities take the entity path even when the material would decimate, so
			// entities are never dug.
			if (target is IEntity entity && GameplayTag.IsMatch(entity.GameplayTagComponent) && !cannotBreak) {
				//and we hit it and we can hit the gameplay tag filter...

				if (Entity.NetworkComponent.HasAuthority()) {
					//authority only action!
					entity.HitPointsComponent.RequestDamage(DamagePerHit, Entity.NetworkComponent);
				}

				//do not dig "entities"
				if (!skipDecal) {
					// The decal normal is flipped so the decal faces into the surface.
					SpawnDecal(hitPoint, -hitNormal, true, matId);
				}
			} else if (doesDecimate && isDiggable) {
				//dig operation
				if (Entity.NetworkComponent.HasAuthority()) {
					//authority only action!
					float radius = DiggableRadius;
					// A missing setting falls back to 1, leaving the radius unchanged.
					radius *= CustomGameManager.GetGameSettings<float>(CustomGameSettings.DiggingStrength, 1f);
					ExplosionManager.Instance.DoShovel(hitPoint, hitNormal, matId, radius);

					var renderer = GodotHelper.GetRenderer();
					// On the Compatibility renderer, decals near the dig are freed here. Their
					// list entries stay until each decal's own timer removes them.
					if (renderer == GodotRenderer.Compatibility) {
						//manually clear decals so we don't see the "holes" in the decals
						ClearDecalsCloseTo(hitPoint);
					}
				}
			} else {
				//play hit fx but whatever...
				if (!skipDecal) {
					if (rayHit && isDiggable) {
						SpawnDecal(hitPoint, -hitNormal, isDiggable, matId);
					} else {
						SpawnHitParticles(hitPoint, hitNormal);
					}
				}
			}
		}
	}

	private float GetHoldDuration() {
		return HoldDuration * (CustomGameManager.GetGameSettings<bool>(CustomGameSettings.HighSpeedPickaxe) ? CustomGameManager.HighSpeedPickaxeCooldownMultiplier : 1f);
	}

	/// <summary>
	/// Godot event. Called when the node updates every render frame.
	/// </summary>
	/// <param name="delta">Time elapsed in seconds.</param>
	public void OnUpdate(double delta) {
		// Only the owning peer reads input; remote copies swing through network events.
		if (!Entity.NetworkComponent.HasAuthority()) {
			return;
		}

		// While the cursor is shown, pickaxe input is ignored.
		if (InputManager.IsCursorVisible) {
			return;
		}

		if (Entity.PlayerUnconsciousComponent.IsUnconscious) {
			return;
		}

		if (Entity.PlayerCatchComponent.IsCatching) {
			return;
		}

		if (CustomGameManager.GetGameSettings<bool>(CustomGameSettings.DisablePickaxe)) {
			return;
		}

		if (Input.IsActionPressed(InputActions.UsePickaxe) || ForcePickaxeUse) {

			// Using the pickaxe switches the hand to the pickaxe slot first.
			Entity.PlayerHandSlotComponent.SetCurrentSlot(Entity.PlayerHandSlotComponent.PickaxeSlot);

			// Only the first frame of a press triggers at once; after that, further swings fire
			// once per hold interval while the button stays down.
			var trigger = !_wasRightClicking;
			_wasRightClicking = true;
			// This variable is sent reliably, so other peers see the swinging state.
			_isSwingingPickaxe.Value = true;
			float holdDuration = GetHoldDuration();
			// After the subtraction _holdDuration is always below the interval, so this branch
			// runs on every held frame.
			if (_holdDuration < holdDuration) {
				if (trigger) {
					TriggerPrimaryAction();
				}
				_holdDuration += (float)delta;
				PlayerHudController.Instance.PrimaryActionProgressBar.Value = _holdDuration / holdDuration;
				if (_holdDuration >= holdDuration) {
					TriggerPrimaryAction();
					// Subtracting instead of zeroing keeps the overshoot, so the cadence does not
					// drift with frame time. For example, a 0.5 interval reached at 0.53 starts
					// the next interval at 0.03.
					_holdDuration -= holdDuration;
				}
			}
		} else {
			// After release, the timer keeps running until the interval ends. _wasRightClicking
			// stays true until then, so pressing again sooner gives no instant swing and the swing
			// rate cannot be beaten by tapping.
			if (_holdDuration > 0f) {
				float holdDuration = GetHoldDuration();
				_holdDuration += (float)delta;
				if (_holdDuration >= holdDuration) {

					_wasRightClicking = false;
					_isSwingingPickaxe.Value = false;
					_holdDuration = 0f;

				}
			}
		}
	}
	#region Generated Code
	
	private IEntity __internalEntity;
	public IEntity Entity {
		get {
			return EcsHelper.GetEntityRef(ref __internalEntity, this);
		}
	}
	public T GetEntity<T>() where T : class {
		return EcsHelper.CastEntityTo<T>(Entity);
	}
	public ComponentType GetComponentType() {
		return ComponentType.PlayerPickaxeComponent;
	}
	public void RegisterComponent() {
		EcsHelper.RegisterComponent<PlayerPickaxeComponent>(this);
	}

	#region Lifecycle
	public override void _Notification(int what) {
		ProcessNotification(what);
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() {
		return LifecycleUpdateType.Update;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) {
		LifecycleHelper.ProcessNotification(this, this, what);
	}
	#endregion

	#endregion
}
