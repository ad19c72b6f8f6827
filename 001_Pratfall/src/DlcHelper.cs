/// <summary>
/// Asks the platform layer whether the supporter pack DLC, described by a static config, is
/// available.
/// </summary>
public static class DlcHelper
{
    public static readonly DlcConfig SupporterPackDlcConfig = new DlcConfig { SteamId = 0 };

    public static bool IsSupporterPackInstalled()
    {
        return Game.Platform.IsDlcAvailable(SupporterPackDlcConfig);
    }
}
