/// <summary>
/// Synchronized string that defaults to null. Deserialize reads it into the staged value rather
/// than Value, matching what Serialize writes.
/// </summary>
public class NetworkVarString : NetworkVar<string>
{
    public NetworkVarString(string value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.String;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadString();
    }
}
