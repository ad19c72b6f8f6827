using System;
using Godot;

/// <summary>
/// Packs values into fewer bits for the wire.
/// </summary>
public static class NetworkCompression
{
    private const float QuaternionComponentRange = 0.70710678f; // 1 / sqrt(2)
    private const uint QuaternionComponentMask = 0x3FF; // 10 bits
    private const float QuaternionComponentScale = QuaternionComponentMask;

    /// <summary>
    /// Smallest-three packing in 32 bits: the top two bits name the largest component, which is
    /// dropped (made positive by flipping the whole quaternion), and the other three take 10 bits
    /// each over [-1/sqrt(2), 1/sqrt(2)].
    /// </summary>
    public static uint CompressQuaternion(Quaternion value)
    {
        // A zero quaternion (the default) has no direction to normalize and packs as identity.
        value = value.LengthSquared() > 0f ? value.Normalized() : Quaternion.Identity;

        Span<float> components = stackalloc float[4] { value.X, value.Y, value.Z, value.W };

        var largestIndex = 0;
        for (var i = 1; i < 4; i++)
        {
            if (Math.Abs(components[i]) > Math.Abs(components[largestIndex]))
            {
                largestIndex = i;
            }
        }

        // q and -q are the same rotation, so the dropped component can always be taken as positive.
        var sign = components[largestIndex] < 0 ? -1f : 1f;

        var packed = (uint)largestIndex << 30;
        var shift = 20;
        for (var i = 0; i < 4; i++)
        {
            if (i == largestIndex)
            {
                continue;
            }

            var normalized = (components[i] * sign + QuaternionComponentRange) / (2f * QuaternionComponentRange);
            var quantized = (uint)Math.Round(Math.Clamp(normalized, 0f, 1f) * QuaternionComponentScale);
            packed |= (quantized & QuaternionComponentMask) << shift;
            shift -= 10;
        }

        return packed;
    }

    public static Quaternion DecompressQuaternion(uint packed)
    {
        var largestIndex = (int)(packed >> 30);

        Span<float> components = stackalloc float[4];
        var shift = 20;
        var sumOfSquares = 0f;
        for (var i = 0; i < 4; i++)
        {
            if (i == largestIndex)
            {
                continue;
            }

            var quantized = (packed >> shift) & QuaternionComponentMask;
            var component = quantized / QuaternionComponentScale * (2f * QuaternionComponentRange) - QuaternionComponentRange;
            components[i] = component;
            sumOfSquares += component * component;
            shift -= 10;
        }

        components[largestIndex] = MathF.Sqrt(Math.Max(0f, 1f - sumOfSquares));

        return new Quaternion(components[0], components[1], components[2], components[3]).Normalized();
    }
}
