// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamUGC, Workshop downloads, playtime tracking and download events.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Nothing is downloaded or tracked and no download event is raised.
using System;

namespace Steamworks
{
    public static class SteamUGC
    {
        public static event Action<Result> OnDownloadItemResult;

        public static bool Download(ulong fileId, bool highPriority = false)
        {
            return false;
        }

        public static void StartPlaytimeTracking(ulong fileId)
        {
        }

        public static void StopPlaytimeTracking(ulong fileId)
        {
        }

        public static void StopPlaytimeTrackingForAllItems()
        {
        }
    }
}
