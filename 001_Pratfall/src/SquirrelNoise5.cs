/*
 * Provides a hash-based noise function and a seeded sequential random generator built on it.
 * SquirrelNoise scrambles a position and seed into a uint through multiply, add and xor-shift
 * rounds. The multi-dimensional variants fold coordinates into one position using prime
 * multipliers, and the ZeroToOne and NegOneToOne variants rescale the uint. NextInt, NextDouble
 * and the unseeded GetRandomEntry overloads share the static CurrentPosition and Seed. Each call
 * consumes the next position, so after SetSeed the sequence is repeatable only if the calls arrive
 * in the same order.
 */
using System;
using Godot;

public static class SquirrelNoise5
{
    private const uint BIT_NOISE1 = 0xD2A80A3F;
    // 15 bits set
    private const uint BIT_NOISE2 = 0xA884F197;
    private const uint BIT_NOISE3 = 0x6C736F4B;
    private const uint BIT_NOISE4 = 0xB79F3ABB;
    private const uint BIT_NOISE5 = 0x1B56C4F5;

    private const int PRIME1 = 198491317; // Large prime number with non-boring bits
    private const int PRIME2 = 6542989; // Large prime number with distinct and non-boring bits
    private const int PRIME3 = 357239; // Large prime number with distinct and non-boring bits

    /// <summary>
    /// uint.MaxValue maps to exactly 1.0, so the ZeroToOne range includes 1. The float cast can
    /// also round values near the top up to 1.
    /// </summary>
    private const double ONE_OVER_MAX_UINT = 1.0 / uint.MaxValue;
    private const double ONE_OVER_MAX_INT = 1.0 / int.MaxValue;

    private static int CurrentPosition = 0;
    private static uint Seed = 0;

    public static void SetSeed(uint seed) => Seed = seed;

    public static int NextInt(int min, int max, uint seed)
    {
        // This overload hashes the seed itself as the position, with noise seed 0. It does not
        // touch CurrentPosition, so the same seed always gives the same result.
        var noise = Get1DNoiseZeroToOne((int)seed);
        int result = (int)(noise * (max - min) + min);
        // This clamp catches noise that reaches 1. For min 0 and max 10, noise 1.0 gives 10, which
        // becomes 9. When max <= min the clamp is skipped, and max == min returns min.
        return result >= max && max > min ? max - 1 : result;
    }

    public static int NextInt(int min, int max)
    {
        // The post-increment means the first call uses position 0 and each later call uses the
        // next one.
        var noise = Get1DNoiseZeroToOne(CurrentPosition++, Seed);
        int result = (int)(noise * (max - min) + min);
        return result >= max && max > min ? max - 1 : result;
    }

    public static double NextDouble(double min, double max)
    {
        var noise = Get1DNoiseZeroToOne(CurrentPosition++, Seed);
        // There is no clamp here, so max itself can be returned.
        return noise * (max - min) + min;
    }

    public static T GetRandomEntry<T>(T[] array)
    {
        // For an empty array NextInt(0, 0) returns 0, so the indexer throws.
        int index = NextInt(0, array.Length);
        return array[index];
    }

    public static T GetRandomEntry<[MustBeVariant] T>(Godot.Collections.Array<T> array) where T : class
    {
        int index = NextInt(0, array.Count);
        return array[index];
    }
    public static GameplayTag GetRandomEntry(Godot.Collections.Array<GameplayTag> array)
    {
        int index = NextInt(0, array.Count);
        return array[index];
    }

    public static T GetRandomEntry<[MustBeVariant] T>(uint seed, Godot.Collections.Array<T> array) where T : struct
    {
        int index = NextInt(0, array.Count, seed);
        return array[index];
    }

    public static uint Get1DNoiseUint(int position, uint seed = 0) => SquirrelNoise(position, seed);
    /// <summary>
    /// Both the prime multiply and the sum wrap in the default unchecked context, so large
    /// coordinates still produce a position.
    /// </summary>
    public static uint Get2DNoiseUint(int x, int y, uint seed = 0) => SquirrelNoise(x + (PRIME1 * y), seed);
    public static uint Get3DNoiseUint(int x, int y, int z, uint seed = 0) => SquirrelNoise(x + (PRIME1 * y) + (PRIME2 * z), seed);
    public static uint Get4DNoiseUint(int x, int y, int z, int t, uint seed = 0) => SquirrelNoise(x + (PRIME1 * y) + (PRIME2 * z) + (PRIME3 * t), seed);

    public static float Get1DNoiseZeroToOne(int position, uint seed = 0) => (float)(Get1DNoiseUint(position, seed) * ONE_OVER_MAX_UINT);
    public static float Get2DNoiseZeroToOne(int x, int y, uint seed = 0) => (float)(Get2DNoiseUint(x, y, seed) * ONE_OVER_MAX_UINT);
    public static float Get3DNoiseZeroToOne(int x, int y, int z, uint seed = 0) => (float)(Get3DNoiseUint(x, y, z, seed) * ONE_OVER_MAX_UINT);
    public static float Get4DNoiseZeroToOne(int x, int y, int z, int t, uint seed = 0) => (float)(Get4DNoiseUint(x, y, z, t, seed) * ONE_OVER_MAX_UINT);

    /// <summary>
    /// The uint is reinterpreted as a signed int before scaling. int.MinValue gives about
    /// -1.0000000005, which rounds to -1 as a float, so the result lies in [-1, 1].
    /// </summary>
    public static float Get1DNoiseNegOneToOne(int position, uint seed = 0) => (float)((int)Get1DNoiseUint(position, seed) * ONE_OVER_MAX_INT);
    public static float Get2DNoiseNegOneToOne(int x, int y, uint seed = 0) => (float)((int)Get2DNoiseUint(x, y, seed) * ONE_OVER_MAX_INT);
    public static float Get3DNoiseNegOneToOne(int x, int y, int z, uint seed = 0) => (float)((int)Get3DNoiseUint(x, y, z, seed) * ONE_OVER_MAX_INT);
    public static float Get4DNoiseNegOneToOne(int x, int y, int z, int t, uint seed = 0) => (float)((int)Get4DNoiseUint(x, y, z, t, seed) * ONE_OVER_MAX_INT);

    private static uint SquirrelNoise(int position, uint seed)
    {
        // A negative position is reinterpreted as a large uint, and each multiply wraps modulo
        // 2^32. The right-shift xors fold high bits into low bits between the multiply and add
        // steps.
        uint mangled = (uint)position * BIT_NOISE1;
        mangled += seed;
        mangled = (mangled ^ (mangled >> 9)) + BIT_NOISE2;
        mangled = (mangled ^ (mangled >> 11)) * BIT_NOISE3;
        mangled = (mangled ^ (mangled >> 13)) + BIT_NOISE4;
        mangled = (mangled ^ (mangled >> 15)) * BIT_NOISE5;
        return mangled ^ (mangled >> 17);
    }
}
