/// <summary>
/// Event class carrying a network id.
/// </summary>
public struct NetworkEventNetworkId : INetworkEvent
{
    public NetworkId Value;
    
    public NetworkEventNetworkId(NetworkId value)
    {
        Value = value;
    }
    
    public override string ToString() => $"{nameof(NetworkEventNetworkId)}, Value: {Value}";

    /// <summary>
    /// Writes only Value through the writer's NetworkId overload; Deserialize must read the same
    /// single field with ReadNetworkId or the stream falls out of step.
    /// </summary>
    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }
    
    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadNetworkId();
    }
}
