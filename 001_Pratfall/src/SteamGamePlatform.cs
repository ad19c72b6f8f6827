/*
 * Plugs Steam into the game's desktop platform layer. Init runs the base setup and lets Steam
 * relaunch the game through the client when needed. It then starts the Steamworks client while the
 * game's exception handler is held off, and quits with code 1 if the client is still invalid. On
 * success it hooks the Steam events and adds a SteamUpdater node under the game root to pump
 * callbacks and store stats. Achievement calls go to a SteamAchievementsManager, and other
 * features call Steamworks or the static Steam helpers directly. Shutdown unhooks events, shuts
 * the client down and frees the updater.
 */
using System;
using System.Collections.Generic;
using Godot;
using Steamworks;

public class SteamGamePlatform : DesktopGamePlatform
{
    private SteamUpdater _updater;
    private SteamAchievementsManager _achievementsManager;

    /// <summary>
    /// Returning false means the game is restarting through Steam or quitting, and true means Steam
    /// is ready.
    /// </summary>
    public override bool Init()
    {
        base.Init();

        // Restarts game through Steam if necessary
        if (SteamClient.RestartAppIfNecessary(Game.Config.Steam.AppId))
        {
            // Game will restart
            return false;
        }

        _achievementsManager = new SteamAchievementsManager();

        // The current value is saved so that finally can restore it whether or not Init throws.
        bool blockException = Log.BlockExceptionHandler;
        Log.BlockExceptionHandler = true;

        try
        {
            // Initialize the Steam client library
            SteamClient.Init(Game.Config.Steam.AppId, false);
        }
        catch
        {
            // ignored
        }
        finally
        {
            Log.BlockExceptionHandler = blockException;
        }


        // This check also covers an Init that threw, since that exception was ignored above.
        if (!SteamClient.IsValid)
        {
            Game.QuitImmediately(1);
            return false;
        }

        // Setup Steam events
        Steam.Setup();

        // Setup Steam updater for callbacks and stats
        _updater = new SteamUpdater
        {
            Name = "SteamUpdater"
        };
        // SteamUpdater.Instance is set only when this node becomes ready, and achievement writes
        // rely on it.
        Game.RootNode.AddChild(_updater);

        Log.Always($"Steam initialized for user: {GetUserName()} - AppId: {SteamClient.AppId}", Log.LogLevel.Info,
            "[color=brown]Steam[/color]");
        return true;
    }

    public override void Shutdown()
    {
        base.Shutdown();

        // Clean up Steam callbacks
        Steam.Shutdown();

        if (SteamClient.IsValid)
        {
            SteamClient.Shutdown();
        }

        // Clean up updater
        if (_updater.IsValid())
        {
            _updater.QueueFree();
        }
    }

    public override GamePlatformType GetPlatform()
    {
        return GamePlatformType.Steam;
    }

    public override string GetPlatformName()
    {
        return "Steam";
    }

    public override bool IsHandheld()
    {
        return Steam.IsRunningOnSteamDeck();
    }

    #region Achievements

    public override bool IsSupportingAchievements()
    {
        return true;
    }

    /// <summary>
    /// The manager works synchronously, so onComplete runs before this method returns.
    /// </summary>
    public override void UnlockAchievement(Achievement achievement, Action<bool> onComplete = default)
    {
        var result = _achievementsManager.UnlockAchievement(achievement);
        onComplete?.Invoke(result);
    }

    public override void UpdateAchievementProgress(Achievement achievement, int current, int max,
        Action<bool> onComplete = default)
    {
        var result = _achievementsManager.UpdateAchievementProgress(achievement, current, max);
        onComplete?.Invoke(result);
    }

    public override void IsAchievementUnlocked(Achievement achievement, Action<bool> onComplete)
    {
        _achievementsManager.IsAchievementUnlocked(achievement, onComplete);
    }

    public override void GetAchievement(Achievement achievement, Action<AchievementStatus> onComplete)
    {
        _achievementsManager.GetAchievement(achievement, onComplete);
    }

    public override void GetAchievements(Action<IReadOnlyList<AchievementStatus>> onComplete)
    {
        _achievementsManager.GetAchievements(onComplete);
    }

    public override void ResetAchievements()
    {
        _achievementsManager.ResetAchievements();
    }

    #endregion

    #region Rich presence

    public override bool IsSupportingRichPresence() => true;

    public override void SetRichPresence(string key, string value)
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamFriends.SetRichPresence(key, value);
    }

    public override void ClearRichPresence()
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamFriends.ClearRichPresence();
    }

    #endregion

    public override bool IsSupportingFriendsList() => true;

    /// <summary>
    /// Steam's gamepad keyboard, offered on the Steam Deck only.
    /// </summary>
    public override bool IsSupportingVirtualKeyboard()
    {
        return Steam.IsRunningOnSteamDeck();
    }

    /// <summary>
    /// The local handler removes itself, so one dismiss answers exactly one request. The entered
    /// text is read only when the user submits, and cancelling gives null.
    /// </summary>
    public override void ShowVirtualKeyboard(string description, string existingText, int maxLength, Action<string> onComplete)
    {
        void OnDismissed(bool submitted)
        {
            SteamUtils.OnGamepadTextInputDismissed -= OnDismissed;
            onComplete?.Invoke(submitted ? SteamUtils.GetEnteredGamepadText() : null);
        }

        SteamUtils.OnGamepadTextInputDismissed += OnDismissed;

        // Without a shown keyboard no dismiss event comes, so the caller is answered here.
        if (!SteamUtils.ShowGamepadTextInput(GamepadTextInputMode.Normal, GamepadTextInputLineMode.SingleLine,
                description, maxLength, existingText))
        {
            SteamUtils.OnGamepadTextInputDismissed -= OnDismissed;
            onComplete?.Invoke(null);
        }
    }

    public override string GetUserName()
    {
        if (!SteamClient.IsValid)
        {
            return string.Empty;
        }

        return Steam.UserName;
    }

    private Dictionary<uint,bool> _dlcCache;
    
    /// <summary>
    /// Only a true result sticks. A false result is asked of Steam again on every call, so a DLC
    /// installed while the game runs is picked up on the next check. One that was found installed
    /// keeps reporting true from the cache.
    /// </summary>
    public override bool IsDlcAvailable(DlcConfig dlc)
    {
        if (!SteamClient.IsValid)
        {
            return false;
        }

        _dlcCache ??= new Dictionary<uint, bool>();
        if (!_dlcCache.TryGetValue(dlc.SteamId, out bool isInstalled) || !isInstalled)
        {
            isInstalled = SteamApps.IsDlcInstalled(dlc.SteamId);
            _dlcCache[dlc.SteamId] = isInstalled;
        }

        return isInstalled;
    }
}
