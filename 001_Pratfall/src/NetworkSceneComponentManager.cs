/*
 * Keeps the list of scene-placed network components and the ids of destroyed ones.
 * RegisterNetworkComponent gives an unregistered component an id computed from its root node,
 * configures it as a scene object owned by the lobby owner, and records it. Destroyed ids are
 * collected only while the network is ready, and SendDestroyedComponentIdsEvents sends them as
 * reliable events. Cleanup empties both lists and clears the scene-change flag.
 */
using Godot;

public class NetworkSceneComponentManager
{
    private readonly System.Collections.Generic.List<NetworkComponent> _networkComponents = new(256);
    private readonly System.Collections.Generic.List<NetworkId> _destroyedComponentIds = new(32);

    /// <summary>
    /// Static, so the flag is shared by every instance; only BeginSceneChange, EndSceneChange and
    /// Cleanup set it.
    /// </summary>
    public static bool IsChangingScenes { get; private set; }

    /// <summary>
    /// Call when network closes or connection is lost. Clears the lists
    /// </summary>
    public void Cleanup()
    {
        IsChangingScenes = false;

        _networkComponents.Clear();
        _destroyedComponentIds.Clear();
    }

    public void RegisterNetworkComponent(NetworkComponent networkComponent)
    {
        // Skips components already in the list or already holding an id other than
        // NetworkId.Invalid, so registering twice has no effect.
        if (!_networkComponents.Contains(networkComponent) && networkComponent.NetworkId == NetworkId.Invalid)
        {
            var owner = Network.LobbyManager.LobbyOwner;
            var networkId = GenerateNetworkId(networkComponent);
            Network.ComponentManager.GetNetworkComponent(networkId).IsValid();

            // Without a lobby owner, the owner index falls back to 255; the prefab index is 255
            // for every component registered here.
            networkComponent.Configure(
                networkId: networkId,
                ownerIndex: owner != null ? owner.Index : (byte)255,
                prefabIndex: 255,
                objectType: NetworkComponentType.Scene);
            networkComponent.ChangeAuthorityToServerPlayer(Network.LobbyManager.LobbyOwner);
            networkComponent.EnsureRootNode();
            // Appends the id to the node name: a root called Door with id 42 becomes Door_42.
            networkComponent.RootNode.Name = $"{networkComponent.RootNode.Name}_{networkId.Id}";

            _networkComponents.Add(networkComponent);
        }
    }

    public void UnregisterNetworkComponent(NetworkComponent networkComponent)
    {
        var index = _networkComponents.IndexOf(networkComponent);
        if (index >= 0)
        {
            _networkComponents.RemoveAt(index);
        }
    }

    public System.Collections.ObjectModel.ReadOnlyCollection<NetworkComponent> GetNetworkComponents()
    {
        return _networkComponents.AsReadOnly();
    }

    public void BeginSceneChange()
    {
        IsChangingScenes = true;
    }

    public void EndSceneChange()
    {
        IsChangingScenes = false;
    }

    public void RegisterDestroyedComponent(NetworkId networkId)
    {
        if (!Network.IsReady) { return; }

        // Contains keeps the ids unique by a linear scan of the list.
        if (!_destroyedComponentIds.Contains(networkId))
        {
            _destroyedComponentIds.Add(networkId);
        }
    }

    public void SendDestroyedComponentIdsEvents()
    {
        // The list is not emptied here, so calling this again resends the same ids until Cleanup
        // runs.
        foreach (var networkId in _destroyedComponentIds)
        {
            Network.EventManager.SendEvent(NetworkConstants.NETWORK_COMPONENT_DESTROYED_EVENT_ID,
                new NetworkComponentDestroyEvent(networkId.Id), NetworkMessageSendOption.Reliable, "NetworkConstants.NETWORK_COMPONENT_DESTROYED_EVENT_ID");
        }
    }

    public System.Collections.Generic.List<NetworkId> GetDestroyedComponentIds()
    {
        // Returns the live list, not a copy, so changes made by the caller affect later sends.
        return _destroyedComponentIds;
    }

    private NetworkId GenerateNetworkId(NetworkComponent networkComponent)
    {
        if (!networkComponent.IsValid() || !networkComponent.RootNode.IsValid())
        {
            return NetworkId.Invalid;
        }

        return NetworkId.CreateSceneNetworkId(NetworkHelper.GetDeterministicSceneStableValue(networkComponent.RootNode));
    }
}
