using System;

/// <summary>
/// A frame compressed with LZ4; OriginalDataSize is the size to decompress into.
/// </summary>
public struct FrameCompressedNetworkMessage : INetworkMessage
{
    public NetworkMessageId MessageId;
    public uint FrameCount;
    public ushort SessionId;
    public uint OriginalDataSize;
    public ReadOnlyMemory<byte> Data;

    public NetworkMessageId GetMessageId() => MessageId;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.WritePackedUInt32(FrameCount);
        writer.Write(SessionId);
        writer.WritePackedUInt32(OriginalDataSize);
        writer.WriteBytesAndSize(Data);
    }

    /// <summary>
    /// MessageId is not part of the payload; the message manager sets it from the header.
    /// </summary>
    public void Deserialize(ByteBufferReader reader)
    {
        FrameCount = reader.ReadPackedUInt32();
        SessionId = reader.ReadUInt16();
        OriginalDataSize = reader.ReadPackedUInt32();
        Data = reader.ReadBytesAndSize();
    }

    public string GetDebugString() => $"FrameCompressedNetworkMessage, MessageId: {MessageId}, FrameCount: {FrameCount}, SessionId: {SessionId}, OriginalDataSize: {OriginalDataSize}, Data: {Data.Length} bytes";
}
