/*
 * Replaces input 0 with the fixed Value where the input falls strictly between Min and Max, and
 * with 0 elsewhere, passing the input's strength through unchanged.
 */
using Godot;

[Tool]
[GlobalClass]
[ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Mask.cs")]
public partial class NoiseNodeResource_Mask : NoiseNodeResource_OneInputOneOutput
{
    [Export(PropertyHint.None, "")] public float Min = 0f;
    [Export(PropertyHint.None, "")] public float Max = 1f;
    [Export(PropertyHint.None, "")] public float Value = 1f;


    public NoiseNodeResource_Mask() : base()
    {
        TypeName = "Mask";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z) 
    {
        var (value, inputStrength) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
        // Both bounds are exclusive: with the defaults, an input of exactly 0 or 1 gives 0, while
        // 0.5 gives Value (1).
        return ((value > Min && value < Max) ? Value : 0f, inputStrength);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (value, inputStrength) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
        return ((value > Min && value < Max) ? Value : 0f, inputStrength);
    }
}
