/*
 * Carries one ulong as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadUInt64, so sender and receiver must agree on this type.
 */
using Godot;

/// <summary>
/// Network event to send an ulong param.
/// </summary>
public struct NetworkEventUlong : INetworkEvent, ISerializationCallbackReceiver
{
    public ulong Value;

    public NetworkEventUlong(ulong value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventUlong)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadUInt64();
    }
}
