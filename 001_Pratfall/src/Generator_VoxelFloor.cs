/*
 * Gives Material and a fixed depth of -1 to every voxel at least Depth below the biome's
 * MinWorldDepth, and leaves shallower voxels untouched.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelFloor : Generator_SpawnObjectBase
{
    [Export]
    public MaterialConfig Material;
    [Export]
    public int Depth;
    protected override bool RunOnMainThread => false;
    protected override void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        // -pos.Y is the depth below zero; with MinWorldDepth 10 and Depth 5, every Y above -15 is
        // skipped.
        if ((-pos.Y - biomeMapping.MinWorldDepth) < Depth)
            return;
        materialId = Material.MaterialId;
        depth = -1f;
    }
}
