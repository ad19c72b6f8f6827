/*
 * Tests the pitch shifter by feeding it one second of a generated 48 kHz sine as 16-bit bytes,
 * then counting zero crossings in the output's second half to estimate its frequency. Shift builds
 * a fresh shifter for each case, asserts that Process reports filling the whole one-second float
 * buffer, and returns that buffer. The tests compare crossing counts with the expected frequency,
 * and also check gain and the limit set by the output length.
 */
using System;
using Xunit;

namespace Tests.World
{
    public class RealtimePitchShifterTests
    {
        private const int SampleRate = 48000;

        // One second of a 16-bit little-endian sine, as the voice recorders deliver it.
        private static byte[] Sine(float frequency)
        {
            var bytes = new byte[SampleRate * 2];
            for (int i = 0; i < SampleRate; i++)
            {
                short s = (short)(Math.Sin(2 * Math.PI * frequency * i / SampleRate) * 16000);
                // Writing the low byte first and then the high byte gives the little-endian
                // layout; for example, 16000 is 0x3E80, stored as 0x80 then 0x3E.
                bytes[2 * i] = (byte)(s & 0xff);
                bytes[2 * i + 1] = (byte)((s >> 8) & 0xff);
            }
            return bytes;
        }

        // Sign changes over the second half second, after the delay line has filled.
        private static int ZeroCrossings(float[] samples)
        {
            int count = 0;
            // With 48000 samples, this compares each sample from index 24001 to 47999 with the one
            // before it.
            for (int i = samples.Length / 2 + 1; i < samples.Length; i++)
            {
                if ((samples[i - 1] < 0) != (samples[i] < 0))
                    count++;
            }
            return count;
        }

        private static float[] Shift(float pitch, float frequency, bool applyEffect = true, float gain = 1f)
        {
            var shifter = new RealtimePitchShifter(960 * 100) { Pitch = pitch, Gain = gain };
            var output = new float[SampleRate];
            var bytes = Sine(frequency);
            Assert.Equal(SampleRate, shifter.Process(bytes, bytes.Length, output, applyEffect));
            return output;
        }

        [Fact]
        public void PitchOne_KeepsTheFrequency()
        {
            // A 440 Hz sine crosses zero 440 times in half a second.
            Assert.InRange(ZeroCrossings(Shift(1f, 440f)), 438, 442);
        }

        [Fact]
        public void PitchTwo_DoublesTheFrequency()
        {
            // Doubling 440 Hz should give about 880 crossings; this 5 percent band is wider than
            // the two-crossing tolerance used at pitch one.
            Assert.InRange(ZeroCrossings(Shift(2f, 440f)), 880 * 0.95, 880 * 1.05);
        }

        [Fact]
        public void PitchHalf_HalvesTheFrequency()
        {
            Assert.InRange(ZeroCrossings(Shift(0.5f, 440f)), 220 * 0.95, 220 * 1.05);
        }

        [Fact]
        public void WithoutEffect_PitchIsIgnoredButGainApplies()
        {
            var output = Shift(2f, 440f, applyEffect: false, gain: 2f);

            Assert.InRange(ZeroCrossings(output), 438, 442);
            // The sine's peak, 16000 / 32768, doubled.
            float peak = 0;
            foreach (var s in output)
                peak = Math.Max(peak, Math.Abs(s));
            Assert.InRange(peak, 0.97f, 0.98f);
        }

        [Fact]
        public void Process_StopsAtTheOutputLength()
        {
            var shifter = new RealtimePitchShifter(960 * 100);
            var bytes = Sine(440f);

            // The input holds 48000 samples but the buffer holds only 100, so Process must return
            // 100.
            Assert.Equal(100, shifter.Process(bytes, bytes.Length, new float[100], true));
        }
    }
}
