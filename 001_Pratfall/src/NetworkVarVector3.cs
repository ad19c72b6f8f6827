/*
 * Synchronized Godot Vector3. Deserialize reads it into the staged value rather than Value,
 * matching the type Serialize writes.
 */
using Godot;

public class NetworkVarVector3 : NetworkVar<Vector3>
{
    public NetworkVarVector3(Vector3 value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Vector3;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadVector3();
    }
}
