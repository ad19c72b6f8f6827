/// <summary>
/// Clod chance settings; Off is zero, so it is the default.
/// </summary>
public enum CustomGameSettingsClodChance
{
	Off = 0,
	Normal = 1,
	Always = 2,
	AllMaterials = 3,
}
