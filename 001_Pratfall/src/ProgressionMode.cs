/// <summary>
/// Progression modes Standard, Challenge, Custom and Progression, numbered zero to three.
/// </summary>
public enum ProgressionMode
{
	Standard,
	Challenge,
	Custom,
	Progression,
}
