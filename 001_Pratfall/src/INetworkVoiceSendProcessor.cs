/*
 * Declares processing of a span of 16-bit samples with their sample rate and channel count.
 */
using Godot;

public interface INetworkVoiceSendProcessor
{
    void Process(System.Span<short> samples, uint sampleRate, uint channels);
}
