/*
 * Runs a challenge start screen that shows a countdown to the next weekly seed and a scrollable
 * leaderboard fetched from SpeedrunManager. Leaderboard rows come from a pool of prefab instances
 * under LeaderboardEntriesRoot. The pool grows on demand and never shrinks, and each refresh hides
 * every row before filling the first ones with results. Show and Hide request and release the
 * cursor and toggle the player HUD only when visibility actually changes, so each request is
 * paired with one release. OnUIUpdate applies held scroll input every frame and refreshes the
 * countdown once per accumulated second.
 */
using Godot;
using System;
using System.Collections.Generic;
using Steamworks;
using Steamworks.Data;

[GlobalClass]
public partial class GameStartChallengeUIController : UIViewControllerBase
{
    /// <summary>
    /// Set in _EnterTree, so it refers to whichever instance entered the tree last.
    /// </summary>
    public static GameStartChallengeUIController Instance;
    [ExportGroup("Mode")]
    [Export]
    public Label SeedCountdownLabel;

    [ExportGroup("Leaderboard")]
    [Export]
    public int LeaderboardCount = 20;
    [Export]
    public PackedScene LeaderboardEntryPrefab;
    [Export]
    public ScrollContainer LeaderboardScrollContainer;
    [Export]
    public Control LeaderboardControl;
    [Export]
    public Control LeaderboardLoading;
    [Export]
    public Control LeaderboardEntriesRoot;
    [Export]
    public TabBar LeaderboardTabBar;
    [Export]
    public float ManualScrollSpeed = 700.0f;
    [Export]
    public bool ShowDummyLeaderboardData = false;

    /// <summary>
    /// Row controllers whose indices line up with the leaderboard results; capacity for 32 is
    /// reserved up front.
    /// </summary>
    private readonly List<LeaderboardEntryUIController> _leaderboardEntries = new (32);
    private LeaderboardMode _leaderboardMode;
    /// <summary>
    /// Subtracting one second instead of resetting keeps the leftover fraction, e.g. 1.02 leaves
    /// 0.02, so ticks do not drift.
    /// </summary>
    private double _updateSeedCountdownTime;
    /// <summary>
    /// Float shadow of the scroll offset, because ScrollVertical is an int and small per-frame
    /// steps such as 0.4 px would truncate to nothing.
    /// </summary>
    private float _scrollPos;

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;
        ShowDummyLeaderboardData = false;
    }

    public override void _Ready()
    {
        base._Ready();
        ResetScrolling();
        LeaderboardLoading.Visible = false;
        // Pre-creates 20 hidden rows before any fetch has run.
        EnsureLeaderboardEntries(20);
        UpdateUI();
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

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);
        HandleManualScroll(delta);
        
        _updateSeedCountdownTime += delta;
        if (_updateSeedCountdownTime >= 1.0f)
        {
            _updateSeedCountdownTime -= 1.0f;
            UpdateSeedCountdownLabel();
        }
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        // Cancel is ignored while the view is hidden or the cursor is not shown.
        if (!IsVisible())
        {
            return;
        }

        if (!InputManager.IsCursorVisible)
        {
            return;
        }

        if (inputEvent.IsActionReleased(InputActions.UiCancel))
        {
            // The input is marked handled at release time, during this event; the close is
            // deferred by one frame.
            GetViewport().SetInputAsHandled();
            // The close runs one frame later, and the node is re-checked because it may have been
            // freed in the meantime.
            WaitFrameJob.Create(_ =>
            {
                if (this.IsValid())
                {
                    OnCloseButtonClicked();
                }
            }, 1);
        }
    }

    public override void Show()
    {
        // Guards against requesting the cursor twice when Show is called on an already visible
        // view.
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
            // Releases the request made in Show, using the same owner.
            InputManager.Instance.ReleaseShowCursor(this);
            PlayerHudController.Instance.SetVisible(true);
        }
        
        base.Hide();
    }

    private void EnsureLeaderboardEntries(int count)
    {
        var currentEntriesCount = _leaderboardEntries.Count;
        // For example, a pool of 20 asked for 100 creates 80 rows; a smaller count creates none
        // and leaves the extra rows in place.
        var neededEntries = count - currentEntriesCount;
        if (neededEntries <= 0)
        {
            return;
        }

        for (var i = 0; i < neededEntries; i++)
        {
            var leaderboardEntry = LeaderboardEntryPrefab.Instantiate<LeaderboardEntryUIController>();
            leaderboardEntry.SetVisible(false);
            LeaderboardEntriesRoot.AddChild(leaderboardEntry);
            _leaderboardEntries.Add(leaderboardEntry);
        }
    }

    private void HideAllLeaderboardEntries()
    {
        // The loading indicator stays up until UpdateLeaderboard clears it after filling the rows.
        LeaderboardLoading.Visible = true;
        foreach (var leaderboardEntry in _leaderboardEntries)
        {
            leaderboardEntry.SetVisible(false);
        }
    }

    private void UpdateUI()
    {
        if (LeaderboardControl.IsValid() 
            && SpeedrunManager.Instance.HasLeaderboard())
        {
            LeaderboardControl.Visible = true;
            UpdateLeaderboard(_leaderboardMode);
        }
    }

    /// <summary>
    /// Fire-and-forget: callers continue before the fetch finishes, and any exception is caught at
    /// the bottom.
    /// </summary>
    private async void UpdateLeaderboard(LeaderboardMode mode)
    {
        try
        {
            // The mode is stored first so that later UpdateUI calls refetch the same mode.
            _leaderboardMode = mode;
            if (!SpeedrunManager.Instance.HasLeaderboard())
            {
                return;
            }
            
            HideAllLeaderboardEntries();   

            if (ShowDummyLeaderboardData)
            {
                CreateDummyLeaderboardEntries(100);
            }
            else
            {
                // Requests up to LeaderboardCount entries; a null result leaves every row hidden.
                var leaderboardEntries = await SpeedrunManager.Instance.GetLeaderboardEntriesAsync(mode, LeaderboardCount);
                if (leaderboardEntries != null)
                {
                    var entryCount = leaderboardEntries.Length;
                    // Grows the pool when there are more results than rows; rows past entryCount
                    // stay hidden from HideAllLeaderboardEntries.
                    EnsureLeaderboardEntries(entryCount);

                    var userId = Steam.UserId;
                    for (var i = 0; i < entryCount; i++)
                    {
                        var entry = leaderboardEntries[i];
                        // Compares Steam IDs to flag the local player's row.
                        var isCurrentUser = entry.User.Id == userId;

                        // Defaults to 1. The first Details value replaces it when present and not
                        // 1, e.g. Details [3] gives 3, while null or empty Details gives 1.
                        var delta = 1;
                        if (entry.Details is { Length: > 0 })
                        {
                            var encoded = entry.Details[0];
                            if (encoded != 1)
                            {
                                delta = encoded;
                            }
                        }

                        _leaderboardEntries[i].SetVisible(true);
                        _leaderboardEntries[i].SetData(isCurrentUser, entry.GlobalRank, entry.User.Name, delta, entry.Score);
                    }
                }
            }

            LeaderboardLoading.Visible = false;
        }
        catch
        {
        }
    }

    private void UpdateSeedCountdownLabel()
    {
        var span = TimeSpan.FromSeconds(Helper.GetSecondsUntilNextWeek());
        // For example, 200000 seconds is 2 days 7 h 33 min 20 s, shown as "02:07:33:20"; the day
        // count is truncated to a whole number.
        var text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", (int)span.TotalDays, span.Hours, span.Minutes, span.Seconds);
        SeedCountdownLabel.Text = text;
    }

    // Signal Responses

    private void OnStartGameClicked()
    {
        // The mode is set before hiding and loading, so the level load runs with it.
        GameModeManager.Instance.SetMode(1);
        Hide();
        
        GameController.Instance.LoadGameplayLevelInNetwork(false);
    }

    private void OnCloseButtonClicked()
    {
        Hide();
    }

    // Manual Scroll Input

    private void HandleManualScroll(double delta)
    {
        // Positive means down; the 0.1 dead zone filters small analog drift.
        var direction = Input.GetActionStrength(InputActions.UiScrollDown) -
                        Input.GetActionStrength(InputActions.UiScrollUp);
        if (Mathf.Abs(direction) > 0.1f)
        {
            _scrollPos += direction * ManualScrollSpeed * (float)delta;

            var scrollBar = LeaderboardScrollContainer.GetVScrollBar();
            // The furthest reachable offset, e.g. MaxValue 1500 with Page 400 gives 1100.
            var maxScroll = (int)(scrollBar.MaxValue - scrollBar.Page);
            _scrollPos = Mathf.Clamp(_scrollPos, 0, maxScroll);

            LeaderboardScrollContainer.ScrollVertical = (int)_scrollPos;
        }
    }

    private void ResetScrolling()
    {
        // Both values are reset so the next manual scroll starts from the top instead of a stale
        // float.
        LeaderboardScrollContainer.ScrollVertical = 0;
        _scrollPos = 0.0f;
    }

    // Debug functions

    private void CreateDummyLeaderboardEntries(int count)
    {
        // Fills rows with placeholders that use the loop index as the rank.
        EnsureLeaderboardEntries(count);
        
        for (var i = 0; i < count; i++)
        {
            var delta = 1;

            _leaderboardEntries[i].SetVisible(true);
            _leaderboardEntries[i].SetData(false, i, "Dummy User", delta, 1);
        }
    }
}
