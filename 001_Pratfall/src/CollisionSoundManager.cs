/*
 * Keeps a table of collision sounds plus fallback clips for pickups, drops, collisions and errors,
 * and answers which table entry fits a pair of gameplay tags. Each manager assigns itself to the
 * static Instance when it enters the scene tree, so whichever entered last is the one other code
 * reaches there. GetSoundEntryFor scans the exported CollisionSounds array in order, accepts
 * either tag order, and returns null when nothing fits. Most of the class is entity plumbing for
 * IEntity: one getter per component kind, each calling EcsHelper.GetComponentRef with a private
 * field passed by reference, plus a per-instance Components dictionary keyed by int.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class CollisionSoundManager : Node, IEntity
{
	/// <summary>
	/// Table set in the inspector and scanned front to back by GetSoundEntryFor, so array order
	/// decides which entry wins when two entries cover the same pair, in either order. It must be
	/// assigned before the lookup runs, because a foreach over a null array throws
	/// NullReferenceException. An empty array is valid and makes every lookup return null.
	/// </summary>
	[Export]
	public CollisionSoundEntry[] CollisionSounds;

	/// <summary>
	/// Clip set in the inspector and read by other code straight off the manager, since it is a
	/// public field with no wrapper. If it is left empty in the inspector it holds null, and
	/// whatever reads it receives that null.
	/// </summary>
	[Export]
	public AudioClip GenericPickupSound;

	/// <summary>
	/// Same arrangement as the pickup clip: a public exported AudioClip whose value is whatever the
	/// scene stored, null if none was set. Assigning it from code at runtime changes it only for
	/// this manager instance, not for other managers or the saved scene.
	/// </summary>
	[Export]
	public AudioClip GenericDropSound;

	/// <summary>
	/// Typed AudioStream, the plain Godot audio resource, unlike its three sibling clips, which are
	/// typed AudioClip. Code that reads it therefore gets a Godot stream directly, and swapping it
	/// for an AudioClip would change the type every reader sees.
	/// </summary>
	[Export]
	public AudioStream GenericCollisionSound;

	/// <summary>
	/// Exported AudioClip with the same null-when-unset rule as the other generic clips. Reads from
	/// code see the inspector value until something assigns a new one.
	/// </summary>
	[Export]
	public AudioClip GenericErrorSound;

	/// <summary>
	/// Shared by every caller in the process. It stays null until some CollisionSoundManager runs
	/// _EnterTree. After that it points at the most recent manager to enter the tree, since each
	/// entry overwrites it. The shown code assigns it only in _EnterTree.
	/// </summary>
	public static CollisionSoundManager Instance;

	/// <summary>
	/// Seven tags in a fixed order: Wood, Metal, None, Sand, Stone, Organic and Glass. The field is
	/// per instance and not exported, so each manager gets its own array built at construction, and
	/// the inspector cannot change it. Code that indexes it depends on this order; inserting a tag
	/// in the middle shifts the index of every tag after it.
	/// </summary>
	public GameplayTag[] MaterialTags = new GameplayTag[]{GameplayTags.Material_Wood, GameplayTags.Material_Metal, GameplayTags.Material_None,
		GameplayTags.Material_Sand, GameplayTags.Material_Stone, GameplayTags.Material_Organic, GameplayTags.Material_Glass };

    /// <summary>
    /// Godot calls this each time the node is added to the scene tree. That happens before _Ready
    /// and runs again on every re-entry, so a manager that is removed and re-added reclaims
    /// Instance at that point.
    /// </summary>
    public override void _EnterTree()
    {
		// Runs the Node base behaviour first and only then publishes this manager. Any logic added
		// here that must run before the manager becomes visible through Instance belongs between
		// these two lines.
		base._EnterTree();
		// Last writer wins. With two managers in the tree, Instance names the one that entered
		// later. Readers that cached the earlier reference keep it, because only the static field
		// is replaced.
		Instance = this;
	}

    /// <summary>
    /// Looks up the entry for an unordered pair of tags and returns the first match in
    /// CollisionSounds order, or null. Example: with entries [(Wood, Metal), (Stone, Stone)], the
    /// call (Metal, Wood) matches the first entry through the swapped comparison, (Stone, Stone)
    /// matches the second, and (Stone, Glass) falls through to null. Callers must handle that null,
    /// for example by falling back to GenericCollisionSound.
    /// </summary>
    public CollisionSoundEntry GetSoundEntryFor(GameplayTag tag1, GameplayTag tag2)
	{
		// A linear scan, so cost grows with the table length and every lookup walks it again from
		// the start. The array is iterated as it stands at call time, so changes made in the
		// inspector or from code apply to the next call.
		foreach(var soundEntry in CollisionSounds)
		{
			// Tests both orientations, which makes the lookup symmetric: a single (Wood, Metal)
			// entry also serves the (Metal, Wood) query, so one entry per pair is enough. Tags are
			// compared with ==, so the result follows whatever equality GameplayTag defines for
			// that operator. An entry whose two tags are equal matches only when both arguments
			// are that same tag.
			if ((soundEntry.Tag1 == tag1 && soundEntry.Tag2 == tag2)||(soundEntry.Tag1 == tag2 && soundEntry.Tag2 == tag1))
			{
				// Returns immediately, so any later entry for the same pair is never reached.
				// Duplicates in the table are harmless, but only the first one takes effect.
				return soundEntry;
			}
		}
		// Reached both for an empty table and when no entry covers the pair. A null tag argument
		// matches only entries whose stored tag also compares equal to null under ==.
		return null;
	}


	#region IComponent
	/// <summary>
	/// Every accessor in this region follows one pattern. A getter-only property calls
	/// EcsHelper.GetComponentRef and passes the private field declared just below it by ref, the
	/// manager itself as this, and the ComponentType member with the same name. The property adds
	/// no logic of its own, so what it returns is decided entirely by the helper's handling of
	/// these arguments.
	/// </summary>
	public NetworkComponent NetworkComponent
	{
		get
		{
			// The field is passed by ref, so if the helper assigns it, the value is stored in this
			// manager's own field rather than in a copy. Every later read then hands that stored
			// value back to the helper.
			return EcsHelper.GetComponentRef<NetworkComponent>(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);
		}
	}

	/// <summary>
	/// Private backing slot named __internal followed by the property name. It holds its type's
	/// default value until something writes it, and in the shown code it is touched only through
	/// the ref in the getter above. Because it is not exported, Godot does not save it with the
	/// scene.
	/// </summary>
	private NetworkComponent __internalNetworkComponent;
	/// <summary>
	/// A ref argument must match the parameter type exactly, so the generic argument, the declared
	/// type of __internalContactListenerComponent and the property type must all be
	/// ContactListenerComponent. If any one of them changes alone, this accessor stops compiling.
	/// </summary>
	public ContactListenerComponent ContactListenerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ContactListenerComponent>(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);
		}
	}

	private ContactListenerComponent __internalContactListenerComponent;
	/// <summary>
	/// The property and its type share the name GameplayTagComponent. C# resolves this by context:
	/// inside the generic brackets the name means the type, and as a member access it means this
	/// property. That is why the matching names here do not clash.
	/// </summary>
	public GameplayTagComponent GameplayTagComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GameplayTagComponent>(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);
		}
	}

	private GameplayTagComponent __internalGameplayTagComponent;
	/// <summary>
	/// There is no setter, so code outside this class can read AlignWithVelocityComponent but
	/// cannot assign it. The only write path in the shown code is the helper, through the ref
	/// argument.
	/// </summary>
	public AlignWithVelocityComponent AlignWithVelocityComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<AlignWithVelocityComponent>(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);
		}
	}

	private AlignWithVelocityComponent __internalAlignWithVelocityComponent;
	/// <summary>
	/// The getter calls the helper on every read and keeps nothing in a local of its own. Code that
	/// reads AnimationTreePhysicsTickComponent many times in a tight loop can copy it once into a
	/// local to avoid repeating the call.
	/// </summary>
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<AnimationTreePhysicsTickComponent>(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);
		}
	}

	private AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent;
	/// <summary>
	/// Three names must stay in step here: the AudioPlayerComponent type argument, the
	/// __internalAudioPlayerComponent field and ComponentType.AudioPlayerComponent. Adding a new
	/// component kind means adding a property and field in this shape together with a matching
	/// ComponentType member.
	/// </summary>
	public AudioPlayerComponent AudioPlayerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<AudioPlayerComponent>(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);
		}
	}

	private AudioPlayerComponent __internalAudioPlayerComponent;
	/// <summary>
	/// These are instance members, so each manager has its own BatEatComponent field, separate from
	/// the static Instance. Reading Instance.BatEatComponent goes to the field of whichever manager
	/// last entered the tree.
	/// </summary>
	public BatEatComponent BatEatComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<BatEatComponent>(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);
		}
	}

	/// <summary>
	/// Declared after the property that uses it. Member order inside a C# class does not matter to
	/// the compiler, so the convention of placing each field below its property is purely for
	/// layout.
	/// </summary>
	private BatEatComponent __internalBatEatComponent;
	public BatExplodeComponent BatExplodeComponent
	{
		get
		{
			// The second argument is the manager itself, passed as the entity the helper works
			// with. The same this is passed in every accessor, so all of them refer to this one
			// manager rather than to some other node.
			return EcsHelper.GetComponentRef<BatExplodeComponent>(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);
		}
	}

	private BatExplodeComponent __internalBatExplodeComponent;
	public BatFlyingMovementComponent BatFlyingMovementComponent
	{
		get
		{
			// The explicit type argument could also be inferred from the ref field. Writing it out
			// keeps the return type visible on the line and forces a compile error if the field
			// type and BatFlyingMovementComponent ever diverge.
			return EcsHelper.GetComponentRef<BatFlyingMovementComponent>(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);
		}
	}

	private BatFlyingMovementComponent __internalBatFlyingMovementComponent;
	public BatKickComponent BatKickComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<BatKickComponent>(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);
		}
	}

	/// <summary>
	/// Like every backing field here, it is private. No other class can reach
	/// __internalBatKickComponent except through the BatKickComponent getter.
	/// </summary>
	private BatKickComponent __internalBatKickComponent;
	public BiomeFlagPoleComponent BiomeFlagPoleComponent
	{
		get
		{
			// Only the third argument varies in meaning between accessors beyond the types:
			// ComponentType.BiomeFlagPoleComponent is the value that differs from one getter to
			// the next. Passing a different member while keeping this type would compile, so that
			// pairing is kept by convention rather than by the compiler.
			return EcsHelper.GetComponentRef<BiomeFlagPoleComponent>(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);
		}
	}

	private BiomeFlagPoleComponent __internalBiomeFlagPoleComponent;
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<BoneAttachmentSyncComponent>(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);
		}
	}

	/// <summary>
	/// Not serialized and not exported. A freshly loaded manager therefore starts with this slot at
	/// its default value, whatever it held before the scene was saved.
	/// </summary>
	private BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent;
	public BossHealthComponent BossHealthComponent
	{
		get
		{
			// The result returns straight from the helper, so whatever it yields for
			// BossHealthComponent, including any default or empty value, reaches the caller
			// unchanged.
			return EcsHelper.GetComponentRef<BossHealthComponent>(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);
		}
	}

	private BossHealthComponent __internalBossHealthComponent;
	public BuriedMineComponent BuriedMineComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<BuriedMineComponent>(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);
		}
	}

	private BuriedMineComponent __internalBuriedMineComponent;
	public CameraShakeComponent CameraShakeComponent
	{
		get
		{
			// Passing the field by ref gives the helper an alias to
			// __internalCameraShakeComponent, not a snapshot. A write the helper makes before it
			// returns is already visible in the field by the time this getter returns.
			return EcsHelper.GetComponentRef<CameraShakeComponent>(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);
		}
	}

	private CameraShakeComponent __internalCameraShakeComponent;
	public CameraShakeReceiverComponent CameraShakeReceiverComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<CameraShakeReceiverComponent>(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);
		}
	}

	private CameraShakeReceiverComponent __internalCameraShakeReceiverComponent;
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent
	{
		get
		{
			// A property read looks like field access but performs a method call each time. Code
			// that reads ChangeLightOverTimeComponent often should treat it as a call and keep the
			// cost in mind.
			return EcsHelper.GetComponentRef<ChangeLightOverTimeComponent>(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);
		}
	}

	private ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent;
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ChangeMaterialContinuouslyComponent>(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);
		}
	}

	private ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent;
	public CheckpointStatueComponent CheckpointStatueComponent
	{
		get
		{
			// Same accessor shape, keyed by ComponentType.CheckpointStatueComponent. Renaming the
			// component type means updating the property, the generic argument, the field and the
			// ComponentType member together so that all four stay in agreement.
			return EcsHelper.GetComponentRef<CheckpointStatueComponent>(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);
		}
	}

	private CheckpointStatueComponent __internalCheckpointStatueComponent;
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ChunkPhysicsObjectComponent>(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
		}
	}

	private ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent;
	public CloudRotationComponent CloudRotationComponent
	{
		get
		{
			// The region order has no runtime effect. New accessors such as this
			// CloudRotationComponent one can sit anywhere in the region, as long as each keeps its
			// own private field.
			return EcsHelper.GetComponentRef<CloudRotationComponent>(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);
		}
	}

	private CloudRotationComponent __internalCloudRotationComponent;
	public CollisionSoundComponent CollisionSoundComponent
	{
		get
		{
			// The accessor for CollisionSoundComponent sits on the manager like every other kind.
			// It reaches the component through the same helper and takes no shortcut to the sound
			// table or to GetSoundEntryFor.
			return EcsHelper.GetComponentRef<CollisionSoundComponent>(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);
		}
	}

	private CollisionSoundComponent __internalCollisionSoundComponent;
	public CoreDamageCrackComponent CoreDamageCrackComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<CoreDamageCrackComponent>(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);
		}
	}

	private CoreDamageCrackComponent __internalCoreDamageCrackComponent;
	public CoreDeathComponent CoreDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<CoreDeathComponent>(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);
		}
	}

	/// <summary>
	/// The field type is CoreDeathComponent and the property returns the same type, so no cast is
	/// needed anywhere on the path from the helper to the caller.
	/// </summary>
	private CoreDeathComponent __internalCoreDeathComponent;
	public PlayerCosmeticsComponent PlayerCosmeticsComponent
	{
		get
		{
			// PlayerCosmeticsComponent sits between the Core and Crown accessors rather than with
			// the other Player accessors. Member position does not matter, so this placement has
			// no effect on behaviour.
			return EcsHelper.GetComponentRef<PlayerCosmeticsComponent>(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);
		}
	}

	private PlayerCosmeticsComponent __internalPlayerCosmeticsComponent;
	public CrownFloatComponent CrownFloatComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<CrownFloatComponent>(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);
		}
	}

	private CrownFloatComponent __internalCrownFloatComponent;
	public DeathComponent DeathComponent
	{
		get
		{
			// Each getter is independent. Reading DeathComponent does not touch any other backing
			// field, because only __internalDeathComponent is passed by ref.
			return EcsHelper.GetComponentRef<DeathComponent>(ref __internalDeathComponent, this, ComponentType.DeathComponent);
		}
	}

	private DeathComponent __internalDeathComponent;
	public DepthScoreComponent DepthScoreComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<DepthScoreComponent>(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);
		}
	}

	private DepthScoreComponent __internalDepthScoreComponent;
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent
	{
		get
		{
			// A long component name changes nothing in the pattern: DespawnWhenTooFarAwayComponent
			// still has one property, one private field and one ComponentType member of the same
			// name.
			return EcsHelper.GetComponentRef<DespawnWhenTooFarAwayComponent>(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);
		}
	}

	private DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent;
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<DestroyEntityBelowYComponent>(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);
		}
	}

	private DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent;
	public DestroyOnDeathComponent DestroyOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<DestroyOnDeathComponent>(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);
		}
	}

	private DestroyOnDeathComponent __internalDestroyOnDeathComponent;
	public DiggingMineComponent DiggingMineComponent
	{
		get
		{
			// Called through the type name EcsHelper, so the call needs no helper instance.
			// Everything it needs to identify this slot arrives through the three arguments.
			return EcsHelper.GetComponentRef<DiggingMineComponent>(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);
		}
	}

	private DiggingMineComponent __internalDiggingMineComponent;
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent
	{
		get
		{
			// The longest names follow the same rule. The field is still __internal plus the
			// property name, which lets a search for the property name find its field as well.
			return EcsHelper.GetComponentRef<DisableVisibilityOnCompatibilityRendererComponent>(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);
		}
	}

	private DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent;
	public DistanceLightComponent DistanceLightComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<DistanceLightComponent>(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);
		}
	}

	private DistanceLightComponent __internalDistanceLightComponent;
	public DogBarkComponent DogBarkComponent
	{
		get
		{
			// Because the getter only forwards, any behaviour tied to DogBarkComponent lives in
			// the helper or in the component itself, not in this manager.
			return EcsHelper.GetComponentRef<DogBarkComponent>(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);
		}
	}

	private DogBarkComponent __internalDogBarkComponent;
	public EmissiveLightComponent EmissiveLightComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<EmissiveLightComponent>(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);
		}
	}

	private EmissiveLightComponent __internalEmissiveLightComponent;
	public EmoteComponent EmoteComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<EmoteComponent>(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);
		}
	}

	private EmoteComponent __internalEmoteComponent;
	/// <summary>
	/// This name has no Component suffix, but the pattern is unchanged: the type
	/// EnableInteractableOnDugOut, the field __internalEnableInteractableOnDugOut and
	/// ComponentType.EnableInteractableOnDugOut all line up.
	/// </summary>
	public EnableInteractableOnDugOut EnableInteractableOnDugOut
	{
		get
		{
			return EcsHelper.GetComponentRef<EnableInteractableOnDugOut>(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);
		}
	}

	private EnableInteractableOnDugOut __internalEnableInteractableOnDugOut;
	public EnemySpawnerComponent EnemySpawnerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<EnemySpawnerComponent>(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);
		}
	}

	private EnemySpawnerComponent __internalEnemySpawnerComponent;
	public ExplosionComponent ExplosionComponent
	{
		get
		{
			// Two accessors follow with similar names, ExplosionComponent here and
			// ExplosionInstanceComponent next. Each has its own field and ComponentType member, so
			// mixing up their ref arguments would fail to compile only if the two types differ.
			return EcsHelper.GetComponentRef<ExplosionComponent>(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);
		}
	}

	private ExplosionComponent __internalExplosionComponent;
	public ExplosionInstanceComponent ExplosionInstanceComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ExplosionInstanceComponent>(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);
		}
	}

	private ExplosionInstanceComponent __internalExplosionInstanceComponent;
	public ExplosionReceiverComponent ExplosionReceiverComponent
	{
		get
		{
			// The getter never assigns __internalExplosionReceiverComponent directly. Any change
			// to that slot comes from the helper call, which runs on every read.
			return EcsHelper.GetComponentRef<ExplosionReceiverComponent>(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);
		}
	}

	private ExplosionReceiverComponent __internalExplosionReceiverComponent;
	public FirstPersonMovementComponent FirstPersonMovementComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<FirstPersonMovementComponent>(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);
		}
	}

	private FirstPersonMovementComponent __internalFirstPersonMovementComponent;
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent
	{
		get
		{
			// Since the property has no backing auto-implementation of its own, the
			// __internalFlagPoleItemSpawnComponent field declared below is the only storage tied
			// to this accessor.
			return EcsHelper.GetComponentRef<FlagPoleItemSpawnComponent>(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);
		}
	}

	private FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent;
	public FlickerLightSizeComponent FlickerLightSizeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<FlickerLightSizeComponent>(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);
		}
	}

	private FlickerLightSizeComponent __internalFlickerLightSizeComponent;
	public GamemodeSignComponent GamemodeSignComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GamemodeSignComponent>(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);
		}
	}

	private GamemodeSignComponent __internalGamemodeSignComponent;
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent
	{
		get
		{
			// Each read of GameOverOnAllPlayersDeadComponent passes the same field and the same
			// ComponentType member, so two reads with nothing changed in between give the helper
			// identical inputs.
			return EcsHelper.GetComponentRef<GameOverOnAllPlayersDeadComponent>(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);
		}
	}

	private GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent;
	public GoblinMovementComponent GoblinMovementComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GoblinMovementComponent>(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);
		}
	}

	private GoblinMovementComponent __internalGoblinMovementComponent;
	public GoblinSpawnComponent GoblinSpawnComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GoblinSpawnComponent>(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);
		}
	}

	private GoblinSpawnComponent __internalGoblinSpawnComponent;
	public GoldCoinComponent GoldCoinComponent
	{
		get
		{
			// A read through Instance, such as Instance.GoldCoinComponent, throws
			// NullReferenceException before this getter runs if no manager has entered the tree
			// yet, because Instance is still null at that point.
			return EcsHelper.GetComponentRef<GoldCoinComponent>(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);
		}
	}

	private GoldCoinComponent __internalGoldCoinComponent;
	public HatFallPropellerComponent HatFallPropellerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<HatFallPropellerComponent>(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);
		}
	}

	private HatFallPropellerComponent __internalHatFallPropellerComponent;
	public HealOnKillComponent HealOnKillComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<HealOnKillComponent>(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);
		}
	}

	private HealOnKillComponent __internalHealOnKillComponent;
	public HitPointsComponent HitPointsComponent
	{
		get
		{
			// HitPointsComponent follows the shared pattern. Its field, not the property, is what
			// the helper can write, so a breakpoint on __internalHitPointsComponent shows when the
			// slot changes.
			return EcsHelper.GetComponentRef<HitPointsComponent>(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);
		}
	}

	private HitPointsComponent __internalHitPointsComponent;
	public HudMarkerComponent HudMarkerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<HudMarkerComponent>(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);
		}
	}

	private HudMarkerComponent __internalHudMarkerComponent;
	public IconComponent IconComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<IconComponent>(ref __internalIconComponent, this, ComponentType.IconComponent);
		}
	}

	private IconComponent __internalIconComponent;
	public ImposterReplaceComponent ImposterReplaceComponent
	{
		get
		{
			// The getter is expression-like but written as a full get block. It has no side
			// effects of its own beyond those the helper performs.
			return EcsHelper.GetComponentRef<ImposterReplaceComponent>(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);
		}
	}

	private ImposterReplaceComponent __internalImposterReplaceComponent;
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent
	{
		get
		{
			// One of several Compatibility-named accessors. They do not depend on one another, and
			// each routes only its own field and ComponentType member.
			return EcsHelper.GetComponentRef<IncreaseLightIntensityOnCompatibilityRendererComponent>(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);
		}
	}

	private IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent;
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<IncreaseParticlesOnCompatibilityRendererComponent>(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);
		}
	}

	private IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent;
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableAudioPlayerComponent>(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);
		}
	}

	private InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent;
	public InteractableBounceComponent InteractableBounceComponent
	{
		get
		{
			// The generic argument, the ref field and the enum member all name
			// InteractableBounceComponent. Keeping the three identical is what lets a reader check
			// each accessor at a glance.
			return EcsHelper.GetComponentRef<InteractableBounceComponent>(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);
		}
	}

	private InteractableBounceComponent __internalInteractableBounceComponent;
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableChameleonBranchComponent>(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);
		}
	}

	private InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent;
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableEmissionEnergyCurveComponent>(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);
		}
	}

	private InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent;
	public InteractableExplosionComponent InteractableExplosionComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableExplosionComponent>(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);
		}
	}

	private InteractableExplosionComponent __internalInteractableExplosionComponent;
	public InteractableGravityComponent InteractableGravityComponent
	{
		get
		{
			// Reading InteractableGravityComponent here has no link to
			// InteractableGravityModifierComponent further down. They are separate types with
			// separate fields, despite the similar names.
			return EcsHelper.GetComponentRef<InteractableGravityComponent>(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);
		}
	}

	private InteractableGravityComponent __internalInteractableGravityComponent;
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableNodeVisibilityComponent>(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);
		}
	}

	private InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent;
	public InteractableParticleComponent InteractableParticleComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableParticleComponent>(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);
		}
	}

	private InteractableParticleComponent __internalInteractableParticleComponent;
	public InteractableScaleCurveComponent InteractableScaleCurveComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableScaleCurveComponent>(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);
		}
	}

	private InteractableScaleCurveComponent __internalInteractableScaleCurveComponent;
	public InteractableSpinComponent InteractableSpinComponent
	{
		get
		{
			// Like every accessor, this one is not thread-aware in the shown code. It forwards
			// straight to the helper with the field ref and the manager.
			return EcsHelper.GetComponentRef<InteractableSpinComponent>(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);
		}
	}

	private InteractableSpinComponent __internalInteractableSpinComponent;
	public InventoryComponent InventoryComponent
	{
		get
		{
			// The return type matches the field type InventoryComponent exactly, as the ref
			// parameter requires, so the compiler rejects any change to one side alone.
			return EcsHelper.GetComponentRef<InventoryComponent>(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);
		}
	}

	private InventoryComponent __internalInventoryComponent;
	public KnockbackOnHitComponent KnockbackOnHitComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<KnockbackOnHitComponent>(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);
		}
	}

	private KnockbackOnHitComponent __internalKnockbackOnHitComponent;
	public LifetimeComponent LifetimeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<LifetimeComponent>(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);
		}
	}

	private LifetimeComponent __internalLifetimeComponent;
	public LightBlinkComponent LightBlinkComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<LightBlinkComponent>(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);
		}
	}

	private LightBlinkComponent __internalLightBlinkComponent;
	public LineComponent LineComponent
	{
		get
		{
			// A short name does not change the rule: the property LineComponent pairs with
			// __internalLineComponent and ComponentType.LineComponent.
			return EcsHelper.GetComponentRef<LineComponent>(ref __internalLineComponent, this, ComponentType.LineComponent);
		}
	}

	private LineComponent __internalLineComponent;
	public LoadLevelVolumeComponent LoadLevelVolumeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<LoadLevelVolumeComponent>(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);
		}
	}

	private LoadLevelVolumeComponent __internalLoadLevelVolumeComponent;
	public MeshRandomizerComponent MeshRandomizerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<MeshRandomizerComponent>(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);
		}
	}

	private MeshRandomizerComponent __internalMeshRandomizerComponent;
	public NetworkContactComponent NetworkContactComponent
	{
		get
		{
			// Each network-related accessor in this run, NetworkContactComponent,
			// NetworkEntitySpawnComponent, NetworkGroupComponent and NetworkVoicePlayerComponent,
			// has its own slot. None shares a field with the NetworkComponent accessor at the top
			// of the region.
			return EcsHelper.GetComponentRef<NetworkContactComponent>(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);
		}
	}

	private NetworkContactComponent __internalNetworkContactComponent;
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<NetworkEntitySpawnComponent>(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);
		}
	}

	private NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent;
	public NetworkGroupComponent NetworkGroupComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<NetworkGroupComponent>(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);
		}
	}

	private NetworkGroupComponent __internalNetworkGroupComponent;
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<NetworkVoicePlayerComponent>(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);
		}
	}

	private NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent;
	public NodeRandomizerComponent NodeRandomizerComponent
	{
		get
		{
			// Passing this gives the helper the whole manager, not only the field. The field ref
			// and the entity therefore reach the helper together, in that argument order.
			return EcsHelper.GetComponentRef<NodeRandomizerComponent>(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);
		}
	}

	private NodeRandomizerComponent __internalNodeRandomizerComponent;
	public NoFallDamageAreaComponent NoFallDamageAreaComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<NoFallDamageAreaComponent>(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);
		}
	}

	private NoFallDamageAreaComponent __internalNoFallDamageAreaComponent;
	public ParticleComponent ParticleComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ParticleComponent>(ref __internalParticleComponent, this, ComponentType.ParticleComponent);
		}
	}

	private ParticleComponent __internalParticleComponent;
	public PickaxeHittableComponent PickaxeHittableComponent
	{
		get
		{
			// PickaxeHittableComponent is read like the others. Adding logic inside this getter
			// would make it the only accessor that differs from the pattern, so any shared
			// behaviour belongs in the helper.
			return EcsHelper.GetComponentRef<PickaxeHittableComponent>(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);
		}
	}

	private PickaxeHittableComponent __internalPickaxeHittableComponent;
	public PickupItemOnDeathComponent PickupItemOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PickupItemOnDeathComponent>(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);
		}
	}

	private PickupItemOnDeathComponent __internalPickupItemOnDeathComponent;
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent
	{
		get
		{
			// This starts a long run of Player-prefixed accessors. Each is independent, so
			// removing one means deleting its property, its field and, if nothing else uses it,
			// its ComponentType member.
			return EcsHelper.GetComponentRef<PlayerAdvancedModeComponent>(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);
		}
	}

	private PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent;
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerAmbientParticleComponent>(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);
		}
	}

	private PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent;
	public PlayerAnimationComponent PlayerAnimationComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerAnimationComponent>(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);
		}
	}

	private PlayerAnimationComponent __internalPlayerAnimationComponent;
	public PlayerCameraComponent PlayerCameraComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerCameraComponent>(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);
		}
	}

	private PlayerCameraComponent __internalPlayerCameraComponent;
	public PlayerCatchComponent PlayerCatchComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerCatchComponent>(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);
		}
	}

	private PlayerCatchComponent __internalPlayerCatchComponent;
	public PlayerCheckpointComponent PlayerCheckpointComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerCheckpointComponent>(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);
		}
	}

	private PlayerCheckpointComponent __internalPlayerCheckpointComponent;
	public PlayerCollisionComponent PlayerCollisionComponent
	{
		get
		{
			// The property name matches the type, PlayerCollisionComponent, so the member
			// reference and the type name resolve by context, as with every other accessor here.
			return EcsHelper.GetComponentRef<PlayerCollisionComponent>(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);
		}
	}

	private PlayerCollisionComponent __internalPlayerCollisionComponent;
	public PlayerContactDamageComponent PlayerContactDamageComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerContactDamageComponent>(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);
		}
	}

	private PlayerContactDamageComponent __internalPlayerContactDamageComponent;
	public PlayerCrownComponent PlayerCrownComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerCrownComponent>(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);
		}
	}

	private PlayerCrownComponent __internalPlayerCrownComponent;
	public PlayerDamageAreaComponent PlayerDamageAreaComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerDamageAreaComponent>(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);
		}
	}

	private PlayerDamageAreaComponent __internalPlayerDamageAreaComponent;
	public PlayerDistanceLightComponent PlayerDistanceLightComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerDistanceLightComponent>(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);
		}
	}

	private PlayerDistanceLightComponent __internalPlayerDistanceLightComponent;
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent
	{
		get
		{
			// A fresh helper call happens on each read of PlayerDropAdvantageComponent. Two reads
			// in one expression are two calls.
			return EcsHelper.GetComponentRef<PlayerDropAdvantageComponent>(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);
		}
	}

	private PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent;
	public PlayerEmoteComponent PlayerEmoteComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerEmoteComponent>(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);
		}
	}

	private PlayerEmoteComponent __internalPlayerEmoteComponent;
	public PlayerFallDamageComponent PlayerFallDamageComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerFallDamageComponent>(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);
		}
	}

	private PlayerFallDamageComponent __internalPlayerFallDamageComponent;
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerGoldAttractorComponent>(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);
		}
	}

	private PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent;
	public PlayerHandSlotComponent PlayerHandSlotComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerHandSlotComponent>(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);
		}
	}

	private PlayerHandSlotComponent __internalPlayerHandSlotComponent;
	public PlayerHealthComponent PlayerHealthComponent
	{
		get
		{
			// PlayerHealthComponent and the separate PlayerHealthDrainComponent below use
			// different fields and enum members. Similar names do not mean shared storage.
			return EcsHelper.GetComponentRef<PlayerHealthComponent>(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);
		}
	}

	private PlayerHealthComponent __internalPlayerHealthComponent;
	public PlayerHealthDrainComponent PlayerHealthDrainComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerHealthDrainComponent>(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);
		}
	}

	private PlayerHealthDrainComponent __internalPlayerHealthDrainComponent;
	public PlayerHonkComponent PlayerHonkComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerHonkComponent>(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);
		}
	}

	private PlayerHonkComponent __internalPlayerHonkComponent;
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerJourneyRecordComponent>(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);
		}
	}

	private PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent;
	public PlayerLateJoinComponent PlayerLateJoinComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerLateJoinComponent>(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);
		}
	}

	private PlayerLateJoinComponent __internalPlayerLateJoinComponent;
	public PlayerMaterialBootComponent PlayerMaterialBootComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerMaterialBootComponent>(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);
		}
	}

	private PlayerMaterialBootComponent __internalPlayerMaterialBootComponent;
	public PlayerMeshComponent PlayerMeshComponent
	{
		get
		{
			// The field __internalPlayerMeshComponent is private, so tests or tools outside the
			// class can observe it only through this property.
			return EcsHelper.GetComponentRef<PlayerMeshComponent>(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);
		}
	}

	private PlayerMeshComponent __internalPlayerMeshComponent;
	public PlayerMonitorComponent PlayerMonitorComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerMonitorComponent>(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);
		}
	}

	private PlayerMonitorComponent __internalPlayerMonitorComponent;
	public PlayerMovementSoundComponent PlayerMovementSoundComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerMovementSoundComponent>(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);
		}
	}

	private PlayerMovementSoundComponent __internalPlayerMovementSoundComponent;
	public PlayerPickaxeComponent PlayerPickaxeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerPickaxeComponent>(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);
		}
	}

	private PlayerPickaxeComponent __internalPlayerPickaxeComponent;
	public PlayerPingingComponent PlayerPingingComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerPingingComponent>(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);
		}
	}

	private PlayerPingingComponent __internalPlayerPingingComponent;
	public PlayerProgressionComponent PlayerProgressionComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerProgressionComponent>(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);
		}
	}

	private PlayerProgressionComponent __internalPlayerProgressionComponent;
	public PlayerReviveComponent PlayerReviveComponent
	{
		get
		{
			// Keyed by ComponentType.PlayerReviveComponent. A mistyped member of a different kind
			// would still compile whenever the member exists, so the name match has to be checked
			// by eye.
			return EcsHelper.GetComponentRef<PlayerReviveComponent>(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);
		}
	}

	private PlayerReviveComponent __internalPlayerReviveComponent;
	public PlayerSkeletonComponent PlayerSkeletonComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerSkeletonComponent>(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);
		}
	}

	private PlayerSkeletonComponent __internalPlayerSkeletonComponent;
	public PlayerSlideEffectComponent PlayerSlideEffectComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerSlideEffectComponent>(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);
		}
	}

	private PlayerSlideEffectComponent __internalPlayerSlideEffectComponent;
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerSpectateOnDeathComponent>(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);
		}
	}

	private PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent;
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerTeleportEffectComponent>(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);
		}
	}

	private PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent;
	public PlayerToastComponent PlayerToastComponent
	{
		get
		{
			// Forwards to the helper with no null check of its own. Callers of
			// PlayerToastComponent receive exactly what the helper returns.
			return EcsHelper.GetComponentRef<PlayerToastComponent>(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);
		}
	}

	private PlayerToastComponent __internalPlayerToastComponent;
	public PlayerUnconsciousComponent PlayerUnconsciousComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PlayerUnconsciousComponent>(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);
		}
	}

	private PlayerUnconsciousComponent __internalPlayerUnconsciousComponent;
	public ProceduralCaveComponent ProceduralCaveComponent
	{
		get
		{
			// ProceduralCaveComponent gets its own slot on this manager like every other kind. Its
			// presence here says nothing about whether a given manager actually has one.
			return EcsHelper.GetComponentRef<ProceduralCaveComponent>(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);
		}
	}

	private ProceduralCaveComponent __internalProceduralCaveComponent;
	public ProjectileRagdollComponent ProjectileRagdollComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ProjectileRagdollComponent>(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);
		}
	}

	private ProjectileRagdollComponent __internalProjectileRagdollComponent;
	public PuppyColorComponent PuppyColorComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<PuppyColorComponent>(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);
		}
	}

	private PuppyColorComponent __internalPuppyColorComponent;
	public RagdollComponent RagdollComponent
	{
		get
		{
			// RagdollComponent and ProjectileRagdollComponent above are separate accessors with
			// separate fields. Reading one never fills the other's slot through this code.
			return EcsHelper.GetComponentRef<RagdollComponent>(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);
		}
	}

	private RagdollComponent __internalRagdollComponent;
	public RandomBarkComponent RandomBarkComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<RandomBarkComponent>(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);
		}
	}

	private RandomBarkComponent __internalRandomBarkComponent;
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<RandomScaleSeedPositionComponent>(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);
		}
	}

	private RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent;
	public ReviveOnKillComponent ReviveOnKillComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ReviveOnKillComponent>(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);
		}
	}

	private ReviveOnKillComponent __internalReviveOnKillComponent;
	public RotateComponent RotateComponent
	{
		get
		{
			// RotateComponent and RotateHolderComponent, further down, are distinct. Each getter
			// passes only its own backing field.
			return EcsHelper.GetComponentRef<RotateComponent>(ref __internalRotateComponent, this, ComponentType.RotateComponent);
		}
	}

	private RotateComponent __internalRotateComponent;
	public ScreenshotComponent ScreenshotComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ScreenshotComponent>(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);
		}
	}

	private ScreenshotComponent __internalScreenshotComponent;
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<SetShaderParamOnCompatibilityRendererComponent>(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);
		}
	}

	private SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent;
	public ShakeComponent ShakeComponent
	{
		get
		{
			// ShakeComponent follows the shared shape. Its ref argument points at
			// __internalShakeComponent on this instance, so other managers' slots are untouched.
			return EcsHelper.GetComponentRef<ShakeComponent>(ref __internalShakeComponent, this, ComponentType.ShakeComponent);
		}
	}

	private ShakeComponent __internalShakeComponent;
	public ShowRandomMeshComponent ShowRandomMeshComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ShowRandomMeshComponent>(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);
		}
	}

	private ShowRandomMeshComponent __internalShowRandomMeshComponent;
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<SpawnEntityOnDeathComponent>(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);
		}
	}

	private SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent;
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<SpawnGoldOnDeathComponent>(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);
		}
	}

	private SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent;
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent
	{
		get
		{
			// The generic argument names SpawnGrenadesOnExplosionComponent twice, once in the
			// brackets and once through the field's declared type. The compiler checks that the
			// two agree.
			return EcsHelper.GetComponentRef<SpawnGrenadesOnExplosionComponent>(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);
		}
	}

	private SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent;
	public SpittingEnemyComponent SpittingEnemyComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<SpittingEnemyComponent>(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);
		}
	}

	private SpittingEnemyComponent __internalSpittingEnemyComponent;
	public StickyComponent StickyComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<StickyComponent>(ref __internalStickyComponent, this, ComponentType.StickyComponent);
		}
	}

	private StickyComponent __internalStickyComponent;
	public StunAreaComponent StunAreaComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<StunAreaComponent>(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);
		}
	}

	private StunAreaComponent __internalStunAreaComponent;
	public TalkAnimationBlendComponent TalkAnimationBlendComponent
	{
		get
		{
			// TalkAnimationBlendComponent is returned as the helper gives it. The getter performs
			// no conversion or wrapping.
			return EcsHelper.GetComponentRef<TalkAnimationBlendComponent>(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);
		}
	}

	private TalkAnimationBlendComponent __internalTalkAnimationBlendComponent;
	public ThrowFlareComponent ThrowFlareComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ThrowFlareComponent>(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);
		}
	}

	private ThrowFlareComponent __internalThrowFlareComponent;
	public TrackerHatNumberComponent TrackerHatNumberComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<TrackerHatNumberComponent>(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);
		}
	}

	private TrackerHatNumberComponent __internalTrackerHatNumberComponent;
	public TreasureComponent TreasureComponent
	{
		get
		{
			// Each read passes the current field value through the ref, so if something else wrote
			// __internalTreasureComponent inside this class, the helper would see that write on
			// the next read.
			return EcsHelper.GetComponentRef<TreasureComponent>(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);
		}
	}

	private TreasureComponent __internalTreasureComponent;
	public VoxelFieldComponent VoxelFieldComponent
	{
		get
		{
			// VoxelFieldComponent here and VoxelFieldInstance near the end are separate accessors,
			// each with its own type and field.
			return EcsHelper.GetComponentRef<VoxelFieldComponent>(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);
		}
	}

	private VoxelFieldComponent __internalVoxelFieldComponent;
	public WaterBubbleComponent WaterBubbleComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<WaterBubbleComponent>(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);
		}
	}

	private WaterBubbleComponent __internalWaterBubbleComponent;
	public WinGameOnDeathComponent WinGameOnDeathComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<WinGameOnDeathComponent>(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);
		}
	}

	private WinGameOnDeathComponent __internalWinGameOnDeathComponent;
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<WorldEnvironmentBlendComponent>(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);
		}
	}

	private WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent;
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent
	{
		get
		{
			// WorldEnvironmentSettingsComponent and WorldEnvironmentBlendComponent above use
			// separate slots. Reading one does not affect the other.
			return EcsHelper.GetComponentRef<WorldEnvironmentSettingsComponent>(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);
		}
	}

	private WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent;
	public WormMovementComponent WormMovementComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<WormMovementComponent>(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);
		}
	}

	private WormMovementComponent __internalWormMovementComponent;
	public WormSpawnComponent WormSpawnComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<WormSpawnComponent>(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);
		}
	}

	private WormSpawnComponent __internalWormSpawnComponent;
	public ZiplineComponent ZiplineComponent
	{
		get
		{
			// ZiplineComponent and ZiplineUserComponent below are independent pairs of property
			// and field, despite sharing a prefix.
			return EcsHelper.GetComponentRef<ZiplineComponent>(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);
		}
	}

	private ZiplineComponent __internalZiplineComponent;
	public ZiplineUserComponent ZiplineUserComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ZiplineUserComponent>(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);
		}
	}

	private ZiplineUserComponent __internalZiplineUserComponent;
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent
	{
		get
		{
			// The accessors from here on fall outside the alphabetical run above them. Position
			// has no effect, and they follow the same three-part pairing.
			return EcsHelper.GetComponentRef<InteractableColliderTrackingComponent>(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);
		}
	}

	private InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent;
	public InteractableComponent InteractableComponent
	{
		get
		{
			// InteractableComponent follows the same pattern as the other Interactable accessors,
			// with no extra logic on top of the helper call.
			return EcsHelper.GetComponentRef<InteractableComponent>(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);
		}
	}

	private InteractableComponent __internalInteractableComponent;
	public InteractableHolderComponent InteractableHolderComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableHolderComponent>(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);
		}
	}

	private InteractableHolderComponent __internalInteractableHolderComponent;
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent
	{
		get
		{
			// GenerateBlobOnContactComponent starts a short Generate-prefixed group. Each member
			// still passes only its own field.
			return EcsHelper.GetComponentRef<GenerateBlobOnContactComponent>(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);
		}
	}

	private GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent;
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GenerateBridgeTrajectoryComponent>(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);
		}
	}

	private GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent;
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<GenerateSpikeOnBounceComponent>(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);
		}
	}

	private GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent;
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableActivateFreezeBootComponent>(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);
		}
	}

	private InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent;
	public InteractableBatHornComponent InteractableBatHornComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableBatHornComponent>(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);
		}
	}

	private InteractableBatHornComponent __internalInteractableBatHornComponent;
	public InteractableBatteryComponent InteractableBatteryComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableBatteryComponent>(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);
		}
	}

	private InteractableBatteryComponent __internalInteractableBatteryComponent;
	public InteractableCameraComponent InteractableCameraComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableCameraComponent>(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);
		}
	}

	private InteractableCameraComponent __internalInteractableCameraComponent;
	public InteractableCrownComponent InteractableCrownComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableCrownComponent>(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);
		}
	}

	private InteractableCrownComponent __internalInteractableCrownComponent;
	public InteractableDogHoleComponent InteractableDogHoleComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableDogHoleComponent>(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);
		}
	}

	private InteractableDogHoleComponent __internalInteractableDogHoleComponent;
	public InteractableDogPoopComponent InteractableDogPoopComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableDogPoopComponent>(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);
		}
	}

	private InteractableDogPoopComponent __internalInteractableDogPoopComponent;
	public InteractableDrillerComponent InteractableDrillerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableDrillerComponent>(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);
		}
	}

	private InteractableDrillerComponent __internalInteractableDrillerComponent;
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableDrillLauncherComponent>(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);
		}
	}

	private InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent;
	public InteractableExtractorComponent InteractableExtractorComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableExtractorComponent>(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);
		}
	}

	private InteractableExtractorComponent __internalInteractableExtractorComponent;
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer
	{
		get
		{
			// Another name without the Component suffix. The type InteractableFeedFoodToPlayer,
			// its __internal field and the ComponentType member still share one name.
			return EcsHelper.GetComponentRef<InteractableFeedFoodToPlayer>(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);
		}
	}

	private InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer;
	public InteractableFireworksComponent InteractableFireworksComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableFireworksComponent>(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);
		}
	}

	private InteractableFireworksComponent __internalInteractableFireworksComponent;
	public InteractableFlareComponent InteractableFlareComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableFlareComponent>(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);
		}
	}

	private InteractableFlareComponent __internalInteractableFlareComponent;
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableFoodVoiceModifierComponent>(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);
		}
	}

	private InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent;
	public InteractableGravityModifierComponent InteractableGravityModifierComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableGravityModifierComponent>(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);
		}
	}

	private InteractableGravityModifierComponent __internalInteractableGravityModifierComponent;
	public InteractableGrenadeComponent InteractableGrenadeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableGrenadeComponent>(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);
		}
	}

	private InteractableGrenadeComponent __internalInteractableGrenadeComponent;
	public InteractableGunComponent InteractableGunComponent
	{
		get
		{
			// InteractableGunComponent and InteractableLaserGunComponent below are separate types
			// with separate slots, so reading one never routes through the other.
			return EcsHelper.GetComponentRef<InteractableGunComponent>(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);
		}
	}

	private InteractableGunComponent __internalInteractableGunComponent;
	public InteractableHealthPotionComponent InteractableHealthPotionComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableHealthPotionComponent>(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);
		}
	}

	private InteractableHealthPotionComponent __internalInteractableHealthPotionComponent;
	public InteractableLaserGunComponent InteractableLaserGunComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableLaserGunComponent>(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);
		}
	}

	private InteractableLaserGunComponent __internalInteractableLaserGunComponent;
	public InteractableLoadLevelComponent InteractableLoadLevelComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableLoadLevelComponent>(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);
		}
	}

	private InteractableLoadLevelComponent __internalInteractableLoadLevelComponent;
	public InteractableMegaphoneComponent InteractableMegaphoneComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableMegaphoneComponent>(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);
		}
	}

	private InteractableMegaphoneComponent __internalInteractableMegaphoneComponent;
	public InteractablePickupItemComponent InteractablePickupItemComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractablePickupItemComponent>(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);
		}
	}

	private InteractablePickupItemComponent __internalInteractablePickupItemComponent;
	public InteractablePlaySoundComponent InteractablePlaySoundComponent
	{
		get
		{
			// InteractablePlaySoundComponent is a separate accessor from the sound fields at the
			// top of the class. It goes through the helper and does not read GenericPickupSound or
			// the other clips.
			return EcsHelper.GetComponentRef<InteractablePlaySoundComponent>(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);
		}
	}

	private InteractablePlaySoundComponent __internalInteractablePlaySoundComponent;
	public InteractableReviveAllComponent InteractableReviveAllComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableReviveAllComponent>(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);
		}
	}

	private InteractableReviveAllComponent __internalInteractableReviveAllComponent;
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableSetUnconsciousComponent>(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);
		}
	}

	private InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent;
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableShowCharacterEditorComponent>(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);
		}
	}

	private InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent;
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableShowGameCustomizerComponent>(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);
		}
	}

	private InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent;
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableShowInviteOverlayComponent>(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);
		}
	}

	private InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent;
	public InteractableSpawnerComponent InteractableSpawnerComponent
	{
		get
		{
			// InteractableSpawnerComponent and InteractableStartDrillerComponent next to it each
			// pass their own field. Their closeness in the file means nothing at runtime.
			return EcsHelper.GetComponentRef<InteractableSpawnerComponent>(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);
		}
	}

	private InteractableSpawnerComponent __internalInteractableSpawnerComponent;
	public InteractableStartDrillerComponent InteractableStartDrillerComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableStartDrillerComponent>(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);
		}
	}

	private InteractableStartDrillerComponent __internalInteractableStartDrillerComponent;
	public InteractableTeleporterComponent InteractableTeleporterComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableTeleporterComponent>(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);
		}
	}

	private InteractableTeleporterComponent __internalInteractableTeleporterComponent;
	public InteractableThumperComponent InteractableThumperComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableThumperComponent>(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);
		}
	}

	private InteractableThumperComponent __internalInteractableThumperComponent;
	public InteractableTreasureChestComponent InteractableTreasureChestComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableTreasureChestComponent>(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);
		}
	}

	private InteractableTreasureChestComponent __internalInteractableTreasureChestComponent;
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableUnlockDogBallAchievementComponent>(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);
		}
	}

	private InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent;
	public InteractableVendingMachineComponent InteractableVendingMachineComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableVendingMachineComponent>(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);
		}
	}

	private InteractableVendingMachineComponent __internalInteractableVendingMachineComponent;
	public InteractableWinComponent InteractableWinComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InteractableWinComponent>(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);
		}
	}

	private InteractableWinComponent __internalInteractableWinComponent;
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent
	{
		get
		{
			// A long Interactable run ends here. Every accessor in it keeps the same three-name
			// agreement as the ones above.
			return EcsHelper.GetComponentRef<InteractableZiplineLauncherComponent>(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);
		}
	}

	private InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent;
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<InverseExplosionSnakeComponent>(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);
		}
	}

	private InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent;
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<SpawnMeshOnBounceComponent>(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);
		}
	}

	private SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent;
	public InteractionComponent InteractionComponent
	{
		get
		{
			// InteractionComponent is distinct from InteractableComponent higher up. It has a
			// different type, field and ComponentType member.
			return EcsHelper.GetComponentRef<InteractionComponent>(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);
		}
	}

	private InteractionComponent __internalInteractionComponent;
	public NetworkTransformComponent NetworkTransformComponent
	{
		get
		{
			// NetworkTransformComponent keeps its own slot, separate from the NetworkComponent
			// slot at the top of the region.
			return EcsHelper.GetComponentRef<NetworkTransformComponent>(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);
		}
	}

	private NetworkTransformComponent __internalNetworkTransformComponent;
	public RotateHolderComponent RotateHolderComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<RotateHolderComponent>(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
		}
	}

	private RotateHolderComponent __internalRotateHolderComponent;
	public ChunkEntityComponent ChunkEntityComponent
	{
		get
		{
			// ChunkEntityComponent and ChunkLoaderComponent below sit apart from
			// ChunkPhysicsObjectComponent earlier. Order has no effect on lookup through this
			// code.
			return EcsHelper.GetComponentRef<ChunkEntityComponent>(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
		}
	}

	private ChunkEntityComponent __internalChunkEntityComponent;
	public ChunkLoaderComponent ChunkLoaderComponent
	{
		get
		{
			return EcsHelper.GetComponentRef<ChunkLoaderComponent>(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
		}
	}

	private ChunkLoaderComponent __internalChunkLoaderComponent;
	public VoxelFieldInstance VoxelFieldInstance
	{
		get
		{
			// A third name without the Component suffix. VoxelFieldInstance still pairs with
			// __internalVoxelFieldInstance and ComponentType.VoxelFieldInstance, exactly like the
			// suffixed accessors.
			return EcsHelper.GetComponentRef<VoxelFieldInstance>(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
		}
	}

	private VoxelFieldInstance __internalVoxelFieldInstance;
	public TestComponent TestComponent
	{
		get
		{
			// TestComponent is wired in exactly like the gameplay components, so it is reachable
			// on every manager through the same helper.
			return EcsHelper.GetComponentRef<TestComponent>(ref __internalTestComponent, this, ComponentType.TestComponent);
		}
	}

	private TestComponent __internalTestComponent;
	public StatsRuntimeComponent StatsRuntimeComponent
	{
		get
		{
			// Last accessor before the dictionary. New component kinds added after it keep working
			// only if they bring their own field and ComponentType member.
			return EcsHelper.GetComponentRef<StatsRuntimeComponent>(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);
		}
	}

	private StatsRuntimeComponent __internalStatsRuntimeComponent;
	/// <summary>
	/// Per-instance map from int keys to IComponent values, created when the manager is
	/// constructed. The initial capacity comes from IEntity.DefaultComponentsDictCapacity; it is
	/// only a starting size, and the dictionary grows past it when more entries are added. The
	/// property is get-only, so the dictionary object cannot be replaced, but its contents can
	/// still be added to, changed and removed by any code holding the manager.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, IComponent> Components { get; } = new System.Collections.Generic.Dictionary<int, IComponent>(IEntity.DefaultComponentsDictCapacity);
	#endregion
}
