using System;
using System.Collections.Generic;
using Godot;

/// <summary>
/// The join handshake. A peer that connected to the host asks to join; the host approves or
/// rejects, gives an approved member its lobby index and tells everyone. Pending requests time out
/// after NetworkConfig.HandshakeTimeout when CheckHandshakeTimeout is on.
/// </summary>
public class NetworkConnectionHandshakeHandler
{
    public delegate bool CustomHandshakeHandler(uint requestId, INetworkLobbyMember sender);

    /// <summary>
    /// Asked first on the host for every request; a handler that returns true has answered (or will
    /// answer) the request itself through AnswerHandshake.
    /// </summary>
    public event CustomHandshakeHandler CustomHandshakeHandlingCallback;

    private struct PendingHandshake
    {
        public INetworkLobbyMember Member;
        public Action<NetworkHandshakeResponseType, INetworkLobbyMember> OnResponse;
        public ulong RequestTime;
    }

    private readonly Dictionary<uint, PendingHandshake> _pendingHandshakes = new();
    private readonly List<uint> _timedOutRequests = new();
    private uint _lastRequestId;
    private double _passedTimeSinceLastTimeoutCheck;

    public void Cleanup()
    {
        _pendingHandshakes.Clear();
        _timedOutRequests.Clear();
        _passedTimeSinceLastTimeoutCheck = 0;
    }

    /// <summary>
    /// Sends a join request to member (the host); onResponse gets the host's answer, or Timeout.
    /// </summary>
    public void RequestHandshake(INetworkLobbyMember member, Action<NetworkHandshakeResponseType, INetworkLobbyMember> onResponse)
    {
        if (member == null)
        {
            return;
        }

        _lastRequestId++;
        _pendingHandshakes[_lastRequestId] = new PendingHandshake
        {
            Member = member,
            OnResponse = onResponse,
            RequestTime = Time.GetTicksMsec(),
        };

        var request = new HandshakeRequestNetworkMessage
        {
            RequestId = _lastRequestId,
            Version = Game.Version.GetVersion(),
        };
        Network.MessageManager.SendMessageToMember(request, NetworkMessageSendOption.Reliable, member);
    }

    /// <summary>
    /// Host side: custom handlers first, then the default rules (version, accepting new
    /// connections).
    /// </summary>
    public void ProcessHandshakeRequest(HandshakeRequestNetworkMessage message, INetworkLobbyMember sender)
    {
        if (CustomHandshakeHandlingCallback != null)
        {
            foreach (CustomHandshakeHandler handler in CustomHandshakeHandlingCallback.GetInvocationList())
            {
                if (handler(message.RequestId, sender))
                {
                    return;
                }
            }
        }

        NetworkHandshakeResponseType responseType;
        if (message.Version != Game.Version.GetVersion())
        {
            responseType = NetworkHandshakeResponseType.RejectedInvalidVersion;
        }
        else if (!Network.AcceptNewConnections)
        {
            responseType = NetworkHandshakeResponseType.RejectedJoinNotAllowed;
        }
        else
        {
            responseType = NetworkHandshakeResponseType.Approved;
        }

        AnswerHandshake(message.RequestId, sender, responseType);
    }

    /// <summary>
    /// Host side: answers a request. An approved member is connected, gets its index, receives the
    /// index of every member and is announced to the others.
    /// </summary>
    public void AnswerHandshake(uint requestId, INetworkLobbyMember sender, NetworkHandshakeResponseType responseType)
    {
        if (sender == null)
        {
            return;
        }

        var response = new HandshakeResponseNetworkMessage
        {
            RequestId = requestId,
            ResponseType = responseType,
            NetworkTime = Network.UpdateManager.NetworkTime,
        };

        if (responseType == NetworkHandshakeResponseType.Approved)
        {
            sender.Status = NetworkConnectionStatus.Connected;
            if (sender.Index == 0)
            {
                sender.Index = Network.LobbyManager.CreateMemberIndex(sender);
            }

            response.Members = new List<NetworkLobbyMemberData>();
            foreach (var member in Network.LobbyManager.LobbyMembers)
            {
                if (member != null && member.Index != 0)
                {
                    response.Members.Add(member.GetNetworkLobbyMemberData());
                }
            }
        }

        Network.MessageManager.SendMessageToMember(response, NetworkMessageSendOption.Reliable, sender);

        if (responseType == NetworkHandshakeResponseType.Approved)
        {
            var joined = new MemberJoinedNetworkMessage { Member = sender.GetNetworkLobbyMemberData() };
            foreach (var member in Network.LobbyManager.LobbyMembers)
            {
                if (member == null || member.IsLocal || ReferenceEquals(member, sender) ||
                    member.Status != NetworkConnectionStatus.Connected)
                {
                    continue;
                }
                Network.MessageManager.SendMessageToMember(joined, NetworkMessageSendOption.Reliable, member);
            }
        }
    }

    /// <summary>
    /// Joining side: takes over the indices and network time the host sent, then reports the
    /// answer to whoever requested the handshake.
    /// </summary>
    public void ProcessHandshakeResponse(HandshakeResponseNetworkMessage message, INetworkLobbyMember sender)
    {
        if (!_pendingHandshakes.Remove(message.RequestId, out var pending))
        {
            return;
        }

        if (message.ResponseType == NetworkHandshakeResponseType.Approved)
        {
            if (message.Members != null)
            {
                foreach (var memberData in message.Members)
                {
                    var member = Network.LobbyManager.GetMemberByUserId(memberData.UserId);
                    if (member != null)
                    {
                        member.Index = memberData.Index;
                    }
                }
            }

            Network.UpdateManager.SetNetworkTime(message.NetworkTime);
        }

        pending.OnResponse?.Invoke(message.ResponseType, pending.Member ?? sender);
    }

    /// <summary>
    /// delta is summed; every HANDSHAKE_TIMEOUT_CHECK_INTERVAL seconds requests older than
    /// HandshakeTimeout are answered with Timeout.
    /// </summary>
    public void CheckTimeout(double delta)
    {
        _passedTimeSinceLastTimeoutCheck += delta;
        if (_passedTimeSinceLastTimeoutCheck < NetworkConstants.HANDSHAKE_TIMEOUT_CHECK_INTERVAL)
        {
            return;
        }
        _passedTimeSinceLastTimeoutCheck = 0;

        if (Network.Config == null || !Network.Config.CheckHandshakeTimeout || _pendingHandshakes.Count == 0)
        {
            return;
        }

        var now = Time.GetTicksMsec();
        foreach (var kv in _pendingHandshakes)
        {
            if (now - kv.Value.RequestTime >= Network.Config.HandshakeTimeout)
            {
                _timedOutRequests.Add(kv.Key);
            }
        }

        foreach (var requestId in _timedOutRequests)
        {
            if (_pendingHandshakes.Remove(requestId, out var pending))
            {
                pending.OnResponse?.Invoke(NetworkHandshakeResponseType.Timeout, pending.Member);
            }
        }
        _timedOutRequests.Clear();
    }
}
