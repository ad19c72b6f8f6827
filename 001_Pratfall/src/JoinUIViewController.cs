/*
 * Runs a join screen that reads a room code from a text field and hands a sanitized form of it to
 * the main menu's JoinSession. An open/closed flag for the Steam overlay is kept from an event
 * that is subscribed in _EnterTree and removed in _ExitTree. That flag blocks both the cancel
 * action and the back button while the overlay is up. On each UI update with the cursor visible, a
 * cancel press hides the view one frame later. On platforms with a virtual keyboard, an accept
 * press in the room field opens a keyboard seeded with the current text.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass]
public partial class JoinUIViewController : UIViewControllerBase, ILifecycleHandler
{
    [Export] public LineEdit RoomNameLineEdit;
    [Export] public Control[] FriendsListControls;
    [Export] public Button JoinButton;
    [Export] public Control BackButtonPanelRoot;
    
    /// <summary>
    /// Only the overlay event changes this, so it stays false until that event first fires.
    /// </summary>
    private bool _isOverlayOpen = false;

    public override void _EnterTree()
    {
        base._EnterTree();
        Steamworks.SteamFriends.OnGameOverlayActivated += SteamFriendsOnOnGameOverlayActivated;
    }
    
    public override void _Ready()
    {
        base._Ready();
        // With no friends list, those controls are hidden and default focus moves to the join
        // button, so focus does not start on a hidden control.
        if (!Game.Platform.IsSupportingFriendsList())
        {
            foreach (var control in FriendsListControls)
            {
                control.Visible = false;
            }
            DefaultFocusControl = JoinButton;
        }
    }
    
    public override void _ExitTree()
    {
        base._ExitTree();
        // Removing the handler pairs with the subscription in _EnterTree, so the static event no
        // longer calls into this node after it leaves the tree.
        Steamworks.SteamFriends.OnGameOverlayActivated -= SteamFriendsOnOnGameOverlayActivated;
    }
    
    private void SteamFriendsOnOnGameOverlayActivated(bool open)
    {
        _isOverlayOpen = open;
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);
        var isCursorVisible = InputManager.IsCursorVisible;
        if (!isCursorVisible || !this.IsValid()) return;
        
        // prevent closing the UI if the Steam overlay is open
        if (Input.IsActionJustPressed(InputActions.UiCancel) && !_isOverlayOpen)
        {
            // Hiding waits one frame, so the callback rechecks validity in case the node was freed
            // in between, then marks the input handled before hiding.
            WaitFrameJob.Create(_ =>
            {
                if (!this.IsValid()) return;
                GetViewport().SetInputAsHandled();
                Hide();
            });
        }
        
        if(Game.Platform.IsSupportingVirtualKeyboard() 
           && RoomNameLineEdit.HasFocus() 
           && Input.IsActionJustPressed(InputActions.UiAccept))
        {
            Game.Platform.ShowVirtualKeyboard(Localization.JoinUITextFieldText, RoomNameLineEdit.Text, 125, text =>
            {
                // A null result leaves the field's text unchanged.
                if (text != null && this.IsValid())
                {
                    RoomNameLineEdit.SetText(text);
                }
            });
        }
    }

    private void OnOpenFriendsListButtonClicked()
    {
        Steam.OpenSteamFriendsListOverlay();
    }
    
    private void OnJoinButtonClicked()
    {
        if (MainMenuUIViewController.Instance.IsValid() && RoomNameLineEdit.IsValid())
        {
            var roomCode = RoomNameLineEdit.Text;
            // An empty code returns without calling JoinSession.
            if (string.IsNullOrEmpty(roomCode))
            {
                return;
            }
            
            // Sanitize room code for all backends
            var sanitizedRoomCode = NetworkHelper.SanitizeRoomCode(roomCode);
            
            MainMenuUIViewController.Instance.JoinSession(sanitizedRoomCode);
        }
    }
    
    private void OnBackButtonClicked()
    {
        // prevent closing the UI if the Steam overlay is open
        if (_isOverlayOpen)
        {
            return;
        }
        Hide();
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
}
