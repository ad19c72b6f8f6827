/*
 * Runs the in-game pause menu, which opens itself when the Steam overlay appears while the cursor
 * is hidden or when the active controller disconnects, and closes after a level loads. Show sets
 * which buttons appear, pauses the local player, requests the cursor and raises OnShow, and Hide
 * undoes those steps and raises OnHide. Voice rows for lobby members sit under PlayerVoiceUiRoot
 * and are tracked in a list matched by member index. They are filled in on Show and on player
 * join, and removed on player leave. Event subscriptions are paired across _EnterTree/_ExitTree
 * and OnStart/OnDestroy.
 */
using System.Collections.Generic;
using Steamworks;
using Godot;

[GlobalClass]
public partial class PauseMenuUIViewController : UIViewControllerBase, ILifecycleHandler {    
    private const uint SteamAppId = 0; // store app id placeholder

    [ExportGroup("Mappings"), Export]
    public PackedScene OptionsUiPrefab;
    [Export]
    public PackedScene PlayerVoiceUiPrefab;
    [Export]
    public Node PlayerVoiceUiRoot;
    [Export]
    public Button ContinueButton;
    [Export]
    public Button QuickRestartButton;
    [Export]
    public Button InviteButton;
    [Export]
    public Button WishlistButton;
    [Export]
    public Button KillSelfButton;
    [Export]
    public Button GoToParkButton;
    [Export]
    public Button MainMenuButton;
    [Export]
    public Button QuitGameButton;
    [Export]
    public Label VersionLabel;
    [Export]
    public Label NatLabel;
    
    /// <summary>
    /// Raised only when visibility actually changes (Show from hidden, Hide from visible), so
    /// repeated Show or Hide calls do not fire them again.
    /// </summary>
    public System.Action OnShow;
    public System.Action OnHide;
    
    /// <summary>
    /// Set in _EnterTree and not cleared here, so it points at the last instance to enter the tree.
    /// </summary>
    public static PauseMenuUIViewController Instance;
    
    /// <summary>
    /// The capacity of 4 is only a starting size. Entries can be freed nodes, which is why lookups
    /// check IsValid.
    /// </summary>
    private readonly List<PlayerVoiceUiController> _voiceUiControllers = new(4);
    
    /// <summary>
    /// Gates the button handlers and OnUIUpdate. It starts false and becomes true in ViewDidAppear
    /// and Hide, so clicks before the view first appears are ignored.
    /// </summary>
    private bool _isInputEnabled;

    private OptionsUIViewController _optionsViewController;
    
    #region Godot Lifecycle
    /// <summary>
    /// Each handler added here is removed in _ExitTree. Dropping one removal would leave the event
    /// calling into a node that has left the tree.
    /// </summary>
    public override void _EnterTree() {
        base._EnterTree();

        Instance = this;
        
        // Register event handlers
        SteamFriends.OnGameOverlayActivated += SteamFriendsOnOnGameOverlayActivated;
        InputManager.OnCurrentControllerConnectionChanged += OnCurrentControllerConnectionChanged;
        
        PlayerManager.OnPlayerJoined += OnPlayerJoined;
        PlayerManager.OnPlayerLeft += OnPlayerLeft;
    }

    /// <summary>
    /// Reads LevelManager.Instance directly, so the level manager must exist by the time OnStart
    /// runs.
    /// </summary>
    public void OnStart() {
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }
    
    public void OnDestroy() {
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }

    /// <summary>
    /// Closes any visible dialog before the menu, so neither carries over into the newly loaded
    /// level.
    /// </summary>
    private void OnPostLevelLoad() {
        if (DialogUIViewController.Instance.IsValid() && DialogUIViewController.Instance.IsVisible()) {
            DialogUIViewController.Instance.Hide();
        }
        Hide();
    }

    public override void _Ready() {
        base._Ready();

        VersionLabel.Text = $"{RenderingServer.GetCurrentRenderingDriverName()} | {Game.Version.GetVersion()}";
        ContinueButton.GrabFocus();
        
        // The wishlist button is freed as soon as the menu is ready, so it never shows.
        if (WishlistButton.IsValid()) {
            WishlistButton.QueueFree();
        }
        
        // The label is written only for NAT types other than NotSupported and Open, so it keeps
        // its scene text otherwise. The callback checks that the label is still valid before
        // writing to it.
        Network.ConnectionManager?.UpdateNatType(natType => {
            if (natType != NetworkNatType.NotSupported && natType != NetworkNatType.Open) {
                if (NatLabel.IsValid()) {
                    NatLabel.Text = $"NAT: {natType}";
                }
            }
        });
    }

    public override void ViewDidAppear() {
        base.ViewDidAppear();
        
        _isInputEnabled = true;

        // Outside the hub, Speedrun mode shows quick restart, and the --QuickRestart argument
        // forces it on in any mode. In the hub, or with no world or mode, it is hidden.
        var currentMode = GameModeManager.Instance.GetCurrentMode();
        if (currentMode.IsValid() && WorldEntity.Instance.IsValid() && !WorldEntity.Instance.IsHub) {
            QuickRestartButton.Visible = currentMode.ModeType == GameModeType.Speedrun;
            if (SystemArguments.HasFlag("--QuickRestart")) {
                QuickRestartButton.Visible = true;
            }
        } else {
            QuickRestartButton.Visible = false;
        }
    }

    public override void _ExitTree() {
        base._ExitTree();
            
        // Un-register event handlers
        SteamFriends.OnGameOverlayActivated -= SteamFriendsOnOnGameOverlayActivated;
        InputManager.OnCurrentControllerConnectionChanged -= OnCurrentControllerConnectionChanged;
        
        PlayerManager.OnPlayerJoined -= OnPlayerJoined;
        PlayerManager.OnPlayerLeft -= OnPlayerLeft;
    }
    #endregion

    #region Callbacks

    /// <summary>
    /// Only an opening overlay while the cursor is hidden, meaning during play, opens the menu.
    /// Closing the overlay never hides it.
    /// </summary>
    private void SteamFriendsOnOnGameOverlayActivated(bool open) {
        // UI cursor mode persists after overlay closes, so only handle when error
        if (InputManager.IsCursorVisible) {
            return;
        }
        
        if (open) {
            Show();
        }
    }

    /// <summary>
    /// Losing the controller pauses the game. Reconnecting leaves the menu open.
    /// </summary>
    private void OnCurrentControllerConnectionChanged(bool connected) {
        if (!connected) {
            Show();
        }        
    }
    
    private void OnPlayerJoined(Player player) {
        CreateVoiceUiController(player.LobbyMember);
    }

    private void OnPlayerLeft(Player player) {
        DestroyVoiceUiController(player.LobbyMember);
    }
    
    public override void OnUIUpdate(double delta) {
        base.OnUIUpdate(delta);
        
        // Keys are handled only while the cursor is shown, input is enabled and the node is still
        // valid.
        if (!InputManager.IsCursorVisible || !_isInputEnabled || !this.IsValid()) {
            return;
        }
        
        // Use job system to force additional frame delay as workaround
        // for click-through issue with other UI elements below.
        // https://github.com/godotengine/godot/issues/47497
        
        if (Input.IsActionJustPressed(InputActions.TogglePauseMenu)) {
            WaitFrameJob.Create(_ => {
                Hide();
            });
        }
        // Cancel marks the input handled inside the delayed job, then goes through the continue
        // handler, so it obeys the same _isInputEnabled gate.
        if (Input.IsActionJustPressed(InputActions.UiCancel)) {
            WaitFrameJob.Create(_ => {
                GetViewport().SetInputAsHandled();
                OnContinueButtonClicked();
            }); 
        }
    }
    
    #endregion

    /// <summary>
    /// Shows the pause menu.
    /// </summary>
    public override void Show() {
        // Setup runs only on the change from hidden to visible. base.Show is called either way.
        if (!IsVisible()) {
            InviteButton.SetVisible(Network.LobbyManager != null && Network.LobbyManager.IsSupportingOverlay());
            KillSelfButton.Visible = !IsRespawnButtonDisabled();
            // A disabled button gets FocusMode None so keyboard or controller navigation cannot
            // land on it. Authority over the level's network component is required.
            GoToParkButton.Disabled = !LevelManager.Instance.IsValid() || !LevelManager.Instance.NetworkComponent.HasAuthority();
            GoToParkButton.FocusMode = GoToParkButton.Disabled ? Control.FocusModeEnum.None : Control.FocusModeEnum.All;
            
            if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub) {
                GoToParkButton.Visible = false;
            } else {
                GoToParkButton.Visible = true;   
            }
                
            // Runs on every open, so rows for members who joined earlier are created or rebound
            // then.
            EnsureVoiceUiControllersExist();
            
            if (Player.LocalPlayer.IsValid()) {
                Player.LocalPlayer.SetPauseMode(true);
            }
            
            ContinueButton.GrabFocus();
            // Paired with ReleaseShowCursor(this) in Hide. Both pass this, so the request is tied
            // to this menu.
            InputManager.Instance.RequestShowCursor(this);
            OnShow?.Invoke();
        }
        
        base.Show();
    }

    public override void Hide() {
        if (IsVisible()) {
            if (Player.LocalPlayer.IsValid()) {
                Player.LocalPlayer.SetPauseMode(false);   
            }
            // Re-enables input so the next opening accepts clicks.
            _isInputEnabled = true;
            InputManager.Instance.ReleaseShowCursor(this);
            OnHide?.Invoke();
        }
        base.Hide();
    }

    private void EnsureVoiceUiControllersExist() {
        if (Network.LobbyManager != null && Network.LobbyManager.IsSupportingMultiplayer()) {
            // Ensure local player is first in the list
            CreateVoiceUiController(Network.LobbyManager.LocalLobbyMember);
            
            // Create UI controllers for all other members
            foreach (var lobbyMember in Network.LobbyManager.LobbyMembers) {
                if (lobbyMember != null && !lobbyMember.IsLocal) {
                    CreateVoiceUiController(lobbyMember);
                }
            }
        }
    }
    
    /// <summary>
    /// Returns without a row when multiplayer is unsupported, the root is invalid, the member is
    /// null, or the voice player is not a valid NetworkVoicePlayerComponent. The as cast gives null
    /// for other types. An existing row is reused and rebound, so repeat calls do not duplicate it.
    /// </summary>
    private void CreateVoiceUiController(INetworkLobbyMember member) {
        if (!Network.LobbyManager.IsSupportingMultiplayer() 
            || !PlayerVoiceUiRoot.IsValid()
            || member == null) {
            return;
        }
        
        var voiceComponent = Network.VoiceManager.GetVoicePlayer(member.Index) as NetworkVoicePlayerComponent;
        if (!voiceComponent.IsValid()) {
            return;
        }
        
        var controller = GetVoiceUiController(member);
        if (!controller.IsValid()) {
            controller = PlayerVoiceUiPrefab.Instantiate<PlayerVoiceUiController>();
            PlayerVoiceUiRoot.AddChild(controller);
            _voiceUiControllers.Add(controller);
        }
            
        controller.SetVoiceComponent(voiceComponent, member);
    }
    
    private void DestroyVoiceUiController(INetworkLobbyMember member) {
        if (!Network.LobbyManager.IsSupportingMultiplayer()) {
            return;
        }
        
        var controller = GetVoiceUiController(member);
        if (controller.IsValid()) {
            // Removed from the list before QueueFree, since the node lingers until the frame ends.
            _voiceUiControllers.Remove(controller);
            controller.QueueFree();
        }
    }
    
    /// <summary>
    /// Linear search comparing each row's owner index with the member index. The first valid match
    /// wins, and null comes back for a null member or no match.
    /// </summary>
    private PlayerVoiceUiController GetVoiceUiController(INetworkLobbyMember member) {
        if (member == null) {
            return null;
        }
        
        foreach (var controller in _voiceUiControllers) {
            if (controller.IsValid() && controller.PlayerComponent.GetOwnerIndex() == member.Index) {
                return controller;
            }
        }
        return null;
    }
    
    #region Signal Callbacks
    private void OnGoToParkClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        // Hide is passed to the dialog as its callback, so the menu stays open until the dialog
        // calls it.
        DialogHelper.ShowBackToParkDialog(Hide);
    }

    private void OnContinueButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        Hide();
    }

    private void OnQuickRestartButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;
        
        // Hiding first clears the local player's pause mode and releases the cursor before the
        // restart begins.
        Hide();
        GameController.Instance.QuickRestart();
    }

    private void OnShowInviteOverlayButtonClicked() {
        Network.LobbyManager?.ShowInviteOverlay();
    }

    private void OnOptionsButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        if (OptionsUiPrefab.IsValid()) {
            // Each press creates a new options view under RootLayer, and the field keeps only the
            // latest one.
            _optionsViewController = OptionsUiPrefab.Instantiate<OptionsUIViewController>();
            RootLayer.AddChild(_optionsViewController);
        }
        _optionsViewController.Show();
    }

    private void OnDiscordButtonClicked() {
        // Picks one of two invite links depending on BuildHelper.IsValid().
        if (BuildHelper.IsValid()) {
            OS.ShellOpen("discord://-/invite/examplePlaytest");
        } else {
            OS.ShellOpen("discord://-/invite/exampleCommunity");
        }
    }
        
    private void OnBackToMainMenuButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        DialogHelper.ShowBackToMainMenuDialog();
    }

    private void OnQuitButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        DialogHelper.ShowQuitGameDialog();
    }

    private void OnKillSelfButtonClicked() {
        if (!_isInputEnabled) return;
        _isInputEnabled = true;

        Hide();

        // The respawn condition is checked again at click time because the player may have died or
        // left since the menu opened. When it allows, a fixed 250 damage is applied.
        if (!IsRespawnButtonDisabled()) {
            Player.LocalPlayer.HitPointsComponent.TakeDamage(250);   
        }
    }
    
    private void OnWishlistButtonClicked() {
        if (Steam.OpenSteamWishlistOverlay(SteamAppId)) {
            Analytics.Track("OpenSteamWishlistOverlay");    
        }
    }
    
    private void OnSteamVoiceSettingsButtonPressed() {
        if (SteamVoiceSettingsHelper.Instance.IsValid()) {
            SteamVoiceSettingsHelper.Instance.OpenSteamVoiceSettings();
        }
    }
    
    /// <summary>
    /// True when there is no world, the world is the hub, there is no local player, or the local
    /// player is already dead. For example, a living player in a level yields false and the button
    /// shows.
    /// </summary>
    private static bool IsRespawnButtonDisabled() {
        return !WorldEntity.Instance.IsValid()
               || WorldEntity.Instance.IsHub
               || !Player.LocalPlayer.IsValid()
               || Player.LocalPlayer.DeathComponent.IsDead();
    }
    #endregion

    #region ILifecyleManager
    /// <summary>
    /// Forwards engine notifications to the shared lifecycle handling. GetUpdateType reports None,
    /// so no per-frame update type is requested.
    /// </summary>
    public override void _Notification(int what) => 
        this.ProcessNotification(what);

    public LifecycleUpdateType GetUpdateType() => 
        LifecycleUpdateType.None;
    #endregion
}
