#define INCLUDE_LOGGING

using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Godot;

/// <summary>
/// Manages registration, spawning, and persistence of <see cref="NetworkComponent"/> instances within the network.
/// <para>
/// This class is responsible for assigning unique <see cref="NetworkId"/> values to network objects,
/// tracking all active components, handling spawn and despawn operations, and maintaining spawn data consistency
/// across server and clients. It ensures that network objects remain synchronized and that blocked or reserved IDs are avoided.
/// </para>
/// </summary>
public class NetworkComponentManager
{
    /// <summary>
    /// Counts every registration since the last Cleanup, so spawn ids keep rising even when network
    /// ids are reused.
    /// </summary>
    private ulong _lastSpawnId;
    /// <summary>
    /// Last sequence handed out by GenerateNetworkId; it stays in 1..MaxRuntimeSequence once used,
    /// and 0 means none has been handed out yet.
    /// </summary>
    private uint _lastRuntimeNetworkIdSequence;

    /// <summary>
    /// Kept in step with the by-id map, since Register adds to both and Unregister removes from
    /// both. After SortNetworkComponents the list is in priority order.
    /// </summary>
    private readonly List<NetworkComponent> _networkComponents = new(256);
    private readonly Dictionary<uint, NetworkComponent> _networkComponentsById = new(256);
    // Blocked ids after despawn, id -> released ticks
    private readonly Dictionary<uint, ulong> _blockedNetworkIds = new(256);
    /// <summary>
    /// Scratch list so CheckBlockedNetworkIds can remove entries after enumerating the dictionary,
    /// which cannot be changed while it is being iterated.
    /// </summary>
    private readonly List<uint> _tempBlockList = new(32);
    private double _passedTimeSinceLastBlockCheck;

    private readonly List<NetworkComponent> _reparentingQueue = new(64);

    /// <summary>
    /// Only spawns this peer registered with authority; entries leave on Unregister or
    /// ClearSpawnData.
    /// </summary>
    private readonly List<NetworkSpawnData> _spawns = new(64);
    /// <summary>
    /// Reused buffer returned by GetFullSpawnData; its contents are replaced on each call.
    /// </summary>
    private readonly List<NetworkSpawnData> _tempSpawns = new(64);

    /// <summary>
    /// Set by every registration and cleared by SortNetworkComponents, so one sort covers a whole
    /// batch of registrations.
    /// </summary>
    private bool _isSortingRequested;

    /// <summary>
    /// Event invoked to determine the parent node for a newly spawned <see cref="NetworkComponent"/>.
    /// <para>
    /// Subscribers can supply a custom parent node. If the event provides invalid or null parent,
    /// the spawned object will default to being a child of the game root.
    /// </para>
    /// </summary>
    public event NetworkSpawnParentCallback OnGetNetworkSpawnParent;

    /// <summary>
    /// Delegate for requesting the parent node of a networked spawn operation
    /// </summary>
    public delegate Node NetworkSpawnParentCallback();

    public void Prepare()
    {
        Network.EventManager.OnNetworkEventReceived += OnOnNetworkEventReceived;
    }

    /// <summary>
    /// Returns the manager to its starting state: with both counters at 0, the next spawn id is 1
    /// and the next runtime sequence is 1.
    /// </summary>
    public void Cleanup()
    {
        // Reset all runtime-owned count and state
        _lastSpawnId = 0;
        _lastRuntimeNetworkIdSequence = 0;
        _blockedNetworkIds.Clear();
        _tempBlockList.Clear();
        _passedTimeSinceLastBlockCheck = 0;
        _reparentingQueue.Clear();
        _tempSpawns.Clear();
        _isSortingRequested = false;

        // Clear spawn data and destroy all network components afterwards
        ClearSpawnData();
        // Runs after all queues are emptied; scene components survive it but are no longer
        // tracked.
        DestroyAllNetworkComponents();
    }

    /// <summary>
    /// Reacts only to DestroyComponent; every other event id is ignored.
    /// </summary>
    private void OnOnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == (ushort)NetworkEventId.DestroyComponent)
        {
            var destroyEvent = eventData.GetEvent<NetworkComponentDestroyEvent>();
            var networkId = new NetworkId(destroyEvent.Value);
            var component = GetNetworkComponent(networkId);
            if (component.IsValid())
            {
                component.Destroy();
            }
            // Runs even when no live component matched the id.
            Network.CacheManager.ClearCache(networkId);
        }
    }

    public void RegisterNetworkComponent(NetworkComponent networkComponent)
    {
        // Id 0 is the invalid id; components carrying it are never tracked.
        if (!networkComponent.NetworkId.IsValid())
        {
            Log.Error($"Cannot register {nameof(NetworkComponent)} with invalid {nameof(NetworkId)}:\n{networkComponent}");
            return;
        }

        // Ensure IDs are globally unique
        if (_networkComponentsById.TryGetValue(networkComponent.NetworkId.Id, out var existingNetworkComponent) &&
            existingNetworkComponent.IsValid() &&
            existingNetworkComponent != networkComponent)
        {
            // Reached only when a different, still valid component holds this id. A holder that is
            // no longer valid is replaced below instead.
            Log.Error($"Duplicate NetworkId registration detected:\n" +
                      $"Id: {networkComponent.NetworkId}\n" +
                      $"Existing: {existingNetworkComponent}, vars: {existingNetworkComponent.Vars.Count}, type: {existingNetworkComponent.ObjectType}, prefab: {existingNetworkComponent.PrefabIndex}\n" +
                      $"New: {networkComponent}, vars: {networkComponent.Vars.Count}, type: {networkComponent.ObjectType}, prefab: {networkComponent.PrefabIndex}");
            return;
        }

        // Collect spawn data if authorized
        if (networkComponent.HasAuthority() && networkComponent.ObjectType == NetworkComponentType.Prefab)
        {
            // Only prefab components this peer has authority over are recorded; scene components
            // and prefabs owned by others are left out.
            _spawns.Add(new NetworkSpawnData
            {
                NetworkId = networkComponent.NetworkId,
                PrefabIndex = networkComponent.PrefabIndex,
                OwnerIndex = networkComponent.OwnerIndex.Value
            });
        }

        // Always register every spawn to the network components
        _lastSpawnId++;
        // The first registration gets spawn id 1; values do not repeat until Cleanup resets the
        // counter.
        networkComponent.SetSpawnId(_lastSpawnId);

        _networkComponents.Add(networkComponent);
        // Indexer rather than Add, so a stale holder of the same id is replaced instead of
        // throwing.
        _networkComponentsById[networkComponent.NetworkId.Id] = networkComponent;
        _isSortingRequested = true;
    }

    public void UnregisterNetworkComponent(NetworkComponent networkComponent)
    {
        // Unregister every network component from the collection
        _networkComponents.Remove(networkComponent);
        // The map entry is removed only while it still points to this component, so a newer
        // component that took over the id stays reachable.
        if (_networkComponentsById.TryGetValue(networkComponent.NetworkId.Id, out var registeredNetworkComponent) &&
            registeredNetworkComponent == networkComponent)
        {
            _networkComponentsById.Remove(networkComponent.NetworkId.Id);
        }

        // Only block ids if it was a component registered via a prefab
        if (networkComponent.ObjectType == NetworkComponentType.Prefab)
        {
            // Release time is absolute. Unregistered at tick 10000 with a block time of 5000 ms,
            // the id can be reused from tick 15000. Scene ids are never blocked.
            _blockedNetworkIds[networkComponent.NetworkId.Id] = Time.GetTicksMsec() + Network.Config.NetworkIdBlockTimeInMs;
            RemoveSpawnData(networkComponent.NetworkId);
        }
    }

    /// <summary>
    /// Builds owner &lt;&lt; 23 | sequence for the local member. Returns Invalid when there is no
    /// local member, its index is 0 or above 254, or every sequence is taken.
    /// </summary>
    public NetworkId GenerateNetworkId()
    {
        if (Network.LobbyManager.LocalLobbyMember == null)
        {
            Log.Error($"Cannot generate {nameof(NetworkId)}, lobby member is null");
            return NetworkId.Invalid;
        }

        var ownerId = Network.LobbyManager.LocalLobbyMember.Index;
        if (ownerId == 0 || ownerId > NetworkId.MaxRuntimeOwnerId)
        {
            Log.Error($"Cannot generate {nameof(NetworkId)}, invalid lobby member index:\n{ownerId}");
            return NetworkId.Invalid;
        }

        // Runtime ids carry the owner in the high bits and a sequence in the low bits.
        const uint maxAttempts = NetworkId.MaxRuntimeSequence;
        // One attempt per possible sequence value, so a full pass tries each of the 8388607
        // sequences once before giving up.
        for (var attempt = 0u; attempt < maxAttempts; attempt++)
        {
            // Wraps from 8388607 back to 1, skipping 0 because CreateRuntimeNetworkId rejects
            // sequence 0.
            _lastRuntimeNetworkIdSequence = _lastRuntimeNetworkIdSequence >= NetworkId.MaxRuntimeSequence
                ? 1u
                : _lastRuntimeNetworkIdSequence + 1u;

            var networkId = NetworkId.CreateRuntimeNetworkId(ownerId, _lastRuntimeNetworkIdSequence);
            if (IsNetworkIdAvailable(networkId))
            {
                return networkId;
            }
        }

        Log.Error($"Failed to generate unique {nameof(NetworkId)}, runtime ID space exhausted for member:\n{ownerId}");
        return NetworkId.Invalid;
    }

    /// <summary>
    /// An id is free when it is nonzero, not held by a live component and not blocked. An expired
    /// block entry is removed here as a side effect.
    /// </summary>
    private bool IsNetworkIdAvailable(NetworkId networkId)
    {
        if (!networkId.IsValid())
            return false;

        // Ensure not in use
        if (GetNetworkComponent(networkId).IsValid())
            return false;

        // Ensure not blocked
        if (_blockedNetworkIds.TryGetValue(networkId.Id, out var releaseTickTime))
        {
            if (Time.GetTicksMsec() >= releaseTickTime)
            {
                _blockedNetworkIds.Remove(networkId.Id);
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// delta is summed across calls; the sweep runs once the total reaches
    /// NetworkIdBlockCheckInterval, so both must use the same unit.
    /// </summary>
    public void CheckBlockedNetworkIds(double delta)
    {
        _passedTimeSinceLastBlockCheck += delta;
        if (_passedTimeSinceLastBlockCheck < Network.Config.NetworkIdBlockCheckInterval)
            return;

        // Resets to 0 rather than subtracting the interval, so any overshoot is dropped.
        _passedTimeSinceLastBlockCheck = 0;

        // If collection is empty, no need to continue
        if (_blockedNetworkIds.Count == 0)
            return;

        // Check blocked ids if they can be reused or if their lock time is over
        var currentTickTime = Time.GetTicksMsec();
        foreach (var kvp in _blockedNetworkIds)
        {
            if (currentTickTime >= kvp.Value)
            {
                _tempBlockList.Add(kvp.Key);
            }
        }

        // Release blocked ids if free again
        foreach (var blockedNetworkId in _tempBlockList)
        {
            _blockedNetworkIds.Remove(blockedNetworkId);
        }

        _tempBlockList.Clear();
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by the caller affect blocking.
    /// </summary>
    public Dictionary<uint, ulong> GetBlockedNetworkIds()
    {
        return _blockedNetworkIds;
    }

    /// <summary>
    /// Spawns a networked prefab using the specified prefab and optional parent node
    /// </summary>
    /// <param name="prefab">the prefab to spawn</param>
    /// <param name="parent">the parent node to add the prefab to (optional)</param>
    /// <returns>the spawned node and the <see cref="NetworkComponent"/> if successful, otherwise null</returns>
    public NetworkSpawnResult SpawnNetworkPrefab(PackedScene prefab, Node parent = null)
    {
        var networkId = GenerateNetworkId();
        if (!networkId.IsValid())
        {
            return NetworkSpawnResult.Invalid;
        }

        // LocalLobbyMember is non-null here, because GenerateNetworkId returns Invalid when it is
        // null.
        var ownerIndex = Network.LobbyManager.LocalLobbyMember.Index;
        var prefabIndex = Network.PrefabManager.GetPrefabIndex(prefab);
        return InternalSpawnNetworkPrefab(prefabIndex, networkId, ownerIndex, parent);
    }

    /// <summary>
    /// Spawns a networked prefab on the network using the provided prefab index, network ID, owner ID, and
    /// optional parent node
    /// </summary>
    /// <param name="prefabIndex">the registered prefab index</param>
    /// <param name="networkId">the network id</param>
    /// <param name="ownerIndex">the owner id</param>
    /// <param name="parent">the parent node</param>
    /// <returns>the spawned node and the <see cref="NetworkComponent"/> if successful, otherwise null</returns>
    public NetworkSpawnResult InternalSpawnNetworkPrefab(int prefabIndex, NetworkId networkId, byte ownerIndex, Node parent = null)
    {
        // The index is cast to a byte below; 255 is rejected too, so the accepted range is 0..254.
        if (prefabIndex is < 0 or >= byte.MaxValue)
        {
            Log.Error($"Invalid prefab index:\n{prefabIndex}");
            return NetworkSpawnResult.Invalid;
        }

        // Do not spawn if the component already exists
        if (GetNetworkComponent(networkId).IsValid())
        {
            return NetworkSpawnResult.Invalid;
        }

        var instantiateResult = Network.PrefabManager.InstantiateNetworkPrefab((byte)prefabIndex);
        return ConfigureNetworkPrefabAndAddToTree(prefabIndex, networkId, ownerIndex, instantiateResult, parent);
    }

    /// <summary>
    /// Configures an instantiated networked prefab using the provided network ID and owner ID, and adds it
    /// to the optional parent node
    /// </summary>
    /// <param name="prefabIndex">the registered prefab index</param>
    /// <param name="networkId">the network Id</param>
    /// <param name="ownerIndex">the owner index</param>
    /// <param name="instantiateResult">the prefab to configure</param>
    /// <param name="parent">the parent node</param>
    /// <returns>the spawned node and the <see cref="NetworkComponent"/> if successful, otherwise null</returns>
    public NetworkSpawnResult ConfigureNetworkPrefabAndAddToTree(int prefabIndex, NetworkId networkId, byte ownerIndex, NetworkPrefabInstantiateResult instantiateResult, Node parent = null)
    {
        if (instantiateResult.SpawnedNode.IsValid())
        {
            NetworkComponent networkComponent = null;
            // A negative child index skips the direct lookup and leaves only the recursive search
            // below.
            if (instantiateResult.NetworkComponentChildIndex >= 0)
            {
                networkComponent = instantiateResult.SpawnedNode.GetChild<NetworkComponent>(instantiateResult.NetworkComponentChildIndex, false);
            }

            // Fallback to slow find child recursive
            if (!networkComponent.IsValid())
            {
                networkComponent = instantiateResult.SpawnedNode.FindChildRecursive<NetworkComponent>();
            }

            // Initialize network component settings and root node
            networkComponent.Configure(networkId, ownerIndex, (byte)prefabIndex, NetworkComponentType.Prefab);
            // Id, owner and prefab index are set while the node is still outside the tree;
            // AddChild comes last.
            networkComponent.EnsureRootNode();
            // Example: prefab name "Box" with id 25165829 gives the node name "Box_25165829".
            networkComponent.RootNode.Name = new StringName(instantiateResult.PrefabName + "_" + networkId.Id);

            // Select the parent to add the prefab to
            var parentNode = parent;
            // Parent choice: the explicit parent first, then the event's result, then GameRoot.
            if (!parentNode.IsValid() && OnGetNetworkSpawnParent != null)
            {
                // With several subscribers, only the last handler's return value is used.
                parentNode = OnGetNetworkSpawnParent.Invoke();
            }

            if (!parentNode.IsValid())
            {
                parentNode = Network.Instance.GameRoot;
                if (!parentNode.IsValid())
                {
                    Log.Error($"Spawn failed, no valid parent found for network prefab:\n{prefabIndex}");
                    // We need to free the actual network component and not its root node, as it may already
                    // be part of the tree structure
                    if (networkComponent.IsValid())
                    {
                        networkComponent.Destroy();
                    }
                    return NetworkSpawnResult.Invalid;
                }
            }

            // Add the new node to the scene tree as requested
            parentNode.AddChild(instantiateResult.SpawnedNode);

            return new NetworkSpawnResult(instantiateResult.SpawnedNode, networkComponent);
        }

        Log.Error($"Prefab with id not found:\n{prefabIndex}");
        return NetworkSpawnResult.Invalid;
    }

    /// <summary>
    /// Returns the stored entry even if that component has since become invalid; callers check
    /// IsValid on the result.
    /// </summary>
    public NetworkComponent GetNetworkComponent(NetworkId networkId)
    {
        if (!networkId.IsValid())
            return null;

        return _networkComponentsById.GetValueOrDefault(networkId.Id);
    }

    /// <summary>
    /// Unlike the overload above, this also reports false when the stored component is no longer
    /// valid.
    /// </summary>
    public bool GetNetworkComponent(NetworkId networkId, out NetworkComponent networkComponent)
    {
        networkComponent = null;
        if (!networkId.IsValid())
        {
            return false;
        }

        return _networkComponentsById.TryGetValue(networkId.Id, out networkComponent) &&
               networkComponent.IsValid();
    }

    /// <summary>
    /// Live list, so callers see later registrations and re-sorting.
    /// </summary>
    public List<NetworkComponent> GetNetworkComponents()
    {
        return _networkComponents;
    }

    /// <summary>
    /// Gets all components owned by the server player
    /// </summary>
    public int GetNetworkComponentsWithoutOwner(List<NetworkComponent> networkObjects)
    {
        // 255 is the owner index treated as "no owner" here.
        return GetNetworkComponentsForMember(255, networkObjects);
    }

    /// <summary>
    /// Appends to networkObjects without clearing it and returns how many were added.
    /// </summary>
    public int GetNetworkComponentsForMember(byte memberIndex, List<NetworkComponent> networkObjects)
    {
        var count = 0;
        foreach (var networkComponent in _networkComponents)
        {
            if (networkComponent.OwnerIndex == memberIndex)
            {
                networkObjects.Add(networkComponent);
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Destroy all network components
    /// </summary>
    public void DestroyAllNetworkComponents()
    {
        // Walks backwards, and the list is cleared in full afterwards, so scene components stay in
        // the tree but are no longer tracked.
        for (var i = _networkComponents.Count - 1; i >= 0; i--)
        {
            var networkComponent = _networkComponents[i];
            if (networkComponent.IsValid() &&
                networkComponent.RootNode.IsValid())
            {
                // Scene components keep their nodes and only hand over authority. Prefab roots are
                // freed at once with Free rather than QueueFree.
                if (networkComponent.ObjectType == NetworkComponentType.Scene)
                {
                    // Do not destroy scene components, but update spawn data ownership
                    networkComponent.ChangeAuthorityToServerPlayer(null);
                }
                else
                {
                    // Destroy instantiated prefabs
                    networkComponent.RootNode.Free();
                }
            }
        }

        _networkComponents.Clear();
        _networkComponentsById.Clear();
    }

    public void SortNetworkComponents()
    {
        if (!_isSortingRequested)
            return;

        _isSortingRequested = false;
        // Runs only when something registered since the last sort; the order is by descending
        // priority.
        _networkComponents.Sort(NetworkConstants.NetworkComponentPriorityDescComparer);
    }

    /// <summary>
    /// Each component owned by the leaving member is either destroyed or handed to the lobby owner,
    /// according to its PlayerMigrationMode.
    /// </summary>
    public void MigrateNetworkComponentsOfMember(INetworkLobbyMember member)
    {
        // Backwards, so if Destroy removes entries, the ones not yet visited keep their indexes.
        for (var i = _networkComponents.Count - 1; i >= 0; i--)
        {
            var networkComponent = _networkComponents[i];
            if (networkComponent.IsValid() &&
                networkComponent.OwnerIndex == member.Index)
            {
                if (networkComponent.PlayerMigrationMode == NetworkComponentMigrationMode.Destroy)
                {
                    networkComponent.Destroy();
                }
                else
                {
                    networkComponent.ChangeAuthorityToServerPlayer(Network.LobbyManager.LobbyOwner);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the id is unknown or its component is no longer valid.
    /// </summary>
    public NetworkVarBase GetNetworkVar(NetworkId networkId, byte index)
    {
        var networkComponent = GetNetworkComponent(networkId);
        if (networkComponent.IsValid())
        {
            return networkComponent.GetVar(index);
        }

        return null;
    }

    public NetworkVar<T> GetNetworkVar<T>(NetworkId networkId, byte index)
    {
        var networkComponent = GetNetworkComponent(networkId);
        if (networkComponent.IsValid())
        {
            return networkComponent.GetVar<T>(index);
        }

        return null;
    }

    /// <summary>
    /// Messages for unknown or invalid components are dropped.
    /// </summary>
    public void ProcessChangeAuthorityMessage(ChangeAuthorityNetworkMessage message, INetworkLobbyMember sender)
    {
        var networkComponent = GetNetworkComponent(message.NetworkId);
        if (networkComponent.IsValid())
        {
            networkComponent.ProcessChangeAuthorityMessage(message, sender);
        }
    }

    public void ProcessChangeAuthorityResponseMessage(ChangeAuthorityResponseNetworkMessage message, INetworkLobbyMember sender)
    {
        var networkComponent = GetNetworkComponent(message.NetworkId);
        if (networkComponent.IsValid())
        {
            networkComponent.ProcessChangeAuthorityResponseMessage(message, sender);
        }
    }

    /// <summary>
    /// Retrieves the list of spawned network objects
    /// </summary>
    public List<NetworkSpawnData> GetSpawnData()
    {
        // Live list that covers only spawns recorded under authority; GetFullSpawnData covers
        // every tracked prefab.
        return _spawns;
    }

    /// <summary>
    /// Includes every tracked prefab regardless of authority. The returned list is reused, so the
    /// next call overwrites it; copy it to keep it.
    /// </summary>
    public List<NetworkSpawnData> GetFullSpawnData()
    {
        _tempSpawns.Clear();
        foreach (var networkComponent in _networkComponents)
        {
            if (networkComponent.IsValid() &&
                networkComponent.ObjectType == NetworkComponentType.Prefab)
            {
                _tempSpawns.Add(new NetworkSpawnData
                {
                    NetworkId = networkComponent.NetworkId,
                    PrefabIndex = networkComponent.PrefabIndex,
                    OwnerIndex = networkComponent.OwnerIndex.Value
                });
            }
        }

        return _tempSpawns;
    }

    /// <summary>
    /// Removes every entry with this id, walking backwards so RemoveAt does not skip any.
    /// </summary>
    private void RemoveSpawnData(NetworkId networkId)
    {
        for (var i = _spawns.Count - 1; i >= 0; i--)
        {
            if (_spawns[i].NetworkId == networkId)
                _spawns.RemoveAt(i);
        }
    }

    public void ClearSpawnData()
    {
        _spawns.Clear();
    }

    /// <summary>
    /// The linear Contains check keeps each component in the queue only once.
    /// </summary>
    public void ScheduleReparenting(NetworkComponent networkComponent)
    {
        if (!_reparentingQueue.Contains(networkComponent))
        {
            _reparentingQueue.Add(networkComponent);
        }
    }

    /// <summary>
    /// An entry stays queued until ApplyParentChange returns true or the component becomes invalid,
    /// so a failed reparent is retried on the next call.
    /// </summary>
    public void UpdateReparentingQueue()
    {
        // The count is taken before the loop, so anything appended during the pass waits for the
        // next call.
        var currentCount = _reparentingQueue.Count;
        if (currentCount == 0)
            return;

        for (var i = currentCount - 1; i >= 0; i--)
        {
            var networkComponent = _reparentingQueue[i];
            if (!networkComponent.IsValid() ||
                networkComponent.ApplyParentChange())
            {
                _reparentingQueue.RemoveAt(i);
            }
        }
    }

    public ReadOnlyCollection<NetworkComponent> GetReparentingQueue()
    {
        return _reparentingQueue.AsReadOnly();
    }

    /// <summary>
    /// Returns the NodePath from GameRoot to the given node.
    /// </summary>
    public string GetNetworkPath(Node node)
    {
        if (!node.IsValid())
            return null;

        // Pairs with GetNodeFromNetworkPath(path), which resolves against the same GameRoot.
        return Network.Instance.GameRoot.GetPathTo(node);
    }

    /// <summary>
    /// Returns the NodePath from the reference node to the given node.
    /// </summary>
    public string GetNetworkPath(Node node, NetworkId referenceNetworkId)
    {
        if (!node.IsValid())
            return null;

        // A reference id with no live component yields null rather than a GameRoot-relative path.
        var referenceNode = GetReferenceNode(referenceNetworkId);
        return referenceNode.IsValid() ? referenceNode.GetPathTo(node) : null;
    }

    /// <summary>
    /// Returns the NodePath from the reference node to the given node.
    /// </summary>
    public string GetNetworkPath(Node node, NetworkComponent referenceNetworkComponent)
    {
        if (!node.IsValid())
            return null;

        var referenceNode = GetReferenceNode(referenceNetworkComponent);
        return referenceNode.IsValid() ? referenceNode.GetPathTo(node) : null;
    }

    /// <summary>
    /// Resolves a NodePath relative to GameRoot.
    /// </summary>
    public T GetNodeFromNetworkPath<T>(string path) where T : Node
    {
        // A null or empty path returns null without touching the tree.
        if (string.IsNullOrEmpty(path))
            return null;

        // Returns null when no node exists at the path or it is not of type T.
        return Network.Instance.GameRoot.GetNodeOrNull<T>(path);
    }

    /// <summary>
    /// Resolves a NodePath relative to the given reference node.
    /// </summary>
    public T GetNodeFromNetworkPath<T>(string path, NetworkId referenceNetworkId) where T : Node
    {
        if (string.IsNullOrEmpty(path))
            return null;

        var referenceNode = GetReferenceNode(referenceNetworkId);
        if (!referenceNode.IsValid()) return null;

        return referenceNode.GetNodeOrNull<T>(path);
    }

    /// <summary>
    /// Resolves a NodePath relative to the given reference node.
    /// </summary>
    public T GetNodeFromNetworkPath<T>(string path, NetworkComponent referenceNetworkComponent) where T : Node
    {
        if (string.IsNullOrEmpty(path))
            return null;

        var referenceNode = GetReferenceNode(referenceNetworkComponent);
        if (!referenceNode.IsValid()) return null;

        return referenceNode.GetNodeOrNull<T>(path);
    }

    /// <summary>
    /// Returns the root node of the network component with the given NetworkId, or null if not found.
    /// </summary>
    private Node GetReferenceNode(NetworkId referenceNetworkId)
    {
        if (!referenceNetworkId.IsValid())
            return null;

        // Resolves through Network.ComponentManager rather than this instance.
        return GetReferenceNode(Network.ComponentManager.GetNetworkComponent(referenceNetworkId));
    }

    /// <summary>
    /// Returns the root node of the given network component, or null if invalid.
    /// </summary>
    private Node GetReferenceNode(NetworkComponent networkComponent)
    {
        if (networkComponent.IsValid())
            return networkComponent.RootNode;

        return null;
    }
}
