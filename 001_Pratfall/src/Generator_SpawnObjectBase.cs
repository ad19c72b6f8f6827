using Godot;


[GlobalClass]
public abstract partial class Generator_SpawnObjectBase : ProceduralGenerator
{
    [Export] public Vector2 DepthRange = new Vector2(-0.3f, 0f);
    [Export] public float MinYDepth = -100000;
    [Export] public float MaxDepthFromBottom = -100000;
    [Export] public float MaxDistanceFromCenter = -1;

    [Export] public NoiseGraphResource NoiseGraph; // Will create instance
    [Export] public float Chance = 100;

    [Export] public bool DrawNoiseDebug = false;
    [Export] public bool DrawSpawnDebug = false;
    [Export] public int RadiusToSetMaterial;
    [Export] public MaterialConfig MaterialToPlaceAround;

    [Export] public Vector3 NormalRestrictionVector = Vector3.Zero;
    [Export] public Vector2 NormalRestrictionDotRange = Vector2.Zero;
    [Export] public bool OnlyInStandardAndProgressionMode;

    private NoiseNodeResource_MasterSelect _masterNoiseNode;
    protected int _seed;
    private NoiseGraphResource _instancedNoiseGraph;
    private CustomGameSettingsBiomeLength _biomeLength;
    private bool _isDisabled;

    /// <summary>
    /// If true, spawn and queue-decision logic runs on main thread via GenerationWorker.
    /// If false, SpawnObjectInThread handles everything fully on generation thread.
    /// </summary>
    protected virtual bool RunOnMainThread => true;

    /// <summary>
    /// Override to true if ShouldQueueOnMainThread reads the surface normal.
    /// The normal will only be computed when this is true or when a normal restriction applies.
    /// </summary>
    protected virtual bool ReadsNormal => false;

    public override void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
    {
        _seed = seed;

        if (NoiseGraph.IsValid())
        {
            // Each generator gets its own copy, so seeding and caching do not alter the shared
            // resource.
            _instancedNoiseGraph = NoiseGraph.CreateDuplicate();
            _masterNoiseNode = _instancedNoiseGraph.GetMasterNode() as NoiseNodeResource_MasterSelect;
            _masterNoiseNode.CacheNodesWithSeed(_instancedNoiseGraph, seed);
        }

        _biomeLength = CustomGameManager.GetGameSettings<CustomGameSettingsBiomeLength>(CustomGameSettings.BiomeLength, CustomGameSettingsBiomeLength.Default);

        if (OnlyInStandardAndProgressionMode)
        {
            // Starts disabled and is enabled only once a valid Standard or Progression mode is
            // confirmed.
            _isDisabled = true;
            if (GameModeManager.Instance.IsValid())
            {
                var currentMode = GameModeManager.Instance.GetCurrentMode();
                if (currentMode.IsValid())
                {
                    if (currentMode.ModeType == GameModeType.Default || currentMode.ModeType == GameModeType.Progression)
                        _isDisabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Spawn the actual object. For RunOnMainThread generators, called on main thread.
    /// </summary>
    protected virtual void SpawnObject(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal)
    {
    }

    /// <summary>
    /// Called on the generation thread before SpawnObject is queued.
    /// Override to compute depth, materialId, and do any off-thread data work.
    /// Set RunOnMainThread = true instead if you need main-thread API calls (node lookups etc).
    /// </summary>
    protected virtual void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        // When the radius is positive, MaterialToPlaceAround must be assigned.
        if (RadiusToSetMaterial > 0)
        {
            materialId = MaterialToPlaceAround.MaterialId;
        }
    }

    private void DrawDebugNoise(VoxelField3D field, Vector3I pos)
    {
    }

    /// <summary>
    /// For RunOnMainThread generators: return false to skip queuing entirely.
    /// Avoids the allocation + enqueue overhead when the main-thread work has nothing to do.
    /// </summary>
    protected virtual bool ShouldQueueOnMainThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal) => true;

    protected virtual float GetChance() => Chance;

    public override void Generate(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        if (_isDisabled)
            return;


        // Only horizontal distance counts because Y is copied from pos. Squared values avoid a
        // square root. A value of 0 or less turns the check off.
        if (MaxDistanceFromCenter > 0f && pos.DistanceSquaredTo(new Vector3I(0, pos.Y, 0)) > MaxDistanceFromCenter * MaxDistanceFromCenter)
            return;

        // Y grows upward, so depth below the biome top is -Y minus MinWorldDepth, e.g. Y = -150
        // with MinWorldDepth 100 gives 50.
        var depthDistance = (-pos.Y - biomeMapping.MinWorldDepth);

        // The large negative default means this check never rejects anything.
        if (depthDistance <= MinYDepth)
            return;

        // Infinite biome length has no bottom, so this cutoff is skipped there. With the default,
        // the cutoff sits 100000 below ModifiedDepth.
        if (depthDistance >= biomeMapping.ModifiedDepth - MaxDepthFromBottom && _biomeLength != CustomGameSettingsBiomeLength.Infinite)
            return;

        if (DrawNoiseDebug)
            DrawDebugNoise(field, pos);

        // Both ends of the range are inclusive.
        if (depth < DepthRange.X || depth > DepthRange.Y)
            return;

        // The roll is seeded from the position and the generator seed, so a given voxel gets the
        // same result whatever order chunks or threads reach it.
        var rand = new Pcg32(ProceduralCaveComponent.GetPositionSeed(pos, _seed), 1442695040888963407ul);
        // Gives a percentage with two decimals, e.g. Next returning 4250 yields 42.5, which passes
        // only when GetChance() is above 42.5. A chance of 0 never passes.
        var randValue = (rand.Next(0, 10000) / 100f);

        // && binds tighter than ||, so the noise test only rejects when a master node exists,
        // while the chance test always applies.
        if (_masterNoiseNode.IsValid() && !_masterNoiseNode.GetValue3DSelect(_instancedNoiseGraph, pos.X, pos.Y, pos.Z, biomeMapping.MinWorldDepth) || randValue >= GetChance())
            return;

        Vector3 normal = Vector3.Zero;
        // A zero vector turns the orientation filter off, so the normal is only sampled when it is
        // needed.
        if (!NormalRestrictionVector.IsZeroApprox())
        {
            normal = field.VoxelNormalFunction(pos.X, pos.Y, pos.Z);
            var dot = normal.Dot(NormalRestrictionVector);
            if (dot < NormalRestrictionDotRange.X || dot > NormalRestrictionDotRange.Y)
                return;
        }


        // This skips a second sample when the restriction already computed a non-zero normal.
        if (ReadsNormal && normal.IsZeroApprox())
            normal = field.VoxelNormalFunction(pos.X, pos.Y, pos.Z);

        SpawnObjectInThread(field, spawnType, biomeMapping, pos, ref depth, ref materialId);

        if (RunOnMainThread && ShouldQueueOnMainThread(field, spawnType, biomeMapping, pos, depth, materialId, normal))
        {
            // Copy by value — depth and materialId may be modified on the generation thread afterward.
            
            float depthCopy = depth;
            // Stored as int and cast back to byte inside the lambda, so the value round-trips
            // unchanged.
            int materialIdCopy = materialId;
            BudgetWorker.Instance.Enqueue(() => SpawnObject(field, spawnType, biomeMapping, pos, depthCopy,(byte) materialIdCopy, normal), false);
        }
    }
}
