// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options of Epic.OnlineServices.Connect.ConnectInterface.CopyProductUserInfo and the account info it gives.
namespace Epic.OnlineServices.Connect
{
    public struct CopyProductUserInfoOptions
    {
        public ProductUserId TargetUserId { get; set; }
    }

    public struct ExternalAccountInfo
    {
        public Utf8String DisplayName { get; set; }
    }
}
