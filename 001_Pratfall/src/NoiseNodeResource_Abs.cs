/*
 * Outputs the absolute value of its single input, passing the input's second result through
 * unchanged.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class NoiseNodeResource_Abs : NoiseNodeResource_OneInputOneOutput
{
    public NoiseNodeResource_Abs()
    {
        TypeName = "Abs";
    }

    /// <summary>
    /// The 2D path samples input 0 with a zero biome offset; the 3D path forwards yBiomeOffset.
    /// </summary>
    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (value, offset) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, 0.0f, 0.0f);
        
        return (Mathf.Abs(value), offset);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (value, offset) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset, 0.0f);
        
        return (Mathf.Abs(value), offset);
    }
}
