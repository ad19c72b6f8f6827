/// <summary>
/// Syncs a byte block of up to 64 KB. Arrays compare by reference, so assigning a new array always
/// counts as a change.
/// </summary>
public class NetworkVarByteArray : NetworkVar<byte[]>
{
    public NetworkVarByteArray(byte[] value = null) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.ByteArray;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.WriteBytesAndSize(new System.ReadOnlySpan<byte>(Value));
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        // The reader's buffer is reused for the next frame, so the bytes are copied out.
        _stagedValue = reader.ReadBytesAndSize().ToArray();
    }
}
