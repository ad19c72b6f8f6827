/// <summary>
/// Platform kind, with Unknown at zero as the enum's default value.
/// </summary>
public enum GamePlatformType
{
	Unknown = 0,
	Desktop = 1,
	Steam   = 2,
}
