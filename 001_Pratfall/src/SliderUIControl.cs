/*
 * Keeps a slider and an editable text field in step with one clamped float value for a settings
 * row. Slider signals, typed text, per-frame left/right presses in OnUIUpdate and repeats from
 * InjectInput all lead into SetCurrentValue. It clamps the value, formats the text, moves the
 * slider without re-signalling, shows or hides the changed-from-default marker and raises
 * OnValueChanged. When ApplyChangedValueImmediately is false, slider moves only update the
 * display, and listeners hear of the change after a drag ends or a step is taken.
 */
using Godot;
using System;
using System.Globalization;

[GlobalClass]
public partial class SliderUIControl : UIControlBase
{
    [ExportGroup("Mappings")]
    [Export]
    public Label Title;
    [Export]
    public LineEdit Value;
    [Export]
    public Slider Slider;
    [Export]
    public Control BackgroundRect;
    [Export]
    public Control ChangedControl;
    [Export]
    public Control ShowGamepadControl;
    [Export]
    public Control ShowKeyboardControl;
    [Export]
    public bool ShowDecimals = true;
    [Export]
    public bool ApplyChangedValueImmediately = true;

    [ExportGroup("Layout Settings")]
    [Export]
    public bool OverrideSliderWidth;
    [Export]
    public float MinSliderWidth = 500f;

    [ExportGroup("Settings")]
    [Export]
    public float MinValue;

    [Export]
    public float MaxValue = 1.0f;

    [Export]
    public float Step = 0.1f;


    private float _currentValue = 0.0f;
    public float CurrentValue => _currentValue;

    private float _defaultValue = 0.0f;

    private bool _hadFocusLastFrame = false;

    /// <summary>
    /// Used only while ShowDecimals is true; otherwise the text is formatted with "F0". A non-empty
    /// _suffix is appended after either format.
    /// </summary>
    private string _format = "F0";
    private string _suffix;

    /// <summary>
    /// Captured in _Ready so SetEnabled can restore them after disabling has set both to None.
    /// </summary>
    private Control.FocusModeEnum _sliderFocusMode;
    private Control.FocusModeEnum _valueFocusMode;

    private InputSource _lastInputSource;

    public override void _Ready()
    {
        base._Ready();

        _sliderFocusMode = Slider.FocusMode;
        _valueFocusMode = Value.FocusMode;

        // Hovering either child moves focus to the row itself, which is what HasFocus checks in
        // OnUIUpdate.
        Slider.MouseEntered += base.GrabFocus;
        Value.MouseEntered += base.GrabFocus;

        // Override the slider width
        // This is needed to make sliders go past the minimum width so the value is readable.
        if (OverrideSliderWidth)
        {
            Vector2 sliderMinimumSize = Slider.CustomMinimumSize;
            sliderMinimumSize.X = MinSliderWidth;
            Slider.CustomMinimumSize = sliderMinimumSize;
        }

        Slider.Step = Step;
        Slider.MinValue = MinValue;
        Slider.MaxValue = MaxValue;

        UpdateInputChange();
    }

    public void OnUIUpdate(double delta)
    {
        // A disabled row also skips the highlight and input-hint updates below.
        if (!IsEnabled) return;

        bool currentHasFocus = HasFocus();
        if (currentHasFocus)
        {
            float valueBefore = _currentValue;
            if (Input.IsActionJustPressed(InputActions.UiLeft))
            {
                // _currentValue is read back after this call, so the new value has to come through
                // the slider's value-changed handler for the comparison below to see it.
                Slider.SetValue(_currentValue - Step);
                UISoundManager.Instance.Play(UISoundType.Click);
            }
            else if (Input.IsActionJustPressed(InputActions.UiRight))
            {
                Slider.SetValue(_currentValue + Step);
                UISoundManager.Instance.Play(UISoundType.Click);
            }

            // Stepping has no drag end, so listeners are told here when they were held back.
            if (!ApplyChangedValueImmediately && Math.Abs(valueBefore - _currentValue) > 0.000001f)
            {
                // forceUpdate is needed here because _currentValue already holds the new value, so
                // the change test in SetCurrentValue would find no difference.
                SetCurrentValue(_currentValue, true, true);
            }
        }

        // The highlight is touched only when focus changes, not on every frame.
        if (currentHasFocus != _hadFocusLastFrame)
        {
            if (currentHasFocus)
            {
                BackgroundRect.Visible = true;
            }
            else
            {
                BackgroundRect.Visible = false;
            }
        }
        _hadFocusLastFrame = currentHasFocus;

        UpdateInputChange();
    }

    /// <summary>
    /// A held left or right repeats here: one step in the given direction (-1 or 1), as a single
    /// press does in OnUIUpdate.
    /// </summary>
    public void InjectInput(float direction)
    {
        if (!IsEnabled) return;

        float valueBefore = _currentValue;
        // For example, at 0.5 with Step 0.1 and direction -1, the slider is set to 0.4.
        Slider.SetValue(_currentValue + Step * direction);
        UISoundManager.Instance.Play(UISoundType.Click);

        if (!ApplyChangedValueImmediately && Math.Abs(valueBefore - _currentValue) > 0.000001f)
        {
            SetCurrentValue(_currentValue, true, true);
        }
    }
    
    /// <summary>
    /// If the source is neither a gamepad nor keyboard or mouse, both hint controls keep their
    /// current visibility.
    /// </summary>
    public void UpdateInputChange()
    {
        InputSource currentInputSource = InputManager.LastInputSource;
        if (currentInputSource == _lastInputSource) return;

        if (InputManager.IsInputSourceGamepad(currentInputSource))
        {
            ShowKeyboardControl.Visible = false;
            ShowGamepadControl.Visible = true;
        }

        if (InputManager.IsInputSourceKeyboardOrMouse(currentInputSource))
        {
            ShowGamepadControl.Visible = false;
            ShowKeyboardControl.Visible = true;
        }
    }

    /// <summary>
    /// The current value is not re-clamped to the new range, and the new format and suffix show
    /// only on the next SetCurrentValue.
    /// </summary>
    public void SetValues(float min, float max, float step, string format = "F1", string suffix = null)
    {
        MinValue = min;
        MaxValue = max;
        Step = step;
        _format = format;
        _suffix = suffix;

        Slider.MinValue = MinValue;
        Slider.MaxValue = MaxValue;
        Slider.Step = Step; 
    }

    public void SetCurrentValue(float val, bool sendNotification = true, bool forceUpdate = false)
    {
        float lastValue = _currentValue;
        _currentValue = Mathf.Clamp(val, MinValue, MaxValue);

        // For example, 0.42 with "F1" and suffix "%" shows "0.4%". With ShowDecimals off it shows
        // "0%". The current culture may print a comma, which OnValueEditEnded also accepts.
        string tvalue = _currentValue.ToString(ShowDecimals ? _format : "F0");
        if (!string.IsNullOrEmpty(_suffix))
        {
            tvalue += _suffix;
        }
        Value.Text = tvalue;

        UpdateChangedRect();

        // Setting the slider without a signal keeps OnSliderValueChanged from running again.
        Slider.SetValueNoSignal(_currentValue);
        // Listeners are told only when the stored value moved by more than 0.000001, unless the
        // call forces it.
        if (forceUpdate || (sendNotification && Math.Abs(lastValue - _currentValue) > 0.000001f))
        {
            OnValueChanged?.Invoke(_currentValue);
        }
    }


    public System.Action<float> OnValueChanged;

    public void SetDefaultValue(float defaultValue)
    {
        // Only the marker is updated; the current value stays as it is.
        _defaultValue = defaultValue;

        UpdateChangedRect();
    }

    public override void ApplyDefaultValue()
    {
        SetCurrentValue(_defaultValue, true);
    }

    private void UpdateChangedRect()
    {
        ChangedControl.Visible = Math.Abs(_currentValue - _defaultValue) > 0.000001f;
    }

    /// <summary>
    /// Rewrites the text from the stored value and drops any unfinished edit, without notifying
    /// listeners.
    /// </summary>
    public void OnValueEditLostFocus()
    {
        SetCurrentValue(_currentValue, false);
    }

    public void OnSliderValueChanged(float val)
    {
        // When ApplyChangedValueImmediately is false, listeners wait for OnSliderDragEnded or a
        // step.
        SetCurrentValue(val, ApplyChangedValueImmediately);

        UISoundManager.Instance.Play(UISoundType.Click);
    }

    public void OnSliderDragEnded(bool valueChanged)
    {
        if (valueChanged)
        {
            // Forced, because the silent updates during the drag already stored this value.
            SetCurrentValue(_currentValue, true, true);
        }
    }


    public void OnValueEditEnded(string newText)
    {
        // Keeps digits and only the first '.' or ','. For example, "-1,5.2abc" becomes "1,52" and
        // parses as 1.52, so a minus sign is always removed.
        string sanitized = SanitizeFloatInput(newText);
        Value.Text = sanitized;

        // Text that does not parse, such as "" or ".", returns here and leaves the cleaned text in
        // the field.
        if (!float.TryParse(sanitized.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out float numeric)) return;

        float clamped = Mathf.Clamp(numeric, MinValue, MaxValue);
        SetCurrentValue(clamped);
    }

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);

        Slider.Editable = enabled;
        // A focus mode of None takes both controls out of focus navigation until SetEnabled
        // re-enables them.
        Slider.FocusMode = enabled ? _sliderFocusMode : Control.FocusModeEnum.None;

        Value.Editable = enabled;
        Value.FocusMode = enabled ? _valueFocusMode : Control.FocusModeEnum.None;
    }

    private string SanitizeFloatInput(string input)
    {
        if (string.IsNullOrEmpty(input)) return string.Empty;

        var result = string.Empty;
        var hasDot = false;

        foreach (var ch in input)
        {
            if (ch == '.' || ch == ',')
            {
                if (!hasDot)
                {
                    result += ch;
                    hasDot = true;
                }
                continue;
            }

            if (char.IsDigit(ch))
            {
                result += ch;
            }
        }

        return result;
    }
}
