/*
 * Pairs a byte array with a view of its first length bytes, and returns the array to the shared
 * ArrayPool on Dispose.
 */
using System;
using System.Buffers;

public readonly struct PooledMessage : IDisposable
{
	private readonly byte[] _buffer;
	public readonly Memory<byte> Data;

	internal PooledMessage(byte[] buffer, int length)
	{
		_buffer = buffer;
		// Data covers only the valid bytes, and the array may be longer.
		Data = buffer.AsMemory(0, length);
	}

	public void Dispose()
	{
		// A default instance has no buffer, so disposing it does nothing.
		if (_buffer != null)
			ArrayPool<byte>.Shared.Return(_buffer);
	}
}
