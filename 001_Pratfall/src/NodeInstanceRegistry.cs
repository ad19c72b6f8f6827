using System;
using System.Collections.Generic;
using Godot;

/// <summary>
/// Global registry for tracking all instanced nodes/objects without requiring tree searches.
/// Supports efficient retrieval by type.
/// </summary>
[GlobalClass]
public partial class NodeInstanceRegistry : Node
{
    /// <summary>
    /// An instance of this script.
    /// </summary>
    public static NodeInstanceRegistry Instance;
    
    /// <summary>
    /// Dictionary storing node instances by their Type.
    /// </summary>
    private Dictionary<Type, List<Node>> _instancesDict = new Dictionary<Type, List<Node>>(16);
    
    public override void _Ready()
    {
        base._Ready();
        // Instance is only set once this node is ready; calls made through it before then see
        // null.
        Instance = this;
    }

    /// <summary>
    /// Registers a node in the instance registry.
    /// </summary>
    /// <param name="node">The node to register</param>
    public void RegisterNode(Node node)
    {
        // Nodes are keyed by exact runtime type, so a node is only found under its concrete class,
        // never under a base class.
        Type nodeType = node.GetType();
        if (!_instancesDict.TryGetValue(nodeType, out var instances))
        {
            instances = new List<Node>();
            _instancesDict[nodeType] = instances;
        }

        instances.Add(node);
    }

    public void UnregisterNode(Node node)
    {
        Type nodeType = node.GetType();
        if (!_instancesDict.TryGetValue(nodeType, out var instances))
        {
            return;
        }

        // An emptied list stays in the dictionary rather than being removed.
        instances.Remove(node);
    }

    /// <summary>
    /// Gets all registered instances of a specific type.
    /// </summary>
    /// <param name="type">The type to search for</param>
    /// <returns>List of nodes of the specified type, or empty list if none exist</returns>
    public List<Node> GetInstances(Type type)
    {
        // An unknown type gets a new empty list stored under it, so the returned list is the live
        // one and later registrations show up in it.
        if (!_instancesDict.TryGetValue(type, out var instances))
        {
            instances = new List<Node>();
            _instancesDict[type] = instances;
            return instances;
        }

        return instances;
    }

    public void GetInstances<T>(Action<T> callback) where T : Node
    {
        if (!_instancesDict.TryGetValue(typeof(T), out var instances))
        {
            return;
        }

        foreach (var instance in instances)
        {
            // The cast assumes the list for typeof(T) holds only T; keys come from GetType(), so
            // subclasses of T are stored under their own type and not visited here.
            callback((T)instance);
        }
    }

    /// <summary>
    /// Gets the whole dictionary of registered instances.
    /// </summary>
    public Dictionary<Type, List<Node>> GetInstancesDict()
    {
        return _instancesDict;
    }
}
