/*
 * Growable byte array with one cursor, Position, shared by reads and writes: each write stores
 * bytes at Position, advances it and grows the array by 1.5x when needed, and each read takes
 * bytes from Position and advances it. ToSpan, ToMemory and ToArraySegment cover bytes 0 up to
 * Position, so after writing they hold exactly what was written. To read back what was written,
 * call SeekZero first. As an IPooledObject, OnReturn only rewinds the cursor.
 */
using System;
using System.Runtime.CompilerServices;

public class ByteBuffer : IPooledObject
{
    private const int InitialSize = 64;
    private const float GrowthFactor = 1.5f;
    private const int BufferSizeWarning = 128 * 1024 * 1024;

    public byte[] Buffer;
    public uint Position { get; protected set; }
    public int Length => Buffer.Length;

    public ByteBuffer()
    {
        InitializeEmptyBuffer(InitialSize);
    }

    public ByteBuffer(int size)
    {
        InitializeEmptyBuffer(size);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void InitializeEmptyBuffer(int size)
    {
        Buffer = new byte[size];
    }

    public byte ReadByte()
    {
        // Past the end of the array this returns 0 and leaves Position unchanged instead of
        // throwing. The check is against the array length, not against how much has been written.
        if (Position >= Length)
        {
            return 0;
        }

        return Buffer[Position++];
    }

    public ReadOnlyMemory<byte> ReadBytes(int count)
    {
        // uint plus int is evaluated as long, so the sum cannot wrap. A request that runs past the
        // array returns empty memory and does not move Position. A successful one aliases Buffer,
        // so later writes to those bytes show through it.
        if (Position + count > Length)
        {
            return default;
        }

        var result = new ReadOnlyMemory<byte>(Buffer, (int)Position, count);
        Position += (uint)count;
        return result;
    }

    public void WriteByte(byte value)
    {
        WriteCheckForSpace(1);
        Buffer[Position] = value;
        Position += 1;
    }

    public void WriteByte2(byte value0, byte value1)
    {
        WriteCheckForSpace(2);
        Buffer[Position] = value0;
        Buffer[Position+1] = value1;
        Position += 2;
    }

    public void WriteByte4(byte value0, byte value1,
        byte value2, byte value3)
    {
        WriteCheckForSpace(4);
        Buffer[Position] = value0;
        Buffer[Position+1] = value1;
        Buffer[Position+2] = value2;
        Buffer[Position+3] = value3;
        Position += 4;
    }

    public void WriteByte8(byte value0, byte value1,
        byte value2, byte value3,
        byte value4, byte value5,
        byte value6, byte value7)
    {
        WriteCheckForSpace(8);
        Buffer[Position] = value0;
        Buffer[Position + 1] = value1;
        Buffer[Position + 2] = value2;
        Buffer[Position + 3] = value3;
        Buffer[Position + 4] = value4;
        Buffer[Position + 5] = value5;
        Buffer[Position + 6] = value6;
        Buffer[Position + 7] = value7;
        Position += 8;
    }

    public void WriteBytes(ReadOnlySpan<byte> buffer, ushort count)
    {
        WriteCheckForSpace(count);
        // When the span is exactly count long, it is copied in one call; otherwise only its first
        // count bytes are copied one at a time.
        if (count == buffer.Length)
        {
            buffer.CopyTo(Buffer.AsSpan((int)Position));
        }
        else
        {
            for (var i = 0; i < count; i++)
            {
                Buffer[Position + i] = buffer[i];
            }
        }
        Position += count;
    }

    public void ReplaceByte(byte value, uint position)
    {
        // Writes at an absolute index without moving Position or growing the array, so position
        // must already lie inside it.
        Buffer[position] = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void WriteCheckForSpace(ushort count)
    {
        // The test is strict, so a write that would exactly fill the array still grows it.
        // Example: Length 64, Position 60, count 8 gives 68, which is not below 64, so amount =
        // ceil(64 * 1.5) = 96 and the new size is max(96, 68) = 96.
        if (Position + count < Length)
        {
            return;
        }

        // Grow by 1.5x
        var amount = (int)Math.Ceiling(Length * GrowthFactor);
        IncreaseSize(Math.Max(amount, (int)Position + count));
    }

    public void EnsureCapacity(int size)
    {
        if (size <= Length)
        {
            return;
        }

        IncreaseSize(size);
    }

    public void IncreaseSize(int newLen)
    {
        // Array.Resize allocates a new array and copies the old contents, so spans or memory taken
        // before the call still refer to the old array.
        Array.Resize(ref Buffer, newLen);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SeekZero()
    {
        Position = 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetPosition(uint position)
    {
        Position = position;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Advance(uint count)
    {
        Position += count;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Replace(byte[] buffer)
    {
        // Adopts the caller's array itself, without copying, and rewinds to 0.
        Buffer = buffer;
        Position = 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ArraySegment<byte> ToArraySegment()
    {
        return new ArraySegment<byte>(Buffer, 0, (int)Position);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlySpan<byte> ToSpan()
    {
        return new ReadOnlySpan<byte>(Buffer, 0, (int)Position);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyMemory<byte> ToMemory()
    {
        return new ReadOnlyMemory<byte>(Buffer, 0, (int)Position);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Span<byte> GetWriteSpan(int sizeHint)
    {
        EnsureCapacity((int)Position + sizeHint);
        // Position is not moved here; after filling the span, the caller moves past the bytes
        // actually written with Advance.
        return Buffer.AsSpan((int)Position, sizeHint);
    }

    public override string ToString()
    {
        return $"Size: {Length} - Position: {Position}";
    }

    // -----------
    // IPooledObject

    public bool IsInPool { get; set; }

    public void OnReturn()
    {
        // Only the cursor is reset; the array, its grown size and its old bytes are kept for
        // reuse.
        SeekZero();
    }
}
