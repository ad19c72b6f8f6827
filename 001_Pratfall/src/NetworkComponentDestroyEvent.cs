/// <summary>
/// Tells every peer that the component with this network id is gone; Value is the raw id.
/// </summary>
public struct NetworkComponentDestroyEvent : INetworkEvent
{
    public uint Value;

    public NetworkComponentDestroyEvent(uint value)
    {
        Value = value;
    }

    public override string ToString() => $"{nameof(NetworkComponentDestroyEvent)}, Value: {Value}";

    public void Serialize(ByteBufferWriter writer)
    {
        writer.WritePackedUInt32(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadPackedUInt32();
    }
}
