// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.RTCAudio.RTCAudioInterface, the audio of voice rooms: input devices.
// No EOS runtime runs on this machine and no platform exists, so there is no device and no room: queries and settings
// report NotConfigured through their callbacks, there are no devices to count or copy, and the native handle is zero.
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
    }
}
