// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback info and callback of Epic.OnlineServices.Connect.ConnectInterface.AddNotifyAuthExpiration.
namespace Epic.OnlineServices.Connect
{
    public struct AddNotifyAuthExpirationOptions
    {
    }

    public struct AuthExpirationCallbackInfo
    {
    }

    public delegate void OnAuthExpirationCallback(ref AuthExpirationCallbackInfo data);
}
