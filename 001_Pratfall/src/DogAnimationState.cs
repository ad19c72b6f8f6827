/// <summary>
/// Names four dog animation states, stored as integers zero through three.
/// </summary>
public enum DogAnimationState
{
	Idle  = 0,
	Happy = 1,
	Sad   = 2,
	Pet   = 3,
}
