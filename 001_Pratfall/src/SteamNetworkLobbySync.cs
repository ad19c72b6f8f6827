#if INCLUDE_STEAM
using System;
using Steamworks;

public class SteamNetworkLobbySync : INetworkLobbyNativeSync
{
    private static SteamNetworkLobby _currentLobby;

    public void CreateLobby(NetworkLobbyCreateParams createParams, EosNetworkLobby eosLobby, Action<bool, string> onComplete = null)
    {
        if (eosLobby == null || string.IsNullOrEmpty(eosLobby.LobbyId))
        {
            onComplete?.Invoke(false, null);
            return;
        }

        createParams.EosLobbyId = eosLobby.LobbyId;

        SteamNetworkLobbyInterface.CreateLobby(createParams, (success, steamLobby) =>
        {
            if (success)
            {
                _currentLobby = steamLobby;
                onComplete?.Invoke(true, _currentLobby.Lobby.Id.ToString());
            }
            else
            {
                Log.Error("Failed to create Steam lobby");
                onComplete?.Invoke(false, null);
            }
        });
    }

    public void JoinLobby(EosNetworkLobby eosLobby, Action<bool> onComplete = null)
    {
        var steamLobby = GetSteamLobbyFromId(eosLobby);
        if (steamLobby == null)
        {
            onComplete?.Invoke(false);
            return;
        }

        SteamNetworkLobbyInterface.JoinLobby(steamLobby, (success, joinedLobby) =>
        {
            if (success)
                _currentLobby = joinedLobby;
            else
                Log.Error("Failed to join Steam lobby");

            onComplete?.Invoke(success);
        });
    }

    public void LeaveLobby(Action<bool> onComplete = null)
    {
        if (_currentLobby != null)
        {
            SteamNetworkLobbyInterface.LeaveLobby(_currentLobby);
            _currentLobby = null;
            onComplete?.Invoke(true);
        }
        else
        {
            Log.Error("Failed to leave Steam lobby");
            onComplete?.Invoke(false);
        }
    }

    public void UpdateLobbyVisibility(NetworkLobbyVisibility visibility)
    {
        if (_currentLobby != null)
        {
            SteamNetworkLobbyInterface.UpdateLobbyVisibility(_currentLobby, visibility);
        }
    }

    public void ShowInviteOverlay()
    {
        if (_currentLobby != null)
        {
            SteamNetworkLobbyInterface.ShowInviteOverlay(_currentLobby);
        }
    }

    private static SteamNetworkLobby GetSteamLobbyFromId(EosNetworkLobby eosLobby)
    {
        if (!string.IsNullOrEmpty(eosLobby.NativeLobbyId) && ulong.TryParse(eosLobby.NativeLobbyId, out var lobbyId))
        {
            return new SteamNetworkLobby
            {
                Lobby = new Steamworks.Data.Lobby(lobbyId),
                RoomCode = eosLobby.RoomCode,
                HostId = eosLobby.HostId,
                NativeLobbyId = eosLobby.NativeLobbyId,
                EosLobbyId = eosLobby.LobbyId,
            };
        }
        return null;
    }
}
#endif
