// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.LeaderboardDisplay, how a leaderboard's scores are shown.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public enum LeaderboardDisplay
    {
        TimeMilliSeconds = 3,
    }
}
