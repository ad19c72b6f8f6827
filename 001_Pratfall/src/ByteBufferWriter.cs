/*
 * Serializes values into a ByteBuffer at its current position. Integers go out in little-endian
 * byte order, floating values as their raw bit patterns, and strings and byte spans with a
 * two-byte length prefix. Vectors, colors and quaternions go out as their components in order. Two
 * packed encodings shrink small unsigned values to as little as one byte. WriteGeneric reaches the
 * typed overloads through the delegate that ByteBufferWriterCache<T> holds for each type. SeekZero
 * and SetPosition move the shared buffer position so the same writer can be rewound and reused.
 */
#define INCLUDE_LOGGING

using Godot;
using System;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Forward-only explicit buffer
/// </summary>
public class ByteBufferWriter
{
    /// <summary>
    /// A string whose UTF-8 form is at least this many bytes is not written. The null marker 0xFFFF
    /// is written in its place. Because the limit is below 65535, a real length can never equal
    /// that marker.
    /// </summary>
    private const int MaxStringLength = 32768; // arbitrary limit on how big a Write(string) can be. Increase if needed.
    
    public readonly ByteBuffer Buffer;

    /// <summary>
    /// The default UTF8Encoding emits no byte-order mark and replaces unpaired surrogates with
    /// U+FFFD instead of throwing.
    /// </summary>
    private readonly Encoding _encoding;
    
    public ByteBufferWriter(int size)
    {
        Buffer = new ByteBuffer(size);
        _encoding = new UTF8Encoding();
    }

    public uint Position
    {
        get { return Buffer.Position; }
    }

    public int Length
    {
        get { return Buffer.Length; }
    }

    /// <summary>
    /// The first byte selects the form. Values 0–240 are that byte alone. Bytes 241–248 start a
    /// two-byte form for 241–2287. Byte 249 is followed by (value − 2288) high byte first, covering
    /// up to 67823. Bytes 250 and 251 are followed by 3 or 4 little-endian bytes. Examples: 300
    /// gives F1 3C, 2287 gives F8 FF, and 67824 gives FA F0 08 01.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WritePackedUInt32(uint value)
    {
        if (value <= 0xF0)
        {
            Write((byte)value);
        }
        else if (value <= 0x8EF)  // 2287
        {
            // The prefix is 241 plus the high part of value − 240: for 241 it is (1/256)+241 =
            // 241, and for 2287 it is (2047/256)+241 = 248, so the prefix never reaches 249.
            Write((byte)((value - 240) / 256 + 241));
            Write((byte)((value - 240) % 256));
        }
        else if (value <= 67823)  // 2288 + 65535
        {
            Write((byte)249);
            // This form stores the high byte first, unlike the 250 and 251 forms below, which
            // store the low byte first.
            Write((byte)((value - 2288) / 256));
            Write((byte)((value - 2288) % 256));
        }
        else if (value <= 0xFFFFFF)  // 16777215
        {
            Write((byte)250);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
        }
        else  // 32-bit
        {
            Write((byte)251);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
        }
    }

    /// <summary>
    /// Values up to 0xFFFFFFFF produce exactly the same bytes as WritePackedUInt32. Prefixes
    /// 252–255 then carry 5, 6, 7 or 8 little-endian bytes. For example, 2^32 becomes FC 00 00 00
    /// 00 01, and ulong.MaxValue takes the full nine bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WritePackedUInt64(ulong value)
    {
        // Similar to uint32 but extended for 64-bit values
        if (value <= 0xF0UL)
        {
            Write((byte)value);
        }
        else if (value <= 0x8EFUL)  // 2287
        {
            Write((byte)((value - 240) / 256 + 241));
            Write((byte)((value - 240) % 256));
        }
        else if (value <= 67823UL)  // 2288 + 65535
        {
            Write((byte)249);
            Write((byte)((value - 2288) / 256));
            Write((byte)((value - 2288) % 256));
        }
        else if (value <= 0xFFFFFFUL)  // 16777215
        {
            Write((byte)250);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
        }
        else if (value <= 0xFFFFFFFFUL)  // 4294967295
        {
            Write((byte)251);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
        }
        else if (value <= 0xFFFFFFFFFFUL)  // 1099511627775 (5 bytes)
        {
            Write((byte)252);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
            Write((byte)((value >> 32) & 0xFF));
        }
        else if (value <= 0xFFFFFFFFFFFFUL)  // 281474976710655 (6 bytes)
        {
            Write((byte)253);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
            Write((byte)((value >> 32) & 0xFF));
            Write((byte)((value >> 40) & 0xFF));
        }
        else if (value <= 0xFFFFFFFFFFFFFFUL)  // 72057594037927935 (7 bytes)
        {
            Write((byte)254);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
            Write((byte)((value >> 32) & 0xFF));
            Write((byte)((value >> 40) & 0xFF));
            Write((byte)((value >> 48) & 0xFF));
        }
        else  // Full 64-bit
        {
            Write((byte)255);
            Write((byte)(value & 0xFF));
            Write((byte)((value >> 8) & 0xFF));
            Write((byte)((value >> 16) & 0xFF));
            Write((byte)((value >> 24) & 0xFF));
            Write((byte)((value >> 32) & 0xFF));
            Write((byte)((value >> 40) & 0xFF));
            Write((byte)((value >> 48) & 0xFF));
            Write((byte)((value >> 56) & 0xFF));
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(char value)
    {
        // The whole UTF-16 code unit is written, as a ushort.
        Write((ushort)value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(byte value)
    {
        Buffer.WriteByte(value);
    }

    /// <summary>
    /// The cast keeps the two's-complement bits, so −1 goes out as FF.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(sbyte value)
    {
        Buffer.WriteByte((byte)value);
    }
    
    /// <summary>
    /// Low byte first. The right shift sign-extends a negative value, but the 0xFF mask keeps only
    /// one byte, so −2 goes out as FE FF.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(short value)
    {
        Buffer.WriteByte2((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(ushort value)
    {
        Buffer.WriteByte2((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF));
    }

    /// <summary>
    /// Bytes are taken by shifting rather than copying memory, so the output is little-endian on
    /// any machine: 0x12345678 goes out as 78 56 34 12.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(int value)
    {
        Buffer.WriteByte4((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF),
            (byte)((value >> 24) & 0xFF));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(uint value)
    {
        Buffer.WriteByte4((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF),
            (byte)((value >> 24) & 0xFF));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(long value)
    {
        Buffer.WriteByte8((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF),
            (byte)((value >> 24) & 0xFF),
            (byte)((value >> 32) & 0xFF), (byte)((value >> 40) & 0xFF), (byte)((value >> 48) & 0xFF),
            (byte)((value >> 56) & 0xFF));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(ulong value)
    {
        Buffer.WriteByte8((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF),
            (byte)((value >> 24) & 0xFF),
            (byte)((value >> 32) & 0xFF), (byte)((value >> 40) & 0xFF), (byte)((value >> 48) & 0xFF),
            (byte)((value >> 56) & 0xFF));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Half value)
    {
        // Sends the IEEE half bit pattern, two bytes, so the value survives the trip exactly.
        Write(BitConverter.HalfToUInt16Bits(value));
    }

    /// <summary>
    /// Writing the int bit pattern keeps NaN payloads and the sign of zero, and takes four bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(float value)
    {
        Write(BitConverter.SingleToInt32Bits(value));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(double value)
    {
        // The eight bytes of the long bit pattern go out low byte first, the same as Write(long).
        Write(BitConverter.DoubleToInt64Bits(value));
    }

    /// <summary>
    /// Decimal has exactly 16 bytes of data. The first 12 bytes are the value, the last 4 are
    /// the scale (exponent).
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(decimal value)
    {
        // GetBits fills the low, middle and high 32 bits of the 96-bit integer, then a flags word
        // with the scale in bits 16–23 and the sign in bit 31. Each goes out as four little-endian
        // bytes. The stackalloc keeps this temporary off the heap.
        Span<int> bits = stackalloc int[4];
        decimal.GetBits(value, bits);
        
        Write(bits[0]);
        Write(bits[1]);
        Write(bits[2]);
        Write(bits[3]);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(string value)
    {
        // A null string writes only FF FF. An over-long string writes the same marker below, so
        // once written the two cases cannot be told apart.
        if (value is null)
        {
            Write(ushort.MaxValue);
            return;
        }
        
        // The length counts UTF-8 bytes, not chars: "é" is one char but two bytes, and a surrogate
        // pair becomes four bytes.
        int byteCount = _encoding.GetByteCount(value);
        // Because the test is >=, 32767 bytes is the longest string accepted. At 32768 or more,
        // the string is logged and replaced with the null marker.
        if (byteCount >= MaxStringLength)
        {
            Log.Error($"Serialize(string) too long:\n{byteCount} bytes (max: {MaxStringLength})");
            Write(ushort.MaxValue);
            return;
        }
        Write((ushort)byteCount);
        
        // An empty string ends after its 00 00 length, which keeps it distinct from null's FF FF.
        if (byteCount > 0)
        {
            // The encoder writes straight into the span the buffer exposes, and then Advance moves
            // Position past the same number of bytes.
            Span<byte> srcBuff = Buffer.GetWriteSpan(byteCount);
            _encoding.GetBytes(value.AsSpan(), srcBuff);
            Buffer.Advance((uint)byteCount);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(bool value)
    {
        // A bool is always exactly one byte, 1 or 0.
        if(value)
            Buffer.WriteByte(1);
        else
            Buffer.WriteByte(0);
    }

    /// <summary>
    /// Buffers must be 64k or smaller. There's a ByteBufferReader equivalent to this one that reads it out. 
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(ReadOnlySpan<byte> buffer)
    {
        // No length prefix is written, so whoever reads these bytes must already know the count. A
        // span longer than 65535 bytes writes nothing at all.
        int length = buffer.Length;
        if(length > ushort.MaxValue)
            return;
        
        Buffer.WriteBytes(buffer, (ushort)length);
    }

    /// <summary>
    /// Buffers must be 64k or smaller. There's a ByteBufferReader equivalent to this one that reads it out. 
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WriteBytesAndSize(ReadOnlyMemory<byte> buffer) => WriteBytesAndSize(buffer.Span);
    
    /// <summary>
    /// Buffers must be 64k or smaller. There's a ByteBufferReader equivalent to this one that reads it out. 
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WriteBytesAndSize(ReadOnlySpan<byte> buffer)
    {
        // The data is preceded by its length as two little-endian bytes, so three bytes of data go
        // out as 03 00 followed by the data. An empty span writes only 00 00. A span longer than
        // 65535 bytes writes neither the length nor the data.
        int length = buffer.Length;
        if (length == 0)
        {
            Write((ushort) 0);
            return;
        }
        if(length > ushort.MaxValue)
            return;
        
        Write((ushort)length);
        Buffer.WriteBytes(buffer, (ushort)length);
    }
    
    /// <summary>
    /// The two floats take 8 bytes, X then Y. The Vector3 and Vector4 overloads below follow the
    /// same pattern with 12 and 16 bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Vector2 value)
    {
        Write(value.X);
        Write(value.Y);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Vector2I value)
    {
        Write(value.X);
        Write(value.Y);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Half2 value)
    {
        Write(value.X);
        Write(value.Y);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Vector3 value)
    {
        Write(value.X);
        Write(value.Y);
        Write(value.Z);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Vector3I value)
    {
        Write(value.X);
        Write(value.Y);
        Write(value.Z);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Half3 value)
    {
        Write(value.X);
        Write(value.Y);
        Write(value.Z);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Vector4 value)
    {
        Write(value.X);
        Write(value.Y);
        Write(value.Z);
        Write(value.W);
    }

    /// <summary>
    /// A Godot Color's components are floats, written in R, G, B, A order, 16 bytes in all.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Color value)
    {
        Write(value.R);
        Write(value.G);
        Write(value.B);
        Write(value.A);
    }

    /// <summary>
    /// The components go out in X, Y, Z, W order, with W last.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(Quaternion value)
    {
        Write(value.X);
        Write(value.Y);
        Write(value.Z);
        Write(value.W);
    }
    
    /// <summary>
    /// The id is converted to uint and packed, so an id of 240 or less takes one byte.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(NetworkId networkId)
    {
        WritePackedUInt32((uint)networkId);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Write(NetworkPath networkPath)
    {
        // The layout is left to NetworkPath.Serialize, which receives this writer and writes
        // through its methods.
        networkPath.Serialize(this);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WriteGeneric<T>(T value)
    {
        // The per-type delegate is created once, when ByteBufferWriterCache<T> is first
        // initialized. A T without a registered writer compiles but throws NotSupportedException
        // here at run time.
        ByteBufferWriterCache<T>.Write(this, value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SeekZero()
    {
        // This only rewinds the position, so later writes overwrite the earlier bytes from the
        // start.
        Buffer.SeekZero();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetPosition(uint position)
    {
        Buffer.SetPosition(position);  
    }
}
