/// <summary>
/// Lobby creation input: a room code and its visibility.
/// </summary>
public struct NetworkLobbyCreateParams {
	public string RoomCode;
	public NetworkLobbyVisibility Visibility;
}
