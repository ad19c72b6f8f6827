// Stands in for RNNoise.NET's native bindings (the rnnoise recurrent-network denoiser), which no
// registry serves. Only the calls NetworkVoiceDenoiser makes; a frame goes through as it came in.
namespace RNNoise.NET
{
    public static unsafe class Native
    {
        /// <summary>
        /// Returns a non-zero handle so the denoiser runs; the stand-in keeps no state behind it.
        /// </summary>
        public static nint rnnoise_create(nint model) => 1;

        /// <summary>
        /// Copies the 480-sample input frame to the output unchanged and reports a voice
        /// probability of 0.
        /// </summary>
        public static float rnnoise_process_frame(nint state, float* output, float* input)
        {
            if (output != input)
            {
                for (int i = 0; i < 480; i++)
                    output[i] = input[i];
            }
            return 0f;
        }
    }
}
