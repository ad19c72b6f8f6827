/// <summary>
/// Declares a leaderboard row with its user, score, global rank and local-player flag.
/// </summary>
public interface ILeaderboardEntry
{
    GamePlatformUser User { get; set; }
    bool IsLocalPlayer { get; set; }
    int Score { get; set; }
    int GlobalRank { get; set; }
}
