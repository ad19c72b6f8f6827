/*
 * Bootstraps and coordinates the game session from a Godot node. In _EnterTree it adjusts
 * materials for the Compatibility renderer and starts a game session id. In _Ready it publishes
 * the singleton, picks a network backend, syncs achievements and savegame in both directions,
 * reports hardware specs, subscribes to network signals and events, and loads the first scene.
 * Network signals then drive scene changes and error dialogs, and lobby invites go through
 * JoinLobby, which shuts the current network down before loading the game scene and joining.
 * Gameplay level loads and quick restarts run locally and are sent to peers as reliable events,
 * which OnNetworkEventReceived replays on their side.
 */
using Godot;
using Godot.Collections;
using System;
using System.Runtime.InteropServices;

public partial class GameController : Node
{
    [ExportGroup("Mappings")]
    [Export(PropertyHint.None, "")]
    public PlayerColorsConfig PlayerColorsConfig;
    [Export(PropertyHint.None, "")]
    public PlayerColorsConfig NoseColorsConfig;
    [Export(PropertyHint.None, "")]
    public PlayerColorsConfig ShirtColorsConfig;
    [Export(PropertyHint.None, "")]
    public PlayerColorsConfig PantsColorsConfig;
    [Export(PropertyHint.None, "")]
    public PlayerColorsConfig ShoeColorsConfig;
    [Export(PropertyHint.None, "")]
    public StandardMaterial3D[] CompatibilityMaterialsWithAlphaHash;
    [Export(PropertyHint.FilePath,"")]
    public string DemoUIControllerPath;

    /// <summary>
    /// Assigned in _Ready rather than _EnterTree, so it stays null while other nodes are entering
    /// the tree.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Only gates invites that arrive through the LobbyJoinRequested signal; CheckInvites ignores
    /// it.
    /// </summary>
    public bool CanAcceptNetworkInvites { get; set; }

    public NetworkLobbyManagerBase InitialLobbyManager { get; private set; }
    public NetworkConnectionManagerBase InitialConnectionManager { get; private set; }

    public Guid SessionId_Game { get; private set; }
    public Guid SessionId_Gameplay { get; private set; }

    /// <summary>
    /// Handle for the delayed game-scene load started by JoinLobby; _ExitTree cancels it.
    /// </summary>
    private JobHandle _joinLobbyJob;
    /// <summary>
    /// Blocks overlapping joins from the moment the network is shut down until the game scene's
    /// load callback clears it.
    /// </summary>
    private bool _isJoiningLobbyInvite;

    public Guid SessionId_Run { get; private set; }

    public override void _EnterTree()
    {
        base._EnterTree();
        // Runs during _EnterTree, so the materials are changed before _Ready loads any scene.
        FixMaterialsForCompaitiblity();
        // A new id on every launch, also passed to analytics.
        SetGameSessionId(Guid.NewGuid());
    }

    public override void _Ready()
    {
        base._Ready();

        Instance = this;

        Log.Always($"Loading game controller: {BuildHelper.IsValid()}");

        // The platform must be set up before the Network signal and event subscriptions further
        // down.
        SetupNetworkBackend();

        // Order matters: savegame unlocks are pushed to the platform first, then platform
        // achievements are merged back into the savegame.
        UnlockAchievementsFromSavegame();
        UnlockSavegameFromAchievements();

        // Any exception from the hardware queries or from tracking is swallowed, so startup
        // continues without the analytics event.
        try
        {
            Analytics.Track(
                "HardwareSpecs",
                new AnalyticsHardwareSpecs(
                    OS.GetProcessorName(),
                    RenderingServer.GetVideoAdapterName(),
                    RenderingServer.GetVideoAdapterType().ToString(),
                    RenderingServer.GetCurrentRenderingMethod(),
                    RenderingServer.GetCurrentRenderingDriverName()
                )
            );
        }
        catch {  }

        Network.SignalBus.Subscribe<NetworkSignal>(HandleNetworkSignal);
        Network.EventManager.OnNetworkEventReceived += OnNetworkEventReceived;

        // A pending test takes precedence. Otherwise the editor or the --skip-intro flag goes
        // straight to the main menu, and a normal launch plays the intro.
        if (GodotExtensions.IsValid(TestRunner.Instance) && TestRunner.Instance.HasTest())
        {
            TestRunner.Instance.StartTest();
        }
        else if (Game.IsRunningInEditor() || SystemArguments.HasFlag("--skip-intro"))
        {
            // The job completes itself inside its own callback, so the main menu load runs once
            // from the job instead of directly inside _Ready.
            Job.Create((JobHandle job, double _) =>
            {
                Job.Complete(ref job);
                SceneManager.Instance.LoadScene("res://scenes/main_menu.tscn", SceneLoadSettings.Instant);

            });
        }
        else
        {
            SceneManager.Instance.LoadScene("res://scenes/intro.tscn", SceneLoadSettings.Instant);
        }
    }

    /// <summary>
    /// Receiving side of QuickRestart and LoadGameplayLevelInNetwork: it repeats the local work but
    /// does not send the event again.
    /// </summary>
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {

        if(eventId == Constants.EventIdQuickRestart)
        {
            GameModeManager.Instance.OnGameModeEnd(false);
            LoadGameplayLevel(clearInventory: true);
        }

        if (eventId == Constants.EventIdLoadGameplayLevel)
        {
            // The payload is the sender's clearInventory flag.
            var evt = eventData.GetEvent<NetworkEvent<bool>>();
            LoadGameplayLevel(evt.Value);
        }
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        // Stops a pending invite scene load from firing after this node has left the tree.
        Job.Cancel(ref _joinLobbyJob);
    }

    /// <summary>
    /// Outside the editor Steam managers are created. In the editor both are still null here, so
    /// the EOS managers are used.
    /// </summary>
    private void SetupNetworkBackend()
    {
        if (!Game.IsRunningInEditor())
        {
            InitialLobbyManager = new SteamNetworkLobbyManager();
            InitialConnectionManager = new SteamNetworkConnectionManager();
        }

        if (InitialConnectionManager == null || InitialLobbyManager == null)
        {
            // fallback to EOS
            InitialConnectionManager = new EosNetworkConnectionManager();
            InitialLobbyManager = new EosNetworkLobbyManager();
        }

        if (InitialConnectionManager == null || InitialLobbyManager == null)
        {
            // fallback to offline
            InitialConnectionManager = new OfflineNetworkConnectionManager();
            InitialLobbyManager = new OfflineNetworkLobbyManager();
        }

        Network.SetupPlatform(InitialConnectionManager, InitialLobbyManager);
    }

    private void HandleNetworkSignal(NetworkSignal signal)
    {
        Log.Always($"Received network signal: {signal.Type}");

        switch (signal.Type)
        {
            case NetworkSignalType.Ready:
                SceneManager.Instance.ActivateLoadedScene();
                SentryHelper.UpdateContext();
                break;

            case NetworkSignalType.ShutdownComplete:
                // For this signal type the payload is the shutdown reason.
                var reason = (NetworkShutdownReason)signal.Payload;
                Log.Always($"Network shutdown complete: {reason}");

                if (reason == NetworkShutdownReason.JoiningOtherLobby)
                {
                    // This is the first half of JoinLobby: its Shutdown call arrives here, and the
                    // empty scene covers the gap until its wait job loads the game scene.
                    LoadEmptyScene();
                }
                else if (reason == NetworkShutdownReason.LocalUserLeftLobby)
                {
                    // The dialog is deferred until the main menu has loaded, or is shown at once
                    // if the menu is already loaded.
                    LoadMainMenuScene(() =>
                    {
                        ShowNetworkErrorDialog(Localization.LocalUserLeftLobbyErrorMessageText);
                    });
                }
                else
                {
                    LoadMainMenuScene();
                }
                break;

            case NetworkSignalType.LobbyJoinRequested:
                // One invite is taken per signal. When invites are not accepted it stays queued,
                // so a later CheckInvites can pick it up.
                if (CanAcceptNetworkInvites && Network.LobbyManager.Invites.Count > 0)
                {
                    JoinLobby(Network.LobbyManager.Invites.Dequeue());
                }
                break;

            case NetworkSignalType.LobbyCreateFailed:
                // Every failure case below follows the same order: show the error dialog, then
                // return to the main menu.
                ShowNetworkErrorDialog(Localization.NetworkLobbyCreateFailedText);
                LoadMainMenuScene();
                break;

            case NetworkSignalType.ConnectionFailed:
                ShowNetworkErrorDialog(Localization.NetworkConnectionFailed);
                LoadMainMenuScene();
                break;

            case NetworkSignalType.ConnectionRejectedInvalidVersion:
                ShowNetworkErrorDialog(Localization.NetworkConnectionFailedInvalidVersionSteam);
                LoadMainMenuScene();
                break;

            case NetworkSignalType.ConnectionRejectedJoinNotAllowed:
                ShowNetworkErrorDialog(Localization.NetworkConnectionFailedJoinNotAllowed);
                LoadMainMenuScene();
                break;

            case NetworkSignalType.LobbyNotFound:
                ShowNetworkErrorDialog(Localization.NetworkLobbyNotFound);
                LoadMainMenuScene();
                break;

            case NetworkSignalType.LobbyJoinFailed:
                ShowNetworkErrorDialog(Localization.NetworkLobbyJoinFailedText);
                LoadMainMenuScene();
                break;

            // The HUD may not exist outside gameplay, so both connection-issue cases check it
            // first.
            case NetworkSignalType.ConnectionIssueDetected:
                if (GodotExtensions.IsValid(PlayerHudController.Instance))
                {
                    PlayerHudController.Instance.SetNetworkConnectionProblemIndicatorVisible(true);
                }
                break;

            case NetworkSignalType.ConnectionIssueResolved:
                if (GodotExtensions.IsValid(PlayerHudController.Instance))
                {
                    PlayerHudController.Instance.SetNetworkConnectionProblemIndicatorVisible(false);
                }
                break;
        }
    }
    /// <summary>
    /// Takes at most one invite and does not look at CanAcceptNetworkInvites. If JoinLobby then
    /// bails out, the dequeued invite is dropped.
    /// </summary>
    public void CheckInvites()
    {
        if (Network.LobbyManager.Invites.Count == 0)
        {
            return;
        }

        var lobby = Network.LobbyManager.Invites.Dequeue();
        JoinLobby(lobby);
    }

    /// <summary>
    /// Returns without effect while a join is in progress or when the lobby manager refuses a
    /// create or join.
    /// </summary>
    private void JoinLobby(INetworkLobby lobby)
    {
        if (_isJoiningLobbyInvite || !Network.LobbyManager.CanCreateOrJoinLobby())
        {
            return;
        }

        _isJoiningLobbyInvite = true;


        // Triggers ShutdownComplete with JoiningOtherLobby, which loads the empty scene.
        Network.Instance.Shutdown(NetworkShutdownReason.JoiningOtherLobby);

        // After the wait, the game scene loads with its loading screen kept up, because
        // AutoHideLoadingScreen is false.
        _joinLobbyJob = WaitJob.Create((JobHandle _) =>
        {
            var settings = new SceneLoadSettings
            {
                ShowLoadingScreen = true,
                AutoHideLoadingScreen = false
            };

            // In the load callback the flag is reset, the UI stack cleared and the join text
            // shown, and only then is the lobby joined. A later Ready signal activates the loaded
            // scene.
            SceneManager.Instance.LoadScene("res://scenes/game.tscn", settings, (Action callback) =>
            {
                _isJoiningLobbyInvite = false;

                UIViewControllerManager.Instance.ClearStack();
                LoadingScreenManager.Instance.SetLoadingScreenText(Localization.JoinGameText, true);

                Network.LobbyManager.JoinLobby(lobby);

            });

        });
    }

    /// <summary>
    /// Cancels any pending scene load first, so a half-done game scene load is abandoned. If the
    /// menu is already loaded, it hides the loading screen at once and calls onComplete right away.
    /// </summary>
    private void LoadMainMenuScene(Action onComplete = null)
    {

        SceneManager.Instance.CancelSceneLoad();

        if (SceneManager.Instance.IsSceneLoaded("res://scenes/main_menu.tscn"))
        {
            // we're already in the main menu
            LoadingScreenManager.Instance.HideLoadingScreen(animated: false);
            onComplete?.Invoke();
            return;
        }

        var loadSettings = SceneLoadSettings.Default;

        SceneManager.Instance.LoadScene("res://scenes/main_menu.tscn", loadSettings, null, (success, data) =>
        {
            onComplete?.Invoke();
        });

        // Set after LoadScene starts, so the loading screen shown for this load shows the menu
        // text.
        LoadingScreenManager.Instance.SetLoadingScreenText(Localization.LoadMainMenuText);
    }

    private void LoadEmptyScene()
    {
        // Cancelling first stops a pending scene load from replacing the empty scene.
        SceneManager.Instance.CancelSceneLoad();
        SceneManager.Instance.LoadScene("res://scenes/empty.tscn", SceneLoadSettings.Instant);
    }

    /// <summary>
    /// Shows a dialog with only an OK button. onComplete is handed straight to the dialog.
    /// </summary>
    public void ShowNetworkErrorDialog(string message, Action<bool> onComplete = null)
    {
        var options = new DialogUIShowOptions
        {
            Title = Localization.NetworkErrorTitleText,
            Message = message,
            OkButtonText = Localization.DialogOkText,
            HideCancelButton = true
        };

        DialogUIViewController.Instance.Show(options, onComplete);
    }

    public void ShowAnalyticsDialog(Action<bool> onComplete = null)
    {
        var options = new DialogUIShowOptions
        {
            Title = Localization.AnalyticsTitleText,
            Message = Localization.AnalyticsDialogText,
            OkButtonText = Localization.DialogAcceptText,
            CancelButtonText = Localization.DialogDeclineText
        };

        DialogUIViewController.Instance.Show(options, onComplete);
    }

    public void SetGameSessionId(Guid id)
    {
        SessionId_Game = id;
        Analytics.SetSessionId(id);
    }
    /// <summary>
    /// Guid.Empty clears the steam_player_group rich presence; any other id is published as its
    /// string form.
    /// </summary>
    public void SetGameplaySessionId(Guid id)
    {
        SessionId_Gameplay = id;

        if (id == Guid.Empty)
        {
            Game.Platform.SetRichPresence("steam_player_group", null);
        }
        else
        {
            Game.Platform.SetRichPresence("steam_player_group", id.ToString());
        }
    }
    public void SetRunSessionId(Guid id)
    {
        SessionId_Run = id;
    }
    /// <summary>
    /// The event is sent even if the local LoadGameplayLevel returns early on a player count
    /// mismatch.
    /// </summary>
    public void LoadGameplayLevelInNetwork(bool clearInventory = false)
    {
        LoadGameplayLevel(clearInventory);
        Network.EventManager.SendEvent(Constants.EventIdLoadGameplayLevel, new NetworkEvent<bool>(clearInventory), NetworkMessageSendOption.Reliable);
    }
    public void LoadGameplayLevel(bool clearInventory = false)
    {
        // Example: 3 lobby members but 2 spawned players logs the error and returns, so no loading
        // screen is shown and no Game_Restart is sent.
        if (Network.LobbyManager.LobbyMembers.Count != PlayerManager.Instance.GetAllPlayer().Count)
        {
            Log.Error("Cannot load gameplay level, waiting for a player to join");
            return;
        }

        // Once the loading screen is shown, only the peer whose level network component has
        // authority requests level 1.
        LoadingScreenManager.Instance.ShowLoadingScreen(true, () =>
        {
            if (GodotExtensions.IsValid(LevelManager.Instance) &&
                GodotExtensions.IsValid(LevelManager.Instance.NetworkComponent) &&
                LevelManager.Instance.NetworkComponent.HasAuthority())
            {
                LevelManager.Instance.RequestLevelLoad(1);
            }
        });

        var currentModeConfig = GameModeManager.Instance.GetCurrentMode();

        if (currentModeConfig != null && currentModeConfig.ModeType == GameModeType.Speedrun)
        {
            LoadingScreenManager.Instance.SetLoadingScreenText(Localization.LevelLoadingSpeedrunText);
        }
        else
        {
            LoadingScreenManager.Instance.SetLoadingScreenText(Localization.LevelLoadingText);
        }

        // Hides any menu panels that exist so none stay over the loading screen.
        if (GodotExtensions.IsValid(StoryPanelUIController.Instance))
        {
            StoryPanelUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(CharacterEditorUIController.Instance))
        {
            CharacterEditorUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(GameCustomizerUIController.Instance))
        {
            GameCustomizerUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(GameStartChallengeUIController.Instance))
        {
            GameStartChallengeUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(GameStartProgressionUIController.Instance))
        {
            GameStartProgressionUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(CustomGameModeUIController.Instance))
        {
            CustomGameModeUIController.Instance.Hide();
        }

        if (GodotExtensions.IsValid(RescueVictoryUIViewController.Instance))
        {
            RescueVictoryUIViewController.Instance.Hide();
        }

        // The event carries the inverse of clearInventory: clearInventory true sends false, and
        // the default false sends true.
        GameEventBus.Instance.SendEvent(GameplayTags.Game_Restart, new GameEvent<bool>(!clearInventory));

        
    }
    /// <summary>
    /// Locally Game_Restart fires twice: true here, then false from LoadGameplayLevel because
    /// clearInventory is true. Peers receive only the network event.
    /// </summary>
    public void QuickRestart()
    {
        GameEventBus.Instance.SendEvent(GameplayTags.Game_Restart, new GameEvent<bool>(true));
        GameModeManager.Instance.OnGameModeEnd(false);

        // Peers handle this in OnNetworkEventReceived by ending the game mode and loading with
        // clearInventory true.
        Network.EventManager.SendEvent(Constants.EventIdQuickRestart, default(NetworkEvent), NetworkMessageSendOption.Reliable);
        LoadGameplayLevel(clearInventory: true);

    }

    private void FixMaterialsForCompaitiblity()
    {
        if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
        {
            foreach (var material in CompatibilityMaterialsWithAlphaHash)
            {
                material.Transparency = BaseMaterial3D.TransparencyEnum.AlphaScissor;
            }
        }
    }

    /// <summary>
    /// Returns early when there is no savegame or no unlocked ids. Ids that resolve to no valid
    /// config, or to a config without an achievement, are skipped.
    /// </summary>
    private void UnlockAchievementsFromSavegame()
    {

        if (SavegameManager.CurrentSavegame == null)
        {
            return;
        }

        var unlocked = SavegameManager.CurrentSavegame.UnlockedStatConfigs;

        if (unlocked.IsNullOrEmpty())
        {
            return;
        }

        foreach (var statId in unlocked)
        {
            StatsConfig stat = PersistentIds.GetPersistentId<StatsConfig>(statId);

            if (GodotExtensions.IsValid(stat) && GodotExtensions.IsValid(stat.Achievement))
            {
                Game.Platform.UnlockAchievement(stat.Achievement);
            }
        }
    }

    /// <summary>
    /// The merge runs in the platform's achievements callback. It adds each unlocked achievement's
    /// config id that the savegame lacks, and saves once, only if at least one id was added.
    /// </summary>
    private void UnlockSavegameFromAchievements()
    {
        if (SavegameManager.CurrentSavegame == null)
        {
            return;
        }

        Game.Platform.GetAchievements((list) =>
        {
            bool hasChanged = false;

            foreach (var achievement in list)
            {
                if (achievement.IsUnlocked && GodotExtensions.IsValid(achievement.Achievement))
                {
                    var config = GetStatsConfigForAchievementId(achievement.Achievement.GetId());

                    if (GodotExtensions.IsValid(config))
                    {
                        // The Contains check keeps ids from being duplicated across launches.
                        if (SavegameManager.CurrentSavegame.UnlockedStatConfigs.Contains(config.PersistentId) == false)
                        {
                            SavegameManager.CurrentSavegame.UnlockedStatConfigs.Add(config.PersistentId);
                            hasChanged = true;
                        }
                    }
                }
            }

            if (hasChanged)
            {
                SavegameManager.Save(); // update savegame
            }

        });

    }

    /// <summary>
    /// Linear scan of all persistent ids per lookup. Returns the first StatsConfig whose
    /// achievement id matches, or null if none does.
    /// </summary>
    private StatsConfig GetStatsConfigForAchievementId(string id)
    {
        foreach (var persistentId in PersistentIds.GetAllPersistendIds())
        {
            if (persistentId is StatsConfig config && GodotExtensions.IsValid(config) && GodotExtensions.IsValid(config.Achievement))
            {
                if (config.Achievement.GetId() == id)
                {
                    return config;
                }
            }
        }

        return null;
    }
}
