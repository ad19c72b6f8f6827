/*
 * Manages the player's Steam matchmaking lobby: creating it with metadata (host EOS id, backend
 * type, optional room code), finding one by room code, joining, leaving, setting visibility and
 * handling invites. Invites accepted in the Steam overlay, or passed as a "+connect_lobby" launch
 * argument, are queued in the inherited Invites queue. Every membership event calls
 * UpdateLobbyMembers, which matches the inherited LobbyMembers list to Steam's live member list,
 * opening or closing peer connections and shutting the network down when the host or the local
 * user is gone. Status guards the order of operations, so a create or join is refused while one is
 * running or a lobby is already held. The async work is started without being awaited and reports
 * back through the onComplete callback and SignalBus signals.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Steamworks;
using Steamworks.Data;


public partial class SteamNetworkLobbyManager : NetworkLobbyManagerBase {
    private NetworkLobbyVisibility _lobbyVisibility;
    private readonly Dictionary<ulong, string> _memberIds = new();
    
    // Metadata cache
    private const string RoomCodeKey = "RoomCode";
    /// <summary>
    /// Lobby data key where the host stores its connection backend as the enum's integer value in
    /// decimal text; joiners parse it back in JoinLobbyAsync.
    /// </summary>
    private const string NetworkBackendKey = "NetworkBackend";
    /// <summary>
    /// Lobby data key holding the creator's EOS user id; joiners copy it into CurrentLobby.HostId
    /// when it is non-empty.
    /// </summary>
    private const string HostIdKey = "HostId";
    /// <summary>
    /// Per-member data key; each member writes its own EOS user id under it after creating or
    /// joining.
    /// </summary>
    private const string UserIdKey = "UserId";
    /// <summary>
    /// Seconds to wait after Steam returns from creating or joining a lobby before the result is
    /// used.
    /// </summary>
    private const double LobbyDelay = 1;
    

    public SteamNetworkLobbyManager() {
        // A configured value of zero or below falls back to 250; the value is cast to int when
        // passed to SteamMatchmaking.CreateLobbyAsync.
        MaxLobbyMembers = Network.Config.MaxLobbyMembers > 0 ? Network.Config.MaxLobbyMembers : 250;
        // Steam raises these for overlay invites and for membership changes; all four membership
        // events lead to the same full member resync.
        SteamFriends.OnGameLobbyJoinRequested += OnGameLobbyJoinRequested;
        SteamMatchmaking.OnLobbyMemberJoined += OnLobbyMemberJoined;
        SteamMatchmaking.OnLobbyMemberDisconnected += OnLobbyMemberDisconnected;
        SteamMatchmaking.OnLobbyMemberKicked += OnLobbyMemberKicked;
        SteamMatchmaking.OnLobbyMemberLeave += OnLobbyMemberLeave;
        SteamMatchmaking.OnLobbyMemberDataChanged += OnOnLobbyMemberDataChanged;

        // Runs once, at construction, so Steam must already be initialised here for a launch
        // invite to be picked up.
        CheckIfLaunchedFromInvite();
    }

    public override void Cleanup() {
        base.Cleanup();
        _memberIds.Clear();
    }

    ~SteamNetworkLobbyManager() {
        SteamFriends.OnGameLobbyJoinRequested -= OnGameLobbyJoinRequested;
        SteamMatchmaking.OnLobbyMemberJoined -= OnLobbyMemberJoined;
        SteamMatchmaking.OnLobbyMemberDisconnected -= OnLobbyMemberDisconnected;
        SteamMatchmaking.OnLobbyMemberKicked -= OnLobbyMemberKicked;
        SteamMatchmaking.OnLobbyMemberLeave -= OnLobbyMemberLeave;
        SteamMatchmaking.OnLobbyMemberDataChanged -= OnOnLobbyMemberDataChanged;
    }

    /// <summary>
    /// Skips the request if a SteamNetworkLobby with the same lobby id is already queued, so
    /// repeated clicks on one invite yield a single entry.
    /// </summary>
    private void OnGameLobbyJoinRequested(Lobby lobby, SteamId steamId) {
        if (!SteamClient.IsValid) return;
        foreach (INetworkLobby invite in Invites) {
            if (invite is SteamNetworkLobby sLobby && sLobby.Lobby.Id == lobby.Id) {
                return;
            }
        }
        AddAcceptedInviteToQueue(new SteamNetworkLobby { Lobby = lobby });
    }


    /// <summary>
    /// The arguments are ignored; the whole member list is rebuilt from Steam's view of the lobby.
    /// </summary>
    private void OnLobbyMemberJoined(Lobby lobby, Friend friend) {
        UpdateLobbyMembers();
    }

    private void OnLobbyMemberDisconnected(Lobby lobby, Friend friend) {
        UpdateLobbyMembers();
    }

    private void OnLobbyMemberKicked(Lobby lobby, Friend friend0, Friend friend1) {
        UpdateLobbyMembers();
    }

    private void OnLobbyMemberLeave(Lobby lobby, Friend friend) {
        UpdateLobbyMembers();
    }

    private void OnOnLobbyMemberDataChanged(Lobby lobby, Friend friend) {
    }

    public override bool IsSupportingMultiplayer() {
        return true;
    }

    public override bool IsSupportingOverlay() {
        return SteamClient.IsValid && SteamUtils.IsOverlayEnabled;
    }

    /// <summary>
    /// Refuses when Steam is not running, a lobby is already held or a create is in progress.
    /// Status becomes CreatingLobby before the CanHost check. CreateLobbyAsync is not awaited, so
    /// this returns at once and the result arrives through onComplete.
    /// </summary>
    public override void CreateLobby(NetworkLobbyCreateParams createParams, Action<bool, INetworkLobby> onComplete = null) {
        if (!SteamClient.IsValid || CurrentLobby != null || Status == NetworkLobbyManagerStatus.CreatingLobby) {
            onComplete?.Invoke(false, null);
            return;
        }


        Status = NetworkLobbyManagerStatus.CreatingLobby;
        
        if (!Network.ConnectionManager.CanHost) {
            onComplete?.Invoke(false, null);
            Network.Instance.Shutdown(NetworkShutdownReason.Error);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
            return;
        }
        
        CreateLobbyAsync(createParams, onComplete);
    }

    private async Task CreateLobbyAsync(NetworkLobbyCreateParams createParams, Action<bool, INetworkLobby> onComplete) {
        if (!SteamClient.IsValid) return;
        try {
            // Steam returns null when it fails to create the lobby, which leads to the else branch
            // below.
            Lobby? lobbyResult = await SteamMatchmaking.CreateLobbyAsync((int)MaxLobbyMembers);
            await Task.Delay(TimeSpan.FromSeconds(LobbyDelay));
            if (lobbyResult is { } lobby) {
                // Errors while writing metadata are swallowed, so the lobby is still used even if
                // some keys were never set.
                try {
                    string eosUserId = Network.ConnectionManager.GetEosUserId();
                    if (!string.IsNullOrEmpty(eosUserId)) {
                        lobby.SetMemberData(UserIdKey, eosUserId);
                        lobby.SetData(HostIdKey, eosUserId);
                    } else {
                        Log.Error("Failed to get eos user id at lobby create", "[color=brown]Steam[/color]");
                    }
                    int backendTypeValue = (int)Network.ConnectionManager.GetBackendType();
                    lobby.SetData(NetworkBackendKey, backendTypeValue.ToString());
                    if (Network.Config.EnableRoomCodes) {
                        // Storing the room code lets the room-code overload of JoinLobbyAsync find
                        // this lobby with a key/value filter.
                        lobby.SetData(RoomCodeKey, createParams.RoomCode);
                    }
                }
                catch {
                    // ignored
                }

                // Must be set before UpdateLobbyMembers: SetupNewMember gives the local member an
                // index only when IsLobbyOwner is true, and CopyLobbyMembers skips the server-left
                // check for the owner.
                IsLobbyOwner = true;
                // CurrentLobby must be set before UpdateLobbyVisibility, which does nothing when
                // CurrentLobby is not a SteamNetworkLobby.
                CurrentLobby = new SteamNetworkLobby() {
                    RoomCode = createParams.RoomCode,
                    Lobby = lobby,
                };
                UpdateLobbyVisibility(createParams.Visibility);
                
                Network.PrefabManager.EnsureDataIsLoaded();

                UpdateLobbyMembers();
                onComplete?.Invoke(true, CurrentLobby);
                // Marks the host's connection as ready and its update manager as already holding
                // the full state.
                if (IsLobbyOwner) {
                    Network.ConnectionManager.SetReady();
                    Network.UpdateManager.HasReceivedFullState = true;
                }
                // Status becomes InLobby only after onComplete has run, so the callback still sees
                // CreatingLobby.
                Status = NetworkLobbyManagerStatus.InLobby;
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreated));
            }
            else {
                // Failure shuts the network down, publishes LobbyCreateFailed and then calls
                // onComplete; the catch block does the same steps, with the callback first.
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
                onComplete?.Invoke(false, null);
            }
        }
        catch (Exception ex) {
            Log.Error("Lobby creation exception: " + ex.Message, "[color=brown]Steam[/color]");
            onComplete?.Invoke(false, null);
            Network.Instance.Shutdown(NetworkShutdownReason.Error);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyCreateFailed));
        }
    }

    public override void JoinLobby(string roomCode, Action<bool, INetworkLobby> onComplete = null) {
        // Joining by code also needs room codes to be enabled in the config, since the search
        // filters on the RoomCode lobby data.
        if (!SteamClient.IsValid || CurrentLobby != null || !Network.Config.EnableRoomCodes || Status == NetworkLobbyManagerStatus.JoiningLobby) {
            onComplete?.Invoke(false, null);
            return;
        }

        Status = NetworkLobbyManagerStatus.JoiningLobby;
        JoinLobbyAsync(roomCode, onComplete);
    }

    private async Task JoinLobbyAsync(string roomCode, Action<bool, INetworkLobby> onComplete) {
        if (!SteamClient.IsValid) return;
        
        try {
            // Asks for lobbies whose RoomCode data equals the code and that have at least one free
            // slot; only the first result is used.
            LobbyQuery query = SteamMatchmaking.LobbyList;
            query = query.WithKeyValue(RoomCodeKey, roomCode);
            query = query.WithSlotsAvailable(1);
            Lobby[] results = await query.RequestAsync();
            if (results is { Length: > 0 }) {
                SteamNetworkLobby lobby = new() {
                    RoomCode = roomCode,
                    Lobby = results[0]
                };
                // Reset to Ready before handing off, because the JoinLobby(INetworkLobby) overload
                // refuses while Status is JoiningLobby.
                Status = NetworkLobbyManagerStatus.Ready;
                JoinLobby(lobby, onComplete);
            }
            else {
                Log.Error("No lobby found", "[color=brown]Steam[/color]");
                onComplete?.Invoke(false, null);
                // If no lobby is found, or the search throws, the network is shut down and
                // LobbyNotFound is published. A failed direct join instead only resets Status to
                // Ready.
                Network.Instance.Shutdown(NetworkShutdownReason.Error);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyNotFound));
            }
        }
        catch (Exception ex) {
            Log.Error("Lobby search failed: " + ex.Message, "[color=brown]Steam[/color]");
            onComplete?.Invoke(false, null);
            Network.Instance.Shutdown(NetworkShutdownReason.Error);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyNotFound));
        }
    }

    /// <summary>
    /// Accepts only a SteamNetworkLobby, such as one from the Invites queue or from the room-code
    /// search. Any other type fails at once with LobbyJoinFailed.
    /// </summary>
    public override void JoinLobby(INetworkLobby lobby, Action<bool, INetworkLobby> onComplete = null) {
        if (!SteamClient.IsValid || CurrentLobby != null || Status == NetworkLobbyManagerStatus.JoiningLobby) {
            onComplete?.Invoke(false, null);
            return;
        }
        
        Status = NetworkLobbyManagerStatus.JoiningLobby;
        if (lobby is not SteamNetworkLobby steamLobby) {
            Log.Error("Join lobby failed, invalid lobby type", "[color=brown]Steam[/color]");
            Status = NetworkLobbyManagerStatus.Ready;
            onComplete?.Invoke(false, null);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
            return;
        }
        
        JoinLobbyAsync(steamLobby, onComplete);
    }

    private async Task JoinLobbyAsync(SteamNetworkLobby steamLobby, Action<bool, INetworkLobby> onComplete) {
        if (!SteamClient.IsValid) return;
        try {
            Lobby? lobbyResult = await SteamMatchmaking.JoinLobbyAsync(steamLobby.Lobby.Id);
            await Task.Delay(TimeSpan.FromSeconds(LobbyDelay));
            if (lobbyResult is { } lobby) {
                // A joiner is never owner, so SetupNewMember will open a connection to the server
                // member.
                IsLobbyOwner = false;
                CurrentLobby = new SteamNetworkLobby {
                    RoomCode = lobby.GetData(RoomCodeKey),
                    Lobby = lobby,
                };
                try {
                    string backendTypeString = steamLobby.Lobby.GetData(NetworkBackendKey);
                    // A missing or non-numeric backend value falls back to Steam; a string such as
                    // "3" is cast straight to the enum.
                    if (!string.IsNullOrEmpty(backendTypeString) && int.TryParse(backendTypeString, out int backendTypeInt)) {
                        CurrentLobby.BackendType = (NetworkConnectionBackendType)backendTypeInt;
                    }
                    else {
                        CurrentLobby.BackendType = NetworkConnectionBackendType.Steam;
                    }
                    string eosUserId = Network.ConnectionManager.GetEosUserId();
                    lobby.SetMemberData(UserIdKey, eosUserId);
                }
                catch {
                    // ignored
                }
                
                Network.PrefabManager.EnsureDataIsLoaded();
                
                try {
                    // HostId is only overwritten when the host published a non-empty EOS id.
                    string hostId = lobby.GetData(HostIdKey);
                    if ( !string.IsNullOrEmpty(hostId)) {
                        CurrentLobby.HostId = hostId;
                    }
                }
                catch {
                    // ignored
                }
                
                // Building the member list here is what connects to the host, through
                // SetupNewMember.
                UpdateLobbyMembers();
                onComplete?.Invoke(true, CurrentLobby);
                Status = NetworkLobbyManagerStatus.InLobby;
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoined));
            }
            else {
                Log.Error("Lobby join failed", "[color=brown]Steam[/color]");
                // Failure leaves the network running and resets Status to Ready, so another join
                // can be tried.
                Status = NetworkLobbyManagerStatus.Ready;
                onComplete?.Invoke(false, null);
                Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
            }
        }
        catch (Exception ex) {
            Log.Error("Lobby join exception: " + ex.Message, "[color=brown]Steam[/color]");
            Status = NetworkLobbyManagerStatus.Ready;
            onComplete?.Invoke(false, null);
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyJoinFailed));
        }
    }

    public override void LeaveLobby() {
        // With no lobby, a leave already under way or Steam unavailable, only the local state is
        // reset: no Steam call, no disconnect and no LobbyLeft signal.
        if (CurrentLobby == null || Status == NetworkLobbyManagerStatus.LeavingLobby || !SteamClient.IsValid) {
            Status = NetworkLobbyManagerStatus.Ready;
            CurrentLobby = null;
            return;
        }

        Status = NetworkLobbyManagerStatus.LeavingLobby;
        if (CurrentLobby is SteamNetworkLobby steamLobby) {
            // Leaves the Steam lobby, then clears local state and closes every peer connection;
            // LobbyLeft is published after Status is back to Ready.
            steamLobby.Lobby.Leave();
        }
        CurrentLobby = null;
        IsLobbyOwner = false;
        Network.ConnectionManager.DisconnectAll();
        Status = NetworkLobbyManagerStatus.Ready;
        Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.LobbyLeft));
    }

    /// <summary>
    /// Runs synchronously: onComplete fires right away with true after the resync, or false when no
    /// lobby is held.
    /// </summary>
    public override void UpdateLobbyMembers(Action<bool> onComplete = null) {
        if (CurrentLobby != null) {
            CopyLobbyMembers();
            onComplete?.Invoke(true);
            return;
        }
        onComplete?.Invoke(false);
    }
    
    public override INetworkLobbyMember GetMemberByUserId(string userId) {
        // User ids are Steam ids in decimal text; a non-numeric id returns null without searching.
        if (ulong.TryParse(userId, out ulong steamId)) {
            return GetMember(steamId);
        }
        return null;
    }

    public override void OnSetAcceptNewConnections(bool accept) {
        if (!SteamClient.IsValid) return;
        try {
            if (CurrentLobby is SteamNetworkLobby steamLobby) {
                // Tells Steam whether the lobby accepts new joins; any exception is swallowed.
                steamLobby.Lobby.SetJoinable(accept);
            }
        }
        catch {
            // ignored
        }
    }

    public override void UpdateLobbyVisibility(NetworkLobbyVisibility visibility, Action<bool> onComplete = null) {
        if (!SteamClient.IsValid || CurrentLobby is not SteamNetworkLobby steamLobby) {
            onComplete?.Invoke(false);
            return;
        }
        
        // Visibility is recorded before Steam is called. Values outside the three cases change
        // nothing on Steam, and onComplete still reports true even if the Steam call threw.
        _lobbyVisibility = visibility;
        
        try {
            switch ( visibility) {
                case NetworkLobbyVisibility.Public:
                    steamLobby.Lobby.SetPublic();
                    break;
                case NetworkLobbyVisibility.Private:
                    steamLobby.Lobby.SetPrivate();
                    break;
                case NetworkLobbyVisibility.FriendsOnly:
                    steamLobby.Lobby.SetFriendsOnly();
                    break;
            }
        }
        catch {
            // ignored
        }
        
        onComplete?.Invoke(true);
    }

    public override void ShowInviteOverlay() {
        if (!SteamClient.IsValid) return;
        if (CurrentLobby is not SteamNetworkLobby steamLobby) return;
        SteamFriends.OpenGameInviteOverlay(steamLobby.Lobby.Id);
    }
    
    /// <summary>
    /// Looks for a "+connect_lobby" argument followed by a numeric lobby id; for example
    /// "+connect_lobby 1234" queues lobby 1234. Matching uses StartsWith, and the loop stops after
    /// the first id it can parse.
    /// </summary>
    private void CheckIfLaunchedFromInvite() {
        if (!SteamClient.IsValid) return;
        
        string[] args = Environment.GetCommandLineArgs();
        for (int i = 0; i < args.Length; i++) {
            if (!args[i].StartsWith("+connect_lobby")) {
                continue;
            }
            if (i < args.Length - 1 && ulong.TryParse(args[i + 1], out ulong lobbyId)) {
                // Enqueued straight into Invites, without the duplicate check or
                // AddAcceptedInviteToQueue used for overlay invites.
                Invites.Enqueue(new SteamNetworkLobby { Lobby = new Lobby(lobbyId) });
                break;
            }
        }
    }


    #region Lobby Members

    /// <summary>
    /// Linear search of LobbyMembers by Steam id; returns null when absent. The socket manager uses
    /// it to find the sender of each incoming message.
    /// </summary>
    public SteamNetworkLobbyMember GetMember(SteamId userId) {
        foreach (INetworkLobbyMember member in LobbyMembers) {
            if (member is SteamNetworkLobbyMember sMember && sMember.UserId == userId) {
                return sMember;
            }
        }
        return null;
    }

    /// <summary>
    /// Checks Steam's live member list, not the cached LobbyMembers.
    /// </summary>
    private bool IsUserInLobby(SteamId userId) {
        if (!SteamClient.IsValid || CurrentLobby is not SteamNetworkLobby steamLobby) {
            return false;
        }
        foreach (Friend lobbyMember in steamLobby.Lobby.Members) {
            if (lobbyMember.Id == userId) {
                return true;
            }

        }

        return false;
    }
    
    /// <summary>
    /// Two passes. The first adds members Steam reports but the list lacks and reassigns
    /// LobbyOwner. The second removes cached members no longer in the Steam lobby.
    /// </summary>
    private void CopyLobbyMembers() {
        if (!SteamClient.IsValid) return;
        LobbyOwner = null;
        if (CurrentLobby is SteamNetworkLobby steamLobby) {
            Lobby lobby = steamLobby.Lobby;
            foreach (Friend friend in lobby.Members) {
                SteamNetworkLobbyMember member = GetMember(friend.Id);
                if (member == null) {
                    member = new SteamNetworkLobbyMember() {
                        UserId = friend.Id,
                        IsServer = lobby.Owner.Id == friend.Id,
                        IsLocal = friend.Id == Steam.UserId,
                    };
                    LobbyMembers.Add(member);
                    SetupNewMember(member);
                    
                    // Tracks the largest member count reached while in the lobby.
                    if (LobbyMembers.Count > LobbyMemberPeakCount) {
                        LobbyMemberPeakCount = LobbyMembers.Count;
                    }
                
                    OnMemberJoined?.Invoke(member);
                }
                if (member.IsServer) {
                    LobbyOwner = member;
                }
            }

            bool serverLeft = false;
            bool localUserLeft = false;
            // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
            for (int i = LobbyMembers.Count - 1; i >= 0; i--) {
                if (LobbyMembers[i] is not SteamNetworkLobbyMember member) continue;
                if (IsUserInLobby(member.UserId)) continue;

                // The host's own departure only matters to non-owners; the owner never flags
                // serverLeft.
                if (!IsLobbyOwner && member.IsServer) {
                    serverLeft = true;
                }
                
                if (member.IsLocal) {
                    localUserLeft = true;
                    // Once the local member is found missing, the loop stops and the remaining
                    // departed members are left in the list; a shutdown follows below.
                    break;
                }
                
                CleanupNetworkComponentsAfterMemberLeave(member);
                
                CleanupMember(member);
                
                
                LobbyMembers.RemoveAt(i);
                OnMemberLeft?.Invoke(member);
            }

            // If both the server and the local user are gone, ServerLeft wins as the shutdown
            // reason.
            if (serverLeft) {
                Network.Instance.Shutdown(NetworkShutdownReason.ServerLeft);
            }
            else if (localUserLeft) {
                Network.Instance.Shutdown(NetworkShutdownReason.LocalUserLeftLobby);
            }
        }
    }

    /// <summary>
    /// The local member becomes LocalLobbyMember, and gets an index only on the host. For a remote
    /// member, a client always connects to the server, and to every other member when direct voice
    /// is enabled; the host opens no connection here.
    /// </summary>
    private void SetupNewMember(SteamNetworkLobbyMember member) {
        if (!SteamClient.IsValid) return;
        if (member.IsLocal) {
            LocalLobbyMember = member;
            member.Status = NetworkConnectionStatus.IsLocal;
            if (IsLobbyOwner) {
                member.Index = CreateMemberIndex(member);
            }
        }
        else {
            if (!IsLobbyOwner) {
                if (Network.Config.EnableDirectVoiceConnection || member.IsServer) {
                    Network.ConnectionManager.Connect(member);
                }
            }
        }
    }

    /// <summary>
    /// Reverses SetupNewMember under the same rules: the local member only clears LocalLobbyMember,
    /// and clients disconnect from the server or from voice peers.
    /// </summary>
    private void CleanupMember(SteamNetworkLobbyMember member) {
        if (!SteamClient.IsValid) return;
        if (member.IsLocal) {
            LocalLobbyMember = null;
            return;
        }

        if (!IsLobbyOwner) {
            if (Network.Config.EnableDirectVoiceConnection || member.IsServer) {
                Network.ConnectionManager.Disconnect(member);
            }
        }
    }
    
    #endregion
}
