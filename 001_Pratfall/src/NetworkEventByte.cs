/*
 * Carries one byte as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadByte, so sender and receiver must agree on this type.
 */
using Godot;

/// <summary>
/// Network event to send a byte param.
/// </summary>
public struct NetworkEventByte : INetworkEvent, ISerializationCallbackReceiver
{
    public byte Value;

    public NetworkEventByte(byte value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventByte)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadByte();
    }
}
