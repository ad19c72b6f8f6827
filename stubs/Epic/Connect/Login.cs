// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options (with credentials and user login info), callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.Login.
namespace Epic.OnlineServices.Connect
{
    public struct LoginOptions
    {
        public Credentials Credentials { get; set; }
        public UserLoginInfo UserLoginInfo { get; set; }
    }

    public struct Credentials
    {
        public ExternalCredentialType Type { get; set; }
        public Utf8String Token { get; set; }
    }

    public struct UserLoginInfo
    {
        public Utf8String DisplayName { get; set; }
    }

    public struct LoginCallbackInfo
    {
        public Result ResultCode { get; set; }
        public ProductUserId LocalUserId { get; set; }
        public ContinuanceToken ContinuanceToken { get; set; }
    }

    public delegate void OnLoginCallback(ref LoginCallbackInfo data);
}
