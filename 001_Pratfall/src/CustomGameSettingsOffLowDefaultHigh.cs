/// <summary>
/// Four-level setting: Off, Low, Default, High, with Off zero.
/// </summary>
public enum CustomGameSettingsOffLowDefaultHigh
{
	Off = 0,
	Low = 1,
	Default = 2,
	High = 3,
}
