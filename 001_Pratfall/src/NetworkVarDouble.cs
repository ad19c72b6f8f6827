/// <summary>
/// Synchronized double. Deserialize reads into the staged value rather than Value, matching the
/// double that Serialize writes.
/// </summary>
public class NetworkVarDouble : NetworkVar<double>
{
    public NetworkVarDouble(double value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Double;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadDouble();
    }
}
