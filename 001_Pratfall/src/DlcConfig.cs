/*
 * Holds the Steam ID that identifies one downloadable content item.
 */
using Godot;

public struct DlcConfig {
    public uint SteamId { get; init; }
}
