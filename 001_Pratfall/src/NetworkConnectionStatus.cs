/// <summary>
/// Connection states numbered zero to two, with IsLocal set apart at 10.
/// </summary>
public enum NetworkConnectionStatus
{
	NotConnected = 0,
	Connecting   = 1,
	Connected    = 2,
	IsLocal      = 10,
}
