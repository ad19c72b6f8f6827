/*
 * Sums whichever of x, y and z are switched on and returns that sum with a strength of 0, for both
 * 2D and 3D sampling; in the editor the node has only an output pin.
 */
using Godot;

[Tool]
[GlobalClass]
[ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Coordinate.cs")]
public partial class NoiseNodeResource_Coordinate : NoiseNodeResource
{
    /// <summary>
    /// X and Z start off and Y starts on, so a new node returns y alone; with all three on, the
    /// point (1, 2, 3) gives 6.
    /// </summary>
    [Export(PropertyHint.None, "")] public bool CoordinateX { get; set; } = false;
    [Export(PropertyHint.None, "")] public bool CoordinateZ { get; set; } = false;
    [Export(PropertyHint.None, "")] public bool CoordinateY { get; set; } = true;


    public NoiseNodeResource_Coordinate() : base()
    {
        TypeName = "Coordinate";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z) 
    {
        return (0f + (CoordinateX ? x : 0) + (CoordinateY ? y : 0) + (CoordinateZ ? z : 0), 0f);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        // yBiomeOffset is ignored, so the 3D result matches the 2D result for the same point.
        return (0f + (CoordinateX ? x : 0) + (CoordinateY ? y : 0) + (CoordinateZ ? z : 0), 0f);
    }

    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        // Slot 0 has its input side off and its output side on, so this node can only feed other
        // nodes.
        node.SetSlot(0, false, 0, Colors.White, true, 0, Colors.White);
        AddPinSpacer(node);
    }
}
