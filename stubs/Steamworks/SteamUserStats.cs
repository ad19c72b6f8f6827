// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamUserStats, achievements, stats and leaderboards.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No achievement exists, nothing is stored, reset or indicated (false), and no leaderboard is found or created (null).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Steamworks.Data;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static IEnumerable<Achievement> Achievements => Array.Empty<Achievement>();

        public static bool StoreStats()
        {
            return false;
        }

        public static bool IndicateAchievementProgress(string achName, int curProg, int maxProg)
        {
            return false;
        }

        public static bool ResetAll(bool includeAchievements)
        {
            return false;
        }

        public static Task<Leaderboard?> FindLeaderboardAsync(string name)
        {
            return Task.FromResult<Leaderboard?>(null);
        }

        public static Task<Leaderboard?> FindOrCreateLeaderboardAsync(string name, LeaderboardSort sort, LeaderboardDisplay display)
        {
            return Task.FromResult<Leaderboard?>(null);
        }
    }
}
