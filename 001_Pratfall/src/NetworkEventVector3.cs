/*
 * Carries one Godot Vector3 as a network event: Serialize uses the writer's Vector3 overload and
 * Deserialize rebuilds it with ReadVector3, so both ends share that layout.
 */
using Godot;

/// <summary>
/// Network event to send a Vector3 param.
/// </summary>
public struct NetworkEventVector3 : INetworkEvent, ISerializationCallbackReceiver
{
    public Vector3 Value;

    public NetworkEventVector3(Vector3 value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventVector3)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadVector3();
    }
}
