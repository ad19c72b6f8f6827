/*
 * Waits for the next keyboard or gamepad event that matches the requested input type and passes it
 * to a one-shot callback. Show sets the type and labels, moves focus to a dummy control and arms
 * the callback last. _Input hides the view and reports (true, event) on the first matching event.
 * Cancelling reports (false, null). The cursor is requested while the view is visible.
 */
using System;
using Godot;
using Godot.Bridge;

/// <summary>
/// Represents a UI view controller for prompting listening for input.
/// </summary>
[GlobalClass]
public partial class ListenInputUIViewController : UIViewControllerBase
{
    public static ListenInputUIViewController Instance;

    // NODE MAPPINGS

    [Export]
    public Label TitleLabel;
    [Export]
    public Label MessageLabel;
    [Export]
    public Button CancelButton;
    [Export]
    public Control DummyFocusControl;

    // PRIVATE

    private InputType _inputType;
    /// <summary>
    /// While this is null, _Input ignores every event; a non-null value means the view is
    /// listening.
    /// </summary>
    private Action<bool, InputEvent> _onComplete;

    // GODOT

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

        // Listen-cancel events are excluded, so the cancel input can never be captured as the
        // result.
        if (_onComplete != null && !inputEvent.IsAction(InputActions.UiListenCancel))
        {
            if (_inputType == InputType.KeyboardAndMouse && InputSettingsHelper.IsKeyboardEvent(inputEvent))
            {
                Hide();
                _onComplete?.Invoke(true, inputEvent);
                _onComplete = null;
                // Marked handled so the captured input does not also reach other nodes.
                GetViewport().SetInputAsHandled();
            }

            if (_inputType == InputType.Gamepad && InputSettingsHelper.IsGamepadEvent(inputEvent))
            {
                // Axis motion below 0.8 in magnitude is skipped. For example, a resting value of
                // 0.3 is ignored, while a push to -0.9 is captured.
                if (inputEvent is InputEventJoypadMotion joypadMotion && Mathf.Abs(joypadMotion.AxisValue) < 0.8f)
                {
                    return;
                }

                Hide();
                _onComplete?.Invoke(true, inputEvent);
                _onComplete = null;
                GetViewport().SetInputAsHandled();
            }
        }
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        // While the cursor is hidden, listen-cancel releases are not handled here.
        if (!InputManager.IsCursorVisible)
        {
            return;
        }

        if (Input.IsActionJustReleased(InputActions.UiListenCancel))
        {
            OnCancelButtonClicked();
        }
    }

    // INTERFACE

    public void Show(InputType inputType, string title, string description, string cancelText, Action<bool, InputEvent> onComplete)
    {
        Show();

        _inputType = inputType;
        TitleLabel.Text = title;
        MessageLabel.Text = description;
        CancelButton.Text = cancelText;

        // Focus moves to the dummy control rather than to CancelButton.
        DummyFocusControl.GrabFocus();

        // Assigned last, so _Input captures nothing until every label is set.
        _onComplete = onComplete;
    }

    public void OnCancelButtonClicked()
    {
        Hide();

        // A null event signals that nothing was captured.
        _onComplete?.Invoke(false, null);
        _onComplete = null;
    }
}
