/// <summary>
/// Byte-sized kick reason whose only value is Unknown at zero.
/// </summary>
public enum NetworkMemberKickReason : byte
{
	Unknown = 0
}
