using Godot;
using System.Collections.Generic;
using System.ComponentModel;

[ScriptPath("res://addons/landavel_shared_code/ecs/Node3DEntity.cs")]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class Node3DEntity : Node3D, IEntity
{
    /// <summary>
    /// EditorBrowsable only hides this member from IDE completion and has no effect at runtime.
    /// Godot calls this method when it saves the script instance's state.
    /// </summary>
// Godot's own source generator writes these members; this hand-written copy would clash with it.
#if false
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void SaveGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
    {
        // Only the base state is written. None of this class's cache fields go into info, so a
        // restored instance does not get its component references back through this path.
        base.SaveGodotObjectData(info);
    }

    /// <summary>
    /// This is hidden from completion in the same way as the save method above and has no runtime
    /// effect.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void RestoreGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
    {
        // This reads back only what base wrote. If fields are ever stored in SaveGodotObjectData,
        // they must be read back here under the same names, or they are lost on restore.
        base.RestoreGodotObjectData(info);
    }
#endif

	/// <summary>
	/// Each component type gets one private cache field and one read-only property, and the
	/// Components table sits at the end. The fields start out null. Whether a field gets filled,
	/// and what a read returns when the entity lacks that component, is decided inside
	/// EcsHelper.GetComponentRef, not here. The order of these declarations has no effect on
	/// behaviour, so a new pair can go anywhere in the list.
	/// </summary>
	NetworkComponent __internalNetworkComponent;
	/// <summary>
	/// Every read of this property calls the helper again; it is not evaluated once. The backing
	/// field goes in by ref, so the helper can read the cache and also assign it. The property has
	/// no setter, so within this file only the helper writes the field. The type argument, the
	/// field and the ComponentType member all repeat one name. The compiler rejects a field whose
	/// type differs from the type argument, but nothing checks that the ComponentType member
	/// matches. When copying a pair for a new component, change all three names.
	/// </summary>
	public NetworkComponent NetworkComponent => EcsHelper.GetComponentRef<NetworkComponent>(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);

	ContactListenerComponent __internalContactListenerComponent;
	public ContactListenerComponent ContactListenerComponent => EcsHelper.GetComponentRef<ContactListenerComponent>(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);

	GameplayTagComponent __internalGameplayTagComponent;
	public GameplayTagComponent GameplayTagComponent => EcsHelper.GetComponentRef<GameplayTagComponent>(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);

	AlignWithVelocityComponent __internalAlignWithVelocityComponent;
	public AlignWithVelocityComponent AlignWithVelocityComponent => EcsHelper.GetComponentRef<AlignWithVelocityComponent>(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);

	AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent => EcsHelper.GetComponentRef<AnimationTreePhysicsTickComponent>(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);

	AudioPlayerComponent __internalAudioPlayerComponent;
	public AudioPlayerComponent AudioPlayerComponent => EcsHelper.GetComponentRef<AudioPlayerComponent>(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);

	BatEatComponent __internalBatEatComponent;
	public BatEatComponent BatEatComponent => EcsHelper.GetComponentRef<BatEatComponent>(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);

	BatExplodeComponent __internalBatExplodeComponent;
	public BatExplodeComponent BatExplodeComponent => EcsHelper.GetComponentRef<BatExplodeComponent>(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);

	BatFlyingMovementComponent __internalBatFlyingMovementComponent;
	public BatFlyingMovementComponent BatFlyingMovementComponent => EcsHelper.GetComponentRef<BatFlyingMovementComponent>(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);

	BatKickComponent __internalBatKickComponent;
	public BatKickComponent BatKickComponent => EcsHelper.GetComponentRef<BatKickComponent>(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);

	BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
	public BiomeFlagPoleComponent BiomeFlagPoleComponent => EcsHelper.GetComponentRef<BiomeFlagPoleComponent>(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);

	BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent => EcsHelper.GetComponentRef<BoneAttachmentSyncComponent>(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);

	BossHealthComponent __internalBossHealthComponent;
	public BossHealthComponent BossHealthComponent => EcsHelper.GetComponentRef<BossHealthComponent>(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);

	BuriedMineComponent __internalBuriedMineComponent;
	public BuriedMineComponent BuriedMineComponent => EcsHelper.GetComponentRef<BuriedMineComponent>(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);

	CameraShakeComponent __internalCameraShakeComponent;
	public CameraShakeComponent CameraShakeComponent => EcsHelper.GetComponentRef<CameraShakeComponent>(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);

	CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
	public CameraShakeReceiverComponent CameraShakeReceiverComponent => EcsHelper.GetComponentRef<CameraShakeReceiverComponent>(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);

	ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent => EcsHelper.GetComponentRef<ChangeLightOverTimeComponent>(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);

	ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent => EcsHelper.GetComponentRef<ChangeMaterialContinuouslyComponent>(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);

	CheckpointStatueComponent __internalCheckpointStatueComponent;
	public CheckpointStatueComponent CheckpointStatueComponent => EcsHelper.GetComponentRef<CheckpointStatueComponent>(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);

	ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent => EcsHelper.GetComponentRef<ChunkPhysicsObjectComponent>(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);

	CloudRotationComponent __internalCloudRotationComponent;
	public CloudRotationComponent CloudRotationComponent => EcsHelper.GetComponentRef<CloudRotationComponent>(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);

	CollisionSoundComponent __internalCollisionSoundComponent;
	public CollisionSoundComponent CollisionSoundComponent => EcsHelper.GetComponentRef<CollisionSoundComponent>(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);

	CoreDamageCrackComponent __internalCoreDamageCrackComponent;
	public CoreDamageCrackComponent CoreDamageCrackComponent => EcsHelper.GetComponentRef<CoreDamageCrackComponent>(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);

	CoreDeathComponent __internalCoreDeathComponent;
	public CoreDeathComponent CoreDeathComponent => EcsHelper.GetComponentRef<CoreDeathComponent>(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);

	PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
	public PlayerCosmeticsComponent PlayerCosmeticsComponent => EcsHelper.GetComponentRef<PlayerCosmeticsComponent>(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);

	CrownFloatComponent __internalCrownFloatComponent;
	public CrownFloatComponent CrownFloatComponent => EcsHelper.GetComponentRef<CrownFloatComponent>(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);

	DeathComponent __internalDeathComponent;
	public DeathComponent DeathComponent => EcsHelper.GetComponentRef<DeathComponent>(ref __internalDeathComponent, this, ComponentType.DeathComponent);

	DepthScoreComponent __internalDepthScoreComponent;
	public DepthScoreComponent DepthScoreComponent => EcsHelper.GetComponentRef<DepthScoreComponent>(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);

	DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent => EcsHelper.GetComponentRef<DespawnWhenTooFarAwayComponent>(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);

	DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent => EcsHelper.GetComponentRef<DestroyEntityBelowYComponent>(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);

	DestroyOnDeathComponent __internalDestroyOnDeathComponent;
	public DestroyOnDeathComponent DestroyOnDeathComponent => EcsHelper.GetComponentRef<DestroyOnDeathComponent>(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);

	DiggingMineComponent __internalDiggingMineComponent;
	public DiggingMineComponent DiggingMineComponent => EcsHelper.GetComponentRef<DiggingMineComponent>(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);

	DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef<DisableVisibilityOnCompatibilityRendererComponent>(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);

	DistanceLightComponent __internalDistanceLightComponent;
	public DistanceLightComponent DistanceLightComponent => EcsHelper.GetComponentRef<DistanceLightComponent>(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);

	DogBarkComponent __internalDogBarkComponent;
	public DogBarkComponent DogBarkComponent => EcsHelper.GetComponentRef<DogBarkComponent>(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);

	EmissiveLightComponent __internalEmissiveLightComponent;
	public EmissiveLightComponent EmissiveLightComponent => EcsHelper.GetComponentRef<EmissiveLightComponent>(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);

	EmoteComponent __internalEmoteComponent;
	public EmoteComponent EmoteComponent => EcsHelper.GetComponentRef<EmoteComponent>(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);

	/// <summary>
	/// This type name has no Component suffix. The field, the property and the ComponentType member
	/// repeat it exactly as written, so code looking it up by name must use this spelling.
	/// </summary>
	EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
	public EnableInteractableOnDugOut EnableInteractableOnDugOut => EcsHelper.GetComponentRef<EnableInteractableOnDugOut>(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);

	EnemySpawnerComponent __internalEnemySpawnerComponent;
	public EnemySpawnerComponent EnemySpawnerComponent => EcsHelper.GetComponentRef<EnemySpawnerComponent>(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);

	ExplosionComponent __internalExplosionComponent;
	public ExplosionComponent ExplosionComponent => EcsHelper.GetComponentRef<ExplosionComponent>(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);

	ExplosionInstanceComponent __internalExplosionInstanceComponent;
	/// <summary>
	/// ExplosionComponent, ExplosionInstanceComponent and ExplosionReceiverComponent are three
	/// separate lookups, each with its own cache.
	/// </summary>
	public ExplosionInstanceComponent ExplosionInstanceComponent => EcsHelper.GetComponentRef<ExplosionInstanceComponent>(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);

	ExplosionReceiverComponent __internalExplosionReceiverComponent;
	public ExplosionReceiverComponent ExplosionReceiverComponent => EcsHelper.GetComponentRef<ExplosionReceiverComponent>(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);

	FirstPersonMovementComponent __internalFirstPersonMovementComponent;
	public FirstPersonMovementComponent FirstPersonMovementComponent => EcsHelper.GetComponentRef<FirstPersonMovementComponent>(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);

	FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent => EcsHelper.GetComponentRef<FlagPoleItemSpawnComponent>(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);

	FlickerLightSizeComponent __internalFlickerLightSizeComponent;
	public FlickerLightSizeComponent FlickerLightSizeComponent => EcsHelper.GetComponentRef<FlickerLightSizeComponent>(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);

	GamemodeSignComponent __internalGamemodeSignComponent;
	public GamemodeSignComponent GamemodeSignComponent => EcsHelper.GetComponentRef<GamemodeSignComponent>(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);

	GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent => EcsHelper.GetComponentRef<GameOverOnAllPlayersDeadComponent>(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);

	GoblinMovementComponent __internalGoblinMovementComponent;
	public GoblinMovementComponent GoblinMovementComponent => EcsHelper.GetComponentRef<GoblinMovementComponent>(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);

	GoblinSpawnComponent __internalGoblinSpawnComponent;
	public GoblinSpawnComponent GoblinSpawnComponent => EcsHelper.GetComponentRef<GoblinSpawnComponent>(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);

	GoldCoinComponent __internalGoldCoinComponent;
	public GoldCoinComponent GoldCoinComponent => EcsHelper.GetComponentRef<GoldCoinComponent>(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);

	HatFallPropellerComponent __internalHatFallPropellerComponent;
	public HatFallPropellerComponent HatFallPropellerComponent => EcsHelper.GetComponentRef<HatFallPropellerComponent>(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);

	HealOnKillComponent __internalHealOnKillComponent;
	public HealOnKillComponent HealOnKillComponent => EcsHelper.GetComponentRef<HealOnKillComponent>(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);

	HitPointsComponent __internalHitPointsComponent;
	/// <summary>
	/// HitPointsComponent, BossHealthComponent and PlayerHealthComponent are three separate
	/// entries. Each read passes only its own field and ComponentType member, so finding one leaves
	/// the other caches as they were.
	/// </summary>
	public HitPointsComponent HitPointsComponent => EcsHelper.GetComponentRef<HitPointsComponent>(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);

	HudMarkerComponent __internalHudMarkerComponent;
	public HudMarkerComponent HudMarkerComponent => EcsHelper.GetComponentRef<HudMarkerComponent>(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);

	IconComponent __internalIconComponent;
	public IconComponent IconComponent => EcsHelper.GetComponentRef<IconComponent>(ref __internalIconComponent, this, ComponentType.IconComponent);

	ImposterReplaceComponent __internalImposterReplaceComponent;
	public ImposterReplaceComponent ImposterReplaceComponent => EcsHelper.GetComponentRef<ImposterReplaceComponent>(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);

	IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef<IncreaseLightIntensityOnCompatibilityRendererComponent>(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);

	IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent => EcsHelper.GetComponentRef<IncreaseParticlesOnCompatibilityRendererComponent>(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);

	InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent => EcsHelper.GetComponentRef<InteractableAudioPlayerComponent>(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);

	InteractableBounceComponent __internalInteractableBounceComponent;
	public InteractableBounceComponent InteractableBounceComponent => EcsHelper.GetComponentRef<InteractableBounceComponent>(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);

	InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent => EcsHelper.GetComponentRef<InteractableChameleonBranchComponent>(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);

	InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent => EcsHelper.GetComponentRef<InteractableEmissionEnergyCurveComponent>(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);

	InteractableExplosionComponent __internalInteractableExplosionComponent;
	public InteractableExplosionComponent InteractableExplosionComponent => EcsHelper.GetComponentRef<InteractableExplosionComponent>(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);

	InteractableGravityComponent __internalInteractableGravityComponent;
	public InteractableGravityComponent InteractableGravityComponent => EcsHelper.GetComponentRef<InteractableGravityComponent>(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);

	InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent => EcsHelper.GetComponentRef<InteractableNodeVisibilityComponent>(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);

	InteractableParticleComponent __internalInteractableParticleComponent;
	public InteractableParticleComponent InteractableParticleComponent => EcsHelper.GetComponentRef<InteractableParticleComponent>(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);

	InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
	public InteractableScaleCurveComponent InteractableScaleCurveComponent => EcsHelper.GetComponentRef<InteractableScaleCurveComponent>(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);

	InteractableSpinComponent __internalInteractableSpinComponent;
	public InteractableSpinComponent InteractableSpinComponent => EcsHelper.GetComponentRef<InteractableSpinComponent>(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);

	InventoryComponent __internalInventoryComponent;
	public InventoryComponent InventoryComponent => EcsHelper.GetComponentRef<InventoryComponent>(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);

	KnockbackOnHitComponent __internalKnockbackOnHitComponent;
	public KnockbackOnHitComponent KnockbackOnHitComponent => EcsHelper.GetComponentRef<KnockbackOnHitComponent>(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);

	LifetimeComponent __internalLifetimeComponent;
	public LifetimeComponent LifetimeComponent => EcsHelper.GetComponentRef<LifetimeComponent>(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);

	LightBlinkComponent __internalLightBlinkComponent;
	public LightBlinkComponent LightBlinkComponent => EcsHelper.GetComponentRef<LightBlinkComponent>(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);

	LineComponent __internalLineComponent;
	public LineComponent LineComponent => EcsHelper.GetComponentRef<LineComponent>(ref __internalLineComponent, this, ComponentType.LineComponent);

	LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
	public LoadLevelVolumeComponent LoadLevelVolumeComponent => EcsHelper.GetComponentRef<LoadLevelVolumeComponent>(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);

	MeshRandomizerComponent __internalMeshRandomizerComponent;
	public MeshRandomizerComponent MeshRandomizerComponent => EcsHelper.GetComponentRef<MeshRandomizerComponent>(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);

	NetworkContactComponent __internalNetworkContactComponent;
	/// <summary>
	/// This entry is separate from ContactListenerComponent near the top, and each has its own
	/// cache field.
	/// </summary>
	public NetworkContactComponent NetworkContactComponent => EcsHelper.GetComponentRef<NetworkContactComponent>(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);

	NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent => EcsHelper.GetComponentRef<NetworkEntitySpawnComponent>(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);

	NetworkGroupComponent __internalNetworkGroupComponent;
	public NetworkGroupComponent NetworkGroupComponent => EcsHelper.GetComponentRef<NetworkGroupComponent>(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);

	NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent => EcsHelper.GetComponentRef<NetworkVoicePlayerComponent>(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);

	NodeRandomizerComponent __internalNodeRandomizerComponent;
	public NodeRandomizerComponent NodeRandomizerComponent => EcsHelper.GetComponentRef<NodeRandomizerComponent>(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);

	NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
	public NoFallDamageAreaComponent NoFallDamageAreaComponent => EcsHelper.GetComponentRef<NoFallDamageAreaComponent>(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);

	ParticleComponent __internalParticleComponent;
	public ParticleComponent ParticleComponent => EcsHelper.GetComponentRef<ParticleComponent>(ref __internalParticleComponent, this, ComponentType.ParticleComponent);

	PickaxeHittableComponent __internalPickaxeHittableComponent;
	public PickaxeHittableComponent PickaxeHittableComponent => EcsHelper.GetComponentRef<PickaxeHittableComponent>(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);

	PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
	public PickupItemOnDeathComponent PickupItemOnDeathComponent => EcsHelper.GetComponentRef<PickupItemOnDeathComponent>(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);

	PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent => EcsHelper.GetComponentRef<PlayerAdvancedModeComponent>(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);

	PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent => EcsHelper.GetComponentRef<PlayerAmbientParticleComponent>(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);

	PlayerAnimationComponent __internalPlayerAnimationComponent;
	public PlayerAnimationComponent PlayerAnimationComponent => EcsHelper.GetComponentRef<PlayerAnimationComponent>(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);

	PlayerCameraComponent __internalPlayerCameraComponent;
	public PlayerCameraComponent PlayerCameraComponent => EcsHelper.GetComponentRef<PlayerCameraComponent>(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);

	PlayerCatchComponent __internalPlayerCatchComponent;
	public PlayerCatchComponent PlayerCatchComponent => EcsHelper.GetComponentRef<PlayerCatchComponent>(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);

	PlayerCheckpointComponent __internalPlayerCheckpointComponent;
	public PlayerCheckpointComponent PlayerCheckpointComponent => EcsHelper.GetComponentRef<PlayerCheckpointComponent>(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);

	PlayerCollisionComponent __internalPlayerCollisionComponent;
	public PlayerCollisionComponent PlayerCollisionComponent => EcsHelper.GetComponentRef<PlayerCollisionComponent>(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);

	PlayerContactDamageComponent __internalPlayerContactDamageComponent;
	public PlayerContactDamageComponent PlayerContactDamageComponent => EcsHelper.GetComponentRef<PlayerContactDamageComponent>(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);

	PlayerCrownComponent __internalPlayerCrownComponent;
	public PlayerCrownComponent PlayerCrownComponent => EcsHelper.GetComponentRef<PlayerCrownComponent>(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);

	PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
	public PlayerDamageAreaComponent PlayerDamageAreaComponent => EcsHelper.GetComponentRef<PlayerDamageAreaComponent>(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);

	PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
	/// <summary>
	/// This entry is separate from DistanceLightComponent above. Reading one does not fill the
	/// other's cache.
	/// </summary>
	public PlayerDistanceLightComponent PlayerDistanceLightComponent => EcsHelper.GetComponentRef<PlayerDistanceLightComponent>(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);

	PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent => EcsHelper.GetComponentRef<PlayerDropAdvantageComponent>(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);

	PlayerEmoteComponent __internalPlayerEmoteComponent;
	/// <summary>
	/// This entry is separate from EmoteComponent above, and each has its own field and
	/// ComponentType member.
	/// </summary>
	public PlayerEmoteComponent PlayerEmoteComponent => EcsHelper.GetComponentRef<PlayerEmoteComponent>(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);

	PlayerFallDamageComponent __internalPlayerFallDamageComponent;
	public PlayerFallDamageComponent PlayerFallDamageComponent => EcsHelper.GetComponentRef<PlayerFallDamageComponent>(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);

	PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent => EcsHelper.GetComponentRef<PlayerGoldAttractorComponent>(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);

	PlayerHandSlotComponent __internalPlayerHandSlotComponent;
	public PlayerHandSlotComponent PlayerHandSlotComponent => EcsHelper.GetComponentRef<PlayerHandSlotComponent>(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);

	PlayerHealthComponent __internalPlayerHealthComponent;
	public PlayerHealthComponent PlayerHealthComponent => EcsHelper.GetComponentRef<PlayerHealthComponent>(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);

	PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
	public PlayerHealthDrainComponent PlayerHealthDrainComponent => EcsHelper.GetComponentRef<PlayerHealthDrainComponent>(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);

	PlayerHonkComponent __internalPlayerHonkComponent;
	public PlayerHonkComponent PlayerHonkComponent => EcsHelper.GetComponentRef<PlayerHonkComponent>(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);

	PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent => EcsHelper.GetComponentRef<PlayerJourneyRecordComponent>(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);

	PlayerLateJoinComponent __internalPlayerLateJoinComponent;
	public PlayerLateJoinComponent PlayerLateJoinComponent => EcsHelper.GetComponentRef<PlayerLateJoinComponent>(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);

	PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
	public PlayerMaterialBootComponent PlayerMaterialBootComponent => EcsHelper.GetComponentRef<PlayerMaterialBootComponent>(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);

	PlayerMeshComponent __internalPlayerMeshComponent;
	public PlayerMeshComponent PlayerMeshComponent => EcsHelper.GetComponentRef<PlayerMeshComponent>(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);

	PlayerMonitorComponent __internalPlayerMonitorComponent;
	public PlayerMonitorComponent PlayerMonitorComponent => EcsHelper.GetComponentRef<PlayerMonitorComponent>(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);

	PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
	public PlayerMovementSoundComponent PlayerMovementSoundComponent => EcsHelper.GetComponentRef<PlayerMovementSoundComponent>(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);

	PlayerPickaxeComponent __internalPlayerPickaxeComponent;
	public PlayerPickaxeComponent PlayerPickaxeComponent => EcsHelper.GetComponentRef<PlayerPickaxeComponent>(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);

	PlayerPingingComponent __internalPlayerPingingComponent;
	public PlayerPingingComponent PlayerPingingComponent => EcsHelper.GetComponentRef<PlayerPingingComponent>(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);

	PlayerProgressionComponent __internalPlayerProgressionComponent;
	public PlayerProgressionComponent PlayerProgressionComponent => EcsHelper.GetComponentRef<PlayerProgressionComponent>(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);

	PlayerReviveComponent __internalPlayerReviveComponent;
	public PlayerReviveComponent PlayerReviveComponent => EcsHelper.GetComponentRef<PlayerReviveComponent>(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);

	PlayerSkeletonComponent __internalPlayerSkeletonComponent;
	public PlayerSkeletonComponent PlayerSkeletonComponent => EcsHelper.GetComponentRef<PlayerSkeletonComponent>(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);

	PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
	public PlayerSlideEffectComponent PlayerSlideEffectComponent => EcsHelper.GetComponentRef<PlayerSlideEffectComponent>(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);

	PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent => EcsHelper.GetComponentRef<PlayerSpectateOnDeathComponent>(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);

	PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent => EcsHelper.GetComponentRef<PlayerTeleportEffectComponent>(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);

	PlayerToastComponent __internalPlayerToastComponent;
	public PlayerToastComponent PlayerToastComponent => EcsHelper.GetComponentRef<PlayerToastComponent>(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);

	PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
	public PlayerUnconsciousComponent PlayerUnconsciousComponent => EcsHelper.GetComponentRef<PlayerUnconsciousComponent>(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);

	ProceduralCaveComponent __internalProceduralCaveComponent;
	public ProceduralCaveComponent ProceduralCaveComponent => EcsHelper.GetComponentRef<ProceduralCaveComponent>(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);

	ProjectileRagdollComponent __internalProjectileRagdollComponent;
	public ProjectileRagdollComponent ProjectileRagdollComponent => EcsHelper.GetComponentRef<ProjectileRagdollComponent>(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);

	PuppyColorComponent __internalPuppyColorComponent;
	public PuppyColorComponent PuppyColorComponent => EcsHelper.GetComponentRef<PuppyColorComponent>(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);

	RagdollComponent __internalRagdollComponent;
	public RagdollComponent RagdollComponent => EcsHelper.GetComponentRef<RagdollComponent>(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);

	RandomBarkComponent __internalRandomBarkComponent;
	public RandomBarkComponent RandomBarkComponent => EcsHelper.GetComponentRef<RandomBarkComponent>(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);

	RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent => EcsHelper.GetComponentRef<RandomScaleSeedPositionComponent>(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);

	ReviveOnKillComponent __internalReviveOnKillComponent;
	public ReviveOnKillComponent ReviveOnKillComponent => EcsHelper.GetComponentRef<ReviveOnKillComponent>(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);

	RotateComponent __internalRotateComponent;
	public RotateComponent RotateComponent => EcsHelper.GetComponentRef<RotateComponent>(ref __internalRotateComponent, this, ComponentType.RotateComponent);

	ScreenshotComponent __internalScreenshotComponent;
	public ScreenshotComponent ScreenshotComponent => EcsHelper.GetComponentRef<ScreenshotComponent>(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);

	SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent => EcsHelper.GetComponentRef<SetShaderParamOnCompatibilityRendererComponent>(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);

	ShakeComponent __internalShakeComponent;
	public ShakeComponent ShakeComponent => EcsHelper.GetComponentRef<ShakeComponent>(ref __internalShakeComponent, this, ComponentType.ShakeComponent);

	ShowRandomMeshComponent __internalShowRandomMeshComponent;
	public ShowRandomMeshComponent ShowRandomMeshComponent => EcsHelper.GetComponentRef<ShowRandomMeshComponent>(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);

	SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent => EcsHelper.GetComponentRef<SpawnEntityOnDeathComponent>(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);

	SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent => EcsHelper.GetComponentRef<SpawnGoldOnDeathComponent>(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);

	SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent => EcsHelper.GetComponentRef<SpawnGrenadesOnExplosionComponent>(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);

	SpittingEnemyComponent __internalSpittingEnemyComponent;
	public SpittingEnemyComponent SpittingEnemyComponent => EcsHelper.GetComponentRef<SpittingEnemyComponent>(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);

	StickyComponent __internalStickyComponent;
	public StickyComponent StickyComponent => EcsHelper.GetComponentRef<StickyComponent>(ref __internalStickyComponent, this, ComponentType.StickyComponent);

	StunAreaComponent __internalStunAreaComponent;
	public StunAreaComponent StunAreaComponent => EcsHelper.GetComponentRef<StunAreaComponent>(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);

	TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
	public TalkAnimationBlendComponent TalkAnimationBlendComponent => EcsHelper.GetComponentRef<TalkAnimationBlendComponent>(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);

	ThrowFlareComponent __internalThrowFlareComponent;
	public ThrowFlareComponent ThrowFlareComponent => EcsHelper.GetComponentRef<ThrowFlareComponent>(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);

	TrackerHatNumberComponent __internalTrackerHatNumberComponent;
	public TrackerHatNumberComponent TrackerHatNumberComponent => EcsHelper.GetComponentRef<TrackerHatNumberComponent>(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);

	TreasureComponent __internalTreasureComponent;
	public TreasureComponent TreasureComponent => EcsHelper.GetComponentRef<TreasureComponent>(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);

	VoxelFieldComponent __internalVoxelFieldComponent;
	public VoxelFieldComponent VoxelFieldComponent => EcsHelper.GetComponentRef<VoxelFieldComponent>(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);

	WaterBubbleComponent __internalWaterBubbleComponent;
	public WaterBubbleComponent WaterBubbleComponent => EcsHelper.GetComponentRef<WaterBubbleComponent>(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);

	WinGameOnDeathComponent __internalWinGameOnDeathComponent;
	public WinGameOnDeathComponent WinGameOnDeathComponent => EcsHelper.GetComponentRef<WinGameOnDeathComponent>(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);

	WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent => EcsHelper.GetComponentRef<WorldEnvironmentBlendComponent>(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);

	WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent => EcsHelper.GetComponentRef<WorldEnvironmentSettingsComponent>(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);

	WormMovementComponent __internalWormMovementComponent;
	public WormMovementComponent WormMovementComponent => EcsHelper.GetComponentRef<WormMovementComponent>(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);

	WormSpawnComponent __internalWormSpawnComponent;
	public WormSpawnComponent WormSpawnComponent => EcsHelper.GetComponentRef<WormSpawnComponent>(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);

	ZiplineComponent __internalZiplineComponent;
	public ZiplineComponent ZiplineComponent => EcsHelper.GetComponentRef<ZiplineComponent>(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);

	ZiplineUserComponent __internalZiplineUserComponent;
	public ZiplineUserComponent ZiplineUserComponent => EcsHelper.GetComponentRef<ZiplineUserComponent>(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);

	InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent => EcsHelper.GetComponentRef<InteractableColliderTrackingComponent>(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);

	InteractableComponent __internalInteractableComponent;
	public InteractableComponent InteractableComponent => EcsHelper.GetComponentRef<InteractableComponent>(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);

	InteractableHolderComponent __internalInteractableHolderComponent;
	public InteractableHolderComponent InteractableHolderComponent => EcsHelper.GetComponentRef<InteractableHolderComponent>(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);

	GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent => EcsHelper.GetComponentRef<GenerateBlobOnContactComponent>(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);

	GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent => EcsHelper.GetComponentRef<GenerateBridgeTrajectoryComponent>(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);

	GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent => EcsHelper.GetComponentRef<GenerateSpikeOnBounceComponent>(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);

	InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent => EcsHelper.GetComponentRef<InteractableActivateFreezeBootComponent>(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);

	InteractableBatHornComponent __internalInteractableBatHornComponent;
	public InteractableBatHornComponent InteractableBatHornComponent => EcsHelper.GetComponentRef<InteractableBatHornComponent>(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);

	InteractableBatteryComponent __internalInteractableBatteryComponent;
	public InteractableBatteryComponent InteractableBatteryComponent => EcsHelper.GetComponentRef<InteractableBatteryComponent>(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);

	InteractableCameraComponent __internalInteractableCameraComponent;
	public InteractableCameraComponent InteractableCameraComponent => EcsHelper.GetComponentRef<InteractableCameraComponent>(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);

	InteractableCrownComponent __internalInteractableCrownComponent;
	public InteractableCrownComponent InteractableCrownComponent => EcsHelper.GetComponentRef<InteractableCrownComponent>(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);

	InteractableDogHoleComponent __internalInteractableDogHoleComponent;
	public InteractableDogHoleComponent InteractableDogHoleComponent => EcsHelper.GetComponentRef<InteractableDogHoleComponent>(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);

	InteractableDogPoopComponent __internalInteractableDogPoopComponent;
	public InteractableDogPoopComponent InteractableDogPoopComponent => EcsHelper.GetComponentRef<InteractableDogPoopComponent>(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);

	InteractableDrillerComponent __internalInteractableDrillerComponent;
	public InteractableDrillerComponent InteractableDrillerComponent => EcsHelper.GetComponentRef<InteractableDrillerComponent>(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);

	InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent => EcsHelper.GetComponentRef<InteractableDrillLauncherComponent>(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);

	InteractableExtractorComponent __internalInteractableExtractorComponent;
	public InteractableExtractorComponent InteractableExtractorComponent => EcsHelper.GetComponentRef<InteractableExtractorComponent>(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);

	/// <summary>
	/// Like EnableInteractableOnDugOut, this type name has no Component suffix, and its
	/// ComponentType member is spelled the same way.
	/// </summary>
	InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer => EcsHelper.GetComponentRef<InteractableFeedFoodToPlayer>(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);

	InteractableFireworksComponent __internalInteractableFireworksComponent;
	public InteractableFireworksComponent InteractableFireworksComponent => EcsHelper.GetComponentRef<InteractableFireworksComponent>(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);

	InteractableFlareComponent __internalInteractableFlareComponent;
	public InteractableFlareComponent InteractableFlareComponent => EcsHelper.GetComponentRef<InteractableFlareComponent>(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);

	InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent => EcsHelper.GetComponentRef<InteractableFoodVoiceModifierComponent>(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);

	InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
	/// <summary>
	/// This entry is distinct from InteractableGravityComponent above, with its own cache field and
	/// ComponentType member.
	/// </summary>
	public InteractableGravityModifierComponent InteractableGravityModifierComponent => EcsHelper.GetComponentRef<InteractableGravityModifierComponent>(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);

	InteractableGrenadeComponent __internalInteractableGrenadeComponent;
	public InteractableGrenadeComponent InteractableGrenadeComponent => EcsHelper.GetComponentRef<InteractableGrenadeComponent>(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);

	InteractableGunComponent __internalInteractableGunComponent;
	public InteractableGunComponent InteractableGunComponent => EcsHelper.GetComponentRef<InteractableGunComponent>(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);

	InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
	public InteractableHealthPotionComponent InteractableHealthPotionComponent => EcsHelper.GetComponentRef<InteractableHealthPotionComponent>(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);

	InteractableLaserGunComponent __internalInteractableLaserGunComponent;
	public InteractableLaserGunComponent InteractableLaserGunComponent => EcsHelper.GetComponentRef<InteractableLaserGunComponent>(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);

	InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
	public InteractableLoadLevelComponent InteractableLoadLevelComponent => EcsHelper.GetComponentRef<InteractableLoadLevelComponent>(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);

	InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
	public InteractableMegaphoneComponent InteractableMegaphoneComponent => EcsHelper.GetComponentRef<InteractableMegaphoneComponent>(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);

	InteractablePickupItemComponent __internalInteractablePickupItemComponent;
	public InteractablePickupItemComponent InteractablePickupItemComponent => EcsHelper.GetComponentRef<InteractablePickupItemComponent>(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);

	InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
	public InteractablePlaySoundComponent InteractablePlaySoundComponent => EcsHelper.GetComponentRef<InteractablePlaySoundComponent>(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);

	InteractableReviveAllComponent __internalInteractableReviveAllComponent;
	public InteractableReviveAllComponent InteractableReviveAllComponent => EcsHelper.GetComponentRef<InteractableReviveAllComponent>(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);

	InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent => EcsHelper.GetComponentRef<InteractableSetUnconsciousComponent>(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);

	InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent => EcsHelper.GetComponentRef<InteractableShowCharacterEditorComponent>(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);

	InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent => EcsHelper.GetComponentRef<InteractableShowGameCustomizerComponent>(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);

	InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent => EcsHelper.GetComponentRef<InteractableShowInviteOverlayComponent>(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);

	InteractableSpawnerComponent __internalInteractableSpawnerComponent;
	public InteractableSpawnerComponent InteractableSpawnerComponent => EcsHelper.GetComponentRef<InteractableSpawnerComponent>(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);

	InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
	public InteractableStartDrillerComponent InteractableStartDrillerComponent => EcsHelper.GetComponentRef<InteractableStartDrillerComponent>(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);

	InteractableTeleporterComponent __internalInteractableTeleporterComponent;
	public InteractableTeleporterComponent InteractableTeleporterComponent => EcsHelper.GetComponentRef<InteractableTeleporterComponent>(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);

	InteractableThumperComponent __internalInteractableThumperComponent;
	public InteractableThumperComponent InteractableThumperComponent => EcsHelper.GetComponentRef<InteractableThumperComponent>(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);

	InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
	public InteractableTreasureChestComponent InteractableTreasureChestComponent => EcsHelper.GetComponentRef<InteractableTreasureChestComponent>(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);

	InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent => EcsHelper.GetComponentRef<InteractableUnlockDogBallAchievementComponent>(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);

	InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
	public InteractableVendingMachineComponent InteractableVendingMachineComponent => EcsHelper.GetComponentRef<InteractableVendingMachineComponent>(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);

	InteractableWinComponent __internalInteractableWinComponent;
	public InteractableWinComponent InteractableWinComponent => EcsHelper.GetComponentRef<InteractableWinComponent>(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);

	InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent => EcsHelper.GetComponentRef<InteractableZiplineLauncherComponent>(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);

	InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent => EcsHelper.GetComponentRef<InverseExplosionSnakeComponent>(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);

	SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent => EcsHelper.GetComponentRef<SpawnMeshOnBounceComponent>(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);

	InteractionComponent __internalInteractionComponent;
	/// <summary>
	/// InteractionComponent, InteractableComponent and InteractableHolderComponent are distinct
	/// entries with separate caches. Keep their similar names apart when adding or renaming a pair.
	/// </summary>
	public InteractionComponent InteractionComponent => EcsHelper.GetComponentRef<InteractionComponent>(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);

	NetworkTransformComponent __internalNetworkTransformComponent;
	/// <summary>
	/// This is looked up separately from NetworkComponent at the top of the list. It has its own
	/// field and its own ComponentType member.
	/// </summary>
	public NetworkTransformComponent NetworkTransformComponent => EcsHelper.GetComponentRef<NetworkTransformComponent>(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);

	RotateHolderComponent __internalRotateHolderComponent;
	/// <summary>
	/// This entry is distinct from RotateComponent above, and each read passes only its own field.
	/// </summary>
	public RotateHolderComponent RotateHolderComponent => EcsHelper.GetComponentRef<RotateHolderComponent>(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);

	ChunkEntityComponent __internalChunkEntityComponent;
	public ChunkEntityComponent ChunkEntityComponent => EcsHelper.GetComponentRef<ChunkEntityComponent>(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);

	ChunkLoaderComponent __internalChunkLoaderComponent;
	public ChunkLoaderComponent ChunkLoaderComponent => EcsHelper.GetComponentRef<ChunkLoaderComponent>(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);

	/// <summary>
	/// VoxelFieldInstance has its own cache field and ComponentType member, apart from
	/// VoxelFieldComponent above. A read of one passes only its own field, so it does not fill the
	/// other.
	/// </summary>
	VoxelFieldInstance __internalVoxelFieldInstance;
	public VoxelFieldInstance VoxelFieldInstance => EcsHelper.GetComponentRef<VoxelFieldInstance>(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);

	TestComponent __internalTestComponent;
	public TestComponent TestComponent => EcsHelper.GetComponentRef<TestComponent>(ref __internalTestComponent, this, ComponentType.TestComponent);

	StatsRuntimeComponent __internalStatsRuntimeComponent;
	public StatsRuntimeComponent StatsRuntimeComponent => EcsHelper.GetComponentRef<StatsRuntimeComponent>(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);

    /// <summary>
    /// This is the table of attached components, keyed by int. It is created along with the object
    /// and has no setter. Callers can add and remove entries but cannot put another dictionary in
    /// its place; only a constructor could. IEntity.DefaultComponentsDictCapacity only presizes the
    /// table. At least that many entries fit without a resize, and further entries make the
    /// dictionary grow and rehash. Calling Add with a key that is already present throws
    /// ArgumentException, while assigning through the indexer replaces the entry. The cache fields
    /// above are stored apart from this table. Removing an entry here with Dictionary.Remove leaves
    /// the matching field as it was.
    /// </summary>
    public Dictionary<int, IComponent> Components { get; } = new Dictionary<int, IComponent>(IEntity.DefaultComponentsDictCapacity);
}
