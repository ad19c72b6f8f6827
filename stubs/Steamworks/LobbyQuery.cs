// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.LobbyQuery, a lobby search with filters.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// The request finds no lobby (null result), so the filters are not kept.
using System.Threading.Tasks;

namespace Steamworks.Data
{
    public struct LobbyQuery
    {
        public LobbyQuery WithKeyValue(string key, string value)
        {
            return this;
        }

        public LobbyQuery WithSlotsAvailable(int minSlots)
        {
            return this;
        }

        public LobbyQuery FilterDistanceWorldwide()
        {
            return this;
        }

        public Task<Lobby[]> RequestAsync()
        {
            return Task.FromResult<Lobby[]>(null);
        }
    }
}
