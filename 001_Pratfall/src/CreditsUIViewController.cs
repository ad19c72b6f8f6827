/*
 * Drives a credits screen that scrolls a ScrollContainer either automatically (after a start
 * delay, hiding itself a set time after reaching the bottom) or by up/down input, and closes on
 * the back prompt or the cancel action. Scroll state lives in the private fields, is rebuilt by
 * ResetScrolling whenever the view is readied, appears or disappears, and is advanced once per
 * OnUIUpdate. The same update swaps the gamepad and keyboard hint controls when the last input
 * source changes, and the logo is chosen per locale each time the view appears.
 */
using Godot;

[GlobalClass]
public partial class CreditsUIViewController : UIViewControllerBase
{
    [ExportGroup("Mappings")]
    [Export]
    public ScrollContainer MainScrollContainer;

    [Export]
    public Control ContentRoot;

    [Export]
    public ButtonPromptControl BackButtonPrompt;

    [Export]
    public TextureRect LogoTexture;

    [Export]
    public Godot.Collections.Dictionary<string, Texture2D> LogoTextures;

    [Export]
    public Control ShowGamepadControl;

    [Export]
    public Control ShowKeyboardControl;

    [ExportGroup("Scroll Settings")]
    [Export]
    public bool EnableAutoScroll = false;

    [Export]
    public float ScrollSpeed = 50f;

    [Export]
    public float ManualScrollSpeed = 700f;

    [Export]
    public float DelayBeforeStart = 3f;

    [Export]
    public float DelayAfterEnd = 3f;

    private InputSource _lastInputSource;
    private bool       _scrolling;
    private double     _startTime;
    private float      _scrollPos;
    private double     _passedTime;

    public override void _EnterTree()
    {
        base._EnterTree();
        if (BackButtonPrompt.IsValid())
            BackButtonPrompt.OnButtonPressed += OnButtonPressed;
    }

    public override void _Ready()
    {
        base._Ready();
        // Runs once here so the scroll state and hint visibility are set before the first update.
        ResetScrolling();
        UpdateInputChange();
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
        ResetScrolling();
        // The "en" texture is the default and is replaced only when the current locale has its own
        // entry, so the map must contain "en".
        var texture = LogoTextures["en"];
        if (LogoTextures.TryGetValue(SettingsManager.Current.General.Locale, out var logo))
            texture = logo;
        LogoTexture.Texture = texture;
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();
        ResetScrolling();
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        if (BackButtonPrompt.IsValid())
            BackButtonPrompt.OnButtonPressed -= OnButtonPressed;
    }

    private void OnButtonPressed(ButtonPromptControl prompt)
    {
        CloseCreditsUI();
    }

    private void CloseCreditsUI()
    {
        // Hiding is put off by a frame and skipped if the node is no longer valid by then.
        WaitFrameJob.Create(_ =>
        {
            if (this.IsValid())
                Hide();
        });
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);
        // Only one scroll mode runs per frame; with auto-scroll on, up/down input is ignored.
        if (EnableAutoScroll)
            UpdateAutoScroll(delta);
        else
            HandleManualScroll(delta);
        UpdateInputChange();
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);
        // Cancel is only honoured while the view is visible and the cursor is shown.
        if (!IsVisible() || !InputManager.IsCursorVisible) return;
        if (inputEvent.IsActionPressed(InputActions.UiCancel))
        {
            // The event is marked handled during this event, so the same cancel press is not
            // handled again by whatever view is shown next; hiding waits a frame.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(_ =>
            {
                if (this.IsValid())
                {
                    Hide();
                }
            });
        }
    }

    public void UpdateInputChange()
    {
        var currentInputSource = InputManager.LastInputSource;
        // Acts only on a change, so a source that is neither gamepad nor keyboard/mouse leaves
        // both hint controls as they were.
        if (_lastInputSource == currentInputSource) return;
        _lastInputSource = currentInputSource;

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

    private void HandleManualScroll(double delta)
    {
        var scrollInput = Input.GetActionStrength(InputActions.UiDown) - Input.GetActionStrength(InputActions.UiUp);

        // A dead zone of 0.1 ignores small stick drift; full strength (1) at delta 0.016 moves 700
        // × 0.016 = 11.2 pixels.
        if (Mathf.Abs(scrollInput) > 0.1f)
        {
            _scrolling = true;
            _scrollPos += scrollInput * ManualScrollSpeed * (float)delta;

            // The furthest scroll offset is the bar's range minus its visible page, truncated to
            // an int.
            var maxScroll = (int)(MainScrollContainer.GetVScrollBar().MaxValue - MainScrollContainer.GetVScrollBar().Page);
            _scrollPos = Mathf.Clamp(_scrollPos, 0f, maxScroll);

            // The float position keeps fractional movement between frames even though the
            // container takes a whole pixel value.
            MainScrollContainer.ScrollVertical = (int)_scrollPos;
        }
    }

    private void ResetScrolling()
    {
        MainScrollContainer.ScrollVertical = 0;
        _scrolling = false;
        // The start delay is measured from this wall-clock time in seconds, not from accumulated
        // frame deltas.
        _startTime = Time.GetTicksMsec() / 1000.0;
        _scrollPos = 0f;
        _passedTime = 0;
    }

    private void UpdateAutoScroll(double delta)
    {
        if (!_scrolling)
        {
            var currentTime = Time.GetTicksMsec() / 1000.0;
            if (currentTime - _startTime > DelayBeforeStart)
                _scrolling = true;
            else return;
        }

        // At 50 pixels per second and delta 0.016 this adds 0.8; the float keeps the fraction so
        // slow speeds still advance.
        _scrollPos += ScrollSpeed * (float)delta;
        MainScrollContainer.ScrollVertical = (int)_scrollPos;

        var maxScroll = (int)(MainScrollContainer.GetVScrollBar().MaxValue - MainScrollContainer.GetVScrollBar().Page);
        // Time spent at the bottom accumulates each frame until DelayAfterEnd is reached, then the
        // view hides itself.
        if (MainScrollContainer.ScrollVertical >= maxScroll)
        {
            _passedTime += delta;
            if (_passedTime >= DelayAfterEnd)
                Hide();
        }
    }
}
