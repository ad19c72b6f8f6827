/// <summary>
/// Sent by a peer that was approved, asking the host for a full frame addressed to SenderIndex.
/// </summary>
public struct RequestFullFrameNetworkMessage : INetworkMessage
{
    public byte SenderIndex;

    public NetworkMessageId GetMessageId() => NetworkMessageId.RequestFullFrame;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(SenderIndex);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        SenderIndex = reader.ReadByte();
    }

    public string GetDebugString() => $"RequestFullFrameNetworkMessage, SenderIndex: {SenderIndex}";
}
