/// <summary>
/// Lobby member index of the peer that has authority over a network component; 255 means no
/// owner.
/// </summary>
public class NetworkVarOwnerIndex : NetworkVar<byte>
{
    public NetworkVarOwnerIndex(byte value = 0) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.OwnerIndex;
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
