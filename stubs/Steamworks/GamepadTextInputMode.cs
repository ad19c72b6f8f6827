// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.GamepadTextInputMode, the gamepad keyboard's input mode.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum GamepadTextInputMode
    {
        Normal = 0,
    }
}
