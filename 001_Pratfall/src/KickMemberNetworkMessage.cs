/// <summary>
/// Sent by the host to the member it removes from the session.
/// </summary>
public struct KickMemberNetworkMessage : INetworkMessage
{
    public NetworkMemberKickReason Reason;

    public NetworkMessageId GetMessageId() => NetworkMessageId.KickMember;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write((byte)Reason);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Reason = (NetworkMemberKickReason)reader.ReadByte();
    }

    public string GetDebugString() => $"KickMemberNetworkMessage, Reason: {Reason}";
}
