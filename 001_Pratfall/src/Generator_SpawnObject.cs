/*
 * Places a scene-based object at a voxel position picked by the base generator, gated and scaled
 * by an optional custom game setting. Setup turns that setting into a frequency level and an
 * effective chance, so it must run before GetChance or ShouldQueueOnMainThread read them.
 * SpawnObject picks the scene, computes a position-seeded rotation and surface offset, calls the
 * OnSpawn hook, then asks ProceduralCaveComponent to spawn. A callback configures the resulting
 * node, and alignment to the normal is deferred through WaitFrameJob.
 */
using Godot;
using MemoryPack;

[GlobalClass]
public partial class Generator_SpawnObject : Generator_SpawnObjectBase
{
    [Export]
    public PackedScene ObjectScene;

    [Export]
    public bool UseImposter;

    [Export]
    public PackedScene ImposterScene;

    [Export]
    public PackedScene SingleplayerOverrideObjectScene;

    [Export]
    public bool Networked = true;

    [Export]
    public bool RandomRotation = true;

    [Export]
    public Vector3 RandomRotationMultiplier = new Vector3(1, 1, 1);

    [Export]
    public Vector3 RandomRotationAroundNormaAxis = Vector3.Zero;

    [Export]
    public bool AlignWithNormal;

    [Export]
    public bool Freeze;

    [Export]
    public bool PushToSurfaceWithNormal;

    [Export]
    public float PushToSurfaceWithNormalAmount = 3;

    [Export]
    public CustomGameSettings FrequencySettings;

    [Export]
    public bool FrequencySettingIsBool;

    private CustomGameSettingsOffLowDefaultHigh _frequency;
    private float _chance;

    public override void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
    {
        base.Setup(field, biomeMapping, seed);
        // Reset from Chance on every Setup so an earlier Low or High multiplier is never
        // compounded.
        _chance = Chance;

        if (FrequencySettings != CustomGameSettings.None)
        {
            if (FrequencySettingIsBool)
            {
                // A bool setting only ever yields Default or Off, so it never scales the chance.
                _frequency = CustomGameManager.GetGameSettings<bool>(FrequencySettings, true)
                    ? CustomGameSettingsOffLowDefaultHigh.Default
                    : CustomGameSettingsOffLowDefaultHigh.Off;
            }
            else
            {
                _frequency =
                    CustomGameManager.GetGameSettings<CustomGameSettingsOffLowDefaultHigh>(FrequencySettings,
                        CustomGameSettingsOffLowDefaultHigh.Default);

                // Example: Chance 0.2 with a multiplier of 0.5 gives 0.1. Off leaves the chance as
                // is; ShouldQueueOnMainThread blocks those spawns instead.
                if (_frequency == CustomGameSettingsOffLowDefaultHigh.Low)
                {
                    _chance = Chance * CustomGameManager.LowFrequencyMultiplier;
                }

                if (_frequency == CustomGameSettingsOffLowDefaultHigh.High)
                {
                    _chance = Chance * CustomGameManager.HighFrequencyMultiplier;
                }
            }
        }
        else
        {
            // With no setting linked the level is always Default, so spawning is never switched
            // off here.
            _frequency = CustomGameSettingsOffLowDefaultHigh.Default;
        }
    }

    protected override float GetChance()
    {
        return _chance;
    }

    /// <summary>
    /// Tells the base generator to supply a normal only when alignment or pushing will use it.
    /// </summary>
    protected override bool ReadsNormal => AlignWithNormal || PushToSurfaceWithNormal;
    
    /// <summary>
    /// Called from SpawnObject before the entity is requested, with the raw voxel position rather
    /// than the pushed spawn position.
    /// </summary>
    protected virtual void OnSpawn(VoxelField3D field, BiomeDepthMapping biomeMapping, Vector3I pos, Vector3 rotation, float depth, byte materialId)
    {
        // Override this
    }

    /// <summary>
    /// Nothing is done off the main thread, so depth and materialId pass through unchanged.
    /// </summary>
    protected override void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
    }

    protected override bool ShouldQueueOnMainThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal)
    {
        if (_frequency == CustomGameSettingsOffLowDefaultHigh.Off) return false;
        
        return base.ShouldQueueOnMainThread(field, spawnType, biomeMapping, pos, depth, materialId, normal);
    }

    protected override void SpawnObject(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal)
    {
        Vector3 randomRotation = Vector3.Zero;
        // When a spin around the normal is set, this rotation stays zero and the spin is applied
        // after alignment instead. A multiplier of (0,1,0) keeps only the Y angle.
        if (RandomRotation && RandomRotationAroundNormaAxis.IsZeroApprox())
        {
            // Seeding from the position makes the same voxel always get the same rotation.
            Pcg32 random = new Pcg32(ProceduralCaveComponent.Instance.GetPositionSeed(pos));
            randomRotation.X = random.Next(0, 360) * RandomRotationMultiplier.X;
            randomRotation.Y = random.Next(0, 360) * RandomRotationMultiplier.Y;
            randomRotation.Z = random.Next(0, 360) * RandomRotationMultiplier.Z;
        }

        PackedScene scene = ObjectScene;

        // The override applies only when exactly one player is present.
        if (SingleplayerOverrideObjectScene.IsValid() && PlayerManager.Instance.GetAllPlayer().Count == 1)
        {
            scene = SingleplayerOverrideObjectScene;
        }
        // Kept so the imposter can later be told which real scene to swap in.
        var originalScene = scene;
        
        if (UseImposter)
        {
            scene = ImposterScene;
        }

        Vector3 spawnPos = pos;

        if (PushToSurfaceWithNormal)
        {
            // Example: depth 0.5, amount 3 and normal (0,1,0) move the spawn 1.5 units against the
            // normal.
            spawnPos += -depth * normal * PushToSurfaceWithNormalAmount;
        }
        
        OnSpawn(field, biomeMapping, pos, randomRotation, depth, materialId);
        
        // Imposters are never networked, whatever Networked says.
        ProceduralCaveComponent.Instance.SpawnProceduralEntity(spawnPos, !UseImposter && Networked, scene, randomRotation, (node) =>
        {
            if (!node.IsValid()) return;
            if (UseImposter)
            {
                // With UseImposter set, the spawned node is treated as an IEntity without a type
                // check.
                var entity = node as IEntity;
                entity.ImposterReplaceComponent.Scene = originalScene;
                entity.ImposterReplaceComponent.Freeze = Freeze;
            }

            if (Freeze && !UseImposter) // for imposters we use the ImposterReplaceComponent
            {
                (node as RigidBody3D).Freeze = true;
            }
            
            if (AlignWithNormal)
            {
                WaitFrameJob.Create((jobHandle) =>
                {
                    // The node may have been freed while waiting, and a zero normal gives no
                    // direction to align to.
                    if (node.IsValid() && !normal.IsZeroApprox())
                    {
                        // Keeps the node's basis Z direction while passing the surface normal as
                        // the up vector.
                        node.LookAtSafe(node.GlobalPosition + node.GlobalBasis.Z, normal);

                        // now finally lets apply our own customizable random rotation stuff that can be done AFTER our look at
                        if (!RandomRotationAroundNormaAxis.IsZeroApprox())
                        {
                            // A fresh generator from the same position seed makes the spin
                            // repeatable for each position.
                            Pcg32 random = new Pcg32(ProceduralCaveComponent.Instance.GetPositionSeed(pos));
                            node.RotateObjectLocal(RandomRotationAroundNormaAxis,
                                Mathf.DegToRad(random.Next(0, 360)));
                        }
                    }
                });
            }
        });
    }
}
