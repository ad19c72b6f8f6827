/*
 * Shows a carousel that steps through a list of string values, with one colored segment per value
 * marking the current one. The arrow buttons and the UI left/right actions (read in OnUIUpdate
 * while focused) all move the index through SetCurrentValue. SetCurrentValue wraps the index,
 * recolors the segments, updates the label and the changed marker, and raises OnValueChanged.
 * SetValues rebuilds the segments, and SetEnabled toggles the buttons using focus modes captured
 * in _Ready.
 */
using Godot;
using System;

[GlobalClass]
public partial class CarouselSegmentUIControl : UIControlBase
{
    [ExportGroup("Mappings")]
    [Export] public Label Title;
    [Export] public Label Value;
    [Export] public Button ButtonLeft;
    [Export] public Button ButtonRight;
    [Export] public Control BackgroundRect;
    [Export] public Control ChangeControl;
    [Export] public Button ResetButton;
    [Export] public Control ShowGamepadControl;
    [Export] public Control ShowKeyboardControl;
    [Export] public Color ActiveSegmentColor;
    [Export] public Color InactiveSegmentColor;
    [Export] public Control SegmentParent;
    [Export] public TextureRect IconTitle;
    [Export] public TextureRect IconValue;


    [ExportGroup("Settings")]
    [Export] public Godot.Collections.Array<string> Values;
    [Export] public bool ShowChangedRect = true;

    /// <summary>
    /// Receives the new index after each notifying change; SetValues and SetCurrentValue with
    /// sendNotification false do not raise it.
    /// </summary>
    public Action<int> OnValueChanged;

    private Godot.Collections.Array<ColorRect> _segments = [];
    private int _currentIndex = 0;
    private int _defaultValue = 0;
    /// <summary>
    /// Lets OnUIUpdate toggle BackgroundRect only on the call where focus is gained or lost, not on
    /// every call.
    /// </summary>
    private bool _hadFocusLastFrame = false;

    private Control.FocusModeEnum _buttonLeftFocusMode;
    private Control.FocusModeEnum _buttonRightFocusMode;
    private InputSource _lastInputSource;

    public int CurrentIndex
    {
        get { return _currentIndex; }
    }

    public override void _Ready()
    {
        base._Ready();

        // Stored so SetEnabled can restore the designed focus modes after disabling sets them to
        // None, which means _Ready has to run before SetEnabled(true).
        _buttonLeftFocusMode = ButtonLeft.FocusMode;
        _buttonRightFocusMode = ButtonRight.FocusMode;

        // Hovering either arrow or the value moves focus to this control, so the highlight and
        // arrow-key handling follow the mouse.
        ButtonLeft.MouseEntered += GrabFocus;
        ButtonRight.MouseEntered += GrabFocus;
        Value.MouseEntered += GrabFocus;

        UpdateInputChange();
    }


    /// <summary>
    /// Meant to be called once per frame from outside; delta is unused, and while disabled nothing
    /// here runs, including the hint swap.
    /// </summary>
    public void OnUIUpdate(double delta)
    {
        if (!IsEnabled)
        {
            return;
        }

        bool hasFocus = HasFocus();

        if (hasFocus)
        {
            if (Input.IsActionJustPressed(InputActions.UiLeft))
            {
                OnButtonLeftPressed();
                UISoundManager.Instance.Play(UISoundType.Click);
            }

            if (Input.IsActionJustPressed(InputActions.UiRight))
            {
                OnButtonRightPressed();
                UISoundManager.Instance.Play(UISoundType.Click);
            }
        }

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
        InputSource source = InputManager.LastInputSource;

        // Hint visibility changes only when the source differs from the last one seen; a source
        // that is neither gamepad nor keyboard/mouse leaves both hints as they were.
        if (source == _lastInputSource)
        {
            return;
        }

        _lastInputSource = source;
        
        if (InputManager.IsInputSourceGamepad(source))
        {
            ShowKeyboardControl.Visible = false;
            ShowGamepadControl.Visible = true;
        }

        if(InputManager.IsInputSourceKeyboardOrMouse(source))
        {
            ShowGamepadControl.Visible = false;
            ShowKeyboardControl.Visible = true;
        }

    }


    public void SetValues(Godot.Collections.Array<string> values)
    {
        Values = values;

        // Old segments are detached immediately, since QueueFree only frees them later, so they
        // stop taking space in the layout right away.
        foreach (var segment in _segments)
        {
            SegmentParent.RemoveChild(segment);
            segment.QueueFree();
        }
        _segments.Clear();

        foreach (var value in Values)
        {
            var rect = new ColorRect();
            rect.SizeFlagsHorizontal = Control.SizeFlags.ExpandFill;
            rect.SizeFlagsVertical = Control.SizeFlags.ExpandFill;

            SegmentParent.AddChild(rect);
            _segments.Add(rect);
        }

        // Keeps the previous index, wrapped into the new range, without notifying listeners.
        SetCurrentValue(_currentIndex, false);
    }

    public void SetCurrentValue(int index, bool sendNotification = true)
    {
        if (Values == null)
        {
            return;
        }

        _currentIndex = index;

        // With 3 values, -1 becomes 2 and 3 becomes 0; any negative index goes to the last value
        // and any index past the end goes to the first.
        if (_currentIndex < 0)
        {
            _currentIndex = Values.Count - 1;
        }
        else if (_currentIndex >= Values.Count)
        {
            _currentIndex = 0;
        }

        foreach (var segment in _segments)
        {
            segment.Color = InactiveSegmentColor;
        }

        _segments[_currentIndex].Color = ActiveSegmentColor;

        Value.Text = Values[_currentIndex];
        UpdateChangedRect();

        if (sendNotification)
        {
            OnValueChanged?.Invoke(_currentIndex);
        }
    }

    public void SetDefaultValue(int defaultValue)
    {
        // Only changes what the changed marker compares against; the current value stays where it
        // is.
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

        ResetButton.Disabled = !enabled;
        // The reset button is always given All when enabled, unlike the arrows, which get back
        // their stored modes.
        ResetButton.FocusMode = enabled ? Control.FocusModeEnum.All : Control.FocusModeEnum.None;

        ButtonLeft.Disabled = !enabled;
        ButtonLeft.FocusMode = enabled ? _buttonLeftFocusMode : Control.FocusModeEnum.None;

        ButtonRight.Disabled = !enabled;
        ButtonRight.FocusMode = enabled ? _buttonRightFocusMode : Control.FocusModeEnum.None;
    }

    private void UpdateChangedRect()
    {
        // With default 1 and current 2 the marker shows; stepping back to 1 hides it, and it stays
        // hidden whenever ShowChangedRect is false.
        ChangeControl.Visible = ShowChangedRect && _currentIndex != _defaultValue;
    }
}
