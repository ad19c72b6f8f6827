// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback infos, callbacks and device information of Epic.OnlineServices.RTCAudio.RTCAudioInterface's input-device calls
// (QueryInputDevicesInformation, GetInputDevicesCount, CopyInputDeviceInformationByIndex, SetInputDeviceSettings).
namespace Epic.OnlineServices.RTCAudio
{
    public struct QueryInputDevicesInformationOptions
    {
    }

    public struct QueryInputDevicesInformationCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnQueryInputDevicesInformationCallback(QueryInputDevicesInformationCallbackInfo data);

    public struct GetInputDevicesCountOptions
    {
    }

    public struct CopyInputDeviceInformationByIndexOptions
    {
        public uint DeviceIndex { get; set; }
    }

    public struct InputDeviceInformation
    {
        public bool DefaultDevice { get; set; }
        public Utf8String DeviceId { get; set; }
        public Utf8String DeviceName { get; set; }
    }

    public struct SetInputDeviceSettingsOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public Utf8String RealDeviceId { get; set; }
        public bool PlatformAEC { get; set; }
    }

    public struct SetInputDeviceSettingsCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnSetInputDeviceSettingsCallback(SetInputDeviceSettingsCallbackInfo data);
}
