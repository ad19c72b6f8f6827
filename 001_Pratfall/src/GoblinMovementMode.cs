/// <summary>
/// Idle, Random or RunAway movement mode for a goblin, numbered zero to two.
/// </summary>
public enum GoblinMovementMode
{
	Idle    = 0,
	Random  = 1,
	RunAway = 2,
}
