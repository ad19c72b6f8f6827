using System;
using RNNoise.NET;

/// <summary>
/// Voice send processor that applies RNNoise to the outgoing audio.
/// The samples reaching Process() are interleaved S16; channels are mixed to mono for rnnoise and the result is written back to every channel.
/// </summary>
public class NetworkVoiceDenoiser : INetworkVoiceSendProcessor
{
    /// <summary>
    /// RNNoise expects 480-sample frames, which is 10 ms at 48 kHz.
    /// </summary>
    private const int FrameSize = 480;

    private readonly nint _state;
    private readonly float[] _frame = new float[FrameSize];

    public NetworkVoiceDenoiser()
    {
        _state = Native.rnnoise_create(nint.Zero);
    }

    public void Process(Span<short> samples, uint sampleRate, uint channels)
    {
        // If native creation failed, the audio passes through unchanged.
        if (_state == nint.Zero)
        {
            return;
        }

        int ch = (int)channels;
        int totalFrames = ch > 0 ? samples.Length / ch : 0;

        // RNNoise works on 10ms frames, so split the input into whole 10ms blocks;
        // bail out on an unexpected length rather than feeding rnnoise garbage
        int blockCount = sampleRate > 0 && totalFrames > 0 && (totalFrames * 100L) % sampleRate == 0
            ? (int)((totalFrames * 100L) / sampleRate)
            : 0;
        if (blockCount == 0)
        {
            return;
        }

        // Each block is 10 ms of input, e.g. 441 frames at 44100 Hz, and is resampled to 480.
        int blockFrames = totalFrames / blockCount;
        int blockSamples = blockFrames * ch;
        for (int block = 0; block < blockCount; block++)
        {
            ProcessBlock(samples.Slice(block * blockSamples, blockSamples), blockFrames, ch);
        }
    }

    private unsafe void ProcessBlock(Span<short> samples, int blockFrames, int channels)
    {
        ReadFrame(samples, blockFrames, channels);

        // Pinning lets the native call read and write the window in place.
        fixed (float* frame = _frame)
        {
            Native.rnnoise_process_frame(_state, frame, frame);
        }

        WriteFrame(samples, blockFrames, channels);
    }

    // Load the block into the 480-sample rnnoise window as mono float (S16 scale kept)
    private void ReadFrame(Span<short> samples, int blockFrames, int channels)
    {
        if (blockFrames == FrameSize)
        {
            for (int i = 0; i < FrameSize; i++)
            {
                _frame[i] = ReadMono(samples, i, channels);
            }

            return;
        }

        // Resample: linear interpolation across the block
        float scale = (float)blockFrames / FrameSize;
        for (int i = 0; i < FrameSize; i++)
        {
            float pos = i * scale;
            int a = Math.Min((int)pos, blockFrames - 1);
            int b = Math.Min(a + 1, blockFrames - 1);
            float left = ReadMono(samples, a, channels);
            float right = ReadMono(samples, b, channels);
            _frame[i] = left + ((right - left) * (pos - a));
        }
    }

    // Write the denoised window back over the block, broadcast across all channels
    private void WriteFrame(Span<short> samples, int blockFrames, int channels)
    {
        for (int i = 0; i < blockFrames; i++)
        {
            float mono;
            if (blockFrames == FrameSize)
            {
                mono = _frame[i];
            }
            else if (blockFrames < FrameSize)
            {
                // Downsample: box-average the input frames that fall into this output frame (anti-aliasing filter)
                int start = (int)(i * (long)FrameSize / blockFrames);
                int end = Math.Max((int)((i + 1) * (long)FrameSize / blockFrames), start + 1);
                float sum = 0f;
                for (int j = start; j < end; j++)
                {
                    sum += _frame[j];
                }

                mono = sum / (end - start);
            }
            else
            {
                // Upsample: linear interpolate across the window
                float pos = i * (float)FrameSize / blockFrames;
                int a = Math.Min((int)pos, FrameSize - 1);
                int b = Math.Min(a + 1, FrameSize - 1);
                mono = _frame[a] + ((_frame[b] - _frame[a]) * (pos - a));
            }

            // rnnoise can emit non-finite values on badly clipped input
            // cast from NaN is undefined in C#, so scrub explicitly
            if (float.IsNaN(mono))
            {
                mono = 0f;
            }

            short value = (short)Math.Clamp(mono, short.MinValue, short.MaxValue);
            int baseIndex = i * channels;
            // The mono result overwrites every channel, so stereo separation is lost.
            for (int c = 0; c < channels; c++)
            {
                samples[baseIndex + c] = value;
            }
        }
    }

    private static float ReadMono(Span<short> samples, int frame, int channels)
    {
        // The mono path skips the average; the values stay at 16-bit scale.
        if (channels == 1)
        {
            return samples[frame];
        }

        int baseIndex = frame * channels;
        float sum = 0f;
        for (int c = 0; c < channels; c++)
        {
            sum += samples[baseIndex + c];
        }

        return sum / channels;
    }
}
