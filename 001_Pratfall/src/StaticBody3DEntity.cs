/*
 * Makes a Godot static physics body act as an entity whose components are reached through typed,
 * nullable read-only properties. Each property passes its own private backing field by reference
 * to EcsHelper.GetComponentRef, along with the entity itself and the ComponentType member of the
 * same name, and returns whatever the helper yields. Because the field goes by reference, anything
 * the helper stores there stays on this instance and is what the next read of that property sees.
 * The Components dictionary, created once per instance, is the only other state the class holds.
 * The properties do not depend on one another, so they can be read in any order, and any of them
 * may return null.
 */
#nullable enable
using System.Collections.Generic;
using System.ComponentModel;
using Godot;

[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class StaticBody3DEntity : StaticBody3D, IEntity
{
	/// <summary>
	/// Each backing field is declared nullable and starts as null. With the nullable context
	/// enabled above, the compiler treats these as possibly-null references and warns when code
	/// dereferences them without a check. Reference fields default to null anyway, so the explicit
	/// initializers only restate that a new entity holds nothing in any slot until a getter's call
	/// to the helper puts something there.
	/// </summary>
	private NetworkComponent? __internalNetworkComponent = null;
	/// <summary>
	/// The first three fields come before an otherwise mostly alphabetical run. Declaration order
	/// has no effect on behaviour, because each field is reached only through its own property and
	/// nothing iterates over them. Look up a slot by its name rather than by where it should sort.
	/// </summary>
	private ContactListenerComponent? __internalContactListenerComponent = null;
	private GameplayTagComponent? __internalGameplayTagComponent = null;
	/// <summary>
	/// Each field here is paired with one public property further down that hands it to the helper
	/// by reference. No other member in this class reads or writes these fields. Renaming a field
	/// therefore means changing only its declaration and that one getter.
	/// </summary>
	private AlignWithVelocityComponent? __internalAlignWithVelocityComponent = null;
	private AnimationTreePhysicsTickComponent? __internalAnimationTreePhysicsTickComponent = null;
	private AudioPlayerComponent? __internalAudioPlayerComponent = null;
	private BatEatComponent? __internalBatEatComponent = null;
	private BatExplodeComponent? __internalBatExplodeComponent = null;
	private BatFlyingMovementComponent? __internalBatFlyingMovementComponent = null;
	private BatKickComponent? __internalBatKickComponent = null;
	private BiomeFlagPoleComponent? __internalBiomeFlagPoleComponent = null;
	private BoneAttachmentSyncComponent? __internalBoneAttachmentSyncComponent = null;
	private BossHealthComponent? __internalBossHealthComponent = null;
	private BuriedMineComponent? __internalBuriedMineComponent = null;
	private CameraShakeComponent? __internalCameraShakeComponent = null;
	/// <summary>
	/// CameraShakeReceiverComponent has its own slot, separate from CameraShakeComponent above it
	/// and from ShakeComponent further down. The three names are close enough to swap by mistake
	/// when a line is copied, and the class does nothing to link them.
	/// </summary>
	private CameraShakeReceiverComponent? __internalCameraShakeReceiverComponent = null;
	private ChangeLightOverTimeComponent? __internalChangeLightOverTimeComponent = null;
	private ChangeMaterialContinuouslyComponent? __internalChangeMaterialContinuouslyComponent = null;
	private CheckpointStatueComponent? __internalCheckpointStatueComponent = null;
	private ChunkPhysicsObjectComponent? __internalChunkPhysicsObjectComponent = null;
	private CloudRotationComponent? __internalCloudRotationComponent = null;
	private CollisionSoundComponent? __internalCollisionSoundComponent = null;
	private CoreDamageCrackComponent? __internalCoreDamageCrackComponent = null;
	private CoreDeathComponent? __internalCoreDeathComponent = null;
	/// <summary>
	/// This slot sits among the C entries even though its name starts with P. Its position has no
	/// effect, and the matching getter is in the same out-of-order spot further down, so search for
	/// it by name.
	/// </summary>
	private PlayerCosmeticsComponent? __internalPlayerCosmeticsComponent = null;
	private CrownFloatComponent? __internalCrownFloatComponent = null;
	private DeathComponent? __internalDeathComponent = null;
	private DepthScoreComponent? __internalDepthScoreComponent = null;
	private DespawnWhenTooFarAwayComponent? __internalDespawnWhenTooFarAwayComponent = null;
	private DestroyEntityBelowYComponent? __internalDestroyEntityBelowYComponent = null;
	private DestroyOnDeathComponent? __internalDestroyOnDeathComponent = null;
	private DiggingMineComponent? __internalDiggingMineComponent = null;
	private DisableVisibilityOnCompatibilityRendererComponent? __internalDisableVisibilityOnCompatibilityRendererComponent = null;
	private DistanceLightComponent? __internalDistanceLightComponent = null;
	private DogBarkComponent? __internalDogBarkComponent = null;
	private EmissiveLightComponent? __internalEmissiveLightComponent = null;
	private EmoteComponent? __internalEmoteComponent = null;
	/// <summary>
	/// The type name here has no Component suffix, and neither do the matching property or the
	/// ComponentType member. When writing a lookup for it, copy the type name exactly rather than
	/// adding the suffix that most of the other names carry.
	/// </summary>
	private EnableInteractableOnDugOut? __internalEnableInteractableOnDugOut = null;
	private EnemySpawnerComponent? __internalEnemySpawnerComponent = null;
	private ExplosionComponent? __internalExplosionComponent = null;
	private ExplosionInstanceComponent? __internalExplosionInstanceComponent = null;
	private ExplosionReceiverComponent? __internalExplosionReceiverComponent = null;
	private FirstPersonMovementComponent? __internalFirstPersonMovementComponent = null;
	private FlagPoleItemSpawnComponent? __internalFlagPoleItemSpawnComponent = null;
	private FlickerLightSizeComponent? __internalFlickerLightSizeComponent = null;
	private GamemodeSignComponent? __internalGamemodeSignComponent = null;
	private GameOverOnAllPlayersDeadComponent? __internalGameOverOnAllPlayersDeadComponent = null;
	private GoblinMovementComponent? __internalGoblinMovementComponent = null;
	private GoblinSpawnComponent? __internalGoblinSpawnComponent = null;
	private GoldCoinComponent? __internalGoldCoinComponent = null;
	private HatFallPropellerComponent? __internalHatFallPropellerComponent = null;
	private HealOnKillComponent? __internalHealOnKillComponent = null;
	/// <summary>
	/// HitPointsComponent, PlayerHealthComponent and BossHealthComponent each have their own slot.
	/// The class keeps them independent, so nothing here stops more than one of them from holding a
	/// value on the same entity, and no getter reads another's field.
	/// </summary>
	private HitPointsComponent? __internalHitPointsComponent = null;
	private HudMarkerComponent? __internalHudMarkerComponent = null;
	private IconComponent? __internalIconComponent = null;
	private ImposterReplaceComponent? __internalImposterReplaceComponent = null;
	private IncreaseLightIntensityOnCompatibilityRendererComponent? __internalIncreaseLightIntensityOnCompatibilityRendererComponent = null;
	private IncreaseParticlesOnCompatibilityRendererComponent? __internalIncreaseParticlesOnCompatibilityRendererComponent = null;
	private InteractableAudioPlayerComponent? __internalInteractableAudioPlayerComponent = null;
	private InteractableBounceComponent? __internalInteractableBounceComponent = null;
	private InteractableChameleonBranchComponent? __internalInteractableChameleonBranchComponent = null;
	private InteractableEmissionEnergyCurveComponent? __internalInteractableEmissionEnergyCurveComponent = null;
	private InteractableExplosionComponent? __internalInteractableExplosionComponent = null;
	private InteractableGravityComponent? __internalInteractableGravityComponent = null;
	private InteractableNodeVisibilityComponent? __internalInteractableNodeVisibilityComponent = null;
	private InteractableParticleComponent? __internalInteractableParticleComponent = null;
	private InteractableScaleCurveComponent? __internalInteractableScaleCurveComponent = null;
	private InteractableSpinComponent? __internalInteractableSpinComponent = null;
	private InventoryComponent? __internalInventoryComponent = null;
	private KnockbackOnHitComponent? __internalKnockbackOnHitComponent = null;
	private LifetimeComponent? __internalLifetimeComponent = null;
	private LightBlinkComponent? __internalLightBlinkComponent = null;
	private LineComponent? __internalLineComponent = null;
	private LoadLevelVolumeComponent? __internalLoadLevelVolumeComponent = null;
	private MeshRandomizerComponent? __internalMeshRandomizerComponent = null;
	private NetworkContactComponent? __internalNetworkContactComponent = null;
	private NetworkEntitySpawnComponent? __internalNetworkEntitySpawnComponent = null;
	private NetworkGroupComponent? __internalNetworkGroupComponent = null;
	private NetworkVoicePlayerComponent? __internalNetworkVoicePlayerComponent = null;
	private NodeRandomizerComponent? __internalNodeRandomizerComponent = null;
	private NoFallDamageAreaComponent? __internalNoFallDamageAreaComponent = null;
	private ParticleComponent? __internalParticleComponent = null;
	private PickaxeHittableComponent? __internalPickaxeHittableComponent = null;
	private PickupItemOnDeathComponent? __internalPickupItemOnDeathComponent = null;
	private PlayerAdvancedModeComponent? __internalPlayerAdvancedModeComponent = null;
	private PlayerAmbientParticleComponent? __internalPlayerAmbientParticleComponent = null;
	private PlayerAnimationComponent? __internalPlayerAnimationComponent = null;
	private PlayerCameraComponent? __internalPlayerCameraComponent = null;
	private PlayerCatchComponent? __internalPlayerCatchComponent = null;
	private PlayerCheckpointComponent? __internalPlayerCheckpointComponent = null;
	private PlayerCollisionComponent? __internalPlayerCollisionComponent = null;
	private PlayerContactDamageComponent? __internalPlayerContactDamageComponent = null;
	private PlayerCrownComponent? __internalPlayerCrownComponent = null;
	private PlayerDamageAreaComponent? __internalPlayerDamageAreaComponent = null;
	private PlayerDistanceLightComponent? __internalPlayerDistanceLightComponent = null;
	private PlayerDropAdvantageComponent? __internalPlayerDropAdvantageComponent = null;
	private PlayerEmoteComponent? __internalPlayerEmoteComponent = null;
	private PlayerFallDamageComponent? __internalPlayerFallDamageComponent = null;
	private PlayerGoldAttractorComponent? __internalPlayerGoldAttractorComponent = null;
	private PlayerHandSlotComponent? __internalPlayerHandSlotComponent = null;
	private PlayerHealthComponent? __internalPlayerHealthComponent = null;
	private PlayerHealthDrainComponent? __internalPlayerHealthDrainComponent = null;
	private PlayerHonkComponent? __internalPlayerHonkComponent = null;
	private PlayerJourneyRecordComponent? __internalPlayerJourneyRecordComponent = null;
	private PlayerLateJoinComponent? __internalPlayerLateJoinComponent = null;
	private PlayerMaterialBootComponent? __internalPlayerMaterialBootComponent = null;
	private PlayerMeshComponent? __internalPlayerMeshComponent = null;
	private PlayerMonitorComponent? __internalPlayerMonitorComponent = null;
	private PlayerMovementSoundComponent? __internalPlayerMovementSoundComponent = null;
	private PlayerPickaxeComponent? __internalPlayerPickaxeComponent = null;
	private PlayerPingingComponent? __internalPlayerPingingComponent = null;
	private PlayerProgressionComponent? __internalPlayerProgressionComponent = null;
	private PlayerReviveComponent? __internalPlayerReviveComponent = null;
	private PlayerSkeletonComponent? __internalPlayerSkeletonComponent = null;
	private PlayerSlideEffectComponent? __internalPlayerSlideEffectComponent = null;
	private PlayerSpectateOnDeathComponent? __internalPlayerSpectateOnDeathComponent = null;
	private PlayerTeleportEffectComponent? __internalPlayerTeleportEffectComponent = null;
	private PlayerToastComponent? __internalPlayerToastComponent = null;
	private PlayerUnconsciousComponent? __internalPlayerUnconsciousComponent = null;
	private ProceduralCaveComponent? __internalProceduralCaveComponent = null;
	private ProjectileRagdollComponent? __internalProjectileRagdollComponent = null;
	private PuppyColorComponent? __internalPuppyColorComponent = null;
	private RagdollComponent? __internalRagdollComponent = null;
	private RandomBarkComponent? __internalRandomBarkComponent = null;
	private RandomScaleSeedPositionComponent? __internalRandomScaleSeedPositionComponent = null;
	private ReviveOnKillComponent? __internalReviveOnKillComponent = null;
	private RotateComponent? __internalRotateComponent = null;
	private ScreenshotComponent? __internalScreenshotComponent = null;
	private SetShaderParamOnCompatibilityRendererComponent? __internalSetShaderParamOnCompatibilityRendererComponent = null;
	private ShakeComponent? __internalShakeComponent = null;
	private ShowRandomMeshComponent? __internalShowRandomMeshComponent = null;
	private SpawnEntityOnDeathComponent? __internalSpawnEntityOnDeathComponent = null;
	private SpawnGoldOnDeathComponent? __internalSpawnGoldOnDeathComponent = null;
	private SpawnGrenadesOnExplosionComponent? __internalSpawnGrenadesOnExplosionComponent = null;
	private SpittingEnemyComponent? __internalSpittingEnemyComponent = null;
	private StickyComponent? __internalStickyComponent = null;
	private StunAreaComponent? __internalStunAreaComponent = null;
	private TalkAnimationBlendComponent? __internalTalkAnimationBlendComponent = null;
	private ThrowFlareComponent? __internalThrowFlareComponent = null;
	private TrackerHatNumberComponent? __internalTrackerHatNumberComponent = null;
	private TreasureComponent? __internalTreasureComponent = null;
	/// <summary>
	/// VoxelFieldComponent and VoxelFieldInstance, declared further down, are two different slots
	/// of two different types, each with its own getter and enum member. Keep them apart when
	/// editing code that touches either one.
	/// </summary>
	private VoxelFieldComponent? __internalVoxelFieldComponent = null;
	private WaterBubbleComponent? __internalWaterBubbleComponent = null;
	private WinGameOnDeathComponent? __internalWinGameOnDeathComponent = null;
	private WorldEnvironmentBlendComponent? __internalWorldEnvironmentBlendComponent = null;
	private WorldEnvironmentSettingsComponent? __internalWorldEnvironmentSettingsComponent = null;
	private WormMovementComponent? __internalWormMovementComponent = null;
	private WormSpawnComponent? __internalWormSpawnComponent = null;
	private ZiplineComponent? __internalZiplineComponent = null;
	private ZiplineUserComponent? __internalZiplineUserComponent = null;
	/// <summary>
	/// From here the fields leave the alphabetical run and come in smaller groups of related names.
	/// This ordering is cosmetic too, since each slot is touched only by its own property and no
	/// code enumerates the fields.
	/// </summary>
	private InteractableColliderTrackingComponent? __internalInteractableColliderTrackingComponent = null;
	private InteractableComponent? __internalInteractableComponent = null;
	private InteractableHolderComponent? __internalInteractableHolderComponent = null;
	private GenerateBlobOnContactComponent? __internalGenerateBlobOnContactComponent = null;
	private GenerateBridgeTrajectoryComponent? __internalGenerateBridgeTrajectoryComponent = null;
	private GenerateSpikeOnBounceComponent? __internalGenerateSpikeOnBounceComponent = null;
	private InteractableActivateFreezeBootComponent? __internalInteractableActivateFreezeBootComponent = null;
	private InteractableBatHornComponent? __internalInteractableBatHornComponent = null;
	private InteractableBatteryComponent? __internalInteractableBatteryComponent = null;
	private InteractableCameraComponent? __internalInteractableCameraComponent = null;
	private InteractableCrownComponent? __internalInteractableCrownComponent = null;
	private InteractableDogHoleComponent? __internalInteractableDogHoleComponent = null;
	private InteractableDogPoopComponent? __internalInteractableDogPoopComponent = null;
	private InteractableDrillerComponent? __internalInteractableDrillerComponent = null;
	private InteractableDrillLauncherComponent? __internalInteractableDrillLauncherComponent = null;
	private InteractableExtractorComponent? __internalInteractableExtractorComponent = null;
	/// <summary>
	/// This is another type name without the Component suffix. Its property and its ComponentType
	/// member use the same bare name, so searching for the suffixed form will not find it.
	/// </summary>
	private InteractableFeedFoodToPlayer? __internalInteractableFeedFoodToPlayer = null;
	private InteractableFireworksComponent? __internalInteractableFireworksComponent = null;
	private InteractableFlareComponent? __internalInteractableFlareComponent = null;
	private InteractableFoodVoiceModifierComponent? __internalInteractableFoodVoiceModifierComponent = null;
	private InteractableGravityModifierComponent? __internalInteractableGravityModifierComponent = null;
	private InteractableGrenadeComponent? __internalInteractableGrenadeComponent = null;
	private InteractableGunComponent? __internalInteractableGunComponent = null;
	private InteractableHealthPotionComponent? __internalInteractableHealthPotionComponent = null;
	private InteractableLaserGunComponent? __internalInteractableLaserGunComponent = null;
	private InteractableLoadLevelComponent? __internalInteractableLoadLevelComponent = null;
	private InteractableMegaphoneComponent? __internalInteractableMegaphoneComponent = null;
	private InteractablePickupItemComponent? __internalInteractablePickupItemComponent = null;
	private InteractablePlaySoundComponent? __internalInteractablePlaySoundComponent = null;
	private InteractableReviveAllComponent? __internalInteractableReviveAllComponent = null;
	private InteractableSetUnconsciousComponent? __internalInteractableSetUnconsciousComponent = null;
	private InteractableShowCharacterEditorComponent? __internalInteractableShowCharacterEditorComponent = null;
	private InteractableShowGameCustomizerComponent? __internalInteractableShowGameCustomizerComponent = null;
	private InteractableShowInviteOverlayComponent? __internalInteractableShowInviteOverlayComponent = null;
	private InteractableSpawnerComponent? __internalInteractableSpawnerComponent = null;
	private InteractableStartDrillerComponent? __internalInteractableStartDrillerComponent = null;
	private InteractableTeleporterComponent? __internalInteractableTeleporterComponent = null;
	private InteractableThumperComponent? __internalInteractableThumperComponent = null;
	private InteractableTreasureChestComponent? __internalInteractableTreasureChestComponent = null;
	private InteractableUnlockDogBallAchievementComponent? __internalInteractableUnlockDogBallAchievementComponent = null;
	private InteractableVendingMachineComponent? __internalInteractableVendingMachineComponent = null;
	private InteractableWinComponent? __internalInteractableWinComponent = null;
	private InteractableZiplineLauncherComponent? __internalInteractableZiplineLauncherComponent = null;
	private InverseExplosionSnakeComponent? __internalInverseExplosionSnakeComponent = null;
	private SpawnMeshOnBounceComponent? __internalSpawnMeshOnBounceComponent = null;
	/// <summary>
	/// InteractionComponent is a different type from InteractableComponent and
	/// InteractableHolderComponent, declared a little earlier, and has its own slot and enum
	/// member. Mixing up these similar names in a getter would still compile if the field's type
	/// happened to match what the helper expects.
	/// </summary>
	private InteractionComponent? __internalInteractionComponent = null;
	private NetworkTransformComponent? __internalNetworkTransformComponent = null;
	private RotateHolderComponent? __internalRotateHolderComponent = null;
	private ChunkEntityComponent? __internalChunkEntityComponent = null;
	private ChunkLoaderComponent? __internalChunkLoaderComponent = null;
	/// <summary>
	/// The type name ends in Instance rather than Component, and the property and ComponentType
	/// member match it exactly. This slot is separate from the VoxelFieldComponent slot declared
	/// earlier.
	/// </summary>
	private VoxelFieldInstance? __internalVoxelFieldInstance = null;
	private TestComponent? __internalTestComponent = null;
	/// <summary>
	/// Adding a component to this entity takes three matching pieces: a nullable field here, a
	/// property below that passes that field and the ComponentType member of the same name, and
	/// that member in ComponentType itself. Leaving out the enum member stops the new getter from
	/// compiling.
	/// </summary>
	private StatsRuntimeComponent? __internalStatsRuntimeComponent = null;
	
	/// <summary>
	/// Passing the field with ref lets GetComponentRef read and assign this entity's own backing
	/// field rather than a copy of its value. Whatever the helper stores there is what later reads
	/// of this property start from. The helper also receives the entity itself and the enum member
	/// that names the component kind. Its return value goes straight to the caller, null included.
	/// </summary>
	public NetworkComponent? NetworkComponent { get {
			// The compiler requires the field's type to match the helper's ref parameter exactly.
			// Nothing ties the ComponentType argument to the field, though, so a getter copied
			// from another one with its enum member left unchanged would still compile. Check the
			// field, the enum member and the property name together whenever a getter is edited.
			return EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
		} }
	/// <summary>
	/// Reading any of these properties runs a method that can assign to a field, so a property read
	/// is not guaranteed to be free of side effects. A debugger watch or tooltip that evaluates the
	/// property makes the same call.
	/// </summary>
	public ContactListenerComponent? ContactListenerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
		} }
	/// <summary>
	/// Each property has the same name as its type, which C# allows. The compiler decides from how
	/// the name is used whether it means the type or the property. Inside this class, prefixing the
	/// name with this. makes it unambiguous that the property is meant.
	/// </summary>
	public GameplayTagComponent? GameplayTagComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
		} }
	/// <summary>
	/// The return type allows null, and the getter passes the helper's result through unchanged.
	/// Callers must therefore test for null, or use the ?. operator, before calling members on the
	/// result. The nullable context makes the compiler warn when that check is missing.
	/// </summary>
	public AlignWithVelocityComponent? AlignWithVelocityComponent { get {
			return EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
		} }
	/// <summary>
	/// These properties have no setter, so code outside the class cannot put a component in a slot
	/// through them. A backing field changes only through the reference the getter hands to the
	/// helper.
	/// </summary>
	public AnimationTreePhysicsTickComponent? AnimationTreePhysicsTickComponent { get {
			return EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
		} }
	public AudioPlayerComponent? AudioPlayerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
		} }
	public BatEatComponent? BatEatComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
		} }
	public BatExplodeComponent? BatExplodeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
		} }
	public BatFlyingMovementComponent? BatFlyingMovementComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
		} }
	public BatKickComponent? BatKickComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
		} }
	public BiomeFlagPoleComponent? BiomeFlagPoleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
		} }
	public BoneAttachmentSyncComponent? BoneAttachmentSyncComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
		} }
	public BossHealthComponent? BossHealthComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
		} }
	public BuriedMineComponent? BuriedMineComponent { get {
			return EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
		} }
	/// <summary>
	/// CameraShakeComponent, CameraShakeReceiverComponent and ShakeComponent are three separate
	/// getters, each with its own field and enum member. None of them reads another's slot, so a
	/// value stored under one is never returned by the others.
	/// </summary>
	public CameraShakeComponent? CameraShakeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
		} }
	public CameraShakeReceiverComponent? CameraShakeReceiverComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
		} }
	public ChangeLightOverTimeComponent? ChangeLightOverTimeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
		} }
	public ChangeMaterialContinuouslyComponent? ChangeMaterialContinuouslyComponent { get {
			return EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
		} }
	public CheckpointStatueComponent? CheckpointStatueComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
		} }
	public ChunkPhysicsObjectComponent? ChunkPhysicsObjectComponent { get {
			return EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
		} }
	public CloudRotationComponent? CloudRotationComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
		} }
	public CollisionSoundComponent? CollisionSoundComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
		} }
	public CoreDamageCrackComponent? CoreDamageCrackComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
		} }
	/// <summary>
	/// CoreDeathComponent and DeathComponent, just below, are independent slots. Reading one does
	/// not consult or fill the other.
	/// </summary>
	public CoreDeathComponent? CoreDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
		} }
	public PlayerCosmeticsComponent? PlayerCosmeticsComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
		} }
	public CrownFloatComponent? CrownFloatComponent { get {
			return EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
		} }
	/// <summary>
	/// Several other properties, such as DestroyOnDeathComponent, SpawnGoldOnDeathComponent and
	/// WinGameOnDeathComponent, also carry "Death" in their names. Each reads only its own field
	/// with its own enum member, and none of those getters touches this slot.
	/// </summary>
	public DeathComponent? DeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);
		} }
	public DepthScoreComponent? DepthScoreComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
		} }
	public DespawnWhenTooFarAwayComponent? DespawnWhenTooFarAwayComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
		} }
	public DestroyEntityBelowYComponent? DestroyEntityBelowYComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
		} }
	public DestroyOnDeathComponent? DestroyOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
		} }
	public DiggingMineComponent? DiggingMineComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
		} }
	/// <summary>
	/// This is one of four getters whose names end in OnCompatibilityRendererComponent. The others
	/// are IncreaseLightIntensity, IncreaseParticles and SetShaderParam. Their long, similar names
	/// make it easy to pass a neighbour's field or enum member when copying, so compare the three
	/// names on each line.
	/// </summary>
	public DisableVisibilityOnCompatibilityRendererComponent? DisableVisibilityOnCompatibilityRendererComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
		} }
	/// <summary>
	/// DistanceLightComponent and PlayerDistanceLightComponent are distinct types with separate
	/// slots. This getter never returns the player variant.
	/// </summary>
	public DistanceLightComponent? DistanceLightComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
		} }
	public DogBarkComponent? DogBarkComponent { get {
			return EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
		} }
	public EmissiveLightComponent? EmissiveLightComponent { get {
			return EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
		} }
	/// <summary>
	/// EmoteComponent and PlayerEmoteComponent are separate slots with separate enum members. Code
	/// looking for one will not get the other through these properties.
	/// </summary>
	public EmoteComponent? EmoteComponent { get {
			return EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
		} }
	/// <summary>
	/// The bare type name is used unchanged as the property name, the enum member and the field
	/// suffix. All three must stay identical for the getter to keep compiling and pairing
	/// correctly.
	/// </summary>
	public EnableInteractableOnDugOut? EnableInteractableOnDugOut { get {
			return EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
		} }
	public EnemySpawnerComponent? EnemySpawnerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
		} }
	/// <summary>
	/// Explosion appears in several separate getters: ExplosionComponent,
	/// ExplosionInstanceComponent, ExplosionReceiverComponent, InteractableExplosionComponent,
	/// InverseExplosionSnakeComponent and SpawnGrenadesOnExplosionComponent. Each passes its own
	/// field and enum member, so they stay independent of one another on the same entity.
	/// </summary>
	public ExplosionComponent? ExplosionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
		} }
	public ExplosionInstanceComponent? ExplosionInstanceComponent { get {
			return EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
		} }
	public ExplosionReceiverComponent? ExplosionReceiverComponent { get {
			return EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
		} }
	public FirstPersonMovementComponent? FirstPersonMovementComponent { get {
			return EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
		} }
	public FlagPoleItemSpawnComponent? FlagPoleItemSpawnComponent { get {
			return EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
		} }
	public FlickerLightSizeComponent? FlickerLightSizeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
		} }
	public GamemodeSignComponent? GamemodeSignComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
		} }
	public GameOverOnAllPlayersDeadComponent? GameOverOnAllPlayersDeadComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
		} }
	public GoblinMovementComponent? GoblinMovementComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
		} }
	public GoblinSpawnComponent? GoblinSpawnComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
		} }
	public GoldCoinComponent? GoldCoinComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
		} }
	public HatFallPropellerComponent? HatFallPropellerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
		} }
	public HealOnKillComponent? HealOnKillComponent { get {
			return EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
		} }
	public HitPointsComponent? HitPointsComponent { get {
			return EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
		} }
	public HudMarkerComponent? HudMarkerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
		} }
	public IconComponent? IconComponent { get {
			return EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);
		} }
	public ImposterReplaceComponent? ImposterReplaceComponent { get {
			return EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
		} }
	/// <summary>
	/// The compiler cannot catch a swapped enum member between this getter and
	/// IncreaseParticlesOnCompatibilityRendererComponent below it, because both arguments are just
	/// values of ComponentType. Keep the two lines distinct when editing either.
	/// </summary>
	public IncreaseLightIntensityOnCompatibilityRendererComponent? IncreaseLightIntensityOnCompatibilityRendererComponent { get {
			return EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
		} }
	public IncreaseParticlesOnCompatibilityRendererComponent? IncreaseParticlesOnCompatibilityRendererComponent { get {
			return EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
		} }
	public InteractableAudioPlayerComponent? InteractableAudioPlayerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
		} }
	public InteractableBounceComponent? InteractableBounceComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
		} }
	public InteractableChameleonBranchComponent? InteractableChameleonBranchComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
		} }
	public InteractableEmissionEnergyCurveComponent? InteractableEmissionEnergyCurveComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
		} }
	public InteractableExplosionComponent? InteractableExplosionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
		} }
	/// <summary>
	/// InteractableGravityComponent and InteractableGravityModifierComponent, further down, are
	/// different types and slots. This getter passes only the first.
	/// </summary>
	public InteractableGravityComponent? InteractableGravityComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
		} }
	public InteractableNodeVisibilityComponent? InteractableNodeVisibilityComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
		} }
	/// <summary>
	/// ParticleComponent, InteractableParticleComponent, PlayerAmbientParticleComponent and
	/// IncreaseParticlesOnCompatibilityRendererComponent are four independent slots. A null from
	/// one says nothing about whether the others hold a value.
	/// </summary>
	public InteractableParticleComponent? InteractableParticleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
		} }
	public InteractableScaleCurveComponent? InteractableScaleCurveComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
		} }
	public InteractableSpinComponent? InteractableSpinComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
		} }
	public InventoryComponent? InventoryComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
		} }
	public KnockbackOnHitComponent? KnockbackOnHitComponent { get {
			return EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
		} }
	public LifetimeComponent? LifetimeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
		} }
	public LightBlinkComponent? LightBlinkComponent { get {
			return EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
		} }
	public LineComponent? LineComponent { get {
			return EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);
		} }
	public LoadLevelVolumeComponent? LoadLevelVolumeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
		} }
	public MeshRandomizerComponent? MeshRandomizerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
		} }
	/// <summary>
	/// The Network-prefixed getters, NetworkComponent, NetworkContactComponent,
	/// NetworkEntitySpawnComponent, NetworkGroupComponent, NetworkVoicePlayerComponent and
	/// NetworkTransformComponent, share no state here. Each reaches the helper on its own, in
	/// whatever order callers read them.
	/// </summary>
	public NetworkContactComponent? NetworkContactComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
		} }
	public NetworkEntitySpawnComponent? NetworkEntitySpawnComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
		} }
	public NetworkGroupComponent? NetworkGroupComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
		} }
	public NetworkVoicePlayerComponent? NetworkVoicePlayerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
		} }
	public NodeRandomizerComponent? NodeRandomizerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
		} }
	public NoFallDamageAreaComponent? NoFallDamageAreaComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
		} }
	public ParticleComponent? ParticleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
		} }
	public PickaxeHittableComponent? PickaxeHittableComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
		} }
	public PickupItemOnDeathComponent? PickupItemOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
		} }
	/// <summary>
	/// Many of the following getters carry a Player prefix. The class still exposes all of them on
	/// every instance of this static body type, with no check on what kind of entity this is, so a
	/// null result is the only signal a caller gets.
	/// </summary>
	public PlayerAdvancedModeComponent? PlayerAdvancedModeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
		} }
	public PlayerAmbientParticleComponent? PlayerAmbientParticleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
		} }
	public PlayerAnimationComponent? PlayerAnimationComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
		} }
	public PlayerCameraComponent? PlayerCameraComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
		} }
	public PlayerCatchComponent? PlayerCatchComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
		} }
	public PlayerCheckpointComponent? PlayerCheckpointComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
		} }
	public PlayerCollisionComponent? PlayerCollisionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
		} }
	public PlayerContactDamageComponent? PlayerContactDamageComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
		} }
	public PlayerCrownComponent? PlayerCrownComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
		} }
	public PlayerDamageAreaComponent? PlayerDamageAreaComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
		} }
	public PlayerDistanceLightComponent? PlayerDistanceLightComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
		} }
	public PlayerDropAdvantageComponent? PlayerDropAdvantageComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
		} }
	public PlayerEmoteComponent? PlayerEmoteComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
		} }
	public PlayerFallDamageComponent? PlayerFallDamageComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
		} }
	public PlayerGoldAttractorComponent? PlayerGoldAttractorComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
		} }
	public PlayerHandSlotComponent? PlayerHandSlotComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
		} }
	/// <summary>
	/// PlayerHealthComponent is kept apart from HitPointsComponent and BossHealthComponent. Each
	/// has its own field, so code that reads one health-related property gets nothing from the
	/// others.
	/// </summary>
	public PlayerHealthComponent? PlayerHealthComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
		} }
	public PlayerHealthDrainComponent? PlayerHealthDrainComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
		} }
	public PlayerHonkComponent? PlayerHonkComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
		} }
	public PlayerJourneyRecordComponent? PlayerJourneyRecordComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
		} }
	public PlayerLateJoinComponent? PlayerLateJoinComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
		} }
	public PlayerMaterialBootComponent? PlayerMaterialBootComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
		} }
	public PlayerMeshComponent? PlayerMeshComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
		} }
	public PlayerMonitorComponent? PlayerMonitorComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
		} }
	public PlayerMovementSoundComponent? PlayerMovementSoundComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
		} }
	/// <summary>
	/// PlayerPickaxeComponent and PickaxeHittableComponent are two separate slots. Reading one
	/// never fills or returns the other.
	/// </summary>
	public PlayerPickaxeComponent? PlayerPickaxeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
		} }
	public PlayerPingingComponent? PlayerPingingComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
		} }
	public PlayerProgressionComponent? PlayerProgressionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
		} }
	public PlayerReviveComponent? PlayerReviveComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
		} }
	public PlayerSkeletonComponent? PlayerSkeletonComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
		} }
	public PlayerSlideEffectComponent? PlayerSlideEffectComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
		} }
	public PlayerSpectateOnDeathComponent? PlayerSpectateOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
		} }
	public PlayerTeleportEffectComponent? PlayerTeleportEffectComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
		} }
	public PlayerToastComponent? PlayerToastComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
		} }
	public PlayerUnconsciousComponent? PlayerUnconsciousComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
		} }
	public ProceduralCaveComponent? ProceduralCaveComponent { get {
			return EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
		} }
	public ProjectileRagdollComponent? ProjectileRagdollComponent { get {
			return EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
		} }
	public PuppyColorComponent? PuppyColorComponent { get {
			return EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
		} }
	/// <summary>
	/// RagdollComponent and ProjectileRagdollComponent each have their own field and enum member.
	/// Make sure an edit to one line is not copied onto the other.
	/// </summary>
	public RagdollComponent? RagdollComponent { get {
			return EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
		} }
	public RandomBarkComponent? RandomBarkComponent { get {
			return EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
		} }
	public RandomScaleSeedPositionComponent? RandomScaleSeedPositionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
		} }
	public ReviveOnKillComponent? ReviveOnKillComponent { get {
			return EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
		} }
	/// <summary>
	/// RotateComponent and RotateHolderComponent, further down, are separate types. The holder
	/// variant sits in a later group, away from this alphabetical neighbour, so check both spots
	/// when changing rotation-related getters.
	/// </summary>
	public RotateComponent? RotateComponent { get {
			return EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);
		} }
	public ScreenshotComponent? ScreenshotComponent { get {
			return EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
		} }
	public SetShaderParamOnCompatibilityRendererComponent? SetShaderParamOnCompatibilityRendererComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
		} }
	public ShakeComponent? ShakeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
		} }
	public ShowRandomMeshComponent? ShowRandomMeshComponent { get {
			return EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
		} }
	public SpawnEntityOnDeathComponent? SpawnEntityOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
		} }
	public SpawnGoldOnDeathComponent? SpawnGoldOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
		} }
	public SpawnGrenadesOnExplosionComponent? SpawnGrenadesOnExplosionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
		} }
	public SpittingEnemyComponent? SpittingEnemyComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
		} }
	public StickyComponent? StickyComponent { get {
			return EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);
		} }
	public StunAreaComponent? StunAreaComponent { get {
			return EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
		} }
	public TalkAnimationBlendComponent? TalkAnimationBlendComponent { get {
			return EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
		} }
	public ThrowFlareComponent? ThrowFlareComponent { get {
			return EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
		} }
	public TrackerHatNumberComponent? TrackerHatNumberComponent { get {
			return EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
		} }
	public TreasureComponent? TreasureComponent { get {
			return EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
		} }
	/// <summary>
	/// This getter passes the VoxelFieldComponent field only. The VoxelFieldInstance slot near the
	/// end of the class has its own getter and is never returned here.
	/// </summary>
	public VoxelFieldComponent? VoxelFieldComponent { get {
			return EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
		} }
	public WaterBubbleComponent? WaterBubbleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
		} }
	public WinGameOnDeathComponent? WinGameOnDeathComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
		} }
	public WorldEnvironmentBlendComponent? WorldEnvironmentBlendComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
		} }
	public WorldEnvironmentSettingsComponent? WorldEnvironmentSettingsComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
		} }
	public WormMovementComponent? WormMovementComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
		} }
	public WormSpawnComponent? WormSpawnComponent { get {
			return EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
		} }
	/// <summary>
	/// ZiplineComponent, ZiplineUserComponent and InteractableZiplineLauncherComponent are three
	/// independent getters. Reading any one of them leaves the others' fields untouched.
	/// </summary>
	public ZiplineComponent? ZiplineComponent { get {
			return EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
		} }
	public ZiplineUserComponent? ZiplineUserComponent { get {
			return EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
		} }
	/// <summary>
	/// This begins a group of getters outside the alphabetical run. Like all the others, they hand
	/// only their own field to the helper, so moving them would change nothing.
	/// </summary>
	public InteractableColliderTrackingComponent? InteractableColliderTrackingComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
		} }
	/// <summary>
	/// InteractableComponent, InteractableHolderComponent and InteractionComponent are separate
	/// slots with separate enum members. Their similar names are the most likely place for a
	/// copy-paste mismatch that still compiles.
	/// </summary>
	public InteractableComponent? InteractableComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
		} }
	public InteractableHolderComponent? InteractableHolderComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
		} }
	/// <summary>
	/// The three Generate-prefixed getters come next to each other and differ only in the middle of
	/// their names. Compare the field and the enum member on each line when editing them.
	/// </summary>
	public GenerateBlobOnContactComponent? GenerateBlobOnContactComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
		} }
	public GenerateBridgeTrajectoryComponent? GenerateBridgeTrajectoryComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
		} }
	public GenerateSpikeOnBounceComponent? GenerateSpikeOnBounceComponent { get {
			return EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
		} }
	public InteractableActivateFreezeBootComponent? InteractableActivateFreezeBootComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
		} }
	public InteractableBatHornComponent? InteractableBatHornComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
		} }
	public InteractableBatteryComponent? InteractableBatteryComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
		} }
	public InteractableCameraComponent? InteractableCameraComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
		} }
	public InteractableCrownComponent? InteractableCrownComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
		} }
	public InteractableDogHoleComponent? InteractableDogHoleComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
		} }
	public InteractableDogPoopComponent? InteractableDogPoopComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
		} }
	public InteractableDrillerComponent? InteractableDrillerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
		} }
	public InteractableDrillLauncherComponent? InteractableDrillLauncherComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
		} }
	public InteractableExtractorComponent? InteractableExtractorComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
		} }
	/// <summary>
	/// The type has no Component suffix, so the property, the field and the enum member all use
	/// this shorter name verbatim.
	/// </summary>
	public InteractableFeedFoodToPlayer? InteractableFeedFoodToPlayer { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
		} }
	public InteractableFireworksComponent? InteractableFireworksComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
		} }
	public InteractableFlareComponent? InteractableFlareComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
		} }
	public InteractableFoodVoiceModifierComponent? InteractableFoodVoiceModifierComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
		} }
	public InteractableGravityModifierComponent? InteractableGravityModifierComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
		} }
	public InteractableGrenadeComponent? InteractableGrenadeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
		} }
	public InteractableGunComponent? InteractableGunComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
		} }
	public InteractableHealthPotionComponent? InteractableHealthPotionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
		} }
	public InteractableLaserGunComponent? InteractableLaserGunComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
		} }
	public InteractableLoadLevelComponent? InteractableLoadLevelComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
		} }
	public InteractableMegaphoneComponent? InteractableMegaphoneComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
		} }
	/// <summary>
	/// InteractablePickupItemComponent and PickupItemOnDeathComponent have separate slots. Neither
	/// getter reads the other's field.
	/// </summary>
	public InteractablePickupItemComponent? InteractablePickupItemComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
		} }
	public InteractablePlaySoundComponent? InteractablePlaySoundComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
		} }
	public InteractableReviveAllComponent? InteractableReviveAllComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
		} }
	public InteractableSetUnconsciousComponent? InteractableSetUnconsciousComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
		} }
	public InteractableShowCharacterEditorComponent? InteractableShowCharacterEditorComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
		} }
	public InteractableShowGameCustomizerComponent? InteractableShowGameCustomizerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
		} }
	public InteractableShowInviteOverlayComponent? InteractableShowInviteOverlayComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
		} }
	public InteractableSpawnerComponent? InteractableSpawnerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
		} }
	public InteractableStartDrillerComponent? InteractableStartDrillerComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
		} }
	public InteractableTeleporterComponent? InteractableTeleporterComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
		} }
	public InteractableThumperComponent? InteractableThumperComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
		} }
	public InteractableTreasureChestComponent? InteractableTreasureChestComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
		} }
	public InteractableUnlockDogBallAchievementComponent? InteractableUnlockDogBallAchievementComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
		} }
	public InteractableVendingMachineComponent? InteractableVendingMachineComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
		} }
	public InteractableWinComponent? InteractableWinComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
		} }
	public InteractableZiplineLauncherComponent? InteractableZiplineLauncherComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
		} }
	public InverseExplosionSnakeComponent? InverseExplosionSnakeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
		} }
	public SpawnMeshOnBounceComponent? SpawnMeshOnBounceComponent { get {
			return EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
		} }
	/// <summary>
	/// This getter is kept apart from the Interactable-prefixed getters that surround it. Its enum
	/// member is InteractionComponent, not InteractableComponent.
	/// </summary>
	public InteractionComponent? InteractionComponent { get {
			return EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
		} }
	/// <summary>
	/// NetworkTransformComponent sits in a later group than NetworkComponent, but it follows the
	/// same pattern and shares no field with it.
	/// </summary>
	public NetworkTransformComponent? NetworkTransformComponent { get {
			return EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
		} }
	public RotateHolderComponent? RotateHolderComponent { get {
			return EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
		} }
	/// <summary>
	/// ChunkEntityComponent, ChunkLoaderComponent and ChunkPhysicsObjectComponent, the last found
	/// much earlier in the class, are three independent slots even though they share a prefix.
	/// </summary>
	public ChunkEntityComponent? ChunkEntityComponent { get {
			return EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
		} }
	public ChunkLoaderComponent? ChunkLoaderComponent { get {
			return EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
		} }
	/// <summary>
	/// The property type, name and enum member all end in Instance rather than Component, matching
	/// the field declared for it.
	/// </summary>
	public VoxelFieldInstance? VoxelFieldInstance { get {
			return EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
		} }
	public TestComponent? TestComponent { get {
			return EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
		} }
	/// <summary>
	/// This is the last component getter. A new one would follow the same shape: pass its own field
	/// by reference, this entity and the same-named ComponentType member, and return the result
	/// unchanged.
	/// </summary>
	public StatsRuntimeComponent? StatsRuntimeComponent { get {
			return EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
		} }
	
	/// <summary>
	/// The initializer creates the dictionary once per entity, and the property has no setter, so
	/// the dictionary object is never replaced, although code holding it can still add or remove
	/// entries. The capacity argument presizes it to IEntity.DefaultComponentsDictCapacity so it
	/// needs no regrowth until it holds more entries than that. Keys are ints, so looking an entry
	/// up with a ComponentType value takes an explicit cast. The getters hand the helper this
	/// entity, which carries this dictionary alongside the typed fields.
	/// </summary>
	public Dictionary<int, IComponent> Components { get; } = new Dictionary<int, IComponent>(IEntity.DefaultComponentsDictCapacity);
}
