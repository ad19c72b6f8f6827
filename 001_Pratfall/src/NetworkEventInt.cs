/*
 * Carries one int as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadInt32, so sender and receiver must agree on this type.
 */
using Godot;

/// <summary>
/// Network event to send an int param.
/// </summary>
public struct NetworkEventInt : INetworkEvent, ISerializationCallbackReceiver
{
    public int Value;

    public NetworkEventInt(int value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventInt)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadInt32();
    }
}
