// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.CreateDeviceId.
namespace Epic.OnlineServices.Connect
{
    public struct CreateDeviceIdOptions
    {
        public Utf8String DeviceModel { get; set; }
    }

    public struct CreateDeviceIdCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnCreateDeviceIdCallback(ref CreateDeviceIdCallbackInfo data);
}
