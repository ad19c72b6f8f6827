/// <summary>
/// Lower-body animation states, with None as the zero default.
/// </summary>
public enum AnimationState_LowerBody
{
	None = 0,
	Idle = 1,
	Walk = 2,
	Jumping = 3,
	Falling = 4,
	Emoting = 5,
}
