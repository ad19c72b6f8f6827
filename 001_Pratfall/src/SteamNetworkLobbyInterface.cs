#if INCLUDE_STEAM
using System;
using System.Threading.Tasks;
using Steamworks;
using Steamworks.Data;

public static class SteamNetworkLobbyInterface
{
    private const string EosLobbyKey = "EosLobby";
    private const string RoomCodeKey = "RoomCode";
    private const string HostIdKey = "HostId";
    private const string UserIdKey = "UserId";

    public static void CreateLobby(NetworkLobbyCreateParams createParams, System.Action<bool, SteamNetworkLobby> onComplete = null)
    {
        if (!SteamClient.IsValid)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        _ = CreateLobbyAsync(createParams, onComplete);
    }

    private static async Task CreateLobbyAsync(NetworkLobbyCreateParams createParams, System.Action<bool, SteamNetworkLobby> onComplete)
    {
        var lobbyResult = await SteamMatchmaking.CreateLobbyAsync(Network.Config.MaxLobbyMembers);

        if (lobbyResult.HasValue)
        {
            var steamLobby = lobbyResult.Value;

            var lobby = new SteamNetworkLobby()
            {
                Lobby = steamLobby,
                RoomCode = createParams.RoomCode,
                EosLobbyId = createParams.EosLobbyId
            };

            // Set lobby visibility
            UpdateLobbyVisibility(lobby, createParams.Visibility);

            // Get EOS user id from the client and set all relevant lobby metadata
            string userId = Network.ConnectionManager.GetEosUserId();
            if (!string.IsNullOrEmpty(userId))
            {
                lobby.HostId = userId;

                // Set host data
                lobby.Lobby.SetMemberData(UserIdKey, userId);
                SetLobbyData(lobby, HostIdKey, userId);
            }
            else
            {
                Log.Error("Failed to get eos user id at lobby create", "[color=brown]Steam[/color]");
            }

            // Set RoomCode data
            if (!string.IsNullOrEmpty(createParams.RoomCode))
            {
                SetLobbyData(lobby, RoomCodeKey, createParams.RoomCode);
            }

            // Set EOS Lobby Id data
            if (!string.IsNullOrEmpty(createParams.EosLobbyId))
            {
                SetLobbyData(lobby, EosLobbyKey, createParams.EosLobbyId);
            }

            onComplete?.Invoke(true, lobby);
        }
        else
        {
            onComplete?.Invoke(false, null);
        }
    }

    public static void SearchLobby(string roomCode, int maxAttempts, System.Action<bool, SteamNetworkLobby> onComplete = null)
    {
        if (!SteamClient.IsValid || string.IsNullOrEmpty(roomCode))
        {
            onComplete?.Invoke(false, null);
            return;
        }

        _ = SearchLobbyAsync(roomCode, maxAttempts, onComplete);
    }

    private static async Task SearchLobbyAsync(string roomCode, int maxAttempts, System.Action<bool, SteamNetworkLobby> onComplete)
    {
        try
        {
            Steamworks.Data.Lobby[] lobbies = null;

            for (int attempt = 0; attempt < maxAttempts; attempt++)
            {
                var lobbyQuery = SteamMatchmaking.LobbyList;
                lobbyQuery = lobbyQuery.WithKeyValue(RoomCodeKey, roomCode);
                lobbyQuery = lobbyQuery.FilterDistanceWorldwide();

                lobbies = await lobbyQuery.RequestAsync();

                if (lobbies != null && lobbies.Length > 0)
                    break;

                // Only delay if we're going to retry
                if (attempt < maxAttempts - 1)
                    await Task.Delay(2000);
            }

            if (lobbies != null && lobbies.Length > 0)
            {
                var lobby = lobbies[0];
                var steamLobby = new SteamNetworkLobby()
                {
                    Lobby = lobby,
                    RoomCode = roomCode,
                    HostId = GetHostIdFromLobby(lobby),
                    EosLobbyId = GetEosLobbyIdFromLobby(lobby), // Retrieve EOS Lobby ID
                };

                onComplete?.Invoke(true, steamLobby);
            }
            else
                onComplete?.Invoke(false, null);
        }
        catch (System.Exception ex)
        {
            CrashReporter.CaptureException(ex);
            onComplete?.Invoke(false, null);
        }
    }

    public static void JoinLobby(SteamNetworkLobby lobbyToJoin, System.Action<bool, SteamNetworkLobby> onComplete = null)
    {
        if (!SteamClient.IsValid || lobbyToJoin == null)
        {
            onComplete?.Invoke(false, null);
            return;
        }

        _ = JoinLobbyAsync(lobbyToJoin, onComplete);
    }

    private static async Task JoinLobbyAsync(SteamNetworkLobby lobbyToJoin, System.Action<bool, SteamNetworkLobby> onComplete)
    {
        var lobbyResult = await SteamMatchmaking.JoinLobbyAsync(lobbyToJoin.Lobby.Id);

        if (lobbyResult.HasValue)
        {
            var steamLobby = lobbyResult.Value;
            var lobby = new SteamNetworkLobby()
            {
                Lobby = steamLobby,
                RoomCode = GetRoomCodeFromLobby(steamLobby),
                HostId = GetHostIdFromLobby(steamLobby),
                EosLobbyId = GetEosLobbyIdFromLobby(steamLobby), // Retrieve EOS Lobby ID
            };

            // Set our eos id in member data for invite flows
            try
            {
                string userId = Network.ConnectionManager.GetEosUserId();
                if (!string.IsNullOrEmpty(userId))
                {
                    steamLobby.SetMemberData(UserIdKey, userId);
                }
            }
            catch (Exception ex)
            {
                CrashReporter.CaptureException(ex);
            }

            onComplete?.Invoke(true, lobby);
        }
        else
            onComplete?.Invoke(false, null);
    }

    public static bool LeaveLobby(SteamNetworkLobby steamLobby)
    {
        if (!SteamClient.IsValid || steamLobby == null)
            return false;

        steamLobby.Lobby.Leave();
        return true;
    }

    public static string GetHostIdFromLobby(Steamworks.Data.Lobby lobby)
    {
        try
        {
            string hostId = lobby.GetData(HostIdKey);
            if (!string.IsNullOrEmpty(hostId))
                return hostId;
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }

        // Fallback: use the lobby owner's Steam id
        var owner = lobby.Owner;
        return owner.Id.Value.ToString();
    }

    public static string GetEosLobbyIdFromLobby(Steamworks.Data.Lobby lobby)
    {
        try
        {
            string eosLobbyId = lobby.GetData(EosLobbyKey);
            if (!string.IsNullOrEmpty(eosLobbyId))
                return eosLobbyId;
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        return null;
    }

    public static string GetRoomCodeFromLobby(Steamworks.Data.Lobby lobby)
    {
        try
        {
            string roomCode = lobby.GetData(RoomCodeKey);
            if (!string.IsNullOrEmpty(roomCode))
                return roomCode;
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        return null;
    }

    public static bool SetLobbyData(SteamNetworkLobby steamLobby, string key, string value)
    {
        try
        {
            if (steamLobby.Lobby.SetData(key, value))
                return true;
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        return false;
    }

    public static bool UpdateLobbyVisibility(SteamNetworkLobby steamLobby, NetworkLobbyVisibility visibility)
    {
        if (!SteamClient.IsValid || steamLobby == null)
            return false;

        try
        {
            switch (visibility)
            {
                case NetworkLobbyVisibility.Public:
                    return steamLobby.Lobby.SetPublic();
                case NetworkLobbyVisibility.Private:
                    return steamLobby.Lobby.SetPrivate();
                case NetworkLobbyVisibility.FriendsOnly:
                    return steamLobby.Lobby.SetFriendsOnly();
            }
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        return false;
    }

    public static void ShowInviteOverlay(SteamNetworkLobby steamLobby)
    {
        if (!SteamClient.IsValid || steamLobby == null)
            return;

        try
        {
            SteamFriends.OpenGameInviteOverlay(steamLobby.Lobby.Id);
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
    }

    public static Epic.OnlineServices.ProductUserId GetEosUserIdFromLobbyMemberData(Steamworks.Data.Lobby lobby, Steamworks.Friend friend)
    {
        string eosId = lobby.GetMemberData(friend, UserIdKey);
        if (string.IsNullOrEmpty(eosId))
            return null;

        return Epic.OnlineServices.ProductUserId.FromString(eosId);
    }

    /// <summary>
    /// Refreshes lobby data and waits for the update before continuing.
    /// </summary>
    public static async Task<bool> RefreshLobbyDataAsync(Steamworks.Data.Lobby lobby, int timeoutMs = 5000)
    {
        var tcs = new TaskCompletionSource<bool>();

        void OnDataChanged(Steamworks.Data.Lobby updatedLobby)
        {
            if (updatedLobby.Id != lobby.Id)
                return;

            SteamMatchmaking.OnLobbyDataChanged -= OnDataChanged;
            tcs.TrySetResult(true);
        }

        SteamMatchmaking.OnLobbyDataChanged += OnDataChanged;

        lobby.Refresh();

        var timeout = Task.Delay(timeoutMs);
        var completedTask = await Task.WhenAny(tcs.Task, timeout);

        if (completedTask == timeout)
        {
            SteamMatchmaking.OnLobbyDataChanged -= OnDataChanged;
            return false;
        }

        return true;
    }

    public static void RefreshLobbyData(Steamworks.Data.Lobby lobby, System.Action<bool, Steamworks.Data.Lobby> onComplete)
    {
        void OnDataChanged(Steamworks.Data.Lobby updatedLobby)
        {
            if (updatedLobby.Id != lobby.Id)
                return;

            onComplete?.Invoke(true, updatedLobby);
            SteamMatchmaking.OnLobbyDataChanged -= OnDataChanged;
        }
        SteamMatchmaking.OnLobbyDataChanged += OnDataChanged;
        if (!lobby.Refresh())
        {
            SteamMatchmaking.OnLobbyDataChanged -= OnDataChanged;
            onComplete?.Invoke(false, default);
        }
    }
}
#endif
