using Steamworks;

/// <summary>
/// A user account on a game platform, e.g. a lobby member's or a leaderboard entry's.
/// </summary>
public class GamePlatformUser
{
    public string Name { get; set; }
    public SteamId SteamId { get; set; }
    public GamePlatformType Platform { get; set; }

    /// <summary>
    /// Only Steam users carry an account id here, so only a Steam user with a set id is valid.
    /// </summary>
    public bool IsValid()
    {
        return Platform == GamePlatformType.Steam && SteamId.Value != 0;
    }

    /// <summary>
    /// Whether the user is on the platform this game runs on, so the platform can show them.
    /// </summary>
    public bool IsSamePlatform()
    {
        return Game.Platform != null && Game.Platform.GetPlatform() == Platform;
    }

    public override string ToString()
    {
        return $"{Name} ({Platform}: {SteamId})";
    }
}
