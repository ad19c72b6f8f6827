/*
 * Drives a game-mode selection panel with three mode buttons, description panes, a weekly-seed
 * countdown and a Steam leaderboard that only mode 1 can show. Showing the panel refreshes it from
 * GameModeManager's current index, requests the cursor and hides the player HUD; hiding gives both
 * back. Mode changes from the buttons or from GameModeManager's event run UpdateUI, which may
 * start an async leaderboard fetch that fills a reusable pool of entry nodes. OnUIUpdate drives
 * manual scrolling and refreshes the countdown once per accumulated second, and the event
 * subscriptions made in _EnterTree are removed in _ExitTree.
 */
using Godot;
using System;
using System.Collections.Generic;
using Steamworks;
using Steamworks.Data;

[GlobalClass]
public partial class GameCustomizerUIController : UIViewControllerBase
{
    /// <summary>
    /// Set in _EnterTree to whichever instance entered the tree last, and not cleared on exit.
    /// </summary>
    public static GameCustomizerUIController Instance;

    [ExportGroup("Mode")]
    [Export] public Godot.Button DefaultModeButton;
    [Export] public Godot.Button SpeedrunModeButton;
    [Export] public Godot.Button CustomModeButton;
    [Export] public Control DefaultDescriptionControl;
    [Export] public Control SpeedrunDescriptionControl; 
    [Export] public Control CustomDescriptionControl;
    [Export] public Label SeedCountdownLabel;
    
    [ExportGroup("Leaderboard")]
    [Export] public PackedScene LeaderboardEntryPrefab;
    [Export] public ScrollContainer LeaderboardScrollContainer;
    [Export] public Control LeaderboardControl;
    [Export] public Control LeaderboardLoading;
    [Export] public Control LeaderboardEntriesRoot;
    [Export] public TabBar LeaderboardTabBar;
    /// <summary>
    /// Number of entries requested from SpeedrunManager on each fetch.
    /// </summary>
    [Export] public int LeaderboardCount = 20;
    [Export] public float ManualScrollSpeed = 700f;
    /// <summary>
    /// _EnterTree sets this to false, so an inspector value is overridden before any leaderboard
    /// update runs.
    /// </summary>
    [Export] public bool ShowDummyLeaderboardData;
    
    [ExportGroup("Customize")]
    [Export] public Control CustomizeControl;
    [Export] public Godot.Button ButtonCustomize;
    [Export] public Control ButtonView;
    
    private InputSource _lastInputSource;
    /// <summary>
    /// Pool of entry nodes that only grows; row i shows the i-th entry of the latest fetch, and
    /// unused rows stay hidden.
    /// </summary>
    private readonly List<LeaderboardEntryUIController> _leaderboardEntries = new(32);
    /// <summary>
    /// Last mode passed to UpdateLeaderboard; UpdateUI fetches again with it whenever mode 1 is
    /// shown.
    /// </summary>
    private LeaderboardMode _leaderboardMode;
    /// <summary>
    /// Starts at 0 and lets SetTabActive skip a fetch when the tab did not change;
    /// SetLeaderboardTabActive does not update it.
    /// </summary>
    private int _currentTabIndex;
    private double _updateSeedCountdownTime;
    /// <summary>
    /// Kept as a float because ScrollVertical is an int, so small per-frame steps such as 700 *
    /// 0.016 = 11.2 px keep their fractional part.
    /// </summary>
    private float _scrollPos;
    
    public override void _EnterTree()
    {
        base._EnterTree();
        
        Instance = this;
        ShowDummyLeaderboardData = false;
        GameEventBus.OnGameEventReceived += GameEventBusOnOnGameEventReceived;
        GameModeManager.OnGameModeChanged += OnGameModeChanged;
    }

    public override void _Ready()
    {
        base._Ready();
        
        ResetScrolling();
        
        LeaderboardLoading.Visible = false;
        
        // Pre-creates 20 hidden rows with a literal count, independent of LeaderboardCount.
        EnsureLeaderboardEntries(20);
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();

        ResetScrolling();
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();
        
        ResetScrolling();
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        
        GameEventBus.OnGameEventReceived -= GameEventBusOnOnGameEventReceived;
        GameModeManager.OnGameModeChanged -= OnGameModeChanged;
    }

    private void GameEventBusOnOnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        // A restart event while the panel is open closes it.
        if (tag.Equals(GameplayTags.Game_Restart) && IsVisible())
        {
            OnCloseButtonClicked();
        }
    }

    private void OnGameModeChanged(byte index)
    {
        UpdateUI();
    }
    
    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);
        
        HandleManualScroll(delta);
        
        _updateSeedCountdownTime += delta;
        if (_updateSeedCountdownTime >= 1d)
        {
            // Subtracting rather than zeroing keeps the leftover, so 1.02 s becomes 0.02 s and the
            // ticks stay on a one-second rhythm.
            _updateSeedCountdownTime -= 1d;
            UpdateSeedCountdownLabel();
        }
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        // Input is handled only while the panel is visible and the cursor is shown.
        if (!IsVisible() || !InputManager.IsCursorVisible) return;

        // Tab cycling works only in mode 1, the only mode whose UpdateUI branch can show the
        // leaderboard.
        if (GameModeManager.Instance.GetCurrentModeIndex() == 1
            && (inputEvent.IsActionPressed(InputActions.UiTabNext) || inputEvent.IsActionPressed(InputActions.UiTabPrev)))
        {
            HandleTabBar(LeaderboardTabBar);
        }
        
        if (inputEvent.IsActionReleased(InputActions.UiCancel))
        {
            // Marks the cancel input handled during this event and closes a frame later. This keeps
            // the same release from also reaching whatever is underneath once this panel hides.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(_ =>
            {
                if (this.IsValid())
                {
                    OnCloseButtonClicked();
                }
            });
        }
    }
    
    public void HandleTabBar(TabBar tabBar)
    {
        // Reads the polled Input state rather than the event, so a press must be new this frame to
        // count.
        if (Input.IsActionJustPressed(InputActions.UiTabNext))
        {
            // Cycle through tabs
            int index = tabBar.CurrentTab;
            // Wraps forward, so with 3 tabs, tab 2 goes to 0.
            index = (index + 1) % tabBar.TabCount;
            tabBar.SetCurrentTab(index);
            
            SetTabActive(index);
        }

        if (Input.IsActionJustPressed(InputActions.UiTabPrev))
        {
            // Cycle back through tabs
            int index = tabBar.CurrentTab;
            // Adding TabCount keeps the operand non-negative, because C# % keeps the sign: with 3
            // tabs, tab 0 gives (0 - 1 + 3) % 3 = 2.
            index = (index - 1 + tabBar.TabCount) % tabBar.TabCount;
            tabBar.SetCurrentTab(index);
            
            SetTabActive(index);
        }
    }

    private void SetTabActive(int index)
    {
        if (index == _currentTabIndex)
        {
            return;
        }

        // The tab index is cast straight to LeaderboardMode, so the tab order must match the enum
        // order.
        UpdateLeaderboard((LeaderboardMode)index);
        _currentTabIndex = index;
    }

    public override void Show()
    {
        // The setup runs only on the hidden-to-visible transition, so repeated Show calls neither
        // request the cursor twice nor refetch; Hide mirrors this check.
        if (!IsVisible())
        {
            UpdateUI();
            InputManager.Instance.RequestShowCursor(this);
            
            PlayerHudController.Instance.SetVisible(false);
            
            UpdateSeedCountdownLabel();
        }
        
        base.Show();
    }

    public override void Hide()
    {
        if (IsVisible())
        {
            InputManager.Instance.ReleaseShowCursor(this);
            
            PlayerHudController.Instance.SetVisible(true);
        }
        
        base.Hide();
    }

    private void EnsureLeaderboardEntries(int count)
    {
        int need = count - _leaderboardEntries.Count;
        if (need <= 0) return;

        for (int i = 0; i < need; i++)
        {
            var item = LeaderboardEntryPrefab.Instantiate<LeaderboardEntryUIController>();
            item.Visible = false;
            LeaderboardEntriesRoot.AddChild(item);
            _leaderboardEntries.Add(item);
        }
    }

    private void HideAllLeaderboardEntries()
    {
        // The loading indicator goes on here; every path in UpdateLeaderboard after this call
        // turns it off again, except the catch.
        LeaderboardLoading.Visible = true;
        
        for (int i = 0; i < _leaderboardEntries.Count; i++)
            _leaderboardEntries[i].Visible = false;
    }
    
    private void UpdateUI()
    {
        int currentMode = GameModeManager.Instance.GetCurrentModeIndex();
        switch (currentMode)
        {
            case 0:
                // Only the active mode's button keeps ToggleMode and is set pressed; the other two
                // have ToggleMode turned off.
                DefaultModeButton.ToggleMode = true;
                DefaultModeButton.ButtonPressed = true;
                SpeedrunModeButton.ToggleMode = false;
                CustomModeButton.ToggleMode = false;
                
                DefaultDescriptionControl.Visible = true;
                SpeedrunDescriptionControl.Visible = false;
                CustomDescriptionControl.Visible = false;

                if (LeaderboardControl.IsValid())
                {
                    LeaderboardControl.Visible = false;
                }
                
                CustomizeControl.Visible = false;
                break;
            case 1:
                DefaultModeButton.ToggleMode = false;
                SpeedrunModeButton.ToggleMode = true;
                SpeedrunModeButton.ButtonPressed = true;
                CustomModeButton.ToggleMode = false;
                
                DefaultDescriptionControl.Visible = false;
                SpeedrunDescriptionControl.Visible = true;
                CustomDescriptionControl.Visible = false;

                if (LeaderboardControl.IsValid())
                {
                    // Without a leaderboard the control's visibility is left unchanged and no
                    // fetch starts.
                    if (SpeedrunManager.Instance.HasLeaderboard())
                    {
                        LeaderboardControl.Visible = true;
                        UpdateLeaderboard(_leaderboardMode);
                    }
                }

                CustomizeControl.Visible = false;
                break;
            default:
                DefaultModeButton.ToggleMode = false;
                SpeedrunModeButton.ToggleMode = false;
                CustomModeButton.ToggleMode = true;
                CustomModeButton.ButtonPressed = true;
                
                DefaultDescriptionControl.Visible = false;
                SpeedrunDescriptionControl.Visible = false;
                CustomDescriptionControl.Visible = true;

                if (LeaderboardControl.IsValid())
                {
                    LeaderboardControl.Visible = false;
                }

                CustomizeControl.Visible = true;
                break;
        }

        // Counts as a client when no valid LevelManager exists or it lacks network authority; the
        // mode buttons are then disabled and taken out of focus navigation.
        bool isClient = !LevelManager.Instance.IsValid() || !LevelManager.Instance.NetworkComponent.HasAuthority();
        DefaultModeButton.Disabled = isClient;
        DefaultModeButton.FocusMode = isClient ? Control.FocusModeEnum.None : Control.FocusModeEnum.All;
        SpeedrunModeButton.Disabled = isClient;
        SpeedrunModeButton.FocusMode = isClient ? Control.FocusModeEnum.None : Control.FocusModeEnum.All;
        CustomModeButton.Disabled = isClient;
        CustomModeButton.FocusMode = isClient ? Control.FocusModeEnum.None : Control.FocusModeEnum.All;

        if (LevelManager.Instance.IsValid())
        {
            // The customize and view buttons are swapped by authority only when a LevelManager
            // exists; otherwise they keep their previous visibility.
            ButtonCustomize.Visible = LevelManager.Instance.NetworkComponent.HasAuthority();
            ButtonView.Visible = !LevelManager.Instance.NetworkComponent.HasAuthority();
        }
    }

    /// <summary>
    /// Declared async void, so callers cannot await it; the catch ends the update silently on any
    /// exception.
    /// </summary>
    private async void UpdateLeaderboard(LeaderboardMode mode)
    {
        try
        {
            // Stored before the leaderboard check so a later UpdateUI reuses this mode even if
            // this call returns early.
            _leaderboardMode = mode;

            if (!SpeedrunManager.Instance.HasLeaderboard())
            {
                return;
            }
            
            HideAllLeaderboardEntries();

            if (ShowDummyLeaderboardData)
            {
                CreateDummyLeaderboardEntries(100);
                LeaderboardLoading.Visible = false;
                return;
            }
            
            LeaderboardEntry[] entries = await SpeedrunManager.Instance.GetLeaderboardEntriesAsync(mode, LeaderboardCount);
            if (entries == null)
            {
                LeaderboardLoading.Visible = false;
                return;
            }

            int actualEntryCount = entries.Length;
            // Grows the pool when the fetch returns more rows than exist.
            EnsureLeaderboardEntries(actualEntryCount);
            
            SteamId steamUserId = Steam.UserId; 
            
            for (int i = 0; i < actualEntryCount; i++)
            {
                LeaderboardEntry entry = entries[i];
                bool playerIsSelf = entry.User.Id == steamUserId;
                
                // The first detail value picks the character; missing or empty details give 1, and
                // Details [3] gives 3.
                int characterIndex = 1;
                if (entry.Details is { Length: > 0 })
                {
                    int details = entry.Details[0];
                    if (details != 1)
                    {
                        characterIndex = details;
                    }
                }

                // Rows past entries.Length stay hidden from HideAllLeaderboardEntries.
                _leaderboardEntries[i].Visible = true;
                _leaderboardEntries[i].SetData(playerIsSelf, entry.GlobalRank, entry.User.Name, characterIndex, entry.Score);
            }

            LeaderboardLoading.Visible = false;
            return;
        }
        catch
        {
            return;
        }
    }
    
    
    private void UpdateSeedCountdownLabel()
    {
        TimeSpan remaining = TimeSpan.FromSeconds(Helper.GetSecondsUntilNextWeek());
        // Days come from TotalDays so they are not capped at a week; 200000 seconds formats as
        // 02:07:30:00.
        var timeString = $"{(int)remaining.TotalDays:00}:{remaining.Hours:00}:{remaining.Minutes:00}:{remaining.Seconds:00}";
        SeedCountdownLabel.Text = timeString;
    }

    private void OnSelectDefaultModeButtonClicked()
    {
        // The indices 0, 1 and 2 match UpdateUI's switch, whose default branch handles 2 and any
        // other value.
        GameModeManager.Instance.SetMode(0);

        UpdateUI();
    }

    private void OnSelectSpeedrunModeButtonClicked()
    {
        GameModeManager.Instance.SetMode(1);

        UpdateUI();
    }

    private void OnSelectCustomModeButtonClicked()
    {
        GameModeManager.Instance.SetMode(2);
        
        UpdateUI();
    }

    private void OnCustomizeButtonClicked()
    {
        // Opens the custom mode editor panel on top of this one.
        CustomGameModeUIController.Instance.Show();
        
        UpdateUI();
    }

    private void OnCloseButtonClicked()
    {
        Hide();
    }

    private void SetLeaderboardTabActive(int index)
    {
        LeaderboardTabBar.SetCurrentTab(index);
        
        // Unlike SetTabActive, this always fetches and leaves _currentTabIndex unchanged.
        UpdateLeaderboard((LeaderboardMode)index);
    }

    private void HandleManualScroll(double delta)
    {
        // Down minus up gives a value from -1 to 1; magnitudes of 0.1 or less are ignored as dead
        // zone.
        float scrollDir = Input.GetActionStrength(InputActions.UiScrollDown) - Input.GetActionStrength(InputActions.UiScrollUp);
    
        if (Mathf.Abs(scrollDir) > 0.1f)
        {
            _scrollPos += scrollDir * ManualScrollSpeed * (float)delta;
        
            // The furthest valid offset is the scrollbar range minus the visible page, so 1500 px
            // of content in a 400 px page allows 1100.
            int maxScroll = (int)(LeaderboardScrollContainer.GetVScrollBar().MaxValue - LeaderboardScrollContainer.GetVScrollBar().Page);
            _scrollPos = Mathf.Clamp(_scrollPos, 0, maxScroll);
        
            LeaderboardScrollContainer.ScrollVertical = (int)_scrollPos;
        }
    }

    private void ResetScrolling()
    {
        // Both values are reset together so the next manual scroll starts from the top instead of
        // an old float position.
        LeaderboardScrollContainer.ScrollVertical = 0;
        _scrollPos = 0f;
    }

    private void CreateDummyLeaderboardEntries(int count)
    {
        EnsureLeaderboardEntries(count);
        
        for (int i = 0; i < count; i++)
        {
            int characterIndex = 1;

            _leaderboardEntries[i].Visible = true;
            // Each dummy row gets rank i, the same name, character 1 and a score of 1.
            _leaderboardEntries[i].SetData(false, i, "Dummy User", characterIndex, 1);
        }
    }
}
