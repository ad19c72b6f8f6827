/// <summary>
/// Synchronized ulong sent in packed form. Writer and reader must both use the packed calls, and
/// Deserialize fills the staged value.
/// </summary>
public class NetworkVarULong : NetworkVar<ulong>
{
    public NetworkVarULong(ulong value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.ULong;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.WritePackedUInt64(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadPackedUInt64();
    }
}
