// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamFriends, overlays, rich presence, avatars and friend events.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Overlays do not open, rich presence is not set, no avatar is found, and no event is raised.
using System;
using System.Threading.Tasks;
using Steamworks.Data;

namespace Steamworks
{
    public static class SteamFriends
    {
        public static event Action<bool> OnGameOverlayActivated;

        public static event Action<Lobby, SteamId> OnGameLobbyJoinRequested;

        public static void OpenOverlay(string type)
        {
        }

        public static void OpenStoreOverlay(AppId id)
        {
        }

        public static void OpenWebOverlay(string url)
        {
        }

        public static void OpenGameInviteOverlay(SteamId lobby)
        {
        }

        public static bool SetRichPresence(string key, string value)
        {
            return false;
        }

        public static void ClearRichPresence()
        {
        }

        public static Task<Image?> GetLargeAvatarAsync(SteamId steamid)
        {
            return Task.FromResult<Image?>(null);
        }
    }
}
