// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.GamepadTextInputLineMode, the gamepad keyboard's line mode.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum GamepadTextInputLineMode
    {
        SingleLine = 0,
    }
}
