/// <summary>
/// A ping carries the sender's network time; the receiver sends it back with IsResponse set, and the sender measures the round trip.
/// </summary>
public struct PingNetworkMessage : INetworkMessage
{
    public double Time;
    public bool IsResponse;

    public NetworkMessageId GetMessageId() => NetworkMessageId.Ping;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Time);
        writer.Write(IsResponse);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Time = reader.ReadDouble();
        IsResponse = reader.ReadBoolean();
    }

    public string GetDebugString() => $"PingNetworkMessage, Time: {Time}, IsResponse: {IsResponse}";
}
