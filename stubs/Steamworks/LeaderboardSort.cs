// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.LeaderboardSort, a leaderboard's sort order.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public enum LeaderboardSort
    {
        Ascending = 1,
    }
}
