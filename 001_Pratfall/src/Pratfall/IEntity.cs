/*
 * Declares what an entity in this ECS must expose: a mutable dictionary of IComponent values keyed
 * by int, one get-only, strongly typed property for each kind of component, and a shared static
 * default capacity. A caller holding an IEntity can reach a component through its typed property
 * or by key in the dictionary. The interface itself does not tie these two routes together, so
 * whether they agree is left to each implementing class. None of the properties has a default
 * body, so every implementer must define each one.
 */
#pragma warning disable 8102

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using static Pratfall.ComponentExtensions;

namespace Pratfall;

/// <summary>
/// An entity is composed of different components, that all serve a different function.
/// This is an ECS.
/// </summary>
public interface IEntity
{
    /// <summary>
    /// This is a public static field on an interface and is not readonly, so the program has a
    /// single value that any code may overwrite at any time, and later reads see the change.
    /// Interface statics are not inherited by implementing classes, so code must reach this field
    /// as IEntity.DefaultComponentsDictCapacity and not through a class name. Its initial value is
    /// 32.
    /// </summary>
    public static int DefaultComponentsDictCapacity = 32;

    /// <summary>
    /// The getter hands out the Dictionary itself, not a read-only view, so any holder of an
    /// IEntity can add, replace or remove entries. The usual Dictionary rules apply: Add with a key
    /// that is already present throws ArgumentException, the indexer setter silently overwrites,
    /// the indexer getter throws KeyNotFoundException for a missing key, and TryGetValue returns
    /// false instead. Keys are int, so a null key cannot occur. Nothing here says how a key is
    /// chosen for a given component.
    /// </summary>
    public Dictionary<int, IComponent> Components { get; }
    /// <summary>
    /// Like every typed property below, this one declares only a getter, so no caller can assign it
    /// through IEntity. An implementing class may still add a setter on its own type. The contract
    /// fixes only the return type, so it does not say what an entity without this component
    /// returns.
    /// </summary>
    public NetworkComponent NetworkComponent { get; }
    public ContactListenerComponent ContactListenerComponent { get; }
    public GameplayTagComponent GameplayTagComponent { get; }
    public AlignWithVelocityComponent AlignWithVelocityComponent { get; }
    public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent { get; }
    public AudioPlayerComponent AudioPlayerComponent { get; }
    public BatEatComponent BatEatComponent { get; }
    public BatExplodeComponent BatExplodeComponent { get; }
    public BatFlyingMovementComponent BatFlyingMovementComponent { get; }
    public BatKickComponent BatKickComponent { get; }
    public BiomeFlagPoleComponent BiomeFlagPoleComponent { get; }
    public BoneAttachmentSyncComponent BoneAttachmentSyncComponent { get; }
    public BossHealthComponent BossHealthComponent { get; }
    public BuriedMineComponent BuriedMineComponent { get; }
    public CameraShakeComponent CameraShakeComponent { get; }
    public CameraShakeReceiverComponent CameraShakeReceiverComponent { get; }
    public ChangeLightOverTimeComponent ChangeLightOverTimeComponent { get; }
    public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent { get; }
    public CheckpointStatueComponent CheckpointStatueComponent { get; }
    public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent { get; }
    public CloudRotationComponent CloudRotationComponent { get; }
    public CollisionSoundComponent CollisionSoundComponent { get; }
    public CoreDamageCrackComponent CoreDamageCrackComponent { get; }
    public CoreDeathComponent CoreDeathComponent { get; }
    public PlayerCosmeticsComponent PlayerCosmeticsComponent { get; }
    public CrownFloatComponent CrownFloatComponent { get; }
    public DeathComponent DeathComponent { get; }
    public DepthScoreComponent DepthScoreComponent { get; }
    public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent { get; }
    public DestroyEntityBelowYComponent DestroyEntityBelowYComponent { get; }
    public DestroyOnDeathComponent DestroyOnDeathComponent { get; }
    public DiggingMineComponent DiggingMineComponent { get; }
    public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent { get; }
    public DistanceLightComponent DistanceLightComponent { get; }
    public DogBarkComponent DogBarkComponent { get; }
    public EmissiveLightComponent EmissiveLightComponent { get; }
    public EmoteComponent EmoteComponent { get; }
    /// <summary>
    /// The property name is the same as its type name, and C# allows this. Inside an implementer,
    /// the name binds to the property or to the type depending on context, for example a static
    /// member access versus an instance member access. The type's name has no Component suffix, but
    /// it is declared the same way as its neighbours.
    /// </summary>
    public EnableInteractableOnDugOut EnableInteractableOnDugOut { get; }
    public EnemySpawnerComponent EnemySpawnerComponent { get; }
    public ExplosionComponent ExplosionComponent { get; }
    public ExplosionInstanceComponent ExplosionInstanceComponent { get; }
    public ExplosionReceiverComponent ExplosionReceiverComponent { get; }
    public ExtractableComponent ExtractableComponent { get; }
    public FirstPersonMovementComponent FirstPersonMovementComponent { get; }
    public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent { get; }
    public FlickerLightSizeComponent FlickerLightSizeComponent { get; }
    public GamemodeSignComponent GamemodeSignComponent { get; }
    public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent { get; }
    public GoblinMovementComponent GoblinMovementComponent { get; }
    public GoblinSpawnComponent GoblinSpawnComponent { get; }
    public GoldCoinComponent GoldCoinComponent { get; }
    public HatFallPropellerComponent HatFallPropellerComponent { get; }
    public HealOnKillComponent HealOnKillComponent { get; }
    public HitPointsComponent HitPointsComponent { get; }
    public HudMarkerComponent HudMarkerComponent { get; }
    public IconComponent IconComponent { get; }
    public ImposterReplaceComponent ImposterReplaceComponent { get; }
    public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent { get; }
    public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent { get; }
    public InteractableAudioPlayerComponent InteractableAudioPlayerComponent { get; }
    public InteractableBounceComponent InteractableBounceComponent { get; }
    public InteractableChameleonBranchComponent InteractableChameleonBranchComponent { get; }
    public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent { get; }
    public InteractableExplosionComponent InteractableExplosionComponent { get; }
    public InteractableGravityComponent InteractableGravityComponent { get; }
    public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent { get; }
    public InteractableParticleComponent InteractableParticleComponent { get; }
    public InteractableScaleCurveComponent InteractableScaleCurveComponent { get; }
    public InteractableSpinComponent InteractableSpinComponent { get; }
    public InventoryComponent InventoryComponent { get; }
    public KnockbackOnHitComponent KnockbackOnHitComponent { get; }
    public LifetimeComponent LifetimeComponent { get; }
    public LightBlinkComponent LightBlinkComponent { get; }
    public LineComponent LineComponent { get; }
    public LoadLevelVolumeComponent LoadLevelVolumeComponent { get; }
    public MeshRandomizerComponent MeshRandomizerComponent { get; }
    public NetworkContactComponent NetworkContactComponent { get; }
    public NetworkEntitySpawnComponent NetworkEntitySpawnComponent { get; }
    public NetworkGroupComponent NetworkGroupComponent { get; }
    public NetworkVoicePlayerComponent NetworkVoicePlayerComponent { get; }
    public NodeRandomizerComponent NodeRandomizerComponent { get; }
    public NoFallDamageAreaComponent NoFallDamageAreaComponent { get; }
    public ParticleComponent ParticleComponent { get; }
    /// <summary>
    /// Each of these getters is abstract in the interface. Renaming or removing one breaks every
    /// implementer and every caller that uses it, while changing its type breaks any caller that
    /// assigns the result to the old type.
    /// </summary>
    public PickaxeHittableComponent PickaxeHittableComponent { get; }
    public PickupItemOnDeathComponent PickupItemOnDeathComponent { get; }
    public PlayerAdvancedModeComponent PlayerAdvancedModeComponent { get; }
    public PlayerAmbientParticleComponent PlayerAmbientParticleComponent { get; }
    public PlayerAnimationComponent PlayerAnimationComponent { get; }
    public PlayerCameraComponent PlayerCameraComponent { get; }
    public PlayerCatchComponent PlayerCatchComponent { get; }
    public PlayerCheckpointComponent PlayerCheckpointComponent { get; }
    public PlayerCollisionComponent PlayerCollisionComponent { get; }
    public PlayerContactDamageComponent PlayerContactDamageComponent { get; }
    public PlayerCrownComponent PlayerCrownComponent { get; }
    public PlayerDamageAreaComponent PlayerDamageAreaComponent { get; }
    public PlayerDistanceLightComponent PlayerDistanceLightComponent { get; }
    public PlayerDropAdvantageComponent PlayerDropAdvantageComponent { get; }
    public PlayerEmoteComponent PlayerEmoteComponent { get; }
    public PlayerFallDamageComponent PlayerFallDamageComponent { get; }
    public PlayerGoldAttractorComponent PlayerGoldAttractorComponent { get; }
    public PlayerGumballComponent PlayerGumballComponent { get; }
    public PlayerHandSlotComponent PlayerHandSlotComponent { get; }
    public PlayerHealthComponent PlayerHealthComponent { get; }
    public PlayerHealthDrainComponent PlayerHealthDrainComponent { get; }
    public PlayerHonkComponent PlayerHonkComponent { get; }
    public PlayerJourneyRecordComponent PlayerJourneyRecordComponent { get; }
    public PlayerLateJoinComponent PlayerLateJoinComponent { get; }
    public PlayerMaterialBootComponent PlayerMaterialBootComponent { get; }
    public PlayerMeshComponent PlayerMeshComponent { get; }
    public PlayerMonitorComponent PlayerMonitorComponent { get; }
    public PlayerMovementSoundComponent PlayerMovementSoundComponent { get; }
    public PlayerPickaxeComponent PlayerPickaxeComponent { get; }
    public PlayerPingingComponent PlayerPingingComponent { get; }
    public PlayerProgressionComponent PlayerProgressionComponent { get; }
    public PlayerReviveComponent PlayerReviveComponent { get; }
    public PlayerSkeletonComponent PlayerSkeletonComponent { get; }
    public PlayerSlideEffectComponent PlayerSlideEffectComponent { get; }
    public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent { get; }
    public PlayerTeleportEffectComponent PlayerTeleportEffectComponent { get; }
    public PlayerToastComponent PlayerToastComponent { get; }
    public PlayerUnconsciousComponent PlayerUnconsciousComponent { get; }
    public ProceduralCaveComponent ProceduralCaveComponent { get; }
    public ProjectileRagdollComponent ProjectileRagdollComponent { get; }
    public PuppyColorComponent PuppyColorComponent { get; }
    public RagdollComponent RagdollComponent { get; }
    public RandomBarkComponent RandomBarkComponent { get; }
    public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent { get; }
    public ReviveOnKillComponent ReviveOnKillComponent { get; }
    public RotateComponent RotateComponent { get; }
    public ScreenshotComponent ScreenshotComponent { get; }
    public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent { get; }
    public ShakeComponent ShakeComponent { get; }
    public ShowRandomMeshComponent ShowRandomMeshComponent { get; }
    public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent { get; }
    public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent { get; }
    public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent { get; }
    public SpittingEnemyComponent SpittingEnemyComponent { get; }
    public StickyComponent StickyComponent { get; }
    public StunAreaComponent StunAreaComponent { get; }
    public TalkAnimationBlendComponent TalkAnimationBlendComponent { get; }
    public ThrowFlareComponent ThrowFlareComponent { get; }
    public TrackerHatNumberComponent TrackerHatNumberComponent { get; }
    public TreasureComponent TreasureComponent { get; }
    public VoxelFieldComponent VoxelFieldComponent { get; }
    public WaterBubbleComponent WaterBubbleComponent { get; }
    public WinGameOnDeathComponent WinGameOnDeathComponent { get; }
    public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent { get; }
    public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent { get; }
    public WormMovementComponent WormMovementComponent { get; }
    public WormSpawnComponent WormSpawnComponent { get; }
    public ZiplineComponent ZiplineComponent { get; }
    public ZiplineUserComponent ZiplineUserComponent { get; }
    /// <summary>
    /// The position of a property in this list has no effect at runtime or on implementers. A new
    /// property can go anywhere without changing behaviour, though keeping related names together
    /// makes the list easier to scan.
    /// </summary>
    public InteractableColliderTrackingComponent InteractableColliderTrackingComponent { get; }
    public InteractableComponent InteractableComponent { get; }
    public InteractableHolderComponent InteractableHolderComponent { get; }
    public GenerateBlobOnContactComponent GenerateBlobOnContactComponent { get; }
    public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent { get; }
    public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent { get; }
    public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent { get; }
    public InteractableBatHornComponent InteractableBatHornComponent { get; }
    public InteractableBatteryComponent InteractableBatteryComponent { get; }
    public InteractableCameraComponent InteractableCameraComponent { get; }
    public InteractableCrownComponent InteractableCrownComponent { get; }
    public InteractableDogHoleComponent InteractableDogHoleComponent { get; }
    public InteractableDogPoopComponent InteractableDogPoopComponent { get; }
    public InteractableDrillerComponent InteractableDrillerComponent { get; }
    public InteractableDrillLauncherComponent InteractableDrillLauncherComponent { get; }
    public InteractableExtractorComponent InteractableExtractorComponent { get; }
    /// <summary>
    /// As with the other property whose name equals its type, member lookup inside an implementer
    /// follows the C# rule for a name that is both a type and a property. The missing Component
    /// suffix does not change how it is declared or consumed.
    /// </summary>
    public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer { get; }
    public InteractableFireworksComponent InteractableFireworksComponent { get; }
    public InteractableFlareComponent InteractableFlareComponent { get; }
    public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent { get; }
    public InteractableGravityModifierComponent InteractableGravityModifierComponent { get; }
    public InteractableGrenadeComponent InteractableGrenadeComponent { get; }
    public InteractableGunComponent InteractableGunComponent { get; }
    public InteractableHealthPotionComponent InteractableHealthPotionComponent { get; }
    public InteractableLaserGunComponent InteractableLaserGunComponent { get; }
    public InteractableLoadLevelComponent InteractableLoadLevelComponent { get; }
    public InteractableMegaphoneComponent InteractableMegaphoneComponent { get; }
    public InteractablePickupItemComponent InteractablePickupItemComponent { get; }
    public InteractablePlaySoundComponent InteractablePlaySoundComponent { get; }
    public InteractableReviveAllComponent InteractableReviveAllComponent { get; }
    public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent { get; }
    public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent { get; }
    public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent { get; }
    public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent { get; }
    public InteractableSpawnerComponent InteractableSpawnerComponent { get; }
    public InteractableStartDrillerComponent InteractableStartDrillerComponent { get; }
    public InteractableTeleporterComponent InteractableTeleporterComponent { get; }
    public InteractableThumperComponent InteractableThumperComponent { get; }
    public InteractableTreasureChestComponent InteractableTreasureChestComponent { get; }
    public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent { get; }
    public InteractableVendingMachineComponent InteractableVendingMachineComponent { get; }
    public InteractableWinComponent InteractableWinComponent { get; }
    public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent { get; }
    public InverseExplosionSnakeComponent InverseExplosionSnakeComponent { get; }
    public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent { get; }
    public InteractionComponent InteractionComponent { get; }
    public NetworkTransformComponent NetworkTransformComponent { get; }
    public RotateHolderComponent RotateHolderComponent { get; }
    public ChunkEntityComponent ChunkEntityComponent { get; }
    public ChunkLoaderComponent ChunkLoaderComponent { get; }
    /// <summary>
    /// Nothing in this declaration requires the type of this property, or of any typed property
    /// here, to implement IComponent. Nothing requires it to match a value stored in Components
    /// either, so callers must not assume the dictionary holds the same object.
    /// </summary>
    public VoxelFieldInstance VoxelFieldInstance { get; }
    public TestComponent TestComponent { get; }
    /// <summary>
    /// A new property added to this interface without a body forces every implementing class to
    /// define it before the code compiles again. Since C# 8 an interface member may carry a default
    /// body, which lets a property be added without touching existing implementers, but the typed
    /// properties here do not use one.
    /// </summary>
    public StatsRuntimeComponent StatsRuntimeComponent { get; }
}
