/*
 * Enumerates the identifiers of on-screen touch controls, from Jump through Pause.
 */
using Godot;

public enum TouchControlId
{
    Jump,
    Pickaxe,
    Interact,
    Sprint,
    Catch,
    Talk,
    ThrowFlare,
    Emote,
    Pause,
}
