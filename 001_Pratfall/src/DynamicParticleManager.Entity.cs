/*
 * Gives DynamicParticleManager one typed, read-only accessor per component kind, on top of a
 * Components dictionary keyed by int and presized with IEntity.DefaultComponentsDictCapacity.
 * Every accessor has the same shape. A private field of the component's type is passed by ref,
 * together with this entity and the matching ComponentType member, to EcsHelper.GetComponentRef,
 * and the getter returns that call's result. Nothing here writes those fields by name, so any
 * value they hold arrives through that ref. The Lifecycle region routes Godot's _Notification
 * calls through ProcessNotification to LifecycleHelper, and GetUpdateType reports
 * LifecycleUpdateType.None.
 */
using Godot;
using System.Collections.Generic;

[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class DynamicParticleManager : ILifecycleHandler
{
    /// <summary>
    /// Holds this entity's components, keyed by int. The capacity comes from
    /// IEntity.DefaultComponentsDictCapacity, so the dictionary starts at the size that interface
    /// sets rather than growing from empty. Because the property is getter-only, the same
    /// dictionary instance stays for the entity's life, though its contents can still change.
    /// </summary>
    public Dictionary<int, IComponent> Components { get; } = new(IEntity.DefaultComponentsDictCapacity);

    #region NetworkComponent
    /// <summary>
    /// Backing slot for NetworkComponent, left at its type's default here. The getter passes it by
    /// ref, so EcsHelper.GetComponentRef can read and assign this field itself rather than a copy
    /// of it.
    /// </summary>
    private NetworkComponent __internalNetworkComponent;
    /// <summary>
    /// Every accessor in this class repeats this shape: the slot by ref, this entity and the
    /// ComponentType member of the same name go to EcsHelper.GetComponentRef, and its return value
    /// becomes the property's value.
    /// </summary>
    public NetworkComponent NetworkComponent
    {
        // AggressiveInlining asks the JIT to fold this one-call getter into its callers. It is a
        // hint only and does not change what the getter returns.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
    }
    #endregion

    #region ContactListenerComponent
    /// <summary>
    /// ContactListenerComponent slot. Apart from the ref in its getter, nothing here writes it, so
    /// its content changes only through that helper call.
    /// </summary>
    private ContactListenerComponent __internalContactListenerComponent;
    public ContactListenerComponent ContactListenerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
    }
    #endregion

    #region GameplayTagComponent
    private GameplayTagComponent __internalGameplayTagComponent;
    /// <summary>
    /// Getter-only, so callers can read GameplayTagComponent but cannot replace it, and writes to
    /// __internalGameplayTagComponent stay inside EcsHelper.GetComponentRef.
    /// </summary>
    public GameplayTagComponent GameplayTagComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
    }
    #endregion

    #region AlignWithVelocityComponent
    /// <summary>
    /// This field and ComponentType.AlignWithVelocityComponent must stay paired. Changing either
    /// one alone would hand the helper a slot typed for one component and a key naming another.
    /// </summary>
    private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
    public AlignWithVelocityComponent AlignWithVelocityComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
    }
    #endregion

    #region AnimationTreePhysicsTickComponent
    private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
    /// <summary>
    /// Passes this as the owning entity next to the slot and the key, because the field alone holds
    /// no reference back to the entity it belongs to.
    /// </summary>
    public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
    }
    #endregion

    #region AudioPlayerComponent
    /// <summary>
    /// Slot for AudioPlayerComponent. It is declared with the component's own type, which is why
    /// the getter returns it with no cast.
    /// </summary>
    private AudioPlayerComponent __internalAudioPlayerComponent;
    public AudioPlayerComponent AudioPlayerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
    }
    #endregion

    #region BatEatComponent
    /// <summary>
    /// BatEatComponent storage. It starts at the type's default when the manager is constructed,
    /// and nothing in this class resets it.
    /// </summary>
    private BatEatComponent __internalBatEatComponent;
    public BatEatComponent BatEatComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
    }
    #endregion

    #region BatExplodeComponent
    private BatExplodeComponent __internalBatExplodeComponent;
    /// <summary>
    /// BatExplodeComponent accessor. Each read calls EcsHelper.GetComponentRef again, so the value
    /// is whatever that call returns at the moment of the read.
    /// </summary>
    public BatExplodeComponent BatExplodeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
    }
    #endregion

    #region BatFlyingMovementComponent
    /// <summary>
    /// Slot for BatFlyingMovementComponent. The field is private, so the getter below is the only
    /// route to it from outside.
    /// </summary>
    private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
    public BatFlyingMovementComponent BatFlyingMovementComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
    }
    #endregion

    #region BatKickComponent
    private BatKickComponent __internalBatKickComponent;
    public BatKickComponent BatKickComponent
    {
        // Inlining hint on the BatKickComponent getter. Removing it would affect only call
        // overhead, not results.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
    }
    #endregion

    #region BiomeFlagPoleComponent
    /// <summary>
    /// BiomeFlagPoleComponent slot. It is passed by ref rather than by value, so any assignment the
    /// helper makes lands in this field.
    /// </summary>
    private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
    public BiomeFlagPoleComponent BiomeFlagPoleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
    }
    #endregion

    #region BoneAttachmentSyncComponent
    private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
    /// <summary>
    /// Looks up BoneAttachmentSyncComponent with key ComponentType.BoneAttachmentSyncComponent, and
    /// that key must name the same component as the field's type.
    /// </summary>
    public BoneAttachmentSyncComponent BoneAttachmentSyncComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
    }
    #endregion

    #region BossHealthComponent
    /// <summary>
    /// BossHealthComponent backing field. Like each slot here, it is private and has no direct
    /// assignment in this class.
    /// </summary>
    private BossHealthComponent __internalBossHealthComponent;
    public BossHealthComponent BossHealthComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
    }
    #endregion

    #region BuriedMineComponent
    /// <summary>
    /// BuriedMineComponent field. The region keeps the field, its getter and its ComponentType key
    /// together, so the three can be edited as one unit.
    /// </summary>
    private BuriedMineComponent __internalBuriedMineComponent;
    public BuriedMineComponent BuriedMineComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
    }
    #endregion

    #region CameraShakeComponent
    private CameraShakeComponent __internalCameraShakeComponent;
    /// <summary>
    /// Exposes CameraShakeComponent read-only. The receiver slot below has its own field and key,
    /// so the two are resolved independently.
    /// </summary>
    public CameraShakeComponent CameraShakeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
    }
    #endregion

    #region CameraShakeReceiverComponent
    /// <summary>
    /// CameraShakeReceiverComponent slot. It is distinct from the CameraShakeComponent slot above,
    /// and each has its own ComponentType key.
    /// </summary>
    private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
    public CameraShakeReceiverComponent CameraShakeReceiverComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
    }
    #endregion

    #region ChangeLightOverTimeComponent
    /// <summary>
    /// ChangeLightOverTimeComponent storage. It is handed by ref to the helper on every read of the
    /// property.
    /// </summary>
    private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
    public ChangeLightOverTimeComponent ChangeLightOverTimeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
    }
    #endregion

    #region ChangeMaterialContinuouslyComponent
    private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
    /// <summary>
    /// Getter for ChangeMaterialContinuouslyComponent. It does no null or default check itself, so
    /// whatever GetComponentRef returns reaches the caller unchanged.
    /// </summary>
    public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
    }
    #endregion

    #region CheckpointStatueComponent
    /// <summary>
    /// CheckpointStatueComponent slot. Outside the ref in its getter, this class leaves it
    /// untouched.
    /// </summary>
    private CheckpointStatueComponent __internalCheckpointStatueComponent;
    public CheckpointStatueComponent CheckpointStatueComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
    }
    #endregion

    #region ChunkPhysicsObjectComponent
    /// <summary>
    /// Slot for ChunkPhysicsObjectComponent. It is separate from the ChunkEntityComponent and
    /// ChunkLoaderComponent slots further down, each with its own key.
    /// </summary>
    private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
    public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
    }
    #endregion

    #region CloudRotationComponent
    private CloudRotationComponent __internalCloudRotationComponent;
    /// <summary>
    /// CloudRotationComponent accessor. Being read-only, the helper call it makes is the only way
    /// the slot can change.
    /// </summary>
    public CloudRotationComponent CloudRotationComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
    }
    #endregion

    #region CollisionSoundComponent
    /// <summary>
    /// CollisionSoundComponent field. It is kept private so callers go through the property and the
    /// helper instead of touching the raw slot.
    /// </summary>
    private CollisionSoundComponent __internalCollisionSoundComponent;
    public CollisionSoundComponent CollisionSoundComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
    }
    #endregion

    #region CoreDamageCrackComponent
    /// <summary>
    /// CoreDamageCrackComponent slot. Its neighbour CoreDeathComponent uses a separate field and
    /// key.
    /// </summary>
    private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
    public CoreDamageCrackComponent CoreDamageCrackComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
    }
    #endregion

    #region CoreDeathComponent
    private CoreDeathComponent __internalCoreDeathComponent;
    /// <summary>
    /// Returns CoreDeathComponent through GetComponentRef with this entity as owner. The call is
    /// repeated on every read.
    /// </summary>
    public CoreDeathComponent CoreDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
    }
    #endregion

    #region PlayerCosmeticsComponent
    /// <summary>
    /// PlayerCosmeticsComponent slot. It is resolved by ComponentType.PlayerCosmeticsComponent, so
    /// where its region sits in the file has no effect on the lookup.
    /// </summary>
    private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
    public PlayerCosmeticsComponent PlayerCosmeticsComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
    }
    #endregion

    #region CrownFloatComponent
    /// <summary>
    /// CrownFloatComponent storage, written only through the ref passed in its getter.
    /// </summary>
    private CrownFloatComponent __internalCrownFloatComponent;
    public CrownFloatComponent CrownFloatComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
    }
    #endregion

    #region DeathComponent
    private DeathComponent __internalDeathComponent;
    /// <summary>
    /// DeathComponent getter. Slots whose names end in OnDeath use their own keys, and none of them
    /// reads this slot here.
    /// </summary>
    public DeathComponent DeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);
    }
    #endregion

    #region DepthScoreComponent
    /// <summary>
    /// DepthScoreComponent slot. It stays at its type's default until the helper assigns it through
    /// the ref.
    /// </summary>
    private DepthScoreComponent __internalDepthScoreComponent;
    public DepthScoreComponent DepthScoreComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
    }
    #endregion

    #region DespawnWhenTooFarAwayComponent
    /// <summary>
    /// Slot for DespawnWhenTooFarAwayComponent. The field, the property and the ComponentType
    /// member all carry this name.
    /// </summary>
    private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
    public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
    }
    #endregion

    #region DestroyEntityBelowYComponent
    private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
    public DestroyEntityBelowYComponent DestroyEntityBelowYComponent
    {
        // Inlining hint on the DestroyEntityBelowYComponent getter, the same hint that each
        // component accessor in this class carries.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
    }
    #endregion

    #region DestroyOnDeathComponent
    /// <summary>
    /// DestroyOnDeathComponent backing slot. It is private, and the getter below is its only reader
    /// here.
    /// </summary>
    private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
    public DestroyOnDeathComponent DestroyOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
    }
    #endregion

    #region DiggingMineComponent
    private DiggingMineComponent __internalDiggingMineComponent;
    /// <summary>
    /// DiggingMineComponent accessor. The getter makes one helper call and nothing else.
    /// </summary>
    public DiggingMineComponent DiggingMineComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
    }
    #endregion

    #region DisableVisibilityOnCompatibilityRendererComponent
    /// <summary>
    /// Slot for DisableVisibilityOnCompatibilityRendererComponent. The long name is repeated
    /// verbatim in the field, the property and the key, so renaming one means renaming all three.
    /// </summary>
    private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
    public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
    }
    #endregion

    #region DistanceLightComponent
    /// <summary>
    /// DistanceLightComponent storage. PlayerDistanceLightComponent further down is a separate slot
    /// with a separate key.
    /// </summary>
    private DistanceLightComponent __internalDistanceLightComponent;
    public DistanceLightComponent DistanceLightComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
    }
    #endregion

    #region DogBarkComponent
    private DogBarkComponent __internalDogBarkComponent;
    /// <summary>
    /// Reads DogBarkComponent through GetComponentRef. RandomBarkComponent below is looked up on
    /// its own.
    /// </summary>
    public DogBarkComponent DogBarkComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
    }
    #endregion

    #region EmissiveLightComponent
    /// <summary>
    /// EmissiveLightComponent slot. No line here assigns it by name.
    /// </summary>
    private EmissiveLightComponent __internalEmissiveLightComponent;
    public EmissiveLightComponent EmissiveLightComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
    }
    #endregion

    #region EmoteComponent
    /// <summary>
    /// EmoteComponent slot. PlayerEmoteComponent uses a different field and key, so the two can
    /// hold different values.
    /// </summary>
    private EmoteComponent __internalEmoteComponent;
    public EmoteComponent EmoteComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
    }
    #endregion

    #region EnableInteractableOnDugOut
    /// <summary>
    /// Field for EnableInteractableOnDugOut, whose type name has no Component suffix. It is still
    /// resolved through GetComponentRef with a ComponentType key, like the rest.
    /// </summary>
    private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
    public EnableInteractableOnDugOut EnableInteractableOnDugOut
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
    }
    #endregion

    #region EnemySpawnerComponent
    /// <summary>
    /// EnemySpawnerComponent slot, passed by ref on each read of the property.
    /// </summary>
    private EnemySpawnerComponent __internalEnemySpawnerComponent;
    public EnemySpawnerComponent EnemySpawnerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
    }
    #endregion

    #region ExplosionComponent
    /// <summary>
    /// ExplosionComponent slot. ExplosionInstanceComponent and ExplosionReceiverComponent follow
    /// with slots of their own, so the three never share storage.
    /// </summary>
    private ExplosionComponent __internalExplosionComponent;
    public ExplosionComponent ExplosionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
    }
    #endregion

    #region ExplosionInstanceComponent
    private ExplosionInstanceComponent __internalExplosionInstanceComponent;
    /// <summary>
    /// ExplosionInstanceComponent accessor, keyed by ComponentType.ExplosionInstanceComponent.
    /// </summary>
    public ExplosionInstanceComponent ExplosionInstanceComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
    }
    #endregion

    #region ExplosionReceiverComponent
    /// <summary>
    /// ExplosionReceiverComponent storage. It holds its type's default until the helper writes
    /// through the ref.
    /// </summary>
    private ExplosionReceiverComponent __internalExplosionReceiverComponent;
    public ExplosionReceiverComponent ExplosionReceiverComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
    }
    #endregion

    #region FirstPersonMovementComponent
    /// <summary>
    /// FirstPersonMovementComponent slot. With no setter on the property, code outside this class
    /// cannot set it.
    /// </summary>
    private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
    public FirstPersonMovementComponent FirstPersonMovementComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
    }
    #endregion

    #region FlagPoleItemSpawnComponent
    /// <summary>
    /// FlagPoleItemSpawnComponent slot, independent of the BiomeFlagPoleComponent slot above.
    /// </summary>
    private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
    public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
    }
    #endregion

    #region FlickerLightSizeComponent
    private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
    /// <summary>
    /// Returns FlickerLightSizeComponent through the shared helper. The getter adds no checks of
    /// its own.
    /// </summary>
    public FlickerLightSizeComponent FlickerLightSizeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
    }
    #endregion

    #region GamemodeSignComponent
    /// <summary>
    /// GamemodeSignComponent backing field. Its getter is the only code here that refers to it.
    /// </summary>
    private GamemodeSignComponent __internalGamemodeSignComponent;
    public GamemodeSignComponent GamemodeSignComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
    }
    #endregion

    #region GameOverOnAllPlayersDeadComponent
    /// <summary>
    /// GameOverOnAllPlayersDeadComponent slot, reachable only through the ref in its getter.
    /// </summary>
    private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
    public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
    }
    #endregion

    #region GoblinMovementComponent
    /// <summary>
    /// GoblinMovementComponent slot. The GoblinSpawnComponent slot next to it is independent.
    /// </summary>
    private GoblinMovementComponent __internalGoblinMovementComponent;
    public GoblinMovementComponent GoblinMovementComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
    }
    #endregion

    #region GoblinSpawnComponent
    private GoblinSpawnComponent __internalGoblinSpawnComponent;
    /// <summary>
    /// Getter for GoblinSpawnComponent, keyed by ComponentType.GoblinSpawnComponent.
    /// </summary>
    public GoblinSpawnComponent GoblinSpawnComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
    }
    #endregion

    #region GoldCoinComponent
    /// <summary>
    /// GoldCoinComponent storage, written only through the ref.
    /// </summary>
    private GoldCoinComponent __internalGoldCoinComponent;
    public GoldCoinComponent GoldCoinComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
    }
    #endregion

    #region HatFallPropellerComponent
    /// <summary>
    /// HatFallPropellerComponent slot. It is private and has no direct assignment here.
    /// </summary>
    private HatFallPropellerComponent __internalHatFallPropellerComponent;
    public HatFallPropellerComponent HatFallPropellerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
    }
    #endregion

    #region HealOnKillComponent
    /// <summary>
    /// HealOnKillComponent slot. ReviveOnKillComponent further down has its own.
    /// </summary>
    private HealOnKillComponent __internalHealOnKillComponent;
    public HealOnKillComponent HealOnKillComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
    }
    #endregion

    #region HitPointsComponent
    private HitPointsComponent __internalHitPointsComponent;
    /// <summary>
    /// HitPointsComponent accessor. BossHealthComponent and PlayerHealthComponent go through their
    /// own keys, not this one.
    /// </summary>
    public HitPointsComponent HitPointsComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
    }
    #endregion

    #region HudMarkerComponent
    /// <summary>
    /// HudMarkerComponent slot, passed by ref from its getter.
    /// </summary>
    private HudMarkerComponent __internalHudMarkerComponent;
    public HudMarkerComponent HudMarkerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
    }
    #endregion

    #region IconComponent
    /// <summary>
    /// IconComponent storage. It is unrelated to the Icon attribute on the class, which only points
    /// Godot's editor at an icon file.
    /// </summary>
    private IconComponent __internalIconComponent;
    public IconComponent IconComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);
    }
    #endregion

    #region ImposterReplaceComponent
    /// <summary>
    /// ImposterReplaceComponent slot. It keeps its type's default until the helper assigns it.
    /// </summary>
    private ImposterReplaceComponent __internalImposterReplaceComponent;
    public ImposterReplaceComponent ImposterReplaceComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
    }
    #endregion

    #region IncreaseLightIntensityOnCompatibilityRendererComponent
    /// <summary>
    /// Slot for IncreaseLightIntensityOnCompatibilityRendererComponent, one of several
    /// CompatibilityRenderer slots here, each with its own key.
    /// </summary>
    private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
    public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
    }
    #endregion

    #region IncreaseParticlesOnCompatibilityRendererComponent
    private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
    /// <summary>
    /// Accessor for IncreaseParticlesOnCompatibilityRendererComponent, using the ComponentType
    /// member of the same name.
    /// </summary>
    public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
    }
    #endregion

    #region InteractableAudioPlayerComponent
    /// <summary>
    /// InteractableAudioPlayerComponent slot, separate from the AudioPlayerComponent slot above.
    /// </summary>
    private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
    public InteractableAudioPlayerComponent InteractableAudioPlayerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
    }
    #endregion

    #region InteractableBounceComponent
    /// <summary>
    /// InteractableBounceComponent slot. The helper receives it by ref, so it can fill this field
    /// in place.
    /// </summary>
    private InteractableBounceComponent __internalInteractableBounceComponent;
    public InteractableBounceComponent InteractableBounceComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
    }
    #endregion

    #region InteractableChameleonBranchComponent
    private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
    /// <summary>
    /// InteractableChameleonBranchComponent getter, read-only like every component accessor in this
    /// class.
    /// </summary>
    public InteractableChameleonBranchComponent InteractableChameleonBranchComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
    }
    #endregion

    #region InteractableEmissionEnergyCurveComponent
    /// <summary>
    /// InteractableEmissionEnergyCurveComponent storage. Apart from the ref, nothing here writes
    /// it.
    /// </summary>
    private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
    public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
    }
    #endregion

    #region InteractableExplosionComponent
    /// <summary>
    /// InteractableExplosionComponent slot, kept apart from ExplosionComponent by its own field and
    /// key.
    /// </summary>
    private InteractableExplosionComponent __internalInteractableExplosionComponent;
    public InteractableExplosionComponent InteractableExplosionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
    }
    #endregion

    #region InteractableGravityComponent
    /// <summary>
    /// InteractableGravityComponent slot. InteractableGravityModifierComponent further down is a
    /// different slot.
    /// </summary>
    private InteractableGravityComponent __internalInteractableGravityComponent;
    public InteractableGravityComponent InteractableGravityComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
    }
    #endregion

    #region InteractableNodeVisibilityComponent
    private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
    /// <summary>
    /// Returns InteractableNodeVisibilityComponent from GetComponentRef on every access, with no
    /// local shortcut.
    /// </summary>
    public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
    }
    #endregion

    #region InteractableParticleComponent
    /// <summary>
    /// InteractableParticleComponent slot, independent of the ParticleComponent slot further down.
    /// </summary>
    private InteractableParticleComponent __internalInteractableParticleComponent;
    public InteractableParticleComponent InteractableParticleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
    }
    #endregion

    #region InteractableScaleCurveComponent
    /// <summary>
    /// InteractableScaleCurveComponent storage, passed by ref from its getter.
    /// </summary>
    private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
    public InteractableScaleCurveComponent InteractableScaleCurveComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
    }
    #endregion

    #region InteractableSpinComponent
    private InteractableSpinComponent __internalInteractableSpinComponent;
    /// <summary>
    /// InteractableSpinComponent accessor. Its key is ComponentType.InteractableSpinComponent, and
    /// it is not shared with RotateComponent.
    /// </summary>
    public InteractableSpinComponent InteractableSpinComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
    }
    #endregion

    #region InventoryComponent
    /// <summary>
    /// InventoryComponent slot. It is private, so outside code reads it only through the property.
    /// </summary>
    private InventoryComponent __internalInventoryComponent;
    public InventoryComponent InventoryComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
    }
    #endregion

    #region KnockbackOnHitComponent
    /// <summary>
    /// KnockbackOnHitComponent slot, written only through the getter's ref.
    /// </summary>
    private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
    public KnockbackOnHitComponent KnockbackOnHitComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
    }
    #endregion

    #region LifetimeComponent
    private LifetimeComponent __internalLifetimeComponent;
    /// <summary>
    /// LifetimeComponent getter. In the shown code the particle lifetime in SpawnParticleSystem
    /// comes from system.LifeTime, not from this slot.
    /// </summary>
    public LifetimeComponent LifetimeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
    }
    #endregion

    #region LightBlinkComponent
    /// <summary>
    /// LightBlinkComponent storage. It keeps its type's default until the helper writes it.
    /// </summary>
    private LightBlinkComponent __internalLightBlinkComponent;
    public LightBlinkComponent LightBlinkComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
    }
    #endregion

    #region LineComponent
    /// <summary>
    /// LineComponent slot, handed by ref to EcsHelper.GetComponentRef.
    /// </summary>
    private LineComponent __internalLineComponent;
    public LineComponent LineComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);
    }
    #endregion

    #region LoadLevelVolumeComponent
    /// <summary>
    /// LoadLevelVolumeComponent slot. InteractableLoadLevelComponent below has its own field and
    /// key.
    /// </summary>
    private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
    public LoadLevelVolumeComponent LoadLevelVolumeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
    }
    #endregion

    #region MeshRandomizerComponent
    private MeshRandomizerComponent __internalMeshRandomizerComponent;
    /// <summary>
    /// MeshRandomizerComponent accessor. The ShowRandomMeshComponent and NodeRandomizerComponent
    /// slots are looked up separately.
    /// </summary>
    public MeshRandomizerComponent MeshRandomizerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
    }
    #endregion

    #region NetworkContactComponent
    /// <summary>
    /// NetworkContactComponent slot, distinct from NetworkComponent at the top of the class.
    /// </summary>
    private NetworkContactComponent __internalNetworkContactComponent;
    public NetworkContactComponent NetworkContactComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
    }
    #endregion

    #region NetworkEntitySpawnComponent
    /// <summary>
    /// NetworkEntitySpawnComponent storage, passed by ref on each read.
    /// </summary>
    private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
    public NetworkEntitySpawnComponent NetworkEntitySpawnComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
    }
    #endregion

    #region NetworkGroupComponent
    /// <summary>
    /// NetworkGroupComponent slot. No line here assigns it by name.
    /// </summary>
    private NetworkGroupComponent __internalNetworkGroupComponent;
    public NetworkGroupComponent NetworkGroupComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
    }
    #endregion

    #region NetworkVoicePlayerComponent
    private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
    /// <summary>
    /// NetworkVoicePlayerComponent getter, resolved with this entity and
    /// ComponentType.NetworkVoicePlayerComponent.
    /// </summary>
    public NetworkVoicePlayerComponent NetworkVoicePlayerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
    }
    #endregion

    #region NodeRandomizerComponent
    /// <summary>
    /// NodeRandomizerComponent slot, written only through the ref in its getter.
    /// </summary>
    private NodeRandomizerComponent __internalNodeRandomizerComponent;
    public NodeRandomizerComponent NodeRandomizerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
    }
    #endregion

    #region NoFallDamageAreaComponent
    /// <summary>
    /// NoFallDamageAreaComponent slot. PlayerFallDamageComponent further down uses a different key.
    /// </summary>
    private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
    public NoFallDamageAreaComponent NoFallDamageAreaComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
    }
    #endregion

    #region ParticleComponent
    /// <summary>
    /// ParticleComponent storage. In the shown code SpawnParticleSystem works with pooled
    /// RigidBody3D nodes and does not read this slot.
    /// </summary>
    private ParticleComponent __internalParticleComponent;
    public ParticleComponent ParticleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
    }
    #endregion

    #region PickaxeHittableComponent
    private PickaxeHittableComponent __internalPickaxeHittableComponent;
    /// <summary>
    /// PickaxeHittableComponent accessor. PlayerPickaxeComponent further down has its own slot.
    /// </summary>
    public PickaxeHittableComponent PickaxeHittableComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
    }
    #endregion

    #region PickupItemOnDeathComponent
    /// <summary>
    /// PickupItemOnDeathComponent slot. It is private and has no direct assignment here.
    /// </summary>
    private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
    public PickupItemOnDeathComponent PickupItemOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
    }
    #endregion

    #region PlayerAdvancedModeComponent
    /// <summary>
    /// PlayerAdvancedModeComponent slot, passed by ref from its getter.
    /// </summary>
    private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
    public PlayerAdvancedModeComponent PlayerAdvancedModeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
    }
    #endregion

    #region PlayerAmbientParticleComponent
    /// <summary>
    /// PlayerAmbientParticleComponent storage, separate from ParticleComponent and
    /// InteractableParticleComponent.
    /// </summary>
    private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
    public PlayerAmbientParticleComponent PlayerAmbientParticleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
    }
    #endregion

    #region PlayerAnimationComponent
    private PlayerAnimationComponent __internalPlayerAnimationComponent;
    /// <summary>
    /// PlayerAnimationComponent getter. It makes a single helper call and applies no extra logic.
    /// </summary>
    public PlayerAnimationComponent PlayerAnimationComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
    }
    #endregion

    #region PlayerCameraComponent
    /// <summary>
    /// PlayerCameraComponent slot. InteractableCameraComponent below has its own field and key.
    /// </summary>
    private PlayerCameraComponent __internalPlayerCameraComponent;
    public PlayerCameraComponent PlayerCameraComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
    }
    #endregion

    #region PlayerCatchComponent
    /// <summary>
    /// PlayerCatchComponent slot. It holds its type's default until written through the ref.
    /// </summary>
    private PlayerCatchComponent __internalPlayerCatchComponent;
    public PlayerCatchComponent PlayerCatchComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
    }
    #endregion

    #region PlayerCheckpointComponent
    /// <summary>
    /// PlayerCheckpointComponent storage, independent of the CheckpointStatueComponent slot above.
    /// </summary>
    private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
    public PlayerCheckpointComponent PlayerCheckpointComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
    }
    #endregion

    #region PlayerCollisionComponent
    private PlayerCollisionComponent __internalPlayerCollisionComponent;
    /// <summary>
    /// PlayerCollisionComponent accessor, keyed by ComponentType.PlayerCollisionComponent.
    /// </summary>
    public PlayerCollisionComponent PlayerCollisionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
    }
    #endregion

    #region PlayerContactDamageComponent
    /// <summary>
    /// PlayerContactDamageComponent slot. PlayerDamageAreaComponent next to it is looked up
    /// separately.
    /// </summary>
    private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
    public PlayerContactDamageComponent PlayerContactDamageComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
    }
    #endregion

    #region PlayerCrownComponent
    /// <summary>
    /// PlayerCrownComponent slot. CrownFloatComponent and InteractableCrownComponent each use their
    /// own keys.
    /// </summary>
    private PlayerCrownComponent __internalPlayerCrownComponent;
    public PlayerCrownComponent PlayerCrownComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
    }
    #endregion

    #region PlayerDamageAreaComponent
    /// <summary>
    /// PlayerDamageAreaComponent storage, written only through the ref.
    /// </summary>
    private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
    public PlayerDamageAreaComponent PlayerDamageAreaComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
    }
    #endregion

    #region PlayerDistanceLightComponent
    private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
    /// <summary>
    /// PlayerDistanceLightComponent getter. Its key differs from DistanceLightComponent's, so the
    /// two resolve independently.
    /// </summary>
    public PlayerDistanceLightComponent PlayerDistanceLightComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
    }
    #endregion

    #region PlayerDropAdvantageComponent
    /// <summary>
    /// PlayerDropAdvantageComponent slot, private to this class.
    /// </summary>
    private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
    public PlayerDropAdvantageComponent PlayerDropAdvantageComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
    }
    #endregion

    #region PlayerEmoteComponent
    /// <summary>
    /// PlayerEmoteComponent slot, separate from EmoteComponent above.
    /// </summary>
    private PlayerEmoteComponent __internalPlayerEmoteComponent;
    public PlayerEmoteComponent PlayerEmoteComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
    }
    #endregion

    #region PlayerFallDamageComponent
    /// <summary>
    /// PlayerFallDamageComponent storage. It is passed by ref on every read of its property.
    /// </summary>
    private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
    public PlayerFallDamageComponent PlayerFallDamageComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
    }
    #endregion

    #region PlayerGoldAttractorComponent
    private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
    /// <summary>
    /// PlayerGoldAttractorComponent accessor. GoldCoinComponent is resolved through its own key.
    /// </summary>
    public PlayerGoldAttractorComponent PlayerGoldAttractorComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
    }
    #endregion

    #region PlayerHandSlotComponent
    /// <summary>
    /// PlayerHandSlotComponent slot. No line here writes it directly.
    /// </summary>
    private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
    public PlayerHandSlotComponent PlayerHandSlotComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
    }
    #endregion

    #region PlayerHealthComponent
    /// <summary>
    /// PlayerHealthComponent slot. PlayerHealthDrainComponent next to it has its own field and key.
    /// </summary>
    private PlayerHealthComponent __internalPlayerHealthComponent;
    public PlayerHealthComponent PlayerHealthComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
    }
    #endregion

    #region PlayerHealthDrainComponent
    /// <summary>
    /// PlayerHealthDrainComponent storage, reachable only through its getter.
    /// </summary>
    private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
    public PlayerHealthDrainComponent PlayerHealthDrainComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
    }
    #endregion

    #region PlayerHonkComponent
    private PlayerHonkComponent __internalPlayerHonkComponent;
    /// <summary>
    /// PlayerHonkComponent getter, which makes one call to EcsHelper.GetComponentRef.
    /// </summary>
    public PlayerHonkComponent PlayerHonkComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
    }
    #endregion

    #region PlayerJourneyRecordComponent
    /// <summary>
    /// PlayerJourneyRecordComponent slot. It keeps its type's default until the helper writes it.
    /// </summary>
    private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
    public PlayerJourneyRecordComponent PlayerJourneyRecordComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
    }
    #endregion

    #region PlayerLateJoinComponent
    /// <summary>
    /// PlayerLateJoinComponent slot, handed by ref from its getter.
    /// </summary>
    private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
    public PlayerLateJoinComponent PlayerLateJoinComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
    }
    #endregion

    #region PlayerMaterialBootComponent
    /// <summary>
    /// PlayerMaterialBootComponent storage. InteractableActivateFreezeBootComponent below is a
    /// different slot.
    /// </summary>
    private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
    public PlayerMaterialBootComponent PlayerMaterialBootComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
    }
    #endregion

    #region PlayerMeshComponent
    private PlayerMeshComponent __internalPlayerMeshComponent;
    /// <summary>
    /// PlayerMeshComponent accessor. PlayerSkeletonComponent is resolved separately.
    /// </summary>
    public PlayerMeshComponent PlayerMeshComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
    }
    #endregion

    #region PlayerMonitorComponent
    /// <summary>
    /// PlayerMonitorComponent slot. It is private and has no direct assignment.
    /// </summary>
    private PlayerMonitorComponent __internalPlayerMonitorComponent;
    public PlayerMonitorComponent PlayerMonitorComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
    }
    #endregion

    #region PlayerMovementSoundComponent
    /// <summary>
    /// PlayerMovementSoundComponent slot, distinct from CollisionSoundComponent and
    /// AudioPlayerComponent.
    /// </summary>
    private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
    public PlayerMovementSoundComponent PlayerMovementSoundComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
    }
    #endregion

    #region PlayerPickaxeComponent
    /// <summary>
    /// PlayerPickaxeComponent storage, written only through the ref.
    /// </summary>
    private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
    public PlayerPickaxeComponent PlayerPickaxeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
    }
    #endregion

    #region PlayerPingingComponent
    private PlayerPingingComponent __internalPlayerPingingComponent;
    /// <summary>
    /// PlayerPingingComponent getter, keyed by ComponentType.PlayerPingingComponent.
    /// </summary>
    public PlayerPingingComponent PlayerPingingComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
    }
    #endregion

    #region PlayerProgressionComponent
    /// <summary>
    /// PlayerProgressionComponent slot, passed by ref on each read.
    /// </summary>
    private PlayerProgressionComponent __internalPlayerProgressionComponent;
    public PlayerProgressionComponent PlayerProgressionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
    }
    #endregion

    #region PlayerReviveComponent
    /// <summary>
    /// PlayerReviveComponent slot. InteractableReviveAllComponent and ReviveOnKillComponent use
    /// their own keys.
    /// </summary>
    private PlayerReviveComponent __internalPlayerReviveComponent;
    public PlayerReviveComponent PlayerReviveComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
    }
    #endregion

    #region PlayerSkeletonComponent
    /// <summary>
    /// PlayerSkeletonComponent storage. It keeps its type's default until the helper writes it.
    /// </summary>
    private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
    public PlayerSkeletonComponent PlayerSkeletonComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
    }
    #endregion

    #region PlayerSlideEffectComponent
    private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
    /// <summary>
    /// PlayerSlideEffectComponent accessor. It makes a single helper call with no extra checks.
    /// </summary>
    public PlayerSlideEffectComponent PlayerSlideEffectComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
    }
    #endregion

    #region PlayerSpectateOnDeathComponent
    /// <summary>
    /// PlayerSpectateOnDeathComponent slot. It is private and written only through the ref.
    /// </summary>
    private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
    public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
    }
    #endregion

    #region PlayerTeleportEffectComponent
    /// <summary>
    /// PlayerTeleportEffectComponent slot, separate from InteractableTeleporterComponent.
    /// </summary>
    private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
    public PlayerTeleportEffectComponent PlayerTeleportEffectComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
    }
    #endregion

    #region PlayerToastComponent
    /// <summary>
    /// PlayerToastComponent storage, reachable only through its getter.
    /// </summary>
    private PlayerToastComponent __internalPlayerToastComponent;
    public PlayerToastComponent PlayerToastComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
    }
    #endregion

    #region PlayerUnconsciousComponent
    private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
    /// <summary>
    /// PlayerUnconsciousComponent getter. InteractableSetUnconsciousComponent below resolves
    /// through a different key.
    /// </summary>
    public PlayerUnconsciousComponent PlayerUnconsciousComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
    }
    #endregion

    #region ProceduralCaveComponent
    /// <summary>
    /// ProceduralCaveComponent slot, handed by ref to the helper.
    /// </summary>
    private ProceduralCaveComponent __internalProceduralCaveComponent;
    public ProceduralCaveComponent ProceduralCaveComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
    }
    #endregion

    #region ProjectileRagdollComponent
    /// <summary>
    /// ProjectileRagdollComponent slot. RagdollComponent further down has its own field.
    /// </summary>
    private ProjectileRagdollComponent __internalProjectileRagdollComponent;
    public ProjectileRagdollComponent ProjectileRagdollComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
    }
    #endregion

    #region PuppyColorComponent
    /// <summary>
    /// PuppyColorComponent storage. No line here assigns it by name.
    /// </summary>
    private PuppyColorComponent __internalPuppyColorComponent;
    public PuppyColorComponent PuppyColorComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
    }
    #endregion

    #region RagdollComponent
    private RagdollComponent __internalRagdollComponent;
    /// <summary>
    /// RagdollComponent accessor, keyed by ComponentType.RagdollComponent.
    /// </summary>
    public RagdollComponent RagdollComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
    }
    #endregion

    #region RandomBarkComponent
    /// <summary>
    /// RandomBarkComponent slot, independent of DogBarkComponent.
    /// </summary>
    private RandomBarkComponent __internalRandomBarkComponent;
    public RandomBarkComponent RandomBarkComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
    }
    #endregion

    #region RandomScaleSeedPositionComponent
    /// <summary>
    /// RandomScaleSeedPositionComponent slot. It holds its type's default until written through the
    /// ref.
    /// </summary>
    private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
    public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
    }
    #endregion

    #region ReviveOnKillComponent
    /// <summary>
    /// ReviveOnKillComponent storage, separate from HealOnKillComponent.
    /// </summary>
    private ReviveOnKillComponent __internalReviveOnKillComponent;
    public ReviveOnKillComponent ReviveOnKillComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
    }
    #endregion

    #region RotateComponent
    private RotateComponent __internalRotateComponent;
    /// <summary>
    /// RotateComponent getter. RotateHolderComponent further down uses a different slot and key.
    /// </summary>
    public RotateComponent RotateComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);
    }
    #endregion

    #region ScreenshotComponent
    /// <summary>
    /// ScreenshotComponent slot. It is private and reached only through its property.
    /// </summary>
    private ScreenshotComponent __internalScreenshotComponent;
    public ScreenshotComponent ScreenshotComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
    }
    #endregion

    #region SetShaderParamOnCompatibilityRendererComponent
    /// <summary>
    /// SetShaderParamOnCompatibilityRendererComponent slot, another CompatibilityRenderer slot with
    /// its own key.
    /// </summary>
    private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
    public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
    }
    #endregion

    #region ShakeComponent
    /// <summary>
    /// ShakeComponent storage, distinct from CameraShakeComponent.
    /// </summary>
    private ShakeComponent __internalShakeComponent;
    public ShakeComponent ShakeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
    }
    #endregion

    #region ShowRandomMeshComponent
    private ShowRandomMeshComponent __internalShowRandomMeshComponent;
    /// <summary>
    /// ShowRandomMeshComponent accessor, which passes the slot by ref on each read.
    /// </summary>
    public ShowRandomMeshComponent ShowRandomMeshComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
    }
    #endregion

    #region SpawnEntityOnDeathComponent
    /// <summary>
    /// SpawnEntityOnDeathComponent slot. SpawnGoldOnDeathComponent next to it is separate.
    /// </summary>
    private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
    public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
    }
    #endregion

    #region SpawnGoldOnDeathComponent
    /// <summary>
    /// SpawnGoldOnDeathComponent storage, written only through the getter's ref.
    /// </summary>
    private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
    public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
    }
    #endregion

    #region SpawnGrenadesOnExplosionComponent
    /// <summary>
    /// SpawnGrenadesOnExplosionComponent slot. It keeps its type's default until the helper assigns
    /// it.
    /// </summary>
    private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
    public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
    }
    #endregion

    #region SpittingEnemyComponent
    private SpittingEnemyComponent __internalSpittingEnemyComponent;
    /// <summary>
    /// SpittingEnemyComponent getter, resolved with this entity as owner.
    /// </summary>
    public SpittingEnemyComponent SpittingEnemyComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
    }
    #endregion

    #region StickyComponent
    /// <summary>
    /// StickyComponent slot, private to this class.
    /// </summary>
    private StickyComponent __internalStickyComponent;
    public StickyComponent StickyComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);
    }
    #endregion

    #region StunAreaComponent
    /// <summary>
    /// StunAreaComponent storage, passed by ref from its getter.
    /// </summary>
    private StunAreaComponent __internalStunAreaComponent;
    public StunAreaComponent StunAreaComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
    }
    #endregion

    #region TalkAnimationBlendComponent
    /// <summary>
    /// TalkAnimationBlendComponent slot. PlayerAnimationComponent resolves through its own key.
    /// </summary>
    private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
    public TalkAnimationBlendComponent TalkAnimationBlendComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
    }
    #endregion

    #region ThrowFlareComponent
    private ThrowFlareComponent __internalThrowFlareComponent;
    /// <summary>
    /// ThrowFlareComponent accessor. InteractableFlareComponent below has a different slot.
    /// </summary>
    public ThrowFlareComponent ThrowFlareComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
    }
    #endregion

    #region TrackerHatNumberComponent
    /// <summary>
    /// TrackerHatNumberComponent slot. No line here writes it by name.
    /// </summary>
    private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
    public TrackerHatNumberComponent TrackerHatNumberComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
    }
    #endregion

    #region TreasureComponent
    /// <summary>
    /// TreasureComponent storage, separate from InteractableTreasureChestComponent.
    /// </summary>
    private TreasureComponent __internalTreasureComponent;
    public TreasureComponent TreasureComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
    }
    #endregion

    #region VoxelFieldComponent
    /// <summary>
    /// VoxelFieldComponent slot. VoxelFieldInstance near the end of the class is a different slot
    /// with its own key.
    /// </summary>
    private VoxelFieldComponent __internalVoxelFieldComponent;
    public VoxelFieldComponent VoxelFieldComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
    }
    #endregion

    #region WaterBubbleComponent
    private WaterBubbleComponent __internalWaterBubbleComponent;
    /// <summary>
    /// WaterBubbleComponent getter, which makes one helper call and does nothing else.
    /// </summary>
    public WaterBubbleComponent WaterBubbleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
    }
    #endregion

    #region WinGameOnDeathComponent
    /// <summary>
    /// WinGameOnDeathComponent slot. InteractableWinComponent resolves through a different key.
    /// </summary>
    private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
    public WinGameOnDeathComponent WinGameOnDeathComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
    }
    #endregion

    #region WorldEnvironmentBlendComponent
    /// <summary>
    /// WorldEnvironmentBlendComponent storage. WorldEnvironmentSettingsComponent next to it is
    /// independent.
    /// </summary>
    private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
    public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
    }
    #endregion

    #region WorldEnvironmentSettingsComponent
    /// <summary>
    /// WorldEnvironmentSettingsComponent slot, written only through the ref.
    /// </summary>
    private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
    public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
    }
    #endregion

    #region WormMovementComponent
    private WormMovementComponent __internalWormMovementComponent;
    /// <summary>
    /// WormMovementComponent accessor, keyed by ComponentType.WormMovementComponent.
    /// </summary>
    public WormMovementComponent WormMovementComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
    }
    #endregion

    #region WormSpawnComponent
    /// <summary>
    /// WormSpawnComponent slot, separate from WormMovementComponent.
    /// </summary>
    private WormSpawnComponent __internalWormSpawnComponent;
    public WormSpawnComponent WormSpawnComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
    }
    #endregion

    #region ZiplineComponent
    /// <summary>
    /// ZiplineComponent storage. ZiplineUserComponent and InteractableZiplineLauncherComponent have
    /// their own slots.
    /// </summary>
    private ZiplineComponent __internalZiplineComponent;
    public ZiplineComponent ZiplineComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
    }
    #endregion

    #region ZiplineUserComponent
    private ZiplineUserComponent __internalZiplineUserComponent;
    /// <summary>
    /// ZiplineUserComponent getter, resolved on every read rather than held by the property.
    /// </summary>
    public ZiplineUserComponent ZiplineUserComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
    }
    #endregion

    #region InteractableColliderTrackingComponent
    /// <summary>
    /// InteractableColliderTrackingComponent slot. It keeps its type's default until the helper
    /// writes it.
    /// </summary>
    private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
    public InteractableColliderTrackingComponent InteractableColliderTrackingComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
    }
    #endregion

    #region InteractableComponent
    /// <summary>
    /// InteractableComponent slot. The many Interactable-prefixed slots each use their own key and
    /// do not share this field.
    /// </summary>
    private InteractableComponent __internalInteractableComponent;
    public InteractableComponent InteractableComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
    }
    #endregion

    #region InteractableHolderComponent
    /// <summary>
    /// InteractableHolderComponent storage, passed by ref from its getter.
    /// </summary>
    private InteractableHolderComponent __internalInteractableHolderComponent;
    public InteractableHolderComponent InteractableHolderComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
    }
    #endregion

    #region GenerateBlobOnContactComponent
    private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
    /// <summary>
    /// GenerateBlobOnContactComponent accessor. It does no check of its own on what GetComponentRef
    /// returns.
    /// </summary>
    public GenerateBlobOnContactComponent GenerateBlobOnContactComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
    }
    #endregion

    #region GenerateBridgeTrajectoryComponent
    /// <summary>
    /// GenerateBridgeTrajectoryComponent slot, private and written only through the ref.
    /// </summary>
    private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
    public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
    }
    #endregion

    #region GenerateSpikeOnBounceComponent
    /// <summary>
    /// GenerateSpikeOnBounceComponent slot. SpawnMeshOnBounceComponent below uses a different key.
    /// </summary>
    private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
    public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
    }
    #endregion

    #region InteractableActivateFreezeBootComponent
    /// <summary>
    /// InteractableActivateFreezeBootComponent storage. No line here assigns it directly.
    /// </summary>
    private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
    public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
    }
    #endregion

    #region InteractableBatHornComponent
    private InteractableBatHornComponent __internalInteractableBatHornComponent;
    /// <summary>
    /// InteractableBatHornComponent getter, keyed by ComponentType.InteractableBatHornComponent.
    /// </summary>
    public InteractableBatHornComponent InteractableBatHornComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
    }
    #endregion

    #region InteractableBatteryComponent
    /// <summary>
    /// InteractableBatteryComponent slot, handed by ref to EcsHelper.GetComponentRef.
    /// </summary>
    private InteractableBatteryComponent __internalInteractableBatteryComponent;
    public InteractableBatteryComponent InteractableBatteryComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
    }
    #endregion

    #region InteractableCameraComponent
    /// <summary>
    /// InteractableCameraComponent slot, separate from PlayerCameraComponent.
    /// </summary>
    private InteractableCameraComponent __internalInteractableCameraComponent;
    public InteractableCameraComponent InteractableCameraComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
    }
    #endregion

    #region InteractableCrownComponent
    /// <summary>
    /// InteractableCrownComponent storage. It holds its type's default until written through the
    /// ref.
    /// </summary>
    private InteractableCrownComponent __internalInteractableCrownComponent;
    public InteractableCrownComponent InteractableCrownComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
    }
    #endregion

    #region InteractableDogHoleComponent
    private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
    /// <summary>
    /// InteractableDogHoleComponent accessor, which makes a single helper call.
    /// </summary>
    public InteractableDogHoleComponent InteractableDogHoleComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
    }
    #endregion

    #region InteractableDogPoopComponent
    /// <summary>
    /// InteractableDogPoopComponent slot. It is private and reachable only through its property.
    /// </summary>
    private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
    public InteractableDogPoopComponent InteractableDogPoopComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
    }
    #endregion

    #region InteractableDrillerComponent
    /// <summary>
    /// InteractableDrillerComponent slot. InteractableStartDrillerComponent and
    /// InteractableDrillLauncherComponent have their own.
    /// </summary>
    private InteractableDrillerComponent __internalInteractableDrillerComponent;
    public InteractableDrillerComponent InteractableDrillerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
    }
    #endregion

    #region InteractableDrillLauncherComponent
    /// <summary>
    /// InteractableDrillLauncherComponent storage, passed by ref on each read.
    /// </summary>
    private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
    public InteractableDrillLauncherComponent InteractableDrillLauncherComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
    }
    #endregion

    #region InteractableExtractorComponent
    private InteractableExtractorComponent __internalInteractableExtractorComponent;
    /// <summary>
    /// InteractableExtractorComponent getter, resolved with this entity and its matching key.
    /// </summary>
    public InteractableExtractorComponent InteractableExtractorComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
    }
    #endregion

    #region InteractableFeedFoodToPlayer
    /// <summary>
    /// Field for InteractableFeedFoodToPlayer, a type without the Component suffix that still uses
    /// the same GetComponentRef lookup.
    /// </summary>
    private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
    public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
    }
    #endregion

    #region InteractableFireworksComponent
    /// <summary>
    /// InteractableFireworksComponent slot, written only through the ref.
    /// </summary>
    private InteractableFireworksComponent __internalInteractableFireworksComponent;
    public InteractableFireworksComponent InteractableFireworksComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
    }
    #endregion

    #region InteractableFlareComponent
    /// <summary>
    /// InteractableFlareComponent storage, distinct from ThrowFlareComponent.
    /// </summary>
    private InteractableFlareComponent __internalInteractableFlareComponent;
    public InteractableFlareComponent InteractableFlareComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
    }
    #endregion

    #region InteractableFoodVoiceModifierComponent
    private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
    /// <summary>
    /// InteractableFoodVoiceModifierComponent accessor. It adds no logic beyond the helper call.
    /// </summary>
    public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
    }
    #endregion

    #region InteractableGravityModifierComponent
    /// <summary>
    /// InteractableGravityModifierComponent slot, separate from InteractableGravityComponent.
    /// </summary>
    private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
    public InteractableGravityModifierComponent InteractableGravityModifierComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
    }
    #endregion

    #region InteractableGrenadeComponent
    /// <summary>
    /// InteractableGrenadeComponent slot. It keeps its type's default until the helper assigns it.
    /// </summary>
    private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
    public InteractableGrenadeComponent InteractableGrenadeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
    }
    #endregion

    #region InteractableGunComponent
    private InteractableGunComponent __internalInteractableGunComponent;
    /// <summary>
    /// InteractableGunComponent getter. InteractableLaserGunComponent resolves through a different
    /// key.
    /// </summary>
    public InteractableGunComponent InteractableGunComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
    }
    #endregion

    #region InteractableHealthPotionComponent
    /// <summary>
    /// InteractableHealthPotionComponent storage, private to this class.
    /// </summary>
    private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
    public InteractableHealthPotionComponent InteractableHealthPotionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
    }
    #endregion

    #region InteractableLaserGunComponent
    /// <summary>
    /// InteractableLaserGunComponent slot, handed by ref from its getter.
    /// </summary>
    private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
    public InteractableLaserGunComponent InteractableLaserGunComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
    }
    #endregion

    #region InteractableLoadLevelComponent
    /// <summary>
    /// InteractableLoadLevelComponent slot, independent of LoadLevelVolumeComponent.
    /// </summary>
    private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
    public InteractableLoadLevelComponent InteractableLoadLevelComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
    }
    #endregion

    #region InteractableMegaphoneComponent
    private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
    /// <summary>
    /// InteractableMegaphoneComponent accessor, keyed by
    /// ComponentType.InteractableMegaphoneComponent.
    /// </summary>
    public InteractableMegaphoneComponent InteractableMegaphoneComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
    }
    #endregion

    #region InteractablePickupItemComponent
    /// <summary>
    /// InteractablePickupItemComponent storage. PickupItemOnDeathComponent has its own slot.
    /// </summary>
    private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
    public InteractablePickupItemComponent InteractablePickupItemComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
    }
    #endregion

    #region InteractablePlaySoundComponent
    /// <summary>
    /// InteractablePlaySoundComponent slot, written only through the ref.
    /// </summary>
    private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
    public InteractablePlaySoundComponent InteractablePlaySoundComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
    }
    #endregion

    #region InteractableReviveAllComponent
    /// <summary>
    /// InteractableReviveAllComponent slot. No line here assigns it by name.
    /// </summary>
    private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
    public InteractableReviveAllComponent InteractableReviveAllComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
    }
    #endregion

    #region InteractableSetUnconsciousComponent
    private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
    /// <summary>
    /// InteractableSetUnconsciousComponent getter, which makes one call to the helper on every
    /// read.
    /// </summary>
    public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
    }
    #endregion

    #region InteractableShowCharacterEditorComponent
    /// <summary>
    /// InteractableShowCharacterEditorComponent storage. It keeps its type's default until written.
    /// </summary>
    private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
    public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
    }
    #endregion

    #region InteractableShowGameCustomizerComponent
    /// <summary>
    /// InteractableShowGameCustomizerComponent slot, passed by ref from its getter.
    /// </summary>
    private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
    public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
    }
    #endregion

    #region InteractableShowInviteOverlayComponent
    /// <summary>
    /// InteractableShowInviteOverlayComponent slot. It is private and reached only through its
    /// property.
    /// </summary>
    private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
    public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
    }
    #endregion

    #region InteractableSpawnerComponent
    private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
    /// <summary>
    /// InteractableSpawnerComponent accessor, separate from EnemySpawnerComponent.
    /// </summary>
    public InteractableSpawnerComponent InteractableSpawnerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
    }
    #endregion

    #region InteractableStartDrillerComponent
    /// <summary>
    /// InteractableStartDrillerComponent storage, written only through the ref.
    /// </summary>
    private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
    public InteractableStartDrillerComponent InteractableStartDrillerComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
    }
    #endregion

    #region InteractableTeleporterComponent
    /// <summary>
    /// InteractableTeleporterComponent slot. PlayerTeleportEffectComponent resolves through a
    /// different key.
    /// </summary>
    private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
    public InteractableTeleporterComponent InteractableTeleporterComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
    }
    #endregion

    #region InteractableThumperComponent
    private InteractableThumperComponent __internalInteractableThumperComponent;
    /// <summary>
    /// InteractableThumperComponent getter, resolved with this entity as owner.
    /// </summary>
    public InteractableThumperComponent InteractableThumperComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
    }
    #endregion

    #region InteractableTreasureChestComponent
    /// <summary>
    /// InteractableTreasureChestComponent slot, separate from TreasureComponent.
    /// </summary>
    private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
    public InteractableTreasureChestComponent InteractableTreasureChestComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
    }
    #endregion

    #region InteractableUnlockDogBallAchievementComponent
    /// <summary>
    /// InteractableUnlockDogBallAchievementComponent storage. Its long name must match in the
    /// field, the property and the key.
    /// </summary>
    private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
    public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
    }
    #endregion

    #region InteractableVendingMachineComponent
    /// <summary>
    /// InteractableVendingMachineComponent slot. It holds its type's default until the helper
    /// writes it.
    /// </summary>
    private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
    public InteractableVendingMachineComponent InteractableVendingMachineComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
    }
    #endregion

    #region InteractableWinComponent
    private InteractableWinComponent __internalInteractableWinComponent;
    /// <summary>
    /// InteractableWinComponent accessor. WinGameOnDeathComponent uses a different slot.
    /// </summary>
    public InteractableWinComponent InteractableWinComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
    }
    #endregion

    #region InteractableZiplineLauncherComponent
    /// <summary>
    /// InteractableZiplineLauncherComponent slot, independent of ZiplineComponent.
    /// </summary>
    private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
    public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
    }
    #endregion

    #region InverseExplosionSnakeComponent
    /// <summary>
    /// InverseExplosionSnakeComponent storage, handed by ref to the helper.
    /// </summary>
    private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
    public InverseExplosionSnakeComponent InverseExplosionSnakeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
    }
    #endregion

    #region SpawnMeshOnBounceComponent
    /// <summary>
    /// SpawnMeshOnBounceComponent slot, written only through the ref in its getter.
    /// </summary>
    private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
    public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
    }
    #endregion

    #region InteractionComponent
    private InteractionComponent __internalInteractionComponent;
    /// <summary>
    /// InteractionComponent getter. It is a different key from InteractableComponent despite the
    /// similar name.
    /// </summary>
    public InteractionComponent InteractionComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
    }
    #endregion

    #region NetworkTransformComponent
    /// <summary>
    /// NetworkTransformComponent slot, separate from NetworkComponent and the other
    /// Network-prefixed slots.
    /// </summary>
    private NetworkTransformComponent __internalNetworkTransformComponent;
    public NetworkTransformComponent NetworkTransformComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
    }
    #endregion

    #region RotateHolderComponent
    /// <summary>
    /// RotateHolderComponent storage, distinct from RotateComponent.
    /// </summary>
    private RotateHolderComponent __internalRotateHolderComponent;
    public RotateHolderComponent RotateHolderComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
    }
    #endregion

    #region ChunkEntityComponent
    private ChunkEntityComponent __internalChunkEntityComponent;
    /// <summary>
    /// ChunkEntityComponent accessor, keyed by ComponentType.ChunkEntityComponent.
    /// </summary>
    public ChunkEntityComponent ChunkEntityComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
    }
    #endregion

    #region ChunkLoaderComponent
    /// <summary>
    /// ChunkLoaderComponent slot, separate from ChunkEntityComponent and
    /// ChunkPhysicsObjectComponent.
    /// </summary>
    private ChunkLoaderComponent __internalChunkLoaderComponent;
    public ChunkLoaderComponent ChunkLoaderComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
    }
    #endregion

    #region VoxelFieldInstance
    /// <summary>
    /// Field for VoxelFieldInstance, which lacks the Component suffix but is keyed like the rest,
    /// and is independent of VoxelFieldComponent.
    /// </summary>
    private VoxelFieldInstance __internalVoxelFieldInstance;
    public VoxelFieldInstance VoxelFieldInstance
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
    }
    #endregion

    #region TestComponent
    /// <summary>
    /// TestComponent slot. Like every slot here, it is reached only through its getter's ref.
    /// </summary>
    private TestComponent __internalTestComponent;
    public TestComponent TestComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
    }
    #endregion

    #region StatsRuntimeComponent
    private StatsRuntimeComponent __internalStatsRuntimeComponent;
    /// <summary>
    /// StatsRuntimeComponent getter, the last accessor before the lifecycle hooks.
    /// </summary>
    public StatsRuntimeComponent StatsRuntimeComponent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
    }
    #endregion

    #region Lifecycle
    /// <summary>
    /// Godot calls _Notification for each engine notification, such as ready or deletion. The
    /// override forwards every code unchanged to ProcessNotification, so this entity's handling
    /// lives in one place.
    /// </summary>
    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        // Always reports LifecycleUpdateType.None. It reads no state, so the answer is the same
        // for every instance and at every moment.
        return LifecycleUpdateType.None;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        // Passes this instance as both of the first two arguments, plus the raw notification code.
        // What each code triggers is decided inside LifecycleHelper, not here.
        LifecycleHelper.ProcessNotification(this, this, what);
    }
    #endregion
}
