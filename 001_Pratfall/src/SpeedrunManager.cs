/*
 * Times a speedrun, shows the elapsed time in the UI every frame, and submits the final time to a
 * weekly Steam leaderboard. StartRun records the start tick and lobby size, and EndRun stops the
 * clock. The authority then writes the time to a networked variable, broadcasts a submit event and
 * submits locally, while non-authority peers submit the received time to their own board.
 * LoadLeaderboards, run from OnReady, resolves the current and previous week boards through
 * callbacks. Each submission carries 64 ints: the lobby size, then quantized positions sampled
 * along the local player's journey.
 */
using Godot;
using System;
using System.Threading.Tasks;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class SpeedrunManager : Node, IEntity
{
    public static SpeedrunManager Instance;

    /// <summary>
    /// Replicated result of the last run, written only by the authority in EndRun; other code
    /// observes it through OnLastRunTimeChanged.
    /// </summary>
    private readonly NetworkVarULong _lastRunTimeNetworkVar = new NetworkVarULong(0);

    public ulong LastRunTime => _lastRunTimeNetworkVar.Value;

    public System.Action<ulong> OnLastRunTimeChanged;

    private bool _isActive = false;
    /// <summary>
    /// Milliseconds from Time.GetTicksMsec at StartRun.
    /// </summary>
    private ulong _startTime = 0;
    private int _startMemberCount = 0;
    /// <summary>
    /// Set in StartRun; SubmitTimeToLeaderboard refuses to submit while it is null or empty, so a
    /// peer that never started a run does not submit.
    /// </summary>
    private string _currentLeaderboardName = null;

    private bool _hasLeaderboard = false;
    private bool _hasPreviousLeaderboard = false;
    private Steamworks.Data.Leaderboard _leaderboard;
    private Steamworks.Data.Leaderboard _previousLeaderboard;
    /// <summary>
    /// One static buffer shared by every submission: slot 0 is the lobby size and slots 1 to 63
    /// hold packed positions.
    /// </summary>
    private static readonly int[] LeaderboardScoreData = new int[64];

    #region Godot lifecycle

    public void OnEnterTree()
    {
        NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnReady()
    {
        base._Ready();
        Instance = this;
        NetworkComponent.RegisterVar(_lastRunTimeNetworkVar, NetworkMessageSendOption.Reliable);
        _lastRunTimeNetworkVar.OnValueChanged += v => 
        { 
            OnLastRunTimeChanged?.Invoke(v); 
        };

        LoadLeaderboards();
    }

    public void OnExitTree()
    {
        base._ExitTree();
        // Ends any active run as a failure, so the authority still publishes the time but nothing
        // reaches the leaderboard.
        EndRun(success: false);
        NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    #endregion

    #region Network events

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // The authority already submitted in EndRun, so only non-authority peers act on this
        // event.
        if (eventId == Constants.EventIdSubmitSpeedrunTime && !NetworkComponent.HasAuthority())
        {
            var networkEvent = eventData.GetEvent<NetworkEvent<ulong>>();
            SubmitTimeToLeaderboard(networkEvent.Value);
        }
    }

    #endregion

    public override void _Process(double delta)
    {
        base._Process(delta);

        if (!_isActive || !GodotExtensions.IsValid(SpeedrunUIController.Instance))
            return;

        ulong currentTime = Time.GetTicksMsec() - _startTime;
        SpeedrunUIController.Instance.SetTime(currentTime);
    }

    public bool IsInRun()
    {
        return _isActive;
    }

    public void StartRun()
    {
        // Repeated calls while running keep the original start time.
        if (_isActive)
            return;

        _isActive = true;
        _startTime = Time.GetTicksMsec();
        _startMemberCount = Network.LobbyManager.LobbyMembers.Count;

        _currentLeaderboardName = GetCurrentWeekLeaderboardName();

        if (GodotExtensions.IsValid(SpeedrunUIController.Instance))
        {
            SpeedrunUIController.Instance.Show(true);
        }
    }

    public void EndRun(bool success, Action<bool, SpeedrunLeaderboardUpdate> onComplete = null)
    {
        // Does nothing when no run is active, which makes the call in OnExitTree harmless after a
        // normal finish.
        if (!_isActive)
            return;
        
        _isActive = false;
        if (GodotExtensions.IsValid(SpeedrunUIController.Instance))
        {
            SpeedrunUIController.Instance.Show(false);
        }

        ulong finalTime = Time.GetTicksMsec() - _startTime;
        // The authority publishes the time even for failed runs.
        if (NetworkComponent.HasAuthority())
        {
            _lastRunTimeNetworkVar.Value = finalTime;
        }
        // On this early return onComplete is never invoked, so callers get no callback for failed
        // runs or on non-authority peers.
        if (!success || !NetworkComponent.HasAuthority())
            return;

        NetworkComponent.SendEvent(Constants.EventIdSubmitSpeedrunTime, new NetworkEvent<ulong>(finalTime));
 
        SubmitTimeToLeaderboard(finalTime, onComplete);
    }

    public bool HasLeaderboard()
    {
        return _hasLeaderboard;
    }

    public bool HasPreviousLeaderboard()
    {
        return _hasPreviousLeaderboard;
    }

    public void LoadLeaderboards()
    {
        // Without a valid Steam client both leaderboard flags stay false.
        if (!Steamworks.SteamClient.IsValid)
            return;

        // The callbacks can arrive later; until then HasLeaderboard returns false and submissions
        // are rejected.
        SteamLeaderboardHelper.CreateLeaderboard(GetCurrentWeekLeaderboardName(), (success, leaderboard) =>
        {
            _hasLeaderboard = success;
            _leaderboard = leaderboard;
        });

        SteamLeaderboardHelper.CreateLeaderboard(GetPreviousWeekLeaderboardName(), (success, leaderboard) =>
        {
            _hasPreviousLeaderboard = success;
            _previousLeaderboard = leaderboard;
        });
    }

    /// <summary>
    /// Player mode ignores count and asks for ten entries on each side of the user; an unmatched
    /// mode returns null.
    /// </summary>
    public async Task<Steamworks.Data.LeaderboardEntry[]> GetLeaderboardEntriesAsync(LeaderboardMode mode, int count = 20)
    {
        switch (mode)
        {
            case LeaderboardMode.Player:
                return await _leaderboard.GetScoresAroundUserAsync(-10, 10);
            case LeaderboardMode.Friends:
                return await _leaderboard.GetScoresFromFriendsAsync();
            case LeaderboardMode.Top:
                return await _leaderboard.GetScoresAsync(count);
            case LeaderboardMode.Previous:
                return await _previousLeaderboard.GetScoresAsync(count);
        }
        return null;
    }

    public void GetCurrentRank(Action<bool, int, int> onComplete)
    {
        if (!_hasLeaderboard)
        {
            // Reports failure with -1 for both numbers when the current board is not loaded.
            onComplete?.Invoke(false, -1, -1);
            return;
        }
        SteamLeaderboardHelper.GetCurrentRank(_leaderboard, onComplete);
    }

    private void SubmitTimeToLeaderboard(ulong time, Action<bool, SpeedrunLeaderboardUpdate> onComplete = null)
    {
        if (string.IsNullOrEmpty(_currentLeaderboardName) || !_hasLeaderboard)
        {
            onComplete?.Invoke(false, default);
            return;
        }

        // Runs are never submitted while this client has mods enabled or any player uses them.
        if (ModManager.EnabledModCount > 0 || PlayerManager.Instance.IsSomeoneUsingMods())
        {
            onComplete?.Invoke(false, default);
            return;
        }

        int finalScore;
        // Steam scores are int, so times above int.MaxValue milliseconds (about 24.8 days) are
        // stored as int.MaxValue.
        if (time > int.MaxValue)
        {
            finalScore = int.MaxValue;
        }
        else
        {
            finalScore = (int)time;
            if (finalScore < 0)
            {
                finalScore = int.MaxValue;
            }
        }

        LeaderboardScoreData[0] = _startMemberCount;
        FillPlayerJourney();

        // The helper's update is copied field by field into a SpeedrunLeaderboardUpdate for the
        // caller.
        SteamLeaderboardHelper.SubmitScore(_leaderboard, finalScore, (success, update) =>
        {
            SpeedrunLeaderboardUpdate newupdate = new SpeedrunLeaderboardUpdate
            {
                Score = update.Score,
                Changed = update.Changed,
                NewGlobalRank = update.NewGlobalRank,
                OldGlobalRank = update.OldGlobalRank,
            };
            onComplete?.Invoke(success, newupdate);
        }, LeaderboardScoreData);
    }

    private void FillPlayerJourney()
    {
        // Clears slots 1 to 63 so samples from an earlier run cannot leak into this one.
        for (int i = 1; i < LeaderboardScoreData.Length; i++)
        {
            LeaderboardScoreData[i] = 0;
        }
        if (GodotExtensions.IsValid(Player.LocalPlayer))
        {
            var journeyRecord = Player.LocalPlayer.PlayerJourneyRecordComponent;
            if (journeyRecord?.SpeedrunPositions == null)
            {
                return;
            }
            // Spreads 63 samples over the journey, for example a total time of 126 gives a step of
            // 2 and samples at 0, 2, up to 124.
            float timePerPackedFieldStep = journeyRecord.GetTotalTime() / (LeaderboardScoreData.Length - 1);
            int packedFieldPosition = 1;
            for (float t = 0; t < journeyRecord.GetTotalTime(); t += timePerPackedFieldStep)
            {
                Vector4 previous = Vector4.Zero;
                foreach (var pos in journeyRecord.SpeedrunPositions)
                {
                    // Finds the first recorded point later than t and interpolates from the point
                    // before it. Before the first point, interpolation starts from the origin at
                    // time 0. If t lies past every point, no sample is written for that step.
                    if (pos.W > t)
                    {
                        Vector3 prevPos = new Vector3(previous.X, previous.Y, previous.Z);
                        Vector3 nextPos = new Vector3(pos.X, pos.Y, pos.Z);
                        float span = pos.W - previous.W;
                        Vector3 actualPos = prevPos.Lerp(nextPos, (t - previous.W) / span);
                        // Float accumulation can produce an extra sample; the clamp keeps the
                        // index at most 63, so it overwrites the last slot.
                        LeaderboardScoreData[Mathf.Clamp(packedFieldPosition++, 0, LeaderboardScoreData.Length - 1)] = QuantizePosition(actualPos);
                        break;
                    }
                    previous = pos;
                }
            }
        }
    }

    private int QuantizePosition(Vector3 pos)
    {
        const float worldSize = 256;
        // X and Z are clamped to plus or minus 256 and mapped to 0 to 255, for example 0 maps to
        // 127.5 and rounds to 128.
        byte x = (byte)Mathf.RoundToInt((Mathf.Clamp(pos.X, -worldSize, worldSize) + worldSize) / worldSize / 2f * byte.MaxValue);
        byte z = (byte)Mathf.RoundToInt((Mathf.Clamp(pos.Z, -worldSize, worldSize) + worldSize) / worldSize / 2f * byte.MaxValue);

        const float depthLimit = 300;
        // Y is clamped to the range from -300 to 0 and mapped to 0 to 65535, for example -150
        // gives 32767.5 and rounds to 32768.
        ushort y = (ushort)Mathf.RoundToInt((Mathf.Clamp(pos.Y, -depthLimit, 0) + depthLimit) / depthLimit * ushort.MaxValue);

        // Packs x into bits 24 to 31, y into bits 8 to 23 and z into bits 0 to 7; an x of 128 or
        // more makes the int negative.
        return x << 24 | y << 8 | z;
    }


    public static Vector3 DequantizePosition(int packed)
    {
        // Reverses QuantizePosition with about two units of horizontal precision, for example a
        // stored x of 128 decodes to about 1.0 instead of 0.
        byte x = (byte)((packed >> 24) & 0xFF);
        ushort y = (ushort)((packed >> 8) & 0xFFFF);
        byte z = (byte)(packed & 0xFF);

        const float worldSize = 256;
        float xfloat = (x / (float)byte.MaxValue) * worldSize * 2f - worldSize;

        const float depthLimit = 300;
        float yfloat = (y / (float)ushort.MaxValue) * depthLimit - depthLimit;

        float zfloat = (z / (float)byte.MaxValue) * worldSize * 2f - worldSize;
        return new Vector3(xfloat, yfloat, zfloat);
    }

    public static string GetCurrentWeekLeaderboardName(bool forceNonDebugLeaderboard = false)
    {
        const string baseName = "Weekly";
        // The name is "Weekly_" followed by the week-and-year string from the helper.
        return $"{baseName}_{Helper.GetCalendarWeekAndYear()}";
    }
    public static string GetPreviousWeekLeaderboardName()
    {
        const string baseName = "Weekly";
        // Computes the name from a UTC date seven days back.
        return $"{baseName}_{Helper.GetCalendarWeekAndYear(DateTime.UtcNow.AddDays(-7))}";
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
