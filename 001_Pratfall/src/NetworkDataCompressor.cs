/*
 * Wraps LZ4 block encoding and decoding around one shared byte pool. Both directions rent an
 * output array that the caller owns until it hands it back through ReturnBuffer. ShouldCompress
 * decides whether a payload gets compressed at all.
 */
using System;
using K4os.Compression.LZ4;

public static class NetworkDataCompressor
{
    private const LZ4Level DefaultCompressionLevel = LZ4Level.L00_FAST;

    private const int MinCompressSize = 128;

    public static TrackedArrayPool<byte> ArrayPool { get; } = new(null);

    public static bool IsEnabled { get; set; } = true;

    /// <summary>
    /// Returns a pooled array that may be longer than the data. Only the first compressedLength
    /// bytes hold the encoded block.
    /// </summary>
    public static byte[] CompressLz4(
        ReadOnlySpan<byte> input,
        out int compressedLength,
        LZ4Level compressionLevel = DefaultCompressionLevel
    )
    {
        int maxOutputSize = LZ4Codec.MaximumOutputSize(input.Length);
        byte[] buffer = ArrayPool.Rent(maxOutputSize);
        try
        {
            compressedLength = LZ4Codec.Encode(input, buffer.AsSpan(0, maxOutputSize), compressionLevel);
            return buffer;
        }
        catch
        {
            // A failed encode gives its rented array back to the pool before the exception is
            // rethrown, so nothing leaks from the pool.
            ArrayPool.Return(buffer, false);
            throw;
        }
    }

    public static byte[] DecompressLz4(
        ReadOnlySpan<byte> input,
        int originalLength,
        out int decompressedLength
    )
    {
        byte[] buffer = ArrayPool.Rent(originalLength);
        try
        {
            // The output span is capped at originalLength, so decoding never writes past the size
            // the sender announced. Callers treat a negative length as failure.
            decompressedLength = LZ4Codec.Decode(input, buffer.AsSpan(0, originalLength));
            return buffer;
        }
        catch
        {
            ArrayPool.Return(buffer, false);
            throw;
        }
    }

    public static void ReturnBuffer(byte[] buffer)
    {
        if (buffer == null) return;
        ArrayPool.Return(buffer, false);
    }

    /// <summary>
    /// With compression enabled and the default minimum, 127 bytes returns false and 128 returns
    /// true.
    /// </summary>
    public static bool ShouldCompress(int dataSize, int minimumSize = MinCompressSize)
        => IsEnabled && dataSize >= minimumSize;
}
