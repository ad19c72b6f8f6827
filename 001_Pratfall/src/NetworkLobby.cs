/*
 * Defines enums for online status and network outcomes, including disallowed multiplayer or
 * crossplay.
 */
using Godot;
using Godot.Collections;
using MemoryPack;

public enum NetworkOnlineStatus
{
    Unknown,
    Online,
    Offline,
}

public enum NetworkResult
{
    Ok,
    Error,
    MultiplayerNotAllowed,
    CrossplayNotAllowed,
}
