/*
 * Keeps a list of hub item bodies with the scenes they came from and carries them across level
 * reloads while the world is the hub. Before unload, on the authority side only, each valid item's
 * scene, global transform and node are saved to spawn memory and the list is emptied. After load,
 * saved nodes that are still valid are registered again, and the others are spawned from their
 * scene at the saved transform. The level handlers are attached in OnStart and detached in
 * OnDestroy.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class HubItemManager : Node, IEntity, ILifecycleHandler
{
    // Quick access
    public static HubItemManager Instance;

    // Registered hub items
    private List<(RigidBody3DEntity Instance, PackedScene Scene)> _hubItems = new();
    private List<(PackedScene Scene, Transform3D Transform, RigidBody3DEntity Node)> _spawnMemory = new();


    public override void _EnterTree()
    {
        base._EnterTree();
        // Whichever manager entered the tree last becomes Instance.
        Instance = this;
    }


    public void OnStart()
    {
        LevelManager.Instance.OnPreLevelUnload += OnPreLevelUnload;
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }


    public void OnDestroy()
    {
        LevelManager.Instance.OnPreLevelUnload -= OnPreLevelUnload;
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }


    /// <summary>
    /// Entities are compared by reference and a repeat call returns early, so re-registering an
    /// item that is already listed adds nothing.
    /// </summary>
    public void RegisterHubItem(RigidBody3DEntity entity, PackedScene scene)
    {
        foreach (var item in _hubItems)
        {
            if (item.Instance == entity)
                return;
        }

        _hubItems.Add((entity, scene));
    }


    /// <summary>
    /// Takes at most one entry out of each list; removing the entity from spawn memory as well
    /// keeps post-load from re-registering or respawning it.
    /// </summary>
    public void UnregisterHubItem(RigidBody3DEntity entity)
    {
        // Remove from hub items
        for (int i = 0; i < _hubItems.Count; i++)
        {
            if (_hubItems[i].Instance == entity)
            {
                _hubItems.RemoveAt(i);
                break;
            }
        }

        // Remove from spawn memory
        for (int i = 0; i < _spawnMemory.Count; i++)
        {
            if (_spawnMemory[i].Node == entity)
            {
                _spawnMemory.RemoveAt(i);
                return;
            }
        }
    }


    private void OnPreLevelUnload()
    {
        // Only the side with network authority saves and restores items; every other side leaves
        // both lists untouched.
        if (!LevelManager.Instance.IsValid() || !LevelManager.Instance.NetworkComponent.HasAuthority())
            return;

        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            // Clearing first leaves memory holding only this unload's snapshot.
            _spawnMemory.Clear();

            for (int i = 0; i < _hubItems.Count; i++)
            {
                var item = _hubItems[i];
                // Invalid items are dropped without being remembered, so they are neither restored
                // nor respawned.
                if (item.Instance.IsValid())
                {
                    _spawnMemory.Add((item.Scene, item.Instance.GlobalTransform, item.Instance));
                    // Every entry leaves the list: a still-valid item moves into spawn memory, and
                    // post-load re-registers what survived or gets respawned. The i-- keeps the index on
                    // the element that shifted into this slot.
                    _hubItems.RemoveAt(i--);
                }
                else
                {
                    _hubItems.RemoveAt(i--);
                }
            }
        }
    }


    private void OnPostLevelLoad()
    {
        if (!LevelManager.Instance.IsValid() || !LevelManager.Instance.NetworkComponent.HasAuthority())
            return;

        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            foreach (var item in _spawnMemory)
            {
                if (item.Node.IsValid())
                {
                    RegisterHubItem(item.Node, item.Scene);
                    continue;
                }

                // If the spawned root is not a valid RigidBody3DEntity, nothing is placed or
                // registered for that entry.
                if (Network.ComponentManager.SpawnNetworkPrefab(item.Scene, null).RootNode is RigidBody3DEntity instance && instance.IsValid())
                {
                    instance.GlobalTransform = item.Transform;
                    RegisterHubItem(instance, item.Scene);
                }
            }

            // Every entry was either still alive or respawned, and registered again, so the
            // memory is spent.
            _spawnMemory.Clear();
        }
    }


    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }
}
