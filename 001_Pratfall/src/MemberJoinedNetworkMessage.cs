/// <summary>
/// Sent by the host to the other members when it approved a new member, so they learn its lobby index.
/// </summary>
public struct MemberJoinedNetworkMessage : INetworkMessage
{
    public NetworkLobbyMemberData Member;

    public NetworkMessageId GetMessageId() => NetworkMessageId.MemberJoined;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        Member.Serialize(writer);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Member.Deserialize(reader);
    }

    public string GetDebugString() => $"MemberJoinedNetworkMessage, Member: {Member}";
}
