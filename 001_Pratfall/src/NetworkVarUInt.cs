/// <summary>
/// Synchronized uint sent in packed form. Writer and reader must both use the packed calls, and
/// Deserialize fills the staged value.
/// </summary>
public class NetworkVarUInt : NetworkVar<uint>
{
    public NetworkVarUInt(uint value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.UInt;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.WritePackedUInt32(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadPackedUInt32();
    }
}
