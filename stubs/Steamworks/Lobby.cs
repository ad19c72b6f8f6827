// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Lobby, a handle to a Steam lobby.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Without a client a lobby has no owner, no members and no data, and no change to it succeeds.
using System;
using System.Collections.Generic;

namespace Steamworks.Data
{
    public struct Lobby
    {
        public SteamId Id { get; }

        public Lobby(SteamId id)
        {
            Id = id;
        }

        public Friend Owner => default;

        public IEnumerable<Friend> Members => Array.Empty<Friend>();

        public string GetData(string key)
        {
            return string.Empty;
        }

        public bool SetData(string key, string value)
        {
            return false;
        }

        public string GetMemberData(Friend member, string key)
        {
            return string.Empty;
        }

        public void SetMemberData(string key, string value)
        {
        }

        public bool SetPublic()
        {
            return false;
        }

        public bool SetPrivate()
        {
            return false;
        }

        public bool SetFriendsOnly()
        {
            return false;
        }

        public bool SetJoinable(bool b)
        {
            return false;
        }

        public bool Refresh()
        {
            return false;
        }

        public void Leave()
        {
        }
    }
}
