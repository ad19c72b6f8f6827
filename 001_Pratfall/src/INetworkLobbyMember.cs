/// <summary>
/// A member of the current lobby as every backend sees it: connection state, the index the host
/// gave it, and the platform user id it serializes.
/// </summary>
public interface INetworkLobbyMember : ISerializationCallbackReceiver
{
    NetworkConnectionStatus Status { get; set; }
    byte Index { get; set; }
    bool IsServer { get; }
    bool IsLocal { get; }
    /// <summary>
    /// Network time of the last data received from this member.
    /// </summary>
    double LastReceivedPacketTime { get; set; }
    /// <summary>
    /// Round trip in milliseconds; negative while unknown.
    /// </summary>
    double Ping { get; set; }

    string GetUserId();
    NetworkLobbyMemberData GetNetworkLobbyMemberData();
}
