/*
 * A PCG32 generator: a 64-bit linear congruential state stepped with an odd per-stream increment,
 * output through xorshift and rotation into 32 bits, which every other method draws from. Copying
 * the struct copies its state.
 */
using Godot;

public struct Pcg32
{
    private ulong state;
    private readonly ulong increment;

    public Pcg32(ulong seed, ulong seq = 1442695040888963407UL)
    {
        state = 0;
        // Shifting and setting the low bit keeps the increment odd.
        increment = (seq << 1) | 1;
        NextUInt();
        state += seed;
        NextUInt();
        NextUInt();
        NextUInt();
        NextUInt();
    }

    public uint NextUInt()
    {
        ulong oldState = state;
        state = oldState * 6364136223846793005UL + increment;

        uint xorShifted = (uint)(((oldState >> 18) ^ oldState) >> 27);
        int rotation = (int)(oldState >> 59);

        return (xorShifted >> rotation) | (xorShifted << ((-rotation) & 31));
    }

    public ulong NextULong()
    {
        ulong high = NextUInt();
        ulong low = NextUInt();
        return (high << 32) | low;
    }

    public int NextInt()
    {
        return (int)(NextUInt() & 0x7FFFFFFF);
    }

    public int Next(int min, int max)
    {
        if (min == max) { return min; }
        // Result lies in [min, max); Next(3, 7) gives 3 to 6.
        uint range = (uint)(max - min);
        return (int)(NextUInt() % range) + min;
    }

    public float Next(float min, float max, int resolution = 100)
    {
        if (Mathf.IsEqualApprox(min, max)) { return min; }
        // Next(0.5f, 1.5f) becomes Next(50, 150) / 100, from 0.50 to 1.49 in steps of 0.01.
        return (float)Next((int)(min * resolution), (int)(max * resolution)) / resolution;
    }

    public float NextFloat()
    {
        // Keeps the top 24 bits, the float mantissa width, so every step is exact.
        return (NextUInt() >> 8) * (1.0f / (1 << 24)); // (0.0f to 1.0f)
    }
}
