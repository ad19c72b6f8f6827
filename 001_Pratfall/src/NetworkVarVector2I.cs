/*
 * Synchronized Godot integer Vector2I. Deserialize reads it into the staged value rather than
 * Value, matching the type Serialize writes.
 */
using Godot;

public class NetworkVarVector2I : NetworkVar<Vector2I>
{
    public NetworkVarVector2I(Vector2I value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Vector2I;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadVector2I();
    }
}
