/// <summary>
/// Byte-sized handshake result: zero approves, while one to three cover the two rejections and
/// timeout.
/// </summary>
public enum NetworkHandshakeResponseType : byte 
{
	//Valid
	Approved                = 0,
	
	//Invalid
	RejectedInvalidVersion  = 1,
	RejectedJoinNotAllowed  = 2,
	Timeout                 = 3
}
