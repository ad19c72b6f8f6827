/*
 * Carries one string as a network event: Serialize writes Value and Deserialize reads it back with
 * ReadString; ToString appends Value directly, so a null Value prints nothing.
 */
using Godot;

/// <summary>
/// Network event to send a string param.
/// </summary>
public struct NetworkEventString : INetworkEvent, ISerializationCallbackReceiver
{
    public string Value;

    public NetworkEventString(string value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventString)}, Value: " + Value;
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadString();
    }
}
