/// <summary>
/// Int-numbered signals in a single run from 0 to 16 with no gaps: initialization at 0–1,
/// connection results at 2–7, lobby outcomes at 8–14 and connection quality at 15–16. The rejection
/// signals at 6 and 7 mirror the names of the handshake rejection results.
/// </summary>
public enum NetworkSignalType {
	// Initialize
	Ready                            = 0,
	ShutdownComplete                 = 1,
	
	// Networking - Client - > All Peers
	Connected                        = 2,
	Disconnected                     = 3,
	HostLeft                         = 4,
	ConnectionFailed                 = 5,
	ConnectionRejectedInvalidVersion = 6,
	ConnectionRejectedJoinNotAllowed = 7,	
	
	// Lobby
	LobbyCreateFailed                = 8,
	LobbyJoinFailed                  = 9,
	LobbyNotFound                    = 10,
	LobbyCreated                     = 11,
	LobbyJoined                      = 12,
	LobbyLeft                        = 13,
	LobbyJoinRequested               = 14,
	
	// Quality
	ConnectionIssueDetected          = 15,
	ConnectionIssueResolved          = 16,
}
