// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.ConnectionInfo, the state of a connection and who is on its other end.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct ConnectionInfo
    {
        public NetIdentity Identity { get; }

        public ConnectionState State { get; }
    }
}
