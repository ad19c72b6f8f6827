/// <summary>
/// Holds the colored label that Analytics passes to Log.Always for its messages.
/// </summary>
public class AnalyticsConstants
{
    public const string LOG_LABEL = "[color=cyan]Analytics[/color]";
}
