/*
 * In 3D, returns one of two set values depending on whether the negated height, less the biome
 * offset, lies within Range; 2D sampling always returns 0.
 */
using Godot;

[Tool]
[GlobalClass]
[ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Floor.cs")]
public partial class NoiseNodeResource_Floor : NoiseNodeResource
{
    [Export(PropertyHint.None, "")] public Vector2 Range;
    [Export(PropertyHint.None, "")] public float InsideRangeValue = 1f;
    [Export(PropertyHint.None, "")] public float OutsideRangeValue = -1f;


    public NoiseNodeResource_Floor() : base()
    {
        TypeName = "Floor";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z) 
    {
        return (0f, 0f);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        // The height is negated and then offset before the test: y = -5 with offset 1 gives 4,
        // which falls inside a Range of (0, 10).
        y = -y - yBiomeOffset;
        // Both bounds are inclusive; if Range.X is greater than Range.Y, no height counts as
        // inside.
        if (y >= Range.X && y <= Range.Y)
            return (InsideRangeValue, 0f);
        return (OutsideRangeValue, 0f);
    }

    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        node.SetSlot(0, false, 0, Colors.White, true, 0, Colors.White);
        // Slot 0 is output only, followed by a sampled texture preview.
        AddTextureSampled(node, graph, noiseGraph, seed);
    }
}
