/*
 * Links a Godot node to the networking layer by giving its entity a network id, an owner index and
 * an ordered list of synchronized variables, and keeping these in step with the Network managers.
 * Configure fills in the ids, registers the owner-index var and, if enabled, the parent-path var,
 * then registers with the component manager. Authority moves when a request message reaches the
 * current owner, which stages the new index until OnBeforeSerialize. Change callbacks are held
 * back while a frame is being applied and run from OnAfterApply. On destroy, Unregister announces
 * the destruction if this peer has authority and clears manager state.
 */
using System;
using Godot;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class NetworkComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Asked on the current owner when another member wants authority; returning false denies the
    /// request.
    /// </summary>
    public delegate bool AuthorityRequestCallback(byte ownerIndex);
    public delegate void AuthorityChangedCallback(byte newOwnerIndex);

    [Export]
    public NetworkComponentMigrationMode PlayerMigrationMode = NetworkComponentMigrationMode.ChangeOwnerToServer;
    [Export]
    public bool SyncParentNode = true;

    public AuthorityRequestCallback OnAuthorityRequested;
    public AuthorityChangedCallback OnAuthorityChanged;
    /// <summary>
    /// Invoked by InvokeEventLocallyFromNetwork with the event id and the received frame event.
    /// </summary>
    public NetworkEventReceived OnNetworkEventReceived;

    private bool _isRegistered;
    private bool _didSetupNetVars;
    private bool _hasDirtyVarsReliable;
    private bool _hasDirtyVarsUnreliable;

    /// <summary>
    /// An approved request is staged in these two fields and only written to OwnerIndex in
    /// OnBeforeSerialize.
    /// </summary>
    private bool _ownershipChangeRequested;
    private byte _nextOwnerIndex;
    /// <summary>
    /// Set when the owner index changes while the update manager is applying a frame, so callbacks
    /// run later in ApplyOwnerChange.
    /// </summary>
    private bool _hasOwnerIndexChangedDuringApplyFrame;
    /// <summary>
    /// Created on first use; holds callbacks from pending RequestAuthority calls, run once on the
    /// next owner change and dropped when a request is denied.
    /// </summary>
    private List<AuthorityChangedCallback> _authorityChangedRequests;

    /// <summary>
    /// Cached by GetNetworkLayoutHash; nothing else in this class resets it.
    /// </summary>
    private uint _networkLayoutHash;
    private bool _hasNetworkLayoutHash;

    private IEntity __internalEntity;

    public NetworkId NetworkId { get; private set; } = NetworkId.Invalid;
    public ulong SpawnId { get; private set; }
    public Node RootNode { get; private set; }
    public NetworkComponentType ObjectType { get; private set; }
    [ExportGroup("Settings")]
    [Export]
    public int Priority { get; set; }
    public byte PrefabIndex { get; private set; }
    public int VarsCount { get; private set; }

    /// <summary>
    /// SetupNetVars registers this before the parent path, so with no earlier RegisterVar calls it
    /// gets var index 0 and the parent path gets 1.
    /// </summary>
    public NetworkVarOwnerIndex OwnerIndex { get; } = new NetworkVarOwnerIndex();
    public bool CanChangeOwner { get; set; } = true;
    public NetworkVarString ParentNodePath { get; } = new NetworkVarString();

    /// <summary>
    /// A var's position in this list is its byte index, used by GetVar and in the layout hash.
    /// </summary>
    public readonly List<NetworkVarBase> Vars = new List<NetworkVarBase>(8);

    public void OnEnterTree()
    {
        // Also republishes the parent path if this peer has authority.
        EnsureRootNode();

        // Prefabs are configured before they enter the tree; anything else was placed in the scene
        // and is configured as a scene component by this registration.
        if (ObjectType != NetworkComponentType.Prefab)
        {
            Network.SceneComponentManager.RegisterNetworkComponent(this);
        }

        if (IsNodeReady())
        {
            UpdateParentNode();
        }
    }

    public void OnDestroy()
    {
        Unregister();
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    /// <summary>
    /// The flag makes repeated calls from Configure register only once.
    /// </summary>
    private void Register()
    {
        if (_isRegistered)
        {
            return;
        }
        _isRegistered = true;
        Network.ComponentManager.RegisterNetworkComponent(this);
    }

    public void SetSpawnId(ulong internalId)
    {
        SpawnId = internalId;
    }

    private void Unregister()
    {
        if (!_isRegistered)
        {
            return;
        }

        // Cleared first so a second OnDestroy returns at the guard above.
        _isRegistered = false;

        // During shutdown no destroy event is sent and the managers are not touched.
        if (Network.IsShuttingDown)
        {
            return;
        }

        // HasAuthority returns true while the network is not ready, so IsReady is checked too;
        // only the owner broadcasts the destruction.
        if (HasAuthority() && Network.IsReady)
        {
            Network.EventManager.SendEvent(
                NetworkConstants.NETWORK_COMPONENT_DESTROYED_EVENT_ID, new NetworkComponentDestroyEvent(NetworkId.Id),
                NetworkMessageSendOption.Reliable
            );
        }

        if (ObjectType == NetworkComponentType.Scene)
        {
            Network.SceneComponentManager.RegisterDestroyedComponent(NetworkId);
            Network.SceneComponentManager.UnregisterNetworkComponent(this);
        }

        Network.CacheManager.ClearCache(NetworkId);
        Network.ComponentManager.UnregisterNetworkComponent(this);
        // Lets every registered var drop its link to this component.
        foreach (var networkVar in Vars)
        {
            networkVar.NetworkComponentReferenceGotDestroyed();
        }
    }

    /// <summary>
    /// Runs once; the order of the RegisterVar calls below fixes the var indices.
    /// </summary>
    private void SetupNetVars()
    {
        if (_didSetupNetVars)
        {
            return;
        }
        _didSetupNetVars = true;
        RegisterOwnerIndex();
        if (SyncParentNode)
        {
            RegisterParentNode();
        }
    }

    /// <summary>
    /// Commits a staged ownership change just before state is serialized, so the new owner index
    /// goes out with that frame; the staging fields are then reset.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void OnBeforeSerialize()
    {
        if (!_ownershipChangeRequested)
        {
            return;
        }
        OwnerIndex.Value = _nextOwnerIndex;
        _nextOwnerIndex = 0;
        _ownershipChangeRequested = false;
    }

    public void OnAfterApply()
    {
        ApplyOwnerChange();
    }

    /// <summary>
    /// Deferred form of the owner-index change handler: pending request callbacks run first, then
    /// OnAuthorityChanged, all with the current owner value.
    /// </summary>
    private void ApplyOwnerChange()
    {
        if (!_hasOwnerIndexChangedDuringApplyFrame)
        {
            return;
        }
        _hasOwnerIndexChangedDuringApplyFrame = false;
        if (_authorityChangedRequests != null && _authorityChangedRequests.Count > 0)
        {
            foreach (var request in _authorityChangedRequests)
            {
                request?.Invoke(OwnerIndex.Value);
            }

            _authorityChangedRequests.Clear();
        }

        OnAuthorityChanged?.Invoke(OwnerIndex.Value);
    }

    /// <summary>
    /// Resolves ParentNodePath through the component manager and reparents the root while keeping
    /// its global transform; returns false if the root or the resolved parent is not valid.
    /// </summary>
    public bool ApplyParentChange()
    {
        if (RootNode.IsValid())
        {
            var newParent = Network.ComponentManager.GetNodeFromNetworkPath<Node>(ParentNodePath.Value);
            if (newParent.IsValid())
            {
                RootNode.Reparent(newParent, true);
                return true;
            }
        }
        return false;
    }

    private void RegisterOwnerIndex()
    {
        RegisterVar(OwnerIndex, NetworkMessageSendOption.Reliable);

        // Outside frame application, callbacks run at once; during it, only the flag is set and
        // OnAfterApply runs them.
        OwnerIndex.OnValueChanged += (newValue) =>
        {
            if (Network.UpdateManager.IsApplyingFrame)
            {
                _hasOwnerIndexChangedDuringApplyFrame = true;
                return;
            }

            if (_authorityChangedRequests != null && _authorityChangedRequests.Count > 0)
            {
                foreach (var request in _authorityChangedRequests)
                {
                    request?.Invoke(newValue);
                }

                _authorityChangedRequests.Clear();
            }

            OnAuthorityChanged?.Invoke(newValue);
        };
    }

    /// <summary>
    /// Vars are set up before the owner value is assigned and before the component registers
    /// itself.
    /// </summary>
    public void Configure(NetworkId networkId, byte ownerIndex, byte prefabIndex, NetworkComponentType objectType)
    {
        NetworkId = networkId;
        ObjectType = objectType;
        PrefabIndex = prefabIndex;
        SetupNetVars();
        OwnerIndex.Value = ownerIndex;
        Register();
    }

    /// <summary>
    /// Runs on the current owner. The request fails if ownership is locked or the node is queued
    /// for deletion, or if OnAuthorityRequested returns false. A null sender gets no response
    /// message.
    /// </summary>
    public void ProcessChangeAuthorityMessage(ChangeAuthorityNetworkMessage message, INetworkLobbyMember sender)
    {
        bool result = CanChangeOwner && !IsQueuedForDeletion();

        if (result && OnAuthorityRequested != null)
        {
            result = OnAuthorityRequested.Invoke(message.OwnerIndex);
        }

        if (result)
        {
            _nextOwnerIndex = message.OwnerIndex;
            _ownershipChangeRequested = true;
        }

        if (sender != null)
        {
            var response = new ChangeAuthorityResponseNetworkMessage()
            {
                NetworkId = NetworkId,
                IsApproved = result
            };
            Network.MessageManager.SendMessageToMember(response, NetworkMessageSendOption.Reliable, sender);
        }
    }

    /// <summary>
    /// On denial, queued callbacks are dropped. On approval nothing happens here, because the
    /// callbacks run when the owner-index change arrives.
    /// </summary>
    public void ProcessChangeAuthorityResponseMessage(ChangeAuthorityResponseNetworkMessage message, INetworkLobbyMember sender)
    {
        if (!message.IsApproved)
        {
            _authorityChangedRequests?.Clear();
        }
    }

    /// <summary>
    /// With no server member, ownership falls back to index 0.
    /// </summary>
    public void ChangeAuthorityToServerPlayer(INetworkLobbyMember server)
    {
        if (server != null)
        {
            OwnerIndex.Value = server.Index;
        }
        else
        {
            OwnerIndex.Value = 0;
        }
    }
    
    /// <summary>
    /// With no network, during shutdown or without a local member, this always reports authority,
    /// so local logic acts as owner.
    /// </summary>
    public bool HasAuthority()
    {
        if (!Network.IsReady || Network.IsShuttingDown || Network.LobbyManager.LocalLobbyMember == null)
        {
            return true;
        }
        return OwnerIndex.Value == Network.LobbyManager.LocalLobbyMember.Index;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool HasAuthority(byte ownerIndex)
    {
        return OwnerIndex.Value == ownerIndex;
    }

    /// <summary>
    /// 255 is the index treated as having no owner; while the network is not ready this counts as
    /// owned.
    /// </summary>
    public bool HasOwner()
    {
        if (Network.IsReady == false)
        {
            return true;
        }
        return OwnerIndex.Value != 255;
    }

    /// <summary>
    /// Three cases: already owner, so call back at once; owned by someone else, so message that
    /// owner and queue the callback; unowned, so take ownership directly. Example: local index 2
    /// and owner 5 sends a request to member 5.
    /// </summary>
    public void RequestAuthority(AuthorityChangedCallback onAuthorityChanged = null)
    {
        if (HasAuthority())
        {
            onAuthorityChanged?.Invoke(OwnerIndex.Value);
            return;
        }

        if (HasOwner())
        {
            var msg = new ChangeAuthorityNetworkMessage()
            {
                NetworkId = NetworkId,
                OwnerIndex = Network.LobbyManager.LocalLobbyMember.Index
            };
            if (onAuthorityChanged != null)
            {
                _authorityChangedRequests ??= new List<AuthorityChangedCallback>();
                _authorityChangedRequests.Add(onAuthorityChanged);
            }
            Network.MessageManager.SendMessageToMemberIndex(msg, NetworkMessageSendOption.Reliable, OwnerIndex.Value);
        }
        else
        {
            OwnerIndex.Value = Network.LobbyManager.LocalLobbyMember.Index;
            onAuthorityChanged?.Invoke(OwnerIndex.Value);
        }
    }

    private void RegisterParentNode()
    {
        RegisterVar(ParentNodePath, NetworkMessageSendOption.Reliable);

        // Only remotely received paths schedule a reparent; local changes made by UpdateParentNode
        // do not.
        ParentNodePath.OnRemoteValueChanged += (_) =>
        {
            Network.ComponentManager.ScheduleReparenting(this);
        };
    }

    /// <summary>
    /// Only the authority publishes its current parent as a network path.
    /// </summary>
    private void UpdateParentNode()
    {
        if (!SyncParentNode || !HasAuthority())
        {
            return;
        }
        ParentNodePath.Value = Network.ComponentManager.GetNetworkPath(RootNode.GetParent());
    }

    /// <summary>
    /// The index is the list count before adding. Example: after owner index and parent path, the
    /// next var gets index 2 and VarsCount becomes 3.
    /// </summary>
    public void RegisterVar(NetworkVarBase var, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable)
    {
        byte index = (byte) Vars.Count;
        var.SetNetworkComponentReference(this, NetworkId, index, sendOption);
        Vars.Add(var);
        VarsCount = index + 1;
    }

    /// <summary>
    /// An out-of-range index logs the component's identity and layout hash to help trace layout
    /// mismatches, then returns null.
    /// </summary>
    public NetworkVarBase GetVar(byte index)
    {
        if (index < VarsCount)
        {
            return Vars[index];
        }

        Log.Error($"Invalid var index for network component:\n" +
            $"Component: {this}\n" +
            $"Index: {index}\n" +
            $"Available indices: {Vars.Count}\n" +
            $"NetworkId: {NetworkId}\n" +
            $"ObjectType: {ObjectType}\n" +
            $"PrefabIndex: {PrefabIndex}\n" +
            $"OwnerIndex: {OwnerIndex.Value}\n" +
            $"SpawnId: {SpawnId}\n" +
            $"LayoutHash: {GetNetworkLayoutHash()}\n" +
            $"RootPath: {RootNode?.GetPath()}");
        return null;
    }

    /// <summary>
    /// Same as GetVar, but the cast throws InvalidCastException if the var at that index is not a
    /// NetworkVar&lt;T&gt;.
    /// </summary>
    public NetworkVar<T> GetVar<T>(byte index)
    {
        if (index < VarsCount)
        {
            return (NetworkVar<T>)Vars[index];
        }

        Log.Error($"Invalid var index for network component:\n" +
            $"Component: {this}\n" +
            $"Index: {index}\n" +
            $"Available indices: {Vars.Count}\n" +
            $"NetworkId: {NetworkId}\n" +
            $"ObjectType: {ObjectType}\n" +
            $"PrefabIndex: {PrefabIndex}\n" +
            $"OwnerIndex: {OwnerIndex.Value}\n" +
            $"SpawnId: {SpawnId}\n" +
            $"LayoutHash: {GetNetworkLayoutHash()}\n" +
            $"RootPath: {RootNode?.GetPath()}");
        return null;
    }

    /// <summary>
    /// Reliable and unreliable dirty state are kept apart so each channel can be checked and
    /// cleared independently.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetHasDirtyVars(NetworkMessageSendOption sendOption)
    {
        if (sendOption == NetworkMessageSendOption.Reliable)
        {
            _hasDirtyVarsReliable = true;
        }
        else
        {
            _hasDirtyVarsUnreliable = true;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool HasDirtyVars(NetworkMessageSendOption sendOption)
    {
        return sendOption == NetworkMessageSendOption.Reliable ? _hasDirtyVarsReliable : _hasDirtyVarsUnreliable;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ClearHasDirtyVars(NetworkMessageSendOption sendOption)
    {
        if (sendOption == NetworkMessageSendOption.Reliable)
        {
            _hasDirtyVarsReliable = false;
        }
        else
        {
            _hasDirtyVarsUnreliable = false;
        }
    }

    /// <summary>
    /// CallerArgumentExpression records the source text passed as eventId, for example a constant's
    /// name, as eventIdName.
    /// </summary>
    public void SendEvent(ushort eventId, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable,
        [System.Runtime.CompilerServices.CallerArgumentExpression("eventId")] string eventIdName = null)
    {
        Network.EventManager.SendEvent(this, eventId, NetworkEvent.Empty, sendOption, eventIdName);
    }

    public void SendEvent<T>(ushort eventId, T networkEvent, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable,
        [System.Runtime.CompilerServices.CallerArgumentExpression("eventId")] string eventIdName = null) where T : INetworkEvent
    {
        Network.EventManager.SendEvent(this, eventId, networkEvent, sendOption, eventIdName);
    }

    public void InvokeEventLocallyFromNetwork(NetworkFrameEvent networkEvent)
    {
        OnNetworkEventReceived?.Invoke(networkEvent.EventId, networkEvent);
    }

    /// <summary>
    /// Mixes object type, prefab index, var count and each var's index, full type name and send
    /// option, so differing var layouts give differing hashes. The cached value is returned unless
    /// forceRecalculate is set; RegisterVar does not clear the cache.
    /// </summary>
    public uint GetNetworkLayoutHash(bool forceRecalculate = false)
    {
        if (_hasNetworkLayoutHash && !forceRecalculate)
        {
            return _networkLayoutHash;
        }

        unchecked
        {
            uint hash = 2166136261u;

            AddToHash(ref hash, ObjectType.ToString());
            AddToHash(ref hash, PrefabIndex.ToString());
            AddToHash(ref hash, VarsCount.ToString());

            for (int i = 0; i < VarsCount; i++)
            {
                var networkVar = Vars[i];
                AddToHash(ref hash, i.ToString());
                AddToHash(ref hash, networkVar.GetType().FullName);
                AddToHash(ref hash, networkVar.SendOption.ToString());
            }

            _hasNetworkLayoutHash = true;
            _networkLayoutHash = hash;
            return hash;
        }
    }

    /// <summary>
    /// Each character is XORed in and then multiplied, and a trailing XOR with 255 plus a multiply
    /// separates strings, so "ab","c" and "a","bc" hash differently. A null value adds only that
    /// separator.
    /// </summary>
    private static void AddToHash(ref uint hash, string value)
    {
        if (value == null)
        {
            value = string.Empty;
        }

        unchecked
        {
            for (int i = 0; i < value.Length; i++)
            {
                hash ^= value[i];
                hash *= 16777619u;
            }

            hash ^= 255u;
            hash *= 16777619u;
        }
    }

    /// <summary>
    /// Falls back to the owning entity as the root when none is set.
    /// </summary>
    public void EnsureRootNode()
    {
        if (!RootNode.IsValid())
        {
            RootNode = Entity as Node;
        }
        UpdateParentNode();
    }

    /// <summary>
    /// Frees the whole root node, not just this component, and does nothing if it is already
    /// queued.
    /// </summary>
    public void Destroy()
    {
        if (RootNode.IsValid() && !RootNode.IsQueuedForDeletion())
        {
            RootNode.QueueFree();
        }
    }

    /// <summary>
    /// Uses the root's name when available; otherwise the name is built from the network id.
    /// </summary>
    public override string ToString()
    {
        if (RootNode.IsValid())
        {
            return RootNode.Name;
        }
        return $"NetworkComponent_{NetworkId}";
    }

    #region Lifecycle

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.NetworkComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<NetworkComponent>(this);

    /// <summary>
    /// This component needs no per-frame updates.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    /// <summary>
    /// _Notification forwards here, and the helper dispatches Godot notifications to the lifecycle
    /// methods such as OnEnterTree and OnDestroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
