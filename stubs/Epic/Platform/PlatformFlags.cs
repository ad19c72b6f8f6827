// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Platform.PlatformFlags, switches in the platform options.
// Only the flags the game sets are here.
using System;

namespace Epic.OnlineServices.Platform
{
    [Flags]
    public enum PlatformFlags : ulong
    {
        DisableOverlay = 1 << 0,
        DisableSocialOverlay = 1 << 1,
    }
}
