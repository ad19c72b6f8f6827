/*
 * Binds an on/off toggle to a stored game setting. With AutoSetup on, _Ready fills the values Off
 * and On, loads the stored integer (falling back to DefaultValue as 1 or 0), then attaches a
 * handler that writes changes back. SetCurrentValue is the one path that wraps the index, updates
 * the button and icon, and raises OnValueChanged. Button presses, UiAccept while focused in
 * OnUIUpdate, and ApplyDefaultValue all pass through it.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class GridToggleUIControl : UIControlBase
{
    public override void _Ready()
    {
        base._Ready();

        if (AutoSetup)
        {
            if (Title.IsValid())
            {
                ButtonToggle.Text = Title.GetLocalizedValue();
            }

            Icon.Texture = IconTexture;

            // Index 0 means off and index 1 means on, matching the DefaultValue ? 1 : 0 mapping
            // used throughout.
            var temp = new Array<string>();
            temp.Add(Localization.OffText);
            temp.Add(Localization.OnText);

            SetValues(temp);

            // This runs before the handler is attached, so loading the stored value does not write
            // it back.
            SetCurrentValue(CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings, DefaultValue ? 1 : 0));
            SetDefaultValue(DefaultValue ? 1 : 0);

            OnValueChanged += value =>
            {
                if(!IsEnabled)
                    return;

                // Only non-default values are stored. Choosing the default clears the entry, and
                // the load fallback then supplies it.
                if (value == (DefaultValue ? 1 : 0))
                {
                    CustomGameManager.Instance.ClearSetting(CustomGameSettings);
                }
                else
                {
                    CustomGameManager.Instance.SetSetting(CustomGameSettings, value);
                }
            };
        }

        // Saved before any SetEnabled call, so that re-enabling restores the button's own focus
        // mode instead of None.
        _buttonToggleFocusMode = ButtonToggle.FocusMode;
        // Hovering moves focus to this control, and OnUIUpdate needs that focus before UiAccept
        // can toggle it.
        ButtonToggle.MouseEntered += GrabFocus;

        UpdateInputChange();
    }
    
    public void ResetToCurrentSetting()
    {
        if (!AutoSetup)
            return;

        SetCurrentValue(CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings, DefaultValue ? 1 : 0));
    }
    
    public void UpdateText()
    {
        if (!AutoSetup)
            return;
        
        ButtonToggle.Text = Title.GetLocalizedValue();
    }
    
    public void OnUIUpdate(double delta)
    {
        if(!IsEnabled)
            return;
        
        bool hasFocus = HasFocus();

        if (hasFocus)
        {
            if (Input.IsActionJustPressed(InputActions.UiAccept)) 
            {
                OnButtonTogglePressed();
                UISoundManager.Instance.Play(UISoundType.Click);
            }
        }

        _hadFocusLastFrame = hasFocus;
        
        UpdateInputChange();
    }
    
    public void UpdateInputChange()
    {
        var inputSource = InputManager.LastInputSource;
        if (_lastInputSource == inputSource)
            return;
    }
    
    
    public void SetValues(Array<string> values)
    {
        Values = values;
        // Re-applies the current index against the new list without raising OnValueChanged.
        SetCurrentValue(_currentIndex, false);
    }

    public void SetCurrentValue(int index, bool sendNotification = true)
    {
        if (Values is null)
            return;

        _currentIndex = index;

        // Wraps out-of-range indices: with two values, -1 becomes 1 and 2 becomes 0.
        if (_currentIndex < 0)
            _currentIndex = Values.Count - 1;
        else if (_currentIndex >= Values.Count)
            _currentIndex = 0;
        
        // The button shows as pressed, and the icon uses IconActive, only for index 1.
        ButtonToggle.ToggleMode = _currentIndex == 1;
        ButtonToggle.ButtonPressed = _currentIndex == 1;
        Icon.SelfModulate = _currentIndex == 1 ? IconActive : IconInactive;

        if (sendNotification)
            OnValueChanged?.Invoke(_currentIndex);
    }

    public void SetDefaultValue(int defaultValue)
    {
        _defaultValue = defaultValue;
    }

    public override void ApplyDefaultValue()
    {
        // This notifies listeners, so with AutoSetup the stored setting is cleared.
        SetCurrentValue(_defaultValue);
    }

    public void OnButtonTogglePressed()
    {
        // Decrementing with wrap toggles between two values: 1 goes to 0, and 0 goes to -1, which
        // wraps to 1.
        SetCurrentValue(_currentIndex - 1);
    }
    
    public override void SetEnabled(bool enabled)
    {
        base.SetEnabled(enabled);

        ButtonToggle.Disabled = !enabled;
        ButtonToggle.FocusMode = enabled
            ? _buttonToggleFocusMode
            : Control.FocusModeEnum.None;
    }
    
    protected override bool SetFocusModeOnEnabled => false;

    #region Exports

    [ExportGroup("Mappings")]
    [Export] public TextureRect Icon;
    [Export] public Button ButtonToggle;

    [ExportGroup("Settings")]
    [Export] public Array<string> Values;
    [Export] public bool AutoSetup = true;
    [Export] public Texture2D IconTexture;
    [Export] public CustomGameSettings CustomGameSettings;
    [Export] public LocalizedString Title;
    [Export] public bool DefaultValue = true;
    [Export] public Color IconActive;
    [Export] public Color IconInactive;

    #endregion
    
    #region Internal 

    public System.Action<int> OnValueChanged;
    private int _currentIndex;
    private int _defaultValue;
    private bool _hadFocusLastFrame;
    private FocusModeEnum _buttonToggleFocusMode;
    private InputSource _lastInputSource;
    
    #endregion
}
