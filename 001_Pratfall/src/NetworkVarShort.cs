/// <summary>
/// Synchronized 16-bit signed value. Deserialize reads it into the staged value rather than Value,
/// matching what Serialize writes.
/// </summary>
public class NetworkVarShort : NetworkVar<short>
{
    public NetworkVarShort(short value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Short;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadInt16();
    }
}
