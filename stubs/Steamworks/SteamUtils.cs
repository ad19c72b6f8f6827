// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamUtils, client UI language, overlay, Steam Deck and gamepad text input.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Not on a Steam Deck, no overlay, no language, and the gamepad keyboard cannot be shown (false; no text, no event).
using System;

namespace Steamworks
{
    public static class SteamUtils
    {
        public static event Action<bool> OnGamepadTextInputDismissed;

        public static string SteamUILanguage => string.Empty;

        public static bool IsRunningOnSteamDeck => false;

        public static bool IsOverlayEnabled => false;

        public static bool ShowGamepadTextInput(GamepadTextInputMode inputMode, GamepadTextInputLineMode lineInputMode, string description, int maxChars, string existingText = "")
        {
            return false;
        }

        public static string GetEnteredGamepadText()
        {
            return string.Empty;
        }
    }
}
