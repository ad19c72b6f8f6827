/*
 * Bakes a mesh into a signed distance field stored on a Godot resource, then reads it back with
 * trilinear interpolation. Bake takes a mesh, either assigned directly or found in an instantiated
 * scene, and reads the vertex and index arrays of its first surface. It passes them to
 * GenerateSDF. For each point of a cubic grid, GenerateSDF measures the distance to the nearest
 * triangle and makes it negative when a ray cast along +X from the point crosses the mesh an odd
 * number of times. The grid is flattened into Voxels, with VoxelDimensions and CellSize stored
 * next to it, and GetVoxel reads only that stored data, so Bake must run before any sampling.
 */
using Godot;
using System;

[Tool]
[GlobalClass]
public partial class BakedMeshSDF : Resource
{
    [Export] public PackedScene PackedScene;
    [Export] public Mesh Mesh;
    /// <summary>
    /// Samples per axis, so the baked grid holds Resolution cubed values. It must be at least 2,
    /// because CellSize is divided by Resolution - 1.
    /// </summary>
    [Export] public int Resolution = 10;
    /// <summary>
    /// Multiplies every vertex before baking, so the distances and CellSize come out in scaled
    /// units.
    /// </summary>
    [Export] public float MeshScale = 1f;
    [Export] public float WorldScale = 1f;
    /// <summary>
    /// Bake overwrites this with the spacing between samples on each axis.
    /// </summary>
    [Export] public Vector3 CellSize = Vector3.One;
    [Export]    public Vector3I VoxelDimensions;
    /// <summary>
    /// Flat copy of the grid, laid out by the index expression that Bake and GetVoxelValueAt share.
    /// </summary>
    [Export]public float[] Voxels;

    [ExportToolButton("Bake")]
    public Callable BakeButton => Callable.From(() => { Bake(); });
    public void Bake()
    {
        // An assigned Mesh takes precedence; only when it is null is the scene instantiated to
        // take the mesh of its MeshInstance3D child.
        var (meshVertices, meshIndices) = GetMeshData(Mesh ?? PackedScene.Instantiate().GetChildOfType<MeshInstance3D>().Mesh);
        var sdf = GenerateSDF(meshVertices, meshIndices, Resolution, out CellSize, 0.1f, MeshScale);
        VoxelDimensions = new Vector3I(sdf.GetLength(0), sdf.GetLength(1), sdf.GetLength(2));
        Voxels = new float[VoxelDimensions.X * VoxelDimensions.Y * VoxelDimensions.Z];
        // The write index uses the same expression as GetVoxelValueAt, so any change to the layout
        // must be made in both places.
        for (var x = 0; x < VoxelDimensions.X; x++)
            for (var y = 0; y < VoxelDimensions.Y; y++)
                for (var z = 0; z < VoxelDimensions.Z; z++)
                    Voxels[x * VoxelDimensions.X * VoxelDimensions.Y + y * VoxelDimensions.Y + z] = sdf[x, y, z];
    }
    
    private float GetVoxelValueAt(int x, int y, int z)
    {
        var index = x * VoxelDimensions.X * VoxelDimensions.Y + y * VoxelDimensions.Y + z;
        return Voxels[index];
    }

    /// <summary>
    /// Arguments are in voxel index units, not world units. The eight surrounding samples are
    /// blended along X, then Y, then Z. For x = 2.25: x0 = 2, x1 = 3 and fx = 0.25, so index 2 is
    /// weighted 0.75 and index 3 is weighted 0.25.
    /// </summary>
    public float GetVoxel(float x, float y, float z)
{
    var vx = VoxelDimensions.X;
    var vy = VoxelDimensions.Y;
    var vz = VoxelDimensions.Z;

    // Clamp to array bounds
    var x0 = Mathf.Clamp((int)Mathf.Floor(x), 0, vx - 1);
    var y0 = Mathf.Clamp((int)Mathf.Floor(y), 0, vy - 1);
    var z0 = Mathf.Clamp((int)Mathf.Floor(z), 0, vz - 1);
    // On the last index the upper neighbour is clamped to that same sample, so the blend along
    // that axis collapses to a single value.
    var x1 = Math.Min(x0 + 1, vx - 1);
    var y1 = Math.Min(y0 + 1, vy - 1);
    var z1 = Math.Min(z0 + 1, vz - 1);

    var fx = x - x0;
    var fy = y - y0;
    var fz = z - z0;

    var v000 = GetVoxelValueAt(x0, y0, z0);
    var v100 = GetVoxelValueAt(x1, y0, z0);
    var v010 = GetVoxelValueAt(x0, y1, z0);
    var v110 = GetVoxelValueAt(x1, y1, z0);
    var v001 = GetVoxelValueAt(x0, y0, z1);
    var v101 = GetVoxelValueAt(x1, y0, z1);
    var v011 = GetVoxelValueAt(x0, y1, z1);
    var v111 = GetVoxelValueAt(x1, y1, z1);

    var i1 = Mathf.Lerp(v000, v100, fx);
    var i2 = Mathf.Lerp(v010, v110, fx);
    var i3 = Mathf.Lerp(v001, v101, fx);
    var i4 = Mathf.Lerp(v011, v111, fx);

    var j1 = Mathf.Lerp(i1, i2, fy);
    var j2 = Mathf.Lerp(i3, i4, fy);

    return Mathf.Lerp(j1, j2, fz);
}


    /// <summary>
    /// Reads only surface 0; GenerateSDF later walks the index array three entries at a time, one
    /// triangle each.
    /// </summary>
    private static (Vector3[] positions, int[] indices) GetMeshData(Mesh mesh)
    {
        var surfaceArrays = mesh.SurfaceGetArrays(0);
        var vertices = (Vector3[])surfaceArrays[(int)Mesh.ArrayType.Vertex];
        var indices = (int[])surfaceArrays[(int)Mesh.ArrayType.Index];
        return (vertices, indices);
    }
    /// <summary>
    /// Adds two cells to the count needed to cover the bounds. For a size of 1 and a voxelSize of
    /// 0.3, ceil(3.33) = 4, giving 6 cells.
    /// </summary>
    public static (Vector3I gridSize, Vector3 gridOrigin) CalculateGridSize(Mesh mesh, float voxelSize)
    {
        var aabb = mesh.GetAabb();
        Vector3 size = aabb.Size;

        // Padding: ensures at least 1 cell, or 2 voxels
        var cellCountX = Mathf.Max(1, Mathf.CeilToInt(size.X / voxelSize) + 2);
        var cellCountY = Mathf.Max(1, Mathf.CeilToInt(size.Y / voxelSize) + 2);
        var cellCountZ = Mathf.Max(1, Mathf.CeilToInt(size.Z / voxelSize) + 2);

        var cellCount = new Vector3I(cellCountX, cellCountY, cellCountZ);

        // Align grid so voxels are centered on the mesh
        var gridOrigin = aabb.Position - new Vector3(0.5f * voxelSize, 0.5f * voxelSize, 0.5f * voxelSize);

        return (cellCount, gridOrigin);
    }

    /// <summary>
    /// Finds the point of triangle abc closest to p by testing which region p projects into: a
    /// vertex, an edge, or the face. The tests use dot products of the edges with p's offsets from
    /// each corner.
    /// </summary>
    internal static float DistancePointTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
    {
        var ab = b - a;
        var ac = c - a;
        var ap = p - a;

        var d1 = ab.Dot(ap);
        var d2 = ac.Dot(ap);
        if (d1 <= 0 && d2 <= 0)
            return p.DistanceTo(a);

        var bp = p - b;
        var d3 = ab.Dot(bp);
        var d4 = ac.Dot(bp);
        if (d3 >= 0 && d4 <= d3)
            return p.DistanceTo(b);

        var vc = d1 * d4 - d3 * d2;
        if (vc <= 0 && d1 >= 0 && d3 <= 0)
        {
            var v = d1 / (d1 - d3);
            var projV = a + v * ab;
            return p.DistanceTo(projV);
        }

        var cp = p - c;
        var d5 = ab.Dot(cp);
        var d6 = ac.Dot(cp);
        if (d6 >= 0 && d5 <= d6)
            return p.DistanceTo(c);

        var vb = d5 * d2 - d1 * d6;
        if (vb <= 0 && d2 >= 0 && d6 <= 0)
        {
            var w = d2 / (d2 - d6);
            var projW = a + w * ac;
            return p.DistanceTo(projW);
        }

        var va = d3 * d6 - d5 * d4;
        if (va <= 0 && (d4 - d3) >= 0 && (d5 - d6) >= 0)
        {
            var w = (d4 - d3) / ((d4 - d3) + (d5 - d6));
            var projW = b + w * (c - b);
            return p.DistanceTo(projW);
        }

        // Every vertex and edge test has failed, so the closest point lies inside the face, and vb
        // and vc, scaled by the sum, serve as its barycentric weights.
        var denom = 1f / (va + vb + vc);
        var baryV = vb * denom;
        var baryW = vc * denom;
        var closest = a + ab * baryV + ac * baryW;
        return p.DistanceTo(closest);
    }
    public static float[,,] GenerateSDF(
        Vector3[] vertices,
        int[] indices,
        int resolution,
        out Vector3 cellSize,
        float padding = 0.1f,
        float scale = 1.0f)
    {
        var scaledVertices = new Vector3[vertices.Length];
        for (var i = 0; i < vertices.Length; i++)
            scaledVertices[i] = vertices[i] * scale;

        var min = scaledVertices[0];
        var max = scaledVertices[0];
        foreach (var v in scaledVertices)
        {
            min = min.Min(v);
            max = max.Max(v);
        }
        var meshSize = max - min;
        // With the default padding of 0.1, the box grows by 10% of its size on each side, so a
        // mesh spanning 0 to 2 on X becomes -0.2 to 2.2.
        min -= meshSize * padding;
        max += meshSize * padding;
        meshSize = max - min;

        var sdf = new float[resolution, resolution, resolution];
        // Dividing by resolution - 1 puts the first sample on min and the last on max. For the 2.4
        // span above and a resolution of 10, samples are 2.4 / 9 ≈ 0.267 apart.
        cellSize = meshSize / (resolution - 1);

        for (var x = 0; x < resolution; x++)
        for (var y = 0; y < resolution; y++)
        for (var z = 0; z < resolution; z++)
        {
            var p = min + new Vector3(x, y, z) * cellSize;
            // Every triangle is checked for every sample, and the inside test loops over them
            // again, so the cost is resolution cubed times twice the triangle count.
            var minDist = float.MaxValue;
            for (var i = 0; i < indices.Length; i += 3)
            {
                var v0 = scaledVertices[indices[i]];
                var v1 = scaledVertices[indices[i + 1]];
                var v2 = scaledVertices[indices[i + 2]];
                var dist = PointTriangleDistance(p, v0, v1, v2);
                if (dist < minDist) minDist = dist;
            }
            var inside = IsPointInsideMesh(p, scaledVertices, indices);
            // Negative inside and positive outside; either way the magnitude is the distance to
            // the nearest triangle.
            sdf[x, y, z] = inside ? -minDist : minDist;
        }
        return sdf;
    }

    /// <summary>
    /// Uses the same region tests as DistancePointTriangle. When the closest point is on the face,
    /// it returns the distance to the triangle's plane, which equals the distance to that interior
    /// point.
    /// </summary>
    private static float PointTriangleDistance(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
    {
        var ab = b - a;
        var ac = c - a;
        var ap = p - a;

        var d1 = ab.Dot(ap);
        var d2 = ac.Dot(ap);
        if (d1 <= 0 && d2 <= 0) return (p - a).Length();

        var bp = p - b;
        var d3 = ab.Dot(bp);
        var d4 = ac.Dot(bp);
        if (d3 >= 0 && d4 <= d3) return (p - b).Length();

        var vc = d1 * d4 - d3 * d2;
        if (vc <= 0 && d1 >= 0 && d3 <= 0)
        {
            var v = d1 / (d1 - d3);
            return (p - (a + v * ab)).Length();
        }

        var cp = p - c;
        var d5 = ab.Dot(cp);
        var d6 = ac.Dot(cp);
        if (d6 >= 0 && d5 <= d6) return (p - c).Length();

        var vb = d5 * d2 - d1 * d6;
        if (vb <= 0 && d2 >= 0 && d6 <= 0)
        {
            var w = d2 / (d2 - d6);
            return (p - (a + w * ac)).Length();
        }

        var va = d3 * d6 - d5 * d4;
        if (va <= 0 && (d4 - d3) >= 0 && (d5 - d6) >= 0)
        {
            var w = (d4 - d3) / ((d4 - d3) + (d5 - d6));
            return (p - (b + w * (c - b))).Length();
        }

        var n = ab.Cross(ac).Normalized();
        return Math.Abs((p - a).Dot(n));
    }
    /// <summary>
    /// Parity test: a ray from p crosses a closed surface an odd number of times exactly when p is
    /// inside, so the result relies on the mesh being closed.
    /// </summary>
    internal static bool IsPointInsideMesh(Vector3 p, Vector3[] vertices, int[] indices)
    {
        var count = 0;
        var dir = new Vector3(1, 0, 0);
        for (var i = 0; i < indices.Length; i += 3)
        {
            var v0 = vertices[indices[i]];
            var v1 = vertices[indices[i + 1]];
            var v2 = vertices[indices[i + 2]];
            if (RayIntersectsTriangle2(p, dir, v0, v1, v2))
                count++;
        }
        return (count % 2) == 1;
    }
    /// <summary>
    /// Möller–Trumbore test. Here a is the determinant, and when it is near zero the ray runs
    /// parallel to the plane. The values u and v are the hit's barycentric coordinates and must
    /// stay within the triangle. The check t &gt; 1e-6 keeps only hits ahead of the origin, and
    /// triangles facing either way count, because a may be negative.
    /// </summary>
    private static bool RayIntersectsTriangle2(Vector3 orig, Vector3 dir, Vector3 v0, Vector3 v1, Vector3 v2)
    {
        var edge1 = v1 - v0;
        var edge2 = v2 - v0;
        var h = dir.Cross(edge2);
        var a = edge1.Dot(h);
        if (a > -0.000001f && a < 0.000001f)
            return false;
        var f = 1.0f / a;
        var s = orig - v0;
        var u = f * s.Dot(h);
        if (u < 0.0f || u > 1.0f)
            return false;
        var q = s.Cross(edge1);
        var v = f * dir.Dot(q);
        if (v < 0.0f || u + v > 1.0f)
            return false;
        var t = f * edge2.Dot(q);
        return t > 0.000001f;
    }
}
