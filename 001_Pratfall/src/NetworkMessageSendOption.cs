/// <summary>
/// Send mode: Unreliable is zero and Reliable is one.
/// </summary>
public enum NetworkMessageSendOption
{
	Unreliable = 0,
	Reliable   = 1
}
