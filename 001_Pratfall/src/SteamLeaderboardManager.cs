/*
 * Each call checks the handle, passes the work to SteamLeaderboardHelper or to the Steamworks
 * reads, and answers only through its callback. Entry reads run as a detached task, so their
 * callback may come after the method has returned. Week names come from SpeedrunManager.
 */
using System;
using System.Threading.Tasks;

/// <summary>
/// Steam side of ILeaderboardManager: unwraps SteamLeaderboard handles, forwards to
/// SteamLeaderboardHelper and hands entries back as SteamLeaderboardEntry. A handle that is not a
/// SteamLeaderboard, or a client that is not valid, reports failure at once.
/// </summary>
public class SteamLeaderboardManager : ILeaderboardManager
{
    public void LoadLeaderboard(string name, Action<bool, ILeaderboard> onComplete)
    {
        SteamLeaderboardHelper.CreateLeaderboard(name, (success, leaderboard) =>
        {
            // On failure the callback gets null instead of a wrapper, so callers must check
            // success first.
            onComplete?.Invoke(success, success ? new SteamLeaderboard { Leaderboard = leaderboard } : null);
        });
    }

    public void GetLeaderboardEntries(ILeaderboard leaderboard, ILeaderboard previousLeaderboard, LeaderboardMode mode, int count, Action<bool, ILeaderboardEntry[]> onComplete)
    {
        // Previous reads last week's board; every other mode reads the current one.
        var board = mode == LeaderboardMode.Previous ? previousLeaderboard : leaderboard;
        // A closed Steam client, or a board from another platform, fails here before any read
        // starts.
        if (!Steamworks.SteamClient.IsValid || board is not SteamLeaderboard steamLeaderboard)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        // The task is not awaited; results reach the caller only through onComplete.
        _ = GetLeaderboardEntriesAsync(steamLeaderboard.Leaderboard, mode, count, onComplete);
    }

    private static async Task GetLeaderboardEntriesAsync(Steamworks.Data.Leaderboard leaderboard, LeaderboardMode mode, int count, Action<bool, ILeaderboardEntry[]> onComplete)
    {
        // Player asks for ranks from ten above to ten below the user, so up to 21 rows. Friends
        // returns every friend. Only the remaining modes use count, reading the top count rows.
        Steamworks.Data.LeaderboardEntry[] entries = mode switch
        {
            LeaderboardMode.Player => await leaderboard.GetScoresAroundUserAsync(-10, 10),
            LeaderboardMode.Friends => await leaderboard.GetScoresFromFriendsAsync(),
            _ => await leaderboard.GetScoresAsync(count),
        };

        // A null from Steamworks is reported as failure rather than as an empty list.
        if (entries == null)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        // Each Steam row is wrapped in the same order, so ranks stay in sequence.
        var result = new ILeaderboardEntry[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            result[i] = new SteamLeaderboardEntry(entries[i]);
        }

        onComplete?.Invoke(true, result);
    }

    public void GetCurrentRank(ILeaderboard leaderboard, Action<bool, int, int> onComplete)
    {
        if (leaderboard is not SteamLeaderboard steamLeaderboard)
        {
            // -1 for both numbers marks that no rank could be read.
            onComplete?.Invoke(false, -1, -1);
            return;
        }

        SteamLeaderboardHelper.GetCurrentRank(steamLeaderboard.Leaderboard, onComplete);
    }

    public void SubmitScore(ILeaderboard leaderboard, int score, Action<bool, LeaderboardUpdate> onComplete, int[] details = null)
    {
        if (leaderboard is not SteamLeaderboard steamLeaderboard)
        {
            onComplete?.Invoke(false, default);
            return;
        }

        SteamLeaderboardHelper.SubmitScore(steamLeaderboard.Leaderboard, score, (success, update) =>
        {
            // The helper's result is copied into the platform-neutral LeaderboardUpdate, even when
            // success is false.
            onComplete?.Invoke(success, new LeaderboardUpdate
            {
                Score = update.Score,
                Changed = update.Changed,
                NewGlobalRank = update.NewGlobalRank,
                OldGlobalRank = update.OldGlobalRank,
            });
        }, details);
    }

    public string GetCurrentWeekLeaderboardName(bool forceNonDebugLeaderboard = false)
    {
        return SpeedrunManager.GetCurrentWeekLeaderboardName(forceNonDebugLeaderboard);
    }

    public string GetPreviousWeekLeaderboardName()
    {
        return SpeedrunManager.GetPreviousWeekLeaderboardName();
    }
}
