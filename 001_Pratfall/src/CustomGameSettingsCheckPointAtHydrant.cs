/// <summary>
/// Checkpoint-at-hydrant counts from Off through Five, plus Infinite.
/// </summary>
public enum CustomGameSettingsCheckPointAtHydrant
{
	Off = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Infinite = 6,
}
