/*
 * Overwrites the material id of each voxel it is given with Material's id, leaves depth unchanged,
 * and runs off the main thread.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelMaterial : Generator_SpawnObjectBase
{
    [Export]
    public MaterialConfig Material;
    protected override bool RunOnMainThread => false;
    protected override void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        materialId = Material.MaterialId;
    }
}
