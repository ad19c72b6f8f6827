/*
 * Outgoing messages pass through SendMessageToMember or SendMessageToMemberIndex, which resolve
 * the receiver and hand off to SendMessage; it writes the header and payload into the shared
 * _writer, picks the member that physically receives the bytes and passes them to the connection
 * manager. Incoming packets enter at ReceivedMessage, where the host may pass them on through
 * Forward before they are handled locally. Handled packets are copied into the shared _reader, and
 * ProcessMessage deserializes them by id and calls the handshake handler, connection manager,
 * lobby, component, update or voice manager. One writer and one reader serve every call, so each
 * send and each receive starts by resetting them.
 */
using System;

/// <summary>
/// Frames messages with a header (message id, sender index, receiver index), hands them to the
/// connection manager and dispatches received ones. Peers other than the host only talk to the
/// host, which passes on messages meant for other members; messages that SendDirectlyToClient go
/// straight to every connected member instead.
/// </summary>
public class NetworkMessageManager
{
    /// <summary>
    /// Reused for every outgoing message; SendMessage rewinds it to zero before writing.
    /// </summary>
    private readonly ByteBufferWriter _writer = new(NetworkConstants.DEFAULT_BUFFER_SIZE);
    /// <summary>
    /// Holds a copy of the packet being handled so the handlers called from ProcessMessage
    /// deserialize from it.
    /// </summary>
    private readonly ByteBufferReader _reader = new(NetworkConstants.DEFAULT_BUFFER_SIZE);

    /// <summary>
    /// One byte each for message id, sender index and receiver index; the payload starts right
    /// after.
    /// </summary>
    private const int HeaderSize = 3;

    /// <summary>
    /// Sends to one member, or to every member when receiver is null.
    /// </summary>
    public void SendMessageToMember<T>(T message, NetworkMessageSendOption sendOption, INetworkLobbyMember receiver = null) where T : INetworkMessage
    {
        // A receiver whose Index is still 0 is written as 0, the host id, which
        // IsAddressedToLocalMember accepts on every member, so an unindexed peer still handles it.
        var receiverIndex = receiver?.Index ?? NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID;
        SendMessage(message, sendOption, receiverIndex, receiver);
    }

    /// <summary>
    /// Sends to the member with this index; 0 addresses the host and 255 every member.
    /// </summary>
    public void SendMessageToMemberIndex<T>(T message, NetworkMessageSendOption sendOption, byte receiverIndex) where T : INetworkMessage
    {
        // For a broadcast the receiver stays null, as it does for an index no member holds, while
        // the header still carries the given index.
        INetworkLobbyMember receiver = null;
        if (receiverIndex == NetworkConstants.SERVER_MESSAGE_RECEIVER_ID)
        {
            receiver = Network.LobbyManager?.LobbyOwner;
        }
        else if (receiverIndex != NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID)
        {
            receiver = Network.LobbyManager?.GetMemberByIndex(receiverIndex);
        }

        SendMessage(message, sendOption, receiverIndex, receiver);
    }

    private void SendMessage<T>(T message, NetworkMessageSendOption sendOption, byte receiverIndex, INetworkLobbyMember receiver) where T : INetworkMessage
    {
        var connectionManager = Network.ConnectionManager;
        var lobbyManager = Network.LobbyManager;
        // Without either manager the message is dropped without logging.
        if (connectionManager == null || lobbyManager == null)
        {
            return;
        }

        _writer.SeekZero();
        _writer.Write((byte)message.GetMessageId());
        // Sender index 0 (no local member or no index yet) tells the receiving side to treat the
        // transport sender as the originator.
        _writer.Write(lobbyManager.LocalLobbyMember?.Index ?? (byte)0);
        _writer.Write(receiverIndex);
        message.Serialize(_writer);

        // Members other than the host reach the others through the host, unless the message may go
        // directly.
        var target = receiver;
        // Example: a non-host member with index 3 sending to index 5 has target set to the host
        // while the header keeps 5; the host's ReceivedMessage sees 5 is neither 0 nor its own
        // index and forwards the untouched bytes. Handshake messages keep their own receiver.
        if (!lobbyManager.IsLobbyOwner && !message.SendDirectlyToClient() &&
            (target == null || !target.IsServer) && lobbyManager.LobbyOwner != null &&
            (message.GetMessageId() is not (NetworkMessageId.HandshakeRequest or NetworkMessageId.HandshakeResponse)))
        {
            target = lobbyManager.LobbyOwner;
        }

        connectionManager.SendData(new NetworkMessageSendParams
        {
            Receiver = target,
            SendOption = sendOption,
            AllowSendToNotConnectedConnections = message.AllowSendToNotConnectedConnections(),
            MessageId = message.GetMessageId(),
            TrafficType = message.GetTrafficType(),
            Data = _writer.Buffer.ToMemory(),
        });
    }

    /// <summary>
    /// Entry point for every packet a backend received from a member.
    /// </summary>
    public void ReceivedMessage(INetworkLobbyMember sender, ReadOnlyMemory<byte> data)
    {
        // Packets shorter than the three-byte header are ignored; the payload length is left to
        // each message's Deserialize.
        if (sender == null || data.Length < HeaderSize)
        {
            return;
        }

        // Stamped before any addressing check, so packets the host forwards or a member ignores
        // still count as traffic from this sender.
        sender.LastReceivedPacketTime = Network.UpdateManager.NetworkTime;

        var span = data.Span;
        var messageId = (NetworkMessageId)span[0];
        var senderIndex = span[1];
        var receiverIndex = span[2];

        var lobbyManager = Network.LobbyManager;
        var localIndex = lobbyManager?.LocalLobbyMember?.Index ?? 0;

        // The host passes on what was not meant for it alone, keeping the original header.
        if (lobbyManager is { IsLobbyOwner: true } && receiverIndex != NetworkConstants.SERVER_MESSAGE_RECEIVER_ID &&
            receiverIndex != localIndex)
        {
            // Example: the host with index 1 receiving receiverIndex 255 forwards to the others
            // and then also handles it; receiverIndex 4 is only forwarded. Receiver 0 or the
            // host's own index skips forwarding.
            Forward(sender, receiverIndex, messageId, data);
            if (receiverIndex != NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID)
            {
                return;
            }
        }
        else if (!IsAddressedToLocalMember(messageId, receiverIndex, localIndex))
        {
            // A non-host member drops packets meant for another index.
            return;
        }

        // A message passed on by the host comes from the member in the header, not from the host.
        var originalSender = senderIndex != 0 && senderIndex != sender.Index
            ? lobbyManager?.GetMemberByIndex(senderIndex) ?? sender
            : sender;

        // The handler's Deserialize starts right after the header.
        _reader.CopyFrom(data);
        _reader.SetPosition(HeaderSize);
        ProcessMessage(messageId, originalSender);
    }

    /// <summary>
    /// A member handles what goes to every member, to the host or to its own index. The host's
    /// handshake answer is addressed to the index it hands out, which the joiner takes from it.
    /// </summary>
    public static bool IsAddressedToLocalMember(NetworkMessageId messageId, byte receiverIndex, byte localIndex)
    {
        // Receiver 0 is accepted by every member, not only the host, since non-host members
        // receive host-addressed traffic only when it reaches them directly.
        return receiverIndex == NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID ||
               receiverIndex == NetworkConstants.SERVER_MESSAGE_RECEIVER_ID ||
               receiverIndex == localIndex ||
               messageId == NetworkMessageId.HandshakeResponse;
    }

    /// <summary>
    /// Resends the received bytes with their original header, so the final receiver still sees the
    /// original sender index. The send option is not in the header and is derived from the message
    /// id instead.
    /// </summary>
    private void Forward(INetworkLobbyMember sender, byte receiverIndex, NetworkMessageId messageId, ReadOnlyMemory<byte> data)
    {
        // Only voice is marked as voice traffic; everything else forwarded counts as game data.
        var trafficType = messageId == NetworkMessageId.VoiceData ? NetworkTrafficType.VoiceData : NetworkTrafficType.GameData;
        // Pings go out unreliable and are passed on the same way.
        var sendOption = messageId is NetworkMessageId.UnreliableFrame or NetworkMessageId.UnreliableFrameCompressed or NetworkMessageId.VoiceData or NetworkMessageId.Ping
            ? NetworkMessageSendOption.Unreliable
            : NetworkMessageSendOption.Reliable;

        if (receiverIndex != NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID)
        {
            // An index nobody holds, or the host's own, ends the forward without sending.
            var receiver = Network.LobbyManager.GetMemberByIndex(receiverIndex);
            if (receiver == null || receiver.IsLocal)
            {
                return;
            }

            Network.ConnectionManager.SendData(new NetworkMessageSendParams
            {
                Receiver = receiver,
                SendOption = sendOption,
                MessageId = messageId,
                TrafficType = trafficType,
                Data = data,
            });
            return;
        }

        // Direct voice already reached everyone from its speaker.
        if (messageId == NetworkMessageId.VoiceData && Network.Config is { EnableDirectVoiceConnection: true })
        {
            // With direct voice enabled, a broadcast voice packet is not relayed a second time.
            return;
        }

        // Each member other than the host itself and the original sender gets a copy.
        foreach (var member in Network.LobbyManager.LobbyMembers)
        {
            if (member == null || member.IsLocal || ReferenceEquals(member, sender))
            {
                continue;
            }

            Network.ConnectionManager.SendData(new NetworkMessageSendParams
            {
                Receiver = member,
                SendOption = sendOption,
                MessageId = messageId,
                TrafficType = trafficType,
                Data = data,
            });
        }
    }

    /// <summary>
    /// Every case builds a fresh message, fills it from _reader at the payload and passes it on
    /// with the resolved original sender.
    /// </summary>
    private void ProcessMessage(NetworkMessageId messageId, INetworkLobbyMember sender)
    {
        switch (messageId)
        {
            case NetworkMessageId.HandshakeRequest:
            {
                var message = new HandshakeRequestNetworkMessage();
                message.Deserialize(_reader);
                Network.HandshakeHandler.ProcessHandshakeRequest(message, sender);
                break;
            }
            case NetworkMessageId.HandshakeResponse:
            {
                var message = new HandshakeResponseNetworkMessage();
                message.Deserialize(_reader);
                Network.HandshakeHandler.ProcessHandshakeResponse(message, sender);
                break;
            }
            case NetworkMessageId.Ping:
            {
                var message = new PingNetworkMessage();
                message.Deserialize(_reader);
                Network.ConnectionManager.ProcessPingMessage(message, sender);
                break;
            }
            case NetworkMessageId.MemberJoined:
            {
                var message = new MemberJoinedNetworkMessage();
                message.Deserialize(_reader);
                // Only members already known by user id get the announced index; unknown ids are
                // ignored.
                var member = Network.LobbyManager.GetMemberByUserId(message.Member.UserId);
                if (member != null)
                {
                    member.Index = message.Member.Index;
                }
                break;
            }
            case NetworkMessageId.KickMember:
            {
                var message = new KickMemberNetworkMessage();
                message.Deserialize(_reader);
                Log.Always($"Kicked from the session by {sender}: {message.Reason}");
                // Being kicked shuts the local network down, whichever member the message came
                // from.
                Network.Instance.Shutdown(NetworkShutdownReason.Kicked);
                break;
            }
            case NetworkMessageId.ChangeAuthority:
            {
                var message = new ChangeAuthorityNetworkMessage();
                message.Deserialize(_reader);
                Network.ComponentManager.ProcessChangeAuthorityMessage(message, sender);
                break;
            }
            case NetworkMessageId.ChangeAuthorityResponse:
            {
                var message = new ChangeAuthorityResponseNetworkMessage();
                message.Deserialize(_reader);
                Network.ComponentManager.ProcessChangeAuthorityResponseMessage(message, sender);
                break;
            }
            case NetworkMessageId.RequestFullFrame:
            {
                var message = new RequestFullFrameNetworkMessage();
                message.Deserialize(_reader);
                Network.UpdateManager.ProcessFullFrameRequestMessage(message, sender);
                break;
            }
            case NetworkMessageId.FullFrame:
            case NetworkMessageId.ReliableFrame:
            case NetworkMessageId.UnreliableFrame:
            {
                // MessageId is set before Deserialize so the shared frame type knows which frame
                // kind it is reading; the compressed cases below do the same.
                var message = new FrameNetworkMessage { MessageId = messageId };
                message.Deserialize(_reader);
                Network.UpdateManager.ProcessNetworkFrameMessage(message, sender);
                break;
            }
            case NetworkMessageId.FullFrameCompressed:
            case NetworkMessageId.ReliableFrameCompressed:
            case NetworkMessageId.UnreliableFrameCompressed:
            {
                var message = new FrameCompressedNetworkMessage { MessageId = messageId };
                message.Deserialize(_reader);
                Network.UpdateManager.ProcessNetworkFrameMessage(message, sender);
                break;
            }
            case NetworkMessageId.VoiceData:
            {
                var message = new VoiceDataNetworkMessage();
                message.Deserialize(_reader);
                // Voice is passed on without the sender; the message itself has to identify its
                // speaker.
                Network.VoiceManager.ProcessVoiceDataMessage(message);
                break;
            }
            default:
                // Unknown ids are logged and their payload is discarded.
                Log.Error($"Received unknown network message:\nId: {messageId}\nSender: {sender}");
                break;
        }
    }
}
