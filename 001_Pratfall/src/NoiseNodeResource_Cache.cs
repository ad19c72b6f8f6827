/*
 * Remembers the last 3D sample, so a repeated query at approximately the same x, y and z returns
 * the stored value and material without reading input 0 again. The 2D path always reads the input
 * directly and neither reads nor updates the cache.
 */
using Godot;

[GlobalClass, Tool]
public partial class NoiseNodeResource_Cache : NoiseNodeResource_OneInputOneOutput
{
    /// <summary>
    /// Each axis starts at -10000, so the first 3D lookup misses unless it lands there.
    /// </summary>
    private float _lastX = -10000f;
    private float _lastY = -10000f;
    private float _lastZ = -10000f;
    private float _cachedValue;
    private byte _cachedMaterial;

    public NoiseNodeResource_Cache()
    {
        TypeName = "Cache";
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var input = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, 0, 0);
        return (input.Item1, input.Item2);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        if (x.ApproximatelyEqual(_lastX) && y.ApproximatelyEqual(_lastY) && z.ApproximatelyEqual(_lastZ))
        {
            return (_cachedValue, _cachedMaterial);
        }
        var input = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset, 0);
        _lastX = x;
        _lastY = y;
        _lastZ = z;
        _cachedValue = input.Item1;
        _cachedMaterial = (byte)input.Item2;

        return (input.Item1, input.Item2);
    }
}
