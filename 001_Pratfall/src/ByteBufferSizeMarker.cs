/// <summary>
/// Records the buffer's Position when created, and GetSize returns how far Position has moved since
/// then. Every Create overload captures the underlying ByteBuffer, so a marker taken from a writer
/// counts bytes written and one taken from a reader counts bytes read. GetSize subtracts as uint.
/// </summary>
public struct ByteBufferSizeMarker
{
    private readonly ByteBuffer _buffer;
    private readonly uint _startSize;

    private ByteBufferSizeMarker(ByteBuffer buffer)
    {
        _buffer = buffer;
        _startSize = buffer.Position;
    }

    public static ByteBufferSizeMarker Create(ByteBuffer buffer)
    {
        return new ByteBufferSizeMarker(buffer);
    }

    public static ByteBufferSizeMarker Create(ByteBufferWriter writer)
    {
        return new ByteBufferSizeMarker(writer.Buffer);
    }
    
    public static ByteBufferSizeMarker Create(ByteBufferReader reader)
    {
        return new ByteBufferSizeMarker(reader.Buffer);
    }

    public uint GetSize()
    {
        return _buffer.Position - _startSize;
    }
}
