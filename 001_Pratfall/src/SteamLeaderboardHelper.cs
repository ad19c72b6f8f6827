/*
 * Wraps Steamworks leaderboard calls in a callback style. Each public method first checks that the
 * Steam client is valid and reports failure at once if it is not. Otherwise it starts an async
 * task without awaiting it, and that task reports true with the value, or false with a default
 * value. Leaderboards created here sort ascending and display milliseconds.
 */
using Godot;
using Steamworks.Ugc;
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public static class SteamLeaderboardHelper {
	public static void CreateLeaderboard(string name, Action<bool, Steamworks.Data.Leaderboard> onComplete) {
		if (!Steamworks.SteamClient.IsValid) {
			// A default Leaderboard struct accompanies failure, so callers must check the bool
			// first.
			onComplete?.Invoke(false, new());
			return;
		}
		// The task is discarded, so an exception inside it never reaches onComplete.
		_ = CreateLeaderboardAsync(name, onComplete);
	}
	private static async Task CreateLeaderboardAsync(string name, Action<bool, Steamworks.Data.Leaderboard> onComplete) {
		var leaderboard = await Steamworks.SteamUserStats.FindOrCreateLeaderboardAsync(
			name: name,
			sort: Steamworks.Data.LeaderboardSort.Ascending,
			display: Steamworks.Data.LeaderboardDisplay.TimeMilliSeconds);
		if (leaderboard.HasValue) {
			onComplete?.Invoke(true, leaderboard.Value);
		} else {
			onComplete?.Invoke(false, new());
		}
	}

	public static void GetLeaderboard(string name, Action<bool, Steamworks.Data.Leaderboard> onComplete) {
		if (!Steamworks.SteamClient.IsValid) {
			onComplete?.Invoke(false, new());
			return;
		}
		_ = GetLeaderboardAsync(name, onComplete);
	}

	private static async Task GetLeaderboardAsync(string name, Action<bool, Steamworks.Data.Leaderboard> onComplete) {
		var leaderboard = await Steamworks.SteamUserStats.FindLeaderboardAsync(name);
		if (leaderboard.HasValue) {
			onComplete?.Invoke(true, leaderboard.Value);
		} else {
			onComplete?.Invoke(false, new());
		}
	}

	/// <summary>
	/// A one-element buffer reused by every rank query, holding only the local user's id.
	/// </summary>
	private static readonly Steamworks.SteamId[] Ids = new Steamworks.SteamId[1];
	public static void GetCurrentRank(Steamworks.Data.Leaderboard leaderboard, Action<bool, int, int> onComplete) {
		if (!Steamworks.SteamClient.IsValid) {
			// Both rank and score are -1 on failure.
			onComplete?.Invoke(false, -1, -1);
			return;
		}
		_ = GetCurrentRankAsync(leaderboard, onComplete);
	}

	private static async Task GetCurrentRankAsync(Steamworks.Data.Leaderboard leaderboard, Action<bool, int, int> onComplete) {
		Ids[0] = Steam.UserId;
		var results = await leaderboard.GetScoresForUsersAsync(Ids);
		// No results means the user has no entry on this leaderboard.
		if (results == null || results.Length == 0) {
			onComplete?.Invoke(false, -1, -1);
			return;
		}
		var entry = results[0];
		onComplete?.Invoke(true, entry.GlobalRank, entry.Score);
	}

	public static void SubmitScore(Steamworks.Data.Leaderboard leaderboard, int score, Action<bool, Steamworks.Data.LeaderboardUpdate> onComplete, int[] details = null) {
		if (!Steamworks.SteamClient.IsValid) {
			onComplete?.Invoke(false, new());
			return;
		}
		_ = SubmitScoreAsync(leaderboard, score, onComplete, details);
	}

	private static async Task SubmitScoreAsync(Steamworks.Data.Leaderboard leaderboard, int score, Action<bool, Steamworks.Data.LeaderboardUpdate> onComplete, int[] details = null) {
		// details carries optional extra integers; null sends none.
		var result = await leaderboard.SubmitScoreAsync(score, details);
		if (result.HasValue) {
			onComplete?.Invoke(true, result.Value);
		} else {
			onComplete?.Invoke(false, new());
		}
	}
}
