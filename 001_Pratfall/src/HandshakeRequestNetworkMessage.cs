/// <summary>
/// Sent by a peer that connected to the host; the host answers with a HandshakeResponseNetworkMessage carrying the same RequestId.
/// </summary>
public struct HandshakeRequestNetworkMessage : INetworkMessage
{
    public uint RequestId;
    public string Version;

    public NetworkMessageId GetMessageId() => NetworkMessageId.HandshakeRequest;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => true;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(RequestId);
        writer.Write(Version);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        RequestId = reader.ReadUInt32();
        Version = reader.ReadString();
    }

    public string GetDebugString() => $"HandshakeRequestNetworkMessage, RequestId: {RequestId}, Version: {Version}";
}
