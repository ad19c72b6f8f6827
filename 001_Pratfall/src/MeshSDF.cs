using Godot;

/// <summary>
/// Signed distance field of a mesh on a grid of VoxelSize spacing, negative inside. Unlike
/// BakedMeshSDF it is baked at run time, the first time VoxelField3D.AddMesh stamps it. Grid point
/// (x, y, z) lies VoxelSize * (x, y, z) from the grid origin, and the distances are multiplied by
/// Scale, the factor the stamp places the grid with.
/// </summary>
[Tool]
[GlobalClass]
public partial class MeshSDF : Resource
{
    [Export] public Mesh Mesh;
    [Export] public float VoxelSize = 1f;
    [Export] public float Scale = 1f;

    public float[,,] Voxels;

    public void Bake()
    {
        // The grid depends only on the exported values, so one bake serves every stamp.
        if (Voxels != null)
            return;

        var surfaceArrays = Mesh.SurfaceGetArrays(0);
        var vertices = (Vector3[])surfaceArrays[(int)Mesh.ArrayType.Vertex];
        var indices = (int[])surfaceArrays[(int)Mesh.ArrayType.Index];
        var (gridSize, gridOrigin) = BakedMeshSDF.CalculateGridSize(Mesh, VoxelSize);

        var voxels = new float[gridSize.X, gridSize.Y, gridSize.Z];
        for (var x = 0; x < gridSize.X; x++)
            for (var y = 0; y < gridSize.Y; y++)
                for (var z = 0; z < gridSize.Z; z++)
                {
                    var p = gridOrigin + new Vector3(x, y, z) * VoxelSize;
                    var minDist = float.MaxValue;
                    for (var i = 0; i < indices.Length; i += 3)
                    {
                        var dist = BakedMeshSDF.DistancePointTriangle(p, vertices[indices[i]], vertices[indices[i + 1]], vertices[indices[i + 2]]);
                        if (dist < minDist) minDist = dist;
                    }
                    var inside = BakedMeshSDF.IsPointInsideMesh(p, vertices, indices);
                    voxels[x, y, z] = (inside ? -minDist : minDist) * Scale;
                }
        Voxels = voxels;
    }

    public float GetVoxel(int x, int y, int z) => Voxels[x, y, z];
}
