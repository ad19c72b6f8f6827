/// <summary>
/// Holds a Steam log label wrapped in a brown BBCode color tag.
/// </summary>
public static class SteamConstants
{
	public const string LOG_LABEL = "[color=brown]Steam[/color]";
}
