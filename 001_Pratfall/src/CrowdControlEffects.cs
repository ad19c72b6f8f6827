using System;
using Godot;

// TimedEffectType is built once, from TimedEffectType.cs; this copy stays out of the build.
#if false
public enum TimedEffectType
{
    Start,
    Stop,
    Pause,
    Resume
}
#endif

[GlobalClass]
public partial class CrowdControlEffects : Node
{
    // Function that gets called for each effect (not just timed ones)
    public static CCEffectResult OnEffectTriggered(string id, string username, string eventName)
    {
        var result = CCEffectResult.FAILURE;
        if (id == "jump")
        {
            if (!Player.LocalPlayer.FirstPersonMovementComponent.IsGrounded)
            {
                return CCEffectResult.RETRY;
            }

            Player.LocalPlayer.FirstPersonMovementComponent.Jump();

            result = CCEffectResult.SUCCESS;
        }
        else if (id == "bonk")
        {
            Player.LocalPlayer.PlayerUnconsciousComponent.SetUnconsciousFor(3f);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "bonk_random")
        {
            // Players who are dead or already unconscious are skipped, so a knockout is never
            // wasted on someone it cannot affect. If nobody matches, this is a hard failure, not a
            // retry.
            var player = GetRandomPlayer(player => !player.DeathComponent.IsDead() && !player.PlayerUnconsciousComponent.IsUnconscious);
            if (player == null) return CCEffectResult.FAILURE;

            // The random player may be remote, so this goes through the Request variant. The
            // local-player branch calls SetUnconsciousFor directly instead.
            player.PlayerUnconsciousComponent.RequestSetUnconsciousFor(3f);

            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "dig_down")
        {
            var origin = Player.LocalPlayer.GlobalPosition;
            // The ray starts 0.01 above the feet so that it still hits the floor the player stands
            // on. No hit below means there is nothing to dig yet, so the caller is asked to retry
            // instead of failing.
            if (!ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(origin + Vector3.Up * 0.01f, Vector3.Down, out byte materialId))
            {
                return CCEffectResult.RETRY;
            }

            ExplosionManager.Instance.DoShovel(origin, Vector3.Up, materialId);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "dig_down_random")
        {
            var player = GetRandomPlayer(player => !player.DeathComponent.IsDead() && !player.PlayerUnconsciousComponent.IsUnconscious);
            if (player == null) return CCEffectResult.FAILURE;

            var origin = player.GlobalPosition;
            if (!ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(origin + Vector3.Up * 0.01f, Vector3.Down, out byte materialId))
            {
                return CCEffectResult.RETRY;
            }

            ExplosionManager.Instance.DoShovel(origin, Vector3.Up, materialId);
            
            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "drop_all")
        {
            if (Player.LocalPlayer.InventoryComponent.GetItemCountInInventory() == 0)
            {
                return CCEffectResult.RETRY;
            }

            Player.LocalPlayer.InventoryComponent.DropInventory();

            result = CCEffectResult.SUCCESS;
        }
        else if (id == "drop_all_random")
        {
            var player = GetRandomPlayer(player => !player.DeathComponent.IsDead());
            if (player == null) return CCEffectResult.FAILURE;
            
            if (player.InventoryComponent.GetItemCountInInventory() == 0)
            {
                return CCEffectResult.RETRY;
            }
            
            player.InventoryComponent.RequestDropInventory();
            
            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "floor_cheese" || id == "floor_cloud" || id == "floor_foam" || id == "floor_ice" || id == "floor_lava")
        {
            result = HandleEffectFloorMaterial(id);
        }
        else if (id == "freeze_pop")
        {
            PlayerMaterialBootComponent foundBoot = null;
            // The node filter returns false for every node. The last matching boot found wins if
            // more than one carries the lollypop tag.
            Helper.IterateChildrenRecursively<PlayerMaterialBootComponent>(
                Player.LocalPlayer,
                node => false,
                cmp =>
                {
                    if (cmp.GameplayTag == GameplayTags.Curse_Lollypop)
                    {
                        foundBoot = cmp;
                    }
                }
            );

            // An already running boot counts as a retry, so the effect is never stacked or
            // restarted while it is active.
            if (foundBoot == null || foundBoot.Enabled)
            {
                return CCEffectResult.RETRY;
            }

            foundBoot.EnableForSeconds(60f);

            result = CCEffectResult.SUCCESS;
        } 
        else if (id == "freeze_pop_random")
        {
            var player = GetRandomPlayer(player => !player.DeathComponent.IsDead());
            if (player == null) return CCEffectResult.FAILURE;
            
            PlayerMaterialBootComponent component = null;
            Helper.IterateChildrenRecursively<PlayerMaterialBootComponent>(
                player,
                node => false,
                cmp =>
                {
                    if (cmp.GameplayTag == GameplayTags.Curse_Lollypop)
                    {
                        component = cmp;
                    }
                }
            );
            
            if (component == null || component.IsEnabled)
            {
                return CCEffectResult.RETRY;
            }
            
            component.RequestEnableForSeconds(60f);
            
            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "give_food")
        {
            result = GiveItemToPlayer(DebugMappingManager.Instance.FoodDropPool.GetRandomScene(GD.Randi(), DropType.Normal));
        }
        else if (id == "heal")
        {
            // This refuses to heal when health is already at or above 140, so the viewer's heal is
            // not spent on a nearly full player. It reports failure rather than retry.
            if (Player.LocalPlayer.PlayerHealthComponent.CurrentTotalHealth >= 140)
            {
                return CCEffectResult.FAILURE;
            }

            Player.LocalPlayer.HitPointsComponent.Heal(150);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "honk")
        {
            Player.LocalPlayer.PlayerHonkComponent.DoHonk(5f);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "kill")
        {
            // The damage of 150 is the same as the heal and revive amounts. A kill is not checked
            // against the player already being dead.
            Player.LocalPlayer.HitPointsComponent.TakeDamage(150, null);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "kill_random")
        {
            var player = GetRandomPlayer(player => !player.DeathComponent.IsDead());
            if (player == null) return CCEffectResult.FAILURE;

            player.HitPointsComponent.RequestDamage(150, null);

            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "revive")
        {
            if (!Player.LocalPlayer.DeathComponent.IsDead())
            {
                return CCEffectResult.FAILURE;
            }
            
            Player.LocalPlayer.PlayerReviveComponent.RequestRevive(Player.LocalPlayer.GlobalPosition, 150, false, false, false, false);

            result = CCEffectResult.SUCCESS;
        }
        else if (id == "revive_random")
        {
            var player = GetRandomPlayer(player => player.DeathComponent.IsDead());
            if (player == null) return CCEffectResult.FAILURE;

            player.PlayerReviveComponent.RequestRevive(player.GlobalPosition, 150, false, false, false, false);
            
            ShowToastForNonLocalPlayer(player, username, eventName);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "spawn_bomb")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.SceneGrenade, false, username, eventName);
        }
        else if (id == "spawn_bomb_random")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.SceneGrenade, true, username, eventName);
        }
        else if (id == "spawn_digging_mine")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.SceneDiggingMine, false, username, eventName);
        }
        else if (id == "spawn_digging_mine_random")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.SceneDiggingMine, true, username, eventName);
        }
        else if (id == "spawn_package")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.ScenePackage, false, username, eventName);
        }
        else if (id == "spawn_rare_package")
        {
            result = SpawnSceneInFront(DebugMappingManager.Instance.ScenePackageRare, false, username, eventName);
        }
        else if (id == "step_backwards")
        {
            Player.LocalPlayer.FirstPersonMovementComponent.DoOneStep(-1);

            result = CCEffectResult.SUCCESS;
        }
        else if (id == "step_forwards")
        {
            Player.LocalPlayer.FirstPersonMovementComponent.DoOneStep(1);
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "throw_current")
        {
            // An empty hand is treated as a temporary condition, so the effect is retried until
            // something is held.
            if (!Player.LocalPlayer.InteractableHolderComponent.CurrentlyHeldInteractable.IsValid())
            {
                return CCEffectResult.RETRY;
            }

            Player.LocalPlayer.InteractableHolderComponent.DropCurrentlyHeldInteractable(20);

            result = CCEffectResult.SUCCESS;
        }
        else if (id == "throw_flare")
        {
            if (Player.LocalPlayer.ThrowFlareComponent.CurrentFlares == 0)
            {
                return CCEffectResult.RETRY;
            }
            
            Player.LocalPlayer.ThrowFlareComponent.DoThrowFlare();
            
            result = CCEffectResult.SUCCESS;
        }
        else if (id == "throw_random")
        {
            // Select a random slot in the inventory to throw
            var rand = GD.RandRange(0, 2);
            for (int i = 0; i <= 2; i++)
            {
                // Walking the three slots from a random start picks a random occupied slot while
                // still trying every slot once, e.g. rand 2 checks slots 2, 0, 1. A full empty
                // pass leaves the result at FAILURE.
                int idx = (rand + i) % 3;
                if (!Player.LocalPlayer.InventoryComponent.GetInteractable(idx).IsValid())
                    continue;

                // The slot has to be selected first because the drop call acts on the currently
                // held interactable.
                Player.LocalPlayer.InventoryComponent.SelectSlot(idx);
                Player.LocalPlayer.InteractableHolderComponent.DropCurrentlyHeldInteractable(20);
                result = CCEffectResult.SUCCESS;
                break;
            }
        }
        else if (id == "trigger_worm")
        {
            // With no world entity the result stays FAILURE. A quake that is already running only
            // asks for a retry.
            if (WorldEntity.Instance.IsValid())
            {
                if (WorldEntity.Instance.WormSpawnComponent.IsQuakeRunning)
                {
                    return CCEffectResult.RETRY;
                }
                
                WorldEntity.Instance.WormSpawnComponent.TriggerWorm();

                result = CCEffectResult.SUCCESS;
            }
        }
        else if (id == "spawn_bats_kick")
        {
            // Only the result of the last of the three spawns is kept, so the effect reports
            // whatever that final call returned.
            for (int i = 0; i < 3; i++)
            {
                result = SpawnSceneInFront(DebugMappingManager.Instance.SceneBatKick, false, username, eventName);
            }
        }
        else if (id == "spawn_bats_bomb")
        {
            for (int i = 0; i < 3; i++)
            {
                result = SpawnSceneInFront(DebugMappingManager.Instance.SceneBatExplode, false, username, eventName);
            }
        }
        else if (id == "spawn_bats_eat")
        {
            for (int i = 0; i < 3; i++)
            {
                result = SpawnSceneInFront(DebugMappingManager.Instance.SceneBatEat, false, username, eventName);
            }
        }
        
        // Show toast on success
        if (result == CCEffectResult.SUCCESS)
        {
            ShowToast(username, eventName);
        }

        return result;
    }

    public static CCEffectResult OnEffectTriggeredGiveItem(string id, PackedScene scene, string username, string eventName)
    {
        var result = GiveItemToPlayer(scene);
        if (result == CCEffectResult.SUCCESS)
        {
            ShowToast(username, eventName);
        }

        return result;
    }

    /// <summary>
    /// Parameter effects are not handled and always report success.
    /// </summary>
    public static CCEffectResult OnParameterEffectTriggered(string id, Variant parameter, string username, string eventName)
    {
        return CCEffectResult.SUCCESS;
    }

    /// <summary>
    /// Bid war effects are not handled and always report success.
    /// </summary>
    public static CCEffectResult OnBidWarEffectTriggered(string id, string bid, string username, string eventName)
    {
        return CCEffectResult.SUCCESS;
    }

    public static CCEffectResult OnTimedEffectChanged(string id, TimedEffectType type, string username, string eventName)
    {
        var result = CCEffectResult.FAILURE;
        // Pause and Stop both clear the forced pickaxe use, and Start and Resume both set it.
        // Every type of change reports success and shows a toast.
        if (id == "use_pickaxe")
        {
            if (type == TimedEffectType.Start)
            {
                Player.LocalPlayer.PlayerPickaxeComponent.ForcePickaxeUse = true;
            }
            else if (type == TimedEffectType.Stop)
            {
                Player.LocalPlayer.PlayerPickaxeComponent.ForcePickaxeUse = false;
            }
            else if (type == TimedEffectType.Pause)
            {
                Player.LocalPlayer.PlayerPickaxeComponent.ForcePickaxeUse = false;
            }
            else if (type == TimedEffectType.Resume)
            {
                Player.LocalPlayer.PlayerPickaxeComponent.ForcePickaxeUse = true;
            }

            result = CCEffectResult.SUCCESS;
        }
        
        // Show toast on success
        if (result == CCEffectResult.SUCCESS)
        {
            ShowToast(username, eventName);
        }

        return result;
    }
    
    /// <summary>
    /// This always uses the local player's position for the sound, even when the effect targeted
    /// someone else.
    /// </summary>
    private static void ShowToast(string username, string eventName)
    {
        ToastUIController.Instance.Show(string.Format(Localization.ToastCrowdControlEffectText, username, eventName));
        CrowdControlManager.Instance.EffectTriggeredSound.Play(Player.LocalPlayer.GlobalPosition);
    }
    
    /// <summary>
    /// The local player already gets the global toast from ShowToast. This one is only for the
    /// affected remote player, so the local player never sees a duplicate.
    /// </summary>
    private static void ShowToastForNonLocalPlayer(Player player, string username, string eventName)
    {
        if (player != Player.LocalPlayer)
        {
            player.PlayerToastComponent.ShowToast(false, string.Format(Localization.ToastCrowdControlEffectText, username, eventName));
        }
    }

    /// <summary>
    /// The order of checks matters. The world entity and the local player are validated before
    /// their members are read, and the game mode is only asked when both the manager and its
    /// current mode exist.
    /// </summary>
    public static bool CanEffectBeRun(string id, bool allowedInHub, bool allowedWhileUnconscious)
    {
        if (!WorldEntity.Instance.IsValid()) return false;
        if (LoadingScreenManager.Instance.IsValid() && LoadingScreenManager.Instance.IsVisible) return false;
        if (WorldEntity.Instance.IsHub && !allowedInHub) return false;
        if (!Player.LocalPlayer.IsValid()) return false;
        if (Player.LocalPlayer.PlayerUnconsciousComponent.IsUnconscious && !allowedWhileUnconscious) return false;
        if (GameModeManager.Instance.IsValid() && GameModeManager.Instance.GetCurrentMode().IsValid() && !GameModeManager.Instance.GetCurrentMode().GetAllowCrowdControl())
        {
            return false;
        }
        return true;
    }
    
    private static CCEffectResult HandleEffectFloorMaterial(string id)
    {
        // The floor is only swapped while the player is standing on it. In the air the effect is
        // retried.
        if (!Player.LocalPlayer.FirstPersonMovementComponent.IsGrounded)
        {
            return CCEffectResult.RETRY;
        }

        // Each floor id maps to a fixed material id in the procedural cave. The material is
        // changed within a radius of 4 around the player.
        MaterialConfig matc = null;
        if (id == "floor_cheese")
        {
            matc = ProceduralCaveComponent.Instance.GetMaterialForId(10);
        }

        if (id == "floor_cloud")
        {
            matc = ProceduralCaveComponent.Instance.GetMaterialForId(13);
        }

        if (id == "floor_foam")
        {
            matc = ProceduralCaveComponent.Instance.GetMaterialForId(5);
        }

        if (id == "floor_ice")
        {
            matc = ProceduralCaveComponent.Instance.GetMaterialForId(4);
        }

        if (id == "floor_lava")
        {
            matc = ProceduralCaveComponent.Instance.GetMaterialForId(8);
        }

        ExplosionManager.Instance.ChangeMaterialInRadius(Player.LocalPlayer.GlobalPosition, 4f, matc);

        return CCEffectResult.SUCCESS;
    }

    private static CCEffectResult GiveItemToPlayer(PackedScene scene)
    {
        // The prefab is spawned over the network and then immediately placed in the local player's
        // hands, so this always reports success.
        var actor = Network.ComponentManager.SpawnNetworkPrefab(scene).RootNode as IEntity;
        Player.LocalPlayer.InteractableHolderComponent.PickupInteractable(actor.InteractableComponent);

        return CCEffectResult.SUCCESS;
    }
    
    private static Player GetRandomPlayer(Func<Player, bool> filter)
    {
        var allPlayer = PlayerManager.Instance.GetAllPlayer();
        // The random offset makes the scan start at an arbitrary player but still visit each one
        // exactly once. With 4 players and offset 3 the order is 3, 0, 1, 2. An empty player list
        // gives a range of 0 to -1, and the loop below then never runs, so null is returned.
        var offset = GD.RandRange(0, allPlayer.Count - 1);
        for (int i = 0; i < allPlayer.Count; i++)
        {
            var player = allPlayer[(i + offset) % allPlayer.Count];
            if (!player.IsValid()) continue;

            // The caller provides a filter that will determine if the specified player is valid
            if (!filter(player)) continue;

            return player;
        }

        return null;
    }
    
    private static CCEffectResult SpawnSceneInFront(PackedScene scene, bool randomPlayer, string username, string eventName)
    {
        // Select the player for placement logic - Local if not specified
        var player = Player.LocalPlayer;
        
        if (randomPlayer)
        {
            player = GetRandomPlayer(p => !p.DeathComponent.IsDead());
            if (player == null)
            {
                return CCEffectResult.FAILURE;
            }
        }
        
        // Shovel out space in front of the player
        Node3D holdTransform = player.InteractableHolderComponent.HoldTransform;
        // The spawn point sits one unit along the hold transform's local Z axis. The shovel below
        // clears room there first, so the spawned entity does not start embedded in the voxel
        // field.
        var position = holdTransform.GlobalPosition + holdTransform.GlobalBasis.Z * 1f;
        // The raycast's hit flag is ignored here, unlike in the dig effects, so the shovel always
        // runs with whatever material id comes back.
        ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(position, holdTransform.GlobalBasis.Z, out byte matId);
        ExplosionManager.Instance.DoShovel(position, holdTransform.GlobalBasis.Z, matId, 2f);
        
        // Spawn the entity and move it to position
        var rsp = Network.ComponentManager.SpawnNetworkPrefab(scene);
        // The same root node is viewed both as a Node3D, for placement, and as an IEntity, for
        // component access.
        var node = rsp.RootNode as Node3D;
        var entity = rsp.RootNode as IEntity;
        node.GlobalPosition = position;
        
        // If it has a chest component, set it to MakeInteractableImmediately
        if (entity.InteractableTreasureChestComponent.IsValid())
        {
            entity.InteractableTreasureChestComponent.MakeInteractableImmediately.Value = true;
        }

        // If it has a chunk component, disable chunk checks, otherwise it will get despawned
        if (entity.ChunkEntityComponent.IsValid())
        {
            entity.ChunkEntityComponent.SkipChunkCheckOnStart.Value = true;
        }
        
        ShowToastForNonLocalPlayer(player, username, eventName);
        
        return CCEffectResult.SUCCESS;
    }
}
