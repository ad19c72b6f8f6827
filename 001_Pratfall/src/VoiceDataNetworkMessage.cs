using System;

/// <summary>
/// One packet of compressed voice from SpeakerIndex; SequenceNumber orders it in the receiver's
/// jitter buffer.
/// </summary>
public struct VoiceDataNetworkMessage : INetworkMessage
{
    public byte SpeakerIndex;
    public NetworkVoiceSourceType VoiceSourceType;
    public ushort SequenceNumber;
    public uint FrameSize;
    public ReadOnlyMemory<byte> Data;

    public NetworkMessageId GetMessageId() => NetworkMessageId.VoiceData;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.VoiceData;
    public bool AllowSendToNotConnectedConnections() => false;

    /// <summary>
    /// With direct voice connections every peer is connected to every other, so voice goes straight
    /// to them instead of through the host.
    /// </summary>
    public bool SendDirectlyToClient() => Network.Config is { EnableDirectVoiceConnection: true };

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(SpeakerIndex);
        writer.Write((byte)VoiceSourceType);
        writer.Write(SequenceNumber);
        writer.WritePackedUInt32(FrameSize);
        writer.WriteBytesAndSize(Data);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        SpeakerIndex = reader.ReadByte();
        VoiceSourceType = (NetworkVoiceSourceType)reader.ReadByte();
        SequenceNumber = reader.ReadUInt16();
        FrameSize = reader.ReadPackedUInt32();
        Data = reader.ReadBytesAndSize();
    }

    public string GetDebugString() => $"VoiceDataNetworkMessage, SpeakerIndex: {SpeakerIndex}, VoiceSourceType: {VoiceSourceType}, SequenceNumber: {SequenceNumber}, FrameSize: {FrameSize}, Data: {Data.Length} bytes";
}
