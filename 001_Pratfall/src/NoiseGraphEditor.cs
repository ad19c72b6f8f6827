/*
 * Provides an in-editor panel for editing a NoiseGraphResource visually: a toolbar on the left and
 * a GraphEdit on the right. The resource is the source of truth: additions, deletions and
 * connection changes are written to it first, and the GraphEdit is then either rebuilt from it or
 * updated to match. RebuildGraphFromResource creates one GraphNode per node resource, named by its
 * Id, and restores the stored connections by those names. Dragged positions are copied back into
 * the resources, each frame ticks every node resource, and saving writes the resource to its own
 * path.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Linq;

[Tool]
public partial class NoiseGraphEditor : Control
{
    GraphEdit graphEdit;
    NoiseGraphResource currentResource;

    /// <summary>
    /// The order of this list is the dropdown's item order, and Type.Name is the key used to map
    /// the selected item text back to a type.
    /// </summary>
    Type[] _nodeTypes = new Type[]
    {
        typeof(NoiseNodeResource_Master),
        typeof(NoiseNodeResource_MasterSelect),
        typeof(NoiseNodeResource_Noise),
        typeof(NoiseNodeResource_Combine),
        typeof(NoiseNodeResource_Multiply),
        typeof(NoiseNodeResource_Const),
        typeof(NoiseNodeResource_Abs),
        typeof(NoiseNodeResource_Remap),
        typeof(NoiseNodeResource_Mask),
        typeof(NoiseNodeResource_Clamp),
        typeof(NoiseNodeResource_Select),
        typeof(NoiseNodeResource_Coordinate),
        typeof(NoiseNodeResource_SetMaterial),
        typeof(NoiseNodeResource_Lerp),
        typeof(NoiseNodeResource_Cache),
        typeof(NoiseNodeResource_Blend),
        typeof(NoiseNodeResource_Floor),
    };
    /// <summary>
    /// Maps each node resource to the GraphNode built for it; cleared and refilled on every
    /// rebuild.
    /// </summary>
    Dictionary<NoiseNodeResource, GraphNode> _nodes = new Dictionary<NoiseNodeResource, GraphNode>();
    VBoxContainer toolbar;
    OptionButton _typeSelect;
    /// <summary>
    /// Fresh random seed chosen on each rebuild and handed to every node's SetupGraphNode.
    /// </summary>
    int _currentSeed;

    public override void _Ready()
    {
        SizeFlagsHorizontal = SizeFlags.ExpandFill;
        SizeFlagsVertical = SizeFlags.ExpandFill;
        
        var hbox = new HBoxContainer();
        hbox.SizeFlagsHorizontal = SizeFlags.ExpandFill;
        hbox.SizeFlagsVertical = SizeFlags.ExpandFill;
        AddChild(hbox);

        toolbar = new VBoxContainer();
        toolbar.CustomMinimumSize = new Vector2(200, 0);
        toolbar.SizeFlagsVertical = SizeFlags.ExpandFill;
        hbox.AddChild(toolbar);
        
        var reloadButton = new Button { Text = "Reload" };
        reloadButton.Pressed += () =>
        {
            RebuildGraphFromResource();
        };
        toolbar.AddChild(reloadButton);
        
        toolbar.AddChild(new Label { Text = "Add node:" });
        
        _typeSelect = new OptionButton();
        foreach (var t in _nodeTypes)
        {
            _typeSelect.AddItem(t.Name);
        }
        
        toolbar.AddChild(_typeSelect);
        var addButton = new Button { Text = "Add" };
        addButton.Pressed += OnAddNodePressed;
        toolbar.AddChild(addButton);
        
        var saveButton = new Button { Text = "Save Resource" };
        saveButton.Pressed += OnSavePressed;
        toolbar.AddChild(saveButton);
        
        var gap = new Control();
        gap.SetVSizeFlags(Control.SizeFlags.ExpandFill);
        toolbar.AddChild(gap);

        graphEdit = new GraphEdit();
        graphEdit.SizeFlagsHorizontal = SizeFlags.ExpandFill;
        graphEdit.SizeFlagsVertical = SizeFlags.ExpandFill;
        graphEdit.Visible = true;
        // Signals are bound by method name, so these strings must match the handler names below
        // exactly.
        graphEdit.Connect("connection_request", new Callable(this, "OnConnectionRequest"));
        graphEdit.Connect("disconnection_request", new Callable(this, "OnDisconnectionRequest"));
        graphEdit.RightDisconnects = true;
        hbox.AddChild(graphEdit);
        // A null owner keeps the generated GraphEdit out of any scene that gets saved from the
        // editor.
        graphEdit.Owner = null;
        
        var bgRect = new ColorRect();
        bgRect.Color = new Color(0, 0, 0, 0.03f);
        bgRect.SizeFlagsHorizontal = SizeFlags.ExpandFill;
        bgRect.SizeFlagsVertical = SizeFlags.ExpandFill;
        graphEdit.AddChild(bgRect);

        graphEdit.GuiInput += OnGraphEditGuiInput;
    }

    private void OnGraphEditGuiInput(InputEvent ev)
    {
        // Delete removes only the first selected node found in _nodes, then rebuilds the whole
        // graph.
        if (ev is InputEventKey key && key.Pressed && key.Keycode == Key.Delete)
        {
            if (_nodes.Count > 0)
            {
                var selectedNode = _nodes.FirstOrDefault(n => n.Value.Selected);
                if (selectedNode.Value != null)
                {
                    DeleteNode(selectedNode.Key);
                }
            }
        }
    }

    private void AddNodeAtPosition(string typeName, Vector2 position)
    {
        if (currentResource == null) return;
        
        var type = _nodeTypes.FirstOrDefault(t => t.Name == typeName);
        if (type == null) return;
        
        try
        {
            var resource = (NoiseNodeResource)Activator.CreateInstance(type);
            resource.Position = position;
            currentResource.AddNode(resource);
        }
        catch
        {
            GD.PrintErr("Failed to create node of type: " + typeName);
        }
        
        RebuildGraphFromResource();
    }

    public void EditResource(NoiseGraphResource resource)
    {
        // The GraphEdit gets this control's width minus the toolbar's, e.g. a 1200 wide panel with
        // a 200 wide toolbar leaves 1000.
        var right = GetRect().Size.X;
        var bottom = GetRect().Size.Y;
        
        graphEdit.CustomMinimumSize = new Vector2(right - toolbar.Size.X, bottom);
        
        currentResource = resource;
        RebuildGraphFromResource();
    }

    private void RebuildGraphFromResource()
    {
        if (graphEdit == null) return;

        // Update seed
        _currentSeed = (int)GD.Randi();
        
        // Clear all old GraphNodes and their connections
        graphEdit.ClearConnections();

        _nodes.Clear();
        
        // Remove previously created GraphNode children
        for (int i = graphEdit.GetChildCount() - 1; i >= 0; i--)
        {
            var child = graphEdit.GetChild(i);
            if (child is GraphNode)
            {
                child.QueueFree();
                // Removing the child now, not only at the queued free, releases its name so a new
                // GraphNode with the same Id keeps that exact name and connections by name still
                // resolve.
                graphEdit.RemoveChild(child);
            }
        }

        if (currentResource == null) return;

        int y = 0;
        foreach (var nodeResource in currentResource.Nodes)
        {
            var gnode = new GraphNode();
            gnode.Name = nodeResource.Id;
            gnode.Title = nodeResource.TypeName;
            // Prefer saved node position from resource if available
            var pos = nodeResource.Position;
            
            // An unset position falls back to a diagonal cascade keyed on list index, e.g. the
            // third node (y = 2) goes to (300, 200); y counts every node, positioned or not.
            if (pos == Vector2.Zero)
                pos = new Vector2(150 * y, 100 * y);
            
            gnode.PositionOffset = pos;
            gnode.UpdateMinimumSize();

            nodeResource.SetupGraphNode(gnode, graphEdit, currentResource, _currentSeed);

            graphEdit.AddChild(gnode);
            _nodes.Add(nodeResource, gnode);
            
            gnode.PositionOffsetChanged += GnodeOnPositionOffsetChanged;
            gnode.NodeSelected += GnodeOnNodeSelected;
            
            y++;
        }

        // Add connections
        foreach (var c in currentResource.Connections)
        {
            var conn = (Godot.Collections.Dictionary)c;
            var from = (string)conn["from"];
            var to = (string)conn["to"];
            
            bool fromExists = false;
            bool toExists = false;
            
            // A connection is restored only if both endpoint names match existing GraphNodes;
            // stale entries stay in the resource but are not drawn.
            foreach (var child in graphEdit.GetChildren())
            {
                if (child is GraphNode gn)
                {
                    if (gn.Name == from) fromExists = true;
                    if (gn.Name == to) toExists = true;
                }
            }
            
            if (!fromExists || !toExists) continue; // Skip broken connections
        
            graphEdit.ConnectNode(from, (int)conn["from_slot"], to, (int)conn["to_slot"]);
        }
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        foreach (var nodeResource in _nodes)
        {
            // Each frame ticks every node resource currently shown, whatever its type.
            nodeResource.Key.Update(delta);
        }
    }

    void GnodeOnNodeSelected()
    {
        if (_nodes.Count > 0)
        {
            var selectedNode = _nodes.First(n => n.Value.Selected);
        }
    }

    private void GnodeOnPositionOffsetChanged()
    {
        // Any single move copies every GraphNode's offset back into its resource, so the positions
        // saved later follow the drags.
        foreach (var nodeResource in _nodes)
        {
            nodeResource.Key.Position = nodeResource.Value.PositionOffset;
        }
    }

    void OnAddNodePressed()
    {
        var typeName = _typeSelect.GetItemText(_typeSelect.Selected);
        
        if (currentResource == null) return;
        
        // If no type name matches, the base type is used; if CreateInstance throws, the error is
        // logged and the graph is still rebuilt.
        Type type = typeof(NoiseNodeResource);
        foreach (var t in _nodeTypes)
        {
            if (t.Name == typeName)
            {
                type = t;
                break;
            }
        }
        
        try
        {
            var resource = (NoiseNodeResource)Activator.CreateInstance(type);
            // Places the new node at scroll offset plus half the view size, e.g. scroll (100, 50)
            // and size (800, 600) give (500, 350).
            resource.Position = graphEdit.ScrollOffset + graphEdit.Size * 0.5f;
            currentResource.AddNode(resource);
        }
        catch
        {
            GD.PrintErr("Failed to create node of type: " + typeName);
        }

        RebuildGraphFromResource();
    }

    void OnSavePressed()
    {
        if (currentResource == null) return;
        // Saves over the resource's own path; a failure is logged with its error code and nothing
        // else changes.
        var err = ResourceSaver.Save(currentResource, currentResource.ResourcePath);
        if (err != Error.Ok)
        {
            GD.PrintErr("Failed to save resource: " + currentResource.ResourcePath + " (" + err + ")");
            return;
        }
        GD.Print("Saved resource: " + currentResource.ResourcePath);
    }

    void OnConnectionRequest(string fromNode, int fromSlot, string toNode, int toSlot)
    {
        if (currentResource == null) return;
        // Create a GraphEdit connection
        currentResource.AddConnection(fromNode, fromSlot.ToString(), toNode, toSlot.ToString());
        graphEdit.ConnectNode(fromNode, fromSlot, toNode, toSlot);
    }

    void OnDisconnectionRequest(string fromNode, int fromSlot, string toNode, int toSlot)
    {
        if (currentResource == null) return;
        Godot.Collections.Dictionary conn = null;
        // Only the first stored connection matching all four values is removed; the visual link is
        // cut either way.
        foreach (var c in currentResource.Connections)
        {
            var dc = (Godot.Collections.Dictionary)c;
            if ((string)dc["from"] == fromNode && (string)dc["to"] == toNode
                && (int)dc["from_slot"] == fromSlot && (int)dc["to_slot"] == toSlot)
            {
                conn = dc;
                break;
            }
        }
        if (conn != null)
            currentResource.RemoveConnection(conn);
        graphEdit.DisconnectNode(fromNode, fromSlot, toNode, toSlot);
    }

    void DeleteNode(NoiseNodeResource nodeResource)
    {
        // Nodes not tracked in _nodes are ignored, so a repeated delete of the same node does
        // nothing.
        if (nodeResource == null || !_nodes.ContainsKey(nodeResource)) return;
        _nodes[nodeResource].QueueFree();
        _nodes.Remove(nodeResource);
        currentResource.RemoveNode(nodeResource.Id);
        GD.Print("Deleted node: " + nodeResource.Id);
        
        // Rebuilding afterwards drops any drawn connection whose endpoint no longer exists.
        RebuildGraphFromResource();
    }
}
