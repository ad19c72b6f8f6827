/*
 * Paints Material onto the voxels near a target point and never changes depth, so the shape set by
 * other generators stays as it was.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelFloorRadius : Generator_SpawnObjectBase
{
    [Export]
    public MaterialConfig Material;
    [Export]
    public Vector3I TargetPos;
    [Export]
    public bool FromBottom = true;
    [Export]
    public float Radius = 5f;
    protected override bool RunOnMainThread => false;
    protected override void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        // With FromBottom, TargetPos.Y is measured upward from MaxWorldDepth, e.g. MaxWorldDepth
        // 100 and Y 5 give world Y -95.
        Vector3I targetPos = new Vector3I(TargetPos.X, FromBottom ? -biomeMapping.MaxWorldDepth + TargetPos.Y : TargetPos.Y, TargetPos.Z);
        // DistanceTo measures along all three axes, so the painted region is a sphere; a voxel
        // exactly Radius away is included.
        if (pos.DistanceTo(targetPos) <= Radius)
        {
            materialId = Material.MaterialId;
        }
    }
}
