// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.QueryProductUserIdMappings,
// which fetches the account info of other product users so CopyProductUserInfo can give it.
namespace Epic.OnlineServices.Connect
{
    public struct QueryProductUserIdMappingsOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public ProductUserId[] ProductUserIds { get; set; }
    }

    public struct QueryProductUserIdMappingsCallbackInfo
    {
        public Result ResultCode { get; set; }
    }

    public delegate void OnQueryProductUserIdMappingsCallback(ref QueryProductUserIdMappingsCallbackInfo data);
}
