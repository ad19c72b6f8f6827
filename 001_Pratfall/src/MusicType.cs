/// <summary>
/// Music tracks: none, menu, four cave biomes and the end screen.
/// </summary>
public enum MusicType
{
	None,
	Menu,
	CaveBiome1,
	CaveBiome2,
	CaveBiome3,
	CaveBiome4,
	EndScreen
}
