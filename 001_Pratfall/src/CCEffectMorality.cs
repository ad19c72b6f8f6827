/// <summary>
/// Three morality values, with Neutral as the zero default.
/// </summary>
public enum CCEffectMorality
{
	Neutral = 0,
	Good = 1,
	Evil = 2,
}
