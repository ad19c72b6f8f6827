using Godot;

public class NetworkVarQuaternionCompressed : NetworkVar<Quaternion>
{
    public NetworkVarQuaternionCompressed(Quaternion value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.QuaternionCompressed;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        // Compress the quaternion and write the compact form
        var compressed = NetworkCompression.CompressQuaternion(Value);
        // Deserialize reads the compressed form with ReadUInt32, so exactly 32 bits must be
        // written here.
        writer.Write(compressed);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        // Read compressed form and decompress to Quaternion
        var compressed = reader.ReadUInt32();
        // Four floats cannot fit in 32 bits exactly, so the staged value only approximates the
        // sent one.
        _stagedValue = NetworkCompression.DecompressQuaternion(compressed);
    }
}
