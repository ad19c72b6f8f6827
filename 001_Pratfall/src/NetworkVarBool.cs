/// <summary>
/// Synchronized bool whose Deserialize fills the staged value rather than Value, reading the same
/// boolean that Serialize writes.
/// </summary>
public class NetworkVarBool : NetworkVar<bool>
{
    public NetworkVarBool(bool value = false) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Bool;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadBoolean();
    }
}
