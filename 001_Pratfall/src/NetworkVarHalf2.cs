/// <summary>
/// Synchronized Half2. Deserialize reads into the staged value rather than Value, matching the type
/// that Serialize writes.
/// </summary>
public class NetworkVarHalf2 : NetworkVar<Half2>
{
    public NetworkVarHalf2(Half2 value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Half2;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadHalf2();
    }
}
