// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.LeaderboardEntry, one row of a leaderboard (none is ever read here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct LeaderboardEntry
    {
        public Friend User;
        public int GlobalRank;
        public int Score;
        public int[] Details;
    }
}
