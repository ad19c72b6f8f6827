/*
 * Provides menu controls that take focus on mouse hover, can be disabled, and fade when disabled,
 * plus a text-entry control built around a LineEdit. The owner must call OnUIUpdate every frame.
 * It watches the LineEdit text to toggle a changed marker, shows the background only while
 * focused, and swaps keyboard and gamepad hint controls when the input source changes. On Steam
 * Deck it opens the Steam gamepad keyboard when accept is pressed. Typed edits, Steam keyboard
 * results and ApplyDefaultValue are all reported through OnTextChanged.
 */
using System;
using Godot;

public abstract partial class UIControlBase : MarginContainer
{
    public bool IsEnabled { get; private set; } = true;
    
    /// <summary>
    /// Subclasses return false to keep their own FocusMode when SetEnabled runs.
    /// </summary>
    protected virtual bool SetFocusModeOnEnabled => true;
    
    public override void _EnterTree()
    {
        base._EnterTree();
        
        this.MouseEntered += OnMouseEntered;
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        
        this.MouseEntered -= OnMouseEntered;
    }
    
    /// <summary>
    /// Hovering hands focus to the control, so mouse and gamepad navigation share one focused item.
    /// Disabled controls are skipped.
    /// </summary>
    private void OnMouseEntered()
    {
        if (!IsEnabled)
            return;
        
        GrabFocus();
    }

    public virtual void ApplyDefaultValue()
    {
    }

    public virtual void SetEnabled(bool enabled)
    {
        IsEnabled = enabled;

        if (SetFocusModeOnEnabled)
            FocusMode = enabled ? FocusModeEnum.All : FocusModeEnum.None;
    }
    
    /// <summary>
    /// A disabled control renders at half the requested alpha, e.g. 0.8 becomes 0.4. SetEnabled
    /// does not recompute alpha, so call this again after it.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (!IsEnabled)
            alpha *= 0.5f;
    
        var modulate = Modulate;
        modulate.A = alpha;
        Modulate = modulate;
    }
}


[GlobalClass]
public partial class ValueInputUIControl : UIControlBase
{
    [ExportGroup("Mappings")]
    [Export]
    public Label Title;
    [Export]
    public Label Value;
    [Export]
    public Button ButtonLeft;
    [Export]
    public Button ButtonRight;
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
    [Export]
    public LineEdit LineEdit;

    [ExportGroup("Settings")]
    [Export]
    public Godot.Collections.Array<string> Values;
    [Export]
    public bool ShowChangedRect = true;

    /// <summary>
    /// Raised for typed edits, for text returned by the Steam gamepad keyboard, and with an empty
    /// string from ApplyDefaultValue.
    /// </summary>
    public Action<string> OnTextChanged;
    
    private bool _hadFocusLastFrame;
    private string _lastText;

    private InputSource _lastInputSource;
    
    public override void _Ready()
    {
        base._Ready();

        UpdateInputChange();
    }

    public override void _EnterTree()
    {
        base._EnterTree();
        
        LineEdit.TextChanged += LineEditOnTextChanged;
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        
        LineEdit.TextChanged -= LineEditOnTextChanged;
    }

    private void LineEditOnTextChanged(string newText)
    {
        OnTextChanged?.Invoke(newText);
    }

    public void OnUIUpdate(double delta)
    {
        // This check runs before the enabled check, so the changed marker also follows text set
        // while the control is disabled.
        if (_lastText != LineEdit.Text)
        {
            _lastText = LineEdit.Text;
            
            UpdateChangedRect();
        }

        if (!IsEnabled)
            return;

        if (HasFocus() && Input.IsActionJustPressed(InputActions.UiAccept) && Steam.IsRunningOnSteamDeck())
        {
            // The handler is attached before the keyboard is shown and detaches itself on the
            // first dismissal.
            Steamworks.SteamUtils.OnGamepadTextInputDismissed += SteamUtilsOnOnGamepadTextInputDismissed;
            Steamworks.SteamUtils.ShowGamepadTextInput(
                Steamworks.GamepadTextInputMode.Normal,
                Steamworks.GamepadTextInputLineMode.SingleLine,
                Localization.CustomModeSeed,
                125,
                LineEdit.Text
            );
        }
        
        var nowFocused = HasFocus();

        // Visibility is written only on frames where focus actually changes.
        if (nowFocused != _hadFocusLastFrame)
            BackgroundRect.Visible = nowFocused ? true : false;

        _hadFocusLastFrame = nowFocused;

        UpdateInputChange();
    }

    public void UpdateInputChange()
    {
        var inputSource = InputManager.LastInputSource;

        if (inputSource == _lastInputSource)
            return;

        // The two checks are independent, so a source that matches neither leaves both hints as
        // they were.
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
    }
    
    private void SteamUtilsOnOnGamepadTextInputDismissed(bool obj)
    {
        Steamworks.SteamUtils.OnGamepadTextInputDismissed -= SteamUtilsOnOnGamepadTextInputDismissed;

        // The control may have been freed while the Steam keyboard was open.
        if (!this.IsValid())
            return;
        
        LineEdit.SetText(Steamworks.SteamUtils.GetEnteredGamepadText());
        
        // The entered text is reported here explicitly rather than through the LineEdit handler.
        OnTextChanged?.Invoke(LineEdit.Text);
    }

    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);

        // The reset button and LineEdit follow the enabled state alongside the base focus mode.
        ResetButton.Disabled = !enabled;
        ResetButton.FocusMode = enabled ? FocusModeEnum.All : FocusModeEnum.None;
        LineEdit.SetEditable(enabled);
    }

    public override void ApplyDefaultValue()
    {
        LineEdit.Text = "";

        OnTextChanged?.Invoke("");
    }

    private void UpdateChangedRect()
    {
        // The marker appears only for non-empty text, and only when ShowChangedRect is set.
        ChangeControl.Visible = ShowChangedRect && LineEdit.Text != "";
    }
}
