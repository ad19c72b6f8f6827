using System;
using System.Collections.Generic;

/// <summary>
/// Base of the Steam, EOS and offline lobby managers: the lobby this peer is in, its members and
/// their indices, and the invites waiting to be joined.
/// </summary>
public abstract class NetworkLobbyManagerBase
{
    public NetworkLobbyManagerStatus Status { get; protected set; } = NetworkLobbyManagerStatus.Ready;
    public bool IsInLobby => Status == NetworkLobbyManagerStatus.InLobby;

    public INetworkLobby CurrentLobby { get; protected set; }
    public bool IsLobbyOwner { get; protected set; }
    public INetworkLobbyMember LobbyOwner { get; protected set; }
    public INetworkLobbyMember LocalLobbyMember { get; protected set; }
    public List<INetworkLobbyMember> LobbyMembers { get; } = new(8);

    public uint MaxLobbyMembers { get; protected set; }
    /// <summary>
    /// Most members seen at once in this lobby; it does not drop when members leave.
    /// </summary>
    public int LobbyMemberPeakCount { get; protected set; }

    /// <summary>
    /// Lobbies this player accepted an invite to, oldest first.
    /// </summary>
    public Queue<INetworkLobby> Invites { get; } = new();

    public Action<INetworkLobbyMember> OnMemberJoined;
    public Action<INetworkLobbyMember> OnMemberLeft;

    public abstract bool IsSupportingMultiplayer();
    public abstract bool IsSupportingOverlay();
    public abstract void CreateLobby(NetworkLobbyCreateParams createParams, Action<bool, INetworkLobby> onComplete = null);
    public abstract void JoinLobby(string roomCode, Action<bool, INetworkLobby> onComplete = null);
    public abstract void JoinLobby(INetworkLobby lobby, Action<bool, INetworkLobby> onComplete = null);
    public abstract void LeaveLobby();
    public abstract void UpdateLobbyVisibility(NetworkLobbyVisibility visibility, Action<bool> onComplete = null);
    public abstract void ShowInviteOverlay();
    public abstract void UpdateLobbyMembers(Action<bool> onComplete = null);
    public abstract INetworkLobbyMember GetMemberByUserId(string userId);

    /// <summary>
    /// No backend offers reporting players yet.
    /// </summary>
    public virtual bool IsSupportingPlayerReporting() => false;

    /// <summary>
    /// Lets a backend open or close its lobby when Network.SetAcceptNewConnections changes.
    /// </summary>
    public virtual void OnSetAcceptNewConnections(bool accept)
    {
    }

    /// <summary>
    /// Called every frame from Network; backends that need per-frame lobby work override it.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// Leaves the lobby and forgets its members; invites stay queued so one can be joined after
    /// the shutdown.
    /// </summary>
    public virtual void Cleanup()
    {
        LeaveLobby();

        LobbyMembers.Clear();
        LocalLobbyMember = null;
        LobbyOwner = null;
        IsLobbyOwner = false;
        LobbyMemberPeakCount = 0;
    }

    /// <summary>
    /// A new lobby can be created or joined unless a create, join or leave is still running.
    /// </summary>
    public bool CanCreateOrJoinLobby()
    {
        return Status is NetworkLobbyManagerStatus.Ready or NetworkLobbyManagerStatus.InLobby;
    }

    public void AddAcceptedInviteToQueue(INetworkLobby lobby)
    {
        Invites.Enqueue(lobby);
        Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinRequested));
    }

    /// <summary>
    /// Returns null for 0 (no index yet) and for indices nobody holds.
    /// </summary>
    public INetworkLobbyMember GetMemberByIndex(byte index)
    {
        if (index == 0)
        {
            return null;
        }

        foreach (var member in LobbyMembers)
        {
            if (member != null && member.Index == index)
            {
                return member;
            }
        }
        return null;
    }

    /// <summary>
    /// The lowest index from 1 to 254 no other member holds; 255 means no owner and 0 no index,
    /// so neither is handed out. Returns 255 when all are taken.
    /// </summary>
    public byte CreateMemberIndex(INetworkLobbyMember member)
    {
        for (var index = 1; index < NetworkConstants.INVALID_MEMBER_INDEX; index++)
        {
            var holder = GetMemberByIndex((byte)index);
            if (holder == null || ReferenceEquals(holder, member))
            {
                return (byte)index;
            }
        }

        Log.Error($"No free lobby member index for member:\n{member}");
        return NetworkConstants.INVALID_MEMBER_INDEX;
    }

    /// <summary>
    /// Hands the leaving member's network components to the host (or destroys them, per their
    /// migration mode) and drops the frames and voice still buffered from it.
    /// </summary>
    protected void CleanupNetworkComponentsAfterMemberLeave(INetworkLobbyMember member)
    {
        Network.ComponentManager.MigrateNetworkComponentsOfMember(member);
        Network.UpdateManager.ClearJitterBuffer(member.Index);
        Network.VoiceManager.ClearJitterBuffer(member.Index);
    }
}
