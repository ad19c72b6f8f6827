/*
 * Synchronized Godot integer Vector3I. Deserialize reads it into the staged value rather than
 * Value, matching the type Serialize writes.
 */
using Godot;

public class NetworkVarVector3I : NetworkVar<Vector3I>
{
    public NetworkVarVector3I(Vector3I value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Vector3I;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadVector3I();
    }
}
