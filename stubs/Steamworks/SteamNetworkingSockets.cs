// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamNetworkingSockets, relay sockets and relay connections.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No relay socket or connection can be made: both calls return null.
namespace Steamworks
{
    public static class SteamNetworkingSockets
    {
        public static T CreateRelaySocket<T>(int virtualport = 0) where T : SocketManager, new()
        {
            return null;
        }

        public static T ConnectRelay<T>(SteamId serverId, int virtualport = 0) where T : ConnectionManager, new()
        {
            return null;
        }
    }
}
