/*
 * Multiplies two inputs, each scaled by its own exported factor. Only input 0's biome offset is
 * returned; input 1's offset is read and dropped.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class NoiseNodeResource_Multiply : NoiseNodeResource_TwoInputOneOutput
{
    /// <summary>
    /// Both factors go into one product, so A = 2 with B = 0.5 leaves the raw product unchanged.
    /// </summary>
    [Export] public float MultiplierA = 1f;
    [Export] public float MultiplierB = 1f;

    public NoiseNodeResource_Multiply()
    {
        TypeName = "Multiply";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (pinInputValueA, yBiomeOffsetA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
        var (pinInputValueB, _) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z);
        
        return (pinInputValueA * MultiplierA * pinInputValueB * MultiplierB, yBiomeOffsetA);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (pinInputValueA, biomeOffsetA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
        // In 3D, the same incoming biome offset feeds both inputs.
        var (pinInputValueB, _) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset);
        
        return (pinInputValueA * MultiplierA * pinInputValueB * MultiplierB, biomeOffsetA);
    }
}
