/*
 * Wraps a Steam lobby with host ID, backend type and room code; owner name and printed ID come
 * from the wrapped Lobby.
 */
using Steamworks.Data;

public class SteamNetworkLobby : INetworkLobby
{
    public string HostId { get; set; }
    public NetworkConnectionBackendType BackendType { get; set; }
    public string RoomCode { get; set; }
    public Lobby Lobby { get; set; }

    public string GetLobbyOwnerName()
    {
        return Lobby.Owner.Name;
    }

    public override string ToString()
    {
        return $"SteamNetworkLobby: {Lobby.Id} - Room Code: {RoomCode}";
    }
}
