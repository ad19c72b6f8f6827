/*
 * Splits the world into cubic cells of CellSize voxels and decides, from a seed derived from each
 * cell and _seed, whether that cell holds one object, where it sits near the cell centre and how
 * it is rotated. Generate runs per voxel. It maps the voxel to its cell and lets subclasses carve
 * the object's shape into depth through RunObjectSDF. On spawn passes it queues an entity spawn
 * from the one voxel that equals the object position. Setup must run first so _seed is set.
 */
using Godot;

[GlobalClass]
public partial class Generator_SpawnObjectCelled : ProceduralGenerator
{
	[Export] public PackedScene ObjectScene;
	[Export] public Vector3 RandomRotationMultiplier = new Vector3(1, 1, 1);
	[Export] public int DontSpawnInCellFromTop = 4;
	[Export] public int DontSpawnInCellFromBottom = 1;
	[Export] public int CellSize = 32;
	[Export] public int ValidSpawnAreaInCell = 5;
	[Export] public float SpawnChance = 30.0f;

	protected int _seed;
	private NoiseGraphResource _instancedNoiseGraph;
	protected virtual bool RunOnMainThread => true;

	public override void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
	{
		_seed = seed;
	}

	public override void Generate(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
	{
		//Get object data
		var cellId = GetCellIdForPosition(pos);
		// Only the voxel's own cell is checked, so RunObjectSDF sees just voxels lying in the cell
		// that holds the object.
		var getCellResult = GetCellHasObject(cellId, biomeMapping, out var objectPos, out var rotation);

		// generate the object geometry in every chunk
		if (getCellResult)
		{
			RunObjectSDF(pos, objectPos, rotation, ref depth);
		}

		//spawn special entities only
		if(spawnType == ChunkSpawnType.EntitiesOnly || spawnType == ChunkSpawnType.Spawn)
		{
			// only generate the object once per object
			if (getCellResult && objectPos == pos)
			{
				// Only the voxel equal to objectPos enqueues, so each object is spawned once and
				// the spawn runs later through BudgetWorker.
				BudgetWorker.Instance.Enqueue(() =>
				{
					if (objectPos == pos)
						ProceduralCaveComponent.Instance.SpawnProceduralEntity(pos, false, ObjectScene, rotation);
				});
			}
		}
	}

	protected virtual void RunObjectSDF(Vector3I pos, Vector3I pipePos, Vector3 rotation, ref float depth)
	{

	}

	private bool GetCellHasObject(Vector3I cellId, BiomeDepthMapping biomeMapping, out Vector3I objectPos, out Vector3 objectRotation)
	{
		objectPos = Vector3I.Zero;
		objectRotation = Vector3.Zero;

		// Cells are skipped by depth (negative Y). With MaxWorldDepth 1000 and CellSize 32 this
		// gives 31, so only cell Y from -4 down to -30 can hold objects.
		int maxDepthInCell = (int)Mathf.Floor(biomeMapping.MaxWorldDepth / (float)CellSize);
		//if top or bottom of the level, dont spawn a pipe
		if (-cellId.Y < DontSpawnInCellFromTop || -cellId.Y > maxDepthInCell - DontSpawnInCellFromBottom)
			return false;

		var rng = new Pcg32(ProceduralCaveComponent.GetPositionSeed(cellId, _seed));
		// The draw divided by 100 is a percentage with two decimals, compared against SpawnChance.
		if (rng.Next(0, 10000) / 100.0f < SpawnChance)
		{
			// With CellSize 32, ValidSpawnAreaInCell 5 and cell X 2, this gives 64 + 16 - 2 = 78
			// plus the random offset.
			objectPos.X = cellId.X * CellSize + CellSize / 2 - ValidSpawnAreaInCell / 2 + rng.Next(0, ValidSpawnAreaInCell);
			objectPos.Y = cellId.Y * CellSize + CellSize / 2 - ValidSpawnAreaInCell / 2 + rng.Next(0, ValidSpawnAreaInCell);
			objectPos.Z = cellId.Z * CellSize + CellSize / 2 - ValidSpawnAreaInCell / 2 + rng.Next(0, ValidSpawnAreaInCell);

			// The order of rng draws fixes every result for a seed, so reordering them moves all
			// objects.
			objectRotation.X = rng.Next(0, 360) * RandomRotationMultiplier.X;
			objectRotation.Y = rng.Next(0, 360) * RandomRotationMultiplier.Y;
			objectRotation.Z = rng.Next(0, 360) * RandomRotationMultiplier.Z;

			return true;
		}
		return false;
	}

	private Vector3I GetCellIdForPosition(Vector3 position)
	{
		// Floor keeps negative coordinates correct: X -1 gives -1/32, which floors to cell -1, not
		// 0.
		int x = (int)Mathf.Floor(position.X / CellSize);
		int y = (int)Mathf.Floor(position.Y / CellSize);
		int z = (int)Mathf.Floor(position.Z / CellSize);

		return new Vector3I(x, y, z);
	}
}
