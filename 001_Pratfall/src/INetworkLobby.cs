/// <summary>
/// Lobby view with a settable host id, backend and room code, plus an owner-name lookup.
/// </summary>
public interface INetworkLobby
{
	string HostId { get; set; }
	NetworkConnectionBackendType BackendType { get; set; }
	string RoomCode { get; set; }

	string GetLobbyOwnerName();
}
