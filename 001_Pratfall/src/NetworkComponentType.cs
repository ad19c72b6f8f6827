/// <summary>
/// Network component origin: Unknown, Prefab or Scene, numbered zero to two.
/// </summary>
public enum NetworkComponentType
{
	Unknown = 0,
	Prefab  = 1,
	Scene   = 2,
}
