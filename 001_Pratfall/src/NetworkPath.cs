using Godot;

/// <summary>
/// Names a node the same way on every peer: a node path relative to the root of a reference
/// network component, or relative to the game root when there is no reference.
/// </summary>
public struct NetworkPath
{
    public NetworkId ReferenceId;
    public string Path;

    public NetworkPath(Node node, NetworkComponent referenceNetworkComponent)
    {
        if (referenceNetworkComponent.IsValid() && referenceNetworkComponent.NetworkId.IsValid())
        {
            ReferenceId = referenceNetworkComponent.NetworkId;
            Path = Network.ComponentManager.GetNetworkPath(node, referenceNetworkComponent);
        }
        else
        {
            ReferenceId = NetworkId.Invalid;
            Path = Network.ComponentManager.GetNetworkPath(node);
        }
    }

    /// <summary>
    /// Resolves the path on this peer; null when the reference or the node does not exist here.
    /// </summary>
    public T GetNode<T>() where T : Node
    {
        return ReferenceId.IsValid()
            ? Network.ComponentManager.GetNodeFromNetworkPath<T>(Path, ReferenceId)
            : Network.ComponentManager.GetNodeFromNetworkPath<T>(Path);
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(ReferenceId);
        writer.Write(Path);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        ReferenceId = reader.ReadNetworkId();
        Path = reader.ReadString();
    }

    public override string ToString() => $"{ReferenceId}:{Path}";
}
