// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamNetworkingUtils, the networking debug output level and its messages.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// The level is only kept here; no debug message is ever raised.
using System;

namespace Steamworks
{
    public static class SteamNetworkingUtils
    {
        public static event Action<NetDebugOutput, string> OnDebugOutput;

        public static NetDebugOutput DebugLevel { get; set; }
    }
}
