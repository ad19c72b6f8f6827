/// <summary>
/// Synchronized 32-bit int. Deserialize reads it into the staged value rather than Value, matching
/// what Serialize writes.
/// </summary>
public class NetworkVarInt : NetworkVar<int>
{
    public NetworkVarInt(int value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Int;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadInt32();
    }
}
