/*
 * Voice playback per owner index, fed raw bytes with a sample rate and speaker flag.
 */
using System;

public interface INetworkVoicePlayer
{
	byte GetOwnerIndex();
	void SetEnabled(bool enabled);
	void ProcessData(ReadOnlySpan<byte> data, bool outputToSpeaker, uint sampleRate);
}
