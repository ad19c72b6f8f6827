#if INCLUDE_STEAM
using System;
using Steamworks;
using Steamworks.Data;

public class SteamNetworkLobbyInviteHandler
{
    public static SteamNetworkLobbyInviteHandler Instance;

    public static void Setup()
    {
        Instance = new();
    }

    public SteamNetworkLobbyInviteHandler()
    {
        SteamFriends.OnGameLobbyJoinRequested += OnGameLobbyJoinRequested;
        CheckIfLaunchedFromInvite();
    }

    ~SteamNetworkLobbyInviteHandler()
    {
        SteamFriends.OnGameLobbyJoinRequested -= OnGameLobbyJoinRequested;
    }

    private void OnGameLobbyJoinRequested(Steamworks.Data.Lobby lobby, SteamId steamId)
    {
        if (!SteamClient.IsValid)
            return;

        foreach (var invite in Network.Invites)
        {
            if (invite is SteamNetworkLobby steamLobbyInvite)
            {
                if (steamLobbyInvite.Lobby.Id == lobby.Id)
                    return; // Don't add duplicates
            }
        }

        CreateLobbyFromId(lobby, (success, steamLobby) =>
        {
            if (!success || steamLobby == null)
                return;

            Network.AddAcceptedInviteToQueue(steamLobby);
        });
    }

    private void CheckIfLaunchedFromInvite()
    {
        if (!SteamClient.IsValid)
            return;

        var args = System.Environment.GetCommandLineArgs();
        for (int i = 0; i < args.Length; i++)
        {
            // In-game overlay uses +connect_lobby with steam lobby id to join
            if (args[i].StartsWith("+connect_lobby") && i < args.Length - 1)
            {
                if (ulong.TryParse(args[i + 1], out ulong lobbyId))
                {
                    var lobby = new Steamworks.Data.Lobby(lobbyId);

                    CreateLobbyFromId(lobby, (success, steamLobby) =>
                    {
                        if (!success || steamLobby == null)
                            return;

                        Network.Invites.Enqueue(steamLobby);
                    });
                    break;
                }
            }
        }
    }

    private static void CreateLobbyFromId(Steamworks.Data.Lobby lobby, System.Action<bool, INetworkLobby> onComplete)
    {
        //Try and refresh the lobby so we have the host and eosid etc.
        SteamNetworkLobbyInterface.RefreshLobbyData(lobby, (success, updatedLobby) =>
        {
            if (!success)
            {
                onComplete?.Invoke(false, null);
                return;
            }
            var eosLobbyId = SteamNetworkLobbyInterface.GetEosLobbyIdFromLobby(updatedLobby);
            if (string.IsNullOrEmpty(eosLobbyId))
            {
                var steamLobby = new SteamNetworkLobby()
                {
                    Lobby = updatedLobby,
                    RoomCode = SteamNetworkLobbyInterface.GetRoomCodeFromLobby(updatedLobby),
                    HostId = SteamNetworkLobbyInterface.GetHostIdFromLobby(updatedLobby),
                    EosLobbyId = eosLobbyId,
                };
                onComplete?.Invoke(true, steamLobby);
            }
            else
            {
                var eosLobby = new EosNetworkLobby()
                {
                    LobbyId = eosLobbyId, // EOS Lobby ID
                    RoomCode = SteamNetworkLobbyInterface.GetRoomCodeFromLobby(updatedLobby),
                    HostId = SteamNetworkLobbyInterface.GetHostIdFromLobby(updatedLobby),
                };
                onComplete?.Invoke(true, eosLobby);
            }
        });
    }
}
#endif
