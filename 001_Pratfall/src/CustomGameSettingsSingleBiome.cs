/// <summary>
/// Biome choice; AllBiomes is zero, so it is the default.
/// </summary>
public enum CustomGameSettingsSingleBiome
{
	AllBiomes = 0,
	DirtBiome = 1,
	IceBiome = 2,
	LavaBiome = 3,
}
