/// <summary>
/// Reason networking shut down, from Planned at zero to the local user leaving the lobby at seven.
/// </summary>
public enum NetworkShutdownReason {
	Planned            = 0,
	LeavingLobby       = 1,
	LeavingGame        = 2,
	ServerLeft         = 3,
	Kicked             = 4,
	Error              = 5,
	JoiningOtherLobby  = 6,
	LocalUserLeftLobby = 7,
}
