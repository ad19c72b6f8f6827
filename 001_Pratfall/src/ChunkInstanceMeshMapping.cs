/*
 * Plain data record pairing a Mesh with index, position and flag.
 */
using Godot;

public struct ChunkInstanceMeshMapping
{
	public Mesh Mesh;
	public int Index;
	public Vector3 Pos;
	public bool DespawnOnChunkUnload;
}
