// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.RTCAudio.RTCAudioInterface, the audio of voice rooms: input devices, the audio sent and heard, speaking state, volume and muting.
// No EOS runtime runs on this machine and no platform exists, so there is no device and no room: queries and settings
// report NotConfigured through their callbacks, there are no devices to count or copy, the native handle is zero, and
// notifications are never registered (id 0) and never called.
using System;

namespace Epic.OnlineServices.RTCAudio
{
    public sealed class RTCAudioInterface
    {
        internal RTCAudioInterface()
        {
        }

        /// <summary>
        /// Native handle of the interface; none exists without the EOS runtime.
        /// </summary>
        public IntPtr InnerHandle => IntPtr.Zero;

        public void QueryInputDevicesInformation(ref QueryInputDevicesInformationOptions options, object clientData, OnQueryInputDevicesInformationCallback completionDelegate)
        {
            completionDelegate?.Invoke(new QueryInputDevicesInformationCallbackInfo { ResultCode = Result.NotConfigured });
        }

        public uint GetInputDevicesCount(ref GetInputDevicesCountOptions options)
        {
            return 0;
        }

        public Result CopyInputDeviceInformationByIndex(ref CopyInputDeviceInformationByIndexOptions options, out InputDeviceInformation? outInputDeviceInformation)
        {
            outInputDeviceInformation = null;
            return Result.NotConfigured;
        }

        public void SetInputDeviceSettings(ref SetInputDeviceSettingsOptions options, object clientData, OnSetInputDeviceSettingsCallback completionDelegate)
        {
            completionDelegate?.Invoke(new SetInputDeviceSettingsCallbackInfo { ResultCode = Result.NotConfigured });
        }

        public ulong AddNotifyParticipantUpdated(ref AddNotifyParticipantUpdatedOptions options, object clientData, OnParticipantUpdatedCallback completionDelegate)
        {
            return 0;
        }

        public void RemoveNotifyParticipantUpdated(ulong notificationId)
        {
        }

        public ulong AddNotifyAudioBeforeSend(ref AddNotifyAudioBeforeSendOptions options, object clientData, OnAudioBeforeSendCallback completionDelegate)
        {
            return 0;
        }

        public void RemoveNotifyAudioBeforeSend(ulong notificationId)
        {
        }

        public ulong AddNotifyAudioBeforeRender(ref AddNotifyAudioBeforeRenderOptions options, object clientData, OnAudioBeforeRenderCallback completionDelegate)
        {
            return 0;
        }

        public void RemoveNotifyAudioBeforeRender(ulong notificationId)
        {
        }

        public void UpdateParticipantVolume(ref UpdateParticipantVolumeOptions options, object clientData, OnUpdateParticipantVolumeCallback completionDelegate)
        {
            completionDelegate?.Invoke(new UpdateParticipantVolumeCallbackInfo { ResultCode = Result.NotConfigured });
        }

        public void UpdateSending(ref UpdateSendingOptions options, object clientData, OnUpdateSendingCallback completionDelegate)
        {
            completionDelegate?.Invoke(new UpdateSendingCallbackInfo { ResultCode = Result.NotConfigured });
        }

        public void UpdateReceiving(ref UpdateReceivingOptions options, object clientData, OnUpdateReceivingCallback completionDelegate)
        {
            completionDelegate?.Invoke(new UpdateReceivingCallbackInfo { ResultCode = Result.NotConfigured });
        }
    }
}
