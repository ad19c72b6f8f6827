// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Result, the result code of a Steam call.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum Result
    {
        None = 0,
        OK = 1,
        Fail = 2,
    }
}
