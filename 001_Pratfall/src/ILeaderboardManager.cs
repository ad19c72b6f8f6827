/*
 * Declares asynchronous leaderboard loading, entry and rank queries, and score submission, all
 * reporting success through callbacks, plus helpers that name the current and previous week's
 * leaderboards.
 */
using System;

public interface ILeaderboardManager
{
    void LoadLeaderboard(string name, Action<bool, ILeaderboard> onComplete);
    void GetLeaderboardEntries(ILeaderboard leaderboard, ILeaderboard previousLeaderboard, LeaderboardMode mode, int count, Action<bool, ILeaderboardEntry[]> onComplete);
    void GetCurrentRank(ILeaderboard leaderboard, Action<bool, int, int> onComplete);
    /// <summary>
    /// The details array defaults to null, so callers may omit it.
    /// </summary>
    void SubmitScore(ILeaderboard leaderboard, int score, Action<bool, LeaderboardUpdate> onComplete, int[] details = null);
    
    string GetCurrentWeekLeaderboardName(bool forceNonDebugLeaderboard = false);
    string GetPreviousWeekLeaderboardName();
}
