/// <summary>
/// Three chunk spawn kinds; Spawn is zero, the default.
/// </summary>
public enum ChunkSpawnType
{
	Spawn = 0,
	Unloaded = 1,
	EntitiesOnly = 2,
}
