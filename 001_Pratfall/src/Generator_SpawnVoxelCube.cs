/*
 * Adds a box of Size at each position the base generator picks, using the optional Material.
 */
using Godot;

[GlobalClass]
public partial class Generator_SpawnVoxelCube : Generator_SpawnObjectBase
{
	[Export] public Vector3 Size = Vector3.One;
	[Export] public MaterialConfig Material; // Optional: Assign a specific MaterialConfig

    protected override void SpawnObject(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal)
	{
		field.AddBox(pos, Size, Material);
	}
}
