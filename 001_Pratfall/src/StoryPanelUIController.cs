/*
 * Shows a sequence of story images one at a time on a single panel, each tilted by a random angle.
 * ShowStoryPanels loads the array, hides the player HUD, requests the cursor and shows the view.
 * While the view and cursor are visible, left steps back, right or accept steps forward, and
 * cancel skips. Advancing past the last image, or skipping, calls Hide, which releases the cursor,
 * restores the HUD and clears the images. The gamepad or keyboard prompt is swapped when the last
 * input source changes.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass]
public partial class StoryPanelUIController : UIViewControllerBase, ILifecycleHandler {
    public static StoryPanelUIController Instance;

    [Export] public TextureRect Panel;
    [Export] public Vector2 RandomRotation = new Vector2(-5, 5);
    [Export] public Control Controls;
    [Export] public Control ShowGamepadControl;
    [Export] public Control ShowKeyboardControl;

    InputSource _lastInputSource;

    private Texture2D[] _storyPanels;
    private int _currentPanel = 0;

    public override void _EnterTree() {
        base._EnterTree();
        Instance = this;
    }

    public override void _Process(double delta) {
        base._Process(delta);

        // Need to have the cursor visible and the panel visible to change the story panels
        if (!IsVisible() || !InputManager.IsCursorVisible) {
            return;
        }

        // Left wins if pressed in the same frame as right or accept; the click plays even when
        // stepping back from the first image changes nothing.
        if (Input.IsActionJustPressed(InputActions.UiLeft)) {
            PreviousPanel();
            UISoundManager.Instance.Play(UISoundType.Click);
        }
        else if (Input.IsActionJustPressed(InputActions.UiRight) ||
              Input.IsActionJustPressed(InputActions.UiAccept)) {
            NextPanel();
            UISoundManager.Instance.Play(UISoundType.Click);
        }

        UpdateInputChange();
    }

    public override void _Input(InputEvent inputEvent) {
        base._Input(inputEvent);

        // Need to have the cursor visible and the panel visible to start handling these inputs
        if (!IsVisible() || !InputManager.IsCursorVisible) {
            return;
        }

        if (inputEvent.IsActionReleased(InputActions.UiCancel)) {
            // Waits one frame is necessary so the input is not read by the parent ui controller
            // If not, parent ui controller can try skip the cutscene for example
            // The release is marked handled during this event; Skip runs on the next frame.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(_ => {
                if (this.IsValid()) {
                    Skip();
                }
            });
        }
    }

    public void UpdateInputChange() {
        var currentSource = InputManager.LastInputSource;
        // The prompts change only when the current source differs from the stored one; a source
        // that is neither gamepad nor keyboard-or-mouse leaves both unchanged.
        if (currentSource != _lastInputSource) {
            if (InputManager.IsInputSourceGamepad(currentSource)) {
                ShowKeyboardControl.Visible = false;
                ShowGamepadControl.Visible = true;
            }

            if (InputManager.IsInputSourceKeyboardOrMouse(currentSource)) {
                ShowGamepadControl.Visible = false;
                ShowKeyboardControl.Visible = true;
            }
        }
    }

    public void ShowStoryPanels(Texture2D[] panels, bool showControls = true) {
        Controls.Visible = showControls;
        _currentPanel = 0;
        _storyPanels = panels;

        if (PlayerHudController.Instance.IsValid()) {
            PlayerHudController.Instance.SetVisible(false);
        }

        ShowPanel(0);
        Show();
    }

    public override void Show() {
        // Requesting only on the hidden-to-visible transition keeps one cursor request per
        // showing, matched by the single release in Hide.
        if (!IsVisible()) {
            InputManager.Instance.RequestShowCursor(this);
        }

        base.Show();
    }

    public override void Hide() {
        if (IsVisible()) {
            InputManager.Instance.ReleaseShowCursor(this);

            if (PlayerHudController.Instance.IsValid()) {
                PlayerHudController.Instance.SetVisible(true);
            }

            // Clearing the array makes later NextPanel calls no-ops until ShowStoryPanels supplies
            // new images.
            _storyPanels = null;
            Panel.Texture = null;
        }

        base.Hide();
    }

    private void ShowPanel(int index) {
        if (!Panel.IsValid() || _storyPanels == null) {
            return;
        }

        // An out-of-range index keeps the previous texture but still applies a new random
        // rotation.
        if (index >= 0 && index < _storyPanels.Length) {
            Panel.Texture = _storyPanels[index];
        }

        Panel.RotationDegrees = (float)GD.RandRange(RandomRotation.X, RandomRotation.Y);
    }

    private void NextPanel() {
        if (_storyPanels == null) {
            return;
        }

        // With three images, stepping from index 2 makes it 3, which fails the bounds check and
        // hides the view.
        _currentPanel++;
        if (_currentPanel < _storyPanels.Length) {
            ShowPanel(_currentPanel);
            return;
        }

        Hide();
    }

    private void PreviousPanel() {
        // At the first image, stepping back does nothing, so the panel keeps its rotation.
        if (_currentPanel == 0) {
            return;
        }

        _currentPanel = Mathf.Max(0, _currentPanel - 1);
        ShowPanel(_currentPanel);
    }

    private void Skip() {
        Hide();
    }

    #region LIFECYCLE ================================
    /// <summary>
    /// Engine notifications are forwarded to LifecycleHelper, and GetUpdateType reports no
    /// per-frame update type.
    /// </summary>
    public override void _Notification(int what) => ProcessNotification(what);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
