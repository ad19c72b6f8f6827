/// <summary>
/// Always hands out a new Steam-backed manager as ILeaderboardManager.
/// </summary>
public static class LeaderboardInit
{
    public static ILeaderboardManager GetLeaderboardManager()
    {
        return new SteamLeaderboardManager();
    }
}
