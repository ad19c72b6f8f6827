/*
 * Shapes terrain from a seeded noise graph. Setup duplicates the graph and caches its nodes with
 * the seed, and Generate then samples the master node at each voxel. By default Generate lowers
 * depth to the noise value. In Cut mode it raises depth to the negated noise. Material is assigned
 * only where depth changed.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelNoiseMaterial : ProceduralGenerator
{
    [Export]
    public MaterialConfig Material;
    [Export]
    public NoiseGraphResource NoiseGraph;
    [Export]
    public bool Cut;
    private NoiseNodeResource_Master _masterNoiseNode;
    private NoiseGraphResource _instancedNoiseGraph;
    public override void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
    {
        if (NoiseGraph.IsValid())
        {
            _instancedNoiseGraph = NoiseGraph.CreateDuplicate();
            _masterNoiseNode = _instancedNoiseGraph.GetMasterNode();
            _masterNoiseNode.CacheNodesWithSeed(_instancedNoiseGraph, seed);
        }
    }
    public override void Generate(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        if (!_masterNoiseNode.IsValid())
            return;
        (float noise, _) = _masterNoiseNode.GetValue3D(_instancedNoiseGraph, pos.X, pos.Y, pos.Z, biomeMapping.MinWorldDepth);
        if (Cut)
        {
            // Cut keeps the larger of depth and -noise; with depth -2 and noise 0.5, depth becomes
            // -0.5.
            if (depth < -noise)
            {
                depth = -noise;
                // Material is optional; without a valid one, depth still changes and the earlier
                // material id stays.
                if (Material.IsValid())
                    materialId = Material.MaterialId;
            }
        }
        else
        {
            // Otherwise the smaller value wins; with depth 3 and noise 1, depth becomes 1.
            if (depth > noise)
            {
                depth = noise;
                if (Material.IsValid())
                    materialId = Material.MaterialId;
            }
        }
    }
}
