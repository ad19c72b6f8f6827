// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Platform.InitializeOptions, what PlatformInterface.Initialize is given.
namespace Epic.OnlineServices.Platform
{
    public struct InitializeOptions
    {
        public Utf8String ProductName { get; set; }
        public Utf8String ProductVersion { get; set; }
    }
}
