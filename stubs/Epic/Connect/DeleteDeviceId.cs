// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.DeleteDeviceId.
namespace Epic.OnlineServices.Connect
{
    public struct DeleteDeviceIdOptions
    {
    }

    public struct DeleteDeviceIdCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnDeleteDeviceIdCallback(ref DeleteDeviceIdCallbackInfo data);
}
