/*
 * Decodes values from a ByteBuffer in the order they were written, and each read consumes bytes at
 * the buffer's shared Position. Fixed-size integers are little-endian, and floats are
 * reinterpreted from their integer bits. Strings carry a ushort byte-length prefix, and ids use a
 * variable-length packed form. Godot vectors, colors and quaternions are read component by
 * component. ByteBufferReaderCache<T> selects, once per type, a delegate that calls the matching
 * Read method, and ReadGeneric uses it. Reads past the end of the array yield zero bytes instead
 * of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Godot;

public class ByteBufferReader
{
    private const int MaxStringLength = 32768;

    public readonly ByteBuffer Buffer;
    private readonly Encoding _encoding;

    public uint Position => Buffer.Position;
    public int Length => Buffer.Length;

    public ByteBufferReader(int size)
    {
        Buffer = new ByteBuffer(size);
        // The parameterless UTF8Encoding does not throw on malformed bytes; it substitutes
        // replacement characters.
        _encoding = new UTF8Encoding();
    }

    public void Replace(byte[] buffer)
    {
        // The buffer keeps the caller's array itself, not a copy, and Position returns to 0.
        Buffer.Replace(buffer);
    }

    public void CopyFrom(ReadOnlySpan<byte> source)
    {
        // The array only ever grows here. Bytes beyond source.Length from earlier use stay in
        // place, and Length reports the whole array, not the copied size. Position is reset after
        // the copy, so reading starts at the first copied byte.
        Buffer.EnsureCapacity(source.Length);
        source.CopyTo(Buffer.Buffer);
        Buffer.SeekZero();
    }

    public void CopyFrom(ReadOnlyMemory<byte> source)
    {
        Buffer.EnsureCapacity(source.Length);
        source.CopyTo(Buffer.Buffer);
        Buffer.SeekZero();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public uint ReadPackedUInt32()
    {
        var a = ReadByte();
        // A first byte of 0-240 is the value itself. 241-248 add one byte for 240..2287: 1000 is
        // sent as 243, 248 and decodes as 240 + 256 * 2 + 248. 249 adds two bytes for 2288..67823.
        // 250 is followed by three little-endian bytes, and 251 or above by four.
        if (a < 241)
        {
            return a;
        }

        var b = ReadByte();
        if (a >= 241 && a <= 248)
        {
            return 240u + 256u * (a - 241u) + b;
        }

        var c = ReadByte();
        if (a == 249)
        {
            return 2288u + 256u * b + c;
        }

        var d = ReadByte();
        if (a == 250)
        {
            return b + ((uint)c << 8) + ((uint)d << 16);
        }

        var e = ReadByte();
        // Every first byte from 251 to 255 takes this branch and reads four bytes.
        if (a >= 251)
        {
            return b + ((uint) c << 8) + ((uint) d << 16) + ((uint) e << 24);
        }

        return 0;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ulong ReadPackedUInt64()
    {
        // Same scheme as ReadPackedUInt32 up to 250. From 251 on, the first byte sets how many
        // little-endian bytes follow: 251 reads four, 252 five, and so on up to 255, which reads
        // eight. For example, 253 carries six bytes, up to 2^48 - 1.
        var a = ReadByte();
        if (a < 241)
        {
            return a;
        }

        var b = ReadByte();
        if (a >= 241 && a <= 248)
        {
            return 240 + 256 * (a - 241ul) + b;
        }

        var c = ReadByte();
        if (a == 249)
        {
            return 2288 + 256ul * b + c;
        }

        var d = ReadByte();
        if (a == 250)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16);
        }

        var e = ReadByte();
        if (a == 251)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16) + ((ulong)e << 24);
        }

        var f = ReadByte();
        if (a == 252)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16) + ((ulong)e << 24) + ((ulong)f << 32);
        }

        var g = ReadByte();
        if (a == 253)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16) + ((ulong)e << 24) + ((ulong)f << 32) + ((ulong)g << 40);
        }

        var h = ReadByte();
        if (a == 254)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16) + ((ulong)e << 24) + ((ulong)f << 32) + ((ulong)g << 40) + ((ulong)h << 48);
        }

        var i = ReadByte();
        if (a == 255)
        {
            return b + ((ulong)c << 8) + ((ulong)d << 16) + ((ulong)e << 24) + ((ulong)f << 32) + ((ulong)g << 40) + ((ulong)h << 48) + ((ulong)i << 56);
        }

        return 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public byte ReadByte()
    {
        return Buffer.ReadByte();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public sbyte ReadSByte()
    {
        return (sbyte) Buffer.ReadByte();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public short ReadInt16()
    {
        // C# evaluates operands left to right, so the first byte read is the low byte: bytes 0x34,
        // 0x12 give 0x1234. The cast through ushort to short turns values of 0x8000 and up
        // negative.
        return (short)(ushort) ((ushort) (0U | Buffer.ReadByte()) | (ushort) (Buffer.ReadByte() << 8));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ushort ReadUInt16()
    {
        return (ushort)((ushort)(0U | Buffer.ReadByte()) | (ushort)(Buffer.ReadByte() << 8));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int ReadInt32()
    {
        // Four bytes, low byte first. The final cast to int keeps the bit pattern, so a last byte
        // of 0x80 or more gives a negative value.
        return (int) (0U | Buffer.ReadByte() | (int) Buffer.ReadByte() << 8 | (int) Buffer.ReadByte() << 16 |
                      (int) Buffer.ReadByte() << 24);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public uint ReadUInt32()
    {
        return 0U | Buffer.ReadByte() | (uint) Buffer.ReadByte() << 8 | (uint) Buffer.ReadByte() << 16 |
               (uint) Buffer.ReadByte() << 24;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public long ReadInt64()
    {
        // num is zero, so OR-ing it adds nothing. The eight bytes are assembled low byte first,
        // and the result is then reinterpreted as signed.
        ulong num = 0;
        var num2 = (ulong)Buffer.ReadByte();

        return (long)((((num | num2) | ((ulong)Buffer.ReadByte() << 8)) | ((ulong)Buffer.ReadByte() << 0x10)) |
               ((ulong)Buffer.ReadByte() << 0x18) | ((ulong)Buffer.ReadByte() << 0x20) |
               ((ulong)Buffer.ReadByte() << 0x28) | ((ulong)Buffer.ReadByte() << 0x30) |
               ((ulong)Buffer.ReadByte() << 0x38));

    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ulong ReadUInt64()
    {
        ulong num = 0;
        var num2 =  (ulong)Buffer.ReadByte();
        return (((num | num2) | ((ulong) Buffer.ReadByte() << 8 )) | ((ulong) Buffer.ReadByte() << 0x10)) | ((ulong) Buffer.ReadByte() << 0x18) |
                         ((ulong) Buffer.ReadByte() << 0x20) | ((ulong) Buffer.ReadByte() << 0x28) | ((ulong) Buffer.ReadByte() << 0x30) |  ((ulong) Buffer.ReadByte() << 0x38);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public decimal ReadDecimal()
    {
        // Reads four 32-bit parts in the order the decimal(int[]) constructor expects: the low,
        // middle and high words of the 96-bit integer, then the flags word holding sign and scale.
        // That constructor throws ArgumentException when the flags word is not valid.
        return new decimal(new[] { ReadInt32(), ReadInt32(), ReadInt32(), ReadInt32() });
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Half ReadHalf()
    {
        // Reinterprets the two bytes as the half-float bit pattern Write(Half) sent.
        return BitConverter.UInt16BitsToHalf(ReadUInt16());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public float ReadSingle()
    {
        // Reinterprets the four bytes as an IEEE 754 single bit pattern, with no numeric
        // conversion.
        return BitConverter.Int32BitsToSingle(ReadInt32());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double ReadDouble()
    {
        return BitConverter.Int64BitsToDouble(ReadInt64());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ReadString(string defaultValue = null)
    {
        // The prefix counts UTF-8 bytes, not characters. 65535 marks an absent string and yields
        // defaultValue, which is null unless given. A prefix of 0 yields an empty string.
        var length = ReadUInt16();
        if (length == ushort.MaxValue)
        {
            return defaultValue;
        }

        if (length == 0)
        {
            return string.Empty;
        }

        // For lengths from 32768 to 65534, only the prefix has been consumed; the payload is not
        // skipped, so Position stays just after the prefix.
        if (length >= MaxStringLength)
        {
            Log.Error($"Deserialize(string) invalid length:\n{length}");
            return defaultValue;
        }

        // If fewer than length bytes remain in the array, ReadBytes returns empty memory and the
        // result is an empty string.
        var bytes = Buffer.ReadBytes(length);
        return _encoding.GetString(bytes.Span);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public char ReadChar()
    {
        // Reads the two-byte UTF-16 code unit that Write(char) writes.
        return (char)ReadUInt16();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool ReadBoolean()
    {
        // Only a byte of exactly 1 is true; 0, 2 or any other value is false.
        return Buffer.ReadByte() == 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyMemory<byte> ReadBytes(int count)
    {
        if (count < 0)
        {
            // A null array converts to empty ReadOnlyMemory, so a negative count yields empty
            // memory and consumes nothing.
            return null;
        }
        return Buffer.ReadBytes(count);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyMemory<byte> ReadBytesAndSize()
    {
        // The ushort prefix limits the block to 65535 bytes. A zero size returns empty memory
        // after consuming only the two prefix bytes.
        var size = ReadUInt16();
        if (size == 0)
        {
            return default;
        }
        return ReadBytes(size);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Vector2 ReadVector2()
    {
        // Argument expressions run left to right, so components are read in x, y order; the same
        // holds for every multi-component read below.
        return new Vector2(ReadSingle(), ReadSingle());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Vector2I ReadVector2I()
    {
        return new Vector2I(ReadInt32(), ReadInt32());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Half2 ReadHalf2()
    {
        return new Half2(ReadHalf(), ReadHalf());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Vector3I ReadVector3I()
    {
        return new Vector3I(ReadInt32(), ReadInt32(), ReadInt32());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Vector3 ReadVector3()
    {
        return new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Half3 ReadHalf3()
    {
        return new Half3(ReadHalf(), ReadHalf(), ReadHalf());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Vector4 ReadVector4()
    {
        return new Vector4(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Color ReadColor()
    {
        // Components are read as r, g, b, a floats.
        return new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Quaternion ReadQuaternion()
    {
        // Godot's four-float Quaternion constructor takes x, y, z, w, so that is the read order.
        return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public NetworkId ReadNetworkId()
    {
        // The id is read in packed form, so ids below 241 take one byte.
        return (NetworkId)ReadPackedUInt32();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public NetworkPath ReadNetworkPath()
    {
        var path = new NetworkPath();
        // The new NetworkPath reads its own fields from this reader, advancing the same Position.
        path.Deserialize(this);
        return path;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T ReadGeneric<T>()
    {
        // The delegate for T is built the first time ByteBufferReaderCache<T> is used, then reused
        // for every later call.
        return ByteBufferReaderCache<T>.Read(this);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SeekZero()
    {
        Buffer.SeekZero();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetPosition(uint position)
    {
        Buffer.SetPosition(position);
    }
}

/// <summary>
/// The static Read field is initialised once per closed generic type, so the chain of typeof checks
/// in Create runs once per T, not on every read.
/// </summary>
public static class ByteBufferReaderCache<T>
{
    public delegate T ReadDelegate(ByteBufferReader reader);

    public static readonly ReadDelegate Read = Create();

    private static ReadDelegate Create()
    {
        // ===== Built-in types =====

        if (typeof(T) == typeof(byte))
            return (r) => {
                var val = r.ReadByte();
                // Unsafe.As reinterprets a reference to the local as T without boxing. This relies
                // on the typeof check above having matched T to exactly byte, and each branch
                // below follows the same pattern.
                return Unsafe.As<byte, T>(ref val);
            };

        if (typeof(T) == typeof(short))
            return (r) => {
                var val = r.ReadInt16();
                return Unsafe.As<short, T>(ref val);
            };

        if (typeof(T) == typeof(ushort))
            return (r) => {
                var val = r.ReadUInt16();
                return Unsafe.As<ushort, T>(ref val);
            };

        if (typeof(T) == typeof(int))
            return (r) => {
                var val = r.ReadInt32();
                return Unsafe.As<int, T>(ref val);
            };

        if (typeof(T) == typeof(uint))
            return (r) => {
                var val = r.ReadUInt32();
                return Unsafe.As<uint, T>(ref val);
            };

        if (typeof(T) == typeof(long))
            return (r) => {
                var val = r.ReadInt64();
                return Unsafe.As<long, T>(ref val);
            };

        if (typeof(T) == typeof(ulong))
            return (r) => {
                var val = r.ReadUInt64();
                return Unsafe.As<ulong, T>(ref val);
            };

        if (typeof(T) == typeof(float))
            return (r) => {
                var val = r.ReadSingle();
                return Unsafe.As<float, T>(ref val);
            };

        if (typeof(T) == typeof(double))
            return (r) => {
                var val = r.ReadDouble();
                return Unsafe.As<double, T>(ref val);
            };

        if (typeof(T) == typeof(bool))
            return (r) => {
                var val = r.ReadBoolean();
                return Unsafe.As<bool, T>(ref val);
            };

        // string is a reference type, so it is cast through object instead.
        if (typeof(T) == typeof(string))
            return (r) => (T)(object)r.ReadString();

        if (typeof(T) == typeof(NetworkId))
            return (r) => {
                var val = r.ReadNetworkId();
                return Unsafe.As<NetworkId, T>(ref val);
            };

        if (typeof(T) == typeof(NetworkPath))
            return (r) => {
                var val = r.ReadNetworkPath();
                return Unsafe.As<NetworkPath, T>(ref val);
            };

        if (typeof(T) == typeof(Vector2))
            return (r) => {
                var val = r.ReadVector2();
                return Unsafe.As<Vector2, T>(ref val);
            };

        if (typeof(T) == typeof(Vector3))
            return (r) => {
                var val = r.ReadVector3();
                return Unsafe.As<Vector3, T>(ref val);
            };

        if (typeof(T) == typeof(Vector2I))
            return (r) => {
                var val = r.ReadVector2I();
                return Unsafe.As<Vector2I, T>(ref val);
            };

        if (typeof(T) == typeof(Vector3I))
            return (r) => {
                var val = r.ReadVector3I();
                return Unsafe.As<Vector3I, T>(ref val);
            };

        if (typeof(T) == typeof(Vector4))
            return (r) => {
                var val = r.ReadVector4();
                return Unsafe.As<Vector4, T>(ref val);
            };

        if (typeof(T) == typeof(decimal))
            return (r) => {
                var val = r.ReadDecimal();
                return Unsafe.As<decimal, T>(ref val);
            };

        if (typeof(T) == typeof(sbyte))
            return (r) => {
                var val = r.ReadSByte();
                return Unsafe.As<sbyte, T>(ref val);
            };

        if (typeof(T) == typeof(char))
            return (r) => {
                var val = r.ReadChar();
                return Unsafe.As<char, T>(ref val);
            };

        if (typeof(T) == typeof(Color))
            return (r) => {
                var val = r.ReadColor();
                return Unsafe.As<Color, T>(ref val);
            };

        if (typeof(T) == typeof(Quaternion))
            return (r) => {
                var val = r.ReadQuaternion();
                return Unsafe.As<Quaternion, T>(ref val);
            };

        if (typeof(T) == typeof(Half))
            return (r) => {
                var val = r.ReadHalf();
                return Unsafe.As<Half, T>(ref val);
            };

        if (typeof(T) == typeof(Half2))
            return (r) => {
                var val = r.ReadHalf2();
                return Unsafe.As<Half2, T>(ref val);
            };

        if (typeof(T) == typeof(Half3))
            return (r) => {
                var val = r.ReadHalf3();
                return Unsafe.As<Half3, T>(ref val);
            };

        // An unsupported T does not fail here; the returned delegate throws NotSupportedException
        // each time it is called.
        return _ => throw new NotSupportedException($"No reader registered for {typeof(T)}");
    }
}
