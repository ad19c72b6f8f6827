// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamScreenshots, adding a screenshot to the Steam library.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No screenshot is added (null).
using Steamworks.Data;

namespace Steamworks
{
    public static class SteamScreenshots
    {
        public static Screenshot? AddScreenshot(string filename, string thumbnail, int width, int height)
        {
            return null;
        }
    }
}
