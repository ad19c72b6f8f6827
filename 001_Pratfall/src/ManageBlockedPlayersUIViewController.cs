using Godot;
using Epic.OnlineServices;
using System.Collections.Generic;

/// <summary>
/// UI controller that shows the list of players the local player has blocked and
/// lets them unblock individual players.
/// </summary>
public partial class ManageBlockedPlayersUIViewController : UIViewControllerBase, ILifecycleHandler
{
    public static ManageBlockedPlayersUIViewController Instance;

    [Export] public PackedScene BlockedPlayerEntryUIPrefab;
    [Export] public Control ListControl;

    /// <summary>
    /// One <see cref="BlockedPlayerUIControl"/> spawned per row.
    /// </summary>
    List<BlockedPlayerUIControl> _spawnedControls = [];

    /// <summary>
    /// Bumped on every list rebuild so asynchronous name-resolution callbacks from a previous
    /// build can detect they're stale and bail instead of overwriting the rebuilt rows.
    /// </summary>
    int _listGeneration;

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;
    }

    public override void Show()
    {
        // Show only does its setup on the hidden-to-visible transition, so repeated Show calls
        // never pause twice, request the cursor twice or rebuild the list.
        if (!IsVisible())
        {
            if (Player.LocalPlayer.IsValid())
            {
                Player.LocalPlayer.SetPauseMode(true);
            }

            InputManager.Instance.RequestShowCursor(this);

            UpdateList();
        }

        base.Show();
    }

    public override void Hide()
    {
        // Mirrors Show: the cursor request is released only when the screen was actually visible,
        // keeping requests and releases paired.
        if (IsVisible())
        {
            if (Player.LocalPlayer.IsValid())
            {
                Player.LocalPlayer.SetPauseMode(false);
            }

            InputManager.Instance.ReleaseShowCursor(this);
        }

        base.Hide();
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        foreach (var control in _spawnedControls)
        {
            control.OnUIUpdate(delta);
        }
    }

    void UpdateList()
    {
        // Invalidate any in-flight resolution from a previous build before we touch the rows.
        _listGeneration++;

        foreach (var control in _spawnedControls)
        {
            // QueueFree defers deletion to the end of the frame, so old rows may still be in the
            // tree briefly; the list is cleared right away so they no longer receive updates.
            control.QueueFree();
        }

        _spawnedControls.Clear();

        var blockedPlayers = LocalBlockListManager.GetBlockedPlayers();
        foreach (var blockedPlayer in blockedPlayers)
        {
            var control = BlockedPlayerEntryUIPrefab.Instantiate<BlockedPlayerUIControl>();
            control.LoadWithPlayer(blockedPlayer);
            // Unblocking a row rebuilds the whole list, which also bumps the generation and drops
            // any name lookup still in flight.
            control.OnUnblocked += UpdateList;
            ListControl.AddChild(control);
            _spawnedControls.Add(control);
        }

        ResolveCurrentUserNames(blockedPlayers);
    }

    /// <summary>
    /// Resolves current usernames for every blocked player on the local platform in one batched EOS query.
    /// </summary>
    void ResolveCurrentUserNames(List<LocalBlockListEntry> blockedPlayers)
    {
        if (!EosManager.IsInitialized || !EosManager.IsLoggedIn)
        {
            return;
        }

        var rows = new List<BlockedPlayerUIControl>();
        var productUserIds = new List<ProductUserId>();
        // Fallback names captured while `blockedPlayers` is guaranteed in-sync with `_spawnedControls`
        // (this method runs the same frame UpdateList just rebuilt), used if EOS resolution fails.
        var storedNames = new List<string>();
        // Rows and entries share the same index because UpdateList added one control per entry in
        // order; the second bound only guards against the two lists differing in length.
        for (int i = 0; i < blockedPlayers.Count && i < _spawnedControls.Count; i++)
        {
            var blockedPlayer = blockedPlayers[i];
            // Only entries from the current platform are resolved through EOS; rows for other
            // platforms keep the name set by LoadWithPlayer.
            if (blockedPlayer.PlatformType != Game.Platform.GetPlatform())
            {
                continue;
            }

            rows.Add(_spawnedControls[i]);
            productUserIds.Add(ProductUserId.FromString(blockedPlayer.PlayerId));
            storedNames.Add(blockedPlayer.PlayerName);
        }

        // With nothing to resolve no request is sent, and the names are left as they are rather
        // than blanked.
        if (productUserIds.Count == 0)
        {
            return;
        }

        // Blank the displayed names while resolution is in flight.
        foreach (var row in rows)
        {
            row.ApplyResolvedName("");
        }

        // The generation is captured here so the callback can compare it against the current value
        // after the request returns.
        int generation = _listGeneration;
        EosManager.ResolveUserNames(productUserIds, (success, usernames) =>
        {
            // The controller was freed or the list was rebuilt while the request was in flight.
            if (!this.IsValid() || generation != _listGeneration)
            {
                return;
            }

            if (!success)
            {
                // Resolution failed: fall back to the names captured in the snapshot.
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].ApplyResolvedName(storedNames[i]);
                }
                return;
            }

            // Results are matched to rows by position, so the i-th username belongs to the i-th
            // requested id; if fewer come back, the remaining rows stay blank.
            for (int i = 0; i < usernames.Count && i < rows.Count; i++)
            {
                // Per-player fallback for names that individually failed to resolve.
                if (usernames[i].IsNotNullOrEmpty())
                {
                    rows[i].ApplyResolvedName(usernames[i]);
                }
                else
                {
                    rows[i].ApplyResolvedName(storedNames[i]);
                }
            }
        });
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        if (!IsVisible() || !InputManager.IsCursorVisible)
        {
            return;
        }

        if (inputEvent.IsActionPressed(InputActions.UiCancel))
        {
            // Hiding waits one frame and re-checks validity, because the node may be freed before
            // the job runs. The input is marked handled during this event.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create(_ =>
            {
                if (!this.IsValid())
                {
                    return;
                }

                Hide();
            });
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
