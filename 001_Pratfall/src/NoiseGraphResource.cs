/*
 * Stores a noise node graph as an editor-exportable resource: a list of node resources plus a list
 * of link dictionaries with keys "from", "from_slot", "to" and "to_slot", which point at nodes by
 * Id. Editing methods change these lists and then emit Changed so listeners can react, while
 * lookups scan the lists front to back. Removing a node also drops every link that touches its Id,
 * and identical links are not added twice.
 */
using Godot;
using Godot.Collections;
using System.Collections.Generic;
using System.Linq;

[Tool]
public partial class NoiseGraphResource : Resource
{
    [Export]
    public Array<NoiseNodeResource> Nodes { get; set; } = new Array<NoiseNodeResource>();
    [Export]
    public Array Connections { get; set; } = new Array(); // Array of Dictionaries
    
    /// <summary>
    /// Returns the first master node found, or null when the graph has none; any later master node
    /// is never reached.
    /// </summary>
    public NoiseNodeResource_Master GetMasterNode()
    {
        foreach (var node in Nodes)
        {
            if (node is NoiseNodeResource_Master)
                return (NoiseNodeResource_Master)node;
        }
        return null;
    }
    
    public NoiseGraphResource CreateDuplicate()
    {
        // 1. Duplicate the Graph Shell
        NoiseGraphResource dup = (NoiseGraphResource)Duplicate(false);
        
        // 2. Clear default nodes (Duplicate copies property references, not deep)
        dup.Nodes = new Array<NoiseNodeResource>();
        
        // 3. Copy Connections (separate deep-copied array)
        dup.Connections = Connections.Duplicate(true); 
        
        // 4. Deep Copy each node
        foreach (var node in Nodes)
        {
            // Each node is deep-copied, and the connection list is copied separately, so editing
            // links on one graph leaves the other untouched. Links refer to nodes by Id, so
            // they only resolve in the copy while the copied nodes carry the same Ids.
            NoiseNodeResource newNode = (NoiseNodeResource)node.Duplicate(true);
            dup.Nodes.Add(newNode);
        }
        
        return dup;
    }

    public void AddNode(NoiseNodeResource node)
    {
        Nodes.Add(node);
        EmitChanged();
    }
    
    public void RemoveNode(string nodeId)
    {
        // Removes every node with a matching Id, not just the first. Stepping i back after
        // RemoveAt rechecks the slot the next node shifts into. For Ids [a, b, b] and target b,
        // the loop removes index 1, steps back to 0, then removes the second b at index 1.
        for(int i = 0; i < Nodes.Count; i++)
        {
            if (Nodes[i].Id == nodeId)
            {
                Nodes.RemoveAt(i);
                i--;
            }
        }
        
        // Matching links are gathered first and removed in a second pass, so Connections is not
        // changed while it is being iterated.
        var connectionsToRemove = new Array();
        foreach(Variant c in Connections)
        {
            var dict = (Dictionary)c;
            if ((string)dict["from"] == nodeId || (string)dict["to"] == nodeId)
            {
                connectionsToRemove.Add(dict);
            }
        }
        
        foreach(Variant c in connectionsToRemove)
        {
            Connections.Remove(c);
        }
        
        EmitChanged();
    }
    
    /// <summary>
    /// If a link with the same four values already exists, the call returns without adding anything
    /// or emitting Changed.
    /// </summary>
    public void AddConnection(string fromId, string fromSlot, string toId, string toSlot)
    {
        // Check duplicates
        if (DoesConnectionExist(fromId, fromSlot, toId, toSlot)) return;
        
        var dict = new Dictionary();
        dict["from"] = fromId;
        dict["from_slot"] = fromSlot;
        dict["to"] = toId;
        dict["to_slot"] = toSlot;
        
        Connections.Add(dict);
        EmitChanged();
    }
    
    /// <summary>
    /// All four fields must match, so a link between the same two nodes on another slot counts as a
    /// different link.
    /// </summary>
    private bool DoesConnectionExist(string fromId, string fromSlot, string toId, string toSlot)
    {
        foreach(Variant c in Connections)
        {
             var dict = (Dictionary)c;
            if ((string)dict["from"] == fromId && 
                (string)dict["from_slot"] == fromSlot &&
                (string)dict["to"] == toId && 
                (string)dict["to_slot"] == toSlot)
            {
                return true;
            }
        }
        return false;
    }
    
    public void RemoveConnection(Dictionary conn)
    {
        Connections.Remove(conn);
        EmitChanged();
    }
    
    public NoiseNodeResource GetNode(string nodeId)
    {
        foreach(var node in Nodes)
        {
            if (node.Id == nodeId) return node;
        }
        return null;
    }
    
    /// <summary>
    /// Returns the source node of the first link ending at this node and slot, or null when no link
    /// matches or the source Id names no node.
    /// </summary>
    public NoiseNodeResource GetConnectedNodeInput(string nodeId, int slot)
    {
        foreach(Variant c in Connections)
        {
            var dict = (Dictionary)c;
            if ((string)dict["to"] == nodeId && (int)dict["to_slot"] == slot)
            {
                return GetNode((string)dict["from"]);
            }
        }
        return null;
    }
}
