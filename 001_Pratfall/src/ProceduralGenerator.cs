/*
 * Serves as an inspector-editable Godot resource whose Setup and Generate methods are empty
 * virtual hooks that do nothing until a subclass overrides them.
 */
using Godot;

[GlobalClass]
public partial class ProceduralGenerator : Resource
{
    [Export]
    public bool RunForUninitializedChunks;

    [Export]
    public bool RunForEntitySpawn;

    [Export]
    public bool UseOverrideSeed = false;

    [Export]
    public int OverrideSeed = 0;

    public virtual void Setup(VoxelField3D field, BiomeDepthMapping biomeMapping, int seed)
    {
    }
    
    /// <summary>
    /// The base leaves depth and materialId unchanged, and overrides can write results back through
    /// these ref parameters.
    /// </summary>
    public virtual void Generate(VoxelField3D field, ChunkSpawnType spawnType, BiomeDepthMapping biomeMapping, Vector3I pos, ref float depth, ref byte materialId)
    {
    }
}
