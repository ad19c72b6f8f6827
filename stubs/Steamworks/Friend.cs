// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Friend, a Steam user as seen by the friends API.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Without a client no user's name can be read: Name is empty.
namespace Steamworks
{
    public struct Friend
    {
        public SteamId Id;

        public Friend(SteamId steamid)
        {
            Id = steamid;
        }

        public string Name => string.Empty;
    }
}
