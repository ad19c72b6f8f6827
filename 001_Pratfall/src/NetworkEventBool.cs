/*
 * Carries one bool as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadBoolean, so sender and receiver must agree on this type.
 */
using Godot;

/// <summary>
/// Network event to send a bool param.
/// </summary>
public struct NetworkEventBool : INetworkEvent, ISerializationCallbackReceiver
{
    public bool Value;

    public NetworkEventBool(bool value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventBool)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadBoolean();
    }
}
