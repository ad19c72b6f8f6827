using Godot;
using System;
using System.Collections.Generic;

/// <summary>
/// Dual contouring of a density grid: zero or below is solid, above zero is air. Every cell the
/// surface passes through gets one vertex, placed by DualContouringQEF on the edge crossings, and
/// every grid edge with a sign change becomes a quad joining the vertices of its four cells.
/// The density and material arrays hold the samples lower - 1 .. upper + 1 on each axis (index 0
/// is lower - 1). lower and upper include a border of one sample: quads are made for the edges
/// that start in lower + 1 .. upper - 2, so a chunk with a border meshes exactly its own voxels,
/// and chunks side by side neither overlap nor leave a gap.
/// </summary>
public static class DualContour3D
{
    /// <summary>
    /// Densities are clamped to this many cells when interpolating crossings and gradients, so
    /// float.MaxValue (empty space) acts as air one cell away.
    /// </summary>
    private const float DensityClamp = 1f;

    private static readonly Vector3I[] CornerOffsets =
    {
        new Vector3I(0, 0, 0), new Vector3I(1, 0, 0), new Vector3I(0, 1, 0), new Vector3I(1, 1, 0),
        new Vector3I(0, 0, 1), new Vector3I(1, 0, 1), new Vector3I(0, 1, 1), new Vector3I(1, 1, 1),
    };

    // The twelve cell edges as pairs of corner indices.
    private static readonly int[,] CellEdges =
    {
        { 0, 1 }, { 2, 3 }, { 4, 5 }, { 6, 7 },
        { 0, 2 }, { 1, 3 }, { 4, 6 }, { 5, 7 },
        { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 },
    };

    /// <summary>
    /// Fills vertices (grid position + offset), materials (one per vertex) and indices (triangles,
    /// clockwise seen from the air side as Godot expects of front faces). The lists and the
    /// cell-to-vertex map are cleared first.
    /// </summary>
    public static void DualContour3DUpdateMesh_Partial(ref float[,,] densities, ref byte[,,] materialIds,
        int lowerX, int lowerY, int lowerZ, int upperX, int upperY, int upperZ, Vector3 offset,
        ref List<Vector3> vertices, ref Dictionary<long, int> vertIndices, ref List<int> indices, ref List<byte> materials)
    {
        vertices.Clear();
        vertIndices.Clear();
        indices.Clear();
        materials.Clear();

        var grid = new Grid(densities, materialIds, new Vector3I(lowerX - 1, lowerY - 1, lowerZ - 1));
        var quad = new int[4];

        for (int x = lowerX + 1; x < upperX - 1; x++)
        {
            for (int y = lowerY + 1; y < upperY - 1; y++)
            {
                for (int z = lowerZ + 1; z < upperZ - 1; z++)
                {
                    var p = new Vector3I(x, y, z);
                    bool solid = grid.Density(p) <= 0;

                    for (int axis = 0; axis < 3; axis++)
                    {
                        var q = p;
                        q[axis] += 1;
                        if (solid == (grid.Density(q) <= 0))
                            continue;

                        // The four cells around the edge, walked counter-clockwise seen from +axis.
                        int b = (axis + 1) % 3;
                        int c = (axis + 2) % 3;
                        var c00 = p; c00[b] -= 1; c00[c] -= 1;
                        var c10 = p; c10[c] -= 1;
                        var c11 = p;
                        var c01 = p; c01[b] -= 1;

                        quad[0] = GetCellVertex(grid, c00, offset, vertices, vertIndices, materials);
                        quad[2] = GetCellVertex(grid, c11, offset, vertices, vertIndices, materials);
                        // Solid at the start means the surface faces +axis, so the walk is reversed
                        // to stay clockwise from the air side.
                        if (solid)
                        {
                            quad[1] = GetCellVertex(grid, c01, offset, vertices, vertIndices, materials);
                            quad[3] = GetCellVertex(grid, c10, offset, vertices, vertIndices, materials);
                        }
                        else
                        {
                            quad[1] = GetCellVertex(grid, c10, offset, vertices, vertIndices, materials);
                            quad[3] = GetCellVertex(grid, c01, offset, vertices, vertIndices, materials);
                        }

                        indices.Add(quad[0]);
                        indices.Add(quad[1]);
                        indices.Add(quad[2]);
                        indices.Add(quad[0]);
                        indices.Add(quad[2]);
                        indices.Add(quad[3]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the render mesh (vertices, normals, material id / 255 in the red vertex colour,
    /// indices) and the triangle collision shape, then hands both to onFinished. With no triangles
    /// the mesh has no surface and the shape no faces.
    /// </summary>
    public static void DualContour3DUpdateMesh_Finish(List<Vector3> vertices, Dictionary<long, int> vertIndices, List<int> indices,
        List<byte> materials, Action<Mesh, ConcavePolygonShape3D> onFinished)
    {
        var mesh = new ArrayMesh();
        var shape = new ConcavePolygonShape3D();

        if (indices.Count > 0)
        {
            var vertexArray = vertices.ToArray();
            var normals = new Vector3[vertexArray.Length];
            var faces = new Vector3[indices.Count];
            for (int i = 0; i < indices.Count; i += 3)
            {
                var v0 = vertexArray[indices[i]];
                var v1 = vertexArray[indices[i + 1]];
                var v2 = vertexArray[indices[i + 2]];
                faces[i] = v0;
                faces[i + 1] = v1;
                faces[i + 2] = v2;
                // Clockwise from the air side, so this cross product points into the solid; its
                // negation, weighted by area, is summed into the vertex normals.
                var faceNormal = -(v1 - v0).Cross(v2 - v0);
                normals[indices[i]] += faceNormal;
                normals[indices[i + 1]] += faceNormal;
                normals[indices[i + 2]] += faceNormal;
            }

            var colors = new Color[vertexArray.Length];
            for (int i = 0; i < vertexArray.Length; i++)
            {
                normals[i] = normals[i].Normalized();
                colors[i] = new Color(materials[i] / 255f, 0, 0);
            }

            var arrays = new Godot.Collections.Array();
            arrays.Resize((int)Mesh.ArrayType.Max);
            arrays[(int)Mesh.ArrayType.Vertex] = vertexArray;
            arrays[(int)Mesh.ArrayType.Normal] = normals;
            arrays[(int)Mesh.ArrayType.Color] = colors;
            arrays[(int)Mesh.ArrayType.Index] = indices.ToArray();
            mesh.AddSurfaceFromArrays(Mesh.PrimitiveType.Triangles, arrays);

            shape.SetFaces(faces);
        }

        onFinished?.Invoke(mesh, shape);
    }

    private static int GetCellVertex(Grid grid, Vector3I cell, Vector3 offset, List<Vector3> vertices, Dictionary<long, int> vertIndices, List<byte> materials)
    {
        long key = CellKey(cell);
        if (vertIndices.TryGetValue(key, out int index))
            return index;

        var positions = new Vector3[12];
        var normals = new Vector3[12];
        int changeCount = 0;
        for (int e = 0; e < 12; e++)
        {
            var a = cell + CornerOffsets[CellEdges[e, 0]];
            var b = cell + CornerOffsets[CellEdges[e, 1]];
            float da = grid.ClampedDensity(a);
            float db = grid.ClampedDensity(b);
            if ((da <= 0) == (db <= 0))
                continue;

            float t = Mathf.Clamp(da / (da - db), 0f, 1f);
            positions[changeCount] = ((Vector3)a).Lerp(b, t);
            normals[changeCount] = grid.Gradient(a).Lerp(grid.Gradient(b), t).Normalized();
            changeCount++;
        }

        var position = DualContouringQEF.SolveQEF3D(cell.X, cell.Y, cell.Z, positions, normals, changeCount);

        // The material is that of the solid corner nearest to the vertex.
        byte material = 0;
        float best = float.MaxValue;
        for (int i = 0; i < 8; i++)
        {
            var corner = cell + CornerOffsets[i];
            if (grid.Density(corner) > 0)
                continue;
            float distance = position.DistanceSquaredTo(corner);
            if (distance < best)
            {
                best = distance;
                material = grid.Material(corner);
            }
        }

        index = vertices.Count;
        vertices.Add(position + offset);
        materials.Add(material);
        vertIndices[key] = index;
        return index;
    }

    // 21 bits per axis, so cells from -1048576 to 1048575 get distinct keys.
    private static long CellKey(Vector3I cell)
    {
        return ((long)(cell.X & 0x1FFFFF) << 42) | ((long)(cell.Y & 0x1FFFFF) << 21) | (long)(cell.Z & 0x1FFFFF);
    }

    private readonly struct Grid
    {
        private readonly float[,,] _densities;
        private readonly byte[,,] _materials;
        private readonly Vector3I _origin;

        public Grid(float[,,] densities, byte[,,] materials, Vector3I origin)
        {
            _densities = densities;
            _materials = materials;
            _origin = origin;
        }

        public float Density(Vector3I p) => _densities[p.X - _origin.X, p.Y - _origin.Y, p.Z - _origin.Z];

        public byte Material(Vector3I p) => _materials[p.X - _origin.X, p.Y - _origin.Y, p.Z - _origin.Z];

        public float ClampedDensity(Vector3I p) => Mathf.Clamp(Density(p), -DensityClamp, DensityClamp);

        /// <summary>
        /// Central differences of the clamped density; it points from solid toward air. Corners
        /// lie in lower .. upper - 1, so both neighbours are in the arrays.
        /// </summary>
        public Vector3 Gradient(Vector3I p)
        {
            var gradient = Vector3.Zero;
            for (int axis = 0; axis < 3; axis++)
            {
                var lo = p;
                var hi = p;
                lo[axis] -= 1;
                hi[axis] += 1;
                gradient[axis] = ClampedDensity(hi) - ClampedDensity(lo);
            }
            return gradient;
        }
    }
}
