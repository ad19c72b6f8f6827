/*
 * A spawn generator that runs off the main thread and, for every position it is called with,
 * replaces the voxel's material id with the configured material's id.
 */
using Godot;

[GlobalClass]
public partial class Generator_GoldMaterial : Generator_SpawnObjectBase
{
    [Export] public MaterialConfig Material;

    protected override bool RunOnMainThread => false;

    protected override void SpawnObjectInThread( VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        materialId = Material.MaterialId;
    }

}
