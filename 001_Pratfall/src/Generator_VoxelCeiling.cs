/*
 * Fills every voxel within CeilingStartDepth of the biome's MinWorldDepth with Material, and sets
 * depth so that a vertical hole of StartHoleRadius opens around the X/Z origin.
 */
using Godot;

[GlobalClass]
public partial class Generator_VoxelCeiling : Generator_SpawnObjectBase
{
    [Export]
    public MaterialConfig Material;
    [Export]
    public int CeilingStartDepth;
    [Export]
    public float StartHoleRadius = 1f;
    protected override bool RunOnMainThread => false;
    protected override void SpawnObjectInThread(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
        if ((-pos.Y - biomeMapping.MinWorldDepth) > CeilingStartDepth)
            return;
        materialId = Material.MaterialId;
        // Depth becomes StartHoleRadius minus the horizontal distance from the Y axis; with radius
        // 1 at (3, y, 4) that is 1 - 5 = -4, and it is positive only inside the hole.
        float distHole = Mathf.Sqrt(pos.X * pos.X + pos.Z * pos.Z) - StartHoleRadius;
        depth = -distHole;
    }
}
