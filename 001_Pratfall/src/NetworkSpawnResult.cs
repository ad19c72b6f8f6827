/*
 * Pairs a spawned root node with its network component. The default Invalid value has both null,
 * and IsValid requires both to pass their validity checks.
 */
using Godot;

public struct NetworkSpawnResult
{
    public static readonly NetworkSpawnResult Invalid;

    public Node RootNode;
    public NetworkComponent NetworkComponent;

    public NetworkSpawnResult(Node rootNode = null, NetworkComponent networkComponent = null)
    {
        RootNode = rootNode;
        NetworkComponent = networkComponent;
    }

    public bool IsValid()
    {
        return RootNode.IsValid() && NetworkComponent.IsValid();
    }
}
