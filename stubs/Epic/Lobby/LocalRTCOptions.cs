// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.LocalRTCOptions, the local user's voice settings for a lobby's RTC room.
namespace Epic.OnlineServices.Lobby
{
    public struct LocalRTCOptions
    {
        public bool UseManualAudioInput { get; set; }
        public bool UseManualAudioOutput { get; set; }
        public bool LocalAudioDeviceInputStartsMuted { get; set; }
    }
}
