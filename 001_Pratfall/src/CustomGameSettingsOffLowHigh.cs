/// <summary>
/// Three-level setting: Off, Low, High; Off is the zero default.
/// </summary>
public enum CustomGameSettingsOffLowHigh
{
	Off = 0,
	Low = 1,
	High = 2,
}
