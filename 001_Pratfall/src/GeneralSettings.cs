/*
 * Holds the general game preferences with their initial values and pushes them into the running
 * systems they govern. Apply runs the language, data-collection, lobby-visibility and
 * button-prompt steps in that order, and each step can also be called on its own after one setting
 * changes. GetLobbyVisibility turns the user-facing lobby mode into the network enum, reading the
 * current settings held by SettingsManager rather than this instance.
 */
using System.Globalization;
using System.Text.Json.Serialization;
using Godot;

public class GeneralSettings
{
    [JsonIgnore]
    public GeneralSettings Defaults => _defaults;

    /// <summary>
    /// Built once from the property initializers, so its Locale and UseMetricUnits come from the
    /// machine's language and region at the time the type is first used.
    /// </summary>
    private static readonly GeneralSettings _defaults = new();

    public LobbyVisibilityMode LobbyVisibility { get; set; } = LobbyVisibilityMode.Friends;
    public string Locale { get; set; } = LocalizationManager.GetComputerLanguage();
    public bool UseMetricUnits { get; set; } = RegionInfo.CurrentRegion.IsMetric;
    public ButtonPromptStyle ButtonPromptStyle { get; set; } = ButtonPromptStyle.Auto;
    public bool IsAnalyticsEnabled { get; set; }

    // Camera
    public float CameraFov { get; set; } = 80.0f;
    public float ScreenshakeIntensity { get; set; } = 1.0f;
    public NameTagSize NameTagSize { get; set; } = NameTagSize.Medium;

    public void Apply(bool isInitialApply = false)
    {
        ApplyLanguage();
        ApplyDataCollection();
        ApplyLobbyVisibility();
        ApplyButtonPromptStyle();
    }

    public void ApplyDataCollection()
    {
        Analytics.SetEnabled(IsAnalyticsEnabled);
        // The user id is passed only while analytics is enabled, and it is passed before Sentry
        // itself is switched on or off.
        if (IsAnalyticsEnabled)
            SentryHelper.SetUserId(Analytics.UserId);
        SentryHelper.SetEnabled(IsAnalyticsEnabled);
    }

    public void ApplyLanguage()
    {
        // An unavailable locale is overwritten in this object with "en", so the fallback is kept
        // if the settings are saved afterwards.
        if (LocalizationManager.Instance.IsLocaleAvailable(Locale) == false)
            Locale = "en";

        TranslationServer.SetLocale(Locale);
    }

    public void ApplyLobbyVisibility()
    {
        // Returns without doing anything when no lobby manager exists, so Apply can run before
        // networking is set up.
        if (Network.LobbyManager == null)
            return;

        Network.LobbyManager.UpdateLobbyVisibility(GetLobbyVisibility(), null);
    }

    public void ApplyButtonPromptStyle()
    {
        // Auto clears the override by setting InputSource.None, and each other style forces one
        // device's prompt set. A value not listed here leaves the override as it was.
        switch (ButtonPromptStyle)
        {
            case ButtonPromptStyle.Auto:
                InputManager.OverrideInputSource = InputSource.None;
                break;
            case ButtonPromptStyle.Style1:
                InputManager.OverrideInputSource = InputSource.Xbox;
                break;
            case ButtonPromptStyle.Style2:
                InputManager.OverrideInputSource = InputSource.DualSense;
                break;
            case ButtonPromptStyle.Style3:
                InputManager.OverrideInputSource = InputSource.DualShock;
                break;
            case ButtonPromptStyle.Style4:
                InputManager.OverrideInputSource = InputSource.Switch;
                break;
            case ButtonPromptStyle.Style5:
                InputManager.OverrideInputSource = InputSource.SteamDeck;
                break;
            case ButtonPromptStyle.KeyboardAndMouse:
                InputManager.OverrideInputSource = InputSource.Keyboard;
                break;
        }
    }

    public static NetworkLobbyVisibility GetLobbyVisibility()
    {
        switch (SettingsManager.Current.General.LobbyVisibility)
        {
            case LobbyVisibilityMode.InviteOnly:
                return NetworkLobbyVisibility.Private;
            case LobbyVisibilityMode.Friends:
                return NetworkLobbyVisibility.FriendsOnly;
            case LobbyVisibilityMode.Public:
                return NetworkLobbyVisibility.Public;
            // Unknown modes fall back to Private, the most restrictive of the three outcomes.
            default:
                return NetworkLobbyVisibility.Private;
        }
    }
}
