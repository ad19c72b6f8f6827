/*
 * Drives the main menu: it records first-launch choices once per process through static flags,
 * fades a host info box on host-button focus, and turns Host, Join and Local clicks into network
 * setup followed by a load of the game scene. Each session path first calls Network.SetupPlatform
 * with a connection and lobby manager pair, then loads the scene. Only in the load callback, after
 * the UI stack is cleared, does it create or join the lobby. _isInputEnabled gates the buttons and
 * Cancel key, and _Process polls the NAT type until a definitive answer arrives.
 */
using Godot;
using Godot.Collections;
using Pratfall;
using System;

[GlobalClass]
public partial class MainMenuUIViewController : UIViewControllerBase
{
    /// <summary>
    /// Set in _EnterTree to the menu instance that most recently entered the tree.
    /// </summary>
    public static MainMenuUIViewController Instance;

    /// <summary>
    /// Static so it outlives scene reloads; it counts _Ready calls, and zero on a non-first launch
    /// is what sends the single "Login" event.
    /// </summary>
    private static int _showCount;
    /// <summary>
    /// Static flags that keep first-launch work to one run per process even when the menu scene is
    /// instantiated again.
    /// </summary>
    private static bool _hasShownAnalyticsPopup;
    private static bool _hasRandomizedPlayerColors;

    /// <summary>
    /// The managers HostSession made for a backend other than the initial one, kept for every
    /// later visit: they stay subscribed to their backend's static events, so a second pair would
    /// handle every packet again.
    /// </summary>
    private static EosNetworkConnectionManager _eosConnectionManager;
    private static EosNetworkLobbyManager _eosLobbyManager;
    private static SteamNetworkConnectionManager _steamConnectionManager;
    private static SteamNetworkLobbyManager _steamLobbyManager;

    [ExportGroup("Mappings")]
    [Export] public PackedScene OptionsUiPrefab;
    [Export] public PackedScene CreditsUiPrefab;
    [Export] public PackedScene ModUiPrefab;
    [Export] public Button HostButton;
    [Export] public Button JoinButton;
    [Export] public Button ModButton;
    [Export] public LineEdit RoomNameTextField;
    [Export] public Label VersionLabel;
    [Export] public Label NatLabel;
    [Export] public Control CopyAnalyticsIdButton;
    [Export] public Control JoinContainer;
    [Export] public Button FeedbackButton;
    [Export] public Button WishlistButton;
    [Export] public Control DemoInfoBox;
    [Export] public TextureRect LogoTexture;
    [Export] public Dictionary<string, Texture2D> LogoTextures;
    [Export] public Control HostButtonInfoBoxRoot;

    private OptionsUIViewController _optionsViewController;
    private CreditsUIViewController _creditsViewController;
    private ModUIViewController _modViewController;
    /// <summary>
    /// Turned off when a host, local or join load starts so a second click cannot start another
    /// load; ViewDidAppear turns it back on.
    /// </summary>
    private bool _isInputEnabled;
    /// <summary>
    /// _hasNatType becomes true once a definitive NAT answer arrives, and _isCheckingNatType is
    /// true while a request is in flight; together they keep UpdateNatLabel to one request at a
    /// time.
    /// </summary>
    private bool _hasNatType;
    private bool _isCheckingNatType;
    /// <summary>
    /// Runs the fade-in and fade-out tasks queued by the host button focus handlers.
    /// </summary>
    private readonly TaskQueue _tasks = new(TaskQueueUpdateMode.Job);

    #region GODOT METHODS

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;

        // Unsubscribed in _ExitTree, so a freed menu leaves no handlers behind.
        HostButton.FocusEntered += HostButtonOnFocusEntered;
        HostButton.FocusExited += HostButtonOnFocusExited;

        // The cursor request is keyed by this instance and released with the same key in
        // _ExitTree.
        InputManager.Instance.RequestShowCursor(this);

        if (MainMenuAmbienceAudio.Instance.IsValid())
        {
            MainMenuAmbienceAudio.Instance.SetPlaying(true);
        }

        if (WishlistButton.IsValid())
        {
            WishlistButton.QueueFree();
        }

        if (ModButton.IsValid() && ModManager.ShouldHideModLoaderUi)
        {
            ModButton.Visible = false;
        }
    }

    public override void _Ready()
    {
        base._Ready();

        // Resets to the initial backend on every load, so offline or alternate-backend managers
        // from a previous session do not carry over.
        Network.SetupPlatform(GameController.Instance.InitialConnectionManager, GameController.Instance.InitialLobbyManager);

        MusicManager.Instance.FadeToMusic(MusicType.Menu);

        if (GameEntry.IsFirstLaunch)
        {
            if (!_hasShownAnalyticsPopup) // Needs to be added because for some reason the dialog is shown more than once
            {
                _hasShownAnalyticsPopup = true;

                // The callback stores the answer in settings, applies and saves them, and tracks
                // "Login" only when the player agreed.
                GameController.Instance.ShowAnalyticsDialog(response =>
                {
                    SettingsManager.Current.General.IsAnalyticsEnabled = response;
                    SettingsManager.Current.General.Apply(false);
                    SettingsManager.SaveSettings(3f);

                    if (response)
                    {
                        Analytics.Track("Login");
                    }
                });
            }

            if (!_hasRandomizedPlayerColors)
            {
                _hasRandomizedPlayerColors = true;
                // Integer GD.RandRange includes both ends, so Length - 1 is the last valid index;
                // with 8 colors the pick is 0 through 7.
                SavegameManager.CurrentSavegame.PlayerColorIndex = GD.RandRange(0, GameController.Instance.PlayerColorsConfig.Colors.Length - 1);
                SavegameManager.CurrentSavegame.NoseColorIndex = GD.RandRange(0, GameController.Instance.NoseColorsConfig.Colors.Length - 1);

                SavegameManager.Save();
            }
        }
        else
        {
            // On later launches "Login" is tracked only on the first show; on a first launch it is
            // tracked inside the consent callback instead.
            if (_showCount == 0)
            {
                Analytics.Track("Login");
            }
        }

        Game.Platform.SetRichPresence("steam_display", "#Menu");

        if (HostButtonInfoBoxRoot.IsValid())
        {
            // Starts invisible; focusing the host button fades it in.
            HostButtonInfoBoxRoot.Modulate = Colors.Transparent;
        }

        // UI sounds are switched on 0.2 seconds after the menu is ready rather than at once.
        WaitJob.Create(_ =>
        {
            UISoundManager.Instance.IsEnabled = true;

        }, 0.2f);

        if (!Network.Config.EnableRoomCodes)
        {
            // Without room codes the join area is freed, and the field is nulled so later code can
            // see it is gone.
            JoinContainer.QueueFree();
            JoinContainer = null;
        }

        _showCount++;
        GameController.Instance.CanAcceptNetworkInvites = true;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        HostButton.FocusEntered -= HostButtonOnFocusEntered;
        HostButton.FocusExited -= HostButtonOnFocusExited;

        InputManager.Instance.ReleaseShowCursor(this);

        if (MainMenuAmbienceAudio.Instance.IsValid())
        {
            MainMenuAmbienceAudio.Instance.SetPlaying(false);
        }
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();

        _isInputEnabled = true;
        // LogoTextures must hold an "en" entry, which serves as the fallback when the current
        // locale has no texture.
        var texture = LogoTextures["en"];

        if (LogoTextures.TryGetValue(SettingsManager.Current.General.Locale, out var localeTexture))
        {
            texture = localeTexture;
        }

        LogoTexture.Texture = texture;
        CopyAnalyticsIdButton.Visible = Analytics.IsEnabled;

        // The label always shows the rendering driver and game version, and adds the analytics
        // user id only while analytics is enabled.
        if (Analytics.IsEnabled)
        {
            VersionLabel.Text = $"{RenderingServer.GetCurrentRenderingDriverName()} | {Game.Version.GetVersion()} | {Analytics.UserId}";
        }
        else
        {
            VersionLabel.Text = $"{RenderingServer.GetCurrentRenderingDriverName()} | {Game.Version.GetVersion()}";
        }
    }

    private void HostButtonOnFocusEntered()
    {
        if (HostButtonInfoBoxRoot.IsValid())
        {
            _tasks.Add(CommonTasks.FadeIn(HostButtonInfoBoxRoot));
        }
    }

    private void HostButtonOnFocusExited()
    {
        if (HostButtonInfoBoxRoot.IsValid())
        {
            _tasks.Add(CommonTasks.FadeOut(HostButtonInfoBoxRoot));
        }
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        // Input is ignored while the menu is hidden, the cursor is hidden or a start action has
        // disabled input.
        if (!IsVisible() || !InputManager.IsCursorVisible || !_isInputEnabled) return;

        if (inputEvent.IsActionPressed(InputActions.UiCancel))
        {
            // Marked handled before branching so no other node also acts on the same Cancel press.
            GetViewport().SetInputAsHandled();

            // Cancel while typing a room code moves focus to Join instead of opening the quit
            // dialog.
            if (RoomNameTextField.IsValid() && RoomNameTextField.HasFocus())
            {
                JoinButton.GrabFocus();
            }
            else
            {
                OnQuitButtonClicked();
            }
        }
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        UpdateNatLabel();
    }

    private void OnLocalModeButtonClicked()
    {
        if (!_isInputEnabled) return;

        _isInputEnabled = false;
        // A fresh offline manager pair is set up on each click, with no reuse.
        Network.SetupPlatform(new OfflineNetworkConnectionManager(), new OfflineNetworkLobbyManager());

        var settings = new SceneLoadSettings { ShowLoadingScreen = true, AutoHideLoadingScreen = false };

        SceneManager.Instance.LoadScene("res://scenes/game.tscn", settings, callback =>
        {
            // The load callback only runs the continuation SceneManager passes, if there is one.
            callback?.Invoke();
        });
    }

    private void OnHostButtonClicked()
    {
        if (!_isInputEnabled) return;

        _isInputEnabled = false;
        Network.SetupPlatform(GameController.Instance.InitialConnectionManager, GameController.Instance.InitialLobbyManager);

        HostSession();
    }

    private void OnJoinButtonClicked()
    {
        if (!_isInputEnabled) return;

        // Input stays enabled when there is no code, because JoinSession then returns without
        // loading; with a code it is disabled like Host.
        _isInputEnabled = !RoomNameTextField.IsValid() || RoomNameTextField.Text.IsNullOrEmpty();
        Network.SetupPlatform(GameController.Instance.InitialConnectionManager, GameController.Instance.InitialLobbyManager);

        JoinSession();
    }

    private void OnOptionsButtonClicked()
    {
        if (!_isInputEnabled) return;

        // Input stays enabled, so the menu keeps responding once this screen is opened.
        _isInputEnabled = true;

        if (OptionsUiPrefab.IsValid())
        {
            // Each click instantiates a new screen and adds it to RootLayer.
            _optionsViewController = OptionsUiPrefab.Instantiate<OptionsUIViewController>();
            RootLayer.AddChild(_optionsViewController);
        }

        _optionsViewController.Show();
    }

    private void OnModButtonClicked()
    {
        if (!_isInputEnabled) return;

        _isInputEnabled = true;

        if (ModUiPrefab.IsValid())
        {
            _modViewController = ModUiPrefab.Instantiate<ModUIViewController>();
            RootLayer.AddChild(_modViewController);
        }

        _modViewController.Show();
    }

    private void OnCreditsButtonClicked()
    {
        if (!_isInputEnabled) return;

        _isInputEnabled = true;

        if (CreditsUiPrefab.IsValid())
        {
            _creditsViewController = CreditsUiPrefab.Instantiate<CreditsUIViewController>();
            RootLayer.AddChild(_creditsViewController);
        }

        _creditsViewController.Show();
    }

    private void OnQuitButtonClicked()
    {
        if (!_isInputEnabled) return;

        _isInputEnabled = true;
        DialogHelper.ShowQuitGameDialog();
    }

    private void OnWishlistButtonClicked()
    {
        // The event is tracked only when the overlay call reports success.
        if (Steam.OpenSteamWishlistOverlay(0u))
        {
            Analytics.Track("OpenSteamWishlistOverlay");
        }
    }

    private void OnFeedbackButtonClicked()
    {
        OS.ShellOpen("https://feedback.example/form");
    }

    private void OnDiscordButtonClicked()
    {
        // BuildHelper.IsValid() decides which of the two invite links is opened.
        if (BuildHelper.IsValid())
        {
            OS.ShellOpen("discord://-/invite/exampletesters");
        }
        else
        {
            OS.ShellOpen("discord://-/invite/examplecommunity");
        }
    }

    private void OnCopyAnalyticsIdButtonClicked()
    {
        var id = Analytics.UserId;
        if (id.IsNullOrEmpty()) return;

        // Clipboard errors are swallowed, and the click then does nothing.
        try
        {
            DisplayServer.ClipboardSet(id);
        }
        catch { }
    }

    private void HostSession()
    {
        string roomCode = null;

        // The code comes from NetworkHelper, is replaced by typed text in upper case, and stays
        // null when room codes are off; typing "ab12" gives "AB12".
        if (Network.Config.EnableRoomCodes)
        {
            roomCode = NetworkHelper.GetRoomCode();

            if (RoomNameTextField.IsValid() && !RoomNameTextField.Text.IsNullOrEmpty())
            {
                roomCode = RoomNameTextField.Text.ToUpper();
            }
        }

        var sceneSettings = new SceneLoadSettings { ShowLoadingScreen = true, AutoHideLoadingScreen = false };

        // The lobby is created only after the game scene loads, and the view stack is cleared
        // first so menu views do not stay over the game.
        SceneManager.Instance.LoadScene("res://scenes/game.tscn", sceneSettings, callback =>
        {
            UIViewControllerManager.Instance.ClearStack();
            LoadingScreenManager.Instance.SetLoadingScreenText(Localization.HostGameText, true);

            // Visibility is read from general settings at creation time.
            var settings = new NetworkLobbyCreateParams {RoomCode = roomCode, Visibility = GeneralSettings.GetLobbyVisibility()};
            Network.LobbyManager.CreateLobby(settings);
        });
    }

    /// <summary>
    /// Hosts on the backend picked in the network select screen. The current managers are kept
    /// when they already belong to it; otherwise that backend's managers are set up first.
    /// </summary>
    public void HostSession(NetworkBackendType backendType)
    {
        // Choosing Eos while Steam managers are active swaps to the cached Eos pair, creating it
        // on first use; when the current backend already matches, the managers are left as they
        // are. Unlike the click handlers, this path does not change _isInputEnabled.
        if (backendType == NetworkBackendType.Eos && Network.ConnectionManager is not EosNetworkConnectionManager)
        {
            Network.SetupPlatform(_eosConnectionManager ??= new EosNetworkConnectionManager(), _eosLobbyManager ??= new EosNetworkLobbyManager());
        }
        else if (backendType == NetworkBackendType.Native && Network.ConnectionManager is not SteamNetworkConnectionManager)
        {
            Network.SetupPlatform(_steamConnectionManager ??= new SteamNetworkConnectionManager(), _steamLobbyManager ??= new SteamNetworkLobbyManager());
        }

        HostSession();
    }

    /// <summary>
    /// Joins with a room code typed in the join screen rather than in this menu's own field.
    /// </summary>
    public void JoinSession(string roomCode)
    {
        // A null or empty code returns before any scene load.
        if (roomCode.IsNullOrEmpty()) return;
        var sceneSettings = new SceneLoadSettings { ShowLoadingScreen = true, AutoHideLoadingScreen = false };

        SceneManager.Instance.LoadScene("res://scenes/game.tscn", sceneSettings, callback =>
        {
            UIViewControllerManager.Instance.ClearStack();
            LoadingScreenManager.Instance.SetLoadingScreenText(Localization.JoinGameText, true);

            // Upper-cased the same way HostSession treats typed codes.
            Network.LobbyManager.JoinLobby(roomCode.ToUpper());
        });
    }

    private void JoinSession()
    {
        if (!RoomNameTextField.IsValid() || RoomNameTextField.Text.IsNullOrEmpty()) return;
        var sceneSettings = new SceneLoadSettings { ShowLoadingScreen = true, AutoHideLoadingScreen = false };

        SceneManager.Instance.LoadScene("res://scenes/game.tscn", sceneSettings, callback =>
        {
            UIViewControllerManager.Instance.ClearStack();
            LoadingScreenManager.Instance.SetLoadingScreenText(Localization.JoinGameText, true);

            // The field is read when the callback runs, after the scene load, not at click time.
            var roomName = RoomNameTextField.Text.ToUpper();
            Network.LobbyManager.JoinLobby(roomName);
        });
    }

    private void ShowFeedbackPopup()
    {
        var settings = new DialogUIShowOptions
        {
            Title = Localization.FeedbackDialogTitleText,
            Message = Localization.FeedbackDialogText,
            OkButtonText = Localization.FeedbackDialogOkText,
            CancelButtonText = Localization.DialogDeclineText
        };

        // Only the OK answer opens the feedback form, through the same handler as the feedback
        // button.
        DialogUIViewController.Instance.Show(settings, delegate (bool response)
        {
            if (response)
            {
                OnFeedbackButtonClicked();
            }
        });
    }

    private void UpdateNatLabel()
    {
        // Called every frame from _Process, and it does nothing until EOS reports it is
        // initialized.
        if (_hasNatType || _isCheckingNatType) return;
        if (!EosManager.IsInitialized) return;

        _isCheckingNatType = true;

        Network.ConnectionManager?.UpdateNatType(natType =>
        {
            _isCheckingNatType = false;

            // Unknown clears the in-flight flag without setting _hasNatType, so the next frame
            // asks again.
            if (natType == NetworkNatType.Unknown) return;

            _hasNatType = true;

            // NotSupported ends polling but leaves the label text unchanged.
            if (natType == NetworkNatType.NotSupported) return;

            if (NatLabel.IsValid())
            {
                NatLabel.Text = $"NAT: {natType}";
            }
        });
    }

    #endregion
}
