using Godot;
using System.Collections.Generic;

[ScriptPath("res://addons/landavel_shared_code/ecs/NodeEntity.cs")]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class NodeEntity : Node, IEntity
{
	/// <summary>
	/// Each entity gets one dictionary instance, created when the object is constructed. The
	/// property has no setter, so that instance is never replaced, and callers change its contents
	/// rather than the reference. IEntity.DefaultComponentsDictCapacity only presizes the table, so
	/// an entity with up to that many components adds them without the dictionary resizing. More
	/// entries still fit, and the dictionary simply grows. The entity is passed as this to every
	/// accessor's helper call, so the helper can reach this public dictionary as well as the ref
	/// field it is given.
	/// </summary>
	public Dictionary<int, IComponent> Components { get; } = new Dictionary<int,IComponent>(IEntity.DefaultComponentsDictCapacity);

	#region Component References
	
	/// <summary>
	/// Backing slot for the accessor below. It holds its type's default value until the helper
	/// writes to it. It is private and nothing else in this class names it, so the ref argument in
	/// the next line is its only reader and writer. Each accessor in this region owns exactly one
	/// such field. If two properties shared a field, a write made on behalf of one would change
	/// what the other returns.
	/// </summary>
	private NetworkComponent __internalNetworkComponent;
	/// <summary>
	/// An expression-bodied, get-only property that calls the helper on every read. It passes the
	/// field by reference, this entity, and the ComponentType member named like the property, and
	/// whatever the helper stores in the field stays on this instance for the next read. When
	/// adding a component type, copy a pair like this one and change the field type, the field in
	/// the ref argument and the ComponentType member together. If one of the three is left pointing
	/// at another component, this property reads or writes that other component's slot.
	/// </summary>
	public NetworkComponent NetworkComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent); }
	/// <summary>
	/// These are instance fields, so every NodeEntity carries its own full set of slots whether or
	/// not it has the matching components. Two entities never share a slot, and storing a component
	/// in one entity's field leaves every other entity's field as it was.
	/// </summary>
	private ContactListenerComponent __internalContactListenerComponent;
	/// <summary>
	/// The getter takes no arguments and there is no setter, so code outside this class cannot
	/// assign the slot through the property. What it returns changes only through the Components
	/// dictionary or through the helper writing the ref field.
	/// </summary>
	public ContactListenerComponent ContactListenerComponent { get => EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent); }
	private GameplayTagComponent __internalGameplayTagComponent;
	/// <summary>
	/// Each read repeats the helper call instead of returning the field directly. Code that reads
	/// the same component many times in one frame can read it once into a local and reuse it, which
	/// saves the repeated calls without changing the result unless the entity's components change
	/// in between.
	/// </summary>
	public GameplayTagComponent GameplayTagComponent { get => EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent); }
	private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
	/// <summary>
	/// C# allows a property to share its name with its own type, as every pair here does. Inside
	/// this class the bare name resolves to the property where a value is expected and to the type
	/// where a type is expected, which is why the field declarations above each property still
	/// compile.
	/// </summary>
	public AlignWithVelocityComponent AlignWithVelocityComponent { get => EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent); }
	private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent { get => EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent); }
	private AudioPlayerComponent __internalAudioPlayerComponent;
	public AudioPlayerComponent AudioPlayerComponent { get => EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent); }
	private BatEatComponent __internalBatEatComponent;
	/// <summary>
	/// The key argument must match the field. If a copied line kept the previous member, for
	/// example ComponentType.BatEatComponent next to the BatExplode field, the helper would get a
	/// key for one component while writing the slot of another. The two properties would then
	/// disagree about which component they hold.
	/// </summary>
	public BatEatComponent BatEatComponent { get => EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent); }
	/// <summary>
	/// This field is passed with ref rather than by value so that an assignment inside the helper
	/// lands here. With a plain argument the helper would only change its own copy, and this field
	/// would keep its default value on every read.
	/// </summary>
	private BatExplodeComponent __internalBatExplodeComponent;
	public BatExplodeComponent BatExplodeComponent { get => EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent); }
	private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
	public BatFlyingMovementComponent BatFlyingMovementComponent { get => EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent); }
	private BatKickComponent __internalBatKickComponent;
	public BatKickComponent BatKickComponent { get => EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent); }
	private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
	public BiomeFlagPoleComponent BiomeFlagPoleComponent { get => EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent); }
	private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent { get => EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent); }
	private BossHealthComponent __internalBossHealthComponent;
	public BossHealthComponent BossHealthComponent { get => EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent); }
	private BuriedMineComponent __internalBuriedMineComponent;
	/// <summary>
	/// Both storages are handed over in the same call: the entity, which carries the Components
	/// dictionary, and the field that belongs to this property. Keeping the two in step is
	/// therefore the helper's job, not something these accessors do.
	/// </summary>
	public BuriedMineComponent BuriedMineComponent { get => EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent); }
	private CameraShakeComponent __internalCameraShakeComponent;
	/// <summary>
	/// Nothing here checks what kind of object this entity is. The full set of accessors is present
	/// on every NodeEntity, so asking any entity for any component type compiles, and the helper
	/// alone decides what an entity that lacks that component gets back.
	/// </summary>
	public CameraShakeComponent CameraShakeComponent { get => EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent); }
	private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
	public CameraShakeReceiverComponent CameraShakeReceiverComponent { get => EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent); }
	private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent { get => EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent); }
	private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent { get => EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent); }
	private CheckpointStatueComponent __internalCheckpointStatueComponent;
	public CheckpointStatueComponent CheckpointStatueComponent { get => EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent); }
	private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent { get => EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent); }
	private CloudRotationComponent __internalCloudRotationComponent;
	public CloudRotationComponent CloudRotationComponent { get => EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent); }
	private CollisionSoundComponent __internalCollisionSoundComponent;
	public CollisionSoundComponent CollisionSoundComponent { get => EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent); }
	private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
	public CoreDamageCrackComponent CoreDamageCrackComponent { get => EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent); }
	private CoreDeathComponent __internalCoreDeathComponent;
	public CoreDeathComponent CoreDeathComponent { get => EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent); }
	/// <summary>
	/// This pair sits between the Core and Crown entries rather than with the other Player entries.
	/// Placement within the region has no effect, because each property names its own field and key
	/// explicitly and nothing here looks members up by position.
	/// </summary>
	private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
	public PlayerCosmeticsComponent PlayerCosmeticsComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent); }
	private CrownFloatComponent __internalCrownFloatComponent;
	public CrownFloatComponent CrownFloatComponent { get => EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent); }
	private DeathComponent __internalDeathComponent;
	/// <summary>
	/// The field name is the type name after the __internal prefix, and the property and
	/// ComponentType member use the type name unchanged. A search for one component's name
	/// therefore finds all three references on these two lines.
	/// </summary>
	public DeathComponent DeathComponent { get => EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent); }
	private DepthScoreComponent __internalDepthScoreComponent;
	public DepthScoreComponent DepthScoreComponent { get => EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent); }
	private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent { get => EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent); }
	private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent { get => EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent); }
	private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
	public DestroyOnDeathComponent DestroyOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent); }
	private DiggingMineComponent __internalDiggingMineComponent;
	public DiggingMineComponent DiggingMineComponent { get => EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent); }
	private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent { get => EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent); }
	private DistanceLightComponent __internalDistanceLightComponent;
	public DistanceLightComponent DistanceLightComponent { get => EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent); }
	private DogBarkComponent __internalDogBarkComponent;
	public DogBarkComponent DogBarkComponent { get => EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent); }
	private EmissiveLightComponent __internalEmissiveLightComponent;
	public EmissiveLightComponent EmissiveLightComponent { get => EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent); }
	private EmoteComponent __internalEmoteComponent;
	public EmoteComponent EmoteComponent { get => EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent); }
	/// <summary>
	/// Here the type, the field and the ComponentType member all lack the Component suffix. The
	/// accessor pattern depends only on the three names agreeing with one another, not on a naming
	/// convention, so the property keeps the same unsuffixed name.
	/// </summary>
	private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
	public EnableInteractableOnDugOut EnableInteractableOnDugOut { get => EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut); }
	private EnemySpawnerComponent __internalEnemySpawnerComponent;
	public EnemySpawnerComponent EnemySpawnerComponent { get => EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent); }
	private ExplosionComponent __internalExplosionComponent;
	public ExplosionComponent ExplosionComponent { get => EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent); }
	private ExplosionInstanceComponent __internalExplosionInstanceComponent;
	public ExplosionInstanceComponent ExplosionInstanceComponent { get => EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent); }
	private ExplosionReceiverComponent __internalExplosionReceiverComponent;
	public ExplosionReceiverComponent ExplosionReceiverComponent { get => EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent); }
	private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
	public FirstPersonMovementComponent FirstPersonMovementComponent { get => EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent); }
	private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent { get => EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent); }
	private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
	public FlickerLightSizeComponent FlickerLightSizeComponent { get => EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent); }
	private GamemodeSignComponent __internalGamemodeSignComponent;
	public GamemodeSignComponent GamemodeSignComponent { get => EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent); }
	private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent { get => EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent); }
	private GoblinMovementComponent __internalGoblinMovementComponent;
	public GoblinMovementComponent GoblinMovementComponent { get => EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent); }
	private GoblinSpawnComponent __internalGoblinSpawnComponent;
	public GoblinSpawnComponent GoblinSpawnComponent { get => EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent); }
	private GoldCoinComponent __internalGoldCoinComponent;
	public GoldCoinComponent GoldCoinComponent { get => EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent); }
	private HatFallPropellerComponent __internalHatFallPropellerComponent;
	public HatFallPropellerComponent HatFallPropellerComponent { get => EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent); }
	private HealOnKillComponent __internalHealOnKillComponent;
	public HealOnKillComponent HealOnKillComponent { get => EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent); }
	private HitPointsComponent __internalHitPointsComponent;
	/// <summary>
	/// Because this is a property rather than a method, call sites read it like a field. It still
	/// runs GetComponentRef each time, so every read carries whatever cost and side effects that
	/// call has.
	/// </summary>
	public HitPointsComponent HitPointsComponent { get => EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent); }
	private HudMarkerComponent __internalHudMarkerComponent;
	public HudMarkerComponent HudMarkerComponent { get => EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent); }
	private IconComponent __internalIconComponent;
	public IconComponent IconComponent { get => EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent); }
	private ImposterReplaceComponent __internalImposterReplaceComponent;
	public ImposterReplaceComponent ImposterReplaceComponent { get => EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent); }
	private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent { get => EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent); }
	private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent { get => EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent); }
	private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent); }
	private InteractableBounceComponent __internalInteractableBounceComponent;
	public InteractableBounceComponent InteractableBounceComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent); }
	private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent); }
	private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent); }
	private InteractableExplosionComponent __internalInteractableExplosionComponent;
	public InteractableExplosionComponent InteractableExplosionComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent); }
	private InteractableGravityComponent __internalInteractableGravityComponent;
	public InteractableGravityComponent InteractableGravityComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent); }
	private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent); }
	private InteractableParticleComponent __internalInteractableParticleComponent;
	public InteractableParticleComponent InteractableParticleComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent); }
	private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
	public InteractableScaleCurveComponent InteractableScaleCurveComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent); }
	private InteractableSpinComponent __internalInteractableSpinComponent;
	public InteractableSpinComponent InteractableSpinComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent); }
	private InventoryComponent __internalInventoryComponent;
	/// <summary>
	/// To remove a component type, delete both lines of its pair together. A field left without its
	/// property is a slot nothing reads. A property left without its field no longer has anything
	/// to pass as its ref argument.
	/// </summary>
	public InventoryComponent InventoryComponent { get => EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent); }
	private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
	public KnockbackOnHitComponent KnockbackOnHitComponent { get => EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent); }
	private LifetimeComponent __internalLifetimeComponent;
	public LifetimeComponent LifetimeComponent { get => EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent); }
	private LightBlinkComponent __internalLightBlinkComponent;
	public LightBlinkComponent LightBlinkComponent { get => EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent); }
	private LineComponent __internalLineComponent;
	public LineComponent LineComponent { get => EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent); }
	private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
	/// <summary>
	/// The slot is an ordinary C# field, so it keeps whatever it last held until the helper
	/// overwrites it. Changes to the Godot scene tree alone do not clear it.
	/// </summary>
	public LoadLevelVolumeComponent LoadLevelVolumeComponent { get => EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent); }
	private MeshRandomizerComponent __internalMeshRandomizerComponent;
	public MeshRandomizerComponent MeshRandomizerComponent { get => EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent); }
	private NetworkContactComponent __internalNetworkContactComponent;
	public NetworkContactComponent NetworkContactComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent); }
	private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent); }
	private NetworkGroupComponent __internalNetworkGroupComponent;
	public NetworkGroupComponent NetworkGroupComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent); }
	private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent); }
	private NodeRandomizerComponent __internalNodeRandomizerComponent;
	public NodeRandomizerComponent NodeRandomizerComponent { get => EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent); }
	private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
	public NoFallDamageAreaComponent NoFallDamageAreaComponent { get => EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent); }
	private ParticleComponent __internalParticleComponent;
	public ParticleComponent ParticleComponent { get => EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent); }
	private PickaxeHittableComponent __internalPickaxeHittableComponent;
	public PickaxeHittableComponent PickaxeHittableComponent { get => EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent); }
	private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
	public PickupItemOnDeathComponent PickupItemOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent); }
	private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent); }
	private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent); }
	private PlayerAnimationComponent __internalPlayerAnimationComponent;
	public PlayerAnimationComponent PlayerAnimationComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent); }
	private PlayerCameraComponent __internalPlayerCameraComponent;
	public PlayerCameraComponent PlayerCameraComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent); }
	private PlayerCatchComponent __internalPlayerCatchComponent;
	public PlayerCatchComponent PlayerCatchComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent); }
	private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
	public PlayerCheckpointComponent PlayerCheckpointComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent); }
	private PlayerCollisionComponent __internalPlayerCollisionComponent;
	public PlayerCollisionComponent PlayerCollisionComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent); }
	private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
	public PlayerContactDamageComponent PlayerContactDamageComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent); }
	private PlayerCrownComponent __internalPlayerCrownComponent;
	public PlayerCrownComponent PlayerCrownComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent); }
	private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
	public PlayerDamageAreaComponent PlayerDamageAreaComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent); }
	private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
	public PlayerDistanceLightComponent PlayerDistanceLightComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent); }
	private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent); }
	private PlayerEmoteComponent __internalPlayerEmoteComponent;
	public PlayerEmoteComponent PlayerEmoteComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent); }
	private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
	public PlayerFallDamageComponent PlayerFallDamageComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent); }
	private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent); }
	private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
	public PlayerHandSlotComponent PlayerHandSlotComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent); }
	private PlayerHealthComponent __internalPlayerHealthComponent;
	/// <summary>
	/// None of these properties is virtual, so a subclass cannot change how a component is fetched
	/// through them. It would have to call the helper or use the Components dictionary itself.
	/// </summary>
	public PlayerHealthComponent PlayerHealthComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent); }
	private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
	public PlayerHealthDrainComponent PlayerHealthDrainComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent); }
	private PlayerHonkComponent __internalPlayerHonkComponent;
	public PlayerHonkComponent PlayerHonkComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent); }
	private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent); }
	private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
	public PlayerLateJoinComponent PlayerLateJoinComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent); }
	private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
	public PlayerMaterialBootComponent PlayerMaterialBootComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent); }
	private PlayerMeshComponent __internalPlayerMeshComponent;
	public PlayerMeshComponent PlayerMeshComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent); }
	private PlayerMonitorComponent __internalPlayerMonitorComponent;
	public PlayerMonitorComponent PlayerMonitorComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent); }
	private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
	public PlayerMovementSoundComponent PlayerMovementSoundComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent); }
	private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
	public PlayerPickaxeComponent PlayerPickaxeComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent); }
	private PlayerPingingComponent __internalPlayerPingingComponent;
	public PlayerPingingComponent PlayerPingingComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent); }
	private PlayerProgressionComponent __internalPlayerProgressionComponent;
	public PlayerProgressionComponent PlayerProgressionComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent); }
	private PlayerReviveComponent __internalPlayerReviveComponent;
	public PlayerReviveComponent PlayerReviveComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent); }
	private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
	public PlayerSkeletonComponent PlayerSkeletonComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent); }
	private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
	public PlayerSlideEffectComponent PlayerSlideEffectComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent); }
	private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent); }
	private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent); }
	private PlayerToastComponent __internalPlayerToastComponent;
	public PlayerToastComponent PlayerToastComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent); }
	private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
	/// <summary>
	/// As with every accessor in the region, there is no null check or fallback in this class
	/// around the helper's result. Callers get exactly what GetComponentRef returns and must handle
	/// the case where the entity lacks this component as the helper leaves it.
	/// </summary>
	public PlayerUnconsciousComponent PlayerUnconsciousComponent { get => EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent); }
	private ProceduralCaveComponent __internalProceduralCaveComponent;
	public ProceduralCaveComponent ProceduralCaveComponent { get => EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent); }
	private ProjectileRagdollComponent __internalProjectileRagdollComponent;
	public ProjectileRagdollComponent ProjectileRagdollComponent { get => EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent); }
	private PuppyColorComponent __internalPuppyColorComponent;
	public PuppyColorComponent PuppyColorComponent { get => EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent); }
	private RagdollComponent __internalRagdollComponent;
	public RagdollComponent RagdollComponent { get => EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent); }
	private RandomBarkComponent __internalRandomBarkComponent;
	public RandomBarkComponent RandomBarkComponent { get => EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent); }
	private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent { get => EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent); }
	private ReviveOnKillComponent __internalReviveOnKillComponent;
	public ReviveOnKillComponent ReviveOnKillComponent { get => EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent); }
	private RotateComponent __internalRotateComponent;
	public RotateComponent RotateComponent { get => EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent); }
	private ScreenshotComponent __internalScreenshotComponent;
	public ScreenshotComponent ScreenshotComponent { get => EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent); }
	private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent { get => EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent); }
	private ShakeComponent __internalShakeComponent;
	public ShakeComponent ShakeComponent { get => EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent); }
	private ShowRandomMeshComponent __internalShowRandomMeshComponent;
	public ShowRandomMeshComponent ShowRandomMeshComponent { get => EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent); }
	private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent); }
	private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent); }
	private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent { get => EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent); }
	private SpittingEnemyComponent __internalSpittingEnemyComponent;
	public SpittingEnemyComponent SpittingEnemyComponent { get => EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent); }
	private StickyComponent __internalStickyComponent;
	public StickyComponent StickyComponent { get => EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent); }
	private StunAreaComponent __internalStunAreaComponent;
	public StunAreaComponent StunAreaComponent { get => EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent); }
	private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
	public TalkAnimationBlendComponent TalkAnimationBlendComponent { get => EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent); }
	private ThrowFlareComponent __internalThrowFlareComponent;
	public ThrowFlareComponent ThrowFlareComponent { get => EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent); }
	private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
	public TrackerHatNumberComponent TrackerHatNumberComponent { get => EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent); }
	private TreasureComponent __internalTreasureComponent;
	public TreasureComponent TreasureComponent { get => EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent); }
	/// <summary>
	/// This key and field are separate from the VoxelFieldInstance pair further down. An entity can
	/// carry both, each in its own slot, and reading one never touches the other.
	/// </summary>
	private VoxelFieldComponent __internalVoxelFieldComponent;
	public VoxelFieldComponent VoxelFieldComponent { get => EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent); }
	private WaterBubbleComponent __internalWaterBubbleComponent;
	public WaterBubbleComponent WaterBubbleComponent { get => EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent); }
	private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
	/// <summary>
	/// The property and the ComponentType member share one spelling here as in every pair. Renaming
	/// the component type means renaming the field, the property and the key argument in the same
	/// change, so that they keep pointing at the same slot.
	/// </summary>
	public WinGameOnDeathComponent WinGameOnDeathComponent { get => EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent); }
	private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent { get => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent); }
	private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent { get => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent); }
	private WormMovementComponent __internalWormMovementComponent;
	public WormMovementComponent WormMovementComponent { get => EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent); }
	private WormSpawnComponent __internalWormSpawnComponent;
	public WormSpawnComponent WormSpawnComponent { get => EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent); }
	private ZiplineComponent __internalZiplineComponent;
	public ZiplineComponent ZiplineComponent { get => EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent); }
	private ZiplineUserComponent __internalZiplineUserComponent;
	public ZiplineUserComponent ZiplineUserComponent { get => EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent); }
	/// <summary>
	/// From here on the entries no longer continue the alphabetical run that ended with the Zipline
	/// pairs. New pairs can be appended anywhere in the region, since lookup uses the explicit key
	/// passed on each line and not the order of declaration.
	/// </summary>
	private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent); }
	/// <summary>
	/// Distinct from InteractionComponent below: the two names differ, each has its own key and
	/// slot, and reading one property never returns the other's component.
	/// </summary>
	private InteractableComponent __internalInteractableComponent;
	public InteractableComponent InteractableComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent); }
	private InteractableHolderComponent __internalInteractableHolderComponent;
	public InteractableHolderComponent InteractableHolderComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent); }
	private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent { get => EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent); }
	private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent { get => EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent); }
	private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent { get => EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent); }
	private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent); }
	private InteractableBatHornComponent __internalInteractableBatHornComponent;
	public InteractableBatHornComponent InteractableBatHornComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent); }
	private InteractableBatteryComponent __internalInteractableBatteryComponent;
	public InteractableBatteryComponent InteractableBatteryComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent); }
	private InteractableCameraComponent __internalInteractableCameraComponent;
	public InteractableCameraComponent InteractableCameraComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent); }
	private InteractableCrownComponent __internalInteractableCrownComponent;
	public InteractableCrownComponent InteractableCrownComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent); }
	private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
	public InteractableDogHoleComponent InteractableDogHoleComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent); }
	private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
	public InteractableDogPoopComponent InteractableDogPoopComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent); }
	private InteractableDrillerComponent __internalInteractableDrillerComponent;
	public InteractableDrillerComponent InteractableDrillerComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent); }
	private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent); }
	private InteractableExtractorComponent __internalInteractableExtractorComponent;
	public InteractableExtractorComponent InteractableExtractorComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent); }
	/// <summary>
	/// Like the unsuffixed pair earlier, this type is named without Component. The property, the
	/// field after its prefix, and the ComponentType member repeat that exact name so that the
	/// three still agree.
	/// </summary>
	private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer { get => EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer); }
	private InteractableFireworksComponent __internalInteractableFireworksComponent;
	public InteractableFireworksComponent InteractableFireworksComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent); }
	private InteractableFlareComponent __internalInteractableFlareComponent;
	public InteractableFlareComponent InteractableFlareComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent); }
	private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent); }
	private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
	public InteractableGravityModifierComponent InteractableGravityModifierComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent); }
	private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
	public InteractableGrenadeComponent InteractableGrenadeComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent); }
	private InteractableGunComponent __internalInteractableGunComponent;
	public InteractableGunComponent InteractableGunComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent); }
	private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
	public InteractableHealthPotionComponent InteractableHealthPotionComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent); }
	private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
	public InteractableLaserGunComponent InteractableLaserGunComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent); }
	private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
	public InteractableLoadLevelComponent InteractableLoadLevelComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent); }
	private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
	public InteractableMegaphoneComponent InteractableMegaphoneComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent); }
	private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
	public InteractablePickupItemComponent InteractablePickupItemComponent { get => EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent); }
	private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
	public InteractablePlaySoundComponent InteractablePlaySoundComponent { get => EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent); }
	private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
	public InteractableReviveAllComponent InteractableReviveAllComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent); }
	private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent); }
	private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent); }
	private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent); }
	private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent); }
	private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
	public InteractableSpawnerComponent InteractableSpawnerComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent); }
	private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
	public InteractableStartDrillerComponent InteractableStartDrillerComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent); }
	private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
	public InteractableTeleporterComponent InteractableTeleporterComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent); }
	private InteractableThumperComponent __internalInteractableThumperComponent;
	public InteractableThumperComponent InteractableThumperComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent); }
	private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
	public InteractableTreasureChestComponent InteractableTreasureChestComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent); }
	private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent); }
	private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
	public InteractableVendingMachineComponent InteractableVendingMachineComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent); }
	private InteractableWinComponent __internalInteractableWinComponent;
	public InteractableWinComponent InteractableWinComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent); }
	private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent { get => EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent); }
	private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent { get => EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent); }
	private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent { get => EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent); }
	/// <summary>
	/// This key is separate from InteractableComponent above. A copied line that swapped the two
	/// names would make each property return the other's slot, so check this pair carefully when
	/// editing either one.
	/// </summary>
	private InteractionComponent __internalInteractionComponent;
	public InteractionComponent InteractionComponent { get => EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent); }
	/// <summary>
	/// This key and field are independent of the NetworkComponent pair at the top of the region.
	/// Both can be present on one entity, each in its own slot.
	/// </summary>
	private NetworkTransformComponent __internalNetworkTransformComponent;
	public NetworkTransformComponent NetworkTransformComponent { get => EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent); }
	private RotateHolderComponent __internalRotateHolderComponent;
	public RotateHolderComponent RotateHolderComponent { get => EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent); }
	/// <summary>
	/// These Chunk pairs are independent of the ChunkPhysicsObjectComponent pair earlier. Each has
	/// its own field and key, and they share nothing beyond the naming prefix.
	/// </summary>
	private ChunkEntityComponent __internalChunkEntityComponent;
	public ChunkEntityComponent ChunkEntityComponent { get => EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent); }
	private ChunkLoaderComponent __internalChunkLoaderComponent;
	public ChunkLoaderComponent ChunkLoaderComponent { get => EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent); }
	/// <summary>
	/// Another unsuffixed name, kept identical across the field, the property and the ComponentType
	/// member. Its slot is separate from VoxelFieldComponent's, so asking for one never returns the
	/// other.
	/// </summary>
	private VoxelFieldInstance __internalVoxelFieldInstance;
	public VoxelFieldInstance VoxelFieldInstance { get => EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance); }
	/// <summary>
	/// This pair follows the same pattern as every other entry, with its own slot and key. Nothing
	/// in this class treats it differently from the other component accessors.
	/// </summary>
	private TestComponent __internalTestComponent;
	public TestComponent TestComponent { get => EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent); }
	/// <summary>
	/// Last pair in the region. A new component type needs only a new field, a property and a
	/// matching ComponentType member; nothing else in this class changes, because the class keeps
	/// no list of its accessors.
	/// </summary>
	private StatsRuntimeComponent __internalStatsRuntimeComponent;
	public StatsRuntimeComponent StatsRuntimeComponent { get => EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent); }

	#endregion
}
