// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.NetDebugOutput, the networking debug output levels (Steam's own order, Everything last).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum NetDebugOutput
    {
        None = 0,
        Bug = 1,
        Error = 2,
        Important = 3,
        Warning = 4,
        Msg = 5,
        Verbose = 6,
        Debug = 7,
        Everything = 8,
    }
}
