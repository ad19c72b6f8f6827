/*
 * Merges two input samples by sign. When exactly one input is positive, its value and material
 * pass through unchanged; otherwise the two values are averaged and input A's material is kept.
 * The 2D and 3D paths differ only in whether the biome offset is forwarded.
 */
using Godot;

[GlobalClass, Tool]
public partial class NoiseNodeResource_Blend : NoiseNodeResource_TwoInputOneOutput
{
    public NoiseNodeResource_Blend()
    {
        TypeName = "Blend";
    }
    
    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var inputA = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, 0, 0);
        float a = inputA.Item1;
        float matA = inputA.Item2;
        var inputB = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, 0, 0);
        float b = inputB.Item1;
        float matB = inputB.Item2;

        // Example: a = 0.6 and b = -0.2 gives (0.6, matA), while a = 0.4 and b = 0.2 gives (0.3,
        // matA), and a = -0.4 and b = -0.2 gives (-0.3, matA).
        if (a > 0 && b <= 0) return (a, matA);
        if (b > 0 && a <= 0) return (b, matB);
        return ((a + b) / 2, matA);
    }


    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var inputA = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset, 0);
        float a = inputA.Item1;
        float matA = inputA.Item2;
        var inputB = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset, 0);
        float b = inputB.Item1;
        float matB = inputB.Item2;

        if (a > 0 && b <= 0) return (a, matA);
        if (b > 0 && a <= 0) return (b, matB);
        return ((a + b) / 2, matA);
    }
}
