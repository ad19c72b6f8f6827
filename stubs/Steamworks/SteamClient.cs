// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamClient, the client library's start, state and shutdown.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Init always fails (it throws), IsValid stays false, RestartAppIfNecessary returns false.
using System;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid => false;

        public static AppId AppId => default;

        public static string Name => string.Empty;

        public static SteamId SteamId => default;

        public static bool RestartAppIfNecessary(uint appid)
        {
            return false;
        }

        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            throw new Exception("Steam client is not running: Steamworks could not be initialized");
        }

        public static void RunCallbacks()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
