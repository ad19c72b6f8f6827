/*
 * Carries the host's answer to a handshake as a fixed header (request id, response type as one
 * byte, network time), followed by a byte count and that many member records, each of which
 * NetworkLobbyMemberData writes and reads itself.
 */
using System.Collections.Generic;

/// <summary>
/// The host's answer to a HandshakeRequestNetworkMessage. When approved it carries every member's
/// index (the asking member's included) and the host's network time.
/// </summary>
public struct HandshakeResponseNetworkMessage : INetworkMessage
{
    public uint RequestId;
    public NetworkHandshakeResponseType ResponseType;
    public double NetworkTime;
    public List<NetworkLobbyMemberData> Members;

    public NetworkMessageId GetMessageId() => NetworkMessageId.HandshakeResponse;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => true;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(RequestId);
        writer.Write((byte)ResponseType);
        writer.Write(NetworkTime);

        // A null list is written as zero members, and the count is cast to a byte, so the format
        // holds at most 255 members.
        var count = Members?.Count ?? 0;
        writer.Write((byte)count);
        for (var i = 0; i < count; i++)
        {
            Members[i].Serialize(writer);
        }
    }

    public void Deserialize(ByteBufferReader reader)
    {
        RequestId = reader.ReadUInt32();
        ResponseType = (NetworkHandshakeResponseType)reader.ReadByte();
        NetworkTime = reader.ReadDouble();

        var count = reader.ReadByte();
        // A new list is always made here, so after reading, Members is never null, even when zero
        // members were sent.
        Members = new List<NetworkLobbyMemberData>(count);
        for (var i = 0; i < count; i++)
        {
            var member = new NetworkLobbyMemberData();
            member.Deserialize(reader);
            Members.Add(member);
        }
    }

    public string GetDebugString() => $"HandshakeResponseNetworkMessage, RequestId: {RequestId}, ResponseType: {ResponseType}, Members: {Members?.Count ?? 0}";
}
