/*
 * Synchronized Godot Quaternion written uncompressed. Deserialize reads it into the staged value
 * rather than Value, matching what Serialize writes.
 */
using Godot;

public class NetworkVarQuaternion : NetworkVar<Quaternion>
{
    public NetworkVarQuaternion(Quaternion value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Quaternion;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadQuaternion();
    }
}
