/*
 * Runs the screen where the local player types a comment and reports a lobby member. Show(member)
 * stores the target, clears the text and disables Send. Each frame, OnUIUpdate updates the Send
 * button, handles cancel and opens the platform virtual keyboard. Sending passes the trimmed text
 * to EosLobbyManager.ReportPlayer and then hides the screen.
 */
using Godot;

/// <summary>
/// Controller for the "Report Player" UI screen, which allows players to submit
/// reports about other players in the lobby with custom comments. Handles UI
/// visibility, report submission, and input routing.
/// </summary>
[GlobalClass]
public partial class ReportPlayerUIViewController : UIViewControllerBase, ILifecycleHandler
{
    public static ReportPlayerUIViewController Instance;

    [Export] public TextEdit Text;
    [Export] public Button SendButton;

    /// <summary>
    /// Set by Show(member) and read by OnSendButtonClicked, so Send reports whoever the screen was
    /// last opened for.
    /// </summary>
    NetworkLobbyMember _member;

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        if (!InputManager.IsCursorVisible || !this.IsValid())
        {
            return;
        }

        // Whitespace-only input such as "   " trims to length 0, which keeps Send disabled.
        SendButton.Disabled = Text.Text.Trim().Length == 0;

        if (Input.IsActionJustPressed(InputActions.UiCancel))
        {
            // Hiding waits one frame and re-checks validity; SetInputAsHandled therefore runs
            // inside the job, not during the frame the cancel was pressed.
            WaitFrameJob.Create(_ =>
            {
                if (!this.IsValid())
                {
                    return;
                }

                GetViewport().SetInputAsHandled();
                Hide();
            });
        }

        if (Game.Platform.IsSupportingVirtualKeyboard() && Text.HasFocus() && Input.IsActionJustPressed(InputActions.UiAccept))
        {
            // A null result leaves the field unchanged.
            Game.Platform.ShowVirtualKeyboard(Localization.JoinUITextFieldText, Text.Text, maxLength: 512, text =>
            {
                if (text != null && this.IsValid())
                {
                    Text.SetText(text);
                }
            });
        }
    }

    public void Show(NetworkLobbyMember member)
    {
        _member = member;

        SendButton.Disabled = true;
        Text.Text = "";

        // The pause and cursor request happen only when going from hidden to shown, and Hide
        // releases them only when visible, so they stay paired.
        if (!IsVisible())
        {
            if (Player.LocalPlayer.IsValid())
            {
                Player.LocalPlayer.SetPauseMode(true);
            }

            InputManager.Instance.RequestShowCursor(this);
        }

        base.Show();
    }

    public override void Hide()
    {
        if (IsVisible())
        {
            if (Player.LocalPlayer.IsValid())
            {
                Player.LocalPlayer.SetPauseMode(false);
            }

            InputManager.Instance.ReleaseShowCursor(this);
        }

        base.Hide();
    }

    void OnCancelButtonClicked()
    {
        Hide();
    }

    void OnSendButtonClicked()
    {
        EosLobbyManager.ReportPlayer(_member, Text.Text.Trim(), null);
        Hide();
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
