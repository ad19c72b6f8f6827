using Godot;
using System.Collections.Generic;

/// <summary>
/// handles late join request
/// </summary>
[GlobalClass]
public partial class LateJoinManager : Node, ILifecycleHandler
{
    // public
    [Export]
    public float JoinRequestDuration = 20f;
    /// <summary>
    /// Set in OnEnterTree, so reading it before this node has entered the tree gives null or the
    /// previous instance.
    /// </summary>
    public static LateJoinManager Instance;
    public bool IsLateSpawning = false;
    public bool IsWaitingForSpawnFinish = false;
    // whether we are waiting for all players to have _IsLateJoining marked
    public bool IsWaitingForPlayersMarked = false;
    /// <summary>
    /// Seed, Gold and RevivePosition are captured in TriggerLateJoin before the reload so the
    /// reloaded level can keep the same cave, gold and revive point.
    /// </summary>
    public int Seed;
    public int Gold;
    public Vector3 RevivePosition;

    // internal
    List<(uint id, INetworkLobbyMember member)> _joinRequests = [];
    private bool _joinRequestRunning = false;
    private float _joinRequestTimer = 0f;
    private bool _dialogInProgress = false;
    private JobHandle _delayFinishJob;

    // returns whether a specific member has an active late join request
    public bool IsMemberWaitingForLateJoin(INetworkLobbyMember member)
    {
        // Compares members by reference, so the same member asking twice shows up as two entries,
        // and both get answered later.
        foreach ((uint, INetworkLobbyMember) request in _joinRequests)
        {
            if (request.Item2 == member) return true;
        }
        return false;
    }

    #region lifecycle
    public void OnEnterTree()
    {
        Instance = this;
    }
    public void OnStart()
    {
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
        Network.HandshakeHandler.CustomHandshakeHandlingCallback += CustomHandshakeHandlingCallback;
    }
    public void OnDestroy()
    {
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
        Network.HandshakeHandler.CustomHandshakeHandlingCallback -= CustomHandshakeHandlingCallback;
    }
    #endregion

    #region event handling
    // called when a peer sends a network join request after the lobby level has been loaded, thus disregarding the normal handshake handling rules
    private bool CustomHandshakeHandlingCallback(uint requestId, INetworkLobbyMember sender)
    {
        // reject if level is loading
        if (GodotExtensions.IsValid(LevelManager.Instance) && LevelManager.Instance.IsInLoadOperation)
        {
            // Returning true here means this handler has answered the request, so the normal
            // handshake rules are skipped.
            Network.HandshakeHandler.AnswerHandshake(requestId, sender, NetworkHandshakeResponseType.RejectedJoinNotAllowed);
            return true;
        }

        // process late join if valid
        if (GodotExtensions.IsValid(WorldEntity.Instance) && !WorldEntity.Instance.IsHub)
        {
            // Requests are queued rather than answered, and several can pile up while the prompt
            // is running; they are all answered together later.
            Log.Always($"[LateJoin] received request mid game, handling late join");
            _joinRequests.Add((requestId, sender));
            SetJoinRequestRunning(true);
            return true;
        }
        // False hands the request back to the normal handshake handling, for example in the hub.
        return false;
    }
    // called whenever a new level has been loaded
    private void OnPostLevelLoad()
    {
        // A level load always ends any running prompt, so a late reload cannot leave the toast
        // visible.
        if (_joinRequestRunning && !IsLateSpawning)
        {
            AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
        }
        SetJoinRequestRunning(false);

        // outstanding late join popup when loaded a new level
        if (_dialogInProgress)
        {
            // A dialog still open when the level changes would later call TriggerLateJoin on stale
            // state, so its requests are rejected here. The dialog callback can still run
            // afterwards.
            _dialogInProgress = false;
            AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
        }

        // we finished a late join, and reloaded the lobby level, answer requests
        if (IsLateSpawning)
        {
            Log.Always($"[LateJoin] level reloaded");
            // Approval is sent only after the reload, so joiners connect to the rebuilt level and
            // not the one being torn down.
            AnswerJoinRequests(NetworkHandshakeResponseType.Approved);
            // Cancelling first stops an earlier delay job from setting the flag at the wrong
            // moment.
            Job.Cancel(ref _delayFinishJob);
            // delay setting IsWaitingForSpawnFinish to give remote spawners a chance to spawn before the spawn freezing mechanism kicks in
            _delayFinishJob = WaitJob.Create((job) =>
            {
                // The wait is 5 in WaitJob's own unit; until it passes, OnUpdate does not check
                // whether spawning has finished.
                IsWaitingForSpawnFinish = true;
            }, 5, null);
        }

        // Cleared on every load, because the reload that this flag waited for has now happened.
        IsWaitingForPlayersMarked = false;
    }

    [DebugAction("Level")]
    private void SimulateLateJoin()
    {
        SetJoinRequestRunning(true);
    }
    [DebugAction("Level")]
    private void TriggerLateJoin()
    {
        Log.Always("[LateJoin] starting late join");
        // disconnect new connections
        Network.SetAcceptNewConnections(false);

        // mark late spawning process
        IsLateSpawning = true;
        // Reset so that a spawn-finish wait left over from an earlier late join cannot end this
        // one early.
        IsWaitingForSpawnFinish = false;
        Job.Cancel(ref _delayFinishJob);

        // store states that we want to preserve
        Seed = ProceduralCaveComponent.Instance.WorldSeed;
        Gold = GoldManager.Instance.CurrentGoldCoins;
        // Must run before the reload, because it reads the spawn manager and flag poles of the
        // current level.
        RevivePosition = GetPlayerSpawnPosition();

        // mark all existing players as "late joining"
        foreach (Player player in PlayerManager.Instance.GetAllPlayer())
        {
            if (GodotExtensions.IsValid(player))
            {
                // Only requests the flag; the reload is delayed until OnUpdate sees IsLateJoining
                // set on every valid player.
                player.PlayerLateJoinComponent.RequestMarkLateJoin();
            }
        }
        // wait until all players got their flag marked before reloading the level
        // reload level in update
        IsWaitingForPlayersMarked = true;
    }
    // answers all requests with given response type
    private void AnswerJoinRequests(NetworkHandshakeResponseType type)
    {
        Log.Always($"[LateJoin] answering late join requests with {type}");
        foreach ((uint, INetworkLobbyMember) request in _joinRequests)
        {
            Network.HandshakeHandler.AnswerHandshake(request.Item1, request.Item2, type);
        }
        // Cleared after answering, so each request id is answered only once.
        _joinRequests.Clear();
    }
    // sets the internal flag that keeps track of whether a new join request is being processed
    private void SetJoinRequestRunning(bool running)
    {
        _joinRequestRunning = running;
        if (running)
        {
            // The timer resets on every new request, so a second request restarts the full
            // JoinRequestDuration window.
            _joinRequestTimer = 0f;
            if (GodotExtensions.IsValid(PlayerHudController.Instance))
            {
                PlayerHudController.Instance.LateJoinToastControl.Visible = true;
            }
        }
        else
        {
            if (GodotExtensions.IsValid(PlayerHudController.Instance))
            {
                PlayerHudController.Instance.LateJoinToastControl.Visible = false;
            }
        }
    }
    #endregion

    #region update

    public void OnUpdate(double delta)
    {
        // Only the authority, meaning the host, runs the prompt and the late-spawn steps; on other
        // peers this returns at once.
        if (!GodotExtensions.IsValid(LevelManager.Instance) || !LevelManager.Instance.NetworkComponent.HasAuthority())
        {
            return;
        }

        // check if we are currently waiting for request answer
        if (_joinRequestRunning)
        {
            // cancel join request if the game ends
            if (GodotExtensions.IsValid(GameOverUIController.Instance) && GameOverUIController.Instance.IsVisible())
            {
                SetJoinRequestRunning(false);
                AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
                return;
            }
            // accept allow late join
            else if (Input.IsActionJustPressed(InputActions.UiAcceptLateJoin))
            {
                // The prompt stops before the dialog opens, so the timeout cannot reject requests
                // while the host is choosing.
                SetJoinRequestRunning(false);

                DialogUIShowOptions showOptions = new()
                {
                    Title = Localization.MidGameJoinPopupTitle,
                    Message = Localization.MidGameJoinPopupDescription,
                    OkButtonText = Localization.MidGameJoinPopupAccept,
                    CancelButtonText = Localization.MidGameJoinPopupCancel,
                    HideCancelButton = false
                };
                // OnPostLevelLoad uses this flag to reject requests whose dialog was interrupted
                // by a level change.
                _dialogInProgress = true;
                DialogUIViewController.Instance.Show(showOptions, (answer) =>
                {
                    _dialogInProgress = false;
                    if (answer)
                    {
                        TriggerLateJoin();
                    }
                    else
                    {
                        AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
                    }
                });
                return;
            }
            // decline late join
            else if (Input.IsActionJustPressed(InputActions.UiDeclineLateJoin))
            {
                SetJoinRequestRunning(false);
                AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
                return;
            }
            // decline by timeout
            else
            {
                // update timer and ui
                _joinRequestTimer += (float)delta;
                if (GodotExtensions.IsValid(PlayerHudController.Instance))
                {
                    // A fraction from 0 to 1; for example, 5 seconds of 20 gives 0.25.
                    PlayerHudController.Instance.LateJoinProgressBar.Value = _joinRequestTimer / JoinRequestDuration;
                }
                if (_joinRequestTimer >= JoinRequestDuration)
                {
                    SetJoinRequestRunning(false);
                    AnswerJoinRequests(NetworkHandshakeResponseType.RejectedJoinNotAllowed);
                    return;
                }
            }

        }

        // check for late spawn logic
        if (IsLateSpawning)
        {
            // check if all clients have their marked flags set so that all clients will spawn in the correct world 
            bool allClientsMarked = true;
            // check if all clients have finished their late join spawning process, and we can close the spawn export
            bool allClientsFinishedSpawning = true;
            foreach (Player player in PlayerManager.Instance.GetAllPlayer())
            {
                if (GodotExtensions.IsValid(player))
                {
                    // The same flag serves both phases: all set means every player is marked, and
                    // all cleared means every player has finished spawning. Invalid players count
                    // toward both.
                    if (!player.PlayerLateJoinComponent.IsLateJoining.Value)
                    {
                        allClientsMarked = false;
                    }
                    if (player.PlayerLateJoinComponent.IsLateJoining.Value)
                    {
                        allClientsFinishedSpawning = false;
                    }
                }
            }

            if (IsWaitingForPlayersMarked)
            {
                // when all players are marked, reload the lobby level
                if (allClientsMarked)
                {
                    Log.Always($"[LateJoin] late join, all players marked, reloading level");
                    IsWaitingForPlayersMarked = false;
                    // After this, IsLateSpawning stays true across the reload, which makes
                    // OnPostLevelLoad approve the queued joins.
                    LevelManager.Instance.RequestLevelLoad(1);
                }
            }
            // wait until all clients are finished late spawning
            else if (IsWaitingForSpawnFinish)
            {
                // when all players are spawned, we are done
                if (allClientsFinishedSpawning)
                {
                    IsLateSpawning = false;
                    IsWaitingForSpawnFinish = false;
                    if (GodotExtensions.IsValid(WorldEntity.Instance))
                    {
                        WorldEntity.Instance.IsLateJoining.Value = false;
                    }
                    Log.Always($"[LateJoin] done late join");

                    // allow new connections again
                    Network.SetAcceptNewConnections(true);
                }
            }
        }
    }

    private Vector3 GetPlayerSpawnPosition()
    {
        // Falls back to the origin when there is no spawn manager.
        Vector3 pos = new Vector3(0, 0, 0);
        if (GodotExtensions.IsValid(PlayerSpawnManager.Instance))
        {
            pos = PlayerSpawnManager.Instance.GlobalPosition;
        }
        List<Node> activePoles = NodeInstanceRegistry.Instance.GetInstances(typeof(BiomeFlagPoleComponent));
        foreach (Node node in activePoles)
        {
            if (node is BiomeFlagPoleComponent pole)
            {
                // Keeps the activated pole lowest on Y that has a revive component, so the deepest
                // point reached wins; only poles below the spawn manager can replace it.
                if (GodotExtensions.IsValid(pole) &&
                    pole.IsActivated && pole.GlobalPosition.Y < pos.Y &&
                    GodotExtensions.IsValid(pole.Entity.InteractableReviveAllComponent))
                {
                    pos = pole.Entity.InteractableReviveAllComponent.RevivePoint.GlobalPosition;
                }
            }
        }
        return pos;
    }
    #endregion
}
