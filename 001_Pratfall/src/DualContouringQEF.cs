/*
 * Places a vertex inside one dual-contouring cell by least-squares fitting it to the surface
 * crossings on the cell's edges, where each crossing is a point with a normal. SolveQEF3D forms
 * the normal equations AᵀA·x = Aᵀb from these plane equations, solves them with pivoted
 * elimination and clamps the result into the unit cell. If the system is near singular, it falls
 * back to a weighted average of the points. The nested QEF class keeps the same system as an
 * object: Make3D builds it, FixAxis pins an axis to a constant, and Solve returns the point with
 * its residual.
 */
using Godot;
using System;
using System.Collections.Generic;
public static class DualContouringQEF
{
    /// <summary>
    /// Gauss-Jordan style elimination on the augmented 3×4 matrix, followed by back substitution;
    /// it returns false when no usable pivot is left.
    /// </summary>
    static bool SolveLinear3x3(float[,] m, float[] b, out Vector3 xOut)
    {
        float[,] a = new float[3, 4];
        for (int i = 0; i < 3; i++)
        {
            a[i, 0] = m[i, 0];
            a[i, 1] = m[i, 1];
            a[i, 2] = m[i, 2];
            a[i, 3] = b[i];
        }
        for (int col = 0; col < 3; col++)
        {
            // Partial pivoting picks the row with the largest magnitude in this column, which
            // limits float error from dividing by small numbers.
            int pivot = col;
            float best = Mathf.Abs(a[col, col]);
            for (int r = col + 1; r < 3; r++)
            {
                float v = Mathf.Abs(a[r, col]);
                if (v > best) { best = v; pivot = r; }
            }
            // Even the largest remaining entry is effectively zero, so the matrix is singular (for
            // example, all normals parallel) and the caller must fall back.
            if (best < 1e-6f) { xOut = Vector3.Zero; return false; }
            if (pivot != col)
            {
                for (int c = col; c < 4; c++)
                {
                    float tmp = a[col, c];
                    a[col, c] = a[pivot, c];
                    a[pivot, c] = tmp;
                }
            }
            float diag = a[col, col];
            // Normalising the pivot row makes the diagonal 1, so the later division by a[i, i] in
            // back substitution is by 1.
            for (int c = col; c < 4; c++) a[col, c] /= diag;
            for (int r = col + 1; r < 3; r++)
            {
                float f = a[r, col];
                if (Mathf.Abs(f) < 1e-9f) continue;
                for (int c = col; c < 4; c++) a[r, c] -= f * a[col, c];
            }
        }
        float[] x = new float[3];
        for (int i = 2; i >= 0; i--)
        {
            float s = a[i, 3];
            for (int j = i + 1; j < 3; j++) s -= a[i, j] * x[j];
            x[i] = s / a[i, i];
        }
        xOut = new Vector3(x[0], x[1], x[2]);
        return true;
    }
    public class QEF
    {
        private readonly float[,] A;
        private readonly float[] b;
        /// <summary>
        /// One slot per axis X, Y, Z. A non-null slot means that axis is pinned, and A then has no
        /// column for it.
        /// </summary>
        private readonly float?[] fixedValues;
        public QEF(float[,] A, float[] b, float?[] fixedValues)
        {
            this.A = A;
            this.b = b;
            this.fixedValues = fixedValues;
        }
        /// <summary>
        /// Returns the square root of the summed squared plane residuals, i.e. the Euclidean norm
        /// of A·x − b over the free axes.
        /// </summary>
        public float Evaluate(Vector3 x)
        {
            float[] v = { x.X, x.Y, x.Z };
            float y = 0f;
            for (int r = 0; r < A.GetLength(0); r++)
            {
                float d = 0f;
                // c walks all three axes, while k only advances on free axes, mapping each free
                // axis to its compacted column in A.
                for (int c = 0, k = 0; c < 3; c++)
                {
                    if (fixedValues[c] != null) continue;
                    d += A[r, k++] * v[c];
                }
                y += (d - b[r]) * (d - b[r]);
            }
            return Mathf.Sqrt(y);
        }
      
        /// <summary>
        /// Builds the normal equations AtA*x = Atb and solves them directly; the columns of A map
        /// to the axes not pinned by FixAxis.
        /// </summary>
        public (float, Vector3) Solve()
        {
            float[,] ata = new float[3, 3];
            float[] atb = new float[3];
            int rows = A.GetLength(0);
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0, k = 0; c < 3; c++)
                {
                    if (fixedValues[c] != null) continue;
                    atb[c] += A[r, k] * b[r];
                    for (int c2 = 0, k2 = 0; c2 < 3; c2++)
                    {
                        if (fixedValues[c2] != null) continue;
                        ata[c, c2] += A[r, k] * A[r, k2++];
                    }
                    k++;
                }
            }
            // A pinned axis has a zero row and column here, so setting diagonal 1 and right side
            // to the pinned value keeps the matrix solvable and yields that value.
            for (int i = 0; i < 3; i++)
            {
                if (fixedValues[i] != null) { ata[i, i] = 1f; atb[i] = fixedValues[i].Value; }
            }
            Vector3 x = Solve3x3(ata, atb);
            // Solve3x3 returns zero for a near-singular matrix, so the pinned coordinates are
            // written back to guarantee they hold.
            for (int i = 0; i < 3; i++)
            {
                if (fixedValues[i] != null)
                {
                    if (i == 0) x.X = fixedValues[i].Value;
                    if (i == 1) x.Y = fixedValues[i].Value;
                    if (i == 2) x.Z = fixedValues[i].Value;
                }
            }
            return (Evaluate(x), x);
        }
        /// <summary>
        /// Substitutes the constant into every plane equation: A[i,axis]·value moves to the right
        /// side and that column is dropped. For example, normal (1,0,0), b = 5 and x pinned to 2
        /// gives newB = 3.
        /// </summary>
        public QEF FixAxis(int axis, float value)
        {
            int rows = A.GetLength(0);
            int oldDim = 3;
            int newDim = oldDim - 1;
            float[,] newA = new float[rows, newDim];
            float[] newB = new float[rows];
            for (int i = 0; i < rows; i++)
            {
                newB[i] = b[i] - A[i, axis] * value;
                int dst = 0;
                for (int j = 0; j < oldDim; j++)
                {
                    if (j == axis) continue;
                    newA[i, dst] = A[i, j];
                    dst++;
                }
            }
            float?[] newFixed = new float?[3];
            fixedValues.CopyTo(newFixed, 0);
            newFixed[axis] = value;
            return new QEF(newA, newB, newFixed);
        }
        /// <summary>
        /// Each crossing gives one plane row, n·x = n·p, so a point on all the planes zeroes the
        /// residual.
        /// </summary>
        public static QEF Make3D(List<Vector3> positions, List<Vector3> normals)
        {
            int count = positions.Count;
            float[,] A = new float[count, 3];
            float[] b = new float[count];
            for (int i = 0; i < count; i++)
            {
                var n = normals[i];
                var p = positions[i];
                A[i, 0] = n.X;
                A[i, 1] = n.Y;
                A[i, 2] = n.Z;
                b[i] = p.Dot(n);
            }
            return new QEF(A, b, new float?[3]);
        }
        /// <summary>
        /// Cramer's rule: each coordinate is the determinant with that column replaced by b,
        /// divided by det.
        /// </summary>
        static Vector3 Solve3x3(float[,] m, float[] b)
        {
            float det =
                m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            if (Mathf.Abs(det) < 1e-6f)
                return Vector3.Zero;
            float xX =
                b[0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                - m[0, 1] * (b[1] * m[2, 2] - m[1, 2] * b[2])
                + m[0, 2] * (b[1] * m[2, 1] - m[1, 1] * b[2]);
            float xY =
                m[0, 0] * (b[1] * m[2, 2] - m[1, 2] * b[2])
                - b[0] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                + m[0, 2] * (m[1, 0] * b[2] - b[1] * m[2, 0]);
            float xZ =
                m[0, 0] * (m[1, 1] * b[2] - b[1] * m[2, 1])
                - m[0, 1] * (m[1, 0] * b[2] - b[1] * m[2, 0])
                + b[0] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            return new Vector3(xX / det, xY / det, xZ / det);
        }
    }
    /// <summary>
    /// x, y and z are the cell's minimum corner, and only the first changeCount entries of the
    /// arrays are read.
    /// </summary>
    public static Vector3 SolveQEF3D(
    float x, float y, float z,
    Vector3[] positions,
    Vector3[] normals,
    int changeCount)
    {
        int n = changeCount;
        // With no crossings there is nothing to fit, so the cell centre is returned.
        if (n == 0)
            return new Vector3(x + 0.5f, y + 0.5f, z + 0.5f);
        float[,] ata = new float[3, 3];
        float[] atb = new float[3];
        for (int i = 0; i < n; i++)
        {
            var normal = normals[i];
            var point = positions[i];
            float[] n3 = { normal.X, normal.Y, normal.Z };
            float d = point.Dot(normal);
            for (int r = 0; r < 3; r++)
            {
                atb[r] += n3[r] * d;
                for (int c = 0; c < 3; c++)
                    ata[r, c] += n3[r] * n3[c];
            }
        }
        if (SolveLinear3x3(ata, atb, out Vector3 sol))
        {
            // Keeps the vertex inside its cell: with x = 2, a solved X of 3.4 becomes 3.
            sol.X = Mathf.Clamp(sol.X, x, x + 1f);
            sol.Y = Mathf.Clamp(sol.Y, y, y + 1f);
            sol.Z = Mathf.Clamp(sol.Z, z, z + 1f);
            return sol;
        }
        Vector3 center = Vector3.Zero;
        float wsum = 0.0f;
        for (int i = 0; i < n; i++)
        {
            // The weight has a floor of 0.001, so wsum is positive whenever n > 0, and the
            // division below cannot be by zero.
            float w = Mathf.Max(0.001f, normals[i].Length());
            center += positions[i] * w;
            wsum += w;
        }
        center /= wsum;
        center.X = Mathf.Clamp(center.X, x, x + 1f);
        center.Y = Mathf.Clamp(center.Y, y, y + 1f);
        center.Z = Mathf.Clamp(center.Z, z, z + 1f);
        return center;
    }
}
