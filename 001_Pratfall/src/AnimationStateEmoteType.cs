/// <summary>
/// Nine emote states; None is zero, the default value.
/// </summary>
public enum AnimationStateEmoteType
{
	None = 0,
	Point = 1,
	Think = 2,
	Yes = 3,
	No = 4,
	Cry = 5,
	Dance = 6,
	Rude = 7,
	Sit = 8,
}
