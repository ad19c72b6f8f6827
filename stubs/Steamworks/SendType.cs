// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SendType, how a networking message is sent.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum SendType
    {
        Unreliable = 0,
        Reliable = 8,
    }
}
