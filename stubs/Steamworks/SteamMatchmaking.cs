// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamMatchmaking, lobby creation, joining, search and lobby events.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No lobby can be created, joined or found, and no lobby event is raised.
using System;
using System.Threading.Tasks;
using Steamworks.Data;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        public static event Action<Lobby> OnLobbyDataChanged;

        public static event Action<Lobby, Friend> OnLobbyMemberJoined;

        public static event Action<Lobby, Friend> OnLobbyMemberLeave;

        public static event Action<Lobby, Friend> OnLobbyMemberDisconnected;

        public static event Action<Lobby, Friend, Friend> OnLobbyMemberKicked;

        public static event Action<Lobby, Friend> OnLobbyMemberDataChanged;

        public static LobbyQuery LobbyList => default;

        public static Task<Lobby?> CreateLobbyAsync(int maxMembers = 100)
        {
            return Task.FromResult<Lobby?>(null);
        }

        public static Task<Lobby?> JoinLobbyAsync(SteamId lobbyId)
        {
            return Task.FromResult<Lobby?>(null);
        }
    }
}
