/*
 * Passes input 0 through in both the 2D and 3D paths, limiting its value to the exported Min to
 * Max range and leaving the material untouched.
 */
using Godot;

[GlobalClass, Tool]
public partial class NoiseNodeResource_Clamp : NoiseNodeResource_OneInputOneOutput
{
    [Export] public float Min;
    [Export] public float Max = 1f;

    public NoiseNodeResource_Clamp()
    {
        TypeName = "Clamp";
    }
    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var input = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, 0, 0);
        // With Min 0 and Max 1, an input of 1.7 becomes 1 and an input of -0.3 becomes 0.
        return (Mathf.Clamp(input.Item1, Min, Max), input.Item2);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var input = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset, 0);
        return (Mathf.Clamp(input.Item1, Min, Max), input.Item2);
    }
}
