/*
 * Emits a fixed Value with material 0, optionally scaled by a curve sampled from the y coordinate,
 * and shows that value as a label on its editor graph node.
 */
using Godot;
using Godot.Collections;

[GlobalClass, Tool]
public partial class NoiseNodeResource_Const : NoiseNodeResource
{

    [Export] public float Value { get; set; }
    [Export] public bool EnableCoordCurve;
    [Export] public Curve CoordCurveY;

    public NoiseNodeResource_Const()
    {
        TypeName = "Const";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        float value = Value;
        if (EnableCoordCurve)
        {
            value *= CoordCurveY.Sample(y);
        }
        return (value, 0);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        float value = Value;
        if (EnableCoordCurve)
        {
            // Unlike the 2D path, this path samples the curve at -y, so the curve is read mirrored
            // along the y axis.
            value *= CoordCurveY.Sample(-y);
        }
        return (value, 0);
    }

    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        // Slot 0 has its left input disabled and its right output enabled, so the node can only
        // feed other nodes and never takes an input.
        node.SetSlot(0, false, 0, Colors.White, true, 0, Colors.White);
        
        AddPinSpacer(node);
        var valueLabel = new Label(){Text = Value.ToString()};
        node.AddChild(valueLabel);
    }
}
