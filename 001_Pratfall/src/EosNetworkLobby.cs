/*
 * Holds an EOS lobby's host id, backend type, room code and lobby id, and formats the lobby id and
 * room code as text.
 */
using Epic.OnlineServices;

/// <summary>
/// A EOS lobby
/// </summary>
public class EosNetworkLobby: INetworkLobby {
	public string HostId { get; set; }
	public NetworkConnectionBackendType BackendType { get; set; }
	public string RoomCode { get; set; }
	
	public Utf8String LobbyId { get; set; }

	public string GetLobbyOwnerName()
	{
		return string.Empty;
	}

	public override string ToString() {
		return $"EosNetworkLobby: {LobbyId} - Room Code: {RoomCode}";
	}
}
