/*
 * Voxel change holding a position and data, chunk add or remove flags, and the chunk component.
 */
using Godot;

public struct VoxelChangeRequest
{
	public Vector3I  Pos;
	public VoxelData Data;

	public bool IsChunkRemove;
	public bool IsChunkAdd;

	public VoxelChunk3DComponent Chunk;
}
