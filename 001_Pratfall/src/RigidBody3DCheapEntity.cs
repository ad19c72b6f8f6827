/*
 * Gives a Godot RigidBody3D physics body the entity interface by pairing it with one dictionary of
 * components and 203 typed accessors. Each accessor is a private backing field and a read-only
 * property. The property passes the field by reference, the entity itself and one ComponentType
 * member to EcsHelper.GetComponentRef, then returns the helper's result. The class holds no other
 * state and runs no code of its own: it has no constructor, no Godot callback and no setter, so
 * every component read goes through the helper. The class is partial as Godot's C# source
 * generators require, and the Icon attribute only sets its editor icon.
 */
using System.Collections.Generic;
using Godot;

[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class RigidBody3DCheapEntity : RigidBody3D, IEntity
{
	/// <summary>
	/// Backing store for the NetworkComponent getter below, and the model for all 203 such fields.
	/// It is private, it is only ever handed to EcsHelper.GetComponentRef by reference, and nothing
	/// in this class assigns it directly. Until the helper writes to it, it holds its type's
	/// default value. Because it is an instance field, each entity keeps its own copy, so a value
	/// stored for one body is never seen by another.
	/// </summary>
	private NetworkComponent __internalNetworkComponent;
	/// <summary>
	/// Expression-bodied, so the helper call runs on every read, not once. It passes three things.
	/// The backing field goes by ref, so the helper can read the current value and write a new one
	/// straight into this instance before returning. this is the owning entity. The ComponentType
	/// member names the component wanted. The result is returned as is, with no check here, so what
	/// a caller gets for a component the entity lacks is decided entirely inside the helper.
	/// </summary>
	public NetworkComponent NetworkComponent => EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
	/// <summary>
	/// Every backing field is named with the __internal prefix followed by the exact name of its
	/// property, and that property name equals the ComponentType member it passes. Keeping the
	/// three names identical lets a reader check each pair by eye; the compiler only checks that
	/// the member exists.
	/// </summary>
	private ContactListenerComponent __internalContactListenerComponent;
	/// <summary>
	/// A getter that passed another pair's ComponentType member, for instance after copying the
	/// line above and editing only part of it, would still compile. It would then ask the helper
	/// for a different component and store the answer in this pair's field, so each new pair must
	/// carry its own member.
	/// </summary>
	public ContactListenerComponent ContactListenerComponent => EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
	private GameplayTagComponent __internalGameplayTagComponent;
	/// <summary>
	/// A ref argument must have exactly the parameter's type, so the field's declared type fixes
	/// the type the helper call is made with. On every line here the property is declared with that
	/// same type, and the two should be changed together.
	/// </summary>
	public GameplayTagComponent GameplayTagComponent => EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
	private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
	/// <summary>
	/// No getter reads another getter or another backing field, so the pairs are independent. The
	/// order in which they are declared has no effect on what any of them returns.
	/// </summary>
	public AlignWithVelocityComponent AlignWithVelocityComponent => EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
	private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
	/// <summary>
	/// Reading this property twice shows how the ref is used. The first read hands the helper a
	/// field still at its default value. Whatever the helper writes there is what the second read
	/// hands back to it. Any saving on repeat reads comes from the helper acting on that stored
	/// value, not from code in this class.
	/// </summary>
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent => EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
	private AudioPlayerComponent __internalAudioPlayerComponent;
	/// <summary>
	/// Since each read is a full helper call, code that uses the same component many times in one
	/// frame can read the property once into a local variable and reuse it. This class has nothing
	/// of its own that avoids the repeated calls.
	/// </summary>
	public AudioPlayerComponent AudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
	private BatEatComponent __internalBatEatComponent;
	/// <summary>
	/// There is no setter, and the getters are the only path this class gives any code into a
	/// backing field. Attaching or replacing a component therefore has to go through the helper or
	/// through Components, not through these properties.
	/// </summary>
	public BatEatComponent BatEatComponent => EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
	private BatExplodeComponent __internalBatExplodeComponent;
	public BatExplodeComponent BatExplodeComponent => EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
	private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
	public BatFlyingMovementComponent BatFlyingMovementComponent => EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
	private BatKickComponent __internalBatKickComponent;
	public BatKickComponent BatKickComponent => EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
	private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
	/// <summary>
	/// None of these fields or properties carries an Export attribute, so Godot neither shows them
	/// in the inspector nor saves them into scene files. Their values exist only at runtime,
	/// starting from default on each new instance.
	/// </summary>
	public BiomeFlagPoleComponent BiomeFlagPoleComponent => EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
	private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent => EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
	private BossHealthComponent __internalBossHealthComponent;
	/// <summary>
	/// Components and the backing fields are two separate stores, and nothing in this class keeps
	/// them in step. A field the helper has filled keeps its value even if the matching dictionary
	/// entry is later removed or replaced, unless the helper itself checks.
	/// </summary>
	public BossHealthComponent BossHealthComponent => EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
	private BuriedMineComponent __internalBuriedMineComponent;
	public BuriedMineComponent BuriedMineComponent => EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
	private CameraShakeComponent __internalCameraShakeComponent;
	public CameraShakeComponent CameraShakeComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
	private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
	public CameraShakeReceiverComponent CameraShakeReceiverComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
	private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent => EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
	private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent => EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
	private CheckpointStatueComponent __internalCheckpointStatueComponent;
	public CheckpointStatueComponent CheckpointStatueComponent => EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
	private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent => EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
	private CloudRotationComponent __internalCloudRotationComponent;
	public CloudRotationComponent CloudRotationComponent => EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
	private CollisionSoundComponent __internalCollisionSoundComponent;
	public CollisionSoundComponent CollisionSoundComponent => EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
	private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
	public CoreDamageCrackComponent CoreDamageCrackComponent => EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
	private CoreDeathComponent __internalCoreDeathComponent;
	public CoreDeathComponent CoreDeathComponent => EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
	/// <summary>
	/// Sits out of alphabetical order among its neighbours. Because the pairs are independent, this
	/// changes nothing, and a new pair may be placed anywhere in the class.
	/// </summary>
	private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
	public PlayerCosmeticsComponent PlayerCosmeticsComponent => EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
	private CrownFloatComponent __internalCrownFloatComponent;
	public CrownFloatComponent CrownFloatComponent => EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
	private DeathComponent __internalDeathComponent;
	public DeathComponent DeathComponent => EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);
	private DepthScoreComponent __internalDepthScoreComponent;
	public DepthScoreComponent DepthScoreComponent => EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
	private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent => EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
	private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent => EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
	private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
	public DestroyOnDeathComponent DestroyOnDeathComponent => EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
	private DiggingMineComponent __internalDiggingMineComponent;
	public DiggingMineComponent DiggingMineComponent => EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
	private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
	private DistanceLightComponent __internalDistanceLightComponent;
	public DistanceLightComponent DistanceLightComponent => EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
	private DogBarkComponent __internalDogBarkComponent;
	public DogBarkComponent DogBarkComponent => EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
	private EmissiveLightComponent __internalEmissiveLightComponent;
	public EmissiveLightComponent EmissiveLightComponent => EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
	private EmoteComponent __internalEmoteComponent;
	public EmoteComponent EmoteComponent => EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
	/// <summary>
	/// One of the pairs whose name lacks the Component suffix. The rule still holds: field,
	/// property and ComponentType member share one exact name, and the property's type is spelled
	/// the same way.
	/// </summary>
	private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
	public EnableInteractableOnDugOut EnableInteractableOnDugOut => EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
	private EnemySpawnerComponent __internalEnemySpawnerComponent;
	public EnemySpawnerComponent EnemySpawnerComponent => EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
	private ExplosionComponent __internalExplosionComponent;
	public ExplosionComponent ExplosionComponent => EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
	private ExplosionInstanceComponent __internalExplosionInstanceComponent;
	public ExplosionInstanceComponent ExplosionInstanceComponent => EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
	private ExplosionReceiverComponent __internalExplosionReceiverComponent;
	public ExplosionReceiverComponent ExplosionReceiverComponent => EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
	private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
	public FirstPersonMovementComponent FirstPersonMovementComponent => EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
	private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent => EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
	private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
	public FlickerLightSizeComponent FlickerLightSizeComponent => EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
	private GamemodeSignComponent __internalGamemodeSignComponent;
	public GamemodeSignComponent GamemodeSignComponent => EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
	private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
	/// <summary>
	/// Each ComponentType member named in these getters must exist for the class to compile, so
	/// renaming or removing a member shows up as an error at its pair. A renamed member needs its
	/// property and field renamed to match, to keep the three names identical.
	/// </summary>
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent => EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
	private GoblinMovementComponent __internalGoblinMovementComponent;
	public GoblinMovementComponent GoblinMovementComponent => EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
	private GoblinSpawnComponent __internalGoblinSpawnComponent;
	public GoblinSpawnComponent GoblinSpawnComponent => EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
	private GoldCoinComponent __internalGoldCoinComponent;
	public GoldCoinComponent GoldCoinComponent => EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
	private HatFallPropellerComponent __internalHatFallPropellerComponent;
	public HatFallPropellerComponent HatFallPropellerComponent => EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
	private HealOnKillComponent __internalHealOnKillComponent;
	public HealOnKillComponent HealOnKillComponent => EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
	private HitPointsComponent __internalHitPointsComponent;
	public HitPointsComponent HitPointsComponent => EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
	private HudMarkerComponent __internalHudMarkerComponent;
	public HudMarkerComponent HudMarkerComponent => EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
	private IconComponent __internalIconComponent;
	public IconComponent IconComponent => EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);
	private ImposterReplaceComponent __internalImposterReplaceComponent;
	public ImposterReplaceComponent ImposterReplaceComponent => EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
	private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
	private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
	private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
	private InteractableBounceComponent __internalInteractableBounceComponent;
	public InteractableBounceComponent InteractableBounceComponent => EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
	private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent => EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
	private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
	private InteractableExplosionComponent __internalInteractableExplosionComponent;
	public InteractableExplosionComponent InteractableExplosionComponent => EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
	private InteractableGravityComponent __internalInteractableGravityComponent;
	public InteractableGravityComponent InteractableGravityComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
	private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent => EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
	private InteractableParticleComponent __internalInteractableParticleComponent;
	public InteractableParticleComponent InteractableParticleComponent => EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
	private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
	public InteractableScaleCurveComponent InteractableScaleCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
	private InteractableSpinComponent __internalInteractableSpinComponent;
	public InteractableSpinComponent InteractableSpinComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
	private InventoryComponent __internalInventoryComponent;
	/// <summary>
	/// All 203 fields are declared on every instance, whether or not the entity has the matching
	/// components in its dictionary. An entity that uses only a few still carries the rest at their
	/// default values.
	/// </summary>
	public InventoryComponent InventoryComponent => EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
	private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
	public KnockbackOnHitComponent KnockbackOnHitComponent => EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
	private LifetimeComponent __internalLifetimeComponent;
	public LifetimeComponent LifetimeComponent => EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
	private LightBlinkComponent __internalLightBlinkComponent;
	public LightBlinkComponent LightBlinkComponent => EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
	private LineComponent __internalLineComponent;
	public LineComponent LineComponent => EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);
	private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
	public LoadLevelVolumeComponent LoadLevelVolumeComponent => EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
	private MeshRandomizerComponent __internalMeshRandomizerComponent;
	public MeshRandomizerComponent MeshRandomizerComponent => EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
	private NetworkContactComponent __internalNetworkContactComponent;
	public NetworkContactComponent NetworkContactComponent => EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
	private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent => EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
	private NetworkGroupComponent __internalNetworkGroupComponent;
	public NetworkGroupComponent NetworkGroupComponent => EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
	private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent => EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
	private NodeRandomizerComponent __internalNodeRandomizerComponent;
	public NodeRandomizerComponent NodeRandomizerComponent => EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
	private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
	public NoFallDamageAreaComponent NoFallDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
	private ParticleComponent __internalParticleComponent;
	/// <summary>
	/// Passing this instead of the dictionary gives the helper the whole entity. That covers the
	/// Components dictionary declared at the end of the class as well as the Godot body itself.
	/// </summary>
	public ParticleComponent ParticleComponent => EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
	private PickaxeHittableComponent __internalPickaxeHittableComponent;
	public PickaxeHittableComponent PickaxeHittableComponent => EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
	private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
	public PickupItemOnDeathComponent PickupItemOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
	private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent => EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
	private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent => EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
	private PlayerAnimationComponent __internalPlayerAnimationComponent;
	public PlayerAnimationComponent PlayerAnimationComponent => EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
	private PlayerCameraComponent __internalPlayerCameraComponent;
	public PlayerCameraComponent PlayerCameraComponent => EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
	private PlayerCatchComponent __internalPlayerCatchComponent;
	public PlayerCatchComponent PlayerCatchComponent => EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
	private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
	public PlayerCheckpointComponent PlayerCheckpointComponent => EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
	private PlayerCollisionComponent __internalPlayerCollisionComponent;
	public PlayerCollisionComponent PlayerCollisionComponent => EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
	private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
	public PlayerContactDamageComponent PlayerContactDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
	private PlayerCrownComponent __internalPlayerCrownComponent;
	public PlayerCrownComponent PlayerCrownComponent => EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
	private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
	public PlayerDamageAreaComponent PlayerDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
	private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
	/// <summary>
	/// Right after construction Components holds no entries and every backing field is at its
	/// default. What a getter returns if it is read at that point is entirely up to the helper.
	/// </summary>
	public PlayerDistanceLightComponent PlayerDistanceLightComponent => EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
	private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent => EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
	private PlayerEmoteComponent __internalPlayerEmoteComponent;
	public PlayerEmoteComponent PlayerEmoteComponent => EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
	private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
	public PlayerFallDamageComponent PlayerFallDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
	private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent => EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
	private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
	public PlayerHandSlotComponent PlayerHandSlotComponent => EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
	private PlayerHealthComponent __internalPlayerHealthComponent;
	public PlayerHealthComponent PlayerHealthComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
	private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
	public PlayerHealthDrainComponent PlayerHealthDrainComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
	private PlayerHonkComponent __internalPlayerHonkComponent;
	public PlayerHonkComponent PlayerHonkComponent => EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
	private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent => EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
	private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
	public PlayerLateJoinComponent PlayerLateJoinComponent => EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
	private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
	public PlayerMaterialBootComponent PlayerMaterialBootComponent => EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
	private PlayerMeshComponent __internalPlayerMeshComponent;
	public PlayerMeshComponent PlayerMeshComponent => EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
	private PlayerMonitorComponent __internalPlayerMonitorComponent;
	public PlayerMonitorComponent PlayerMonitorComponent => EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
	private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
	public PlayerMovementSoundComponent PlayerMovementSoundComponent => EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
	private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
	public PlayerPickaxeComponent PlayerPickaxeComponent => EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
	private PlayerPingingComponent __internalPlayerPingingComponent;
	public PlayerPingingComponent PlayerPingingComponent => EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
	private PlayerProgressionComponent __internalPlayerProgressionComponent;
	public PlayerProgressionComponent PlayerProgressionComponent => EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
	private PlayerReviveComponent __internalPlayerReviveComponent;
	public PlayerReviveComponent PlayerReviveComponent => EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
	private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
	public PlayerSkeletonComponent PlayerSkeletonComponent => EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
	private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
	public PlayerSlideEffectComponent PlayerSlideEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
	private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
	private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
	private PlayerToastComponent __internalPlayerToastComponent;
	public PlayerToastComponent PlayerToastComponent => EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
	private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
	public PlayerUnconsciousComponent PlayerUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
	private ProceduralCaveComponent __internalProceduralCaveComponent;
	public ProceduralCaveComponent ProceduralCaveComponent => EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
	private ProjectileRagdollComponent __internalProjectileRagdollComponent;
	public ProjectileRagdollComponent ProjectileRagdollComponent => EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
	private PuppyColorComponent __internalPuppyColorComponent;
	public PuppyColorComponent PuppyColorComponent => EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
	private RagdollComponent __internalRagdollComponent;
	/// <summary>
	/// If the helper throws, the exception leaves this property unhandled, because nothing in this
	/// class catches. The backing field keeps whatever the helper had already written through the
	/// ref before the throw.
	/// </summary>
	public RagdollComponent RagdollComponent => EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
	private RandomBarkComponent __internalRandomBarkComponent;
	public RandomBarkComponent RandomBarkComponent => EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
	private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent => EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
	private ReviveOnKillComponent __internalReviveOnKillComponent;
	public ReviveOnKillComponent ReviveOnKillComponent => EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
	private RotateComponent __internalRotateComponent;
	public RotateComponent RotateComponent => EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);
	private ScreenshotComponent __internalScreenshotComponent;
	public ScreenshotComponent ScreenshotComponent => EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
	private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
	private ShakeComponent __internalShakeComponent;
	public ShakeComponent ShakeComponent => EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
	private ShowRandomMeshComponent __internalShowRandomMeshComponent;
	public ShowRandomMeshComponent ShowRandomMeshComponent => EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
	private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
	private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
	/// <summary>
	/// A debugger that shows these properties evaluates the getters, and so calls the helper, which
	/// may write to the backing fields. Watching an entity in the debugger can therefore change its
	/// fields compared with a run where the properties are never read.
	/// </summary>
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
	private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent => EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
	private SpittingEnemyComponent __internalSpittingEnemyComponent;
	public SpittingEnemyComponent SpittingEnemyComponent => EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
	private StickyComponent __internalStickyComponent;
	public StickyComponent StickyComponent => EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);
	private StunAreaComponent __internalStunAreaComponent;
	public StunAreaComponent StunAreaComponent => EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
	private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
	public TalkAnimationBlendComponent TalkAnimationBlendComponent => EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
	private ThrowFlareComponent __internalThrowFlareComponent;
	public ThrowFlareComponent ThrowFlareComponent => EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
	private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
	public TrackerHatNumberComponent TrackerHatNumberComponent => EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
	private TreasureComponent __internalTreasureComponent;
	public TreasureComponent TreasureComponent => EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
	private VoxelFieldComponent __internalVoxelFieldComponent;
	/// <summary>
	/// This accessor and the VoxelFieldInstance one near the end pass different ComponentType
	/// members and use different fields. They are separate entries, and filling one has no effect
	/// on the other.
	/// </summary>
	public VoxelFieldComponent VoxelFieldComponent => EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
	private WaterBubbleComponent __internalWaterBubbleComponent;
	public WaterBubbleComponent WaterBubbleComponent => EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
	private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
	public WinGameOnDeathComponent WinGameOnDeathComponent => EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
	private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
	private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
	private WormMovementComponent __internalWormMovementComponent;
	public WormMovementComponent WormMovementComponent => EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
	private WormSpawnComponent __internalWormSpawnComponent;
	public WormSpawnComponent WormSpawnComponent => EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
	private ZiplineComponent __internalZiplineComponent;
	public ZiplineComponent ZiplineComponent => EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
	private ZiplineUserComponent __internalZiplineUserComponent;
	public ZiplineUserComponent ZiplineUserComponent => EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
	/// <summary>
	/// From here a new run of declarations starts that does not continue the alphabetical order of
	/// the lines above. Lookups are unaffected, since each getter names its own ComponentType
	/// member.
	/// </summary>
	private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent => EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
	private InteractableComponent __internalInteractableComponent;
	public InteractableComponent InteractableComponent => EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
	private InteractableHolderComponent __internalInteractableHolderComponent;
	public InteractableHolderComponent InteractableHolderComponent => EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
	private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent => EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
	private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent => EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
	private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent => EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
	private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent => EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
	private InteractableBatHornComponent __internalInteractableBatHornComponent;
	public InteractableBatHornComponent InteractableBatHornComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
	private InteractableBatteryComponent __internalInteractableBatteryComponent;
	public InteractableBatteryComponent InteractableBatteryComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
	private InteractableCameraComponent __internalInteractableCameraComponent;
	public InteractableCameraComponent InteractableCameraComponent => EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
	private InteractableCrownComponent __internalInteractableCrownComponent;
	public InteractableCrownComponent InteractableCrownComponent => EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
	private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
	public InteractableDogHoleComponent InteractableDogHoleComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
	private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
	public InteractableDogPoopComponent InteractableDogPoopComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
	private InteractableDrillerComponent __internalInteractableDrillerComponent;
	public InteractableDrillerComponent InteractableDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
	private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
	private InteractableExtractorComponent __internalInteractableExtractorComponent;
	public InteractableExtractorComponent InteractableExtractorComponent => EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
	/// <summary>
	/// Another pair without the Component suffix. As with every other pair, the field name,
	/// property name and ComponentType member are the same identifier, and that match is the only
	/// link between them.
	/// </summary>
	private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer => EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
	private InteractableFireworksComponent __internalInteractableFireworksComponent;
	public InteractableFireworksComponent InteractableFireworksComponent => EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
	private InteractableFlareComponent __internalInteractableFlareComponent;
	public InteractableFlareComponent InteractableFlareComponent => EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
	private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
	private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
	public InteractableGravityModifierComponent InteractableGravityModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
	private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
	public InteractableGrenadeComponent InteractableGrenadeComponent => EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
	private InteractableGunComponent __internalInteractableGunComponent;
	public InteractableGunComponent InteractableGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
	private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
	public InteractableHealthPotionComponent InteractableHealthPotionComponent => EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
	private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
	public InteractableLaserGunComponent InteractableLaserGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
	private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
	public InteractableLoadLevelComponent InteractableLoadLevelComponent => EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
	private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
	public InteractableMegaphoneComponent InteractableMegaphoneComponent => EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
	private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
	public InteractablePickupItemComponent InteractablePickupItemComponent => EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
	private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
	public InteractablePlaySoundComponent InteractablePlaySoundComponent => EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
	private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
	public InteractableReviveAllComponent InteractableReviveAllComponent => EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
	private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
	private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
	private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
	private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
	private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
	public InteractableSpawnerComponent InteractableSpawnerComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
	private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
	public InteractableStartDrillerComponent InteractableStartDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
	private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
	public InteractableTeleporterComponent InteractableTeleporterComponent => EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
	private InteractableThumperComponent __internalInteractableThumperComponent;
	public InteractableThumperComponent InteractableThumperComponent => EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
	private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
	public InteractableTreasureChestComponent InteractableTreasureChestComponent => EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
	private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent => EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
	private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
	public InteractableVendingMachineComponent InteractableVendingMachineComponent => EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
	private InteractableWinComponent __internalInteractableWinComponent;
	public InteractableWinComponent InteractableWinComponent => EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
	private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
	private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent => EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
	private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent => EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
	/// <summary>
	/// A further run of declarations begins here. It follows the same three-part pattern and shares
	/// nothing with the pairs above beyond the helper they all call.
	/// </summary>
	private InteractionComponent __internalInteractionComponent;
	public InteractionComponent InteractionComponent => EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
	private NetworkTransformComponent __internalNetworkTransformComponent;
	public NetworkTransformComponent NetworkTransformComponent => EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
	private RotateHolderComponent __internalRotateHolderComponent;
	public RotateHolderComponent RotateHolderComponent => EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
	private ChunkEntityComponent __internalChunkEntityComponent;
	public ChunkEntityComponent ChunkEntityComponent => EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
	private ChunkLoaderComponent __internalChunkLoaderComponent;
	public ChunkLoaderComponent ChunkLoaderComponent => EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
	/// <summary>
	/// Like the other pairs without the suffix, this one keeps the __internal prefix plus the exact
	/// property name. Its getter passes the ComponentType member of the same name.
	/// </summary>
	private VoxelFieldInstance __internalVoxelFieldInstance;
	public VoxelFieldInstance VoxelFieldInstance => EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
	private TestComponent __internalTestComponent;
	/// <summary>
	/// Built exactly like every other pair, so it can be read on every instance of this class.
	/// Nothing here limits where or when it is read.
	/// </summary>
	public TestComponent TestComponent => EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
	private StatsRuntimeComponent __internalStatsRuntimeComponent;
	/// <summary>
	/// Adding a component takes three edits that must agree: a ComponentType member, a private
	/// field named __internal plus the property name, and a getter passing that field, this and
	/// that member. The new pair can go after this one, since order does not matter.
	/// </summary>
	public StatsRuntimeComponent StatsRuntimeComponent => EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
	/// <summary>
	/// Get-only with an initializer, so each instance creates its own dictionary once, when the
	/// object is constructed, and the reference can never be replaced afterwards. Its contents can
	/// still change. IEntity.DefaultComponentsDictCapacity is read once per instance and only sets
	/// the initial capacity: adding more entries than that makes the dictionary grow, and it does
	/// not cap the number of components.
	/// </summary>
	public Dictionary<int, IComponent> Components { get; } = new(IEntity.DefaultComponentsDictCapacity);
}
