// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Platform.Options, what PlatformInterface.Create is given.
namespace Epic.OnlineServices.Platform
{
    public struct Options
    {
        public Utf8String ProductId { get; set; }
        public Utf8String SandboxId { get; set; }
        public Utf8String DeploymentId { get; set; }
        public ClientCredentials ClientCredentials { get; set; }
        public bool IsServer { get; set; }
        public PlatformFlags Flags { get; set; }
    }
}
