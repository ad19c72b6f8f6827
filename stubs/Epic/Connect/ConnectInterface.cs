// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Connect.ConnectInterface, sign-in of a product user (device id, Steam ticket) and look-up of other users.
// No EOS runtime runs on this machine and no platform exists, so no user signs in: every call does nothing and reports
// NotConfigured through its callback, copies give nothing, and notifications are never registered (id 0).
namespace Epic.OnlineServices.Connect
{
    public sealed class ConnectInterface
    {
        internal ConnectInterface()
        {
        }

        public void CreateDeviceId(ref CreateDeviceIdOptions options, object clientData, OnCreateDeviceIdCallback completionDelegate)
        {
            var callbackInfo = new CreateDeviceIdCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public void DeleteDeviceId(ref DeleteDeviceIdOptions options, object clientData, OnDeleteDeviceIdCallback completionDelegate)
        {
            var callbackInfo = new DeleteDeviceIdCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public void Login(ref LoginOptions options, object clientData, OnLoginCallback completionDelegate)
        {
            var callbackInfo = new LoginCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public void CreateUser(ref CreateUserOptions options, object clientData, OnCreateUserCallback completionDelegate)
        {
            var callbackInfo = new CreateUserCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public ulong AddNotifyAuthExpiration(ref AddNotifyAuthExpirationOptions options, object clientData, OnAuthExpirationCallback notification)
        {
            return 0;
        }

        public void QueryProductUserIdMappings(ref QueryProductUserIdMappingsOptions options, object clientData, OnQueryProductUserIdMappingsCallback completionDelegate)
        {
            var callbackInfo = new QueryProductUserIdMappingsCallbackInfo { ResultCode = Result.NotConfigured };
            completionDelegate?.Invoke(ref callbackInfo);
        }

        public Result CopyProductUserInfo(ref CopyProductUserInfoOptions options, out ExternalAccountInfo? outExternalAccountInfo)
        {
            outExternalAccountInfo = null;
            return Result.NotConfigured;
        }
    }
}
