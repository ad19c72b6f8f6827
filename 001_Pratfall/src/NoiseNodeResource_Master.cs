/*
 * Acts as the final sink of a graph. It reads its single input and, when SmoothValue is on,
 * reshapes that value with a smoothstep into a range centred on zero; the 3D path negates the
 * input first. The editor shows one input pin and a texture preview.
 */
using Godot;

[Tool]
[GlobalClass]
[ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Master.cs")]
public partial class NoiseNodeResource_Master : NoiseNodeResource
{
    /// <summary>
    /// Reports a single input, which is the only index these methods read.
    /// </summary>
    protected override int GetInputCount()
    {
        return 1;
    }

    [Export(PropertyHint.None, "")] public bool SmoothValue = true;


    public NoiseNodeResource_Master() : base()
    {
        TypeName = "Master";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z) 
    {
        var (value, inputStrength) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
        if (SmoothValue)
        {
            // The value is clamped to [-1, 1], mapped to [0, 1], smoothstepped between 0.1 and
            // 0.9, then lowered by 0.5, so results lie in [-0.5, 0.5]; an input of 0 maps to 0.5,
            // stays 0.5 after the smoothstep, and comes out as 0.
            value = Mathf.Clamp(value, -1f, 1f);
            value = (value + 1) * 0.5f;
            value = Mathf.SmoothStep(0.1f, 0.9f, value);
            value -= 0.5f;
        }
        return (value, inputStrength);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (value, inputStrength) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
        if (SmoothValue)
        {
            // The sign is flipped first, so a 3D input of 0.8 is reshaped the same way as a 2D
            // input of -0.8.
            value *= -1;
            value = Mathf.Clamp(value, -1f, 1f);
            value = (value + 1) * 0.5f;
            value = Mathf.SmoothStep(0.1f, 0.9f, value);
            value -= 0.5f;
        }
        return (value, inputStrength);
    }
    
    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        // The input side is on and the output side is off, so nothing can connect from this node.
        node.SetSlot(0, true, 0, Colors.White, false, 0, Colors.White);
        AddPinSpacer(node);
        AddTextureSampled(node, graph, noiseGraph, seed);
    }
}
