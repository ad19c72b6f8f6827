/*
 * Replaces depth and material wherever a seeded noise graph's value falls inside ValidRange, and
 * leaves other voxels unchanged. Setup stores the seed and prepares a duplicate of the graph with
 * its nodes cached. Generate calls the base generator first and then samples density noise and
 * material noise together.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelOverride : ProceduralGenerator
{
    [Export]
    public NoiseGraphResource NoiseGraph;
    [Export]
    public Vector2 ValidRange = new Vector2(-1f, 1f);
    private NoiseGraphResource _instancedNoiseGraph;
    private NoiseNodeResource_Master _masterNoiseNode;
    protected int _seed;
    public override void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
    {
        _seed = seed;
        if (NoiseGraph.IsValid())
        {
            _instancedNoiseGraph = NoiseGraph.CreateDuplicate();
            _masterNoiseNode = _instancedNoiseGraph.GetMasterNode();
            _masterNoiseNode.CacheNodesWithSeed(_instancedNoiseGraph, seed);
        }
    }
    public override void Generate(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        base.Generate(field, spawnType, biomeMapping, pos, ref depth, ref materialId);
        if (!_masterNoiseNode.IsValid())
            return;
        (float noise, float materialNoise) = _masterNoiseNode.GetValue3D(_instancedNoiseGraph, pos.X, pos.Y, pos.Z, biomeMapping.MinWorldDepth);
        // Both bounds are inclusive; with the default (-1, 1), a noise of 0.4 sets depth to -0.4.
        if (noise >= ValidRange.X && noise <= ValidRange.Y)
        {
            depth = -noise;
            // The material noise is cast directly to byte, so any fractional part is dropped.
            materialId = (byte)materialNoise;
        }
    }
}
