/*
 * Final output stage for a noise graph. Both value paths read input 0, clamp its value to [-1, 1]
 * and pass the biome offset through unchanged. The selection test and the preview color are both
 * built on the 3D path.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class NoiseNodeResource_MasterSelect : NoiseNodeResource_Master
{
    /// <summary>
    /// Inclusive bounds checked against the clamped value. With the default (0, 1), only
    /// non-negative values select.
    /// </summary>
    [Export] public Vector2 ValidRange = new(0f, 1f);

    protected override int GetInputCount()
    {
        return 1;
    }

    public NoiseNodeResource_MasterSelect()
    {
        TypeName = "Master Select";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (noiseValue, yBiomeOffset) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
        noiseValue = Mathf.Clamp(noiseValue, -1f, 1f);
        return (noiseValue, yBiomeOffset);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (noiseValue, biomeOffset) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
        noiseValue = Mathf.Clamp(noiseValue, -1f, 1f);
        return (noiseValue, biomeOffset);
    }

    public bool GetValue3DSelect(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        var (noiseValue, _) = GetValue3D(noiseGraph, x, y, z, yBiomeOffset);
        // Both ends are inclusive, so a clamped value of exactly 1 still selects.
        if (noiseValue >= ValidRange.X && noiseValue <= ValidRange.Y)
        {
            return true;
        }
        return false;
    }

    protected override Color GetColorForPosition(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var (noiseValue, _) = GetValue3D(noiseGraph, x, y, z, 0f);
        if (noiseValue >= ValidRange.X && noiseValue <= ValidRange.Y)
        {
            return Colors.Red;
        }
        // Outside the range, the clamped value is the blend weight, so 0.5 gives mid gray.
        return Colors.Black.Lerp(Colors.White, noiseValue);
    }
}
