/*
 * Turns screen touches into an on/off state for an on-screen button. _Input claims a press inside
 * the button's global rect, stores that touch index and marks the event handled, then matches the
 * release by the same index. Toggle mode flips the state on each press, while Hold mode sets it on
 * press and clears it on release. SetActive then retints the button.
 */
using Godot;

// A toggle button (e.g., flashlight, emote, talk)
[GlobalClass]
public partial class TouchToggleButton : TouchControl
{
    public bool IsActive { get; private set; }

    [Export] public bool IsEnabled = true;

    [Export] public string Title;
    [Export] public Texture2D Texture;
    [Export] public Mode InteractionMode;

    [ExportGroup("Mappings")]
    [Export] public Label TitleLabel;
    [Export] public TextureRect IconRect;
    [Export] public TextureRect BackgroundRect;
    
    [Export] public Color ActiveModulate = Colors.White;
    [Export] public Color InactiveModulate = new Color(0.7f, 0.7f, 0.7f, 0.85f);

    [Export] public float MinScale = 0.5f;
    [Export] public float MaxScale = 2.0f;

    private int _touchIndex = -1; // -1 means not tracking a touch
    private Vector2 _baseSize;

    public override void _Ready()
    {
        base._Ready();

        if (!string.IsNullOrEmpty(Title)) TitleLabel.Text = Title;
        if (Texture.IsValid()) IconRect.Texture = Texture;

        _baseSize = Size;
        ApplyVisualState();
    }

    public override void _Input(InputEvent inputEvent)
    {
        if (inputEvent is not InputEventScreenTouch touch) return;

        if (touch.Pressed)
        {
            // Check if the touch started inside this button
            if (_touchIndex == -1 && GetGlobalRect().HasPoint(touch.Position))
            {
                _touchIndex = touch.Index;
                GetViewport().SetInputAsHandled();

                if (InteractionMode == Mode.Toggle)
                    SetActive(!IsActive);
                else
                    SetActive(true);
            }
        }
        else
        {
            // When the finger is lifted
            if (touch.Index == _touchIndex)
            {
                _touchIndex = -1;
                GetViewport().SetInputAsHandled();

                // In Toggle mode the release changes nothing, so the state set on press stays.
                if (InteractionMode == Mode.Hold)
                    SetActive(false);
            }
        }
    }

    public void SetActive(bool active)
    {
        // Returning early when nothing changes skips a redundant retint.
        if (IsActive == active) return;
        
        IsActive = active;
        ApplyVisualState();
    }

    private void ApplyVisualState()
    {
        Color tint = IsActive ? ActiveModulate : InactiveModulate;
        // Only the RGB channels come from the tint; the button's current alpha is kept.
        Modulate = new Color(tint.R, tint.G, tint.B, Modulate.A);
    }

    public enum Mode 
    { 
        Toggle, 
        Hold 
    }
}
