/*
 * Hands out scene instances from one NodePool per PackedScene: pools for the scenes in PrePool are
 * built when the node enters the tree, Instantiate fetches from the matching pool, and leaving the
 * tree calls Destroy on every pool. Instance refers to whichever manager entered the tree last.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]
[ScriptPath("res://scripts/gameplay/manager/ScenePoolManager.cs")]
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class ScenePoolManager : Node3D, IEntity
{
    public Dictionary<int, IComponent> Components { get; } = new(IEntity.DefaultComponentsDictCapacity);

    public static ScenePoolManager Instance;
    [Export] public Godot.Collections.Dictionary<PackedScene, int> PrePool;

    private readonly Dictionary<PackedScene, NodePool<Node>> _scenePool = new();

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;

        foreach ((PackedScene scene, int prePoolAmount) in PrePool)
        {
            var pool = new NodePool<Node>(scene, prePoolAmount);
            _scenePool.Add(scene, pool);
        }
    }

    public Node Instantiate(PackedScene scene, Node parent = null)
    {
        if (_scenePool.TryGetValue(scene, out NodePool<Node> pool))
        {
            return pool.Get(parent);
        }

        // A scene missing from PrePool gets its pool on first request, with 10 in place of a
        // PrePool amount, so later calls for it reuse that pool.
        var newPool = new NodePool<Node>(scene, 10);
        _scenePool.Add(scene, newPool);
        return newPool.Get(parent);
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        
        foreach (NodePool<Node> pool in _scenePool.Values)
        {
            pool.Destroy();
        }
    }
}
