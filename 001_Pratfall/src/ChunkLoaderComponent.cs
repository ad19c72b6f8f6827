/*
 * Keeps a set of voxel chunks registered as loaded around this node's global position, and
 * rebuilds the set only when the node enters a different chunk. For each ChunksToLoad vector, X is
 * the reach used when loading and Y is a wider reach past which a loaded chunk is dropped, so
 * chunks between the two stay loaded. The set is registered with the cave's voxel field, and
 * nearby chunks also get an imposter loader. Restarts and level loads reset the set, and teardown
 * unregisters every chunk.
 */
using Godot;
using System.Collections.Generic;


[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg"), ScriptPath("res://scripts/gameplay/procedural/ChunkLoaderComponent.cs")]
public partial class ChunkLoaderComponent : Node3D, IComponent, ILifecycleHandler
{
    IEntity __internalEntity;

    [Export] public Vector2I ChunksToLoadLeft = new Vector2I(3, 4);
    [Export] public Vector2I ChunksToLoadRight = new Vector2I(3, 4);
    [Export] public Vector2I ChunksToLoadBack = new Vector2I(3, 4);
    [Export] public Vector2I ChunksToLoadForward = new Vector2I(3, 4);
    [Export] public Vector2I ChunksToLoadUp = new Vector2I(2, 3);
    [Export] public Vector2I ChunksToLoadDown = new Vector2I(5, 6);
    /// <summary>
    /// Horizontal radius in chunks, applied inside the box. With 3, offset (2,2) gives 8 ≤ 9 and
    /// loads, while (3,1) gives 10 and is skipped. The vertical offset is not part of this test.
    /// </summary>
    [Export] public float ChunkLoad2DDistance = 3f;
    [Export] public Vector2I ImposterChunksToLoadLeftRight = new Vector2I(2, 2);
    [Export] public Vector2I ImposterChunksToLoadBackForward = new Vector2I(2, 2);
    [Export] public Vector2I ImposterChunksToLoadUpDown = new Vector2I(2, 2);
    [Export] public bool DontShowMeshesForOtherClients = true;

    public bool VisuallyLoadMeshes = true;

    /// <summary>
    /// Compared with the current chunk id on each update, and the set is rebuilt only when the two
    /// differ.
    /// </summary>
    Vector3I _oldChunkPosition = new Vector3I(-10, -10, -10);
    List<Vector3I> _loadedChunks = new();
    
    public List<Vector3I> LoadedChunks => _loadedChunks;
    
    public void OnStart()
    {
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
        LevelManager.Instance.OnPostLevelLoad += ResetChunks;
        
        // Only mesh visibility depends on authority, because OnUpdate still loads chunks on every
        // instance.
        if (!Entity.NetworkComponent.HasAuthority() && DontShowMeshesForOtherClients)
        {
            SetVisuallyLoadMesh(false);
        }
    }

    public void OnDestroy()
    {
        // Unregisters this loader from each chunk before clearing, so the field is not left
        // holding it.
        foreach (var chunk in _loadedChunks)
        {
            ProceduralCaveComponent.Instance.VoxelField.RemoveChunkLoader(chunk, this);
        }
        _loadedChunks.Clear();
        
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
        LevelManager.Instance.OnPostLevelLoad -= ResetChunks;
    }

    public void SetVisuallyLoadMesh(bool load)
    {
        // Stored before the guards, so the flag still holds when no cave or field exists yet.
        VisuallyLoadMeshes = load;
        if (!GodotExtensions.IsValid(ProceduralCaveComponent.Instance)) return;
        if (ProceduralCaveComponent.Instance.VoxelField == null) return;

        foreach (var chunkPos in LoadedChunks)
        {
            var chunk = ProceduralCaveComponent.Instance.VoxelField.GetChunkWithId(chunkPos);
            chunk?.UpdateShouldShowVisually();
        }
    }

    public void ResetChunks()
    {
        _loadedChunks.Clear();
        // Moving the remembered position by -10 on each axis makes it differ from the current
        // chunk, so the next update rebuilds the set from empty.
        _oldChunkPosition += new Vector3I(-10, -10, -10);
    }

    void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart)
        {
            ResetChunks();
        }
    }

    List<Vector3I> GetLoadedChunksAround(Vector3I pos)
    {
        List<Vector3I> chunks = new();
        
        // Uses the X (load) reach. For example, Left (3,4) and Right (3,4) give x from -3 to 3.
        for (int x = -ChunksToLoadLeft.X; x <= ChunksToLoadRight.X; x++)
        {
            for (int y = -ChunksToLoadDown.X; y <= ChunksToLoadUp.X; y++)
            {
                for (int z = -ChunksToLoadBack.X; z <= ChunksToLoadForward.X; z++)
                {
                    var xzDis = x * x + z * z;
                    if (xzDis > ChunkLoad2DDistance * ChunkLoad2DDistance)
                        continue;

                    chunks.Add(new(pos.X + x, pos.Y + y, pos.Z + z));
                }
            }
        }
        
        return chunks;
    }

    bool IsOutsideOfUnloadBounds(Vector3I chunkPos, Vector3I pos)
    {
        chunkPos -= pos;
        // Uses the Y (unload) reach. With Left (3,4), a chunk at offset -4 stays loaded and one at
        // -5 is dropped.
        if (chunkPos.X < -ChunksToLoadLeft.Y || chunkPos.X > ChunksToLoadRight.Y)
            return true;
        if (chunkPos.Y < -ChunksToLoadDown.Y || chunkPos.Y > ChunksToLoadUp.Y)
            return true;
        if (chunkPos.Z < -ChunksToLoadBack.Y || chunkPos.Z > ChunksToLoadForward.Y)
            return true;

        return false;
    }

    void UpdateChunksAround(Vector3 pos)
    {
        if (!GodotExtensions.IsValid(ProceduralCaveComponent.Instance)) return;
        if (ProceduralCaveComponent.Instance.VoxelField == null) return;

        var field = ProceduralCaveComponent.Instance.VoxelField;
        var chunkPos = field.GetChunkIdFromWorldPosition(pos);
        if (chunkPos != _oldChunkPosition)
        {
            var chunks = GetLoadedChunksAround(chunkPos);
            
            List<Vector3I> toRemove = new();
            
            // A chunk is dropped only when it is both outside the new load set and past the unload
            // bounds. Removals are collected first because the list cannot change inside a
            // foreach.
            foreach (var chunk in _loadedChunks)
            {
                if (chunks.Contains(chunk)) continue;
                if (!IsOutsideOfUnloadBounds(chunk, chunkPos)) continue;
                
                toRemove.Add(chunk);
            }
            
            foreach(var chunk in toRemove)
            {
                _loadedChunks.Remove(chunk);
                field.RemoveChunkLoader(chunk, this);
            }
            
            foreach (var chunk in chunks)
            {
                if (!_loadedChunks.Contains(chunk))
                {
                    field.AddChunkLoader(chunk, this);
                    _loadedChunks.Add(chunk);
                }

                // Runs for every chunk in the load set, including chunks that were already loaded.
                HandleImposterLoad(chunk, chunkPos);
            }
            
            _oldChunkPosition = chunkPos;
        }
    }

    void HandleImposterLoad(Vector3I chunkPos, Vector3I pos)
    {
        var originalChunkPos = chunkPos;
        
        chunkPos -= pos;
        // For left/right and back/forward, X is the negative reach and Y the positive reach. For
        // up/down, Y is the reach below and X the reach above.
        if (chunkPos.X < -ImposterChunksToLoadLeftRight.X || chunkPos.X > ImposterChunksToLoadLeftRight.Y)
            return;
        if (chunkPos.Y < -ImposterChunksToLoadUpDown.Y || chunkPos.Y > ImposterChunksToLoadUpDown.X)
            return;
        if (chunkPos.Z < -ImposterChunksToLoadBackForward.X || chunkPos.Z > ImposterChunksToLoadBackForward.Y)
            return;

        ProceduralCaveComponent.Instance.VoxelField.AddChunkImposterLoader(originalChunkPos, this);
    }

    public void OnUpdate(double delta)
    {
        // Runs every frame, but the work happens only when the chunk changes.
        UpdateChunksAround(GlobalPosition);
    }
}
