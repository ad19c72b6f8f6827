using System;
using System.Collections.Generic;
using Godot;

[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class LevelManager : Node, IEntity
{
    private const byte InvalidLevelIndex = 255;

    [ExportGroup("Mappings")]
    [Export]
    // ReSharper disable once InconsistentNaming
    public PackedScene[] LevelPrefabs;

    [Export]
    public Node3D WorldRoot;

    [Export]
    public Node PersistentWorldRoot;

    public static LevelManager Instance;

    private readonly NetworkVarByte _activeWorldIndex = new(InvalidLevelIndex);

    /// <summary>
    /// Networked key-value pair that maps the existing level roots.
    /// Could just be Array<Node3D>, but end goal is to have dynamic instancing of levels
    /// </summary>
    private readonly Dictionary<byte, Node3D> _networkRoots = [];

    private readonly Dictionary<string, byte> _playerActiveLevel = new(8);
    private          Node3D                   _currentLevel;
    private readonly NetworkVarString         _sessionIdGameplay = new();
    private readonly List<byte>               _playersToAckUnload = new(8);

    /// <summary>
    /// Level index for the master node, this is set when it has been instantiated for all players.
    /// </summary>
    private int _currentActiveLevelIndex = InvalidLevelIndex;

    private bool _inLevelUnloadOperation;
    private byte _nextLevelIndex;
    public  System.Action OnPostLevelLoad;

    public System.Action OnPreLevelUnload;

    public byte CurrentLevelIndex { get; private set; }

    public bool IsInLoadOperation => _inLevelUnloadOperation;

    #region Godot Methods

    public override void _Ready()
    {
        base._Ready();

        Instance = this;

        // track when game-scene becomes ready
        Analytics.Track("GameSceneLoaded");

        // setup instance roots for levels
        SetupNetworkRoots();

        NetworkComponent.RegisterVar(_activeWorldIndex);
        NetworkComponent.RegisterVar(_sessionIdGameplay);

        // Clients load a level when the synced index changes. The host instead calls
        // SetLevelActive directly, below and in CheckForLevelUnloadCompleted.
        _activeWorldIndex.OnRemoteValueChanged += SetLevelActive;
        _sessionIdGameplay.OnValueChanged += (s) => GameController.Instance.SetGameplaySessionId(Guid.Parse(s));

        if (NetworkComponent.HasAuthority())
        {
            // The host starts on level 0 and pushes it to the clients through _activeWorldIndex.
            SetLevelActive(0);
            _sessionIdGameplay.Value = Guid.NewGuid().ToString();
        }

        // Every member starts as not loaded (255) until it reports in through EventIdLoadedLevel.
        foreach (INetworkLobbyMember member in Network.LobbyManager.LobbyMembers)
        {
            if (member != null)
                _playerActiveLevel[member.GetUserId()] = InvalidLevelIndex;
        }

        // disable main-menu music when entering game
        if (GodotExtensions.IsValid(MainMenuAmbienceAudio.Instance))
            MainMenuAmbienceAudio.Instance.SetPlaying(false);
    }

    public override void _EnterTree()
    {
        base._EnterTree();

        // Network spawns are parented under the network root of CurrentLevelIndex, so they are
        // cleared along with that level.
        Network.ComponentManager.OnGetNetworkSpawnParent += GetCurrentNetworkRoot;
        NetworkComponent.OnNetworkEventReceived          += OnNetworkEventReceived;

        Network.LobbyManager.OnMemberJoined += OnNetworkPlayerJoined;
        Network.LobbyManager.OnMemberLeft   += OnNetworkPlayerLeft;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        // These are static events, so handlers are removed on exit. Otherwise a freed manager
        // would keep receiving callbacks.
        Network.ComponentManager.OnGetNetworkSpawnParent -= GetCurrentNetworkRoot;
        NetworkComponent.OnNetworkEventReceived          -= OnNetworkEventReceived;

        Network.LobbyManager.OnMemberJoined -= OnNetworkPlayerJoined;
        Network.LobbyManager.OnMemberLeft   -= OnNetworkPlayerLeft;
    }

    #endregion

    private void OnNetworkPlayerJoined(INetworkLobbyMember member)
    {
        _playerActiveLevel[member.GetUserId()] = InvalidLevelIndex;

        CheckForLevelUnloadCompleted();
    }

    private void OnNetworkPlayerLeft(INetworkLobbyMember member)
    {
        _playerActiveLevel.Remove(member.GetUserId());

        // don't have to check if an item exists, Remove() returns false if already doesn't exist
        _playersToAckUnload.Remove(member.Index);

        // A departure may have been the last outstanding ack, so completion is checked again here.
        CheckForLevelUnloadCompleted();
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // level started loading now on the server
        // capture this as a "defacto" hands-off prevention from players if they somehow
        // miss letting the server know they unloaded the previous level
        if (eventId == Constants.EventIdRequestLevelLoad && NetworkComponent.HasAuthority())
        {
            NetworkEvent<byte> data = eventData.GetEvent<NetworkEvent<byte>>();
            BeginLevelUnload(data.Value);
        }
        else if (eventId == Constants.EventIdLoadedLevel)
        {
            NetworkEvent<string, byte> data = eventData.GetEvent<NetworkEvent<string, byte>>();
            _playerActiveLevel[data.Value1] = data.Value2;
        }
        else if (eventId == Constants.EventIdUnloadLevel)
        {
            UnloadCurrentLevel();
        }
        else if (eventId == Constants.EventIdUnloadLevelAck && NetworkComponent.HasAuthority())
        {
            NetworkEvent<byte> data = eventData.GetEvent<NetworkEvent<byte>>();
            AckUnloadPlayer(data.Value);
        }
        else if (eventId == Constants.EventIdSetLevelActive)
        {
            NetworkEvent<byte> data = eventData.GetEvent<NetworkEvent<byte>>();
            SetLevelActive(data.Value);
        }
    }

    public PackedScene[] GetLevelPrefabs()
    {
        return LevelPrefabs;
    }

    /// <summary>
    /// Get a reference to the currently loaded, active level entity root.
    /// </summary>
    /// <param name="worldRoot">The node where all of the world entities are held on the client.</param>
    /// <returns>true if the level is valid, false if not.</returns>
    public static bool GetActiveWorldRoot(out Node3D worldRoot)
    {
        // Both the instance and the level are checked. Between the unload and the next load,
        // _currentLevel has been freed and this returns false.
        bool valid = GodotExtensions.IsValid(Instance) && GodotExtensions.IsValid(Instance._currentLevel);
        worldRoot = valid ? Instance._currentLevel : null;
        return valid;
    }

    /// <summary>
    /// Initiate a level restart or load a new level.
    /// </summary>
    /// <param name="index"></param>
    public void RequestLevelLoad(byte index)
    {
        if (!GodotExtensions.IsValid(NetworkComponent))
            return;

        // host can do it locally
        if (NetworkComponent.HasAuthority())
        {
            BeginLevelUnload(index);
        }
        else
        {
            NetworkEvent<byte> data = new()
            {
                Value = index
            };

            NetworkComponent.SendEvent(Constants.EventIdRequestLevelLoad, data);
        }
    }

    /// <summary>
    /// Check if all connected players have loaded a level 
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool HasEveryPlayerLoadedLevelWithIndex(byte index)
    {
        // The first call for a new index records the local player as loaded and broadcasts it.
        // Later calls with the same index skip this, so the event is sent once per level change,
        // not once per poll.
        if (_currentActiveLevelIndex != index && Network.LobbyManager != null &&
            Network.LobbyManager.LocalLobbyMember != null)
        {
            // track local-index -- useful for late joiners
            string userId = Network.LobbyManager.LocalLobbyMember.GetUserId();
            _currentActiveLevelIndex = index;
            _playerActiveLevel[userId] = index;

            NetworkComponent.SendEvent(
                Constants.EventIdLoadedLevel,
                new NetworkEvent<string, byte>(userId, index)
            );
        }

        // Index 0 counts as loaded for everyone, even while other entries still hold
        // InvalidLevelIndex, such as players who joined without reporting a level.
        if (index == 0)
        {
            // if no one loaded anything, and the index is 0, that's fine 
            return true;
        }

        // Every tracked player must report exactly this index. One entry left at InvalidLevelIndex
        // (255) keeps the result false until that player sends EventIdLoadedLevel.
        foreach (byte loadedIndex in _playerActiveLevel.Values)
        {
            if (loadedIndex != index)
                return false;
        }

        return true;
    }

    public Dictionary<string, byte> GetPlayerActiveLevelDict()
    {
        return _playerActiveLevel;
    }

    /// <summary>
    /// Create roots for networked entities
    /// </summary>
    private void SetupNetworkRoots()
    {
        // One network root is created per prefab, with key i matching the prefab index. This
        // limits levels to byte range, and 255 is reserved as InvalidLevelIndex.
        for (int i = 0; i < LevelPrefabs.Length; i++)
        {
            Node3D node = new()
            {
                Name = $"NetworkRoot_{i}"
            };
            WorldRoot.AddChild(node);

            _networkRoots.Add((byte)i, node);
        }
    }

    private PackedScene GetLevelPrefab(byte index)
    {
        if (LevelPrefabs == null || index >= LevelPrefabs.Length)
            return null;

        return LevelPrefabs[index];
    }

    private Node3D GetCurrentNetworkRoot()
    {
        return _networkRoots[CurrentLevelIndex];
    }

    private void ClearAllChildren(Node3D node)
    {
        foreach (Node item in node.GetChildren())
            item.Free();
    }

    private void UnloadCurrentLevel()
    {
        // no level has been loaded
        if (GodotExtensions.IsValid(_currentLevel))
        {
            // triggers respawns
            Network.SceneComponentManager.BeginSceneChange();
            OnPreLevelUnload?.Invoke();
            // Networked spawns live under the per-level network root, not under the level scene.
            // They have to be freed separately from _currentLevel.
            ClearAllChildren(_networkRoots[CurrentLevelIndex]);

            // unloads current root level scene
            _currentLevel.Free();

            Network.SceneComponentManager.EndSceneChange();
        }

        // local unload done, tell server
        if (Network.LobbyManager.LocalLobbyMember != null)
        {
            // Clients report the unload over the network. The host acks itself directly, since it
            // owns _playersToAckUnload. The ack is sent even when nothing was loaded, so a player
            // with no level still counts as done.
            if (!NetworkComponent.HasAuthority())
            {
                NetworkComponent.SendEvent(
                    Constants.EventIdUnloadLevelAck,
                    new NetworkEvent<byte>(Network.LobbyManager.LocalLobbyMember.Index)
                );
            }
            else
            {
                AckUnloadPlayer(Network.LobbyManager.LocalLobbyMember.Index);
            }
        }
    }

    private void AckUnloadPlayer(byte playerId)
    {
        _playersToAckUnload.Remove(playerId);
        CheckForLevelUnloadCompleted();
    }

    private void CheckForLevelUnloadCompleted()
    {
        if (_inLevelUnloadOperation && _playersToAckUnload.Count == 0)
        {
            // Every path that empties the ack list ends here: a normal ack, a player leaving, or a
            // player joining. A join also calls this, but it adds no pending ack, so it can only
            // finish a switch that is already complete.
            SetLevelActive(_nextLevelIndex);
        }
    }

    private void SetLevelActive(byte index)
    {
        _inLevelUnloadOperation = false;

        // BeginSceneChange is opened before the prefab check, but the early return below skips
        // EndSceneChange. An unknown index therefore leaves the scene change open.
        Network.SceneComponentManager.BeginSceneChange();

        if (NetworkComponent.HasAuthority())
        {
            // setting value has the side-effect of triggering a network-sync event on the clients,
            // which in-turn loads the level.
            // If the value being set is the same, the network event will not be fired off,
            // so the event is manually triggered here
            if (_activeWorldIndex.Value != index)
            {
                _activeWorldIndex.Value = index;
            }
            else
            {
                NetworkComponent.SendEvent(
                    Constants.EventIdSetLevelActive,
                    new NetworkEvent<byte>(index)
                );
            }
        }

        PackedScene levelPrefab = GetLevelPrefab(index);
        if (!GodotExtensions.IsValid(levelPrefab))
        {
            Log.Error($"Level not found:\n{index}");
            return;
        }

        // CurrentLevelIndex is set only after the prefab is validated. GetCurrentNetworkRoot keys
        // _networkRoots with it, so it must always name an index that SetupNetworkRoots created.
        CurrentLevelIndex = index;

        _currentLevel = levelPrefab.Instantiate() as Node3D;
        WorldRoot.AddChild(_currentLevel);

        Network.SceneComponentManager.EndSceneChange();

        OnPostLevelLoad?.Invoke();

        // don't know why this works, but this is to fix audio, mic playback after loading the level,
        // the new audio nodes are not properly connected to our custom voice bus
        if (GodotExtensions.IsValid(PlayerManager.Instance))
        {
            foreach (Player player in PlayerManager.Instance.GetAllPlayer())
            {
                if (GodotExtensions.IsValid(player) && GodotExtensions.IsValid(player.NetworkVoicePlayerComponent))
                {
                    player.NetworkVoicePlayerComponent.ResetAudioBus();
                    player.NetworkVoicePlayerComponent.ResetVoiceEffect();
                }
            }
        }
    }

    private void BeginLevelUnload(byte levelId)
    {
        // An unknown index is rejected before any state changes, so the current level stays
        // loaded.
        if (!GodotExtensions.IsValid(GetLevelPrefab(levelId)))
        {
            Log.Error($"Level not found:\n{levelId}");
            return;
        }

        _inLevelUnloadOperation = true;
        _nextLevelIndex = levelId;
        // Clearing the list restarts the handshake. If a new request arrives mid-switch, the
        // earlier target is dropped, and only the latest _nextLevelIndex is loaded.
        _playersToAckUnload.Clear();

        // don't know who wasn't loaded in, but disconnects are handled gracefully
        foreach (INetworkLobbyMember member in Network.LobbyManager.LobbyMembers)
        {
            // skip late-joiners as they don't have the scene loaded to unload
            if (GodotExtensions.IsValid(LateJoinManager.Instance) &&
                LateJoinManager.Instance.IsMemberWaitingForLateJoin(member))
            {
                continue;
            }

            _playersToAckUnload.Add(member.Index);
        }

        // Unloading locally before broadcasting means the host's own ack is taken first. If the
        // host is the only listed member, CheckForLevelUnloadCompleted loads the next level right
        // here, inside this call.
        UnloadCurrentLevel();

        NetworkComponent.SendEvent(Constants.EventIdUnloadLevel);
    }
}
