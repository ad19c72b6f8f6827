/// <summary>
/// Timed effect commands Start, Stop, Pause, Resume and Reset, numbered zero to four.
/// </summary>
public enum TimedEffectType
{
	Start  = 0,
	Stop   = 1,
	Pause  = 2,
	Resume = 3,
	Reset  = 4,
}
