/*
 * Holds a Steamworks leaderboard handle behind the ILeaderboard interface.
 */
using Steamworks;

public class SteamLeaderboard : ILeaderboard
{
    public Steamworks.Data.Leaderboard Leaderboard { get; set; }
}
