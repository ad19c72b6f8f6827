// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Screenshot, a handle to a screenshot in the Steam library (none is ever made here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct Screenshot
    {
    }
}
