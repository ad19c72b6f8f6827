/*
 * Gathers the on-screen touch controls into one node that gameplay code polls for movement, look
 * and button states. It publishes itself through the static Instance in _Ready, then starts hidden
 * and applies the first entry of Configs as the layout. _EnterTree hooks the pause menu's show and
 * hide events and the camera-look double tap, so PauseMenuUIViewController.Instance must already
 * exist by then, and _ExitTree unhooks the same handlers. Depending on the input settings, a
 * double tap flips the sprint toggle or sets a one-shot jump or flare request that the matching
 * poll method reads and clears.
 */
using Godot;

[GlobalClass]
public partial class TouchControlsController : Node
{
    /// <summary>
    /// Stays null until this node's _Ready has run.
    /// </summary>
    public static TouchControlsController Instance;

    public bool IsEnabled { get; private set; }

    [ExportGroup("Mappings")]
    [Export] public TouchControlsConfig[] Configs;
    [Export] public CanvasLayer RootLayer;
    [Export] public TouchCameraLook CameraLook;
    [Export] public TouchJoystick MovementJoystick;
    [Export] public TouchButton JumpButton;
    [Export] public TouchButton PickaxeButton;
    [Export] public TouchButton ThrowFlareButton;
    [Export] public TouchButton InteractButton;
    [Export] public TouchToggleButton SprintToggle;
    [Export] public TouchButton PauseButton;
    [Export] public TouchControl[] AllControls;

    /// <summary>
    /// One-shot flags set by a double tap and cleared by the first poll that reads them.
    /// </summary>
    private bool _isJumpRequested = false;
    private bool _isThrowFlareRequested = false;

    public override void _EnterTree()
    {
        base._EnterTree();
        PauseMenuUIViewController.Instance.OnShow += OnPauseMenuShow;
        PauseMenuUIViewController.Instance.OnHide += OnPauseMenuHide;
        CameraLook.OnDoubleTapped += OnDoubleTapped;
    }

    public override void _Ready()
    {
        base._Ready();

        Instance = this;
        SetEnabled(false);
        // Configs needs at least one element.
        SetConfig(Configs[0]);
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        PauseMenuUIViewController.Instance.OnShow -= OnPauseMenuShow;
        PauseMenuUIViewController.Instance.OnHide -= OnPauseMenuHide;
        CameraLook.OnDoubleTapped -= OnDoubleTapped;
    }

    // ===========================

    private void OnPauseMenuShow() => RootLayer.Visible = false;
    /// <summary>
    /// This shows the layer again only if the controls are enabled, so SetEnabled(false)
    /// keeps it hidden.
    /// </summary>
    private void OnPauseMenuHide() => RootLayer.Visible = IsEnabled;

    private void OnDoubleTapped()
    {
        switch (SettingsManager.Current.Input.DoubleTapMode)
        {
            case DoubleTapMode.None:
                // Leaves the sprint toggle and both request flags untouched.
                return;
            case DoubleTapMode.Sprint:
                SprintToggle.SetActive(!SprintToggle.IsActive);
                break;
            case DoubleTapMode.Jump:
                _isJumpRequested = true;
                break;
            case DoubleTapMode.Flare:
                _isThrowFlareRequested = true;
                break;
        }
    }

    // ===========================

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        RootLayer.Visible = isEnabled;
    }

    public void SetConfig(TouchControlsConfig config)
    {
        // An invalid config leaves every control's layout as it was.
        if (!config.IsValid()) return;

        foreach (var c in AllControls)
        {
            // Controls with no entry under their Id, or with an invalid item, keep their current
            // layout.
            if (config.Items.TryGetValue(c.Id, out var item) && item.IsValid())
            {
                c.UpdatePosition(item.Position);
                c.UpdateScale(item.Scale);
                c.UpdateOpacity(item.Opacity);
            }
        }
    }

    public Vector2 GetMovementInput()
    {
        return MovementJoystick.Output;
    }

    public Vector2 GetLookInput()
    {
        return CameraLook.Output;
    }

    public bool IsJumpButtonPressed()
    {
        // Because of short-circuiting, a pending double-tap jump is not consumed while JumpButton
        // is held, so it fires on the first poll after release.
        return JumpButton.IsPressed || IsJumpRequested();
    }

    public bool IsUsePickaxeButtonPressed()
    {
        return PickaxeButton.IsPressed;
    }

    public bool IsThrowFlareButtonPressed()
    {
        return ThrowFlareButton.IsPressed || IsThrowFlareRequested();
    }

    public bool IsInteractButtonPressed()
    {
        return InteractButton.IsPressed;
    }

    public bool IsSprintToggleActive()
    {
        return SprintToggle.IsActive;
    }

    public bool IsPauseButtonPressed()
    {
        return PauseButton.IsPressed;
    }

    private bool IsJumpRequested()
    {
        // Read and clear: one double tap yields true on the next call, and every call after that
        // yields false.
        bool isJumpRequested = _isJumpRequested;
        _isJumpRequested = false;
        return isJumpRequested;
    }

    private bool IsThrowFlareRequested()
    {
        bool isThrowFlareRequested = _isThrowFlareRequested;
        _isThrowFlareRequested = false;
        return isThrowFlareRequested;
    }
}
