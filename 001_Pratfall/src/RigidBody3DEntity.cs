/*
 * Makes a Godot rigid body into a component-bearing entity and turns the physics engine's per-step
 * contact list into one-time new-contact events. On each physics step, _IntegrateForces reads the
 * ids of the colliders touching the body from the direct body state. It calls
 * ContactListenerComponent.TriggerNewContact for each id not already in _previousContacts, drops
 * ids that are no longer touching, and then passes the same state to the component's
 * OnIntegrateForces callback. The two id sets and the removal list are fields that get cleared and
 * reused across steps, not rebuilt. Every component accessor below calls EcsHelper.GetComponentRef
 * with its private backing field passed by ref, and the Components dictionary holds components
 * keyed by int.
 */
using Godot;
using System.Collections.Generic;

[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class RigidBody3DEntity : RigidBody3D, IEntity
{
	/// <summary>
	/// Exported, so it shows in the Godot inspector and can be set per scene instance; true is only
	/// the default until scene values apply. When it is false, _IntegrateForces returns at once. No
	/// contact events fire, the contact sets are left untouched, and OnIntegrateForces is never
	/// invoked. Any behaviour that hangs off that callback therefore stops for this body as well,
	/// not just contact reporting.
	/// </summary>
	[Export]
	public bool UsesContactListener = true;

	/// <summary>
	/// One-shot skip flag that other code sets from outside. The next _IntegrateForces call that
	/// gets past the UsesContactListener check clears it and returns before any contact work, so
	/// exactly one processed step is skipped, including the OnIntegrateForces callback.
	/// _previousContacts is not touched during the skipped step. A collider that stays in contact
	/// across it does not fire a second new-contact event, and one that separated during it is only
	/// pruned on the following processed step.
	/// </summary>
	public bool IgnoreNextIntegrateForces = false;

	/// <summary>
	/// Scratch list of ids to drop from _previousContacts. A HashSet cannot be modified while it is
	/// being enumerated; that throws InvalidOperationException. So stale ids are collected in one
	/// pass and removed in a second. Keeping the list as a field avoids a new allocation each
	/// physics frame. The 64 is only the starting capacity: if, say, 70 ids go stale in one step,
	/// the list grows once. Clear does not shrink it, so the larger capacity is kept for later
	/// steps.
	/// </summary>
	private readonly List<ulong> _toRemove = new List<ulong>(64);

	/// <summary>
	/// Collider instance ids that have already produced a new-contact event and are still treated
	/// as touching. It persists across steps and is the only record of earlier contacts. An id
	/// enters when its first contact fires the event and leaves after a processed step no longer
	/// reports it. Ids belong to collider objects, not to shapes or contact points, so several
	/// contact points against the same body count as one entry.
	/// </summary>
	private readonly HashSet<ulong> _previousContacts = new HashSet<ulong>();
	/// <summary>
	/// Ids reported in the step being processed; emptied at the start of each processed step and
	/// used only to decide which entries of _previousContacts have gone stale. After an early
	/// return it still holds whatever the last processed step put in it.
	/// </summary>
	private readonly HashSet<ulong> _currentContacts = new HashSet<ulong>();

	/// <summary>
	/// Godot calls this override during each physics step with the body's direct state. The method
	/// works as a set difference over collider ids: ids in this step but not remembered are
	/// announced, and remembered ids missing from this step are forgotten. Trace: step 1 reports
	/// [A, A, B], firing events for A and B and leaving {A, B}. Step 2 reports [B, C], firing only
	/// for C and then dropping A, leaving {B, C}. Step 3 reports [A]; A fires again, B and C are
	/// dropped, leaving {A}.
	/// </summary>
	public override void _IntegrateForces(PhysicsDirectBodyState3D state)
	{
		// Checked before the skip flag, so while listening is off the flag stays set and is spent
		// on the first step after listening resumes. Remembered ids are also frozen during that
		// time. When listening comes back, a collider that was touching before and still is will
		// not be announced again. One that left and returned while listening was off will also
		// stay silent.
		if (!UsesContactListener)
		{
			return;
		}

		if (IgnoreNextIntegrateForces)
		{
			// Clearing before returning is what makes the flag one-shot. The skip happens whether
			// or not the listener component is valid, because the validity check below is not
			// reached on a skipped step.
			IgnoreNextIntegrateForces = false;
			return;
		}

		// Returns when the listener component is not usable for this entity. Nothing later in the
		// method checks the component again, so every use below relies on this check passing
		// within the same call. Each use reads the ContactListenerComponent property afresh, and
		// so calls EcsHelper.GetComponentRef again.
		if (!this.ContactListenerComponent.IsValid())
		{
			// Returning here leaves _previousContacts as it was. If the component becomes valid
			// again later, colliders remembered from before are treated as already announced, even
			// though no valid listener received their events.
			return;
		}

		// In Godot the direct state only lists contacts when contact monitoring is enabled on the
		// body and its reported-contact limit is above zero. Otherwise the count is 0, the loop
		// below does nothing, no events fire, and every remembered id is treated as stale and
		// removed. With count 0 the method ends with both sets empty and still calls
		// OnIntegrateForces.
		var count = state.GetContactCount();

		// Only the contents change, not the set object, and HashSet.Clear keeps the set's
		// capacity, so refilling it each step does not allocate in the usual case.
		_currentContacts.Clear();

		// Contact indices run from 0 to count minus 1. The events below are raised in this index
		// order, one per collider that was not remembered.
		for (int i = 0; i < count; i++)
		{
			// The collider's instance id is the identity key for the whole method. Several contact
			// points against the same collider return the same id, which is why newness is decided
			// by the sets and not by the contact index.
			var id = state.GetContactColliderId(i);

			// Every reported id goes into the current set, new or not, because the stale pass
			// below needs the full list of colliders still touching. Duplicate ids from several
			// contact points collapse here into one entry.
			_currentContacts.Add(id);

			// HashSet.Add returns false when the id is already present, so this one call both
			// tests for newness and records the id. Because it records straight away, a later
			// index in this loop for the same collider finds the id already known and fires
			// nothing. For [A at index 0, A at index 1], only index 0 supplies the position,
			// normal and impulse of A's event.
			if (_previousContacts.Add(id))
			{
				// Built only for a collider seen for the first time, so it describes a single
				// contact point at first touch, not a sum over points. Body uses as, which gives
				// null when the collider object is not a PhysicsBody3D, so handlers must accept a
				// null Body. Velocity receives the negated contact impulse from the state, not the
				// linear velocity of either body.
				var contact = new PhysicsContact
				{
					Position = state.GetContactLocalPosition(i),
					Normal = state.GetContactLocalNormal(i),
					Body = state.GetContactColliderObject(i) as PhysicsBody3D,
					Velocity = -state.GetContactImpulse(i),
				};

				// Confirmed is the default, so when no GetIsConfirmed callback is assigned, every
				// new contact reaches TriggerNewContact marked as confirmed.
				contact.IsConfirmed = true;

				// Read twice per new contact, once for this null test and once for the call, and
				// each read goes through the property. When the callback is null, the default set
				// above stands.
				if (this.ContactListenerComponent.GetIsConfirmed != null)
				{
					// The callback's return value replaces the default outright, and it receives
					// the contact with Position, Normal, Body and Velocity already filled in. A
					// false result does not drop the contact: it still goes to TriggerNewContact,
					// marked unconfirmed. Its id is already in _previousContacts, so it is not
					// evaluated again on later steps while the collider stays in touch. It gets
					// another chance only after the collider is absent for at least one processed
					// step.
					contact.IsConfirmed = this.ContactListenerComponent.GetIsConfirmed(contact);
				}

				// Runs synchronously inside the physics callback, once per newly seen collider, in
				// contact index order. It fires before stale ids are pruned and before
				// OnIntegrateForces runs on this step.
				this.ContactListenerComponent.TriggerNewContact(contact);
			}
		}

		// Empties out the previous step's ids before new stale ids are collected.
		_toRemove.Clear();

		// This loop enumerates _previousContacts, so nothing may add to or remove from that set
		// inside it; that is why removals wait for the next loop. Every id in _currentContacts was
		// already added to _previousContacts above. The stale ids are therefore exactly those in
		// the previous set but not the current one.
		foreach (var id in _previousContacts)
		{
			// Contains on a HashSet is a hash lookup, so this pass costs about one lookup per
			// remembered id and does not scan the contact list.
			if (!_currentContacts.Contains(id))
			{
				_toRemove.Add(id);
			}
		}

		// Removal is allowed here because the enumeration above has finished. After this loop
		// _previousContacts holds exactly the ids in _currentContacts for this step. That is the
		// state the next processed step compares against.
		for (int i = 0; i < _toRemove.Count; i++)
		{
			_previousContacts.Remove(_toRemove[i]);
		}

		// Runs last, and only on steps that got past every early return. It receives the same
		// direct state, so subscribers can read or change forces and velocities after this step's
		// contact events have fired. The null-conditional call does nothing when no callback is
		// assigned.
		this.ContactListenerComponent.OnIntegrateForces?.Invoke(state);
	}

/// <summary>
/// Every component accessor follows this pattern. The property is expression-bodied, so
/// EcsHelper.GetComponentRef runs on each read. It receives the private backing field by ref, along
/// with this entity and the matching ComponentType member. Because the field is passed by ref, the
/// helper can both read it and assign it, and any assignment lands directly in this instance's
/// field. This class does not null-check what comes back.
/// </summary>
public NetworkComponent NetworkComponent =>
EcsHelper.GetComponentRef<NetworkComponent>(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
/// <summary>
/// The one accessor this class reads itself. _IntegrateForces reads it once for IsValid and once
/// for OnIntegrateForces on each processed step. It also reads it three times for each new contact:
/// twice for GetIsConfirmed and once for TriggerNewContact. Each of those reads calls
/// GetComponentRef with __internalContactListenerComponent.
/// </summary>
public ContactListenerComponent ContactListenerComponent =>
EcsHelper.GetComponentRef<ContactListenerComponent>(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
/// <summary>
/// The type argument, the ref field and the ComponentType member must all name the same component.
/// Nothing in this class checks that the ComponentType member agrees with the other two. A copied
/// line that still passes the old member would compile and ask the helper for a different slot than
/// the field it fills.
/// </summary>
public GameplayTagComponent GameplayTagComponent =>
EcsHelper.GetComponentRef<GameplayTagComponent>(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
public AlignWithVelocityComponent AlignWithVelocityComponent =>
EcsHelper.GetComponentRef<AlignWithVelocityComponent>(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent =>
EcsHelper.GetComponentRef<AnimationTreePhysicsTickComponent>(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
public AudioPlayerComponent AudioPlayerComponent =>
EcsHelper.GetComponentRef<AudioPlayerComponent>(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
public BatEatComponent BatEatComponent =>
EcsHelper.GetComponentRef<BatEatComponent>(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
public BatExplodeComponent BatExplodeComponent =>
EcsHelper.GetComponentRef<BatExplodeComponent>(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
public BatFlyingMovementComponent BatFlyingMovementComponent =>
EcsHelper.GetComponentRef<BatFlyingMovementComponent>(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
public BatKickComponent BatKickComponent =>
EcsHelper.GetComponentRef<BatKickComponent>(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
public BiomeFlagPoleComponent BiomeFlagPoleComponent =>
EcsHelper.GetComponentRef<BiomeFlagPoleComponent>(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
public BoneAttachmentSyncComponent BoneAttachmentSyncComponent =>
EcsHelper.GetComponentRef<BoneAttachmentSyncComponent>(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
public BossHealthComponent BossHealthComponent =>
EcsHelper.GetComponentRef<BossHealthComponent>(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
public BuriedMineComponent BuriedMineComponent =>
EcsHelper.GetComponentRef<BuriedMineComponent>(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
public CameraShakeComponent CameraShakeComponent =>
EcsHelper.GetComponentRef<CameraShakeComponent>(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
public CameraShakeReceiverComponent CameraShakeReceiverComponent =>
EcsHelper.GetComponentRef<CameraShakeReceiverComponent>(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
public ChangeLightOverTimeComponent ChangeLightOverTimeComponent =>
EcsHelper.GetComponentRef<ChangeLightOverTimeComponent>(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent =>
EcsHelper.GetComponentRef<ChangeMaterialContinuouslyComponent>(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
public CheckpointStatueComponent CheckpointStatueComponent =>
EcsHelper.GetComponentRef<CheckpointStatueComponent>(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent =>
EcsHelper.GetComponentRef<ChunkPhysicsObjectComponent>(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
public CloudRotationComponent CloudRotationComponent =>
EcsHelper.GetComponentRef<CloudRotationComponent>(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
public CollisionSoundComponent CollisionSoundComponent =>
EcsHelper.GetComponentRef<CollisionSoundComponent>(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
public CoreDamageCrackComponent CoreDamageCrackComponent =>
EcsHelper.GetComponentRef<CoreDamageCrackComponent>(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
public CoreDeathComponent CoreDeathComponent =>
EcsHelper.GetComponentRef<CoreDeathComponent>(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
/// <summary>
/// The accessors are not in strict alphabetical order; this one sits among the C entries. Search by
/// name rather than by position when editing. Order has no effect on behaviour; only the three
/// names inside each accessor matter.
/// </summary>
public PlayerCosmeticsComponent PlayerCosmeticsComponent =>
EcsHelper.GetComponentRef<PlayerCosmeticsComponent>(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
public CrownFloatComponent CrownFloatComponent =>
EcsHelper.GetComponentRef<CrownFloatComponent>(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
public DeathComponent DeathComponent =>
EcsHelper.GetComponentRef<DeathComponent>(ref __internalDeathComponent, this, ComponentType.DeathComponent);
public DepthScoreComponent DepthScoreComponent =>
EcsHelper.GetComponentRef<DepthScoreComponent>(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent =>
EcsHelper.GetComponentRef<DespawnWhenTooFarAwayComponent>(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
public DestroyEntityBelowYComponent DestroyEntityBelowYComponent =>
EcsHelper.GetComponentRef<DestroyEntityBelowYComponent>(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
public DestroyOnDeathComponent DestroyOnDeathComponent =>
EcsHelper.GetComponentRef<DestroyOnDeathComponent>(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
public DiggingMineComponent DiggingMineComponent =>
EcsHelper.GetComponentRef<DiggingMineComponent>(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent =>
EcsHelper.GetComponentRef<DisableVisibilityOnCompatibilityRendererComponent>(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
public DistanceLightComponent DistanceLightComponent =>
EcsHelper.GetComponentRef<DistanceLightComponent>(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
public DogBarkComponent DogBarkComponent =>
EcsHelper.GetComponentRef<DogBarkComponent>(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
public EmissiveLightComponent EmissiveLightComponent =>
EcsHelper.GetComponentRef<EmissiveLightComponent>(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
public EmoteComponent EmoteComponent =>
EcsHelper.GetComponentRef<EmoteComponent>(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
/// <summary>
/// This accessor's type, backing field and ComponentType member are all named without the Component
/// suffix, and any new reference to it has to use those exact names.
/// </summary>
public EnableInteractableOnDugOut EnableInteractableOnDugOut =>
EcsHelper.GetComponentRef<EnableInteractableOnDugOut>(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
public EnemySpawnerComponent EnemySpawnerComponent =>
EcsHelper.GetComponentRef<EnemySpawnerComponent>(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
public ExplosionComponent ExplosionComponent =>
EcsHelper.GetComponentRef<ExplosionComponent>(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
public ExplosionInstanceComponent ExplosionInstanceComponent =>
EcsHelper.GetComponentRef<ExplosionInstanceComponent>(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
public ExplosionReceiverComponent ExplosionReceiverComponent =>
EcsHelper.GetComponentRef<ExplosionReceiverComponent>(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
public FirstPersonMovementComponent FirstPersonMovementComponent =>
EcsHelper.GetComponentRef<FirstPersonMovementComponent>(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent =>
EcsHelper.GetComponentRef<FlagPoleItemSpawnComponent>(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
public FlickerLightSizeComponent FlickerLightSizeComponent =>
EcsHelper.GetComponentRef<FlickerLightSizeComponent>(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
public GamemodeSignComponent GamemodeSignComponent =>
EcsHelper.GetComponentRef<GamemodeSignComponent>(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent =>
EcsHelper.GetComponentRef<GameOverOnAllPlayersDeadComponent>(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
public GoblinMovementComponent GoblinMovementComponent =>
EcsHelper.GetComponentRef<GoblinMovementComponent>(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
public GoblinSpawnComponent GoblinSpawnComponent =>
EcsHelper.GetComponentRef<GoblinSpawnComponent>(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
public GoldCoinComponent GoldCoinComponent =>
EcsHelper.GetComponentRef<GoldCoinComponent>(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
public HatFallPropellerComponent HatFallPropellerComponent =>
EcsHelper.GetComponentRef<HatFallPropellerComponent>(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
public HealOnKillComponent HealOnKillComponent =>
EcsHelper.GetComponentRef<HealOnKillComponent>(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
public HitPointsComponent HitPointsComponent =>
EcsHelper.GetComponentRef<HitPointsComponent>(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
public HudMarkerComponent HudMarkerComponent =>
EcsHelper.GetComponentRef<HudMarkerComponent>(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
public IconComponent IconComponent =>
EcsHelper.GetComponentRef<IconComponent>(ref __internalIconComponent, this, ComponentType.IconComponent);
public ImposterReplaceComponent ImposterReplaceComponent =>
EcsHelper.GetComponentRef<ImposterReplaceComponent>(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent =>
EcsHelper.GetComponentRef<IncreaseLightIntensityOnCompatibilityRendererComponent>(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent =>
EcsHelper.GetComponentRef<IncreaseParticlesOnCompatibilityRendererComponent>(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
public InteractableAudioPlayerComponent InteractableAudioPlayerComponent =>
EcsHelper.GetComponentRef<InteractableAudioPlayerComponent>(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
public InteractableBounceComponent InteractableBounceComponent =>
EcsHelper.GetComponentRef<InteractableBounceComponent>(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
public InteractableChameleonBranchComponent InteractableChameleonBranchComponent =>
EcsHelper.GetComponentRef<InteractableChameleonBranchComponent>(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent =>
EcsHelper.GetComponentRef<InteractableEmissionEnergyCurveComponent>(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
public InteractableExplosionComponent InteractableExplosionComponent =>
EcsHelper.GetComponentRef<InteractableExplosionComponent>(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
public InteractableGravityComponent InteractableGravityComponent =>
EcsHelper.GetComponentRef<InteractableGravityComponent>(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent =>
EcsHelper.GetComponentRef<InteractableNodeVisibilityComponent>(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
public InteractableParticleComponent InteractableParticleComponent =>
EcsHelper.GetComponentRef<InteractableParticleComponent>(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
public InteractableScaleCurveComponent InteractableScaleCurveComponent =>
EcsHelper.GetComponentRef<InteractableScaleCurveComponent>(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
public InteractableSpinComponent InteractableSpinComponent =>
EcsHelper.GetComponentRef<InteractableSpinComponent>(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
public InventoryComponent InventoryComponent =>
EcsHelper.GetComponentRef<InventoryComponent>(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
public KnockbackOnHitComponent KnockbackOnHitComponent =>
EcsHelper.GetComponentRef<KnockbackOnHitComponent>(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
public LifetimeComponent LifetimeComponent =>
EcsHelper.GetComponentRef<LifetimeComponent>(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
public LightBlinkComponent LightBlinkComponent =>
EcsHelper.GetComponentRef<LightBlinkComponent>(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
public LineComponent LineComponent =>
EcsHelper.GetComponentRef<LineComponent>(ref __internalLineComponent, this, ComponentType.LineComponent);
public LoadLevelVolumeComponent LoadLevelVolumeComponent =>
EcsHelper.GetComponentRef<LoadLevelVolumeComponent>(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
public MeshRandomizerComponent MeshRandomizerComponent =>
EcsHelper.GetComponentRef<MeshRandomizerComponent>(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
public NetworkContactComponent NetworkContactComponent =>
EcsHelper.GetComponentRef<NetworkContactComponent>(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
public NetworkEntitySpawnComponent NetworkEntitySpawnComponent =>
EcsHelper.GetComponentRef<NetworkEntitySpawnComponent>(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
public NetworkGroupComponent NetworkGroupComponent =>
EcsHelper.GetComponentRef<NetworkGroupComponent>(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
public NetworkVoicePlayerComponent NetworkVoicePlayerComponent =>
EcsHelper.GetComponentRef<NetworkVoicePlayerComponent>(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
public NodeRandomizerComponent NodeRandomizerComponent =>
EcsHelper.GetComponentRef<NodeRandomizerComponent>(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
public NoFallDamageAreaComponent NoFallDamageAreaComponent =>
EcsHelper.GetComponentRef<NoFallDamageAreaComponent>(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
public ParticleComponent ParticleComponent =>
EcsHelper.GetComponentRef<ParticleComponent>(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
public PickaxeHittableComponent PickaxeHittableComponent =>
EcsHelper.GetComponentRef<PickaxeHittableComponent>(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
public PickupItemOnDeathComponent PickupItemOnDeathComponent =>
EcsHelper.GetComponentRef<PickupItemOnDeathComponent>(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
public PlayerAdvancedModeComponent PlayerAdvancedModeComponent =>
EcsHelper.GetComponentRef<PlayerAdvancedModeComponent>(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
public PlayerAmbientParticleComponent PlayerAmbientParticleComponent =>
EcsHelper.GetComponentRef<PlayerAmbientParticleComponent>(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
public PlayerAnimationComponent PlayerAnimationComponent =>
EcsHelper.GetComponentRef<PlayerAnimationComponent>(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
public PlayerCameraComponent PlayerCameraComponent =>
EcsHelper.GetComponentRef<PlayerCameraComponent>(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
public PlayerCatchComponent PlayerCatchComponent =>
EcsHelper.GetComponentRef<PlayerCatchComponent>(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
public PlayerCheckpointComponent PlayerCheckpointComponent =>
EcsHelper.GetComponentRef<PlayerCheckpointComponent>(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
public PlayerCollisionComponent PlayerCollisionComponent =>
EcsHelper.GetComponentRef<PlayerCollisionComponent>(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
public PlayerContactDamageComponent PlayerContactDamageComponent =>
EcsHelper.GetComponentRef<PlayerContactDamageComponent>(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
public PlayerCrownComponent PlayerCrownComponent =>
EcsHelper.GetComponentRef<PlayerCrownComponent>(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
public PlayerDamageAreaComponent PlayerDamageAreaComponent =>
EcsHelper.GetComponentRef<PlayerDamageAreaComponent>(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
public PlayerDistanceLightComponent PlayerDistanceLightComponent =>
EcsHelper.GetComponentRef<PlayerDistanceLightComponent>(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
public PlayerDropAdvantageComponent PlayerDropAdvantageComponent =>
EcsHelper.GetComponentRef<PlayerDropAdvantageComponent>(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
public PlayerEmoteComponent PlayerEmoteComponent =>
EcsHelper.GetComponentRef<PlayerEmoteComponent>(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
public PlayerFallDamageComponent PlayerFallDamageComponent =>
EcsHelper.GetComponentRef<PlayerFallDamageComponent>(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
public PlayerGoldAttractorComponent PlayerGoldAttractorComponent =>
EcsHelper.GetComponentRef<PlayerGoldAttractorComponent>(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
public PlayerHandSlotComponent PlayerHandSlotComponent =>
EcsHelper.GetComponentRef<PlayerHandSlotComponent>(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
public PlayerHealthComponent PlayerHealthComponent =>
EcsHelper.GetComponentRef<PlayerHealthComponent>(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
public PlayerHealthDrainComponent PlayerHealthDrainComponent =>
EcsHelper.GetComponentRef<PlayerHealthDrainComponent>(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
public PlayerHonkComponent PlayerHonkComponent =>
EcsHelper.GetComponentRef<PlayerHonkComponent>(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
public PlayerJourneyRecordComponent PlayerJourneyRecordComponent =>
EcsHelper.GetComponentRef<PlayerJourneyRecordComponent>(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
public PlayerLateJoinComponent PlayerLateJoinComponent =>
EcsHelper.GetComponentRef<PlayerLateJoinComponent>(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
public PlayerMaterialBootComponent PlayerMaterialBootComponent =>
EcsHelper.GetComponentRef<PlayerMaterialBootComponent>(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
public PlayerMeshComponent PlayerMeshComponent =>
EcsHelper.GetComponentRef<PlayerMeshComponent>(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
public PlayerMonitorComponent PlayerMonitorComponent =>
EcsHelper.GetComponentRef<PlayerMonitorComponent>(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
public PlayerMovementSoundComponent PlayerMovementSoundComponent =>
EcsHelper.GetComponentRef<PlayerMovementSoundComponent>(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
public PlayerPickaxeComponent PlayerPickaxeComponent =>
EcsHelper.GetComponentRef<PlayerPickaxeComponent>(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
public PlayerPingingComponent PlayerPingingComponent =>
EcsHelper.GetComponentRef<PlayerPingingComponent>(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
public PlayerProgressionComponent PlayerProgressionComponent =>
EcsHelper.GetComponentRef<PlayerProgressionComponent>(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
public PlayerReviveComponent PlayerReviveComponent =>
EcsHelper.GetComponentRef<PlayerReviveComponent>(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
public PlayerSkeletonComponent PlayerSkeletonComponent =>
EcsHelper.GetComponentRef<PlayerSkeletonComponent>(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
public PlayerSlideEffectComponent PlayerSlideEffectComponent =>
EcsHelper.GetComponentRef<PlayerSlideEffectComponent>(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent =>
EcsHelper.GetComponentRef<PlayerSpectateOnDeathComponent>(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
public PlayerTeleportEffectComponent PlayerTeleportEffectComponent =>
EcsHelper.GetComponentRef<PlayerTeleportEffectComponent>(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
public PlayerToastComponent PlayerToastComponent =>
EcsHelper.GetComponentRef<PlayerToastComponent>(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
public PlayerUnconsciousComponent PlayerUnconsciousComponent =>
EcsHelper.GetComponentRef<PlayerUnconsciousComponent>(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
public ProceduralCaveComponent ProceduralCaveComponent =>
EcsHelper.GetComponentRef<ProceduralCaveComponent>(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
public ProjectileRagdollComponent ProjectileRagdollComponent =>
EcsHelper.GetComponentRef<ProjectileRagdollComponent>(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
public PuppyColorComponent PuppyColorComponent =>
EcsHelper.GetComponentRef<PuppyColorComponent>(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
public RagdollComponent RagdollComponent =>
EcsHelper.GetComponentRef<RagdollComponent>(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
public RandomBarkComponent RandomBarkComponent =>
EcsHelper.GetComponentRef<RandomBarkComponent>(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent =>
EcsHelper.GetComponentRef<RandomScaleSeedPositionComponent>(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
public ReviveOnKillComponent ReviveOnKillComponent =>
EcsHelper.GetComponentRef<ReviveOnKillComponent>(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
public RotateComponent RotateComponent =>
EcsHelper.GetComponentRef<RotateComponent>(ref __internalRotateComponent, this, ComponentType.RotateComponent);
public ScreenshotComponent ScreenshotComponent =>
EcsHelper.GetComponentRef<ScreenshotComponent>(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent =>
EcsHelper.GetComponentRef<SetShaderParamOnCompatibilityRendererComponent>(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
public ShakeComponent ShakeComponent =>
EcsHelper.GetComponentRef<ShakeComponent>(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
public ShowRandomMeshComponent ShowRandomMeshComponent =>
EcsHelper.GetComponentRef<ShowRandomMeshComponent>(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent =>
EcsHelper.GetComponentRef<SpawnEntityOnDeathComponent>(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent =>
EcsHelper.GetComponentRef<SpawnGoldOnDeathComponent>(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent =>
EcsHelper.GetComponentRef<SpawnGrenadesOnExplosionComponent>(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
public SpittingEnemyComponent SpittingEnemyComponent =>
EcsHelper.GetComponentRef<SpittingEnemyComponent>(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
public StickyComponent StickyComponent =>
EcsHelper.GetComponentRef<StickyComponent>(ref __internalStickyComponent, this, ComponentType.StickyComponent);
public StunAreaComponent StunAreaComponent =>
EcsHelper.GetComponentRef<StunAreaComponent>(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
public TalkAnimationBlendComponent TalkAnimationBlendComponent =>
EcsHelper.GetComponentRef<TalkAnimationBlendComponent>(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
public ThrowFlareComponent ThrowFlareComponent =>
EcsHelper.GetComponentRef<ThrowFlareComponent>(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
public TrackerHatNumberComponent TrackerHatNumberComponent =>
EcsHelper.GetComponentRef<TrackerHatNumberComponent>(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
public TreasureComponent TreasureComponent =>
EcsHelper.GetComponentRef<TreasureComponent>(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
public VoxelFieldComponent VoxelFieldComponent =>
EcsHelper.GetComponentRef<VoxelFieldComponent>(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
public WaterBubbleComponent WaterBubbleComponent =>
EcsHelper.GetComponentRef<WaterBubbleComponent>(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
public WinGameOnDeathComponent WinGameOnDeathComponent =>
EcsHelper.GetComponentRef<WinGameOnDeathComponent>(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent =>
EcsHelper.GetComponentRef<WorldEnvironmentBlendComponent>(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent =>
EcsHelper.GetComponentRef<WorldEnvironmentSettingsComponent>(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
public WormMovementComponent WormMovementComponent =>
EcsHelper.GetComponentRef<WormMovementComponent>(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
public WormSpawnComponent WormSpawnComponent =>
EcsHelper.GetComponentRef<WormSpawnComponent>(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
public ZiplineComponent ZiplineComponent =>
EcsHelper.GetComponentRef<ZiplineComponent>(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
public ZiplineUserComponent ZiplineUserComponent =>
EcsHelper.GetComponentRef<ZiplineUserComponent>(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
public InteractableColliderTrackingComponent InteractableColliderTrackingComponent =>
EcsHelper.GetComponentRef<InteractableColliderTrackingComponent>(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
public InteractableComponent InteractableComponent =>
EcsHelper.GetComponentRef<InteractableComponent>(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
public InteractableHolderComponent InteractableHolderComponent =>
EcsHelper.GetComponentRef<InteractableHolderComponent>(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
public GenerateBlobOnContactComponent GenerateBlobOnContactComponent =>
EcsHelper.GetComponentRef<GenerateBlobOnContactComponent>(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent =>
EcsHelper.GetComponentRef<GenerateBridgeTrajectoryComponent>(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent =>
EcsHelper.GetComponentRef<GenerateSpikeOnBounceComponent>(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent =>
EcsHelper.GetComponentRef<InteractableActivateFreezeBootComponent>(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
public InteractableBatHornComponent InteractableBatHornComponent =>
EcsHelper.GetComponentRef<InteractableBatHornComponent>(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
public InteractableBatteryComponent InteractableBatteryComponent =>
EcsHelper.GetComponentRef<InteractableBatteryComponent>(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
public InteractableCameraComponent InteractableCameraComponent =>
EcsHelper.GetComponentRef<InteractableCameraComponent>(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
public InteractableCrownComponent InteractableCrownComponent =>
EcsHelper.GetComponentRef<InteractableCrownComponent>(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
public InteractableDogHoleComponent InteractableDogHoleComponent =>
EcsHelper.GetComponentRef<InteractableDogHoleComponent>(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
public InteractableDogPoopComponent InteractableDogPoopComponent =>
EcsHelper.GetComponentRef<InteractableDogPoopComponent>(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
public InteractableDrillerComponent InteractableDrillerComponent =>
EcsHelper.GetComponentRef<InteractableDrillerComponent>(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
public InteractableDrillLauncherComponent InteractableDrillLauncherComponent =>
EcsHelper.GetComponentRef<InteractableDrillLauncherComponent>(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
public InteractableExtractorComponent InteractableExtractorComponent =>
EcsHelper.GetComponentRef<InteractableExtractorComponent>(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
/// <summary>
/// Another entry without the Component suffix. Its field and ComponentType member use the same
/// unsuffixed name, and they must stay in step if it is ever renamed.
/// </summary>
public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer =>
EcsHelper.GetComponentRef<InteractableFeedFoodToPlayer>(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
public InteractableFireworksComponent InteractableFireworksComponent =>
EcsHelper.GetComponentRef<InteractableFireworksComponent>(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
public InteractableFlareComponent InteractableFlareComponent =>
EcsHelper.GetComponentRef<InteractableFlareComponent>(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent =>
EcsHelper.GetComponentRef<InteractableFoodVoiceModifierComponent>(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
public InteractableGravityModifierComponent InteractableGravityModifierComponent =>
EcsHelper.GetComponentRef<InteractableGravityModifierComponent>(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
public InteractableGrenadeComponent InteractableGrenadeComponent =>
EcsHelper.GetComponentRef<InteractableGrenadeComponent>(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
public InteractableGunComponent InteractableGunComponent =>
EcsHelper.GetComponentRef<InteractableGunComponent>(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
public InteractableHealthPotionComponent InteractableHealthPotionComponent =>
EcsHelper.GetComponentRef<InteractableHealthPotionComponent>(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
public InteractableLaserGunComponent InteractableLaserGunComponent =>
EcsHelper.GetComponentRef<InteractableLaserGunComponent>(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
public InteractableLoadLevelComponent InteractableLoadLevelComponent =>
EcsHelper.GetComponentRef<InteractableLoadLevelComponent>(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
public InteractableMegaphoneComponent InteractableMegaphoneComponent =>
EcsHelper.GetComponentRef<InteractableMegaphoneComponent>(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
public InteractablePickupItemComponent InteractablePickupItemComponent =>
EcsHelper.GetComponentRef<InteractablePickupItemComponent>(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
public InteractablePlaySoundComponent InteractablePlaySoundComponent =>
EcsHelper.GetComponentRef<InteractablePlaySoundComponent>(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
public InteractableReviveAllComponent InteractableReviveAllComponent =>
EcsHelper.GetComponentRef<InteractableReviveAllComponent>(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent =>
EcsHelper.GetComponentRef<InteractableSetUnconsciousComponent>(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent =>
EcsHelper.GetComponentRef<InteractableShowCharacterEditorComponent>(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent =>
EcsHelper.GetComponentRef<InteractableShowGameCustomizerComponent>(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent =>
EcsHelper.GetComponentRef<InteractableShowInviteOverlayComponent>(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
public InteractableSpawnerComponent InteractableSpawnerComponent =>
EcsHelper.GetComponentRef<InteractableSpawnerComponent>(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
public InteractableStartDrillerComponent InteractableStartDrillerComponent =>
EcsHelper.GetComponentRef<InteractableStartDrillerComponent>(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
public InteractableTeleporterComponent InteractableTeleporterComponent =>
EcsHelper.GetComponentRef<InteractableTeleporterComponent>(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
public InteractableThumperComponent InteractableThumperComponent =>
EcsHelper.GetComponentRef<InteractableThumperComponent>(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
public InteractableTreasureChestComponent InteractableTreasureChestComponent =>
EcsHelper.GetComponentRef<InteractableTreasureChestComponent>(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent =>
EcsHelper.GetComponentRef<InteractableUnlockDogBallAchievementComponent>(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
public InteractableVendingMachineComponent InteractableVendingMachineComponent =>
EcsHelper.GetComponentRef<InteractableVendingMachineComponent>(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
public InteractableWinComponent InteractableWinComponent =>
EcsHelper.GetComponentRef<InteractableWinComponent>(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent =>
EcsHelper.GetComponentRef<InteractableZiplineLauncherComponent>(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
public InverseExplosionSnakeComponent InverseExplosionSnakeComponent =>
EcsHelper.GetComponentRef<InverseExplosionSnakeComponent>(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent =>
EcsHelper.GetComponentRef<SpawnMeshOnBounceComponent>(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
/// <summary>
/// From here on the list no longer follows the alphabetical run above. The pattern is unchanged, so
/// these accessors behave exactly like the earlier ones. Adding a component means adding both a
/// property and a backing field. A property whose field is absent fails to compile, while a field
/// with no property is never reached by this pattern.
/// </summary>
public InteractionComponent InteractionComponent =>
EcsHelper.GetComponentRef<InteractionComponent>(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
public NetworkTransformComponent NetworkTransformComponent =>
EcsHelper.GetComponentRef<NetworkTransformComponent>(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
public RotateHolderComponent RotateHolderComponent =>
EcsHelper.GetComponentRef<RotateHolderComponent>(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
public ChunkEntityComponent ChunkEntityComponent =>
EcsHelper.GetComponentRef<ChunkEntityComponent>(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
public ChunkLoaderComponent ChunkLoaderComponent =>
EcsHelper.GetComponentRef<ChunkLoaderComponent>(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
/// <summary>
/// Named without the Component suffix, like the others noted above. The backing field and the
/// ComponentType member carry the same name.
/// </summary>
public VoxelFieldInstance VoxelFieldInstance =>
EcsHelper.GetComponentRef<VoxelFieldInstance>(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
public TestComponent TestComponent =>
EcsHelper.GetComponentRef<TestComponent>(ref __internalTestComponent, this, ComponentType.TestComponent);
/// <summary>
/// Last accessor in the list. Its backing field is also the last in the field block. Properties and
/// fields appear in the same order, which makes a missing pair easy to spot, though the compiler
/// does not require it.
/// </summary>
public StatsRuntimeComponent StatsRuntimeComponent =>
EcsHelper.GetComponentRef<StatsRuntimeComponent>(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
/// <summary>
/// Backing slots for the accessors above, one per component. They are private, so outside code
/// reaches them only through the properties and therefore through GetComponentRef. Each starts at
/// its type's default value, and nothing in this class body assigns one directly. Any value they
/// hold comes from the by-ref writes made inside GetComponentRef.
/// </summary>
private NetworkComponent __internalNetworkComponent;
/// <summary>
/// Backs the only accessor that this class reads itself. Every use in _IntegrateForces passes this
/// field by ref into GetComponentRef.
/// </summary>
private ContactListenerComponent __internalContactListenerComponent;
private GameplayTagComponent __internalGameplayTagComponent;
private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
private AudioPlayerComponent __internalAudioPlayerComponent;
private BatEatComponent __internalBatEatComponent;
private BatExplodeComponent __internalBatExplodeComponent;
private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
private BatKickComponent __internalBatKickComponent;
private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
private BossHealthComponent __internalBossHealthComponent;
private BuriedMineComponent __internalBuriedMineComponent;
private CameraShakeComponent __internalCameraShakeComponent;
private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
private CheckpointStatueComponent __internalCheckpointStatueComponent;
private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
private CloudRotationComponent __internalCloudRotationComponent;
private CollisionSoundComponent __internalCollisionSoundComponent;
private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
private CoreDeathComponent __internalCoreDeathComponent;
private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
private CrownFloatComponent __internalCrownFloatComponent;
private DeathComponent __internalDeathComponent;
private DepthScoreComponent __internalDepthScoreComponent;
private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
private DiggingMineComponent __internalDiggingMineComponent;
private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
private DistanceLightComponent __internalDistanceLightComponent;
private DogBarkComponent __internalDogBarkComponent;
private EmissiveLightComponent __internalEmissiveLightComponent;
private EmoteComponent __internalEmoteComponent;
private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
private EnemySpawnerComponent __internalEnemySpawnerComponent;
private ExplosionComponent __internalExplosionComponent;
private ExplosionInstanceComponent __internalExplosionInstanceComponent;
private ExplosionReceiverComponent __internalExplosionReceiverComponent;
private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
private GamemodeSignComponent __internalGamemodeSignComponent;
private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
private GoblinMovementComponent __internalGoblinMovementComponent;
private GoblinSpawnComponent __internalGoblinSpawnComponent;
private GoldCoinComponent __internalGoldCoinComponent;
private HatFallPropellerComponent __internalHatFallPropellerComponent;
private HealOnKillComponent __internalHealOnKillComponent;
private HitPointsComponent __internalHitPointsComponent;
private HudMarkerComponent __internalHudMarkerComponent;
private IconComponent __internalIconComponent;
private ImposterReplaceComponent __internalImposterReplaceComponent;
private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
private InteractableBounceComponent __internalInteractableBounceComponent;
private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
private InteractableExplosionComponent __internalInteractableExplosionComponent;
private InteractableGravityComponent __internalInteractableGravityComponent;
private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
private InteractableParticleComponent __internalInteractableParticleComponent;
private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
private InteractableSpinComponent __internalInteractableSpinComponent;
private InventoryComponent __internalInventoryComponent;
private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
private LifetimeComponent __internalLifetimeComponent;
private LightBlinkComponent __internalLightBlinkComponent;
private LineComponent __internalLineComponent;
private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
private MeshRandomizerComponent __internalMeshRandomizerComponent;
private NetworkContactComponent __internalNetworkContactComponent;
private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
private NetworkGroupComponent __internalNetworkGroupComponent;
private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
private NodeRandomizerComponent __internalNodeRandomizerComponent;
private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
private ParticleComponent __internalParticleComponent;
private PickaxeHittableComponent __internalPickaxeHittableComponent;
private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
private PlayerAnimationComponent __internalPlayerAnimationComponent;
private PlayerCameraComponent __internalPlayerCameraComponent;
private PlayerCatchComponent __internalPlayerCatchComponent;
private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
private PlayerCollisionComponent __internalPlayerCollisionComponent;
private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
private PlayerCrownComponent __internalPlayerCrownComponent;
private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
private PlayerEmoteComponent __internalPlayerEmoteComponent;
private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
private PlayerHealthComponent __internalPlayerHealthComponent;
private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
private PlayerHonkComponent __internalPlayerHonkComponent;
private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
private PlayerMeshComponent __internalPlayerMeshComponent;
private PlayerMonitorComponent __internalPlayerMonitorComponent;
private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
private PlayerPingingComponent __internalPlayerPingingComponent;
private PlayerProgressionComponent __internalPlayerProgressionComponent;
private PlayerReviveComponent __internalPlayerReviveComponent;
private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
private PlayerToastComponent __internalPlayerToastComponent;
private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
private ProceduralCaveComponent __internalProceduralCaveComponent;
private ProjectileRagdollComponent __internalProjectileRagdollComponent;
private PuppyColorComponent __internalPuppyColorComponent;
private RagdollComponent __internalRagdollComponent;
private RandomBarkComponent __internalRandomBarkComponent;
private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
private ReviveOnKillComponent __internalReviveOnKillComponent;
private RotateComponent __internalRotateComponent;
private ScreenshotComponent __internalScreenshotComponent;
private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
private ShakeComponent __internalShakeComponent;
private ShowRandomMeshComponent __internalShowRandomMeshComponent;
private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
private SpittingEnemyComponent __internalSpittingEnemyComponent;
private StickyComponent __internalStickyComponent;
private StunAreaComponent __internalStunAreaComponent;
private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
private ThrowFlareComponent __internalThrowFlareComponent;
private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
private TreasureComponent __internalTreasureComponent;
private VoxelFieldComponent __internalVoxelFieldComponent;
private WaterBubbleComponent __internalWaterBubbleComponent;
private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
private WormMovementComponent __internalWormMovementComponent;
private WormSpawnComponent __internalWormSpawnComponent;
private ZiplineComponent __internalZiplineComponent;
private ZiplineUserComponent __internalZiplineUserComponent;
private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
private InteractableComponent __internalInteractableComponent;
private InteractableHolderComponent __internalInteractableHolderComponent;
private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
private InteractableBatHornComponent __internalInteractableBatHornComponent;
private InteractableBatteryComponent __internalInteractableBatteryComponent;
private InteractableCameraComponent __internalInteractableCameraComponent;
private InteractableCrownComponent __internalInteractableCrownComponent;
private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
private InteractableDrillerComponent __internalInteractableDrillerComponent;
private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
private InteractableExtractorComponent __internalInteractableExtractorComponent;
private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
private InteractableFireworksComponent __internalInteractableFireworksComponent;
private InteractableFlareComponent __internalInteractableFlareComponent;
private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
private InteractableGunComponent __internalInteractableGunComponent;
private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
private InteractableThumperComponent __internalInteractableThumperComponent;
private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
private InteractableWinComponent __internalInteractableWinComponent;
private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
private InteractionComponent __internalInteractionComponent;
private NetworkTransformComponent __internalNetworkTransformComponent;
private RotateHolderComponent __internalRotateHolderComponent;
private ChunkEntityComponent __internalChunkEntityComponent;
private ChunkLoaderComponent __internalChunkLoaderComponent;
private VoxelFieldInstance __internalVoxelFieldInstance;
private TestComponent __internalTestComponent;
private StatsRuntimeComponent __internalStatsRuntimeComponent;
/// <summary>
/// A get-only auto-property initialised once per entity instance. The dictionary object is never
/// replaced, but any code holding the reference can add or remove entries. It is keyed by int and
/// sized up front to IEntity.DefaultComponentsDictCapacity, a static member of the IEntity
/// interface. That many entries fit before the dictionary has to grow.
/// </summary>
public System.Collections.Generic.Dictionary<int, IComponent> Components { get;} = new System.Collections.Generic.Dictionary<int, IComponent>(IEntity.DefaultComponentsDictCapacity);
}
