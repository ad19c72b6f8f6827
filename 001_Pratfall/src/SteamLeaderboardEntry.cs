/*
 * Adapts a Steamworks leaderboard entry to ILeaderboardEntry, copying score and rank and building
 * a GamePlatformUser marked as Steam.
 */
using Steamworks;
using Steamworks.Data;

public class SteamLeaderboardEntry : ILeaderboardEntry
{
    public GamePlatformUser User { get; set; }
    public bool IsLocalPlayer { get; set; }
    public int Score { get; set; }
    public int GlobalRank { get; set; }
    public LeaderboardEntry Entry { get; private set; }

    public SteamLeaderboardEntry(LeaderboardEntry entry)
    {
        Score = entry.Score;
        GlobalRank = entry.GlobalRank;
        Entry = entry;
        // An entry counts as the local player when its Steam id equals Steam.UserId.
        IsLocalPlayer = (entry.User.Id == Steam.UserId);
        User = new GamePlatformUser
        {
            Name = entry.User.Name,
            SteamId = entry.User.Id,
            Platform = GamePlatformType.Steam
        };
    }
}
