// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.NetIdentity, the identity of a networking peer.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct NetIdentity
    {
        public SteamId SteamId { get; }
    }
}
