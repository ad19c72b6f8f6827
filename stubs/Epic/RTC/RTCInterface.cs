// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.RTC.RTCInterface, voice rooms: the room participants' status and the audio interface, with the options, callback info and callback of its notification.
// No EOS runtime runs on this machine and no platform exists, so there is no room: notifications are never registered
// (id 0) and never called.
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

        public ulong AddNotifyParticipantStatusChanged(ref AddNotifyParticipantStatusChangedOptions options, object clientData, OnParticipantStatusChangedCallback completionDelegate)
        {
            return 0;
        }

        public void RemoveNotifyParticipantStatusChanged(ulong notificationId)
        {
        }
    }

    public struct AddNotifyParticipantStatusChangedOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
    }

    public struct ParticipantStatusChangedCallbackInfo
    {
    }

    public delegate void OnParticipantStatusChangedCallback(ref ParticipantStatusChangedCallbackInfo data);
}
