using Godot;

// VoxelData is built once, from VoxelChunk.cs; this copy stays out of the build.
#if false
// The custom voxel data structure (4 bytes per voxel)
public struct VoxelData
{
    /// <summary>
    /// Zero or below means solid and positive means air; float.MaxValue marks empty space.
    /// </summary>
    public float density; // Used for Marching Cubes sample
    public byte materialId; // 0-255 texture ID
}
#endif
public struct SpeedrunLeaderboardUpdate
{
    public int Score;
    public bool Changed;
    public int NewGlobalRank;
    public int OldGlobalRank;

    /// <summary>
    /// Positive when the new rank number is larger than the old one.
    /// </summary>
    public int RankChange => NewGlobalRank - OldGlobalRank;
}
