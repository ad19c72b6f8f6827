/// <summary>
/// Synchronized byte. Serialize writes Value, and Deserialize reads one byte into the staged value
/// rather than Value.
/// </summary>
public class NetworkVarByte : NetworkVar<byte>
{
    public NetworkVarByte(byte value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Byte;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadByte();
    }
}
