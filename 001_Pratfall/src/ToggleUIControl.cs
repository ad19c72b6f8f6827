/*
 * Cycles a button through a list of string values, wrapping at both ends, and reports the chosen
 * index through OnValueChanged. OnUIUpdate is called from outside on each UI update. It steps the
 * value on the accept action while the control has focus, shows a highlight when focus changes and
 * swaps the gamepad and keyboard hint controls by the last input source. A marker shows whenever
 * the current index differs from the default set by SetDefaultValue.
 */
using System;
using Godot;

[GlobalClass]
public partial class ToggleUIControl : UIControlBase
{
    [ExportGroup("Mappings")]
    [Export]
    public Label Title;
    [Export]
    public Button ButtonToggle;
    [Export]
    public Control BackgroundRect;
    [Export]
    public Control ChangeControl;
    [Export]
    public Button ResetButton;
    [Export]
    public Control ShowGamepadControl;
    [Export]
    public Control ShowKeyboardControl;
    
    [ExportGroup("Settings")]
    [Export]
    public Godot.Collections.Array<string> Values;
    [Export]
    public bool ShowChangedRect = true;
    
    public Action<int> OnValueChanged;
    
    
    private int _currentIndex;
    private int _defaultValue;
    private bool _hadFocusLastFrame;

    private Control.FocusModeEnum _buttonToggleFocusMode;

    private InputSource _lastInputSource;

    public override void _Ready()
    {
        base._Ready();
        _buttonToggleFocusMode = ButtonToggle.FocusMode;
        // Hovering with the mouse moves focus here, so mouse users get the same focus-driven
        // highlight and accept handling.
        ButtonToggle.MouseEntered += GrabFocus;

        UpdateInputChange();
    }

    public void OnUIUpdate(double delta)
    {
        if (!IsEnabled)
            return;
        
        var hasFocus = HasFocus();
        // Accept only acts while this control holds focus, so a press steps only the focused
        // toggle.
        if (hasFocus && Input.IsActionJustPressed(InputActions.UiAccept))
        {
            OnButtonTogglePressed();
            UISoundManager.Instance.Play(UISoundType.Click);
        }
        
        // The highlight is only touched when focus changes, not on every update.
        if (hasFocus != _hadFocusLastFrame)
        {
            if (hasFocus)
            {
                BackgroundRect.Visible = true;
            }
            else
            {
                BackgroundRect.Visible = false;
            }
        }
        
        _hadFocusLastFrame = hasFocus;

        UpdateInputChange();
    }

    public void UpdateInputChange()
    {
        var inputSource = InputManager.LastInputSource;

        if (inputSource == _lastInputSource)
            return;

        if (InputManager.IsInputSourceGamepad(inputSource))
        {
            ShowKeyboardControl.Visible = false;
            ShowGamepadControl.Visible = true;
        }

        if (InputManager.IsInputSourceKeyboardOrMouse(inputSource))
        {
            ShowGamepadControl.Visible = false;;
            ShowKeyboardControl.Visible = true;
        }
    }

    public void SetValues(Godot.Collections.Array<string> values)
    {
        Values = values;
        // Re-applies the current index to the new list without raising OnValueChanged, and wraps
        // it if it now falls outside the list.
        SetCurrentValue(_currentIndex, false);
    }

    public void SetCurrentValue(int index, bool sendNotification = true)
    {
        if (Values == null)
            return;
        
        _currentIndex = index;
        // Any negative index becomes the last entry and any index at or past Count becomes 0, so
        // with three values -1 gives 2 and 3 gives 0.
        if (_currentIndex < 0)
            _currentIndex = Values.Count - 1;
        else if(_currentIndex >= Values.Count)
            _currentIndex = 0;

        // The button shows its pressed state only while index 1 is selected.
        ButtonToggle.ToggleMode = (_currentIndex == 1);
        ButtonToggle.ButtonPressed = (_currentIndex == 1);
        ButtonToggle.Text = Values[_currentIndex];

        UpdateChangedRect();
        if (sendNotification) OnValueChanged?.Invoke(_currentIndex);
    }

    public void SetDefaultValue(int defaultValue)
    {
        _defaultValue = defaultValue;
        UpdateChangedRect();
    }

    public override void ApplyDefaultValue() => SetCurrentValue(_defaultValue);
    
    /// <summary>
    /// Steps backwards through the list, so with two values index 0 goes to -1 and wraps to 1.
    /// </summary>
    public void OnButtonTogglePressed() => SetCurrentValue(_currentIndex - 1);

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);
        
        ResetButton.Disabled = !enabled;
        ResetButton.FocusMode = enabled ? FocusModeEnum.All : FocusModeEnum.None;
        ButtonToggle.Disabled = !enabled;
        // Restores the focus mode captured in _Ready instead of forcing All.
        ButtonToggle.FocusMode = enabled ? _buttonToggleFocusMode : FocusModeEnum.None;
    }
    
    private void UpdateChangedRect()
    {
        ChangeControl.Visible = (ShowChangedRect && _currentIndex != _defaultValue);
    }
}
