/*
 * Carries one network event as a target id, an event id and a raw payload, written and read in
 * that same field order. GetEvent turns the payload into a typed event.
 */
using System;

public struct NetworkFrameEvent
{
    /// <summary>
    /// One reader is shared by every instance, so each GetEvent call overwrites the bytes the
    /// previous call copied in.
    /// </summary>
    private static readonly ByteBufferReader _reader = new(512);

    public NetworkId TargetId;
    public ushort EventId;
    public ReadOnlyMemory<byte> Data;

    public T GetEvent<
        [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All)] 
        T
    >() where T : INetworkEvent, new()
    {
        // An empty payload yields default(T) without deserializing anything.
        if (Data.Length == 0) return default;

        _reader.CopyFrom(Data);
        var instance = new T();
        instance.Deserialize(_reader);

        return instance;
    }

    public void Serialize(ByteBufferWriter writer) {
        writer.Write(TargetId);
        writer.Write(EventId);
        writer.WriteBytesAndSize(Data);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        TargetId = reader.ReadNetworkId();
        EventId = reader.ReadUInt16();
        Data = reader.ReadBytesAndSize();
    }
}
