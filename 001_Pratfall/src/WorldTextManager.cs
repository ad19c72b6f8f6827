/*
 * Shows short-lived floating text in the 3D world and carries the plumbing the node needs as an
 * IEntity. ShowText finds the active world root through LevelManager and builds a billboarded
 * Label3D under it. It then hands Job.Create a closure for that label, which adds up elapsed time,
 * moves the label upward on each step and frees it once the total reaches the requested duration.
 * A static Instance, set when the node enters the scene tree, is the shared handle other code
 * reaches the node through, so it holds a value only after that entry. The IEntity region pairs
 * each private component field with a public property that passes the field by reference, the
 * entity and a ComponentType key to EcsHelper.GetComponentRef.
 */
using System.ComponentModel;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class WorldTextManager : Node, IEntity
{
    /// <summary>
    /// Shared handle filled in by _EnterTree. It stays null until some WorldTextManager enters the
    /// tree. If several enter, the one that entered last is the one stored. Nothing in this file
    /// clears it again.
    /// </summary>
    public static WorldTextManager Instance;
    
    /// <summary>
    /// Runs when Godot adds the node to the scene tree. That can happen more than once if the node
    /// is removed and added again, and each time Instance is pointed back at this node.
    /// </summary>
    public override void _EnterTree()
    {
        // Keeps the base class's tree-entry handling, and runs it before the instance is
        // published.
        base._EnterTree();
        // The assignment has no condition, so a second manager entering the tree replaces the
        // first in Instance instead of being refused.
        Instance = this;
    }

    /// <summary>
    /// Spawns one floating label at a world position. duration and upSpeed use the same time unit
    /// as the step d the job passes in, because the callback adds d to a running total and also
    /// multiplies it by upSpeed. With the defaults and steps of 0.5, the total reaches 0.5, 1.0 and
    /// 1.5 on the first three steps, and each step moves the label 0.5 * 0.3 = 0.15 up. On the
    /// fourth step the total hits 2.0 and the label is freed without moving, so it rises 0.45 in
    /// all.
    /// </summary>
    public void ShowText(Vector3 position, string text, Color color, float duration = 2f, float upSpeed = 0.3f)
    {
        // Without an active world root there is nowhere to attach the label, so the call returns
        // quietly. No label is built, no job is started, and the caller gets no sign that nothing
        // was shown.
        if (LevelManager.GetActiveWorldRoot(out var parent) == false)
        {
            return;
        }

        // Every call makes a new Label3D, so overlapping calls give separate labels, each with its
        // own timer and its own rise.
        var label = new Label3D();
        // The text is shown as given. An empty string still creates a label and a job that runs
        // for the full duration.
        label.Text = text;
        // Modulate tints the whole label with the given colour, alpha included. A colour with
        // alpha 0 therefore gives a label that cannot be seen but still lives for the full
        // duration.
        label.Modulate = color;
        // With billboard mode enabled the label turns to face the camera, so the text stays
        // readable from any angle without this code rotating it.
        label.Billboard = BaseMaterial3D.BillboardModeEnum.Enabled;
        // The label becomes a child of the world root, so it lives inside that root's subtree, and
        // freeing the root also frees the label.
        parent.AddChild(label);
        // The global position is set after AddChild, so the world position is applied with the
        // label already placed under its parent and converted through the parent's transform.
        label.GlobalPosition = position;
        {
            // The running total is a local captured by the lambda below, so each call keeps its
            // own elapsed time. It is a double, and the step is only cast to float where it meets
            // vector maths.
            var totalTime = 0d;
            // The job's update callback holds all of the label's timing. It receives the job
            // handle j and the step d, and after this method returns it is the only code that
            // moves or frees the label.
            Job.Create(new Job.JobUpdate((j, d) =>
            {
                // Elapsed time is added before the check, so the step that crosses the duration
                // counts toward it and ends the label on that same step.
                totalTime += d;
                // The comparison uses >=, so reaching the duration exactly also ends the label. A
                // duration of zero or less ends it on the first step, before it has moved at all.
                if (totalTime >= duration)
                {
                    // QueueFree defers deletion to the end of the current frame, so the label is
                    // not destroyed while this callback is still running.
                    label.QueueFree();
                    // Marks the job finished through its handle, which is passed by reference as
                    // Job.Complete's signature requires.
                    Job.Complete(ref j);
                    // Returning right away skips the upward move below, so the final step does not
                    // shift a node that is already queued for deletion.
                    return;
                }

                // Vector3.Up is world up (0, 1, 0) and the change is applied to GlobalPosition, so
                // the label rises straight up in world space however its parent is rotated. The
                // step is cast to float because Vector3 components are float. With upSpeed 0.3 and
                // a step of 0.016, the label moves 0.0048 up on that step.
                label.GlobalPosition += Vector3.Up * (float)d * upSpeed;
            }));
        }
    }
    
#region IEntity
	// auto-generated components
	private NetworkComponent __internalNetworkComponent;
	/// <summary>
	/// Backing store that ContactListenerComponent below passes by reference. In this file, every
	/// private field in this region starts at its type's default value and is touched only through
	/// its matching link property.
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
	/// <summary>
	/// PlayerCosmeticsComponent sits between fields with other prefixes, but position in this list
	/// carries no meaning here. Each field is tied to its property by name alone.
	/// </summary>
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
	/// <summary>
	/// This type has no Component suffix. It still follows the same scheme: the field name is the
	/// type name with the __internal prefix, and the property and the ComponentType member reuse
	/// the type name unchanged.
	/// </summary>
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
	/// <summary>
	/// Another type name without the suffix. Its link property further down is written the same way
	/// as all the others.
	/// </summary>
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
	/// <summary>
	/// VoxelFieldInstance also breaks the suffix pattern but is stored and linked the same way as
	/// the component fields around it.
	/// </summary>
	private VoxelFieldInstance __internalVoxelFieldInstance;
	private TestComponent __internalTestComponent;
	/// <summary>
	/// Last backing field. A new component needs a field here, a link property in the list below,
	/// and a ComponentType member with the same name for that property to pass.
	/// </summary>
	private StatsRuntimeComponent __internalStatsRuntimeComponent;

	// auto-generated component links
	public NetworkComponent NetworkComponent => EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
	/// <summary>
	/// Each link property is expression-bodied, so every read calls EcsHelper.GetComponentRef
	/// again. It passes the backing field by reference, which lets the helper read and assign it,
	/// together with this entity and the ComponentType member that names the same type.
	/// </summary>
	public ContactListenerComponent ContactListenerComponent => EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
	/// <summary>
	/// The three names on a link line must agree. Copying a line and editing only some of them
	/// would tie the property to the wrong field or the wrong key.
	/// </summary>
	public GameplayTagComponent GameplayTagComponent => EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
	public AlignWithVelocityComponent AlignWithVelocityComponent => EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent => EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
	public AudioPlayerComponent AudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
	public BatEatComponent BatEatComponent => EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
	public BatExplodeComponent BatExplodeComponent => EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
	public BatFlyingMovementComponent BatFlyingMovementComponent => EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
	public BatKickComponent BatKickComponent => EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
	public BiomeFlagPoleComponent BiomeFlagPoleComponent => EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent => EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
	public BossHealthComponent BossHealthComponent => EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
	public BuriedMineComponent BuriedMineComponent => EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
	public CameraShakeComponent CameraShakeComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
	public CameraShakeReceiverComponent CameraShakeReceiverComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent => EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent => EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
	public CheckpointStatueComponent CheckpointStatueComponent => EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent => EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
	public CloudRotationComponent CloudRotationComponent => EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
	public CollisionSoundComponent CollisionSoundComponent => EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
	public CoreDamageCrackComponent CoreDamageCrackComponent => EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
	public CoreDeathComponent CoreDeathComponent => EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
	public PlayerCosmeticsComponent PlayerCosmeticsComponent => EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
	public CrownFloatComponent CrownFloatComponent => EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
	public DeathComponent DeathComponent => EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);
	public DepthScoreComponent DepthScoreComponent => EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent => EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent => EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
	public DestroyOnDeathComponent DestroyOnDeathComponent => EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
	public DiggingMineComponent DiggingMineComponent => EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
	public DistanceLightComponent DistanceLightComponent => EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
	public DogBarkComponent DogBarkComponent => EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
	public EmissiveLightComponent EmissiveLightComponent => EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
	public EmoteComponent EmoteComponent => EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
	public EnableInteractableOnDugOut EnableInteractableOnDugOut => EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
	public EnemySpawnerComponent EnemySpawnerComponent => EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
	public ExplosionComponent ExplosionComponent => EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
	public ExplosionInstanceComponent ExplosionInstanceComponent => EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
	public ExplosionReceiverComponent ExplosionReceiverComponent => EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
	public FirstPersonMovementComponent FirstPersonMovementComponent => EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent => EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
	public FlickerLightSizeComponent FlickerLightSizeComponent => EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
	/// <summary>
	/// These properties have no setter and the fields are private, so in this file a backing field
	/// can change only through the reference handed to the helper.
	/// </summary>
	public GamemodeSignComponent GamemodeSignComponent => EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent => EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
	public GoblinMovementComponent GoblinMovementComponent => EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
	public GoblinSpawnComponent GoblinSpawnComponent => EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
	public GoldCoinComponent GoldCoinComponent => EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
	public HatFallPropellerComponent HatFallPropellerComponent => EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
	public HealOnKillComponent HealOnKillComponent => EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
	public HitPointsComponent HitPointsComponent => EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
	public HudMarkerComponent HudMarkerComponent => EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
	public IconComponent IconComponent => EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);
	public ImposterReplaceComponent ImposterReplaceComponent => EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
	public InteractableBounceComponent InteractableBounceComponent => EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent => EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
	public InteractableExplosionComponent InteractableExplosionComponent => EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
	public InteractableGravityComponent InteractableGravityComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent => EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
	public InteractableParticleComponent InteractableParticleComponent => EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
	public InteractableScaleCurveComponent InteractableScaleCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
	public InteractableSpinComponent InteractableSpinComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
	public InventoryComponent InventoryComponent => EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
	public KnockbackOnHitComponent KnockbackOnHitComponent => EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
	public LifetimeComponent LifetimeComponent => EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
	public LightBlinkComponent LightBlinkComponent => EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
	public LineComponent LineComponent => EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);
	public LoadLevelVolumeComponent LoadLevelVolumeComponent => EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
	public MeshRandomizerComponent MeshRandomizerComponent => EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
	public NetworkContactComponent NetworkContactComponent => EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent => EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
	public NetworkGroupComponent NetworkGroupComponent => EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent => EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
	public NodeRandomizerComponent NodeRandomizerComponent => EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
	public NoFallDamageAreaComponent NoFallDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
	public ParticleComponent ParticleComponent => EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
	public PickaxeHittableComponent PickaxeHittableComponent => EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
	public PickupItemOnDeathComponent PickupItemOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent => EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent => EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
	public PlayerAnimationComponent PlayerAnimationComponent => EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
	public PlayerCameraComponent PlayerCameraComponent => EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
	public PlayerCatchComponent PlayerCatchComponent => EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
	public PlayerCheckpointComponent PlayerCheckpointComponent => EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
	public PlayerCollisionComponent PlayerCollisionComponent => EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
	public PlayerContactDamageComponent PlayerContactDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
	public PlayerCrownComponent PlayerCrownComponent => EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
	public PlayerDamageAreaComponent PlayerDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
	public PlayerDistanceLightComponent PlayerDistanceLightComponent => EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
	/// <summary>
	/// Because each read repeats the helper call, code that uses a component many times in a row
	/// can hold the result in a local instead of reading the property again.
	/// </summary>
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent => EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
	public PlayerEmoteComponent PlayerEmoteComponent => EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
	public PlayerFallDamageComponent PlayerFallDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent => EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
	public PlayerHandSlotComponent PlayerHandSlotComponent => EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
	public PlayerHealthComponent PlayerHealthComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
	public PlayerHealthDrainComponent PlayerHealthDrainComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
	public PlayerHonkComponent PlayerHonkComponent => EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent => EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
	public PlayerLateJoinComponent PlayerLateJoinComponent => EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
	public PlayerMaterialBootComponent PlayerMaterialBootComponent => EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
	public PlayerMeshComponent PlayerMeshComponent => EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
	public PlayerMonitorComponent PlayerMonitorComponent => EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
	public PlayerMovementSoundComponent PlayerMovementSoundComponent => EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
	public PlayerPickaxeComponent PlayerPickaxeComponent => EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
	public PlayerPingingComponent PlayerPingingComponent => EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
	public PlayerProgressionComponent PlayerProgressionComponent => EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
	public PlayerReviveComponent PlayerReviveComponent => EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
	public PlayerSkeletonComponent PlayerSkeletonComponent => EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
	public PlayerSlideEffectComponent PlayerSlideEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
	public PlayerToastComponent PlayerToastComponent => EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
	public PlayerUnconsciousComponent PlayerUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
	public ProceduralCaveComponent ProceduralCaveComponent => EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
	public ProjectileRagdollComponent ProjectileRagdollComponent => EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
	public PuppyColorComponent PuppyColorComponent => EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
	public RagdollComponent RagdollComponent => EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
	public RandomBarkComponent RandomBarkComponent => EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent => EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
	public ReviveOnKillComponent ReviveOnKillComponent => EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
	public RotateComponent RotateComponent => EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);
	public ScreenshotComponent ScreenshotComponent => EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
	public ShakeComponent ShakeComponent => EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
	public ShowRandomMeshComponent ShowRandomMeshComponent => EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent => EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
	public SpittingEnemyComponent SpittingEnemyComponent => EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
	public StickyComponent StickyComponent => EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);
	public StunAreaComponent StunAreaComponent => EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
	public TalkAnimationBlendComponent TalkAnimationBlendComponent => EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
	public ThrowFlareComponent ThrowFlareComponent => EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
	public TrackerHatNumberComponent TrackerHatNumberComponent => EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
	public TreasureComponent TreasureComponent => EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
	public VoxelFieldComponent VoxelFieldComponent => EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
	public WaterBubbleComponent WaterBubbleComponent => EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
	public WinGameOnDeathComponent WinGameOnDeathComponent => EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
	/// <summary>
	/// Only getters are exposed, so callers cannot swap a component on this entity through these
	/// properties.
	/// </summary>
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
	public WormMovementComponent WormMovementComponent => EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
	public WormSpawnComponent WormSpawnComponent => EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
	public ZiplineComponent ZiplineComponent => EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
	public ZiplineUserComponent ZiplineUserComponent => EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent => EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
	public InteractableComponent InteractableComponent => EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
	public InteractableHolderComponent InteractableHolderComponent => EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent => EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent => EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent => EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent => EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
	public InteractableBatHornComponent InteractableBatHornComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
	public InteractableBatteryComponent InteractableBatteryComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
	public InteractableCameraComponent InteractableCameraComponent => EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
	public InteractableCrownComponent InteractableCrownComponent => EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
	public InteractableDogHoleComponent InteractableDogHoleComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
	public InteractableDogPoopComponent InteractableDogPoopComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
	public InteractableDrillerComponent InteractableDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
	public InteractableExtractorComponent InteractableExtractorComponent => EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer => EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
	public InteractableFireworksComponent InteractableFireworksComponent => EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
	public InteractableFlareComponent InteractableFlareComponent => EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
	public InteractableGravityModifierComponent InteractableGravityModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
	public InteractableGrenadeComponent InteractableGrenadeComponent => EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
	public InteractableGunComponent InteractableGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
	public InteractableHealthPotionComponent InteractableHealthPotionComponent => EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
	public InteractableLaserGunComponent InteractableLaserGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
	public InteractableLoadLevelComponent InteractableLoadLevelComponent => EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
	public InteractableMegaphoneComponent InteractableMegaphoneComponent => EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
	public InteractablePickupItemComponent InteractablePickupItemComponent => EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
	public InteractablePlaySoundComponent InteractablePlaySoundComponent => EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
	public InteractableReviveAllComponent InteractableReviveAllComponent => EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
	public InteractableSpawnerComponent InteractableSpawnerComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
	public InteractableStartDrillerComponent InteractableStartDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
	public InteractableTeleporterComponent InteractableTeleporterComponent => EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
	public InteractableThumperComponent InteractableThumperComponent => EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
	public InteractableTreasureChestComponent InteractableTreasureChestComponent => EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent => EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
	public InteractableVendingMachineComponent InteractableVendingMachineComponent => EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
	public InteractableWinComponent InteractableWinComponent => EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent => EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent => EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
	public InteractionComponent InteractionComponent => EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
	public NetworkTransformComponent NetworkTransformComponent => EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
	public RotateHolderComponent RotateHolderComponent => EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
	public ChunkEntityComponent ChunkEntityComponent => EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
	public ChunkLoaderComponent ChunkLoaderComponent => EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
	/// <summary>
	/// The VoxelFieldInstance link uses the suffix-free name for its property, its field and its
	/// ComponentType key, just like the Component-named lines.
	/// </summary>
	public VoxelFieldInstance VoxelFieldInstance => EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
	public TestComponent TestComponent => EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
	/// <summary>
	/// Last link, paired with the final backing field. The Components dictionary that follows is
	/// created once per entity, with IEntity.DefaultComponentsDictCapacity as its starting
	/// capacity.
	/// </summary>
	public StatsRuntimeComponent StatsRuntimeComponent => EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);

	// Init the dict with some padding so components can be added without resizing
	public System.Collections.Generic.Dictionary<int, IComponent> Components { get; } = new(IEntity.DefaultComponentsDictCapacity);
#endregion
}
