/// <summary>
/// Disconnect reason enum whose only value is Unknown at zero.
/// </summary>
public enum NetworkDisconnectReason
{
	Unknown = 0,
}
