// Plain stand-in for the Brivelin.CyVisu.Public scene library (a renderer, not rebuilt): the affine
// transform the stand-in scene nodes accumulate. Written for this project from CyroLor's callers.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
    /// <summary>
    /// An affine map of space: a 3x3 linear part and a translation, acting on column vectors.
    /// </summary>
    internal sealed class Affine
    {
        // Row-major 3x4: m[4 * row + col], column 3 is the translation.
        private readonly double[] m;

        private Affine(double[] values)
        {
            m = values;
        }

        public static Affine Identity
        {
            get { return new Affine(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 }); }
        }

        public static Affine Translation(double dx, double dy, double dz)
        {
            return new Affine(new double[] { 1, 0, 0, dx, 0, 1, 0, dy, 0, 0, 1, dz });
        }

        /// <summary>
        /// Scaling along the world axes, keeping center fixed.
        /// </summary>
        public static Affine Scaling(Vector3 center, double sx, double sy, double sz)
        {
            return AboutPoint(center, new double[] { sx, 0, 0, 0, sy, 0, 0, 0, sz });
        }

        /// <summary>
        /// Rotation about the axis through center, counter-clockwise seen from the axis tip
        /// (the same sense as Vector3.Rotate).
        /// </summary>
        public static Affine Rotation(Vector3 center, Vector3 axis, double radians)
        {
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (length == 0)
                return Identity;
            double ux = axis.x / length, uy = axis.y / length, uz = axis.z / length;
            double c = Math.Cos(radians), s = Math.Sin(radians), t = 1 - c;
            return AboutPoint(center, new double[]
            {
                c + ux * ux * t, ux * uy * t - uz * s, ux * uz * t + uy * s,
                uy * ux * t + uz * s, c + uy * uy * t, uy * uz * t - ux * s,
                uz * ux * t - uy * s, uz * uy * t + ux * s, c + uz * uz * t
            });
        }

        /// <summary>
        /// Reflection in the plane through point with the given normal.
        /// </summary>
        public static Affine Mirror(Vector3 point, Vector3 normal)
        {
            double length = Math.Sqrt(normal.x * normal.x + normal.y * normal.y + normal.z * normal.z);
            if (length == 0)
                return Identity;
            double nx = normal.x / length, ny = normal.y / length, nz = normal.z / length;
            return AboutPoint(point, new double[]
            {
                1 - 2 * nx * nx, -2 * nx * ny, -2 * nx * nz,
                -2 * ny * nx, 1 - 2 * ny * ny, -2 * ny * nz,
                -2 * nz * nx, -2 * nz * ny, 1 - 2 * nz * nz
            });
        }

        /// <summary>
        /// The linear map l (row-major 3x3) applied about center: x -> center + l (x - center).
        /// </summary>
        private static Affine AboutPoint(Vector3 center, double[] l)
        {
            double[] r = new double[12];
            for (int row = 0; row < 3; row++)
            {
                double moved = 0;
                for (int col = 0; col < 3; col++)
                {
                    r[4 * row + col] = l[3 * row + col];
                    moved += l[3 * row + col] * center[col];
                }
                r[4 * row + 3] = center[row] - moved;
            }
            return new Affine(r);
        }

        /// <summary>
        /// The composition a * b: first b, then a.
        /// </summary>
        public static Affine operator *(Affine a, Affine b)
        {
            double[] r = new double[12];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    double sum = col == 3 ? a.m[4 * row + 3] : 0;
                    for (int k = 0; k < 3; k++)
                        sum += a.m[4 * row + k] * b.m[4 * k + col];
                    r[4 * row + col] = sum;
                }
            }
            return new Affine(r);
        }

        /// <summary>
        /// The image of the point (x, y, z) as a new vector.
        /// </summary>
        public Vector3 Apply(double x, double y, double z)
        {
            return new Vector3(
                m[0] * x + m[1] * y + m[2] * z + m[3],
                m[4] * x + m[5] * y + m[6] * z + m[7],
                m[8] * x + m[9] * y + m[10] * z + m[11]);
        }

        /// <summary>
        /// The inverse map, or null when the linear part is singular (e.g. scaled by 0).
        /// </summary>
        public Affine Inverse()
        {
            double a = m[0], b = m[1], c = m[2];
            double d = m[4], e = m[5], f = m[6];
            double g = m[8], h = m[9], k = m[10];
            double det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
            if (Math.Abs(det) < 1e-15 || double.IsNaN(det) || double.IsInfinity(det))
                return null;
            double[] r = new double[12];
            r[0] = (e * k - f * h) / det;
            r[1] = (c * h - b * k) / det;
            r[2] = (b * f - c * e) / det;
            r[4] = (f * g - d * k) / det;
            r[5] = (a * k - c * g) / det;
            r[6] = (c * d - a * f) / det;
            r[8] = (d * h - e * g) / det;
            r[9] = (b * g - a * h) / det;
            r[10] = (a * e - b * d) / det;
            for (int row = 0; row < 3; row++)
                r[4 * row + 3] = -(r[4 * row] * m[3] + r[4 * row + 1] * m[7] + r[4 * row + 2] * m[11]);
            return new Affine(r);
        }
    }
}
