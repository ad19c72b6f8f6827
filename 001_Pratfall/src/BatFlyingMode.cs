/// <summary>
/// Two bat flying modes; Random is zero, the default.
/// </summary>
public enum BatFlyingMode
{
	Random = 0,
	Straight = 1,
}
