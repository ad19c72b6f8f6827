/// <summary>
/// Synchronized Half3. Deserialize reads into the staged value rather than Value, matching the type
/// that Serialize writes.
/// </summary>
public class NetworkVarHalf3 : NetworkVar<Half3>
{
    public NetworkVarHalf3(Half3 value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Half3;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadHalf3();
    }
}
