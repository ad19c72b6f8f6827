/*
 * Synchronized Godot Vector2. Deserialize reads it into the staged value rather than Value,
 * matching the type Serialize writes.
 */
using Godot;

public class NetworkVarVector2 : NetworkVar<Vector2>
{
    public NetworkVarVector2(Vector2 value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Vector2;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadVector2();
    }
}
