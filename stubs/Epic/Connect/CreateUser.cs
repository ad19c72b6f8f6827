// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.CreateUser.
namespace Epic.OnlineServices.Connect
{
    public struct CreateUserOptions
    {
        public ContinuanceToken ContinuanceToken { get; set; }
    }

    public struct CreateUserCallbackInfo
    {
        public Result ResultCode { get; set; }
        public ProductUserId LocalUserId { get; set; }
    }

    public delegate void OnCreateUserCallback(ref CreateUserCallbackInfo data);
}
