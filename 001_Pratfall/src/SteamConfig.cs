/// <summary>
/// Steam settings from the game config, holding the Steam app id.
/// </summary>
public struct SteamConfig
{
    public uint AppId { get; init; }
}
