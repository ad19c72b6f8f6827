// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.RTC.RTCInterface, voice rooms: their audio interface.
// No EOS runtime runs on this machine and no platform exists, so there is no room.
using Epic.OnlineServices.RTCAudio;

namespace Epic.OnlineServices.RTC
{
    public sealed class RTCInterface
    {
        private readonly RTCAudioInterface _audioInterface = new();

        internal RTCInterface()
        {
        }

        public RTCAudioInterface GetAudioInterface()
        {
            return _audioInterface;
        }
    }
}
