/*
 * Holds a chunked voxel density field, loads and unloads chunks for chunk loaders, applies sphere,
 * box and mesh edits, answers voxel and material queries, and hands chunks to background
 * mesh-building threads. Shape edits, loader changes and, by default, chunk loads are queued as
 * actions that Update drains within a share of the frame time, and only while no worker is inside
 * a meshing pass. Each worker serves the chunks whose number modulo the thread count equals its
 * index. Reads fall back from loaded chunk data to edits buffered for unloaded chunks, then to the
 * procedural generator. Entities, instanced meshes and change callbacks are indexed by chunk or
 * voxel for clearing and notification.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

/// <summary>
/// Density convention used throughout: add operations lower a voxel's density toward negative
/// values and cut operations raise it, and IsAllowedToChangeVoxel treats any positive density as
/// freely replaceable.
/// </summary>
public class VoxelField3D
{
    /// <summary>
    /// Fraction of the target frame time that Update may spend on queued actions; 0.2 with a 60 fps
    /// target gives about 3.3 ms per frame. It is static, so it applies to every field.
    /// </summary>
    public static double ActionBudgetInFrameTimeScale = 0.2f;

    /// <summary>
    /// Edge length in voxels of every procedural chunk; chunk ids are voxel positions floor-divided
    /// by it, and LoadChunk fills ChunkSize³ voxels per chunk.
    /// </summary>
    public int ChunkSize;
    /// <summary>
    /// Shift between world space and voxel index space; world positions have it subtracted before
    /// floor division or indexing, and loaded chunks are created at WorldOffset + id * ChunkSize.
    /// </summary>
    public Vector3 WorldOffset;
    /// <summary>
    /// Radius around each player's head point inside which IsFreeOfPlayers blocks non-cut sphere
    /// edits; it is compared squared.
    /// </summary>
    public float MinDistanceToPlayers = 1;

    /// <summary>
    /// Material ids that may not be overwritten on voxels with density at or below zero; an empty
    /// set lets every edit recolour.
    /// </summary>
    public HashSet<byte> MaterialsThatCannotBeReplaced = new HashSet<byte>();

    /// <summary>
    /// Fully loaded procedural chunks by chunk id; a chunk enters only after its voxels are
    /// generated and buffered edits are applied.
    /// </summary>
    public ConcurrentDictionary<Vector3I, VoxelChunk3DComponent> Chunks = new ();
    /// <summary>
    /// Chunks created by LoadChunk whose voxel generation has not finished; late callbacks and
    /// loaders attach here until the chunk moves to Chunks.
    /// </summary>
    public Dictionary<Vector3I, VoxelChunk3DComponent> ChunksInLoading = new ();
    /// <summary>
    /// Chunks added through AddCustomChunk, keyed by the chunk id of their world position; workers
    /// rebuild them on every pass without any queue.
    /// </summary>
    public ConcurrentDictionary<Vector3I, VoxelChunk3DComponent> CustomChunks = new();
    /// <summary>
    /// Lookup from chunk number to chunk, filled when procedural or custom chunks finish
    /// registration.
    /// </summary>
    public ConcurrentDictionary<int, VoxelChunk3DComponent> ChunkNumberMapping = new ();

    /// <summary>
    /// Edits aimed at chunks not loaded yet, keyed by chunk id and then by local voxel index;
    /// LoadChunk applies and removes the entry after generation, and GetVoxelAt reads it before
    /// falling back to the generator.
    /// </summary>
    public ConcurrentDictionary<Vector3I, ConcurrentDictionary<Vector3I, VoxelData>> PreLoadModifiedVoxels = new ();
    /// <summary>
    /// Entities per chunk id, cleared and possibly freed when the chunk unloads or stops rendering.
    /// </summary>
    public Dictionary<Vector3I, List<IEntity>> EntityChunkMapping = new();
    /// <summary>
    /// Instance-draw registrations per chunk id, so instances can be removed by chunk, by sphere or
    /// one at a time.
    /// </summary>
    public Dictionary<Vector3I, List<ChunkInstanceMeshMapping>> InstancedMeshChunkMapping = new();


    /// <summary>
    /// Samplers handed to loaded chunks; the constructor points them at SampleField and at a
    /// finite-difference gradient of it.
    /// </summary>
    public Func<float, float, float, VoxelData> VoxelFunction;
    public Func<float, float, float, Vector3> VoxelNormalFunction;

    /// <summary>
    /// Raised with the chunk id once a chunk is flagged as imposter-loaded and is present in
    /// Chunks.
    /// </summary>
    public Action<Vector3I> OnChunkImposterLoaded;
    public static Action<Vector3> OnGoldMined;

    /// <summary>
    /// Chunks whose Update(delta) runs each frame until it returns true or the chunk dies.
    /// </summary>
    public ConcurrentQueue<VoxelChunk3DComponent> ChunksNeedingUpdate = new();
    /// <summary>
    /// One queue per worker index; ScheduleThreadUpdate picks the queue by chunk number modulo the
    /// thread count.
    /// </summary>
    public ConcurrentDictionary<int, ConcurrentQueue<VoxelChunk3DComponent>> ChunksNeedingThreadUpdate = new();
    /// <summary>
    /// Callbacks keyed by local voxel index, that is world position minus WorldOffset.
    /// </summary>
    Dictionary<Vector3I, List<Action<Vector3, VoxelData>>> VoxelChangedNotifications = new ();
    /// <summary>
    /// Reverse index from each callback to every local position it was registered at, used to
    /// unregister a callback everywhere at once.
    /// </summary>
    Dictionary<Action<Vector3, VoxelData>, List<Vector3I>> VoxelChangedRegistrations = new ();
    /// <summary>
    /// Worker count; the constructor sets it to processor count minus one, at least one, and queue
    /// selection depends on it staying fixed afterwards.
    /// </summary>
    int _threadCount = 4;

    List<System.Threading.Thread> _updateThreads = new ();
    /// <summary>
    /// Deferred edits and chunk bookkeeping, run in insertion order by Update while it holds the
    /// write lock; public edit and loader methods append here.
    /// </summary>
    List<Action> _updateActions = new ();
    List<Vector3I> _voxelChangedList = new ();

    /// <summary>
    /// Factory called by LoadChunk with the chunk's world position and id; it must be assigned
    /// before the first load.
    /// </summary>
    public Func<Vector3, Vector3I, VoxelChunk3DComponent> CreateChunk;

    /// <summary>
    /// When false, voxel writes skip change callbacks; setup edits clear it for their duration and
    /// restore it afterwards.
    /// </summary>
    bool _notifyVoxelChanges = true;

    /// <summary>
    /// Set by Update while it runs actions; workers that see it skip their pass.
    /// </summary>
    bool _hasWriteLock = false;
    /// <summary>
    /// Number of workers currently inside a meshing pass, changed only through Interlocked.
    /// </summary>
    int _threadWriteLock = 0;

    /// <summary>
    /// Reused by Update to hold chunks to re-enqueue, so the dequeue loop ends instead of meeting
    /// them again.
    /// </summary>
    List<VoxelChunk3DComponent> _chunksToRequeue = new ();

    /// <summary>
    /// Neighbour positions collected during an add so their material can be painted after the main
    /// pass; being a set, each position is repainted once.
    /// </summary>
    HashSet<Vector3I> _cachedMaterialChanges = new();

    /// <summary>
    /// Whether SetVoxelAtDirectly may raise OnGoldMined; AddSphere sets it per call and restores
    /// it.
    /// </summary>
    bool _notifyGoldCallback = true;

    /// <summary>
    /// Next chunk number; incremented for every created chunk, so numbers are unique and spread
    /// chunks round-robin over the workers.
    /// </summary>
    int _chunkNumber = 0;

    /// <summary>
    /// Set by Destroy; each worker leaves its loop after finishing its current pass and sleep.
    /// </summary>
    bool _shutdown = false;

    /// <summary>
    /// Number of queued actions not yet run by Update; EnsureChunkAreNotDirty waits until the same
    /// list is empty.
    /// </summary>
    public int GetActionsCount()
    {
        return _updateActions.Count;
    }

    /// <summary>
    /// Starts the workers at once; they run until Destroy sets the shutdown flag and joins them.
    /// </summary>
    public VoxelField3D(int size)
    {
        ChunkSize = size;

        // Example: 8 logical processors give 7 workers, a single processor gives 1.
        _threadCount = Mathf.Max(1, System.Environment.ProcessorCount - 1);
        for(int i = 0; i < _threadCount; i++)
        {
            // Each worker's queue exists before that worker starts, so its first lookup by index
            // finds it.
            ChunksNeedingThreadUpdate.AddOrUpdate(i, (int key) => {
                return new ConcurrentQueue<VoxelChunk3DComponent>();
            }, (int key, ConcurrentQueue<VoxelChunk3DComponent> old) => {
                return new ConcurrentQueue<VoxelChunk3DComponent>();
            });
            // The index passed to Start arrives as the object argument of UpdateChunksInThread.
            // Lowest priority schedules workers behind other threads, and background status lets
            // the process exit without joining them.
            System.Threading.Thread thread = new System.Threading.Thread(UpdateChunksInThread);
            thread.Priority = System.Threading.ThreadPriority.Lowest;
            thread.IsBackground = true;
            thread.Start(i);
            _updateThreads.Add(thread);
        }
        
        VoxelFunction = (x, y, z) => {
            return SampleField(x, y, z);
        };

        // Central differences with step 0.01 along each axis; the gradient points toward rising
        // density, away from what add edits fill. Each call costs six SampleField calls, 54 voxel
        // lookups.
        VoxelNormalFunction = (x, y, z) => {
            float h = 0.01f;
            float nx = (SampleField(x + h, y, z).density - SampleField(x - h, y, z).density);
            float ny = (SampleField(x, y + h, z).density - SampleField(x, y - h, z).density);
            float nz = (SampleField(x, y, z + h).density - SampleField(x, y, z - h).density);
            return new Vector3(nx, ny, nz).Normalized();
        };
    }

    /// <summary>
    /// Registers the callback at every voxel of the cube pos ± radius; radius 1 gives 27 positions,
    /// radius 0 just pos.
    /// </summary>
    public void AddVoxelChangedNotification(Vector3I pos, int radius, Action<Vector3, VoxelData> callback)
    {
        for(int x = -radius; x <= radius; x++)
        {
            for(int y = -radius; y <= radius; y++)
            {
                for(int z = -radius; z <= radius; z++)
                {
                    AddVoxelChangedNotification(pos + new Vector3I(x, y, z), callback);
                }
            }
        }
    }

    /// <summary>
    /// Keys are local voxel indices, matching the positions SetVoxelAtDirectly reports. Registering
    /// the same callback at the same position twice stores it twice, and it then fires twice per
    /// change.
    /// </summary>
    public void AddVoxelChangedNotification(Vector3I pos, Action<Vector3, VoxelData> callback)
    {
        // The explicit cast truncates each offset component toward zero.
        pos -= (Vector3I)WorldOffset;

        if(VoxelChangedNotifications.TryGetValue(pos, out var existing))
        {
            existing.Add(callback);
        }
        else
        {
            VoxelChangedNotifications[pos] = new List<Action<Vector3, VoxelData>>() { callback };
        }

        if(VoxelChangedRegistrations.TryGetValue(callback, out var registrated))
        {
            registrated.Add(pos);
        }
        else
        {
            VoxelChangedRegistrations[callback] = new List<Vector3I>() { pos };
        }
    }

    /// <summary>
    /// Removes one occurrence of the callback at the local position derived from pos and drops that
    /// position's list once it is empty.
    /// </summary>
    public void RemoveVoxelChangedNotification(Vector3I pos, Action<Vector3, VoxelData> callback)
    {
        pos -= (Vector3I)WorldOffset;

        if(VoxelChangedNotifications.TryGetValue(pos, out var existing))
        {
            existing.Remove(callback);
            if(existing.Count == 0)
            {
                VoxelChangedNotifications.Remove(pos);
            }
        }
        VoxelChangedRegistrations.Remove(callback);
    }

    /// <summary>
    /// Walks the reverse index so the callback is removed from every position it was registered at,
    /// deleting lists that become empty.
    /// </summary>
    public void RemoveVoxelChangedNotification(Action<Vector3, VoxelData> callback)
    {
        if(VoxelChangedRegistrations.TryGetValue(callback, out var poss))
        {
            foreach(Vector3I pos in poss)
            {
                if(VoxelChangedNotifications.TryGetValue(pos, out var existing))
                {
                    existing.Remove(callback);
                    if(existing.Count == 0)
                    {
                        VoxelChangedNotifications.Remove(pos);
                    }
                }
            }

            VoxelChangedRegistrations.Remove(callback);
        }
    }

    /// <summary>
    /// Example: with 7 workers, chunk number 10 goes to queue 3. Chunk numbers are never negative,
    /// so the index is always an existing key.
    /// </summary>
    public void ScheduleThreadUpdate(VoxelChunk3DComponent chunk)
    {
        ChunksNeedingThreadUpdate[chunk.ChunkNumber % _threadCount].Enqueue(chunk);
    }

    /// <summary>
    /// Worker loop; offset is this worker's queue index. Each pass drains its queue, then visits
    /// every custom chunk it owns, then sleeps 50 ms.
    /// </summary>
    void UpdateChunksInThread(object offset)
    {
        while (!_shutdown)
        {
            // The counter must go up before any chunk is touched and come down only after both
            // loops. Any early exit between the two that skips the decrement would stop Update
            // from ever running its actions again.
            System.Threading.Interlocked.Increment(ref _threadWriteLock);

            // This is the handshake with Update. While the main thread holds the write lock,
            // workers back out and wait, so voxel edits never overlap a mesh build. A worker
            // that has incremented the counter and seen no lock finishes its pass first, because
            // Update backs out while the counter is not zero.
            if (System.Threading.Volatile.Read(ref _hasWriteLock))
            {
                System.Threading.Interlocked.Decrement(ref _threadWriteLock);
                System.Threading.Thread.Sleep(10);
                continue;
            }

            int busyChunks = 0;
            // Chunks to retry are gathered and re-enqueued only after the drain, otherwise
            // TryDequeue would keep returning them and the loop would not end.
            List<VoxelChunk3DComponent> reschedule = new List<VoxelChunk3DComponent>();
            var queue = ChunksNeedingThreadUpdate[(int)offset];
            while (queue.TryDequeue(out var chunk))
            {
                // A chunk that does not map to this worker is dropped without being re-enqueued.
                if(chunk.ChunkNumber % _threadCount != (int)offset)
                {
                    continue;
                }
                if (chunk.IsRunningThread)
                {
                    busyChunks++;
                }
                // UpdateMeshInThread returning true means the chunk is done and leaves the queue.
                // A dead chunk also leaves the queue. One that returns false is retried on the
                // next pass, 50 ms later.
                if (!chunk.IsAlive || chunk.UpdateMeshInThread())
                {
                    continue;
                }
                reschedule.Add(chunk);
            }
            foreach (var chunk in reschedule)
            {
                queue.Enqueue(chunk);
            }
            // Custom chunks are not queued; every pass calls UpdateMeshInThread on each one this
            // worker owns, whatever it returns.
            foreach(var chunk in CustomChunks)
            {
                if(chunk.Value.ChunkNumber % _threadCount != (int)offset)
                {
                    continue;
                }
                if (chunk.Value.IsRunningThread)
                {
                    busyChunks++;
                }

                chunk.Value.UpdateMeshInThread();
            }

            System.Threading.Interlocked.Decrement(ref _threadWriteLock);

            // While this worker sleeps it no longer counts toward the counter, which gives Update
            // a window to take the write lock.
            System.Threading.Thread.Sleep(50);
        }
    }

    /// <summary>
    /// Stops and joins every worker before destroying chunks, so no pass can touch a chunk after
    /// its Destroy. Join waits for a worker's current pass and sleep.
    /// </summary>
    public void Destroy()
    {
        _shutdown = true;
        for(int i = 0; i < _updateThreads.Count; i++)
        {
            _updateThreads[i].Join();
        }

        foreach (var kv in Chunks)
        {
            kv.Value.Destroy();
        }

        foreach(var chunk in CustomChunks.Values)
        {
            chunk.Destroy();
        }
    }

    /// <summary>
    /// Refills every loaded chunk from the procedural generator with the Spawn type, overwriting
    /// all edits, and marks each dirty. It runs directly rather than through the action list.
    /// </summary>
    public void Regenerate()
    {
        foreach (var kv in Chunks)
        {
            for (int x = 0; x < ChunkSize; x++)
            {
                for (int y = 0; y < ChunkSize; y++)
                {
                    for (int z = 0; z < ChunkSize; z++)
                    {
                        // World voxel index is chunk id × ChunkSize + local index; chunk (1, 0,
                        // -1), size 16 and local (2, 3, 4) give (18, 3, -12).
                        Vector3I worldIndex = kv.Value.ChunkID * ChunkSize + new Vector3I(x, y, z);
                        kv.Value.Voxels[x, y, z] = ProceduralCaveComponent.Instance.InitVoxels(worldIndex, ChunkSpawnType.Spawn);
                    }
                }
            }
            kv.Value.SetDirty();
        }
    }

    /// <summary>
    /// Returns null when no chunk has finished registration under that number.
    /// </summary>
    public VoxelChunk3DComponent GetChunkWithNumber(int number)
    {
        return ChunkNumberMapping.TryGetValue(number, out var chunk) ? chunk : null;
    }

    /// <summary>
    /// Per-frame driver: runs chunk Update callbacks, then tries to run queued actions under the
    /// write lock within the frame budget.
    /// </summary>
    public void Update(double delta)
    {
        _chunksToRequeue.Clear();
        while (ChunksNeedingUpdate.TryDequeue(out var chunk))
        {
            if (chunk.IsAlive)
            {
                if(!chunk.Update(delta))
                {
                    _chunksToRequeue.Add(chunk);
                }
            }
        }

        // Requeued after the drain so each chunk's Update runs at most once per frame; dead chunks
        // are dropped.
        foreach(var chunk in _chunksToRequeue)
        {
            ChunksNeedingUpdate.Enqueue(chunk);
        }

        // Example: 0.2 and a target delta of 1/60 s give 0.2 × 0.0167 × 1000 ≈ 3.3 ms.
        double budget = ActionBudgetInFrameTimeScale * BudgetWorker.Instance.CurrentTargetDeltaTime * 1000.0; // in ms

        // Cheap pre-check only; the flag, barrier and re-read below make the real decision.
        if (_updateActions.Count > 0 && !_hasWriteLock && _threadWriteLock == 0)
        {
            // Mirror of the worker handshake: publish the lock, fence, then re-read the counter.
            // If a worker entered a pass meanwhile, Update backs out and retries on its next call,
            // running no action this frame.
            _hasWriteLock = true;
            System.Threading.Interlocked.MemoryBarrier();
            if (System.Threading.Volatile.Read(ref _threadWriteLock) != 0)
            {
                _hasWriteLock = false;
                return;
            }
            WorldEntity.LogOperation("[Voxel Update] START");
            ulong startTime = Time.GetTicksMsec();
            // Actions run oldest first; removing at i-- keeps i at zero. The budget is checked
            // after each action, so at least one runs per call and a long one can overrun. Actions
            // appended while this loop runs are reached in the same call if budget remains.
            for (int i = 0; i < _updateActions.Count; i++)
            {
                _updateActions[i]();
                _updateActions.RemoveAt(i--);

                ulong ticksPassed = Time.GetTicksMsec() - startTime;
                if (ticksPassed > budget)
                {
                    break;
                }
            }
            WorldEntity.LogOperation("[Voxel Update] END");
            _hasWriteLock = false;
        }
    }

    /// <summary>
    /// Runs the callbacks immediately in the caller's thread unless a setup edit has disabled
    /// notifications.
    /// </summary>
    void QueueVoxelChanged(Vector3I pos)
    {
        if(!_notifyVoxelChanges)
        {
            return;
        }

        HandleVoxelChanged(pos);
    }

    /// <summary>
    /// pos is a local voxel index; each callback receives it as a Vector3 together with the voxel
    /// read back after the write.
    /// </summary>
    void HandleVoxelChanged(Vector3I pos)
    {
        if (VoxelChangedNotifications.TryGetValue(pos, out var callbacks))
        {
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i]((Vector3)pos, GetVoxelAt(pos));
            }
        }
    }

    /// <summary>
    /// Configures the chunk at once (id from worldPos, border flags, sampler closures, chunk
    /// number) and defers its registration in CustomChunks and ChunkNumberMapping, plus filling its
    /// voxels, to a queued action.
    /// </summary>
    public VoxelChunk3DComponent AddCustomChunk(VoxelChunk3DComponent chunk, Vector3 worldPos, int size, Func<Vector3I, VoxelData> initVoxels, VoxelData defaultData)
    {
        chunk.HasBorder = true;
        chunk.HasChunkIDAsOffset = false;
        chunk.ChunkID = GetChunkIdFromWorldPosition(worldPos);
        chunk.IsCustomChunk = true;
        // Reads only this chunk's own array, with defaultData outside 0..ChunkSize-1; unlike the
        // shared VoxelFunction it never reaches neighbouring chunks or the generator.
        chunk.VoxelFunction = (x, y, z) =>
        {
            return SampleCustomChunk(chunk, x, y, z, defaultData);
        };
        chunk.VoxelNormalFunction = (x, y, z) =>
        {
            float h = 0.01f;
            float nx = (SampleCustomChunk(chunk, x + h, y, z, defaultData).density - SampleCustomChunk(chunk, x - h, y, z, defaultData).density);
            float ny = (SampleCustomChunk(chunk, x, y + h, z, defaultData).density - SampleCustomChunk(chunk, x, y - h, z, defaultData).density);
            float nz = (SampleCustomChunk(chunk, x, y, z + h, defaultData).density - SampleCustomChunk(chunk, x, y, z - h, defaultData).density);
            return new Vector3(nx, ny, nz).Normalized();
        };
        chunk.GlobalPosition = worldPos;
        // The number is assigned before registration, so the owning worker is fixed even while the
        // chunk is not yet visible to workers.
        chunk.ChunkNumber = _chunkNumber++;
        _updateActions.Add(() => {
            // A later custom chunk whose world position falls in the same chunk id replaces this
            // one in CustomChunks.
            CustomChunks.AddOrUpdate(chunk.ChunkID, (Vector3I key) => {
                return chunk;
            }, (Vector3I key, VoxelChunk3DComponent old) => {
                return chunk;
            });
            ChunkNumberMapping.AddOrUpdate(chunk.ChunkNumber, (int key) => {
                return chunk;
            }, (int key, VoxelChunk3DComponent old) => {
                return chunk;
            });

            // Fills size³ voxels through initVoxels; size must not exceed the dimensions of the
            // chunk's Voxels array, or indexing throws.
            for (int x = 0; x < size; x++)
            {
                for (int y = 0; y < size; y++)
                {
                    for (int z = 0; z < size; z++)
                    {
                        chunk.Voxels[x, y, z] = initVoxels(new Vector3I(x, y, z));
                    }
                }
            }
            chunk.SetDirty();
        });
        return chunk;
    }

    /// <summary>
    /// Returns the loaded, loading or newly created chunk for a chunk id. onLoaded fires once the
    /// chunk is in Chunks: at once if already loaded, otherwise after generation and registration
    /// finish.
    /// </summary>
    public VoxelChunk3DComponent LoadChunk(Vector3I pos, bool immediately = false, Action onLoaded = null)
    {
        if(Chunks.TryGetValue(pos, out var chunk))
        {
            onLoaded?.Invoke();
            return chunk;
        }

        // Repeated requests during loading chain their callbacks onto OnLoadQueue instead of
        // starting a second load.
        if(ChunksInLoading.TryGetValue(pos, out var chunkInLoading))
        {
            chunkInLoading.OnLoadQueue += onLoaded;
            return chunkInLoading;
        }

        // The chunk is returned before its voxels are generated, so callers must not assume voxel
        // data yet.
        chunk = CreateChunk(WorldOffset + (Vector3)(pos * ChunkSize), pos);
        chunk.ChunkSize = ChunkSize;
        chunk.ChunkID = pos;
        chunk.VoxelFunction = VoxelFunction;
        chunk.VoxelNormalFunction = VoxelNormalFunction;
        // Numbers are assigned at creation, also when the load itself is only queued.
        chunk.ChunkNumber = _chunkNumber++;
        ChunksInLoading[pos] = chunk;
        WorldEntity.LogOperation($"[LoadChunk] START {pos}");

        // Load pipeline: the action hands generation to a BudgetWorker thread, which then
        // schedules the registration step through DeferredManager.
        Action loadChunkAction = () =>
        {
            BudgetWorker.Instance.EnqueueInThread(() =>
            {
                int count = ChunkSize * ChunkSize * ChunkSize;
                for (int i = 0; i < count; i++)
                {
                    // Flat index decomposition with x fastest; size 16 and i = 300 give x = 12, y
                    // = 2, z = 1, since 1 × 256 + 2 × 16 + 12 = 300.
                    int x = i % ChunkSize;
                    int y = (i / ChunkSize) % ChunkSize;
                    int z = i / (ChunkSize * ChunkSize);

                    Vector3I worldIndex = chunk.ChunkID * ChunkSize + new Vector3I(x, y, z);
                    chunk.Voxels[x, y, z] = ProceduralCaveComponent.Instance.InitVoxels(worldIndex, ChunkSpawnType.Spawn);
                }

                DeferredManager.Instance.Schedule(() =>
                {
                    // Edits buffered while the chunk was unloaded overwrite the freshly generated
                    // data, then the buffer is dropped so they are not applied twice.
                    if (PreLoadModifiedVoxels.TryGetValue(pos, out var preLoadMods))
                    {
                        foreach(var kv in preLoadMods)
                        {
                            chunk.Voxels[kv.Key.X, kv.Key.Y, kv.Key.Z] = kv.Value;
                        }
                        PreLoadModifiedVoxels.Remove(pos, out _);
                    }

                    // Moving the chunk from ChunksInLoading to Chunks is what makes it visible to
                    // GetVoxelAt, loader changes and the Ensure helpers.
                    ChunksInLoading.Remove(pos);
                    Chunks.AddOrUpdate(chunk.ChunkID, (Vector3I key) => {
                        return chunk;
                    }, (Vector3I key, VoxelChunk3DComponent old) => {
                        return chunk;
                    });
                    ChunkNumberMapping.AddOrUpdate(chunk.ChunkNumber, (int key) => {
                        return chunk;
                    }, (int key, VoxelChunk3DComponent old) => {
                        return chunk;
                    });
                    chunk.SetDirty();
                    // Rendering follows whether any loader attached while the chunk was loading.
                    chunk.SetShouldRender(chunk.ChunkLoaders.Count > 0);
                    chunk.UpdateShouldShowVisually();
                    chunk.OnLoadQueue?.Invoke();
                    onLoaded?.Invoke();
                    // Cleared after invoking, so callbacks chained during loading run exactly
                    // once.
                    chunk.OnLoadQueue = null;

                    // An imposter flag set during loading by AddChunkImposterLoader is announced
                    // here, before a loader-less chunk has the flag cleared below.
                    if (chunk.IsImposterLoaded)
                    {
                        OnChunkImposterLoaded?.Invoke(pos);
                    }

                    // Sometimes the chunk loader is already gone, ignore if the chunk should be rendering or not
                    if(chunk.ChunkLoaders.Count == 0)
                    {
                        SetChunkShouldRender(chunk, false);
                    }

                    WorldEntity.LogOperation($"[LoadChunk] END {pos}");
                });
            });
        };

        // immediately runs the load action now, outside the write lock and budget, though
        // generation still happens on a BudgetWorker thread; otherwise the action waits in the
        // list.
        if (immediately)
        {
            loadChunkAction();
        }
        else
        {
            _updateActions.Add(loadChunkAction);
        }

        return chunk;
    }

    /// <summary>
    /// Adds an instance through InstanceDrawManager and files it under the chunk containing
    /// worldPos. Unregistering needs the returned index, the same mesh and a worldPos in the same
    /// chunk.
    /// </summary>
    public int RegisterInstancedMeshOnChunk(Vector3 worldPos, Mesh mesh, Transform3D transform, bool despawnOnChunkUnload = true)
    {
        Vector3I chunkId = GetChunkIdFromWorldPosition(worldPos);
        if (!InstancedMeshChunkMapping.TryGetValue(chunkId, out var existing))
        {
            existing = new List<ChunkInstanceMeshMapping>();
            InstancedMeshChunkMapping[chunkId] = existing;
        }

        int index = InstanceDrawManager.Instance.AddInstance(mesh, transform);
        existing.Add(new ChunkInstanceMeshMapping()
        {
            Mesh = mesh,
            Index = index,
            Pos = worldPos,
            DespawnOnChunkUnload = despawnOnChunkUnload,
        });

        return index;
    }

    /// <summary>
    /// Removes every entry in the chunk of worldPos matching both index and mesh; a worldPos
    /// mapping to another chunk finds nothing.
    /// </summary>
    public void UnregisterInstancedMeshOnChunk(Vector3 worldPos, int index, Mesh mesh)
    {
        Vector3I chunkId = GetChunkIdFromWorldPosition(worldPos);
        if (InstancedMeshChunkMapping.TryGetValue(chunkId, out var existing))
        {
            // Iterates backwards so RemoveAt does not shift entries still to be visited.
            for(int i = existing.Count - 1; i >= 0; i--)
            {
                var mapping = existing[i];
                if (mapping.Index == index && mapping.Mesh == mesh)
                {
                    InstanceDrawManager.Instance.RemoveInstance(mapping.Mesh, mapping.Index);
                    existing.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Removes instances within radius of worldPos, whatever their despawn flag.
    /// </summary>
    public void ClearInstancedMeshesAtPosition(Vector3 worldPos, float radius)
    {
        // The chunk range covers the axis-aligned cube around the sphere; radius 3 at local x 14
        // with ChunkSize 16 spans x 11 to 17, chunks 0 and 1.
        Vector3I chunkStart = GetChunkIdFromWorldPosition(worldPos - new Vector3(radius, radius, radius));
        Vector3I chunkEnd = GetChunkIdFromWorldPosition(worldPos + new Vector3(radius, radius, radius));

        for (int x = chunkStart.X; x <= chunkEnd.X; x++)
        {
            for(int y = chunkStart.Y; y <= chunkEnd.Y; y++)
            {
                for(int z = chunkStart.Z; z <= chunkEnd.Z; z++)
                {
                    if (InstancedMeshChunkMapping.TryGetValue(new Vector3I(x, y, z), out var existing))
                    {
                        for (int i = existing.Count - 1; i >= 0; i--)
                        {
                            var mapping = existing[i];
                            // Exact test on squared distance, so instances in scanned chunks but
                            // outside the sphere stay.
                            float distSqr = mapping.Pos.DistanceSquaredTo(worldPos);
                            if (distSqr <= radius * radius)
                            {
                                InstanceDrawManager.Instance.RemoveInstance(mapping.Mesh, mapping.Index);
                                existing.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes only instances registered with DespawnOnChunkUnload; the rest stay listed for the
    /// chunk.
    /// </summary>
    public void ClearInstancedMeshOnChunk(Vector3I pos)
    {
        if (InstancedMeshChunkMapping.TryGetValue(pos, out var existing))
        {
            for (int i = existing.Count - 1; i >= 0; i--)
            {
                var mapping = existing[i];
                if (mapping.DespawnOnChunkUnload)
                {
                    InstanceDrawManager.Instance.RemoveInstance(mapping.Mesh, mapping.Index);
                    existing.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// There is no duplicate check, so registering an entity twice lists it twice.
    /// </summary>
    public void RegisterEntityOnChunk(Vector3I pos, IEntity entity)
    {
        if (EntityChunkMapping.TryGetValue(pos, out var existing))
        {
            existing.Add(entity);
        }
        else
        {
            EntityChunkMapping[pos] = new List<IEntity>() { entity };
        }
    }

    /// <summary>
    /// Removes one occurrence and drops the chunk's list once empty.
    /// </summary>
    public void UnregisterEntityOnChunk(Vector3I pos, IEntity entity)
    {
        if (EntityChunkMapping.TryGetValue(pos, out var existing))
        {
            existing.Remove(entity);
            if (existing.Count == 0)
            {
                EntityChunkMapping.Remove(pos);
            }
        }
    }

    /// <summary>
    /// Empties the chunk's list; entities meeting the condition below are freed or pooled later
    /// through BudgetWorker, the others are only forgotten here.
    /// </summary>
    public void ClearEntitiesInChunk(Vector3I pos)
    {
        if (EntityChunkMapping.TryGetValue(pos, out var existing))
        {
            for (int i = existing.Count - 1; i >= 0; i--)
            {
                // Destroyed when the chunk component forces no networking, when there is no valid
                // network component, or when this peer has authority; otherwise the entity is left
                // alive.
                if ((existing[i].ChunkEntityComponent.IsValid() && existing[i].ChunkEntityComponent.ForceNoNetwork) || (!existing[i].NetworkComponent.IsValid() || existing[i].NetworkComponent.HasAuthority()))
                {
                    Node3D node = existing[i] as Node3D;
                    // The node may be freed or repooled before the job runs, so validity is
                    // checked again inside it.
                    BudgetWorker.Instance.Enqueue(() => {
                        bool poolReturned = false;
                        // Pooled entities go back to the pool; if that fails or the entity is not
                        // pooled, a still-valid node is freed.
                        if(node is IEntity entity && EcsExtensions.IsEntityValid(entity) && entity.ChunkEntityComponent.IsValid() && entity.ChunkEntityComponent.IsPooled)
                        {
                            poolReturned = node.ReturnToPool<Node>(false);
                        }
                        if (!poolReturned && node.IsValid())
                        {
                            node.Free();
                        }
                    });
                }
                // Every entry leaves the list, freed or not; the empty list stays under its key.
                existing.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Only a chunk already in Chunks is scheduled for removal; its entities and despawnable
    /// instances are cleared immediately, not inside the action.
    /// </summary>
    public void UnloadChunk(Vector3I pos)
    {
        if(Chunks.TryGetValue(pos, out var chunkInLoading))
        {
            _updateActions.Add(() => {
                // IsAlive false makes the per-frame and worker queues drop the chunk the next time
                // they reach it.
                chunkInLoading.IsAlive = false;
                bool removed = Chunks.Remove(chunkInLoading.ChunkID, out _);
            });
        }

        ClearEntitiesInChunk(pos);
        ClearInstancedMeshOnChunk(pos);
    }

    /// <summary>
    /// Queued: attaches the loader to a loaded or loading chunk, or starts loading the chunk right
    /// away from inside the action.
    /// </summary>
    public void AddChunkLoader(Vector3I pos, ChunkLoaderComponent chunkLoader)
    {
        _updateActions.Add(() => {
            if (Chunks.TryGetValue(pos, out var chunk))
            {
                if (!chunk.ChunkLoaders.Contains(chunkLoader))
                {
                    chunk.ChunkLoaders.Add(chunkLoader);
                    chunk.UpdateShouldShowVisually();
                    // Only the first loader switches rendering on, which re-runs entity
                    // initialisation and marks the chunk dirty; later loaders just refresh
                    // visibility.
                    if (chunk.ChunkLoaders.Count == 1)
                    {
                        SetChunkShouldRender(chunk, true);
                    }
                }
            }
            else if(ChunksInLoading.TryGetValue(pos, out var loadingChunk))
            {
                // A loading chunk only records the loader; the load's final step turns rendering
                // on from the loader count.
                if (!loadingChunk.ChunkLoaders.Contains(chunkLoader))
                {
                    loadingChunk.ChunkLoaders.Add(chunkLoader);
                }
            }
            else
            {
                // Loads with immediately true because this code already runs inside an action; the
                // loader is attached before generation finishes.
                chunk = LoadChunk(pos, true);
                chunk.ChunkLoaders.Add(chunkLoader);
                chunk.UpdateShouldShowVisually();
            }
        });
    }

    /// <summary>
    /// Queued: flags a loaded chunk as imposter-loaded and raises OnChunkImposterLoaded once; a
    /// loading chunk gets the flag and the event fires when loading ends; a chunk in neither state
    /// is ignored.
    /// </summary>
    public void AddChunkImposterLoader(Vector3I pos, ChunkLoaderComponent chunkLoader)
    {
        _updateActions.Add(() => {
            if (Chunks.TryGetValue(pos, out var chunk))
            {
                if (!chunk.IsImposterLoaded)
                {
                    chunk.IsImposterLoaded = true;
                    OnChunkImposterLoaded?.Invoke(pos);
                }
            }
            else if (ChunksInLoading.TryGetValue(pos, out var loadingChunk))
            {
                loadingChunk.IsImposterLoaded = true;
            }
        });
    }

    /// <summary>
    /// Queued: detaching the last loader of a loaded chunk stops rendering and clears its entities
    /// and instances.
    /// </summary>
    public void RemoveChunkLoader(Vector3I pos, ChunkLoaderComponent chunkLoader)
    {
        _updateActions.Add(() => {
            if (Chunks.TryGetValue(pos, out var chunk))
            {
                if (chunk.ChunkLoaders.Contains(chunkLoader))
                {
                    chunk.ChunkLoaders.Remove(chunkLoader);
                    chunk.UpdateShouldShowVisually();
                    if (chunk.ChunkLoaders.Count == 0)
                    {
                        SetChunkShouldRender(chunk, false);
                    }
                }
            }
            else if (ChunksInLoading.TryGetValue(pos, out var loadingChunk))
            {
                // A loading chunk just drops the loader; the load's final step then sees the
                // remaining count.
                loadingChunk.ChunkLoaders.Remove(chunkLoader);
            }
        });
    }

    /// <summary>
    /// Turning off clears the imposter flag, entities and despawnable instances; turning on re-runs
    /// entity spawning from the current voxel data on a BudgetWorker thread and marks the chunk
    /// dirty.
    /// </summary>
    public void SetChunkShouldRender(VoxelChunk3DComponent chunk, bool shouldRender)
    {
        chunk.SetShouldRender(shouldRender);
        if (!shouldRender)
        {
            chunk.IsImposterLoaded = false;
            ClearEntitiesInChunk(chunk.ChunkID);
            ClearInstancedMeshOnChunk(chunk.ChunkID);
        }
        else
        {
            // Uses the chunk's current voxels, edits included, and runs only the entity part of
            // the generator.
            BudgetWorker.Instance.EnqueueInThread(() =>
            {
                for (int x = 0; x < ChunkSize; x++)
                {
                    for (int y = 0; y < ChunkSize; y++)
                    {
                        for (int z = 0; z < ChunkSize; z++)
                        {
                            Vector3I worldIndex = chunk.ChunkID * ChunkSize + new Vector3I(x, y, z);
                            VoxelData data = chunk.Voxels[x, y, z];
                            ProceduralCaveComponent.Instance.InitVoxels_EntitiesOnly(worldIndex, data);
                        }
                    }
                }
            });
            chunk.SetDirty();
        }
    }


    #region Voxel Helpers

    /// <summary>
    /// pos minus WorldOffset is cast to Vector3I, which truncates toward zero: local -0.5 reads
    /// voxel 0, not -1.
    /// </summary>
    public VoxelData GetVoxelAtWorldPosition(Vector3 pos)
    {
        return GetVoxelAt((Vector3I)(pos - WorldOffset));
    }

    /// <summary>
    /// Reads loaded data first, then a buffered edit for an unloaded chunk, then the generator with
    /// Unloaded spawn type, and finally default when no generator is valid.
    /// </summary>
    public VoxelData GetVoxelAt(Vector3I pos)
    {
        // Example with ChunkSize 16 and pos (-1, 5, 17): chunk (-1, 0, 1) and local (15, 5, 1),
        // since floor division and Mod both wrap negatives.
        Vector3I cID = GetChunkIdFromLocalPosition(pos);
        int lx = Mod(pos.X, ChunkSize);
        int ly = Mod(pos.Y, ChunkSize);
        int lz = Mod(pos.Z, ChunkSize);

        if (Chunks.TryGetValue(cID, out var chunk))
        {
            return chunk.Voxels[lx, ly, lz];
        }
        if(PreLoadModifiedVoxels.TryGetValue(cID, out var preLoadMods) && preLoadMods != null && preLoadMods.TryGetValue(new Vector3I(lx, ly, lz), out var preLoadData))
        {
            return preLoadData;
        }
        if (ProceduralCaveComponent.Instance.IsValid())
        {
            return ProceduralCaveComponent.Instance.InitVoxels(pos, ChunkSpawnType.Unloaded);
        }
        return default;
    }

    /// <summary>
    /// pos is the custom chunk's own index; anything outside 0..ChunkSize-1 on an axis returns
    /// defaultVoxel.
    /// </summary>
    VoxelData GetVoxelAtCustomChunk(VoxelChunk3DComponent chunk, Vector3I pos, VoxelData defaultVoxel = default)
    {
        if (pos.X < 0 || pos.Y < 0 || pos.Z < 0 || pos.X >= chunk.ChunkSize || pos.Y >= chunk.ChunkSize || pos.Z >= chunk.ChunkSize)
        {
            return defaultVoxel;
        }

        return chunk.Voxels[pos.X, pos.Y, pos.Z];
    }

    /// <summary>
    /// Queued single-voxel write. It converts the material, writes only into a loaded chunk and
    /// drops the edit otherwise, respects IsAllowedToChangeVoxel on the old voxel, and notifies
    /// callbacks without comparing old and new data.
    /// </summary>
    public void SetVoxelAt(Vector3I pos, VoxelData data)
    {
        _updateActions.Add(() => {
            data.materialId = CustomGameManager.ConvertMaterial(data.materialId);
            Vector3I cID = GetChunkIdFromLocalPosition(pos);
            if (Chunks.TryGetValue(cID, out var chunk))
            {
                int lx = Mod(pos.X, ChunkSize);
                int ly = Mod(pos.Y, ChunkSize);
                int lz = Mod(pos.Z, ChunkSize);

                var existing = chunk.Voxels[lx, ly, lz];
                if (IsAllowedToChangeVoxel(existing))
                {
                    chunk.Voxels[lx, ly, lz] = data;
                    chunk.SetDirty();

                    QueueVoxelChanged(pos);
                    MarkNeighboursDirtyIfNeeded(pos, lx, ly, lz);
                }
            }
        });
    }

    /// <summary>
    /// Immediate write used from inside queued actions. Loaded chunks are updated and marked dirty;
    /// unloaded chunks get the edit buffered in PreLoadModifiedVoxels, where the last write to a
    /// voxel wins.
    /// </summary>
    void SetVoxelAtDirectly(Vector3I pos, VoxelData data)
    {
        Vector3I cID = GetChunkIdFromLocalPosition(pos);
        int lx = Mod(pos.X, ChunkSize);
        int ly = Mod(pos.Y, ChunkSize);
        int lz = Mod(pos.Z, ChunkSize);

        if (Chunks.TryGetValue(cID, out var chunk))
        {
            var existing = chunk.Voxels[lx, ly, lz];
            // Density within ApproximatelyEqual plus the same material counts as no change, so no
            // callback fires, yet the chunk is still marked dirty.
            bool hasChanged = !existing.density.ApproximatelyEqual(data.density) || existing.materialId != data.materialId;
            chunk.Voxels[lx, ly, lz] = data;
            chunk.SetDirty();

            if (hasChanged)
            {
                // Fires only when material id 17 is on both sides and density goes from negative
                // to positive, the direction cut edits move it; AddSphere can suppress it through
                // notifyGold.
                if (_notifyGoldCallback && existing.materialId == 17 && data.materialId == 17 &&
                    existing.density < 0 && data.density > 0) {
                    OnGoldMined?.Invoke(pos);
                }
                QueueVoxelChanged(pos);
            }
            MarkNeighboursDirtyIfNeeded(pos, lx, ly, lz);
        }
        else
        {
            // Buffered edits use the same local index that LoadChunk applies after generation.
            Vector3I localPos = new Vector3I(lx, ly, lz);
            if (PreLoadModifiedVoxels.TryGetValue(cID, out var preLoadMods))
            {
                preLoadMods[localPos] = data;
            }
            else
            {
                // AddOrUpdate covers another thread creating this chunk's buffer between
                // TryGetValue and here; both branches store data at localPos.
                PreLoadModifiedVoxels.AddOrUpdate(cID, (Vector3I key) => {
                    ConcurrentDictionary<Vector3I, VoxelData> newDict = new ConcurrentDictionary<Vector3I, VoxelData>();
                    newDict.AddOrUpdate(localPos, (Vector3I key2) => {
                        return data;
                    }, (Vector3I key2, VoxelData old) => {
                        return data;
                    });
                    return newDict;
                }, (Vector3I key, ConcurrentDictionary<Vector3I, VoxelData> old) => {
                    ConcurrentDictionary<Vector3I, VoxelData> newDict = old;
                    newDict.AddOrUpdate(localPos, (Vector3I key2) => {
                        return data;
                    }, (Vector3I key2, VoxelData old2) => {
                        return data;
                    });
                    return old;
                });
            }
        }
    }

    /// <summary>
    /// Voxels on a chunk's outer layer are also read when neighbouring chunks sample across the
    /// border, so every other chunk among the 27 positions around pos is marked dirty. A corner
    /// voxel reaches 7 other chunks, an edge voxel 3, a face voxel 1.
    /// </summary>
    void MarkNeighboursDirtyIfNeeded(Vector3I pos, int x, int y, int z)
    {
        if (x == 0 || y == 0 || z == 0 || x == ChunkSize - 1 || y == ChunkSize - 1 || z == ChunkSize - 1)
        {
            Vector3I chunkId = GetChunkIdFromLocalPosition(pos);
            for (int sx = -1; sx <= 1; sx++)
                for (int sy = -1; sy <= 1; sy++)
                    for (int sz = -1; sz <= 1; sz++)
                    {
                        var otherChunkId = GetChunkIdFromLocalPosition(pos + new Vector3I(sx, sy, sz));
                        if (otherChunkId != chunkId && Chunks.TryGetValue(otherChunkId, out var chunk))
                        {
                            chunk.SetDirty();
                        }
                    }
        }
    }

    /// <summary>
    /// Out-of-range writes are ignored, so shape edits may overhang a custom chunk's bounds.
    /// </summary>
    void SetVoxelAtDirectlyCustomChunk(VoxelChunk3DComponent chunk, Vector3I pos, VoxelData data)
    {
        if (pos.X < 0 || pos.Y < 0 || pos.Z < 0 || pos.X >= chunk.ChunkSize || pos.Y >= chunk.ChunkSize || pos.Z >= chunk.ChunkSize)
        {
            return;
        }

        chunk.Voxels[pos.X, pos.Y, pos.Z] = data;
        chunk.SetDirty();
    }

    /// <summary>
    /// Floor modulo: Mod(-1, 16) = 15 where % alone would give -1.
    /// </summary>
    int Mod(int val, int mod)
    {
        return ((val % mod) + mod) % mod;
    }
    #endregion

    /// <summary>
    /// radius is in voxels, not chunks: offsets are added to pos before conversion, so radius 2
    /// checks 125 positions and one chunk can be counted several times.
    /// </summary>
    public void EnsureChunkAtPositionLoaded(Vector3I pos, int radius, Action onLoaded = null)
    {
        int queued = 0;
        bool didQueue = false;
        for (int x = -radius; x <= radius; x++)
        {
            for (int y = -radius; y <= radius; y++)
            {
                for (int z = -radius; z <= radius; z++)
                {
                    Vector3I chunkPos = GetChunkIdFromWorldPosition(pos + new Vector3I(x, y, z));
                    if (!Chunks.TryGetValue(chunkPos, out var existingChunk))
                    {
                        queued++;
                        didQueue = true;
                        // Each missing position adds one pending callback; repeats in the same
                        // chunk chain further callbacks onto OnLoadQueue, so every increment gets
                        // its decrement and onLoaded fires when the count returns to zero.
                        LoadChunk(chunkPos, false, () => {
                            queued--;
                            if(queued == 0)
                            {
                                onLoaded?.Invoke();
                            }
                        });
                    }
                }
            }
        }

        // When everything was already loaded, onLoaded runs synchronously before the method
        // returns.
        if(!didQueue)
        {
            onLoaded?.Invoke();
        }
    }

    /// <summary>
    /// Creates a job that completes and calls onReady once no action is pending and every chunk
    /// around pos (radius in voxels) is loaded and neither dirty nor waiting; any failing check
    /// returns without completing.
    /// </summary>
    public void EnsureChunkAreNotDirty(Vector3I pos, int radius, Action onReady)
    {
        var job = Job.Create((JobHandle j, double d) => {
            if (_updateActions.Count > 0)
            {
                return;
            }

            // first test
            for (int x = -radius; x <= radius; x++)
            {
                for (int y = -radius; y <= radius; y++)
                {
                    for (int z = -radius; z <= radius; z++)
                    {
                        Vector3I chunkPos = GetChunkIdFromWorldPosition(pos + new Vector3I(x, y, z));
                        if (!Chunks.TryGetValue(chunkPos, out var existingChunk))
                        {
                            return;
                        }
                        if (existingChunk.IsDirtyOrWaiting)
                        {
                            return;
                        }
                    }
                }
            }

            // double check
            for (int x = -radius; x <= radius; x++)
            {
                for (int y = -radius; y <= radius; y++)
                {
                    for (int z = -radius; z <= radius; z++)
                    {
                        // The scan runs a second time before completing, so completion needs two
                        // consecutive full passes with every chunk settled.
                        Vector3I chunkPos = GetChunkIdFromWorldPosition(pos + new Vector3I(x, y, z));
                        if (!Chunks.TryGetValue(chunkPos, out var existingChunk))
                        {
                            return;
                        }
                        if (existingChunk.IsDirtyOrWaiting)
                        {
                            return;
                        }
                    }
                }
            }

            Job.Complete(ref j);
            onReady?.Invoke();
        });
    }

    /// <summary>
    /// Queued recolour of voxels within radius of center, leaving density untouched; voxels failing
    /// the predicate or IsAllowedToChangeVoxel keep their material.
    /// </summary>
    public void ChangeMaterialInSphere(Vector3 center, float radius, MaterialConfig material, Func<VoxelData, bool> predicate = null)
    {
        byte materialId = CustomGameManager.ConvertMaterial(material.MaterialId);

        _updateActions.Add(() => {
            WorldEntity.LogOperation($"[ChangeMaterialInSphere] START {center} {radius}");
            // Distance is measured as if voxel i sits at i + 0.5; center (10.5, 0.5, 0.5) with
            // zero offset lands on voxel (10, 0, 0) at distance 0.
            Vector3 local = center - WorldOffset - Vector3.One * 0.5f;
            
            float r = radius;
            // Bounds are padded by one voxel beyond the radius; the exact distance test below
            // discards the corners.
            int minX = (int)MathF.Floor(local.X - r) - 1;
            int maxX = (int)MathF.Ceiling(local.X + r) + 1;
            int minY = (int)MathF.Floor(local.Y - r) - 1;
            int maxY = (int)MathF.Ceiling(local.Y + r) + 1;
            int minZ = (int)MathF.Floor(local.Z - r) - 1;
            int maxZ = (int)MathF.Ceiling(local.Z + r) + 1;

            for (int x = minX; x <= maxX; x++)
            {
                for (int y = minY; y <= maxY; y++)
                {
                    for (int z = minZ; z <= maxZ; z++)
                    {
                        float dx = x - local.X;
                        float dy = y - local.Y;
                        float dz = z - local.Z;
                        float dist = MathF.Sqrt(dx * dx + dy * dy + dz * dz);

                        if (dist > radius)
                        {
                            continue;
                        }

                        Vector3I pos = new Vector3I(x, y, z);

                        // GetVoxelAt also yields generated data for unloaded chunks, so a recolour
                        // there ends up buffered through SetVoxelAtDirectly.
                        VoxelData data = GetVoxelAt(pos);

                        if(predicate != null && !predicate(data))
                        {
                            continue;
                        }

                        if (material.IsValid() && IsAllowedToChangeVoxel(data))
                        {
                            data.materialId = materialId;

                            SetVoxelAtDirectly(pos, data);
                        }
                    }
                }
            }

            WorldEntity.LogOperation($"[ChangeMaterialInSphere] END {center} {radius}");
        });
    }

    /// <summary>
    /// Voxels with positive density can always be overwritten; others are protected only when their
    /// material is in MaterialsThatCannotBeReplaced.
    /// </summary>
    bool IsAllowedToChangeVoxel(VoxelData voxel)
    {
        if(voxel.density > 0)
        {
            return true;
        }

        if(MaterialsThatCannotBeReplaced.Contains(voxel.materialId))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Queues a smooth union (add) or subtraction (cut) of a sphere with the density field, on the
    /// shared field or on customChunk, optionally recolouring changed voxels and their neighbours.
    /// </summary>
    public void AddSphere(Vector3 center, float radius, MaterialConfig material = null, bool cut = false, VoxelChunk3DComponent customChunk = null, bool isSetup = false, Func<VoxelData, bool> predicate = null, bool useCustomGameSettings = true, bool notifyGold = true)
    {
        // With no valid material, id 0 is kept and no voxel is recoloured; useCustomGameSettings
        // decides whether the id goes through ConvertMaterial.
        byte materialId = 0;
        if (material.IsValid())
        {
            materialId = material.MaterialId;
            if(useCustomGameSettings)
            {
                materialId = CustomGameManager.ConvertMaterial(material.MaterialId);
            }
        }

        _updateActions.Add(() =>
        {
            // Both notification flags are saved and restored around the edit, so setup mode and
            // gold suppression affect only this action.
            bool prevNotifyGoldCallback = _notifyGoldCallback;
            _notifyGoldCallback = notifyGold;
            WorldEntity.LogOperation($"[AddSphere] START {center} {radius}");
            // Cleared at start and end because the set is shared by all shape actions.
            _cachedMaterialChanges.Clear();
            // Blend width of the smooth union or subtraction; it also widens the scanned bounds.
            float smoothK = 0.5f;
            bool prevNotifyVoxelChanges = _notifyVoxelChanges;
            if (isSetup)
            {
                _notifyVoxelChanges = false;
            }

            // With customChunk, WorldOffset is added back, so center is taken directly as an index
            // into that chunk.
            Vector3 local = center - WorldOffset;
            if(customChunk != null)
            {
                local += WorldOffset;
            }

            // Example radius 2 at local (0, 0, 0): effective radius 2.5 and bounds -4..4 per axis
            // after floor, ceiling and one voxel of padding.
            float effectiveR = radius + smoothK;
            int minX = (int)MathF.Floor(local.X - effectiveR) - 1;
            int maxX = (int)MathF.Ceiling(local.X + effectiveR) + 1;
            int minY = (int)MathF.Floor(local.Y - effectiveR) - 1;
            int maxY = (int)MathF.Ceiling(local.Y + effectiveR) + 1;
            int minZ = (int)MathF.Floor(local.Z - effectiveR) - 1;
            int maxZ = (int)MathF.Ceiling(local.Z + effectiveR) + 1;

            for (int x = minX; x <= maxX; x++)
            {
                for (int y = minY; y <= maxY; y++)
                {
                    for (int z = minZ; z <= maxZ; z++)
                    {
                        float dx = x - local.X;
                        float dy = y - local.Y;
                        float dz = z - local.Z;
                        float dist = MathF.Sqrt(dx * dx + dy * dy + dz * dz);

                        // Signed distance to the sphere: negative inside, zero on the surface,
                        // positive outside.
                        float sphere = dist - radius;

                        Vector3I voxelPos = new Vector3I(x, y, z);
                        VoxelData data = customChunk != null ? GetVoxelAtCustomChunk(customChunk, voxelPos) : GetVoxelAt(voxelPos);

                        if (predicate != null && !predicate(data))
                        {
                            continue;
                        }

                        float oldDensity = data.density;
                        float newDensity;
                        bool hasChanged = false;
                        // Add takes SmoothMin(density, sphere) and cut takes SmoothMax(density,
                        // -sphere). At the centre of a radius-2 sphere, add on density 1 gives -2
                        // and cut on density -1 gives 2.
                        if (cut)
                        {
                            float negSphere = -sphere;
                            newDensity = SmoothMax(data.density, negSphere, smoothK);
                        }
                        else
                        {
                            newDensity = SmoothMin(data.density, sphere, smoothK);
                        }

                        // Voxels the blend leaves practically unchanged are not written at all.
                        if(!Mathf.IsEqualApprox(newDensity, oldDensity))
                        {
                            // Adds that would change a voxel near a player are skipped entirely,
                            // neighbours included; cuts are not restricted.
                            if (!cut && !IsFreeOfPlayers(voxelPos + WorldOffset))
                            {
                                continue;
                            }
                            data.density = newDensity;
                            hasChanged = true;
                            if (material.IsValid())
                            {
                                // The changed voxel takes the new material only if allowed; for
                                // adds the neighbour collection below happens regardless.
                                if (IsAllowedToChangeVoxel(data))
                                {
                                    data.materialId = materialId;
                                }

                                // All 26 neighbours of a changed voxel are queued for recolouring
                                // after the main pass, so the material also covers voxels just
                                // outside the changed region.
                                if(!cut)
                                {
                                    for(int sx = -1; sx <= 1; sx++)
                                    {
                                        for (int sy = -1; sy <= 1; sy++)
                                        {
                                            for (int sz = -1; sz <= 1; sz++)
                                            {
                                                if(sx == 0 && sy == 0 && sz == 0) { continue; }
                                                Vector3I updatePos = voxelPos + new Vector3I(sx, sy, sz);
                                                _cachedMaterialChanges.Add(updatePos);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (hasChanged)
                        {
                            if(customChunk != null)
                            {
                                SetVoxelAtDirectlyCustomChunk(customChunk, voxelPos, data);
                            }
                            else
                            {
                                SetVoxelAtDirectly(voxelPos, data);
                            }
                        }
                    }
                }
            }

            // Second pass: each collected neighbour is re-read, since the main pass may have
            // changed it, then recoloured if the predicate and IsAllowedToChangeVoxel pass; its
            // density is kept.
            foreach(var pos in _cachedMaterialChanges)
            {
                VoxelData data = customChunk != null ? GetVoxelAtCustomChunk(customChunk, pos) : GetVoxelAt(pos);
                if (predicate != null && !predicate(data))
                {
                    continue;
                }
                if (IsAllowedToChangeVoxel(data))
                {
                    data.materialId = materialId;
                    if (customChunk != null)
                    {
                        SetVoxelAtDirectlyCustomChunk(customChunk, pos, data);
                    }
                    else
                    {
                        SetVoxelAtDirectly(pos, data);
                    }
                }
            }
            _cachedMaterialChanges.Clear();


            if (isSetup)
            {
                _notifyVoxelChanges = prevNotifyVoxelChanges;
            }
            _notifyGoldCallback = prevNotifyGoldCallback;
            WorldEntity.LogOperation($"[AddSphere] END {center} {radius}");
        });
    }

    static float Lerp(float a, float b, float t)
    {
        return a * (1 - t) + b * t;
    }

    static float Clamp01(float v)
    {
        if (v < 0) return 0;
        if (v > 1) return 1;
        return v;
    }

    /// <summary>
    /// Polynomial smooth minimum: h blends a and b, and subtracting k·h·(1−h) rounds the join. With
    /// k = 0.5, a = b = 0 gives -0.125, the deepest dip (k/4); when |a − b| ≥ k the result is the
    /// plain minimum.
    /// </summary>
    static float SmoothMin(float a, float b, float k)
    {
        if (k == 0)
            return Math.Min(a, b);

        float h = Clamp01(0.5f + 0.5f * (b - a) / k);
        return Lerp(b, a, h) - k * h * (1.0f - h);
    }

    /// <summary>
    /// Mirror of SmoothMin through negation, with the same k behaviour.
    /// </summary>
    public static float SmoothMax(float a, float b, float k)
    {
        if (k == 0)
            return Math.Max(a, b);

        return -SmoothMin(-a, -b, k);
    }

    /// <summary>
    /// False if any player's head point lies within MinDistanceToPlayers; a player at the origin
    /// with height 1.8 tests (0, 1.8, 0), so with distance 1 a voxel at (0, 2, 0), 0.2 away, is
    /// blocked.
    /// </summary>
    bool IsFreeOfPlayers(Vector3 pos)
    {
        foreach(var player in PlayerManager.Instance.GetAllPlayer())
        {
            Vector3 pPos = player.Position + new Vector3(0, player.PlayerHeight, 0);
            if(pPos.DistanceSquaredTo(pos) <= MinDistanceToPlayers * MinDistanceToPlayers)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Queues a hard, unblended box union or subtraction on the shared field with material painting
    /// as in AddSphere; unlike AddSphere it writes every scanned voxel and does not check players.
    /// </summary>
    public void AddBox(Vector3 center, Vector3 halfExtents, MaterialConfig material = null, bool cut = false, bool isSetup = false)
    {
        byte materialId = 0;
        if (material.IsValid())
        {
            materialId = CustomGameManager.ConvertMaterial(material.MaterialId);
        }

        _updateActions.Add(() =>
        {
            WorldEntity.LogOperation($"[AddBox] START {center} {halfExtents}");
            _cachedMaterialChanges.Clear();
            bool prevNotifyVoxelChanges = _notifyVoxelChanges;
            if (isSetup)
            {
                _notifyVoxelChanges = false;
            }

            // Converts the captured center to local space once, inside the action.
            center -= WorldOffset;

            int minX = (int)MathF.Floor(center.X - halfExtents.X) - 1;
            int maxX = (int)MathF.Ceiling(center.X + halfExtents.X) + 1;
            int minY = (int)MathF.Floor(center.Y - halfExtents.Y) - 1;
            int maxY = (int)MathF.Ceiling(center.Y + halfExtents.Y) + 1;
            int minZ = (int)MathF.Floor(center.Z - halfExtents.Z) - 1;
            int maxZ = (int)MathF.Ceiling(center.Z + halfExtents.Z) + 1;

            for (int x = minX; x <= maxX; x++)
            {
                for (int y = minY; y <= maxY; y++)
                {
                    for (int z = minZ; z <= maxZ; z++)
                    {
                        // Box signed distance: p is the per-axis distance beyond the half extents,
                        // outside the length of its positive part, inside the largest component
                        // capped at zero. Half extents 2 and a voxel 3 along x give p = (1, -2,
                        // -2) and distance 1; the centre gives -2.
                        Vector3 p = new Vector3(MathF.Abs(x - center.X) - halfExtents.X, MathF.Abs(y - center.Y) - halfExtents.Y, MathF.Abs(z - center.Z) - halfExtents.Z);
                        Vector3 d = new Vector3(MathF.Max(p.X, 0), MathF.Max(p.Y, 0), MathF.Max(p.Z, 0));
                        float outside = d.Length();
                        float inside = MathF.Min(MathF.Max(p.X, MathF.Max(p.Y, p.Z)), 0);
                        float box = outside + inside;

                        Vector3I pos = new Vector3I(x, y, z);
                        VoxelData data = GetVoxelAt(pos);

                        var oldDensity = data.density;
                        // Plain max and min, so the box edge stays sharp rather than blended.
                        if (cut)
                        {
                            data.density = MathF.Max(data.density, -box);
                        }
                        else
                        {
                            data.density = MathF.Min(data.density, box);
                        }

                        // Neighbours are collected only when density changed and the material is
                        // valid; the later recolour follows the same rules as AddSphere.
                        if (data.density != oldDensity && material.IsValid())
                        {
                            if (IsAllowedToChangeVoxel(data))
                            {
                                data.materialId = materialId;
                            }

                            if (!cut)
                            {
                                for (int sx = -1; sx <= 1; sx++)
                                {
                                    for (int sy = -1; sy <= 1; sy++)
                                    {
                                        for (int sz = -1; sz <= 1; sz++)
                                        {
                                            if (sx == 0 && sy == 0 && sz == 0) { continue; }
                                            Vector3I updatePos = pos + new Vector3I(sx, sy, sz);
                                            _cachedMaterialChanges.Add(updatePos);
                                        }
                                    }
                                }
                            }
                        }

                        // Written even when unchanged; SetVoxelAtDirectly then fires no callback
                        // but still marks the chunk dirty.
                        SetVoxelAtDirectly(pos, data);
                    }
                }
            }

            foreach (var pos in _cachedMaterialChanges)
            {
                VoxelData data = GetVoxelAt(pos);
                if (IsAllowedToChangeVoxel(data))
                {
                    data.materialId = materialId;
                    SetVoxelAtDirectly(pos, data);
                }
            }
            _cachedMaterialChanges.Clear();

            if (isSetup)
            {
                _notifyVoxelChanges = prevNotifyVoxelChanges;
            }
            WorldEntity.LogOperation($"[AddBox] END {center} {halfExtents}");
        });
    }

    /// <summary>
    /// Queued stamp of a mesh SDF: bakes it, maps each SDF sample to the nearest field voxel, and
    /// lowers density to the sample (add) or raises it to its negative (cut).
    /// </summary>
    public void AddMesh(Vector3 origin, MeshSDF meshSdf, Transform3D transform, MaterialConfig material = null, bool cut = false, VoxelChunk3DComponent customChunk = null, bool isSetup = false)
    {
        byte materialId = 0;
        if (material.IsValid())
        {
            materialId = CustomGameManager.ConvertMaterial(material.MaterialId);
        }

        _updateActions.Add(() => {
            bool prevNotifyVoxelChanges = _notifyVoxelChanges;
            if (isSetup)
            {
                _notifyVoxelChanges = false;
            }
            // Baking runs inside the action, so its cost counts against the frame's action budget.
            meshSdf.Bake();
            for (int x = 0; x < meshSdf.Voxels.GetLength(0); x++)
            {
                for (int y = 0; y < meshSdf.Voxels.GetLength(1); y++)
                {
                    for (int z = 0; z < meshSdf.Voxels.GetLength(2); z++)
                    {
                        // Sample position is grid index × VoxelSize × Scale, transformed, then
                        // offset by origin and rounded to a voxel; several samples can land on one
                        // voxel, each comparing against the value earlier samples left.
                        Vector3 localPos = new Vector3(x, y, z) * meshSdf.VoxelSize * meshSdf.Scale;
                        Vector3 samplePos = transform * localPos + origin;
                        Vector3I voxelIndex = new Vector3I(
                            Mathf.RoundToInt(samplePos.X - WorldOffset.X),
                            Mathf.RoundToInt(samplePos.Y - WorldOffset.Y),
                            Mathf.RoundToInt(samplePos.Z - WorldOffset.Z)
                        );
                        float dist = meshSdf.GetVoxel(x, y, z);
                        VoxelData data = GetVoxelAt(voxelIndex);

                        // Cut raises density to -dist where that is higher; add lowers it to dist
                        // where that is lower.
                        if (cut)
                        {
                            if (data.density < -dist)
                            {
                                data.density = -dist;
                                if (material.IsValid() && IsAllowedToChangeVoxel(data))
                                {
                                    data.materialId = materialId;
                                }
                            }
                        }
                        else
                        {
                            if (data.density > dist)
                            {
                                data.density = dist;

                                if (material.IsValid())
                                {
                                    if (IsAllowedToChangeVoxel(data))
                                    {
                                        data.materialId = materialId;
                                    }
                                    // Adds paint the 26 neighbours immediately, not through a
                                    // deferred set as AddSphere does.
                                    SetMaterialNeighboursAt(voxelIndex, materialId);
                                }
                            }
                        }

                        SetVoxelAtDirectly(voxelIndex, data);
                    }
                }
            }
            if (isSetup)
            {
                _notifyVoxelChanges = prevNotifyVoxelChanges;
            }
        });
    }

    /// <summary>
    /// Queued stamp of a baked SDF that walks target voxels instead: each voxel in the axis-aligned
    /// box from origin to origin plus the SDF's extent is mapped back into SDF cell space, and
    /// cells outside the grid are skipped.
    /// </summary>
    public void AddBakedMesh(Vector3 origin, BakedMeshSDF bakedMeshSdf, Transform3D transform, MaterialConfig material = null, bool cut = false, VoxelChunk3DComponent customChunk = null, bool isSetup = false)
    {
        byte materialId = 0;
        if (material.IsValid())
        {
            materialId = CustomGameManager.ConvertMaterial(material.MaterialId);
        }

        _updateActions.Add(() => {
            bool prevNotifyVoxelChanges = _notifyVoxelChanges;
            if (isSetup)
            {
                _notifyVoxelChanges = false;
            }

            // World-space extent is cell counts × CellSize × WorldScale.
            Vector3 boundsSize = (Vector3)bakedMeshSdf.VoxelDimensions * bakedMeshSdf.CellSize * bakedMeshSdf.WorldScale;
            Vector3 aabbMin = origin;
            Vector3 aabbMax = origin + boundsSize;
            Vector3I voxelMin = new Vector3I(Mathf.RoundToInt(aabbMin.X - WorldOffset.X), Mathf.RoundToInt(aabbMin.Y - WorldOffset.Y), Mathf.RoundToInt(aabbMin.Z - WorldOffset.Z));
            Vector3I voxelMax = new Vector3I(Mathf.RoundToInt(aabbMax.X - WorldOffset.X), Mathf.RoundToInt(aabbMax.Y - WorldOffset.Y), Mathf.RoundToInt(aabbMax.Z - WorldOffset.Z));

            for (int x = voxelMin.X; x <= voxelMax.X; x++)
            {
                for (int y = voxelMin.Y; y <= voxelMax.Y; y++)
                {
                    for (int z = voxelMin.Z; z <= voxelMax.Z; z++)
                    {
                        Vector3I voxelIndex = new Vector3I(x, y, z);
                        Vector3 worldPos = WorldOffset + voxelIndex;
                        // Example with identity transform, origin 0, zero offset, CellSize 0.5 and
                        // WorldScale 2: voxel (3, 1, 0) maps to local (1.5, 0.5, 0) and cell (1,
                        // 0, 0).
                        Vector3 local = transform.Inverse() * (worldPos - origin) / (bakedMeshSdf.WorldScale * bakedMeshSdf.CellSize);
                        int sx = Mathf.FloorToInt(local.X);
                        int sy = Mathf.FloorToInt(local.Y);
                        int sz = Mathf.FloorToInt(local.Z);

                        if (sx >= 0 && sx < bakedMeshSdf.VoxelDimensions.X &&
                            sy >= 0 && sy < bakedMeshSdf.VoxelDimensions.Y &&
                            sz >= 0 && sz < bakedMeshSdf.VoxelDimensions.Z)
                        {
                            float dist = bakedMeshSdf.GetVoxel(sx, sy, sz);

                            VoxelData data = GetVoxelAt(voxelIndex);
                            if (cut)
                            {
                                if (data.density < -dist)
                                {
                                    data.density = -dist;
                                    if (material.IsValid())
                                    {
                                        data.materialId = materialId;
                                    }
                                }
                            }
                            else
                            {
                                if (data.density > dist)
                                {
                                    data.density = dist;
                                    if (material.IsValid())
                                    {
                                        data.materialId = materialId;
                                        SetMaterialNeighboursAt(voxelIndex, materialId);
                                    }
                                }
                            }

                            SetVoxelAtDirectly(voxelIndex, data);
                        }
                    }
                }
            }

            if (isSetup)
            {
                _notifyVoxelChanges = prevNotifyVoxelChanges;
            }
        });
    }

    /// <summary>
    /// Recolours the 26 neighbours of pos immediately through SetVoxelAtDirectly, skipping
    /// protected ones; neighbours in unloaded chunks get buffered edits.
    /// </summary>
    public void SetMaterialNeighboursAt(Vector3I pos, byte matId, Func<VoxelData, bool> predicate = null)
    {
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                for (int z = -1; z <= 1; z++)
                {
                    if(x == 0 && y == 0 && z == 0) { continue; }
                    VoxelData data = GetVoxelAt(pos + new Vector3I(x, y, z));
                    if (IsAllowedToChangeVoxel(data))
                    {
                        data.materialId = matId;
                        SetVoxelAtDirectly(pos + new Vector3I(x, y, z), data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only finished chunks in Chunks are returned; loading and custom chunks give null.
    /// </summary>
    public VoxelChunk3DComponent GetChunkAtWorldPosition(Vector3 position)
    {
        Vector3I chunkId = GetChunkIdFromWorldPosition(position);
        if(Chunks.TryGetValue(chunkId, out var chunk))
        {
            return chunk;
        }
        return null;
    }

    public VoxelChunk3DComponent GetChunkWithId(Vector3I chunkId)
    {
        if(Chunks.TryGetValue(chunkId, out var chunk))
        {
            return chunk;
        }
        return null;
    }

    /// <summary>
    /// Both checks return false for a chunk that is still loading.
    /// </summary>
    public bool IsChunkLoadedAndHasCollider(Vector3I chunkId)
    {
        return Chunks.TryGetValue(chunkId, out var chunk) && chunk.HasCollider;
    }

    public bool IsChunkLoadedAndShouldRender(Vector3I chunkId)
    {
        return Chunks.TryGetValue(chunkId, out var chunk) && chunk.IsRendering;
    }

    /// <summary>
    /// Floor division keeps negatives in the right chunk; ChunkSize 16, zero offset and position
    /// (-0.5, 31.9, 32) give chunk (-1, 1, 2).
    /// </summary>
    public Vector3I GetChunkIdFromWorldPosition(Vector3 position)
    {
        Vector3 localPosition = position - WorldOffset;
        int chunkIdX = (int)MathF.Floor(localPosition.X / ChunkSize);
        int chunkIdY = (int)MathF.Floor(localPosition.Y / ChunkSize);
        int chunkIdZ = (int)MathF.Floor(localPosition.Z / ChunkSize);
        return new Vector3I(chunkIdX, chunkIdY, chunkIdZ);
    }

    /// <summary>
    /// Same floor division for a position already in voxel index space; Vector3I arguments convert
    /// implicitly.
    /// </summary>
    public Vector3I GetChunkIdFromLocalPosition(Vector3 position)
    {
        int chunkIdX = (int)MathF.Floor(position.X / ChunkSize);
        int chunkIdY = (int)MathF.Floor(position.Y / ChunkSize);
        int chunkIdZ = (int)MathF.Floor(position.Z / ChunkSize);
        return new Vector3I(chunkIdX, chunkIdY, chunkIdZ);
    }

    /// <summary>
    /// Counts materials over the 3×3×3 voxels around worldPos and returns the most frequent; strict
    /// &gt; lets the lowest id win ties, so 9 voxels each of ids 2, 5 and 7 give 2.
    /// </summary>
    public byte GetMajorityMaterialAround(Vector3 worldPos)
    {
        int[] matCount = new int[256];
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                for (int z = -1; z <= 1; z++)
                {
                    VoxelData voxel = GetVoxelAtWorldPosition(worldPos + new Vector3I(x, y, z));
                    matCount[voxel.materialId]++;
                }
            }
        }

        byte major = 0;
        int majorCount = 0;

        for(int i = 0; i < matCount.Length; i++)
        {
            if (matCount[i] > majorCount)
            {
                majorCount = matCount[i];
                major = (byte)i;
            }
        }

        return major;
    }

    /// <summary>
    /// Trilinear density from the eight grid points around (x, y, z) plus the material of the
    /// nearest grid point; every lookup goes through GetVoxelAt, so sampling crosses chunks and
    /// reaches unloaded regions.
    /// </summary>
    public VoxelData SampleField(float x, float y, float z)
    {
        int x0 = Mathf.FloorToInt(x); int y0 = Mathf.FloorToInt(y); int z0 = Mathf.FloorToInt(z);
        int x1 = x0 + 1; int y1 = y0 + 1; int z1 = z0 + 1;

        // Fractions lie in [0, 1); x = 2.3 gives x0 = 2 and tx = 0.3.
        float tx = x - x0; float ty = y - y0; float tz = z - z0;

        float d000 = GetVoxelAt(new Vector3I(x0, y0, z0)).density;
        float d001 = GetVoxelAt(new Vector3I(x0, y0, z1)).density;
        float d010 = GetVoxelAt(new Vector3I(x0, y1, z0)).density;
        float d011 = GetVoxelAt(new Vector3I(x0, y1, z1)).density;
        float d100 = GetVoxelAt(new Vector3I(x1, y0, z0)).density;
        float d101 = GetVoxelAt(new Vector3I(x1, y0, z1)).density;
        float d110 = GetVoxelAt(new Vector3I(x1, y1, z0)).density;
        float d111 = GetVoxelAt(new Vector3I(x1, y1, z1)).density;


        float d00 = Mathf.Lerp(d000, d100, tx);
        float d01 = Mathf.Lerp(d001, d101, tx);
        float d10 = Mathf.Lerp(d010, d110, tx);
        float d11 = Mathf.Lerp(d011, d111, tx);

        float d0 = Mathf.Lerp(d00, d10, ty);
        float d1 = Mathf.Lerp(d01, d11, ty);

        float d = Mathf.Lerp(d0, d1, tz);

        // Material snaps to the nearer corner per axis: tx 0.3 takes x0, 0.5 or more takes x1.
        int mx = tx < 0.5f ? x0 : x1;
        int my = ty < 0.5f ? y0 : y1;
        int mz = tz < 0.5f ? z0 : z1;
        byte mat = GetVoxelAt(new Vector3I(mx, my, mz)).materialId;

        return new VoxelData() { density = d, materialId = mat };
    }

    /// <summary>
    /// Same trilinear blend on one custom chunk, with defaultData outside its bounds; the material
    /// always comes from the lower corner (x0, y0, z0).
    /// </summary>
    public VoxelData SampleCustomChunk(VoxelChunk3DComponent chunk, float x, float y, float z, VoxelData defaultData)
    {
        int x0 = Mathf.FloorToInt(x); int y0 = Mathf.FloorToInt(y); int z0 = Mathf.FloorToInt(z);
        int x1 = x0 + 1; int y1 = y0 + 1; int z1 = z0 + 1;

        float tx = x - x0; float ty = y - y0; float tz = z - z0;

        float d000 = GetVoxelAtCustomChunk(chunk, new Vector3I(x0, y0, z0), defaultData).density;
        float d001 = GetVoxelAtCustomChunk(chunk, new Vector3I(x0, y0, z1), defaultData).density;
        float d010 = GetVoxelAtCustomChunk(chunk, new Vector3I(x0, y1, z0), defaultData).density;
        float d011 = GetVoxelAtCustomChunk(chunk, new Vector3I(x0, y1, z1), defaultData).density;
        float d100 = GetVoxelAtCustomChunk(chunk, new Vector3I(x1, y0, z0), defaultData).density;
        float d101 = GetVoxelAtCustomChunk(chunk, new Vector3I(x1, y0, z1), defaultData).density;
        float d110 = GetVoxelAtCustomChunk(chunk, new Vector3I(x1, y1, z0), defaultData).density;
        float d111 = GetVoxelAtCustomChunk(chunk, new Vector3I(x1, y1, z1), defaultData).density;

        float d00 = Mathf.Lerp(d000, d100, tx);
        float d01 = Mathf.Lerp(d001, d101, tx);
        float d10 = Mathf.Lerp(d010, d110, tx);
        float d11 = Mathf.Lerp(d011, d111, tx);

        float d0 = Mathf.Lerp(d00, d10, ty);
        float d1 = Mathf.Lerp(d01, d11, ty);

        float d = Mathf.Lerp(d0, d1, tz);

        return new VoxelData() { density = d, materialId = GetVoxelAtCustomChunk(chunk, new Vector3I(x0, y0, z0), defaultData).materialId };
    }

    // Moller Trumbore Ray Triangle
    public bool RayIntersectsTriangle(Vector3 rayOrigin, Vector3 rayDir,
                                  Vector3 v0, Vector3 v1, Vector3 v2, out float t, out float u, out float v, out float w)
    {
        // Outputs start at zero, so a parallel ray returns them zeroed, while later rejections may
        // leave u or v set. On a hit u and v weight v1 and v2, w weights v0, and t is the distance
        // in units of rayDir.
        t = u = v = w = 0;

        Vector3 edge1 = v1 - v0;
        Vector3 edge2 = v2 - v0;
        // Example: a ray from (0.2, 0.2, -1) along +z against (0,0,0), (1,0,0), (0,1,0) gives a =
        // -1, u = 0.2, v = 0.2, t = 1 and w = 0.6.
        Vector3 h = rayDir.Cross(edge2);

        float a = edge1.Dot(h);
        if (a > -0.000001f && a < 0.000001f)
            return false; // ray parallel to triangle

        float f = 1.0f / a;
        Vector3 s = rayOrigin - v0;
        u = f * s.Dot(h);
        if (u < 0.0f || u > 1.0f)
            return false;

        Vector3 q = s.Cross(edge1);
        v = f * rayDir.Dot(q);
        if (v < 0.0f || u + v > 1.0f)
            return false;

        t = f * edge2.Dot(q);
        if (t <= 0.000001f)
            return false; // only ray, not a line

        w = 1.0f - u - v;
        return true;
    }

    /// <summary>
    /// Slab test against an axis-aligned box: per-axis entry and exit parameters are intersected,
    /// and a zero direction component yields infinite parameters. There is no upper limit on
    /// distance along the ray.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    bool RayAabb(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max)
    {
        float dx = (min.X - origin.X) / dir.X;
        float dX = (max.X - origin.X) / dir.X;
        float t1x = MathF.Min(dx, dX), t2x = MathF.Max(dx, dX);

        float dy = (min.Y - origin.Y) / dir.Y;
        float dY = (max.Y - origin.Y) / dir.Y;
        float tmin = MathF.Max(t1x, MathF.Min(dy, dY));
        float tmax = MathF.Min(t2x, MathF.Max(dy, dY));

        float dz = (min.Z - origin.Z) / dir.Z;
        float dZ = (max.Z - origin.Z) / dir.Z;
        tmin = MathF.Max(tmin, MathF.Min(dz, dZ));
        tmax = MathF.Min(tmax, MathF.Max(dz, dZ));

        // A box containing the origin passes because tmin is clamped to 0.
        return tmax >= MathF.Max(tmin, 0f);
    }

    /// <summary>
    /// Brute-force ray cast over every triangle of the chunk's mesh buffers, keeping the nearest
    /// hit; vertex positions are chunk-relative and offset by GlobalPosition.
    /// </summary>
    bool GetMaterialIdAtPosition(Vector3 position, Vector3 normal, VoxelChunk3DComponent chunk, out byte materialId, out bool isOutsideOfMesh, out Vector3 faceNormal)
    {
        isOutsideOfMesh = false;
        faceNormal = Vector3.Zero;
        bool isHit = false;
        byte material1 = 0, material2 = 0, material3 = 0;
        float t = float.MaxValue;
        materialId = 0;
        // Indices are consumed in triples, each naming three entries of the vertex and material
        // buffers.
        var tris = chunk.SafeIndices;
        var verts = chunk.SafeVertices;
        var mats = chunk.SafeMaterials;
        Vector3 chunkPos = chunk.GlobalPosition;
        for (int i = 0; i < chunk.SafeIndices.Count; i += 3)
        {
            int i0 = tris[i];
            int i1 = tris[i + 1];
            int i2 = tris[i + 2];

            Vector3 v0 = verts[i0] + chunkPos;
            Vector3 v1 = verts[i1] + chunkPos;
            Vector3 v2 = verts[i2] + chunkPos;

            Vector3 min = new Vector3(
                Mathf.Min(v0.X, Mathf.Min(v1.X, v2.X)),
                Mathf.Min(v0.Y, Mathf.Min(v1.Y, v2.Y)),
                Mathf.Min(v0.Z, Mathf.Min(v1.Z, v2.Z))
            );
            Vector3 max = new Vector3(
                Mathf.Max(v0.X, Mathf.Max(v1.X, v2.X)),
                Mathf.Max(v0.Y, Mathf.Max(v1.Y, v2.Y)),
                Mathf.Max(v0.Z, Mathf.Max(v1.Z, v2.Z))
            );

            // Cheap box rejection before the exact triangle test.
            if (!RayAabb(position, normal, min, max))
                continue;

            if (RayIntersectsTriangle(position, normal, v0, v1, v2, out float tt, out float u, out float v, out float w))
            {
                if (tt < t)
                {
                    material1 = mats[i0];
                    material2 = mats[i1];
                    material3 = mats[i2];
                    Vector3 triNormal = (v1 - v0).Cross(v2 - v0);
                    Vector3 planeNormal = triNormal.Normalized();
                    float dotN = normal.Dot(planeNormal);
                    // True when the ray travels the same way as the face's winding normal, meaning
                    // it meets the face from its back side.
                    isOutsideOfMesh = dotN > 0;
                    faceNormal = planeNormal;
                    // Material of the vertex with the largest barycentric weight: u picks v1's
                    // material, v picks v2's, otherwise v0's.
                    if (u >= v && u >= w)
                        materialId = material2;
                    else if (v >= u && v >= w)
                        materialId = material3;
                    else
                        materialId = material1;
                    isHit = true;
                    t = tt;
                }
            }
        }
        return isHit;
    }

    /// <summary>
    /// Searches only the chunk containing pos, so a surface in a neighbouring chunk is not found;
    /// returns false with material 0 when that chunk is not loaded.
    /// </summary>
    public bool RaycastMaterialId(Vector3 pos, Vector3 normal, out byte materialId)
    {
        VoxelChunk3DComponent chunk = GetChunkAtWorldPosition(pos);
        if(chunk != null)
        {
            return GetMaterialIdAtPosition(pos, normal, chunk, out materialId, out _, out _);
        }
        materialId = 0;
        return false;
    }

    /// <summary>
    /// Same lookup, also reporting whether the hit face was met from behind and its unit normal;
    /// without a loaded chunk these stay false and zero.
    /// </summary>
    public bool RaycastMaterialId(Vector3 pos, Vector3 normal, out byte materialId, out bool isOutsideOfMesh, out Vector3 faceNormal)
    {
        isOutsideOfMesh = false;
        faceNormal = Vector3.Zero;
        VoxelChunk3DComponent chunk = GetChunkAtWorldPosition(pos);
        if (chunk != null)
        {
            return GetMaterialIdAtPosition(pos, normal, chunk, out materialId, out isOutsideOfMesh, out faceNormal);
        }
        materialId = 0;
        return false;
    }

    #region Debug - Only for debugging/learning purposes
    public void DebugDrawChunk(VoxelChunk3DComponent chunk, Color color, float duration)
    {
    }

    public void DebugDrawChunk(Vector3I chunkId, Color color, float duration)
    {
    }

    #endregion
}
