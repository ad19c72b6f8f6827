/*
 * Reads inputs 0 and 1 and scales each by its own multiplier, then merges the values with the
 * selected arithmetic Operation. MaterialOperation separately picks which input's material to
 * return. Both sample paths feed the same two helpers, and the 2D path passes a zero biome offset.
 */
using Godot;

[GlobalClass, Tool]
public partial class NoiseNodeResource_Combine : NoiseNodeResource_TwoInputOneOutput
{
    [Export] public NodeCombineOperation Operation;
    [Export] public NodeCombineMaterialOperation MaterialOperation = NodeCombineMaterialOperation.Higher;
    [Export] public float MultiplierA = 1f;
    [Export] public float MultiplierB = 1f;

    public NoiseNodeResource_Combine()
    {
        TypeName = "Combine";
    }

    /// <summary>
    /// The multipliers apply before the operation, so Subtract with MultiplierA 2, a = 0.5 and b =
    /// 0.3 gives 1.0 - 0.3 = 0.7. An Operation value outside the handled cases yields 0.
    /// </summary>
    private float ApplyOperation(float a, float b)
    {
        a *= MultiplierA;
        b *= MultiplierB;
        switch (Operation)
        {
            case NodeCombineOperation.Add:
                return a + b;
            case NodeCombineOperation.Subtract:
                return a - b;
            case NodeCombineOperation.Multiply:
                return a * b;
            case NodeCombineOperation.Min:
                return Mathf.Min(a, b);
            case NodeCombineOperation.Max:
                return Mathf.Max(a, b);
        }

        return 0;
    }

    /// <summary>
    /// Higher and Smaller compare the unscaled input values, because ApplyOperation scales only its
    /// own copies. On a tie, both modes choose matB, and an unhandled mode returns material 0.
    /// </summary>
    private float ApplyMaterialOperation(float a, float matA, float b, float matB)
    {
        switch (MaterialOperation)
        {
            case NodeCombineMaterialOperation.A:
                return matA;
            case NodeCombineMaterialOperation.B:
                return matB;
            case NodeCombineMaterialOperation.Higher:
                return a > b ? matA : matB;
            case NodeCombineMaterialOperation.Smaller:
                return a < b ? matA : matB;
        }

        return 0;
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var inputA = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, 0, 0);
        float a = inputA.Item1;
        float matA = inputA.Item2;
        var inputB = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, 0, 0);
        float b = inputB.Item1;
        float matB = inputB.Item2;

        return (ApplyOperation(a, b), ApplyMaterialOperation(a, matA, b, matB));
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var inputA = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset, 0);
        float a = inputA.Item1;
        float matA = inputA.Item2;
        var inputB = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset, 0);
        float b = inputB.Item1;
        float matB = inputB.Item2;

        return (ApplyOperation(a, b), ApplyMaterialOperation(a, matA, b, matB));
    }
}
