using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides methods for fast LZ4 compression and decompression.<br/>
/// Uses the LZ4 block format (without the LZ4 frame or <c>LZIP</c> headers) based on native C# code.
/// </summary>
public static class Lz4Codec
{
    // LZ4 spec constants
    private const int MinMatch = 4; // Minimum match length
    /// <summary>
    /// These spec limits must stay in step with Decode, which assumes the same minimum match of 4.
    /// </summary>
    private const int LastLiterals = 5; // The last N bytes are always literals (cannot be part of a match)
    private const int MfLimit = 12; // Limit for match-finding phase
    private const int MaxDistance = 65535; // Maximum offset that can be encoded in 2 bytes

    // Use a small 4096-entry hash table rather than the standard larger one.
    // At current EOS voice sizes this trades a bit of compression ratio for a much smaller working set, a lot friendlier on the cache while the encoder is running
    // on the audio thread.
    private const int HashLog = 12;
    /// <summary>
    /// With HashLog 12 the table has 4096 entries and Hash32 yields indices 0 to 4095.
    /// </summary>
    private const int HashTableSize = 1 << HashLog;

    // Encoder's hash table (Lazy)
    private static int[] _hashTable;

    /// <summary>
    /// Predict the maximum output size for a given input length.
    /// </summary>
    public static int MaximumOutputSize(int length) => length + (length / 255) + 16;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint Read32(ReadOnlySpan<byte> s, int i) =>
        (uint)s[i] | ((uint)s[i + 1] << 8) | ((uint)s[i + 2] << 16) | ((uint)s[i + 3] << 24);

    // LZ4 hash: multiply by prime and shift to HashLog bits
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int Hash32(uint sequence) =>
        unchecked((int)((uint)(sequence * (-1640531535)) >> (32 - HashLog)));

    /// <summary>
    /// Encodes the given data using the LZ4 algorithm.
    /// </summary>
    /// <param name="src">Input data to encode.</param>
    /// <param name="dst">Output buffer to write compressed bytes into. Must be at least <see cref="MaximumOutputSize"/> bytes long.</param>
    /// <returns>Number of bytes written into the destination buffer.</returns>
    public static int Encode(ReadOnlySpan<byte> src, Span<byte> dst)
    {
        int srcLen = src.Length;
        int op = 0;

        // Inputs shorter than 13 bytes cannot produce a valid match, so emit everything as literals
        if (srcLen < MfLimit + 1)
        {
            return EmitLastLiterals(src, 0, srcLen, dst, op);
        }

        // Reuse the encode hash table
        var hashTable = _hashTable ??= new int[HashTableSize];
        {
            // Clearing is required because stale positions from a previous buffer would pass the
            // range checks and be read as matches.
            for (int i = 0; i < HashTableSize; i++)
            {
                hashTable[i] = 0;
            }
        }

        // Set up pointers and limits
        int srcMFLimit = srcLen - MfLimit;
        int srcLastLits = srcLen - LastLiterals;

        int anchor = 0;
        int ip = 0;
        // Seed the hash table at position 0 (no match possible there)
        hashTable[Hash32(Read32(src, 0))] = ip + 1;
        ip = 1;

        // Main matching loop
        while (ip <= srcMFLimit)
        {
            uint seq = Read32(src, ip);
            int hash = Hash32(seq);
            int candIdx = hashTable[hash] - 1;
            hashTable[hash] = ip + 1;

            // Check if candidate is in range and matches
            if (candIdx >= 0 &&
                candIdx < ip &&
                ip - candIdx <= MaxDistance &&
                Read32(src, candIdx) == seq)
            {
                // Try extending backwards: include any immediately preceding literal bytes if the match agrees
                while (ip > anchor && candIdx > 0 && src[ip - 1] == src[candIdx - 1])
                {
                    ip--;
                    candIdx--;
                }
            }
            else
            {
                // No valid match
                ip++;
                continue;
            }

            // Encode literal run
            int litLen = ip - anchor;
            int tokenPos = op++;
            int token;
            // Lengths of 15 or more set the nibble to 15 and add 255-byte steps; 300 becomes
            // nibble 15, then 255 and 30.
            if (litLen >= 15)
            {
                token = 15 << 4;
                int rem = litLen - 15;
                while (rem >= 255) { dst[op++] = 255; rem -= 255; }
                dst[op++] = (byte)rem;
            }
            else
            {
                token = litLen << 4;
            }

            // Copy the literal bytes
            src.Slice(anchor, litLen).CopyTo(dst.Slice(op, litLen));
            op += litLen;

            // Write offset (2 bytes, LE)
            int offset = ip - candIdx;
            dst[op++] = (byte)offset;
            dst[op++] = (byte)(offset >> 8);

            // Extend the match forward
            int mStart = ip + MinMatch;
            int mRef = candIdx + MinMatch;
            int end = mStart;
            // The match stops before the last five bytes so the stream always ends with a literal
            // run, as Decode requires.
            while (mStart < srcLastLits && src[mStart] == src[mRef])
            {
                mStart++;
                mRef++;
            }

            // The stored length excludes the four guaranteed bytes, so a nibble of 0 means a
            // 4-byte match.
            int matchLen = mStart - end;
            if (matchLen >= 15)
            {
                token |= 15; // match length nibble is always 15 (extended)
                dst[tokenPos] = (byte)token;
                int rem = matchLen - 15;
                while (rem >= 255) { dst[op++] = 255; rem -= 255; }
                dst[op++] = (byte)rem;
            }
            else
            {
                token |= matchLen;
                dst[tokenPos] = (byte)token;
            }

            // Advance past match and update hash
            ip = mStart;
            anchor = ip;
            // Without this stop, Read32 near the end could read past the input.
            if (ip > srcMFLimit) break;

            // Update hash after next match
            hashTable[Hash32(Read32(src, ip))] = ip + 1;
        }

        // Encode any remaining literals after the last match
        return EmitLastLiterals(src, anchor, srcLen, dst, op);
    }

    /// <summary>
    /// Encode all the given data as literal (uncompressed LZ4 token).
    /// </summary>
    private static int EmitLastLiterals(ReadOnlySpan<byte> src, int anchor, int srcLen, Span<byte> dst, int op)
    {
        int litLen = srcLen - anchor;
        if (litLen >= 15)
        {
            dst[op++] = 15 << 4;
            int rem = litLen - 15;
            while (rem >= 255) { dst[op++] = 255; rem -= 255; }
            dst[op++] = (byte)rem;
        }
        else
        {
            dst[op++] = (byte)(litLen << 4);
        }

        for (int i = 0; i < litLen; i++)
        {
            dst[op++] = src[anchor + i];
        }

        return op;
    }

    /// <summary>
    /// Decodes LZ4-encoded data with a known decompressed length into the destination buffer.
    /// </summary>
    /// <param name="src">Data that has been encoded with LZ4.</param>
    /// <param name="dst">Destination buffer. Must be at least as large as the original decompressed data length.</param>
    /// <returns>The length of decoded output if decode was successful, -1 if failed</returns>
    public static int Decode(ReadOnlySpan<byte> src, Span<byte> dst)
    {
        int srcLen = src.Length;
        int dstCap = dst.Length;

        int ip = 0; // read position in compressed stream
        int op = 0; // write position in output stream

        while (ip < srcLen)
        {
            // Parse token: upper 4 bits = literal length, lower 4 bits = match length - 4
            int token = src[ip++];
            int litLen = token >> 4;

            // Extended literal length
            if (litLen == 15)
            {
                int b;
                do
                {
                    if (ip >= srcLen)
                    {
                        return -1; // out of bounds / malformed stream
                    }
                    b = src[ip++];
                    litLen += b;
                } while (b == 255);
            }

            // Check bounds for first copy of compressed bytes in the output
            if (litLen > srcLen - ip || litLen > dstCap - op)
            {
                return -1;
            }

            // Copy packed bytes
            for (int i = 0; i < litLen; i++)
            {
                dst[op++] = src[ip++];
            }

            // The final literal run is special, on our wire format it's never followed by a match!
            if (ip >= srcLen)
            {
                break;
            }

            // Read offset (2 bytes, LE)
            if (srcLen - ip < 2)
            {
                return -1;
            }

            int offset = src[ip++] | (src[ip++] << 8);
            int matchLen = token & 0xF;
            if (matchLen == 15)
            {
                int b;
                do
                {
                    if (ip >= srcLen)
                    {
                        return -1;
                    }
                    b = src[ip++];
                    matchLen += b;
                } while (b == 255);
            }

            matchLen += MinMatch;

            // Validate match reference
            if (offset == 0 || offset > op || matchLen > dstCap - op)
            {
                return -1;
            }

            // Copy bytes from already-decoded output (byte-by-byte to handle overlap)
            int mStart = op - offset;
            // Copying byte by byte lets an offset smaller than the length repeat a pattern, e.g.
            // offset 1 repeats one byte.
            for (int i = 0; i < matchLen; i++)
            {
                dst[op++] = dst[mStart++];
            }
        }

        // Return total number of decoded Output bytes
        return op;
    }
}
