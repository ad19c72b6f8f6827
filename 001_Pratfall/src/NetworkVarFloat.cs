/// <summary>
/// Synchronized float. Deserialize reads a single-precision value into the staged value rather than
/// Value, matching what Serialize writes.
/// </summary>
public class NetworkVarFloat : NetworkVar<float>
{
    public NetworkVarFloat(float value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Float;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadSingle();
    }
}
