/*
 * Stamps the Mesh shape into the field at each picked position, optionally with a random rotation
 * seeded by the position.
 */
using Godot;

[GlobalClass]
public partial class Generator_SpawnVoxelMesh : Generator_SpawnObjectBase
{
	[Export] public MeshSDF Mesh;
	[Export] public MaterialConfig Material; // Optional: Assign a specific MaterialConfig
	[Export] public bool RandomRotation = true;

    protected override void SpawnObject(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, float depth, byte materialId, Vector3 normal)
	{
		// Seeding from pos and _seed makes the same position repeat the same three draws, and the
		// draws happen even when RandomRotation is off.
		Pcg32 r = new Pcg32(ProceduralCaveComponent.GetPositionSeed(pos, _seed));
		Vector3 rot = Vector3.Zero;
		rot.X = r.Next(0, 360);
		rot.Y = r.Next(0, 360);
		rot.Z = r.Next(0, 360);

		Basis rotation = Basis.FromEuler(rot);
		if(!RandomRotation)
			rotation = Basis.Identity;
		
		field.AddMesh(field.WorldOffset + pos, Mesh, new Transform3D(rotation, Vector3.Zero), Material);
	}
}
