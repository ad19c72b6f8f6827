/*
 * General Godot helpers: instance validity, child lookup by type, pool return, vector rounding and
 * forwarding to shared tree iteration. The overloads that take a System.Type match the exact
 * runtime type only. The generic overloads use a type test, so subclasses and interface
 * implementers match too. Pool helpers read the NodePool stored as metadata on the node under
 * SharedConstants.PoolMetaName, so a node must carry that metadata before these are called.
 */
using System;
using System.Runtime.CompilerServices;
using Godot;

public static class GodotExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsValid(this GodotObject godotObject)
    {
        // False for null and for freed objects, so extension calls on null references are allowed.
        return GodotObject.IsInstanceValid(godotObject);
    }

    public static Node FindChild(this Node node, Type type, bool includeRoot = true)
    {
        // GetType() equality means a subclass of type is not found here.
        if (includeRoot && node.GetType() == type)
        {
            return node;
        }

        // Only direct children are scanned, and the first match in child order wins.
        var children = node.GetChildren();
        foreach (var child in children)
        {
            if (child.GetType() == type)
            {
                return child;
            }
        }

        return null;
    }

    public static Node FindChildRecursive(this Node node, Type type, bool includeRoot = true)
    {
        if (includeRoot && node.GetType() == type)
        {
            return node;
        }

        var children = node.GetChildren();
        foreach (var child in children)
        {
            // The recursive call uses the default includeRoot of true, so each child is tested
            // before its own subtree, giving a depth-first pre-order search.
            var result = FindChildRecursive(child, type);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    public static void FindChildren(this Node node, Type type, Action<Node> callback, bool includeRoot = true)
    {
        if (includeRoot && node.GetType() == type)
        {
            // A null callback is allowed, and the scan then simply reports nothing.
            callback?.Invoke(node);
        }

        var children = node.GetChildren();
        foreach (var child in children)
        {
            if (child.GetType() == type)
            {
                // Grandchildren are never visited here; use the recursive variant for that.
                callback?.Invoke(child);
            }
        }
    }

    public static void FindChildrenRecursive(this Node node, Type type, Action<Node> callback, bool includeRoot = true)
    {
        if (includeRoot && node.GetType() == type)
        {
            callback?.Invoke(node);
        }

        var children = node.GetChildren();
        foreach (var child in children)
        {
            // Descendants are always tested regardless of the caller's includeRoot, which only
            // affects the starting node.
            FindChildrenRecursive(child, type, callback);
        }
    }

    public static bool ReturnToPool<T>(this Node node, bool removeFromParent = false) where T : Node
    {
        var pool = node.GetMeta(SharedConstants.PoolMetaName).As<NodePool<T>>();
        // A null or freed pool logs an error and reports failure instead of throwing.
        if (pool.IsValid())
        {
            return pool.Return(node as T, removeFromParent);
        }

        Log.Error($"Can't return node to pool, pool is not valid:\n{node}");
        return false;
    }

    public static NodePool<T> GetPool<T>(this Node node) where T : Node
    {
        return node.GetMeta(SharedConstants.PoolMetaName).As<NodePool<T>>();
    }

    /// <summary>
    /// Each axis is rounded on its own: (1.4, -2.6, 0.0) becomes (1, -3, 0).
    /// </summary>
    public static Vector3I RoundToVector3I(this Vector3 pos)
    {
        return new Vector3I
        {
            X = Mathf.RoundToInt(pos.X),
            Y = Mathf.RoundToInt(pos.Y),
            Z = Mathf.RoundToInt(pos.Z)
        };
    }
    /// <summary>
    /// Depth-first; returns the first node (the start node included) that is a T.
    /// </summary>
    public static T FindChildRecursive<T>(this Node node) where T : class
    {
        // The start node is always tested, with no includeRoot option in this overload.
        if (node is T match)
        {
            return match;
        }

        foreach (var child in node.GetChildren())
        {
            var result = FindChildRecursive<T>(child);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// Invokes callback for every descendant that is a T, and for the node itself when withSelf is set.
    /// </summary>
    public static void FindChildrenRecursive<T>(this Node node, Action<T> callback, bool withSelf = false) where T : class
    {
        if (withSelf && node is T match)
        {
            callback(match);
        }

        foreach (var child in node.GetChildren())
        {
            // Passing true makes every descendant eligible, while withSelf only governs the
            // starting node.
            FindChildrenRecursive(child, callback, true);
        }
    }

    public static void IterateChildrenRecursively(this Node node, Func<Node, bool> enter, Action<Node> onChild)
    {
        Helper.IterateChildrenRecursively(node, enter, onChild);
    }

    public static void IterateParentsRecursively(this Node node, Func<Node, bool> enter, Action<Node> onParent)
    {
        Helper.IterateParentsRecursively(node, enter, onParent);
    }

    public static string AsString(this StringName name)
    {
        return name.ToString();
    }
}
