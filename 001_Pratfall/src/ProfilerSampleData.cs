/*
 * Holds one compact profiling record, identified by frame, method id and call depth, together with
 * its elapsed time and memory. It writes or reads the record as a fixed sequence of fields.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

public struct ProfilerSampleData : ISerializationCallbackReceiver
{
	public int FrameCount;
	public int MethodId;
	public ushort Depth;
	public long Time;
	public long Memory;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Start()
	{
		Time = Stopwatch.GetTimestamp();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Complete()
	{
		long timeStop = Stopwatch.GetTimestamp();
		// Time holds the start timestamp until this runs and the elapsed ticks afterwards, so
		// Complete must follow exactly one Start.
		Time = timeStop - Time;
	}

	public void Serialize(ByteBufferWriter writer)
	{
		writer.Write(FrameCount);
		writer.Write(MethodId);
		writer.Write(Depth);
		writer.Write(Time);
		writer.Write(Memory);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		// Reads must match the write order in Serialize field for field and type for type, or
		// every later field is misread.
		FrameCount = reader.ReadInt32();
		MethodId = reader.ReadInt32();
		Depth = reader.ReadUInt16();
		Time = reader.ReadInt64();
		Memory = reader.ReadInt64();
	}
}
