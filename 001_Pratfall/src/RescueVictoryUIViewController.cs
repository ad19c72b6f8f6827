/*
 * Shows a two-step rescue victory screen: a success panel for the cleared difficulty, then, after
 * a cancel press, an unlock panel that previews the next difficulty, then hides. A victory is
 * queued with ShowOnNextPartForDifficultyLevel. After each level load, if the world is the hub and
 * a victory is queued, a per-frame job waits until the loading screen is hidden, then shows the
 * queued level and clears the queue. The level-load subscription exists only between OnStart and
 * OnDestroy. While the view is on screen it holds a cursor-visibility request.
 */
using Godot;

[GlobalClass, ScriptPath("res://scripts/ui/hud/RescueVictoryUIViewController.cs")]
public partial class RescueVictoryUIViewController : UIViewControllerBase, ILifecycleHandler {
    /// <summary>
    /// Assigned in _Ready, so the last node to become ready is the one reached through Instance.
    /// </summary>
    public static RescueVictoryUIViewController Instance;
    
    [Export] public Control RescueSuccessControl;
    [Export] public Control RescueUnlockControl;
    [Export] public AnimationPlayer AnimationPlayer;
    [Export] public StringName SuccessAnimation;
    [Export] public StringName UnlockAnimation;
    
    [Export] public Control Glow;
    [Export] public float GlowRotationSpeed = 0.075f;
    
    [Export] public Label OldTitle;
    [Export] public TextureRect OldRescueIcon;
    /// <summary>
    /// Show indexes this array by each mode's reward count, so it needs at least as many entries as
    /// the largest Rewards array; NextRewards has the same requirement.
    /// </summary>
    [Export] public TextureRect[] OldRewards;
    
    [Export] public Label NextTitle;
    [Export] public TextureRect NextRescueIcon;
    [Export] public TextureRect[] NextRewards;
    
    // Used to show after the next time entering the hub
    public DifficultyLevel ShowForDifficultyLevel = DifficultyLevel.Normal;
    /// <summary>
    /// Set by ShowOnNextPartForDifficultyLevel and cleared only once the queued screen is actually
    /// shown.
    /// </summary>
    public bool ShowVictoryOnNextHubLoad = false;

    /// <summary>
    /// Read by OnContinuePressed to decide whether an unlock step follows the success panel.
    /// </summary>
    private DifficultyLevel _currentDifficultyLevel;

    public override void _Ready() {
        base._Ready();
        
        Instance = this;
    }
    
    public void OnStart() {
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }

    public void OnDestroy() {
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }

    public void ShowOnNextPartForDifficultyLevel(DifficultyLevel difficultyLevel) {
        // Keeps the highest queued level: queuing Difficulty3 and then Difficulty2 still leaves
        // Difficulty3 to show.
        if (ShowForDifficultyLevel < difficultyLevel) {
            ShowForDifficultyLevel = difficultyLevel;
        }

        ShowVictoryOnNextHubLoad = true;
    }
    
    void OnPostLevelLoad() {
        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub && ShowVictoryOnNextHubLoad) {
            // The job runs every frame until it is completed, so it keeps polling while the
            // loading screen stays visible and stops early if this node has been freed.
            Job.Create((JobHandle j, double d) => {
                if (!this.IsValid()) {
                    Job.Complete(ref j);
                    return;
                }
                if (!LoadingScreenManager.Instance.IsVisible) {
                    Show(ShowForDifficultyLevel);
                    // Reset so that the next queued victory is compared against Normal rather than
                    // this level.
                    ShowForDifficultyLevel = DifficultyLevel.Normal;
                    ShowVictoryOnNextHubLoad = false;
                    Job.Complete(ref j);
                }
            });
        }
    }
    
    public override void ViewDidAppear() {
        base.ViewDidAppear();
        
        InputManager.Instance.RequestShowCursor(this);
    }

    public override void ViewDidDisappear() {
        base.ViewDidDisappear();
        
        InputManager.Instance.ReleaseShowCursor(this);
    }

    public override void _Input(InputEvent inputEvent) {
        base._Input(inputEvent);
        
        if (!IsVisible()) {
            return;
        }

        if (inputEvent.IsActionPressed(InputActions.UiCancel)) {
            // Marks the input as handled during this event, so the cancel press does not also
            // reach other handlers; continuing is delayed by one frame.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create((JobHandle _) => {
                if (this.IsValid()) {
                    OnContinuePressed();
                }
            }, 1);
        }
    }

    public override void _Process(double delta) {
        base._Process(delta);

        // Rotation is in radians, so at 0.075 per second one full turn takes about 84 seconds.
        Glow.Rotation += (float)delta * GlowRotationSpeed;
    }

    public void Show(DifficultyLevel difficultyLevel) {
        _currentDifficultyLevel = difficultyLevel;
        
        // The enum value is used directly as an index, so DifficultyModes must be ordered to match
        // DifficultyLevel.
        DifficultyMode mode = CustomGameManager.Instance.DifficultyModes[(int)difficultyLevel];
        OldTitle.Text = mode.Name.GetLocalizedValue();
        OldRescueIcon.Texture = mode.Icon;
        for (int i = 0; i < mode.Rewards.Length; i++) {
            OldRewards[i].Texture = mode.Rewards[i].Icon;
        }
        
        // Difficulty7 is treated as the last level, so no next mode is read and the Next controls
        // keep whatever they last showed.
        if(difficultyLevel != DifficultyLevel.Difficulty7) {
            DifficultyMode nextMode = CustomGameManager.Instance.DifficultyModes[(int)difficultyLevel+1];
            NextTitle.Text = nextMode.Name.GetLocalizedValue();
            NextRescueIcon.Texture = nextMode.Icon;
            for (int i = 0; i < nextMode.Rewards.Length; i++) {
                NextRewards[i].Texture = nextMode.Rewards[i].Icon;
            }
        }

        Show();
        
        RescueSuccessControl.Visible = true;
        RescueUnlockControl.Visible = false;
        AnimationPlayer.Play(SuccessAnimation);
    }
    
    void OnContinuePressed() {
        // The last level has no unlock panel, so a single cancel press closes the screen.
        if (_currentDifficultyLevel == DifficultyLevel.Difficulty7) {
            Hide();
            return;
        }

        // The first press swaps the success panel for the unlock panel; the second press, when the
        // unlock panel is showing, hides the screen.
        if (RescueSuccessControl.Visible) {
            RescueSuccessControl.Visible = false;
            RescueUnlockControl.Visible = true;
            AnimationPlayer.Play(UnlockAnimation);
        } else if (RescueUnlockControl.Visible) {
            Hide();
        }
    }

    [DebugAction("UI")]
    void TestRescueVictory() {
        WaitJob.Create((j) => {
            Show(DifficultyLevel.Difficulty3);
        }, 2);
    }
    
    
    [DebugAction("UI")]
    void TestRescueVictoryLast() {
        WaitJob.Create((j) => {
            Show(DifficultyLevel.Difficulty7);
        }, 2);
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
