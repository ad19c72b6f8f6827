/// <summary>
/// Declares lobby create, join and leave operations that take an EosNetworkLobby and report through
/// optional callbacks, plus visibility and invite-overlay calls.
/// </summary>
public interface INetworkLobbyNativeSync
{
    void CreateLobby(NetworkLobbyCreateParams createParams, EosNetworkLobby eosLobby, System.Action<bool, string> onComplete = null);
    void JoinLobby(EosNetworkLobby eosLobby, System.Action<bool> onComplete = null);
    void LeaveLobby(System.Action<bool> onComplete = null);
    void UpdateLobbyVisibility(NetworkLobbyVisibility visibility);
    void ShowInviteOverlay();
}
