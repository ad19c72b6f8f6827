/*
 * Links Godot scene-tree nodes to an entity–component layout, where entities are IEntity nodes and
 * components are IComponent objects. A component is found in one of two places: in an entity's
 * Components table, keyed by the integer value of its ComponentType, or among the entity's
 * descendant nodes. GetEntityRef and GetComponentRef take a caller's cached field by ref, look it
 * up again only when the field fails validation, and write the result back so later calls reuse
 * it. An entity's subtree stops at any node that is itself an IEntity, both when climbing to find
 * an owner and when searching down for components. RegisterComponent fills the table, while
 * GetComponent reads typed properties on the entity instead.
 */
using Godot;

/// <summary>
/// Stateless: every member is static and reads or writes only the objects passed to it, so the
/// helpers can be called from any node without setup.
/// </summary>
public static class EcsHelper
{
    // Node
    public static IEntity GetParentEntity(Node node)
    {
        // A node that fails IsValid has no usable parent chain, so the lookup ends at once with
        // null instead of calling GetParent on it.
        if (!node.IsValid())
        {
            return null;
        }

        // The climb starts at the parent, not at the node itself, so a node that is itself an
        // IEntity gets its enclosing entity, never itself. Example: in the tree Level >
        // Player(IEntity) > Body > Mesh, a call with Mesh visits Body, then Player, and returns
        // Player.
        var parent = node.GetParent();
        // The climb goes on only while the current ancestor passes IsValid. The first ancestor
        // that fails it ends the search with null, even if a valid IEntity sits higher up.
        while (parent.IsValid())
        {
            // The nearest IEntity ancestor wins, so entities nested inside other entities own
            // their own subtree, and entities further up are never reached.
            if (parent is IEntity parentHolder)
            {
                return parentHolder;
            }
            else
            {
                parent = parent.GetParent();
            }
        }

        return null;
    }

    /// <summary>
    /// The attribute is only an inlining hint and does not change behaviour. Callers keep an
    /// IEntity field and pass it by ref, so the tree climb runs once and the stored result is
    /// reused afterwards.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static IEntity GetEntityRef(ref IEntity entity, Node node)
    {
        // The lookup runs only while the cached value fails IsEntityValid, so an entity that later
        // becomes invalid is looked up again from node on the next call. If the climb finds
        // nothing, the field is set to null and the next call climbs again.
        if (!entity.IsEntityValid())
        {
            entity = EcsHelper.GetParentEntity(node);
        }

        return entity;
    }

    /// <summary>
    /// Returns the entity typed as T, or null. Every failure is reported with GD.PushError rather
    /// than an exception, so execution continues and callers must check the result before use.
    /// </summary>
    public static T CastEntityTo<T>(IEntity entity) where T : class
    {
        if (!entity.IsEntityValid())
        {
            GD.PushError("Entity is not valid, cast failed");
            // With the class constraint on T, default is null, so an invalid entity and a failed
            // cast look the same to the caller.
            return default;
        }

        // as yields null instead of throwing when the entity's runtime type is not T or a type
        // derived from or implementing T.
        var wantedEntity = entity as T;
        if (wantedEntity is null)
        {
            // Entities that are Godot nodes are named in the message by their node Name, which can
            // be matched to the scene tree. Other entities fall back to their ToString. Both
            // branches return the null from the failed cast.
            if (entity is Node node)
            {
                GD.PushError($"Entity cast failed:\nEntity {node.Name} is type {entity?.GetType()} and not of type {typeof(T)}");
                return wantedEntity;
            }
            GD.PushError($"Entity cast failed:\nEntity {entity} is type {entity?.GetType()} and not of type {typeof(T)}");

        }
        return wantedEntity;
    }

    // Components
    public static void RegisterComponent<T>(T component, IEntity entity) where T : class, IComponent
    {
        // Registering into an invalid entity is skipped silently, with nothing logged, so a
        // component registered too early simply stays out of the table.
        if (!entity.IsEntityValid())
        {
            return;
        }

        // The key is the integer value of the component's ComponentType, so an entity holds at
        // most one component per type, and registering a second one of the same type replaces the
        // first. GetComponentRef reads the table with the same key.
        entity.Components[(int)component.GetComponentType()] = component;
    }
    /// <summary>
    /// Works the same as the overload above, but takes the owner from the component's own Entity
    /// property, so that property must already point at the entity when this is called.
    /// </summary>
    public static void RegisterComponent<T>(T component) where T : class, IComponent
    {
        var entity = component.Entity;
        if (!entity.IsEntityValid())
        {
            return;
        }

        entity.Components[(int)component.GetComponentType()] = component;
    }

    /// <summary>
    /// Searches depth-first in pre-order: first the node itself when includeRoot is true, then each
    /// child in scene order, going fully into one child before trying the next. Returns the first T
    /// found, or default (null) when nothing matches or node fails IsValid.
    /// </summary>
    public static T FindComponentRecursive<T>(Node node, bool includeRoot = true) where T : class, IComponent
    {
        if (!node.IsValid())
        {
            return default;
        }

        // Leaf must be the same entity as the entity requesting the related component
        if (includeRoot)
        {
            // With includeRoot false, a T sitting on the starting node is ignored and only its
            // descendants are searched.
            if (node is T component)return component;
        }
        var children = node.GetChildren();

        // The children list is fetched once per node, so the search order follows the child order
        // at the time of the call.
        for (int i = 0; i < children.Count; i++)
        {
            var child = children[i];

            // if child is not part of another entity, then search recursively
            if (child is not IEntity)
            {
                // The recursion always passes includeRoot true, so each child is tested itself
                // before its own children. Child subtrees that begin with an IEntity are skipped
                // whole. Example: Player(IEntity) > Arm > Gun(IEntity) > Sight(T); a search from
                // Player goes into Arm but not Gun, so Sight is not returned.
                var findComponent = FindComponentRecursive<T>(child, true);
                // A branch that finds nothing returns default, which fails IsComponentValid, so
                // the loop goes on to the next sibling rather than stopping early.
                if (findComponent.IsComponentValid())
                {
                    return findComponent;
                }
            }
        }

        return default;
    }

    /// <summary>
    /// Lazy lookup for a cached component field. The ref value is kept if it passes IsValid.
    /// Otherwise it is replaced, first from the entity's Components table and then, if still not
    /// found, by searching node's subtree. The final value is written back to the ref, null
    /// included, so a failed lookup is tried again on the next call.
    /// </summary>
    public static T GetComponentRef<T>(ref T component, Node node, ComponentType componentType) where T : Node, IComponent
    {
        if (!component.IsValid())
        {
            // The table is consulted only when node is itself the IEntity; for any other node this
            // step is skipped. componentType must name T's slot, because the explicit cast throws
            // InvalidCastException if the entry under that key is not a T.
            if (node is IEntity holder && holder.Components.TryGetValue((int)componentType, out var componentComponenet))
            {
                component = (T)componentComponenet;
            }

            if (!component.IsValid())
            {
                // The fallback search includes node itself and stops at nested entities. A
                // component found this way is stored only in the caller's ref and is not added to
                // the Components table.
                component = FindComponentRecursive<T>(node);
            }
        }
        return component;
    }

    /// <summary>
    /// Maps a ComponentType to the entity property of the same name. It reads those properties, not
    /// the Components table that RegisterComponent fills. entity is dereferenced with no null
    /// check, so callers must pass a non-null entity.
    /// </summary>
    public static IComponent GetComponent(IEntity entity, ComponentType componentType)
    {
        switch (componentType)
        {
            // Each case returns the property whose name matches the enum member exactly, including
            // the members without a Component suffix such as EnableInteractableOnDugOut,
            // InteractableFeedFoodToPlayer and VoxelFieldInstance.
            case ComponentType.NetworkComponent: return entity.NetworkComponent;
            case ComponentType.ContactListenerComponent: return entity.ContactListenerComponent;
            case ComponentType.GameplayTagComponent: return entity.GameplayTagComponent;
            case ComponentType.AlignWithVelocityComponent: return entity.AlignWithVelocityComponent;
            case ComponentType.AnimationTreePhysicsTickComponent: return entity.AnimationTreePhysicsTickComponent;
            case ComponentType.AudioPlayerComponent: return entity.AudioPlayerComponent;
            case ComponentType.BatEatComponent: return entity.BatEatComponent;
            case ComponentType.BatExplodeComponent: return entity.BatExplodeComponent;
            case ComponentType.BatFlyingMovementComponent: return entity.BatFlyingMovementComponent;
            case ComponentType.BatKickComponent: return entity.BatKickComponent;
            case ComponentType.BiomeFlagPoleComponent: return entity.BiomeFlagPoleComponent;
            case ComponentType.BoneAttachmentSyncComponent: return entity.BoneAttachmentSyncComponent;
            case ComponentType.BossHealthComponent: return entity.BossHealthComponent;
            case ComponentType.BuriedMineComponent: return entity.BuriedMineComponent;
            case ComponentType.CameraShakeComponent: return entity.CameraShakeComponent;
            case ComponentType.CameraShakeReceiverComponent: return entity.CameraShakeReceiverComponent;
            case ComponentType.ChangeLightOverTimeComponent: return entity.ChangeLightOverTimeComponent;
            case ComponentType.ChangeMaterialContinuouslyComponent: return entity.ChangeMaterialContinuouslyComponent;
            case ComponentType.CheckpointStatueComponent: return entity.CheckpointStatueComponent;
            case ComponentType.ChunkPhysicsObjectComponent: return entity.ChunkPhysicsObjectComponent;
            case ComponentType.CloudRotationComponent: return entity.CloudRotationComponent;
            case ComponentType.CollisionSoundComponent: return entity.CollisionSoundComponent;
            case ComponentType.CoreDamageCrackComponent: return entity.CoreDamageCrackComponent;
            case ComponentType.CoreDeathComponent: return entity.CoreDeathComponent;
            case ComponentType.PlayerCosmeticsComponent: return entity.PlayerCosmeticsComponent;
            case ComponentType.CrownFloatComponent: return entity.CrownFloatComponent;
            case ComponentType.DeathComponent: return entity.DeathComponent;
            case ComponentType.DepthScoreComponent: return entity.DepthScoreComponent;
            case ComponentType.DespawnWhenTooFarAwayComponent: return entity.DespawnWhenTooFarAwayComponent;
            case ComponentType.DestroyEntityBelowYComponent: return entity.DestroyEntityBelowYComponent;
            case ComponentType.DestroyOnDeathComponent: return entity.DestroyOnDeathComponent;
            case ComponentType.DiggingMineComponent: return entity.DiggingMineComponent;
            case ComponentType.DisableVisibilityOnCompatibilityRendererComponent: return entity.DisableVisibilityOnCompatibilityRendererComponent;
            case ComponentType.DistanceLightComponent: return entity.DistanceLightComponent;
            case ComponentType.DogBarkComponent: return entity.DogBarkComponent;
            case ComponentType.EmissiveLightComponent: return entity.EmissiveLightComponent;
            case ComponentType.EmoteComponent: return entity.EmoteComponent;
            case ComponentType.EnableInteractableOnDugOut: return entity.EnableInteractableOnDugOut;
            case ComponentType.EnemySpawnerComponent: return entity.EnemySpawnerComponent;
            case ComponentType.ExplosionComponent: return entity.ExplosionComponent;
            case ComponentType.ExplosionInstanceComponent: return entity.ExplosionInstanceComponent;
            case ComponentType.ExplosionReceiverComponent: return entity.ExplosionReceiverComponent;
            case ComponentType.FirstPersonMovementComponent: return entity.FirstPersonMovementComponent;
            case ComponentType.FlagPoleItemSpawnComponent: return entity.FlagPoleItemSpawnComponent;
            case ComponentType.FlickerLightSizeComponent: return entity.FlickerLightSizeComponent;
            case ComponentType.GamemodeSignComponent: return entity.GamemodeSignComponent;
            case ComponentType.GameOverOnAllPlayersDeadComponent: return entity.GameOverOnAllPlayersDeadComponent;
            case ComponentType.GoblinMovementComponent: return entity.GoblinMovementComponent;
            case ComponentType.GoblinSpawnComponent: return entity.GoblinSpawnComponent;
            case ComponentType.GoldCoinComponent: return entity.GoldCoinComponent;
            case ComponentType.HatFallPropellerComponent: return entity.HatFallPropellerComponent;
            case ComponentType.HealOnKillComponent: return entity.HealOnKillComponent;
            case ComponentType.HitPointsComponent: return entity.HitPointsComponent;
            case ComponentType.HudMarkerComponent: return entity.HudMarkerComponent;
            case ComponentType.IconComponent: return entity.IconComponent;
            case ComponentType.ImposterReplaceComponent: return entity.ImposterReplaceComponent;
            case ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent: return entity.IncreaseLightIntensityOnCompatibilityRendererComponent;
            case ComponentType.IncreaseParticlesOnCompatibilityRendererComponent: return entity.IncreaseParticlesOnCompatibilityRendererComponent;
            case ComponentType.InteractableAudioPlayerComponent: return entity.InteractableAudioPlayerComponent;
            case ComponentType.InteractableBounceComponent: return entity.InteractableBounceComponent;
            case ComponentType.InteractableChameleonBranchComponent: return entity.InteractableChameleonBranchComponent;
            case ComponentType.InteractableEmissionEnergyCurveComponent: return entity.InteractableEmissionEnergyCurveComponent;
            case ComponentType.InteractableExplosionComponent: return entity.InteractableExplosionComponent;
            case ComponentType.InteractableGravityComponent: return entity.InteractableGravityComponent;
            case ComponentType.InteractableNodeVisibilityComponent: return entity.InteractableNodeVisibilityComponent;
            case ComponentType.InteractableParticleComponent: return entity.InteractableParticleComponent;
            case ComponentType.InteractableScaleCurveComponent: return entity.InteractableScaleCurveComponent;
            case ComponentType.InteractableSpinComponent: return entity.InteractableSpinComponent;
            case ComponentType.InventoryComponent: return entity.InventoryComponent;
            case ComponentType.KnockbackOnHitComponent: return entity.KnockbackOnHitComponent;
            case ComponentType.LifetimeComponent: return entity.LifetimeComponent;
            case ComponentType.LightBlinkComponent: return entity.LightBlinkComponent;
            case ComponentType.LineComponent: return entity.LineComponent;
            case ComponentType.LoadLevelVolumeComponent: return entity.LoadLevelVolumeComponent;
            case ComponentType.MeshRandomizerComponent: return entity.MeshRandomizerComponent;
            case ComponentType.NetworkContactComponent: return entity.NetworkContactComponent;
            case ComponentType.NetworkEntitySpawnComponent: return entity.NetworkEntitySpawnComponent;
            case ComponentType.NetworkGroupComponent: return entity.NetworkGroupComponent;
            case ComponentType.NetworkVoicePlayerComponent: return entity.NetworkVoicePlayerComponent;
            case ComponentType.NodeRandomizerComponent: return entity.NodeRandomizerComponent;
            case ComponentType.NoFallDamageAreaComponent: return entity.NoFallDamageAreaComponent;
            case ComponentType.ParticleComponent: return entity.ParticleComponent;
            case ComponentType.PickaxeHittableComponent: return entity.PickaxeHittableComponent;
            case ComponentType.PickupItemOnDeathComponent: return entity.PickupItemOnDeathComponent;
            case ComponentType.PlayerAdvancedModeComponent: return entity.PlayerAdvancedModeComponent;
            case ComponentType.PlayerAmbientParticleComponent: return entity.PlayerAmbientParticleComponent;
            case ComponentType.PlayerAnimationComponent: return entity.PlayerAnimationComponent;
            case ComponentType.PlayerCameraComponent: return entity.PlayerCameraComponent;
            case ComponentType.PlayerCatchComponent: return entity.PlayerCatchComponent;
            case ComponentType.PlayerCheckpointComponent: return entity.PlayerCheckpointComponent;
            case ComponentType.PlayerCollisionComponent: return entity.PlayerCollisionComponent;
            case ComponentType.PlayerContactDamageComponent: return entity.PlayerContactDamageComponent;
            case ComponentType.PlayerCrownComponent: return entity.PlayerCrownComponent;
            case ComponentType.PlayerDamageAreaComponent: return entity.PlayerDamageAreaComponent;
            case ComponentType.PlayerDistanceLightComponent: return entity.PlayerDistanceLightComponent;
            case ComponentType.PlayerDropAdvantageComponent: return entity.PlayerDropAdvantageComponent;
            case ComponentType.PlayerEmoteComponent: return entity.PlayerEmoteComponent;
            case ComponentType.PlayerFallDamageComponent: return entity.PlayerFallDamageComponent;
            case ComponentType.PlayerGoldAttractorComponent: return entity.PlayerGoldAttractorComponent;
            case ComponentType.PlayerHandSlotComponent: return entity.PlayerHandSlotComponent;
            case ComponentType.PlayerHealthComponent: return entity.PlayerHealthComponent;
            case ComponentType.PlayerHealthDrainComponent: return entity.PlayerHealthDrainComponent;
            case ComponentType.PlayerHonkComponent: return entity.PlayerHonkComponent;
            case ComponentType.PlayerJourneyRecordComponent: return entity.PlayerJourneyRecordComponent;
            case ComponentType.PlayerLateJoinComponent: return entity.PlayerLateJoinComponent;
            case ComponentType.PlayerMaterialBootComponent: return entity.PlayerMaterialBootComponent;
            case ComponentType.PlayerMeshComponent: return entity.PlayerMeshComponent;
            case ComponentType.PlayerMonitorComponent: return entity.PlayerMonitorComponent;
            case ComponentType.PlayerMovementSoundComponent: return entity.PlayerMovementSoundComponent;
            case ComponentType.PlayerPickaxeComponent: return entity.PlayerPickaxeComponent;
            case ComponentType.PlayerPingingComponent: return entity.PlayerPingingComponent;
            case ComponentType.PlayerProgressionComponent: return entity.PlayerProgressionComponent;
            case ComponentType.PlayerReviveComponent: return entity.PlayerReviveComponent;
            case ComponentType.PlayerSkeletonComponent: return entity.PlayerSkeletonComponent;
            case ComponentType.PlayerSlideEffectComponent: return entity.PlayerSlideEffectComponent;
            case ComponentType.PlayerSpectateOnDeathComponent: return entity.PlayerSpectateOnDeathComponent;
            case ComponentType.PlayerTeleportEffectComponent: return entity.PlayerTeleportEffectComponent;
            case ComponentType.PlayerToastComponent: return entity.PlayerToastComponent;
            case ComponentType.PlayerUnconsciousComponent: return entity.PlayerUnconsciousComponent;
            case ComponentType.ProceduralCaveComponent: return entity.ProceduralCaveComponent;
            case ComponentType.ProjectileRagdollComponent: return entity.ProjectileRagdollComponent;
            case ComponentType.PuppyColorComponent: return entity.PuppyColorComponent;
            case ComponentType.RagdollComponent: return entity.RagdollComponent;
            case ComponentType.RandomBarkComponent: return entity.RandomBarkComponent;
            case ComponentType.RandomScaleSeedPositionComponent: return entity.RandomScaleSeedPositionComponent;
            case ComponentType.ReviveOnKillComponent: return entity.ReviveOnKillComponent;
            case ComponentType.RotateComponent: return entity.RotateComponent;
            case ComponentType.ScreenshotComponent: return entity.ScreenshotComponent;
            case ComponentType.SetShaderParamOnCompatibilityRendererComponent: return entity.SetShaderParamOnCompatibilityRendererComponent;
            case ComponentType.ShakeComponent: return entity.ShakeComponent;
            case ComponentType.ShowRandomMeshComponent: return entity.ShowRandomMeshComponent;
            case ComponentType.SpawnEntityOnDeathComponent: return entity.SpawnEntityOnDeathComponent;
            case ComponentType.SpawnGoldOnDeathComponent: return entity.SpawnGoldOnDeathComponent;
            case ComponentType.SpawnGrenadesOnExplosionComponent: return entity.SpawnGrenadesOnExplosionComponent;
            case ComponentType.SpittingEnemyComponent: return entity.SpittingEnemyComponent;
            case ComponentType.StickyComponent: return entity.StickyComponent;
            case ComponentType.StunAreaComponent: return entity.StunAreaComponent;
            case ComponentType.TalkAnimationBlendComponent: return entity.TalkAnimationBlendComponent;
            case ComponentType.ThrowFlareComponent: return entity.ThrowFlareComponent;
            case ComponentType.TrackerHatNumberComponent: return entity.TrackerHatNumberComponent;
            case ComponentType.TreasureComponent: return entity.TreasureComponent;
            case ComponentType.VoxelFieldComponent: return entity.VoxelFieldComponent;
            case ComponentType.WaterBubbleComponent: return entity.WaterBubbleComponent;
            case ComponentType.WinGameOnDeathComponent: return entity.WinGameOnDeathComponent;
            case ComponentType.WorldEnvironmentBlendComponent: return entity.WorldEnvironmentBlendComponent;
            case ComponentType.WorldEnvironmentSettingsComponent: return entity.WorldEnvironmentSettingsComponent;
            case ComponentType.WormMovementComponent: return entity.WormMovementComponent;
            case ComponentType.WormSpawnComponent: return entity.WormSpawnComponent;
            case ComponentType.ZiplineComponent: return entity.ZiplineComponent;
            case ComponentType.ZiplineUserComponent: return entity.ZiplineUserComponent;
            // Case order has no effect: a switch on an enum matches by value, so new members can
            // be added anywhere in this list as long as each value appears once.
            case ComponentType.InteractableColliderTrackingComponent: return entity.InteractableColliderTrackingComponent;
            case ComponentType.InteractableComponent: return entity.InteractableComponent;
            case ComponentType.InteractableHolderComponent: return entity.InteractableHolderComponent;
            case ComponentType.GenerateBlobOnContactComponent: return entity.GenerateBlobOnContactComponent;
            case ComponentType.GenerateBridgeTrajectoryComponent: return entity.GenerateBridgeTrajectoryComponent;
            case ComponentType.GenerateSpikeOnBounceComponent: return entity.GenerateSpikeOnBounceComponent;
            case ComponentType.InteractableActivateFreezeBootComponent: return entity.InteractableActivateFreezeBootComponent;
            case ComponentType.InteractableBatHornComponent: return entity.InteractableBatHornComponent;
            case ComponentType.InteractableBatteryComponent: return entity.InteractableBatteryComponent;
            case ComponentType.InteractableCameraComponent: return entity.InteractableCameraComponent;
            case ComponentType.InteractableCrownComponent: return entity.InteractableCrownComponent;
            case ComponentType.InteractableDogHoleComponent: return entity.InteractableDogHoleComponent;
            case ComponentType.InteractableDogPoopComponent: return entity.InteractableDogPoopComponent;
            case ComponentType.InteractableDrillerComponent: return entity.InteractableDrillerComponent;
            case ComponentType.InteractableDrillLauncherComponent: return entity.InteractableDrillLauncherComponent;
            case ComponentType.InteractableExtractorComponent: return entity.InteractableExtractorComponent;
            case ComponentType.InteractableFeedFoodToPlayer: return entity.InteractableFeedFoodToPlayer;
            case ComponentType.InteractableFireworksComponent: return entity.InteractableFireworksComponent;
            case ComponentType.InteractableFlareComponent: return entity.InteractableFlareComponent;
            case ComponentType.InteractableFoodVoiceModifierComponent: return entity.InteractableFoodVoiceModifierComponent;
            case ComponentType.InteractableGravityModifierComponent: return entity.InteractableGravityModifierComponent;
            case ComponentType.InteractableGrenadeComponent: return entity.InteractableGrenadeComponent;
            case ComponentType.InteractableGunComponent: return entity.InteractableGunComponent;
            case ComponentType.InteractableHealthPotionComponent: return entity.InteractableHealthPotionComponent;
            case ComponentType.InteractableLaserGunComponent: return entity.InteractableLaserGunComponent;
            case ComponentType.InteractableLoadLevelComponent: return entity.InteractableLoadLevelComponent;
            case ComponentType.InteractableMegaphoneComponent: return entity.InteractableMegaphoneComponent;
            case ComponentType.InteractablePickupItemComponent: return entity.InteractablePickupItemComponent;
            case ComponentType.InteractablePlaySoundComponent: return entity.InteractablePlaySoundComponent;
            case ComponentType.InteractableReviveAllComponent: return entity.InteractableReviveAllComponent;
            case ComponentType.InteractableSetUnconsciousComponent: return entity.InteractableSetUnconsciousComponent;
            case ComponentType.InteractableShowCharacterEditorComponent: return entity.InteractableShowCharacterEditorComponent;
            case ComponentType.InteractableShowGameCustomizerComponent: return entity.InteractableShowGameCustomizerComponent;
            case ComponentType.InteractableShowInviteOverlayComponent: return entity.InteractableShowInviteOverlayComponent;
            case ComponentType.InteractableSpawnerComponent: return entity.InteractableSpawnerComponent;
            case ComponentType.InteractableStartDrillerComponent: return entity.InteractableStartDrillerComponent;
            case ComponentType.InteractableTeleporterComponent: return entity.InteractableTeleporterComponent;
            case ComponentType.InteractableThumperComponent: return entity.InteractableThumperComponent;
            case ComponentType.InteractableTreasureChestComponent: return entity.InteractableTreasureChestComponent;
            case ComponentType.InteractableUnlockDogBallAchievementComponent: return entity.InteractableUnlockDogBallAchievementComponent;
            case ComponentType.InteractableVendingMachineComponent: return entity.InteractableVendingMachineComponent;
            case ComponentType.InteractableWinComponent: return entity.InteractableWinComponent;
            case ComponentType.InteractableZiplineLauncherComponent: return entity.InteractableZiplineLauncherComponent;
            case ComponentType.InverseExplosionSnakeComponent: return entity.InverseExplosionSnakeComponent;
            case ComponentType.SpawnMeshOnBounceComponent: return entity.SpawnMeshOnBounceComponent;
            case ComponentType.InteractionComponent: return entity.InteractionComponent;
            case ComponentType.NetworkTransformComponent: return entity.NetworkTransformComponent;
            case ComponentType.RotateHolderComponent: return entity.RotateHolderComponent;
            case ComponentType.ChunkEntityComponent: return entity.ChunkEntityComponent;
            case ComponentType.ChunkLoaderComponent: return entity.ChunkLoaderComponent;
            case ComponentType.VoxelFieldInstance: return entity.VoxelFieldInstance;
            case ComponentType.TestComponent: return entity.TestComponent;
            case ComponentType.StatsRuntimeComponent: return entity.StatsRuntimeComponent;
            // Any value without a case yields null. This includes integers cast to ComponentType
            // that lie outside the declared members.
            default: return null;
        }
    }
}
