/// <summary>
/// Right-arm animation states, with None as the zero default.
/// </summary>
public enum AnimationState_RightArm
{
	None = 0,
	Idle = 1,
	IsHolding = 2,
	IsThrowing = 3,
	IsHoldingGun = 4,
}
