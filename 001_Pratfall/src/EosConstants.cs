public static class EosConstants
{
	/// <summary>
	/// Same brown BBCode label format as SteamConstants, for EOS output.
	/// </summary>
	public const string LOG_LABEL = "[color=brown]EOS[/color]";
}
