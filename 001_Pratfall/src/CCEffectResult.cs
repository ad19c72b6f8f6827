/// <summary>
/// Three result codes; SUCCESS is zero, so it is the default.
/// </summary>
public enum CCEffectResult
{
	SUCCESS = 0,
	FAILURE = 1,
	RETRY = 2,
}
