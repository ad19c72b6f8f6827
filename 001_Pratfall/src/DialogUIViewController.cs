/*
 * A confirmation dialog that fills its title, message, optional image and button texts from a
 * DialogUIShowOptions, then reports the user's choice through a one-shot callback. Show stores the
 * options and the callback. The OK and Cancel handlers pass true or false to that callback and
 * then clear it, so it fires at most once per Show. The cursor is requested when the view appears
 * and released when it disappears.
 */
using System;
using Godot;
using Godot.Bridge;

/// <summary>
/// Represents a UI view controller for a dialog box that prompts the user for OK/Cancel confirmation.
/// </summary>
[GlobalClass]
public partial class DialogUIViewController : UIViewControllerBase
{
    /// <summary>
    /// Assigned in _Ready, so it stays null until this node is ready; if several dialogs exist, the
    /// last one to become ready is kept.
    /// </summary>
    public static DialogUIViewController Instance;

    // NODE MAPPINGS

    [ExportGroup("Mappings")]
    [Export]
    public Label TitleLabel;
    [Export]
    public Label MessageLabel;
    [Export]
    public Button OkButton;
    [Export]
    public Button CancelButton;
    [Export]
    public TextureRect Texture;
    [Export]
    public Control TextureContainer;

    // PRIVATE

    private DialogUIShowOptions _options;
    /// <summary>
    /// Set at the end of Show and cleared after each OK or Cancel, so a repeated click cannot
    /// report a second result.
    /// </summary>
    private Action<bool> _onComplete;

    // GODOT

    public override void _Ready()
    {
        base._Ready();

        Instance = this;
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
        // Keyed on this controller and balanced by ReleaseShowCursor in ViewDidDisappear.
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

        // A hidden dialog ignores cancel presses, leaving them to other views.
        if (!IsVisible())
        {
            return;
        }

        if (inputEvent.IsActionPressed(InputActions.UiCancel))
        {
            // The cancel press is marked handled during this event and the dialog closes on the
            // next frame. Closing this way never invokes the completion callback.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(onComplete: _ =>
            {
                if (this.IsValid())
                {
                    Hide();
                }
            });
        }
    }

    // BASE

    public override bool ShowAsOverlay()
    {
        return false;
    }

    // INTERFACE

    public void Show(DialogUIShowOptions options, Action<bool> onComplete)
    {
        _options = options;
        Show();

        TitleLabel.Text = options.Title;
        MessageLabel.Text = options.Message;
        MessageLabel.Visible = !string.IsNullOrEmpty(options.Message);

        if (options.ShowTexture)
        {
            TextureContainer.Visible = true;
            Texture.Texture = options.Texture;
        }
        else
        {
            TextureContainer.Visible = false;
        }

        // Only null falls back to the localized default; an empty string yields an empty button
        // label.
        if (options.OkButtonText != null)
        {
            OkButton.Text = options.OkButtonText;
        }
        else
        {
            OkButton.Text = Localization.DialogOkText;
        }

        if (options.CancelButtonText != null)
        {
            CancelButton.Text = options.CancelButtonText;
        }
        else
        {
            CancelButton.Text = Localization.DialogCancelText;
        }

        CancelButton.Visible = !options.HideCancelButton;
        // Cancel takes focus whenever it is shown, so an immediate accept press picks Cancel; OK
        // gets focus only when Cancel is hidden.
        if (CancelButton.IsVisible())
        {
            CancelButton.GrabFocus();
        }
        else
        {
            OkButton.GrabFocus();
        }

        _onComplete = onComplete;
    }

    public void OnOkButtonClicked()
    {
        // With StayOpenOnOk the dialog stays visible, but the callback is still cleared, so later
        // OK clicks report nothing until the next Show.
        if (!_options.StayOpenOnOk)
        {
            Hide();
        }

        _onComplete?.Invoke(true);
        _onComplete = null;
    }

    public void OnCancelButtonClicked()
    {
        Hide();

        _onComplete?.Invoke(false);
        _onComplete = null;
    }
}
