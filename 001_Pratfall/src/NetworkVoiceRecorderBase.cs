/*
 * Abstract voice recorder contract: start and stop capture, hand out captured bytes with a frame
 * size, clear them, and decompress received packets.
 */
using System;

public abstract class NetworkVoiceRecorderBase
{
    public bool IsRecording { get; protected set; }
    
    public virtual void Update(double delta) {}
    
    public abstract void StartRecording();
    public abstract void StopRecording();
    public abstract (int, ReadOnlyMemory<byte>) GetData();
    public abstract void ResetData();
    
    public abstract ReadOnlySpan<byte> Decompress(byte speakerIndex, int frameSize, ReadOnlyMemory<byte> data);
}
