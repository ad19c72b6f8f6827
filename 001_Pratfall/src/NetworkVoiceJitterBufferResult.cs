/// <summary>
/// Ok is 0; PacketLost, Buffering and Starting are the non-ok outcomes.
/// </summary>
public enum NetworkVoiceJitterBufferResult : int {
	Ok = 0,
	
	/// <summary>
	/// No Packet Received
	/// </summary>
	PacketLost = 1,
	
	/// <summary>
	/// Still aggregating data
	/// </summary>
	Buffering = 2,
	
	Starting = 3
}
