/*
 * Checks dual contouring mesh extraction and its QEF solver. Grid builds padded density and
 * material arrays from a density function, where negative values are solid. Contour passes them to
 * DualContour3D.DualContour3DUpdateMesh_Partial with bounds 0..size and fresh output lists, and
 * returns the vertices, triangle indices and per-vertex materials. The tests trace spheres and
 * flat floors through it, checking surface distance, winding, offset, chunk borders and the number
 * of quads per bounds.
 */
using System;
using System.Collections.Generic;
using Godot;
using Xunit;

namespace Tests.World
{
    public class DualContour3DTests
    {
        // Samples lower - 1 .. upper + 1 per axis, as VoxelChunk and VoxelFieldInstance fill them.
        private static (float[,,] densities, byte[,,] materials) Grid(int size, Func<Vector3, float> density)
        {
            // Bounds 0..size take size + 1 samples, plus one border sample on each side, giving
            // size + 3. Index i holds position i - 1, so size 8 covers -1..9.
            var densities = new float[size + 3, size + 3, size + 3];
            var materials = new byte[size + 3, size + 3, size + 3];
            for (int x = 0; x < size + 3; x++)
                for (int y = 0; y < size + 3; y++)
                    for (int z = 0; z < size + 3; z++)
                    {
                        densities[x, y, z] = density(new Vector3(x - 1, y - 1, z - 1));
                        // Every sample gets material 7, so the output materials can be checked
                        // against it.
                        materials[x, y, z] = 7;
                    }
            return (densities, materials);
        }

        private static (List<Vector3> vertices, List<int> indices, List<byte> materials) Contour(float[,,] densities, byte[,,] materialIds, int size, Vector3 offset)
        {
            var vertices = new List<Vector3>();
            var vertIndices = new Dictionary<long, int>();
            var indices = new List<int>();
            var materials = new List<byte>();
            // The minimum bound is 0 on every axis and the maximum is size; the lists and the
            // vertex lookup are filled through ref.
            DualContour3D.DualContour3DUpdateMesh_Partial(ref densities, ref materialIds, 0, 0, 0, size, size, size, offset,
                ref vertices, ref vertIndices, ref indices, ref materials);
            return (vertices, indices, materials);
        }

        [Fact]
        public void Sphere_GivesTrianglesOnItsSurface()
        {
            var centre = new Vector3(6, 6, 6);
            // Distance minus 3.5 is negative inside a radius-3.5 sphere centred at (6, 6, 6),
            // which leaves the surface well inside the 0..12 bounds.
            var (densities, materialIds) = Grid(12, p => p.DistanceTo(centre) - 3.5f);

            var (vertices, indices, materials) = Contour(densities, materialIds, 12, Vector3.Zero);

            Assert.NotEmpty(indices);
            // The index count must be a multiple of 3 so that it forms whole triangles.
            Assert.Equal(0, indices.Count % 3);
            // Every vertex must lie within 0.25 of the true radius.
            Assert.All(vertices, v => Assert.InRange(v.DistanceTo(centre), 3.5f - 0.25f, 3.5f + 0.25f));
            Assert.All(indices, i => Assert.InRange(i, 0, vertices.Count - 1));
            Assert.All(materials, m => Assert.Equal(7, m));
        }

        [Fact]
        public void EmptyGrid_GivesNoMesh()
        {
            // float.MaxValue everywhere never changes sign, so there is no surface to extract.
            var (densities, materialIds) = Grid(8, _ => float.MaxValue);

            var (vertices, indices, materials) = Contour(densities, materialIds, 8, Vector3.Zero);

            Assert.Empty(vertices);
            Assert.Empty(indices);
            Assert.Empty(materials);
        }

        [Fact]
        public void Triangles_AreClockwiseSeenFromTheAir()
        {
            // Godot draws clockwise triangles as front faces, so (v1 - v0) x (v2 - v0) points into
            // the solid, toward the sphere's centre.
            var centre = new Vector3(6, 6, 6);
            var (densities, materialIds) = Grid(12, p => p.DistanceTo(centre) - 3.5f);

            var (vertices, indices, _) = Contour(densities, materialIds, 12, Vector3.Zero);

            for (int i = 0; i < indices.Count; i += 3)
            {
                var v0 = vertices[indices[i]];
                var v1 = vertices[indices[i + 1]];
                var v2 = vertices[indices[i + 2]];
                // The face normal must point from the triangle's centroid toward the sphere
                // centre, giving a positive dot product.
                Assert.True((v1 - v0).Cross(v2 - v0).Dot(centre - (v0 + v1 + v2) / 3) > 0);
            }
        }

        [Fact]
        public void Offset_MovesEveryVertex()
        {
            var centre = new Vector3(6, 6, 6);
            var (densities, materialIds) = Grid(12, p => p.DistanceTo(centre) - 3.5f);
            // An offset of -6 moves the sphere centre to the origin, so each vertex's length
            // should be about 3.5.
            var offset = new Vector3(-6, -6, -6);

            var (vertices, _, _) = Contour(densities, materialIds, 12, offset);

            Assert.All(vertices, v => Assert.InRange(v.Length(), 3.5f - 0.25f, 3.5f + 0.25f));
        }

        [Fact]
        public void NeighbouringChunks_ShareNoQuadAndLeaveNoGap()
        {
            // VoxelChunk's bounds for chunks 0 and 1 of size 8 with a border: -1..9 and 7..17.
            var quadsA = ChunkQuadCentres(new Vector3I(-1, -1, -1), new Vector3I(9, 9, 9));
            // Chunk B's x range, 7..17, overlaps chunk A's, -1..9, by two samples.
            var quadsB = ChunkQuadCentres(new Vector3I(7, -1, -1), new Vector3I(17, 9, 9));

            var all = new HashSet<Vector3>(quadsA);
            all.UnionWith(quadsB);

            // Each chunk gives 8 * 8 quads. A union of 16 * 8 = 128 distinct centres means no quad
            // is produced twice and none is missing.
            Assert.Equal(8 * 8, quadsA.Count);
            Assert.Equal(8 * 8, quadsB.Count);
            Assert.Equal(16 * 8, all.Count);
        }

        // The centre of each quad of a flat floor at y = 2.5, in field coordinates.
        private static List<Vector3> ChunkQuadCentres(Vector3I lower, Vector3I upper)
        {
            // The per-axis size is upper - lower + 3, so -1..9 gives 13 samples.
            var size = upper - lower + Vector3I.One * 3;
            var densities = new float[size.X, size.Y, size.Z];
            var materialIds = new byte[size.X, size.Y, size.Z];
            // Index y stands for field y lower.Y - 1 + y. With lower.Y = -1, index 4 is y = 2 with
            // density -0.5, and index 5 is y = 3 with density 0.5, which puts the floor at 2.5.
            for (int x = 0; x < size.X; x++)
                for (int y = 0; y < size.Y; y++)
                    for (int z = 0; z < size.Z; z++)
                        densities[x, y, z] = y + lower.Y - 1 - 2.5f;

            var vertices = new List<Vector3>();
            var vertIndices = new Dictionary<long, int>();
            var indices = new List<int>();
            var materials = new List<byte>();
            DualContour3D.DualContour3DUpdateMesh_Partial(ref densities, ref materialIds, lower.X, lower.Y, lower.Z,
                upper.X, upper.Y, upper.Z, Vector3.Zero, ref vertices, ref vertIndices, ref indices, ref materials);

            var centres = new List<Vector3>();
            // Each quad takes six indices. The helper averages the positions at the first and
            // third index of each group and rounds the result, giving one point per quad.
            for (int i = 0; i < indices.Count; i += 6)
                centres.Add(((vertices[indices[i]] + vertices[indices[i + 2]]) * 0.5f).Round());
            return centres;
        }

        [Fact]
        public void Bounds_OnlyEdgesStartingInsideTheBorderBecomeQuads()
        {
            // Bounds 0..8 with their one-sample border leave the vertical edges at x and z 1..6,
            // so a flat floor at y = 2.5 gives 6 * 6 quads; the rest belongs to the neighbours.
            var (densities, materialIds) = Grid(8, p => p.Y - 2.5f);

            // 6 * 6 quads times 6 indices each is 216 indices.
            var (vertices, indices, _) = Contour(densities, materialIds, 8, Vector3.Zero);

            Assert.Equal(6 * 6 * 6, indices.Count);
            // Each vertex's y must equal 2.5 to three decimal places.
            Assert.All(vertices, v => Assert.Equal(2.5f, v.Y, 3));
        }

        [Fact]
        public void Qef_WithAFixedAxis_SolvesTheOtherTwo()
        {
            // The planes x = 1, y = 2 and z = 3 meet at (1, 2, 3); pinning y to 2 keeps that point.
            var qef = DualContouringQEF.QEF.Make3D(
                new List<Vector3> { new(1, 0, 0), new(0, 2, 0), new(0, 0, 3) },
                new List<Vector3> { Vector3.Right, Vector3.Up, Vector3.Back });

            // Axis 1 is y. With y fixed at 2, solving x and z still lands on (1, 2, 3).
            var (error, point) = qef.FixAxis(1, 2f).Solve();

            Assert.Equal(new Vector3(1, 2, 3), point);
            // The point lies on all three planes, so the residual error is zero to five decimal
            // places.
            Assert.Equal(0f, error, 5);
        }
    }
}
