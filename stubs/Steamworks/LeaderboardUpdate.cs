// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.LeaderboardUpdate, the outcome of a score submission (none is ever made here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct LeaderboardUpdate
    {
        public int Score;
        public bool Changed;
        public int NewGlobalRank;
        public int OldGlobalRank;
    }
}
