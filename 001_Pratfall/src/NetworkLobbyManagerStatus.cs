/// <summary>
/// Lobby manager states from Ready through creating, joining and leaving to InLobby.
/// </summary>
public enum NetworkLobbyManagerStatus
{
	Ready        = 0,
	CreatingLobby = 1,
	JoiningLobby  = 2,
	LeavingLobby  = 3,
	InLobby      = 4
}
