/// <summary>
/// Biome length settings from VeryShort to Infinite; Default is two.
/// </summary>
public enum CustomGameSettingsBiomeLength
{
	VeryShort = 0,
	Short = 1,
	Default = 2,
	Long = 3,
	VeryLong = 4,
	Infinite = 5,
}
