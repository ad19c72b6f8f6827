using Godot;

/// <summary>
/// Syncs a node reference as a <see cref="NetworkPath"/>. Set ReferenceNetworkComponent to the
/// network component the node belongs to before setting Value, so the path resolves on every peer.
/// </summary>
public class NetworkVarNode<T> : NetworkVar<T> where T : Node
{
    public NetworkComponent ReferenceNetworkComponent { get; set; }

    public NetworkVarNode(T value = null) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.Node;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        writer.Write(new NetworkPath(Value, ReferenceNetworkComponent));
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        var path = reader.ReadNetworkPath();
        _stagedValue = path.GetNode<T>();
    }
}
