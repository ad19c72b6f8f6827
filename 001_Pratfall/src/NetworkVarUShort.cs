/// <summary>
/// Synchronized 16-bit unsigned value. Deserialize reads it into the staged value rather than
/// Value, matching what Serialize writes.
/// </summary>
public class NetworkVarUShort : NetworkVar<ushort>
{
    public NetworkVarUShort(ushort value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.UShort;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadUInt16();
    }
}
