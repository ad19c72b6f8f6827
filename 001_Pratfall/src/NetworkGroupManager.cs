/*
 * Keeps a registry of network group components, keyed first by the scene file path of each
 * component's entity node and then by component id. Components register and unregister themselves
 * here. Unregistering removes the entry and sends a reliable network event carrying the path and
 * id, and receiving that event frees the node with the same path and id locally. Once a level
 * starts unloading, both calls return early, so teardown neither changes the registry nor sends
 * events.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class NetworkGroupManager : Node, IEntity
{
    /// <summary>
    /// Assigned in _EnterTree, so the manager that entered the tree most recently is the one held
    /// here.
    /// </summary>
    public static NetworkGroupManager? Instance;
    /// <summary>
    /// Set by the pre-unload hook and never reset in this class, so registration stays off for the
    /// rest of this instance's life.
    /// </summary>
    private bool _disableNetworking;

    /// <summary>
    /// Two components with the same path and id collide; the later registration overwrites the
    /// earlier one.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, NetworkGroupComponent>> _components = new Dictionary<string, Dictionary<int, NetworkGroupComponent>>();

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;

        NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        // LevelManager.Instance must already exist when this node enters the tree, or this line
        // throws a null reference exception.
        LevelManager.Instance!.OnPreLevelUnload += OnPreLevelUnload;
    }

    private void OnPreLevelUnload()
    {
        _disableNetworking = true;
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        LevelManager.Instance!.OnPreLevelUnload -= OnPreLevelUnload;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // The host is informing us that a network group has been destroyed. this allows us to unregister the node with the same name as well.
        if (eventId == Constants.EventIdNetworkGroupUnregistered)
        {
            var data = eventData.GetEvent<NetworkEvent<string, int>>();
            if (_components.TryGetValue(data.Value1, out var comps))
            {
                // find the comp and destroy it.
                var cmp = GetNetworkGroupComponent(data.Value1, data.Value2);
                if (cmp.IsValid())
                {
                    comps.Remove(cmp.Id);
                    cmp.GetEntity<Node>().QueueFree();
                }
            }
        }
    }

    private NetworkGroupComponent? GetNetworkGroupComponent(string path, int id)
    {
        if (_components.TryGetValue(path, out var comps))
        {
            if (comps.TryGetValue(id, out var comp))
            {
                return comp;
            }
        }

        return null;
    }

    public void RegisterNetworkGroupComponent(NetworkGroupComponent cmp)
    {
        if (_disableNetworking) {
            return;
        }

        // Two instances of the same scene share one inner dictionary and are told apart only by
        // Id.
        var path = cmp.GetEntity<Node>().SceneFilePath;
        if (_components.TryGetValue(path, out var comps))
        {
            comps[cmp.Id] = cmp;
        }
        else
        {
            _components.Add(path, new Dictionary<int, NetworkGroupComponent> { { cmp.Id, cmp } });
        }
    }

    public void UnregisterNetworkGroupComponent(NetworkGroupComponent cmp)
    {
        if (_disableNetworking) {
            return;
        }

        // Returning here also leaves the entry in the registry.
        if (!this.IsEntityValid() || !NetworkComponent.IsValid())
        {
            return;
        }

        var path = cmp.GetEntity<Node>().SceneFilePath;
        if (_components.TryGetValue(path, out var comps))
        {
            comps.Remove(cmp.Id);
            // The event is sent whenever the path is known, even if this id was not in the inner
            // dictionary.
            NetworkComponent.SendEvent(
                Constants.EventIdNetworkGroupUnregistered,
                new NetworkEvent<string, int>(path, cmp.Id),
                NetworkMessageSendOption.Reliable,
                $"{nameof(Constants)}.{nameof(Constants.EventIdNetworkGroupUnregistered)}"
            );
        }
    }
}
