// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback infos, callbacks, audio buffer and audio status of Epic.OnlineServices.RTCAudio.RTCAudioInterface's room calls
// (participant updates, audio before send and before render, participant volume, sending and receiving).
namespace Epic.OnlineServices.RTCAudio
{
    public enum RTCAudioStatus
    {
        Enabled,
        Disabled,
    }

    public struct AudioBuffer
    {
        public short[] Frames { get; set; }
        public uint SampleRate { get; set; }
        public uint Channels { get; set; }
    }

    public struct AddNotifyParticipantUpdatedOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
    }

    public struct ParticipantUpdatedCallbackInfo
    {
        public ProductUserId ParticipantId { get; set; }
        public bool Speaking { get; set; }
        public RTCAudioStatus AudioStatus { get; set; }
    }

    public delegate void OnParticipantUpdatedCallback(ParticipantUpdatedCallbackInfo data);

    public struct AddNotifyAudioBeforeSendOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
    }

    public struct AudioBeforeSendCallbackInfo
    {
        public AudioBuffer? Buffer { get; set; }
    }

    public delegate void OnAudioBeforeSendCallback(AudioBeforeSendCallbackInfo data);

    public struct AddNotifyAudioBeforeRenderOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
        public bool UnmixedAudio { get; set; }
    }

    public struct AudioBeforeRenderCallbackInfo
    {
        public AudioBuffer? Buffer { get; set; }
        public ProductUserId ParticipantId { get; set; }
    }

    public delegate void OnAudioBeforeRenderCallback(AudioBeforeRenderCallbackInfo data);

    public struct UpdateParticipantVolumeOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
        public ProductUserId ParticipantId { get; set; }
        public float Volume { get; set; }
    }

    public struct UpdateParticipantVolumeCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnUpdateParticipantVolumeCallback(UpdateParticipantVolumeCallbackInfo data);

    public struct UpdateSendingOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
        public RTCAudioStatus AudioStatus { get; set; }
    }

    public struct UpdateSendingCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnUpdateSendingCallback(UpdateSendingCallbackInfo data);

    public struct UpdateReceivingOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RoomName { get; set; }
        public ProductUserId ParticipantId { get; set; }
        public bool AudioEnabled { get; set; }
    }

    public struct UpdateReceivingCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnUpdateReceivingCallback(UpdateReceivingCallbackInfo data);
}
