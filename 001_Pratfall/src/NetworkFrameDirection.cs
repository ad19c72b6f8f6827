/// <summary>
/// Frame direction: Outgoing is zero and Incoming is one.
/// </summary>
public enum NetworkFrameDirection
{
	Outgoing = 0,
	Incoming = 1,
}
