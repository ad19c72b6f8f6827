/*
 * Carries one Godot Vector3I as a network event: Serialize uses the writer's Vector3I overload and
 * Deserialize rebuilds it with ReadVector3I, so both ends share that layout.
 */
using Godot;

/// <summary>
/// Network event to send a Vector3I param.
/// </summary>
public struct NetworkEventVector3I : INetworkEvent, ISerializationCallbackReceiver
{
    public Vector3I Value;

    public NetworkEventVector3I(Vector3I value)
    {
        this.Value = value;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEventVector3I)}, Value: {Value}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadVector3I();
    }
}
