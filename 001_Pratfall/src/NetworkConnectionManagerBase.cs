using System;

/// <summary>
/// Base of the Steam, EOS and offline connection managers: sending (through InternalSendData),
/// readiness, the join handshake answer, pings and kicks. Subclasses connect and disconnect members
/// and move bytes.
/// </summary>
public abstract class NetworkConnectionManagerBase
{
    private double _passedTimeSinceLastPing;

    /// <summary>
    /// Set once this peer may exchange frames: the host when its lobby exists, a joining peer when
    /// the host approved its handshake.
    /// </summary>
    public bool IsReady { get; private set; }

    /// <summary>
    /// False when the backend cannot accept incoming connections, so creating a lobby is refused.
    /// </summary>
    public bool CanHost { get; protected set; } = true;

    public NetworkNatType NatType { get; protected set; } = NetworkNatType.Unknown;

    /// <summary>
    /// Members other than the local one with an established connection.
    /// </summary>
    public int ValidConnectionCount
    {
        get
        {
            var lobbyManager = Network.LobbyManager;
            if (lobbyManager == null)
            {
                return 0;
            }

            var count = 0;
            foreach (var member in lobbyManager.LobbyMembers)
            {
                if (member != null && !member.IsLocal && member.Status == NetworkConnectionStatus.Connected)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public abstract NetworkConnectionBackendType GetBackendType();
    public abstract string GetLocalUserId();
    public abstract bool IsInitialized();
    public abstract void Connect(INetworkLobbyMember member, Action<bool, INetworkLobbyMember> onComplete = null);
    public abstract void Disconnect(INetworkLobbyMember member, Action<bool> onComplete = null);
    protected abstract void InternalSendData(NetworkMessageSendParams sendParams);

    /// <summary>
    /// The Epic user id of this peer, which lobbies publish as host and member id; empty while
    /// nobody is logged in to EOS.
    /// </summary>
    public string GetEosUserId()
    {
        return EosManager.LocalUserId;
    }

    public virtual void Cleanup()
    {
        IsReady = false;
        _passedTimeSinceLastPing = 0;
    }

    /// <summary>
    /// Receives pending data; backends override it and call the base first.
    /// </summary>
    public virtual void Poll()
    {
    }

    /// <summary>
    /// Sends queued data; backends override it and call the base first.
    /// </summary>
    public virtual void Flush()
    {
    }

    /// <summary>
    /// Reports the NAT type; backends without peer to peer NAT traversal report NotSupported.
    /// </summary>
    public virtual void UpdateNatType(Action<NetworkNatType> onComplete = null)
    {
        NatType = NetworkNatType.NotSupported;
        onComplete?.Invoke(NatType);
    }

    public void SetReady()
    {
        if (IsReady)
        {
            return;
        }

        IsReady = true;
        Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.Ready));
    }

    public void SendData(NetworkMessageSendParams sendParams)
    {
        InternalSendData(sendParams);
    }

    public void DisconnectAll()
    {
        var lobbyManager = Network.LobbyManager;
        if (lobbyManager == null)
        {
            return;
        }

        // Walks a copy, since a backend may change the member list while disconnecting.
        foreach (var member in lobbyManager.LobbyMembers.ToArray())
        {
            if (member != null && !member.IsLocal)
            {
                Disconnect(member);
            }
        }
    }

    /// <summary>
    /// Host only: tells the member it was removed, then closes the connection to it.
    /// </summary>
    public void KickPlayer(INetworkLobbyMember member, NetworkMemberKickReason reason)
    {
        if (member == null || member.IsLocal || Network.LobbyManager is not { IsLobbyOwner: true })
        {
            return;
        }

        Network.MessageManager.SendMessageToMember(new KickMemberNetworkMessage { Reason = reason }, NetworkMessageSendOption.Reliable, member);
        Flush();
        Disconnect(member);
    }

    /// <summary>
    /// delta is summed; every PING_INTERVAL seconds each connected member gets a ping.
    /// </summary>
    public void PingAllPlayer(double delta)
    {
        _passedTimeSinceLastPing += delta;
        if (_passedTimeSinceLastPing < NetworkConstants.PING_INTERVAL)
        {
            return;
        }
        _passedTimeSinceLastPing = 0;

        if (ValidConnectionCount == 0)
        {
            return;
        }

        var ping = new PingNetworkMessage
        {
            Time = Network.UpdateManager.NetworkTime,
            IsResponse = false,
        };
        Network.MessageManager.SendMessageToMember(ping, NetworkMessageSendOption.Unreliable);
    }

    /// <summary>
    /// A ping is sent back unchanged; an answer to our own ping gives the round trip in
    /// milliseconds.
    /// </summary>
    public void ProcessPingMessage(PingNetworkMessage message, INetworkLobbyMember sender)
    {
        if (!message.IsResponse)
        {
            message.IsResponse = true;
            Network.MessageManager.SendMessageToMember(message, NetworkMessageSendOption.Unreliable, sender);
            return;
        }

        sender.Ping = (Network.UpdateManager.NetworkTime - message.Time) * 1000.0;
    }

    /// <summary>
    /// Called with the host's answer to the handshake this peer requested after connecting.
    /// </summary>
    protected void ProcessHandshakeResponse(NetworkHandshakeResponseType responseType, INetworkLobbyMember member)
    {
        switch (responseType)
        {
            case NetworkHandshakeResponseType.Approved:
                member.Status = NetworkConnectionStatus.Connected;
                SetReady();
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.Connected));
                // The host sends the whole state only when asked.
                var request = new RequestFullFrameNetworkMessage
                {
                    SenderIndex = Network.LobbyManager.LocalLobbyMember?.Index ?? 0,
                };
                Network.MessageManager.SendMessageToMember(request, NetworkMessageSendOption.Reliable, member);
                break;

            case NetworkHandshakeResponseType.RejectedInvalidVersion:
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionRejectedInvalidVersion));
                break;

            case NetworkHandshakeResponseType.RejectedJoinNotAllowed:
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionRejectedJoinNotAllowed));
                break;

            default:
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionFailed));
                break;
        }
    }
}
