/*
 * Blends two inputs by depth. Where -y is below LerpFrom it passes input 0 through, where -y is
 * above LerpTo it passes input 1, and between the two it mixes them linearly. The 3D version also
 * forwards yBiomeOffset to its inputs.
 */
using Godot;

[Tool]
[GlobalClass]
[ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Lerp.cs")]
public partial class NoiseNodeResource_Lerp : NoiseNodeResource_TwoInputOneOutput
{
    [Export(PropertyHint.None, "")] public float LerpFrom = 50f;
    [Export(PropertyHint.None, "")] public float LerpTo = 60f;


    public NoiseNodeResource_Lerp() : base()
    {
        TypeName = "Lerp";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (valueA, inputStrengthA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
        var (valueB, inputStrengthB) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z);
        if (-y >= LerpFrom)
            if (-y <= LerpTo)
            {
                // With LerpFrom 50 and LerpTo 60, y = -55 gives a weight of (55 - 50) / 10 = 0.5,
                // halfway between the two inputs.
                var weight = (-y - LerpFrom) / (LerpTo - LerpFrom);
                // Inside the blend band the strength returned is input 0's strength, not a mix of
                // the two.
                return (Mathf.Lerp(valueA, valueB, weight), inputStrengthA);
            }
            else
                return (valueB, inputStrengthB);
        return (valueA, inputStrengthA);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (valueA, inputStrengthA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
        var (valueB, inputStrengthB) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset);
        // t is computed on every call but is used only when -y lies in [LerpFrom, LerpTo].
        var t = (-y - LerpFrom) / (LerpTo - LerpFrom);
        if (-y >= LerpFrom)
            if (-y <= LerpTo)
                return (Mathf.Lerp(valueA, valueB, t), inputStrengthA);
            else
                return (valueB, inputStrengthB);
        return (valueA, inputStrengthA);
    }
}
