// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamApps, the game's language and its DLC.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No language is known and no DLC is installed (false).
namespace Steamworks
{
    public static class SteamApps
    {
        public static string GameLanguage => string.Empty;

        public static bool IsDlcInstalled(uint appid)
        {
            return false;
        }
    }
}
