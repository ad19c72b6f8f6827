/*
 * Carries one float as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadSingle, so sender and receiver must agree on this type.
 */
using Godot;

/// <summary>
/// Network event to send a float param.
/// </summary>
public struct NetworkEventFloat : INetworkEvent, ISerializationCallbackReceiver
{
    public float Value;

    public NetworkEventFloat(float value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventFloat)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer) 
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadSingle();
    }
}
