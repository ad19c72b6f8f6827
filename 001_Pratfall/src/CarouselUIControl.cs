/*
 * A settings control that cycles through a list of strings, moving left or right with wraparound,
 * and reports the chosen index through OnValueChanged. OnUIUpdate reads left and right input only
 * while the control has focus. It shows the background when focus arrives and hides it when focus
 * leaves, then calls UpdateInputChange to show either the gamepad or the keyboard hint.
 * ChangeControl marks when the current index differs from the default index. SetEnabled relies on
 * the button focus modes cached in _Ready.
 */
using System;
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class CarouselUIControl : UIControlBase
{
    [ExportGroup("Mappings")] 
    [Export] public Label Title;
    [Export] public Label Value;
    [Export] public Button ButtonLeft;
    [Export] public Button ButtonRight;
    [Export] public Control BackgroundRect;
    [Export] public Control ChangeControl;
    [Export] public Control ShowGamepadControl;
    [Export] public Control ShowKeyboardControl;
    
    [ExportGroup("Settings")]
    [Export] public Array<string> Values; 
    [Export] public bool ShowChangedRect = true;
    
    public Action<int> OnValueChanged;

    /// <summary>
    /// Index into Values; SetCurrentValue keeps it in range by wrapping it to the other end.
    /// </summary>
    private int _currentIndex;
    /// <summary>
    /// Holds an index, not a string; UpdateChangedRect and ApplyDefaultValue compare it with
    /// _currentIndex.
    /// </summary>
    private int _defaultValue;
    private bool _hadFocusLastFrame;
    /// <summary>
    /// Cached in _Ready so SetEnabled can restore each button's own focus mode after setting it to
    /// None.
    /// </summary>
    private Control.FocusModeEnum _buttonLeftFocusMode;
    private Control.FocusModeEnum _buttonRightFocusMode;
    /// <summary>
    /// The hint controls are only switched when the input source differs from this cached value.
    /// </summary>
    private InputSource _lastInputSource;
    
    public override void _Ready()
    {
        base._Ready();
        _buttonLeftFocusMode = ButtonLeft.FocusMode;
        _buttonRightFocusMode = ButtonRight.FocusMode;
        // Hovering a button or the value text moves focus to this control, so the left and right
        // input in OnUIUpdate then applies to it.
        ButtonLeft.MouseEntered += GrabFocus;
        ButtonRight.MouseEntered += GrabFocus;
        Value.MouseEntered += GrabFocus;
        UpdateInputChange();
    }

    public void OnUIUpdate(double delta)
    {
        if (!IsEnabled)
            return;
        var hasFocus = HasFocus();
        if (hasFocus)
        {
            if (Input.IsActionJustPressed(InputActions.UiLeft, false))
            {
                OnButtonLeftPressed();
                UISoundManager.Instance.Play(UISoundType.Click);
            }

            if (Input.IsActionJustPressed(InputActions.UiRight, false))
            {
                OnButtonRightPressed();
                UISoundManager.Instance.Play(UISoundType.Click);
            }
        }

        // The background changes only when focus changes, not on every update.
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
        if (inputSource != _lastInputSource)
        {
            if (InputManager.IsInputSourceGamepad(inputSource))
            {
                ShowKeyboardControl.Visible = false;
                ShowGamepadControl.Visible = true;
            }

            if (InputManager.IsInputSourceKeyboardOrMouse(inputSource))
            {
                ShowGamepadControl.Visible = false;
                ShowKeyboardControl.Visible = true;
            }

            _lastInputSource = inputSource;
        }
    }
    
    public void SetValues(Array<string> values)
    {
        Values = values;
        // Re-applies the current index to the new list, wrapping it if the list is shorter,
        // without firing OnValueChanged.
        SetCurrentValue(_currentIndex, false);
    }
    public void SetCurrentValue(int index, bool sendNotification = true)
    {
        if (Values == null)
            return;
        _currentIndex = index;
        // The wrap covers only one step past either end: with 3 values, -1 becomes 2 and 3 becomes
        // 0, but -5 also becomes 2 and 10 becomes 0.
        if (_currentIndex < 0)
        {
            _currentIndex = Values.Count - 1;
        }
        else if (_currentIndex >= Values.Count)
        {
            _currentIndex = 0;
        }
        Value.Text = Values[_currentIndex];
        UpdateChangedRect();
        // SetValues passes false here, so replacing the list does not raise OnValueChanged.
        if (sendNotification)
            OnValueChanged?.Invoke(_currentIndex);
    }
    public void SetDefaultValue(int defaultValue)
    {
        _defaultValue = defaultValue;
        UpdateChangedRect();
    }
    
    public override void ApplyDefaultValue()
    {
        SetCurrentValue(_defaultValue);
    }

    public void OnButtonLeftPressed()
    {
        SetCurrentValue(_currentIndex - 1);
    }
    public void OnButtonRightPressed()
    {
        SetCurrentValue(_currentIndex + 1);
    }

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);
        ButtonLeft.Disabled = !enabled;
        // With FocusMode None, focus navigation skips the disabled buttons.
        ButtonLeft.FocusMode = enabled ? _buttonLeftFocusMode : Control.FocusModeEnum.None;
        ButtonRight.Disabled = !enabled;
        ButtonRight.FocusMode = enabled ? _buttonRightFocusMode : Control.FocusModeEnum.None;
    }

    private void UpdateChangedRect()
    {
        // Stays hidden whenever ShowChangedRect is false, whatever the index.
        ChangeControl.Visible = ShowChangedRect && _currentIndex != _defaultValue;
    }
}
