/*
 * A popup for acting on one lobby member. Show(member, player) stores both, shows the view, fills
 * in the name, focuses Cancel and decides which buttons appear. The cursor is requested while the
 * view is shown and released when it disappears. Block and unblock ask for confirmation and
 * refresh the buttons after a yes. The cancel action hides the view one frame later.
 */
using Godot;
using Steamworks;

[GlobalClass]
public partial class ManagePlayerUIViewController : UIViewControllerBase
{
    /// <summary>
    /// Set in _Ready, so it points at whichever instance became ready last.
    /// </summary>
    public static ManagePlayerUIViewController Instance = null;

    [ExportGroup("Mappings")]
    [Export] public Label PlayerNameLabel = null;
    [Export] public Button OpenProfileButton = null;
    [Export] public Button BlockButton = null;
    [Export] public Button UnblockButton = null;
    [Export] public Button ReportButton = null;
    [Export] public Button CancelButton = null;
    
    /// <summary>
    /// Both fields are set only by Show(member, player), and the button handlers read them, so that
    /// call must come first.
    /// </summary>
    private NetworkLobbyMember _lobbyMember = null;
    private Player _player = null;
    
    public override void _Ready()
    {
        base._Ready();
        Instance = this;
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
        InputManager.Instance.RequestShowCursor(this);
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();
        InputManager.Instance.ReleaseShowCursor(this);
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);
        if (!IsVisible()) return;

        if (inputEvent.IsActionPressed(InputActions.UiCancel))
        {
            // The input is marked handled during this event; hiding is deferred by one frame. The
            // callback checks that the node still exists, since it may be freed during the wait.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(_ =>
            {
                if (!this.IsValid()) return;
                Hide();
            }, 1);
        }
    }

    public override bool ShowAsOverlay()
    {
        return false;
    }
    
    public void Show(NetworkLobbyMember lobbyMember, Player player)
    {
        _lobbyMember = lobbyMember;
        _player = player;
        Show();

        PlayerNameLabel.Text = _player.GetPlayerName();
        // Focus goes to Cancel before UpdateButtons runs, because Cancel is the one button that
        // UpdateButtons never hides.
        if (CancelButton.IsVisible()) CancelButton.GrabFocus();

        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // OpenProfileButton
        if (_player.IsValid())
        {
            // The profile button needs platform overlay support and a valid member user on the
            // same platform as the local one.
            OpenProfileButton.Visible = Game.Platform.IsSupportingUserOverlay()
                                        && _lobbyMember.User.IsValid()
                                        && _lobbyMember.User.IsSamePlatform();
        }
        else
        {
            OpenProfileButton.Visible = false;
        }
        
        // BlockButton/UnblockButton
        if (LocalBlockListManager.IsPlayerBlocked(_lobbyMember.GetLobbyMemberId()))
        {
            BlockButton.Visible = false;
            UnblockButton.Visible = true;
        }
        else
        {
            BlockButton.Visible = true;
            UnblockButton.Visible = false;
        }
        
        // ReportButton
        ReportButton.Visible = Network.LobbyManager.IsSupportingPlayerReporting();
        
        // When the game is not running on a console, this check hides Block, Unblock and Report,
        // whatever the checks above decided.
        if (!Game.IsRunningOnConsole)
        {
            BlockButton.Visible = false;
            UnblockButton.Visible = false;
            ReportButton.Visible = false;
        }
    }
    
    private void OnBlockButtonClicked()
    {
        DialogUIShowOptions options = new DialogUIShowOptions
        {
            Title = Localization.BlockTitleText,
            Message = Localization.BlockPlayerText,
            OkButtonText = Localization.DialogYesText,
            CancelButtonText = Localization.DialogCancelText
        };
        DialogUIViewController.Instance.Show(options, response =>
        {
            // The answer comes later, so the player is checked again before it is blocked under
            // its current name.
            if (response && _player.IsValid())
            {
                // After a block, UpdateButtons swaps Block for Unblock.
                LocalBlockListManager.BlockPlayer(_lobbyMember.User.Platform, _lobbyMember, _player.GetPlayerName());
                UpdateButtons();
            }
        });
    }

    private void OnUnblockButtonClicked()
    {
        DialogUIShowOptions options = new DialogUIShowOptions
        {
            Title = Localization.UnblockTitleText,
            Message = Localization.UnblockPlayerText,
            OkButtonText = Localization.DialogYesText,
            CancelButtonText = Localization.DialogCancelText
        };
        DialogUIViewController.Instance.Show(options, response =>
        {
            // The unblock uses the same lobby member id that UpdateButtons looks up, so the
            // buttons swap back after refreshing.
            if (response && _player.IsValid() && _lobbyMember != null)
            {
                LocalBlockListManager.UnblockPlayer(_lobbyMember.GetLobbyMemberId());
                UpdateButtons();
            }
        });
    }

    private void OnReportButtonPressed()
    {
        // Passes only the lobby member and leaves this view as it is.
        ReportPlayerUIViewController.Instance.Show(_lobbyMember);
    }

    private void OnCancelButtonClicked()
    {
        Hide();
    }

    private void OnOpenProfileButtonPressed()
    {
        Game.Platform.ShowUserOverlay(_lobbyMember.User);
    }

}
