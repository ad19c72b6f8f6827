// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Platform.ClientCredentials, the client id and secret in the platform options.
namespace Epic.OnlineServices.Platform
{
    public struct ClientCredentials
    {
        public Utf8String ClientId { get; set; }
        public Utf8String ClientSecret { get; set; }
    }
}
