/*
 * Gives this entity one typed accessor for each component type it can carry. Every getter pairs a
 * private backing field with a matching ComponentType key. It returns what
 * EcsHelper.GetComponentRef yields when given that field by ref, this entity and that key. Because
 * the field goes in by ref, the helper can write into it, and the value it writes persists on this
 * instance between calls. No getter reads the field or the entity's Components dictionary itself,
 * so any lookup or assignment logic lives entirely in the helper.
 */
using Godot;

partial class DebugMappingManager
{
    /// <summary>
    /// Starts as the type's default value. The getter below hands it by ref to
    /// EcsHelper.GetComponentRef with ComponentType.NetworkComponent, so the helper can assign it.
    /// </summary>
    private NetworkComponent __internalNetworkComponent;
    public NetworkComponent NetworkComponent
    {
        get
        {
            // The getter returns the helper's result unchanged and does no null or type check of
            // its own.
            return EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.ContactListenerComponent, so the helper may store into it.
    /// </summary>
    private ContactListenerComponent __internalContactListenerComponent;
    public ContactListenerComponent ContactListenerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
        }
    }
    /// <summary>
    /// Backing storage the getter hands by ref to the helper, keyed by
    /// ComponentType.GameplayTagComponent.
    /// </summary>
    private GameplayTagComponent __internalGameplayTagComponent;
    public GameplayTagComponent GameplayTagComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
        }
    }
    /// <summary>
    /// Starts as the type's default and is written only through the ref passed with
    /// ComponentType.AlignWithVelocityComponent.
    /// </summary>
    private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
    public AlignWithVelocityComponent AlignWithVelocityComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
        }
    }
    /// <summary>
    /// Given by ref to EcsHelper.GetComponentRef together with the
    /// ComponentType.AnimationTreePhysicsTickComponent key.
    /// </summary>
    private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
    public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
        }
    }
    /// <summary>
    /// Backing field for the accessor below, paired with key ComponentType.AudioPlayerComponent.
    /// </summary>
    private AudioPlayerComponent __internalAudioPlayerComponent;
    public AudioPlayerComponent AudioPlayerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.BatEatComponent, so whatever the helper writes here
    /// persists.
    /// </summary>
    private BatEatComponent __internalBatEatComponent;
    public BatEatComponent BatEatComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
        }
    }
    /// <summary>
    /// Backing storage for the accessor below, keyed by ComponentType.BatExplodeComponent.
    /// </summary>
    private BatExplodeComponent __internalBatExplodeComponent;
    public BatExplodeComponent BatExplodeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.BatFlyingMovementComponent, so it can be
    /// assigned there.
    /// </summary>
    private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
    public BatFlyingMovementComponent BatFlyingMovementComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with ComponentType.BatKickComponent.
    /// </summary>
    private BatKickComponent __internalBatKickComponent;
    public BatKickComponent BatKickComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref to EcsHelper.GetComponentRef under
    /// ComponentType.BiomeFlagPoleComponent.
    /// </summary>
    private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
    public BiomeFlagPoleComponent BiomeFlagPoleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
        }
    }
    /// <summary>
    /// Passed by ref with the key ComponentType.BoneAttachmentSyncComponent, so the helper may
    /// assign it.
    /// </summary>
    private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
    public BoneAttachmentSyncComponent BoneAttachmentSyncComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
        }
    }
    /// <summary>
    /// Storage the getter below hands to the helper, keyed by ComponentType.BossHealthComponent.
    /// </summary>
    private BossHealthComponent __internalBossHealthComponent;
    public BossHealthComponent BossHealthComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
        }
    }
    /// <summary>
    /// Given by ref together with ComponentType.BuriedMineComponent; the value stays on this
    /// instance.
    /// </summary>
    private BuriedMineComponent __internalBuriedMineComponent;
    public BuriedMineComponent BuriedMineComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.CameraShakeComponent in the call below.
    /// </summary>
    private CameraShakeComponent __internalCameraShakeComponent;
    public CameraShakeComponent CameraShakeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.CameraShakeReceiverComponent, so the helper can write to
    /// it.
    /// </summary>
    private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
    public CameraShakeReceiverComponent CameraShakeReceiverComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
        }
    }
    /// <summary>
    /// Storage the getter hands to EcsHelper.GetComponentRef under
    /// ComponentType.ChangeLightOverTimeComponent.
    /// </summary>
    private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
    public ChangeLightOverTimeComponent ChangeLightOverTimeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.ChangeMaterialContinuouslyComponent.
    /// </summary>
    private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
    public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.CheckpointStatueComponent in the getter below.
    /// </summary>
    private CheckpointStatueComponent __internalCheckpointStatueComponent;
    public CheckpointStatueComponent CheckpointStatueComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.ChunkPhysicsObjectComponent, so the helper
    /// may assign it.
    /// </summary>
    private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
    public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, paired with key ComponentType.CloudRotationComponent.
    /// </summary>
    private CloudRotationComponent __internalCloudRotationComponent;
    public CloudRotationComponent CloudRotationComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.CollisionSoundComponent; writes made by the helper
    /// persist here.
    /// </summary>
    private CollisionSoundComponent __internalCollisionSoundComponent;
    public CollisionSoundComponent CollisionSoundComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
        }
    }
    /// <summary>
    /// Backing field given to EcsHelper.GetComponentRef under
    /// ComponentType.CoreDamageCrackComponent.
    /// </summary>
    private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
    public CoreDamageCrackComponent CoreDamageCrackComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.CoreDeathComponent.
    /// </summary>
    private CoreDeathComponent __internalCoreDeathComponent;
    public CoreDeathComponent CoreDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.PlayerCosmeticsComponent, so the helper may store into it.
    /// </summary>
    private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
    public PlayerCosmeticsComponent PlayerCosmeticsComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
        }
    }
    /// <summary>
    /// Backing storage keyed by ComponentType.CrownFloatComponent in the getter below.
    /// </summary>
    private CrownFloatComponent __internalCrownFloatComponent;
    public CrownFloatComponent CrownFloatComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.DeathComponent, so it can be assigned there.
    /// </summary>
    private DeathComponent __internalDeathComponent;
    public DeathComponent DeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, paired with ComponentType.DepthScoreComponent.
    /// </summary>
    private DepthScoreComponent __internalDepthScoreComponent;
    public DepthScoreComponent DepthScoreComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.DespawnWhenTooFarAwayComponent; the helper may
    /// write to it.
    /// </summary>
    private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
    public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.DestroyEntityBelowYComponent.
    /// </summary>
    private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
    public DestroyEntityBelowYComponent DestroyEntityBelowYComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.DestroyOnDeathComponent.
    /// </summary>
    private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
    public DestroyOnDeathComponent DestroyOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
        }
    }
    /// <summary>
    /// Storage the getter hands to EcsHelper.GetComponentRef, keyed by
    /// ComponentType.DiggingMineComponent.
    /// </summary>
    private DiggingMineComponent __internalDiggingMineComponent;
    public DiggingMineComponent DiggingMineComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.DisableVisibilityOnCompatibilityRendererComponent, so the
    /// helper may store into it.
    /// </summary>
    private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
    public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.DistanceLightComponent in the call below.
    /// </summary>
    private DistanceLightComponent __internalDistanceLightComponent;
    public DistanceLightComponent DistanceLightComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.DogBarkComponent; whatever it writes stays on
    /// this instance.
    /// </summary>
    private DogBarkComponent __internalDogBarkComponent;
    public DogBarkComponent DogBarkComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.EmissiveLightComponent.
    /// </summary>
    private EmissiveLightComponent __internalEmissiveLightComponent;
    public EmissiveLightComponent EmissiveLightComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with ComponentType.EmoteComponent.
    /// </summary>
    private EmoteComponent __internalEmoteComponent;
    public EmoteComponent EmoteComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
        }
    }
    /// <summary>
    /// Its key is the bare type name ComponentType.EnableInteractableOnDugOut, and it is passed by
    /// ref like the others.
    /// </summary>
    private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
    public EnableInteractableOnDugOut EnableInteractableOnDugOut
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
        }
    }
    /// <summary>
    /// Backing field given by ref to the helper under ComponentType.EnemySpawnerComponent.
    /// </summary>
    private EnemySpawnerComponent __internalEnemySpawnerComponent;
    public EnemySpawnerComponent EnemySpawnerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.ExplosionComponent, so the helper may assign it.
    /// </summary>
    private ExplosionComponent __internalExplosionComponent;
    public ExplosionComponent ExplosionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.ExplosionInstanceComponent in the getter below.
    /// </summary>
    private ExplosionInstanceComponent __internalExplosionInstanceComponent;
    public ExplosionInstanceComponent ExplosionInstanceComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.ExplosionReceiverComponent.
    /// </summary>
    private ExplosionReceiverComponent __internalExplosionReceiverComponent;
    public ExplosionReceiverComponent ExplosionReceiverComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.FirstPersonMovementComponent.
    /// </summary>
    private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
    public FirstPersonMovementComponent FirstPersonMovementComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.FlagPoleItemSpawnComponent.
    /// </summary>
    private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
    public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.FlickerLightSizeComponent; the helper's writes
    /// persist here.
    /// </summary>
    private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
    public FlickerLightSizeComponent FlickerLightSizeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, paired with ComponentType.GamemodeSignComponent.
    /// </summary>
    private GamemodeSignComponent __internalGamemodeSignComponent;
    public GamemodeSignComponent GamemodeSignComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
        }
    }
    /// <summary>
    /// Given by ref to the helper under ComponentType.GameOverOnAllPlayersDeadComponent.
    /// </summary>
    private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
    public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
        }
    }
    /// <summary>
    /// Backing field passed with ComponentType.GoblinMovementComponent, so the helper may store
    /// into it.
    /// </summary>
    private GoblinMovementComponent __internalGoblinMovementComponent;
    public GoblinMovementComponent GoblinMovementComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.GoblinSpawnComponent.
    /// </summary>
    private GoblinSpawnComponent __internalGoblinSpawnComponent;
    public GoblinSpawnComponent GoblinSpawnComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
        }
    }
    /// <summary>
    /// Storage keyed by ComponentType.GoldCoinComponent in the getter below.
    /// </summary>
    private GoldCoinComponent __internalGoldCoinComponent;
    public GoldCoinComponent GoldCoinComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.HatFallPropellerComponent, so it can be assigned by the
    /// helper.
    /// </summary>
    private HatFallPropellerComponent __internalHatFallPropellerComponent;
    public HatFallPropellerComponent HatFallPropellerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.HealOnKillComponent.
    /// </summary>
    private HealOnKillComponent __internalHealOnKillComponent;
    public HealOnKillComponent HealOnKillComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
        }
    }
    /// <summary>
    /// Passed by ref to EcsHelper.GetComponentRef together with ComponentType.HitPointsComponent.
    /// </summary>
    private HitPointsComponent __internalHitPointsComponent;
    public HitPointsComponent HitPointsComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.HudMarkerComponent.
    /// </summary>
    private HudMarkerComponent __internalHudMarkerComponent;
    public HudMarkerComponent HudMarkerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.IconComponent.
    /// </summary>
    private IconComponent __internalIconComponent;
    public IconComponent IconComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.ImposterReplaceComponent.
    /// </summary>
    private ImposterReplaceComponent __internalImposterReplaceComponent;
    public ImposterReplaceComponent ImposterReplaceComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent, so
    /// the helper may write to it.
    /// </summary>
    private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
    public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.IncreaseParticlesOnCompatibilityRendererComponent in the
    /// call below.
    /// </summary>
    private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
    public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.InteractableAudioPlayerComponent.
    /// </summary>
    private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
    public InteractableAudioPlayerComponent InteractableAudioPlayerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.InteractableBounceComponent; whatever the helper writes
    /// stays on this instance.
    /// </summary>
    private InteractableBounceComponent __internalInteractableBounceComponent;
    public InteractableBounceComponent InteractableBounceComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.InteractableChameleonBranchComponent.
    /// </summary>
    private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
    public InteractableChameleonBranchComponent InteractableChameleonBranchComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
        }
    }
    /// <summary>
    /// Storage given to EcsHelper.GetComponentRef under
    /// ComponentType.InteractableEmissionEnergyCurveComponent.
    /// </summary>
    private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
    public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.InteractableExplosionComponent, so the helper may
    /// assign it.
    /// </summary>
    private InteractableExplosionComponent __internalInteractableExplosionComponent;
    public InteractableExplosionComponent InteractableExplosionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.InteractableGravityComponent.
    /// </summary>
    private InteractableGravityComponent __internalInteractableGravityComponent;
    public InteractableGravityComponent InteractableGravityComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.InteractableNodeVisibilityComponent to the helper.
    /// </summary>
    private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
    public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.InteractableParticleComponent.
    /// </summary>
    private InteractableParticleComponent __internalInteractableParticleComponent;
    public InteractableParticleComponent InteractableParticleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.InteractableScaleCurveComponent.
    /// </summary>
    private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
    public InteractableScaleCurveComponent InteractableScaleCurveComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.InteractableSpinComponent.
    /// </summary>
    private InteractableSpinComponent __internalInteractableSpinComponent;
    public InteractableSpinComponent InteractableSpinComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.InventoryComponent, so the helper may store into it.
    /// </summary>
    private InventoryComponent __internalInventoryComponent;
    public InventoryComponent InventoryComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.KnockbackOnHitComponent in the getter below.
    /// </summary>
    private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
    public KnockbackOnHitComponent KnockbackOnHitComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.LifetimeComponent.
    /// </summary>
    private LifetimeComponent __internalLifetimeComponent;
    public LifetimeComponent LifetimeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.LightBlinkComponent.
    /// </summary>
    private LightBlinkComponent __internalLightBlinkComponent;
    public LightBlinkComponent LightBlinkComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with ComponentType.LineComponent.
    /// </summary>
    private LineComponent __internalLineComponent;
    public LineComponent LineComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.LoadLevelVolumeComponent.
    /// </summary>
    private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
    public LoadLevelVolumeComponent LoadLevelVolumeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.MeshRandomizerComponent; the helper's writes
    /// persist here.
    /// </summary>
    private MeshRandomizerComponent __internalMeshRandomizerComponent;
    public MeshRandomizerComponent MeshRandomizerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.NetworkContactComponent.
    /// </summary>
    private NetworkContactComponent __internalNetworkContactComponent;
    public NetworkContactComponent NetworkContactComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.NetworkEntitySpawnComponent, so the helper can assign it.
    /// </summary>
    private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
    public NetworkEntitySpawnComponent NetworkEntitySpawnComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.NetworkGroupComponent.
    /// </summary>
    private NetworkGroupComponent __internalNetworkGroupComponent;
    public NetworkGroupComponent NetworkGroupComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.NetworkVoicePlayerComponent.
    /// </summary>
    private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
    public NetworkVoicePlayerComponent NetworkVoicePlayerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
        }
    }
    /// <summary>
    /// Backing field given to the helper under ComponentType.NodeRandomizerComponent.
    /// </summary>
    private NodeRandomizerComponent __internalNodeRandomizerComponent;
    public NodeRandomizerComponent NodeRandomizerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.NoFallDamageAreaComponent, so the helper may write to it.
    /// </summary>
    private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
    public NoFallDamageAreaComponent NoFallDamageAreaComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.ParticleComponent in the call below.
    /// </summary>
    private ParticleComponent __internalParticleComponent;
    public ParticleComponent ParticleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.PickaxeHittableComponent.
    /// </summary>
    private PickaxeHittableComponent __internalPickaxeHittableComponent;
    public PickaxeHittableComponent PickaxeHittableComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.PickupItemOnDeathComponent.
    /// </summary>
    private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
    public PickupItemOnDeathComponent PickupItemOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.PlayerAdvancedModeComponent.
    /// </summary>
    private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
    public PlayerAdvancedModeComponent PlayerAdvancedModeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.PlayerAmbientParticleComponent.
    /// </summary>
    private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
    public PlayerAmbientParticleComponent PlayerAmbientParticleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.PlayerAnimationComponent, so the helper may assign
    /// it.
    /// </summary>
    private PlayerAnimationComponent __internalPlayerAnimationComponent;
    public PlayerAnimationComponent PlayerAnimationComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.PlayerCameraComponent.
    /// </summary>
    private PlayerCameraComponent __internalPlayerCameraComponent;
    public PlayerCameraComponent PlayerCameraComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.PlayerCatchComponent; whatever the helper writes stays on
    /// this instance.
    /// </summary>
    private PlayerCatchComponent __internalPlayerCatchComponent;
    public PlayerCatchComponent PlayerCatchComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.PlayerCheckpointComponent.
    /// </summary>
    private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
    public PlayerCheckpointComponent PlayerCheckpointComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.PlayerCollisionComponent.
    /// </summary>
    private PlayerCollisionComponent __internalPlayerCollisionComponent;
    public PlayerCollisionComponent PlayerCollisionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.PlayerContactDamageComponent.
    /// </summary>
    private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
    public PlayerContactDamageComponent PlayerContactDamageComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.PlayerCrownComponent, so the helper may store into it.
    /// </summary>
    private PlayerCrownComponent __internalPlayerCrownComponent;
    public PlayerCrownComponent PlayerCrownComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.PlayerDamageAreaComponent in the getter below.
    /// </summary>
    private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
    public PlayerDamageAreaComponent PlayerDamageAreaComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.PlayerDistanceLightComponent.
    /// </summary>
    private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
    public PlayerDistanceLightComponent PlayerDistanceLightComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.PlayerDropAdvantageComponent.
    /// </summary>
    private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
    public PlayerDropAdvantageComponent PlayerDropAdvantageComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.PlayerEmoteComponent.
    /// </summary>
    private PlayerEmoteComponent __internalPlayerEmoteComponent;
    public PlayerEmoteComponent PlayerEmoteComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
        }
    }
    /// <summary>
    /// Storage given to EcsHelper.GetComponentRef under ComponentType.PlayerFallDamageComponent.
    /// </summary>
    private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
    public PlayerFallDamageComponent PlayerFallDamageComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.PlayerGoldAttractorComponent; the helper's writes
    /// persist.
    /// </summary>
    private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
    public PlayerGoldAttractorComponent PlayerGoldAttractorComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.PlayerHandSlotComponent.
    /// </summary>
    private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
    public PlayerHandSlotComponent PlayerHandSlotComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.PlayerHealthComponent, so the helper can assign it.
    /// </summary>
    private PlayerHealthComponent __internalPlayerHealthComponent;
    public PlayerHealthComponent PlayerHealthComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.PlayerHealthDrainComponent.
    /// </summary>
    private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
    public PlayerHealthDrainComponent PlayerHealthDrainComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.PlayerHonkComponent.
    /// </summary>
    private PlayerHonkComponent __internalPlayerHonkComponent;
    public PlayerHonkComponent PlayerHonkComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.PlayerJourneyRecordComponent.
    /// </summary>
    private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
    public PlayerJourneyRecordComponent PlayerJourneyRecordComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.PlayerLateJoinComponent, so the helper may write to it.
    /// </summary>
    private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
    public PlayerLateJoinComponent PlayerLateJoinComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.PlayerMaterialBootComponent in the call below.
    /// </summary>
    private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
    public PlayerMaterialBootComponent PlayerMaterialBootComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.PlayerMeshComponent.
    /// </summary>
    private PlayerMeshComponent __internalPlayerMeshComponent;
    public PlayerMeshComponent PlayerMeshComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.PlayerMonitorComponent.
    /// </summary>
    private PlayerMonitorComponent __internalPlayerMonitorComponent;
    public PlayerMonitorComponent PlayerMonitorComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.PlayerMovementSoundComponent.
    /// </summary>
    private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
    public PlayerMovementSoundComponent PlayerMovementSoundComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.PlayerPickaxeComponent.
    /// </summary>
    private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
    public PlayerPickaxeComponent PlayerPickaxeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.PlayerPingingComponent, so the helper may assign
    /// it.
    /// </summary>
    private PlayerPingingComponent __internalPlayerPingingComponent;
    public PlayerPingingComponent PlayerPingingComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.PlayerProgressionComponent.
    /// </summary>
    private PlayerProgressionComponent __internalPlayerProgressionComponent;
    public PlayerProgressionComponent PlayerProgressionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.PlayerReviveComponent; whatever the helper writes stays on
    /// this instance.
    /// </summary>
    private PlayerReviveComponent __internalPlayerReviveComponent;
    public PlayerReviveComponent PlayerReviveComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.PlayerSkeletonComponent.
    /// </summary>
    private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
    public PlayerSkeletonComponent PlayerSkeletonComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.PlayerSlideEffectComponent.
    /// </summary>
    private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
    public PlayerSlideEffectComponent PlayerSlideEffectComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
        }
    }
    /// <summary>
    /// Backing field given to the helper under ComponentType.PlayerSpectateOnDeathComponent.
    /// </summary>
    private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
    public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.PlayerTeleportEffectComponent, so the helper may store into
    /// it.
    /// </summary>
    private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
    public PlayerTeleportEffectComponent PlayerTeleportEffectComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.PlayerToastComponent in the getter below.
    /// </summary>
    private PlayerToastComponent __internalPlayerToastComponent;
    public PlayerToastComponent PlayerToastComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.PlayerUnconsciousComponent.
    /// </summary>
    private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
    public PlayerUnconsciousComponent PlayerUnconsciousComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.ProceduralCaveComponent.
    /// </summary>
    private ProceduralCaveComponent __internalProceduralCaveComponent;
    public ProceduralCaveComponent ProceduralCaveComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.ProjectileRagdollComponent.
    /// </summary>
    private ProjectileRagdollComponent __internalProjectileRagdollComponent;
    public ProjectileRagdollComponent ProjectileRagdollComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.PuppyColorComponent.
    /// </summary>
    private PuppyColorComponent __internalPuppyColorComponent;
    public PuppyColorComponent PuppyColorComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.RagdollComponent; the helper's writes persist
    /// here.
    /// </summary>
    private RagdollComponent __internalRagdollComponent;
    public RagdollComponent RagdollComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.RandomBarkComponent.
    /// </summary>
    private RandomBarkComponent __internalRandomBarkComponent;
    public RandomBarkComponent RandomBarkComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.RandomScaleSeedPositionComponent, so the helper can assign
    /// it.
    /// </summary>
    private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
    public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.ReviveOnKillComponent.
    /// </summary>
    private ReviveOnKillComponent __internalReviveOnKillComponent;
    public ReviveOnKillComponent ReviveOnKillComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.RotateComponent.
    /// </summary>
    private RotateComponent __internalRotateComponent;
    public RotateComponent RotateComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.ScreenshotComponent.
    /// </summary>
    private ScreenshotComponent __internalScreenshotComponent;
    public ScreenshotComponent ScreenshotComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.SetShaderParamOnCompatibilityRendererComponent, so the
    /// helper may write to it.
    /// </summary>
    private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
    public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.ShakeComponent in the call below.
    /// </summary>
    private ShakeComponent __internalShakeComponent;
    public ShakeComponent ShakeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.ShowRandomMeshComponent.
    /// </summary>
    private ShowRandomMeshComponent __internalShowRandomMeshComponent;
    public ShowRandomMeshComponent ShowRandomMeshComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.SpawnEntityOnDeathComponent.
    /// </summary>
    private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
    public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.SpawnGoldOnDeathComponent.
    /// </summary>
    private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
    public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
        }
    }
    /// <summary>
    /// Storage given to EcsHelper.GetComponentRef under
    /// ComponentType.SpawnGrenadesOnExplosionComponent.
    /// </summary>
    private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
    public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.SpittingEnemyComponent, so the helper may assign
    /// it.
    /// </summary>
    private SpittingEnemyComponent __internalSpittingEnemyComponent;
    public SpittingEnemyComponent SpittingEnemyComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.StickyComponent.
    /// </summary>
    private StickyComponent __internalStickyComponent;
    public StickyComponent StickyComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.StunAreaComponent; whatever the helper writes stays on this
    /// instance.
    /// </summary>
    private StunAreaComponent __internalStunAreaComponent;
    public StunAreaComponent StunAreaComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.TalkAnimationBlendComponent.
    /// </summary>
    private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
    public TalkAnimationBlendComponent TalkAnimationBlendComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.ThrowFlareComponent.
    /// </summary>
    private ThrowFlareComponent __internalThrowFlareComponent;
    public ThrowFlareComponent ThrowFlareComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.TrackerHatNumberComponent.
    /// </summary>
    private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
    public TrackerHatNumberComponent TrackerHatNumberComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.TreasureComponent, so the helper may store into it.
    /// </summary>
    private TreasureComponent __internalTreasureComponent;
    public TreasureComponent TreasureComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.VoxelFieldComponent in the getter below, which is separate
    /// from the VoxelFieldInstance slot further down.
    /// </summary>
    private VoxelFieldComponent __internalVoxelFieldComponent;
    public VoxelFieldComponent VoxelFieldComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with ComponentType.WaterBubbleComponent.
    /// </summary>
    private WaterBubbleComponent __internalWaterBubbleComponent;
    public WaterBubbleComponent WaterBubbleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.WinGameOnDeathComponent.
    /// </summary>
    private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
    public WinGameOnDeathComponent WinGameOnDeathComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.WorldEnvironmentBlendComponent.
    /// </summary>
    private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
    public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.WorldEnvironmentSettingsComponent.
    /// </summary>
    private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
    public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.WormMovementComponent; the helper's writes persist
    /// here.
    /// </summary>
    private WormMovementComponent __internalWormMovementComponent;
    public WormMovementComponent WormMovementComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.WormSpawnComponent.
    /// </summary>
    private WormSpawnComponent __internalWormSpawnComponent;
    public WormSpawnComponent WormSpawnComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.ZiplineComponent, so the helper can assign it.
    /// </summary>
    private ZiplineComponent __internalZiplineComponent;
    public ZiplineComponent ZiplineComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.ZiplineUserComponent.
    /// </summary>
    private ZiplineUserComponent __internalZiplineUserComponent;
    public ZiplineUserComponent ZiplineUserComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.InteractableColliderTrackingComponent.
    /// </summary>
    private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
    public InteractableColliderTrackingComponent InteractableColliderTrackingComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.InteractableComponent, distinct from the
    /// InteractionComponent slot further down.
    /// </summary>
    private InteractableComponent __internalInteractableComponent;
    public InteractableComponent InteractableComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.InteractableHolderComponent, so the helper may write to it.
    /// </summary>
    private InteractableHolderComponent __internalInteractableHolderComponent;
    public InteractableHolderComponent InteractableHolderComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.GenerateBlobOnContactComponent in the call below.
    /// </summary>
    private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
    public GenerateBlobOnContactComponent GenerateBlobOnContactComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
        }
    }
    /// <summary>
    /// Handed by ref to the helper with ComponentType.GenerateBridgeTrajectoryComponent.
    /// </summary>
    private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
    public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.GenerateSpikeOnBounceComponent.
    /// </summary>
    private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
    public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.InteractableActivateFreezeBootComponent.
    /// </summary>
    private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
    public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
        }
    }
    /// <summary>
    /// Storage given to EcsHelper.GetComponentRef under ComponentType.InteractableBatHornComponent.
    /// </summary>
    private InteractableBatHornComponent __internalInteractableBatHornComponent;
    public InteractableBatHornComponent InteractableBatHornComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.InteractableBatteryComponent, so the helper may
    /// assign it.
    /// </summary>
    private InteractableBatteryComponent __internalInteractableBatteryComponent;
    public InteractableBatteryComponent InteractableBatteryComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.InteractableCameraComponent.
    /// </summary>
    private InteractableCameraComponent __internalInteractableCameraComponent;
    public InteractableCameraComponent InteractableCameraComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.InteractableCrownComponent; whatever the helper writes
    /// stays on this instance.
    /// </summary>
    private InteractableCrownComponent __internalInteractableCrownComponent;
    public InteractableCrownComponent InteractableCrownComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.InteractableDogHoleComponent.
    /// </summary>
    private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
    public InteractableDogHoleComponent InteractableDogHoleComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.InteractableDogPoopComponent.
    /// </summary>
    private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
    public InteractableDogPoopComponent InteractableDogPoopComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.InteractableDrillerComponent, separate from
    /// the InteractableStartDrillerComponent slot.
    /// </summary>
    private InteractableDrillerComponent __internalInteractableDrillerComponent;
    public InteractableDrillerComponent InteractableDrillerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.InteractableDrillLauncherComponent, so the helper may store
    /// into it.
    /// </summary>
    private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
    public InteractableDrillLauncherComponent InteractableDrillLauncherComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.InteractableExtractorComponent in the getter below.
    /// </summary>
    private InteractableExtractorComponent __internalInteractableExtractorComponent;
    public InteractableExtractorComponent InteractableExtractorComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
        }
    }
    /// <summary>
    /// Its key is the bare type name ComponentType.InteractableFeedFoodToPlayer, and it is passed
    /// by ref like the others.
    /// </summary>
    private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
    public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.InteractableFireworksComponent.
    /// </summary>
    private InteractableFireworksComponent __internalInteractableFireworksComponent;
    public InteractableFireworksComponent InteractableFireworksComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.InteractableFlareComponent.
    /// </summary>
    private InteractableFlareComponent __internalInteractableFlareComponent;
    public InteractableFlareComponent InteractableFlareComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.InteractableFoodVoiceModifierComponent.
    /// </summary>
    private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
    public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.InteractableGravityModifierComponent, a different
    /// key from InteractableGravityComponent.
    /// </summary>
    private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
    public InteractableGravityModifierComponent InteractableGravityModifierComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.InteractableGrenadeComponent.
    /// </summary>
    private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
    public InteractableGrenadeComponent InteractableGrenadeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.InteractableGunComponent, so the helper can assign it.
    /// </summary>
    private InteractableGunComponent __internalInteractableGunComponent;
    public InteractableGunComponent InteractableGunComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.InteractableHealthPotionComponent.
    /// </summary>
    private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
    public InteractableHealthPotionComponent InteractableHealthPotionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.InteractableLaserGunComponent.
    /// </summary>
    private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
    public InteractableLaserGunComponent InteractableLaserGunComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.InteractableLoadLevelComponent, distinct from
    /// LoadLevelVolumeComponent.
    /// </summary>
    private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
    public InteractableLoadLevelComponent InteractableLoadLevelComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.InteractableMegaphoneComponent, so the helper may write to
    /// it.
    /// </summary>
    private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
    public InteractableMegaphoneComponent InteractableMegaphoneComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.InteractablePickupItemComponent in the call below.
    /// </summary>
    private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
    public InteractablePickupItemComponent InteractablePickupItemComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with
    /// ComponentType.InteractablePlaySoundComponent.
    /// </summary>
    private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
    public InteractablePlaySoundComponent InteractablePlaySoundComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.InteractableReviveAllComponent.
    /// </summary>
    private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
    public InteractableReviveAllComponent InteractableReviveAllComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.InteractableSetUnconsciousComponent.
    /// </summary>
    private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
    public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.InteractableShowCharacterEditorComponent.
    /// </summary>
    private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
    public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.InteractableShowGameCustomizerComponent; the
    /// helper's writes persist here.
    /// </summary>
    private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
    public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.InteractableShowInviteOverlayComponent.
    /// </summary>
    private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
    public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.InteractableSpawnerComponent, so the helper can assign it.
    /// </summary>
    private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
    public InteractableSpawnerComponent InteractableSpawnerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.InteractableStartDrillerComponent.
    /// </summary>
    private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
    public InteractableStartDrillerComponent InteractableStartDrillerComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with
    /// ComponentType.InteractableTeleporterComponent.
    /// </summary>
    private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
    public InteractableTeleporterComponent InteractableTeleporterComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
        }
    }
    /// <summary>
    /// Backing field given to the helper under ComponentType.InteractableThumperComponent.
    /// </summary>
    private InteractableThumperComponent __internalInteractableThumperComponent;
    public InteractableThumperComponent InteractableThumperComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
        }
    }
    /// <summary>
    /// Passed by ref with ComponentType.InteractableTreasureChestComponent, a different key from
    /// TreasureComponent.
    /// </summary>
    private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
    public InteractableTreasureChestComponent InteractableTreasureChestComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
        }
    }
    /// <summary>
    /// Storage paired with ComponentType.InteractableUnlockDogBallAchievementComponent in the
    /// getter below.
    /// </summary>
    private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
    public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
        }
    }
    /// <summary>
    /// Handed by ref to EcsHelper.GetComponentRef with
    /// ComponentType.InteractableVendingMachineComponent.
    /// </summary>
    private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
    public InteractableVendingMachineComponent InteractableVendingMachineComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
        }
    }
    /// <summary>
    /// Backing field keyed by ComponentType.InteractableWinComponent.
    /// </summary>
    private InteractableWinComponent __internalInteractableWinComponent;
    public InteractableWinComponent InteractableWinComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
        }
    }
    /// <summary>
    /// Default until the helper writes through the ref passed with
    /// ComponentType.InteractableZiplineLauncherComponent.
    /// </summary>
    private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
    public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
        }
    }
    /// <summary>
    /// Storage given by ref under ComponentType.InverseExplosionSnakeComponent.
    /// </summary>
    private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
    public InverseExplosionSnakeComponent InverseExplosionSnakeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
        }
    }
    /// <summary>
    /// Passed by ref together with ComponentType.SpawnMeshOnBounceComponent, so the helper may
    /// assign it.
    /// </summary>
    private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
    public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
        }
    }
    /// <summary>
    /// Backing field paired with ComponentType.InteractionComponent, separate from the
    /// InteractableComponent slot.
    /// </summary>
    private InteractionComponent __internalInteractionComponent;
    public InteractionComponent InteractionComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
        }
    }
    /// <summary>
    /// Handed by ref with ComponentType.NetworkTransformComponent; whatever the helper writes stays
    /// on this instance.
    /// </summary>
    private NetworkTransformComponent __internalNetworkTransformComponent;
    public NetworkTransformComponent NetworkTransformComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
        }
    }
    /// <summary>
    /// Storage for the accessor below, keyed by ComponentType.RotateHolderComponent, distinct from
    /// RotateComponent.
    /// </summary>
    private RotateHolderComponent __internalRotateHolderComponent;
    public RotateHolderComponent RotateHolderComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
        }
    }
    /// <summary>
    /// Default until assigned through the ref passed with ComponentType.ChunkEntityComponent.
    /// </summary>
    private ChunkEntityComponent __internalChunkEntityComponent;
    public ChunkEntityComponent ChunkEntityComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
        }
    }
    /// <summary>
    /// Backing field given by ref under ComponentType.ChunkLoaderComponent.
    /// </summary>
    private ChunkLoaderComponent __internalChunkLoaderComponent;
    public ChunkLoaderComponent ChunkLoaderComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
        }
    }
    /// <summary>
    /// Its key is the bare type name ComponentType.VoxelFieldInstance, and it is kept apart from
    /// the VoxelFieldComponent slot.
    /// </summary>
    private VoxelFieldInstance __internalVoxelFieldInstance;
    public VoxelFieldInstance VoxelFieldInstance
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
        }
    }
    /// <summary>
    /// Storage passed by ref to the helper with ComponentType.TestComponent.
    /// </summary>
    private TestComponent __internalTestComponent;
    public TestComponent TestComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
        }
    }
    /// <summary>
    /// Backing field of the final accessor, paired with ComponentType.StatsRuntimeComponent and
    /// handed by ref like every other slot here.
    /// </summary>
    private StatsRuntimeComponent __internalStatsRuntimeComponent;
    public StatsRuntimeComponent StatsRuntimeComponent
    {
        get
        {
            return EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
        }
    }

}
