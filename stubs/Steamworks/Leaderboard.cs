// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Leaderboard, a handle to one leaderboard.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Without a client no scores are read (null) and no score is submitted (null).
using System.Threading.Tasks;

namespace Steamworks.Data
{
    public struct Leaderboard
    {
        public Task<LeaderboardEntry[]> GetScoresAsync(int count, int offset = 1)
        {
            return Task.FromResult<LeaderboardEntry[]>(null);
        }

        public Task<LeaderboardEntry[]> GetScoresAroundUserAsync(int start = -10, int end = 10)
        {
            return Task.FromResult<LeaderboardEntry[]>(null);
        }

        public Task<LeaderboardEntry[]> GetScoresFromFriendsAsync()
        {
            return Task.FromResult<LeaderboardEntry[]>(null);
        }

        public Task<LeaderboardEntry[]> GetScoresForUsersAsync(SteamId[] users)
        {
            return Task.FromResult<LeaderboardEntry[]>(null);
        }

        public Task<LeaderboardUpdate?> SubmitScoreAsync(int score, int[] details = null)
        {
            return Task.FromResult<LeaderboardUpdate?>(null);
        }
    }
}
