using System;
using System.Buffers.Binary;
using Godot;

/// <summary>
/// Voice pitch effect for a mono stream of 16-bit little-endian PCM. The input runs through a delay
/// line read by two taps that move at Pitch samples per input sample; each tap fades in and out
/// over one grain, half a grain apart from the other, so the two sin² windows always add up to one.
/// The output keeps the input's length: Pitch 2 is an octave up, 0.5 an octave down.
/// </summary>
public class RealtimePitchShifter
{
    /// <summary>
    /// Longest delay a tap reaches, in samples (about 43 ms at 48 kHz).
    /// </summary>
    private const int GrainLength = 2048;

    public float Pitch = 1f;
    public float Gain = 1f;

    private readonly float[] _delayLine;
    private int _writePos;
    // Delay of the first tap as a fraction of GrainLength; the second tap sits half a grain away.
    private float _phase;

    public RealtimePitchShifter(int bufferSize)
    {
        _delayLine = new float[Math.Max(bufferSize, GrainLength + 2)];
    }

    /// <summary>
    /// Reads length bytes of samples from data and writes them as floats (-1..1, times Gain) to
    /// output; the pitch is changed only when applyEffect is set. Returns the number of samples
    /// written, which output's length caps.
    /// </summary>
    public int Process(ReadOnlySpan<byte> data, int length, float[] output, bool applyEffect)
    {
        int count = Math.Min(Math.Min(length, data.Length) / 2, output.Length);
        bool shift = applyEffect && Pitch != 1f;
        float phaseStep = (1f - Pitch) / GrainLength;

        for (int i = 0; i < count; i++)
        {
            float input = BinaryPrimitives.ReadInt16LittleEndian(data.Slice(i * 2, 2)) / 32768f;
            _delayLine[_writePos] = input;

            float sample = input;
            if (shift)
            {
                float otherPhase = _phase + 0.5f;
                if (otherPhase >= 1f)
                    otherPhase -= 1f;
                sample = ReadTap(_phase) + ReadTap(otherPhase);

                _phase += phaseStep;
                _phase -= Mathf.Floor(_phase);
            }

            _writePos = (_writePos + 1) % _delayLine.Length;
            output[i] = sample * Gain;
        }

        return count;
    }

    private float ReadTap(float phase)
    {
        // Linear interpolation between the two samples around the fractional read position.
        float readPos = _writePos - phase * GrainLength;
        if (readPos < 0)
            readPos += _delayLine.Length;
        int index0 = (int)readPos % _delayLine.Length;
        int index1 = (index0 + 1) % _delayLine.Length;
        float fraction = readPos - index0;
        float value = _delayLine[index0] + (_delayLine[index1] - _delayLine[index0]) * fraction;

        // Silent at zero and full delay, where the tap jumps, and loudest half way.
        float window = Mathf.Sin(Mathf.Pi * phase);
        return value * window * window;
    }
}
