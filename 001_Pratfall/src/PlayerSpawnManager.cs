/*
 * Places the local player in the level. On the first frame, through a WaitFrameJob, and again
 * after every level load, it spawns a new player or moves the existing one for the local lobby
 * index. The player goes to the late-join position, to the spawn point matching its index, to the
 * first available spawn, or else just above this manager. A static Instance and LevelManager's
 * OnPostLevelLoad event are shared with other code.
 */
using System.Runtime.CompilerServices;
using Godot;
using ExportGroupAttribute = Godot.ExportGroupAttribute;
using ExportAttribute = Godot.ExportAttribute;

[GlobalClass, ScriptPath("res://scripts/player/PlayerSpawnManager.cs")]
public partial class PlayerSpawnManager : Node3D, ILifecycleHandler
{
    /// <summary>
    /// Set in _EnterTree, so this points at the most recently entered manager.
    /// </summary>
    public static PlayerSpawnManager Instance;

    /// <summary>
    /// When true, SpawnLocalPlayer returns without doing anything.
    /// </summary>
    public static bool DebugIgnorePlayerSpawn;

    [ExportGroup("Mappings")]
    [Export]
    public PackedScene PlayerPrefab;

    [Export]
    public Godot.Collections.Array<PlayerSpawn> PlayerSpawns;
    
    private JobHandle _spawnJob;
    
    
    public override void _EnterTree()
    {
        Instance = this;

        base._EnterTree();
    }

    public override void _Ready()
    {
        base._Ready();

        // The first spawn runs through a WaitFrameJob, and the handle is kept so OnDestroy can
        // cancel it.
        _spawnJob = WaitFrameJob.Create((_) => SpawnLocalPlayer());

        // Each completed level load spawns or repositions the local player again.
        LevelManager.Instance.OnPostLevelLoad += SpawnLocalPlayer;
    }

    public void OnDestroy()
    {
        // Cancelling the job and unsubscribing stop both paths from calling SpawnLocalPlayer after
        // this node is gone.
        Job.Cancel(ref _spawnJob);

        LevelManager.Instance.OnPostLevelLoad -= SpawnLocalPlayer;
    }

    public override void _Notification(int what) => this.ProcessNotification(what);

    /// <summary>
    /// Spawns a player for the local lobby member.
    /// </summary>
    private void SpawnLocalPlayer()
    {
        // IsValid(this) also guards the deferred and event-driven calls against a freed node.
        if (!GodotExtensions.IsValid(this) || DebugIgnorePlayerSpawn) return;

        byte lobbyIndex = 1; // 1 = Server (we are not in a network)

        // If networking is active, use the index of the lobby member
        if (Network.IsReady)
        {
            var localPlayer = Network.LobbyManager.LocalLobbyMember;
            if (localPlayer != null)
            {
                lobbyIndex = localPlayer.Index;
            }
            else
            {
                Log.Error("No local member found");
            }
        }


        // Check if we've already spawned a player with the given index (probably from a save file)
        var player = PlayerManager.Instance.GetPlayer(lobbyIndex);
        // An existing player is only moved, so repeated level loads don't create a second one.
        if (GodotExtensions.IsValid(player)) 
        { 
            MovePlayerToSpawn(lobbyIndex, player);

            return;
        }

        // The player is spawned under PersistentWorldRoot and is moved only if the root node is a
        // valid Player.
        var result = Network.ComponentManager.SpawnNetworkPrefab(PlayerPrefab, parent: LevelManager.Instance.PersistentWorldRoot);
        if (result.IsValid())
        {
            if (result.RootNode is Player localPlayer && GodotExtensions.IsValid(localPlayer))
            {
                MovePlayerToSpawn(lobbyIndex, localPlayer);
            }
        }
    }

    private void MovePlayerToSpawn(byte index, Player localPlayer)
    {
        // Players joining a game already in progress go to the late join position
        if (GodotExtensions.IsValid(WorldEntity.Instance) && WorldEntity.Instance.IsLateJoining.Value)
        {
            localPlayer.Teleport(WorldEntity.Instance.LateJoinPosition.Value);
            return;
        }

        // Lobby indices start at 1 while the spawn list starts at 0, so index 3 picks
        // PlayerSpawns[2]. Index 0 gives -1, which GetPlayerSpawn(int) rejects.
        var playerSpawn = GetPlayerSpawn(index - 1);
        if (!GodotExtensions.IsValid(playerSpawn))
        {
            // Falls back to the first valid spawn whose IsAvailable returns true.
            playerSpawn = GetPlayerSpawn();
        }

        if (GodotExtensions.IsValid(playerSpawn))
        {
            localPlayer.Teleport(playerSpawn.GetSpawnPosition());
            localPlayer.ResetRotation(playerSpawn.GetSpawnRotation());

            if (GodotExtensions.IsValid(localPlayer.FirstPersonMovementComponent))
            {
                // The movement component keeps its own rotation, so it is reset to the spawn
                // rotation too.
                localPlayer.FirstPersonMovementComponent.ResetRotation(playerSpawn.GetSpawnRotation());
            }
        }
        else
        {
            // With no usable spawn, the player goes one unit above this manager's local Position.
            localPlayer.Teleport(GetFallbackSpawnPosition());
        }
    }

    private PlayerSpawn GetPlayerSpawn()
    {
        if (PlayerSpawns is null)
        {
            return null;
        }

        foreach (var spawn in PlayerSpawns)
        {
            if (GodotExtensions.IsValid(spawn) && spawn.IsAvailable())
            {
                return spawn;
            }
        }
        return null;
    }

    private PlayerSpawn GetPlayerSpawn(int index)
    {
        if (PlayerSpawns is not null && index >= 0 && index < PlayerSpawns.Count)
        {
            // The indexed entry isn't checked for availability; MovePlayerToSpawn only checks that
            // it is valid.
            return PlayerSpawns[index];
        }
        return null;
    }

    private Vector3 GetFallbackSpawnPosition()
    {
        var position = Position;
        position.Y += 1.0f;

        return position;
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    /// <summary>
    /// Notifications are routed to LifecycleHelper, with this node passed as both arguments.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
