/// <summary>
/// A leaderboard handle as ILeaderboardManager passes it around; each platform's manager wraps its
/// own handle in it (SteamLeaderboard for Steam).
/// </summary>
public interface ILeaderboard
{
}
