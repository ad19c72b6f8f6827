/*
 * Byte-sized message ids grouped by range: handshake, ping, lobby and authority below 20, game
 * frames at 20 to 26, and voice at 40.
 */
using System.Diagnostics.CodeAnalysis;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum NetworkMessageId : byte
{
	/// <summary>
	/// Zero is reserved for Invalid, so a zeroed id byte names no message.
	/// </summary>
	Invalid                                 = 0,
	HandshakeRequest                        = 1,
	HandshakeResponse                       = 2,
	
	// Connection Reachability
	Ping                                    = 3,
	
	// Lobby Management
	MemberJoined                            = 4,
	KickMember                              = 5,
	
	// Network Authority
	ChangeAuthority                         = 6,
	ChangeAuthorityResponse                 = 7,
	
	//Game Frames
	RequestFullFrame                        = 20,
	/// <summary>
	/// Each frame kind is followed by its compressed form at the next value.
	/// </summary>
	FullFrame                               = 21,
	FullFrameCompressed                     = 22,
	ReliableFrame                           = 23,
	ReliableFrameCompressed                 = 24,
	UnreliableFrame                         = 25,
	UnreliableFrameCompressed               = 26,
	
	//Voice
	VoiceData                               = 40,
};
