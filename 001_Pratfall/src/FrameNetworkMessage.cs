using System;

/// <summary>
/// One uncompressed frame (spawns, vars, events); MessageId tells full, reliable or unreliable.
/// </summary>
public struct FrameNetworkMessage : INetworkMessage
{
    public NetworkMessageId MessageId;
    public uint FrameCount;
    public ushort SessionId;
    public ReadOnlyMemory<byte> Data;

    public NetworkMessageId GetMessageId() => MessageId;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.WritePackedUInt32(FrameCount);
        writer.Write(SessionId);
        writer.WriteBytesAndSize(Data);
    }

    /// <summary>
    /// MessageId is not part of the payload; the message manager sets it from the header.
    /// </summary>
    public void Deserialize(ByteBufferReader reader)
    {
        FrameCount = reader.ReadPackedUInt32();
        SessionId = reader.ReadUInt16();
        Data = reader.ReadBytesAndSize();
    }

    public string GetDebugString() => $"FrameNetworkMessage, MessageId: {MessageId}, FrameCount: {FrameCount}, SessionId: {SessionId}, Data: {Data.Length} bytes";
}
