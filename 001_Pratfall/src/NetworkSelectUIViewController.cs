/*
 * Lets the user host a session on either the native or the EOS network backend through the main
 * menu controller. When the cursor is visible, each UI update sets the buttons' enabled state from
 * backend availability and shows the EOS error label when EOS is unavailable. A cancel press hides
 * the view one frame later. The _isLoading flag stops a second HostSession call after the first
 * click and is cleared each time the view appears.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
public partial class NetworkSelectUIViewController : UIViewControllerBase, ILifecycleHandler
{
    [Export] public Button NativeButton;
    [Export] public Button EosButton;
    [Export] public Label EosErrorLabel;
    private bool _isLoading = false;

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
        _isLoading = false;
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);
        var isCursorVisible = InputManager.IsCursorVisible;
        if (!isCursorVisible || !this.IsValid()) return;
        
        if (Input.IsActionJustPressed(InputActions.UiCancel))
        {
            WaitFrameJob.Create(_ =>
            {
                if (!this.IsValid()) return;
                GetViewport().SetInputAsHandled();
                Hide();
            });
        }
        
        // These availability checks sit after the early return, so the buttons and label only
        // refresh while the cursor is visible.
        NativeButton.Disabled = !Network.IsConnectionBackendAvailable(NetworkBackendType.Native);
        var isEosAvailable = Network.IsConnectionBackendAvailable(NetworkBackendType.Eos);
        EosButton.Disabled = !isEosAvailable;
        EosErrorLabel.Visible = !isEosAvailable;
    }
    
    private void OnNativeButtonClicked()
    {
        // Once a host request has gone out, further clicks on either button are ignored until
        // ViewDidAppear resets the flag.
        if (_isLoading) return;
        if (MainMenuUIViewController.Instance.IsValid())
        {
            _isLoading = true;
            MainMenuUIViewController.Instance.HostSession(NetworkBackendType.Native);
        }
    }
    
    private void OnEosButtonClicked()
    {
        if (_isLoading) return;
        if (MainMenuUIViewController.Instance.IsValid())
        {
            _isLoading = true;
            MainMenuUIViewController.Instance.HostSession(NetworkBackendType.Eos);
        }
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
}
