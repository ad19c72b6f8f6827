/// <summary>
/// Four difficulty button states; Available is zero, the default.
/// </summary>
public enum DifficultyButtonState
{
	Available = 0,
	Locked = 1,
	Unlocked = 2,
	Done = 3,
}
