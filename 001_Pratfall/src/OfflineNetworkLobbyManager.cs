using System;

public class OfflineNetworkLobbyManager : NetworkLobbyManagerBase
{
    private readonly OfflineNetworkLobbyMember _localUser = new OfflineNetworkLobbyMember();
    private readonly INetworkLobby _lobby = new OfflineNetworkLobby();

    /// <summary>
    /// State is fixed at construction so callers see a complete lobby before any create or join
    /// call.
    /// </summary>
    public OfflineNetworkLobbyManager()
    {
        IsLobbyOwner = true;
        LobbyOwner = _localUser;
        LocalLobbyMember = _localUser;
        LobbyMembers.Add(_localUser);
        CurrentLobby = _lobby;
    }

    public override bool IsSupportingMultiplayer()
    {
        return false;
    }

    public override bool IsSupportingOverlay()
    {
        return false;
    }

    public override void CreateLobby(NetworkLobbyCreateParams createParams, Action<bool, INetworkLobby> onComplete = null)
    {
        Status = NetworkLobbyManagerStatus.InLobby;

        // Prefab data must be loaded before the lobby callback runs, because callers may spawn
        // straight after entering.
        Network.PrefabManager.EnsureDataIsLoaded();

        onComplete?.Invoke(true, _lobby);
        SetReady();
    }

    public override void JoinLobby(string roomCode, Action<bool, INetworkLobby> onComplete = null)
    {
        Status = NetworkLobbyManagerStatus.InLobby;

        Network.PrefabManager.EnsureDataIsLoaded();

        onComplete?.Invoke(true, _lobby);
        SetReady();
    }

    /// <summary>
    /// The passed lobby is ignored; the offline lobby is always the one returned.
    /// </summary>
    public override void JoinLobby(INetworkLobby lobby, Action<bool, INetworkLobby> onComplete = null)
    {
        Status = NetworkLobbyManagerStatus.InLobby;

        Network.PrefabManager.EnsureDataIsLoaded();

        onComplete?.Invoke(true, _lobby);
        SetReady();
    }

    public override void LeaveLobby()
    {
        Status = NetworkLobbyManagerStatus.Ready;
    }

    public override void UpdateLobbyVisibility(NetworkLobbyVisibility visibility, Action<bool> onComplete = null)
    {
        onComplete?.Invoke(true);
    }

    public override void ShowInviteOverlay()
    {
    }

    public override void UpdateLobbyMembers(Action<bool> onComplete = null)
    {
        onComplete?.Invoke(true);
    }

    /// <summary>
    /// Every user ID resolves to the local member, including unknown or null IDs.
    /// </summary>
    public override INetworkLobbyMember GetMemberByUserId(string userId)
    {
        return _localUser;
    }

    /// <summary>
    /// The local member is the lobby owner of its own session, so like a host it is ready at once
    /// and needs no state from anyone else.
    /// </summary>
    private static void SetReady()
    {
        Network.ConnectionManager?.SetReady();
        Network.UpdateManager.HasReceivedFullState = true;
    }

    /// <summary>
    /// The base forgets the members; the fixed offline lobby is set up again so the manager can be
    /// used for the next session.
    /// </summary>
    public override void Cleanup()
    {
        base.Cleanup();
        IsLobbyOwner = true;
        LobbyOwner = _localUser;
        LocalLobbyMember = _localUser;
        LobbyMembers.Add(_localUser);
        CurrentLobby = _lobby;
    }
}
