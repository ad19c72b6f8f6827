/*
 * Syncs a Godot Transform3D as a network variable by writing four Vector3s: the origin, then basis
 * rows 0, 1 and 2. Deserialize reads them in that same order into _stagedValue, not into Value.
 */
using Godot;

public class NetworkVarTransform3D : NetworkVar<Transform3D>
{
    public NetworkVarTransform3D(Transform3D value = default) : base(value) { }

    public override NetworkVarType GetVarType() => NetworkVarType.Transform3D;

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value.Origin);
        writer.Write(Value.Basis.Row0);
        writer.Write(Value.Basis.Row1);
        writer.Write(Value.Basis.Row2);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue.Origin = reader.ReadVector3();
        _stagedValue.Basis.Row0 = reader.ReadVector3();
        _stagedValue.Basis.Row1 = reader.ReadVector3();
        _stagedValue.Basis.Row2 = reader.ReadVector3();
    }
}
