#if TOOLS
using Godot;
#endif

public class OfflineNetworkLobby : INetworkLobby
{
    public string HostId { get; set; }
    public string RoomCode { get; set; } = string.Empty;
    public NetworkConnectionBackendType BackendType { get; set; }

    public string GetLobbyOwnerName() => string.Empty;
}
