/*
 * Synchronized System.Half value. Deserialize reads a half into the staged value rather than
 * Value, matching the type Serialize writes.
 */
using System;

public class NetworkVarHalf : NetworkVar<Half>
{
    public NetworkVarHalf(Half value = default) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Half;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        _stagedValue = reader.ReadHalf();
    }
}
