/// <summary>
/// Event class carrying a network path.
/// </summary>
public struct NetworkEventNetworkPath : INetworkEvent
{
    public NetworkPath Value;
    
    public NetworkEventNetworkPath(NetworkPath value)
    {
        Value = value;
    }
    
    public override string ToString() => $"{nameof(NetworkEventNetworkPath)}, Value: {Value}";

    /// <summary>
    /// Writes only Value through the writer's NetworkPath overload; Deserialize must read back
    /// exactly this one field with ReadNetworkPath to keep the stream aligned.
    /// </summary>
    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Value);
    }
    
    public void Deserialize(ByteBufferReader reader)
    {
        Value = reader.ReadNetworkPath();
    }
}
