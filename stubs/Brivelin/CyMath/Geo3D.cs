// Working replacement for Brivelin.CyMath.Geo3D (polygons, lines, planes and matrices in space),
// written for this project from its callers.
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A polygon in space.
    /// </summary>
    public class Poly3
    {
        private const double Epsilon = 1e-6;

        private readonly Vector3List points = new Vector3List();
        private bool closed;

        public Poly3()
        {
        }

        /// <summary>
        /// Copies the given points.
        /// </summary>
        public Poly3(Vector3List points)
        {
            foreach (Vector3 v in points)
                this.points.Add(new Vector3(v));
        }

        public Poly3(Poly3 source) : this(source.points)
        {
            closed = source.closed;
        }

        public Vector3List Points
        {
            get { return points; }
        }

        public int PointCount
        {
            get { return points.Count; }
        }

        public int Length
        {
            get { return points.Count; }
        }

        public Vector3 this[int index]
        {
            get { return points[index]; }
            set { points[index] = value; }
        }

        public bool Closed
        {
            get { return closed; }
            set { closed = value; }
        }

        /// <summary>
        /// The winding seen from the positive side of the axis the polygon's normal is closest to;
        /// setting the other winding reverses the points.
        /// </summary>
        public Util.WindingRule Winding
        {
            get
            {
                Vector3 n = Normal();
                double dominant = Math.Abs(n.x) >= Math.Abs(n.y) && Math.Abs(n.x) >= Math.Abs(n.z) ? n.x
                    : Math.Abs(n.y) >= Math.Abs(n.z) ? n.y : n.z;
                return dominant < 0 ? Util.WindingRule.CW : Util.WindingRule.CCW;
            }
            set
            {
                if (value != Winding)
                    points.Reverse();
            }
        }

        /// <summary>
        /// True for four distinct corners with right angles.
        /// </summary>
        public bool IsRectangle
        {
            get
            {
                Vector3List corners = new Vector3List();
                foreach (Vector3 v in points)
                {
                    if (corners.Count == 0 || corners[corners.Count - 1] != v)
                        corners.Add(v);
                }
                if (corners.Count > 1 && corners[0] == corners[corners.Count - 1])
                    corners.RemoveAt(corners.Count - 1);
                if (corners.Count != 4)
                    return false;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 a = corners[i] - corners[(i + 3) % 4];
                    Vector3 b = corners[(i + 1) % 4] - corners[i];
                    if (Math.Abs(Vector3.Dot(a, b)) > Epsilon * a.Length * b.Length)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The polygon's normal by Newell's method, not normalised.
        /// </summary>
        internal Vector3 Normal()
        {
            Vector3 n = new Vector3();
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 a = points[i];
                Vector3 b = points[(i + 1) % points.Count];
                n.x += (a.y - b.y) * (a.z + b.z);
                n.y += (a.z - b.z) * (a.x + b.x);
                n.z += (a.x - b.x) * (a.y + b.y);
            }
            return n;
        }

        public void Rotate(Vector3 center, Vector3 axis, double radians)
        {
            foreach (Vector3 v in points)
                v.Rotate(center, axis, radians);
        }

        public void Translate(double dx, double dy, double dz)
        {
            foreach (Vector3 v in points)
                v.Translate(dx, dy, dz);
        }

        public void Translate(Vector3 offset)
        {
            Translate(offset.x, offset.y, offset.z);
        }

        public void Revert()
        {
            points.Reverse();
        }

        public void Transform(Matrix4 matrix)
        {
            foreach (Vector3 v in points)
                matrix.Apply(v);
        }

        /// <summary>
        /// The first point with the least coordinate on the axis.
        /// </summary>
        public Vector3 GetPointMin(Util.AxisType axis)
        {
            Vector3 min = null;
            foreach (Vector3 v in points)
            {
                if (min == null || v[(int)axis] < min[(int)axis])
                    min = v;
            }
            return min;
        }

        /// <summary>
        /// The first point with the greatest coordinate on the axis.
        /// </summary>
        public Vector3 GetPointMax(Util.AxisType axis)
        {
            Vector3 max = null;
            foreach (Vector3 v in points)
            {
                if (max == null || v[(int)axis] > max[(int)axis])
                    max = v;
            }
            return max;
        }

        /// <summary>
        /// The mean of the points.
        /// </summary>
        public Vector3 GetCenter()
        {
            Vector3 center = new Vector3();
            foreach (Vector3 v in points)
                center.Translate(v.x, v.y, v.z);
            return points.Count == 0 ? center : center * (1.0 / points.Count);
        }

        public Plane GetPolygonPlane()
        {
            Vector3 n = Normal();
            if (n.Length < Epsilon)
                throw new InvalidPolygonException("The polygon spans no plane.");
            return new Plane(new Vector3(points[0]), n * (1.0 / n.Length));
        }

        /// <summary>
        /// Whether the point lies inside the polygon, seen along the axis its normal is closest to.
        /// </summary>
        public bool IsPointInside(Vector3 point)
        {
            Vector3 n = Normal();
            int drop = Math.Abs(n.x) >= Math.Abs(n.y) && Math.Abs(n.x) >= Math.Abs(n.z) ? 0
                : Math.Abs(n.y) >= Math.Abs(n.z) ? 1 : 2;
            int u = (drop + 1) % 3, v = (drop + 2) % 3;
            bool inside = false;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
            {
                Vector3 a = points[i], b = points[j];
                if ((a[v] > point[v]) != (b[v] > point[v]) &&
                    point[u] < (b[u] - a[u]) * (point[v] - a[v]) / (b[v] - a[v]) + a[u])
                    inside = !inside;
            }
            return inside;
        }
    }

    /// <summary>
    /// The plane of a polygon: a point on it and its unit normal.
    /// </summary>
    public class Plane
    {
        private readonly Vector3 origin;
        private readonly Vector3 normal;

        public Plane(Vector3 origin, Vector3 normal)
        {
            this.origin = origin;
            this.normal = normal;
        }

        /// <summary>
        /// Maps the XY plane onto this plane: the origin onto the plane's point and z onto its normal,
        /// by the shortest rotation, so that an axis lying in both planes keeps its direction.
        /// </summary>
        public Matrix4 CreateMatrix()
        {
            Vector3 u = Vector3.unitX, v = Vector3.unitY;
            Vector3 axis = Vector3.Cross(Vector3.unitZ, normal);
            if (axis.Length > 1e-12)
            {
                double angle = Math.Acos(Math.Max(-1, Math.Min(1, normal.z)));
                u.Rotate(Vector3.zeroVector, axis, angle);
                v.Rotate(Vector3.zeroVector, axis, angle);
            }
            else if (normal.z < 0)
            {
                v = new Vector3(0, -1, 0);
            }
            return new Matrix4(new double[,]
            {
                { u.x, v.x, normal.x, origin.x },
                { u.y, v.y, normal.y, origin.y },
                { u.z, v.z, normal.z, origin.z },
                { 0, 0, 0, 1 }
            });
        }

        /// <summary>
        /// Maps this plane onto the XY plane.
        /// </summary>
        public Matrix4 CreateInverseMatrix()
        {
            return CreateMatrix().Inverse();
        }
    }

    /// <summary>
    /// An affine transform of space as a 4x4 matrix acting on column vectors.
    /// </summary>
    public class Matrix4
    {
        private readonly double[,] m;

        public Matrix4(double[,] values)
        {
            m = (double[,])values.Clone();
        }

        internal void Apply(Vector3 v)
        {
            double x = m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z + m[0, 3];
            double y = m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z + m[1, 3];
            double z = m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z + m[2, 3];
            v.x = x;
            v.y = y;
            v.z = z;
        }

        /// <summary>
        /// The inverse, by Gauss-Jordan elimination.
        /// </summary>
        public Matrix4 Inverse()
        {
            double[,] a = (double[,])m.Clone();
            double[,] inv = new double[4, 4];
            for (int i = 0; i < 4; i++)
                inv[i, i] = 1;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                {
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                        pivot = row;
                }
                if (Math.Abs(a[pivot, col]) < 1e-15)
                    throw new InvalidOperationException("The matrix has no inverse.");
                for (int k = 0; k < 4; k++)
                {
                    double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
                    t = inv[col, k]; inv[col, k] = inv[pivot, k]; inv[pivot, k] = t;
                }
                double d = a[col, col];
                for (int k = 0; k < 4; k++)
                {
                    a[col, k] /= d;
                    inv[col, k] /= d;
                }
                for (int row = 0; row < 4; row++)
                {
                    if (row == col)
                        continue;
                    double f = a[row, col];
                    for (int k = 0; k < 4; k++)
                    {
                        a[row, k] -= f * a[col, k];
                        inv[row, k] -= f * inv[col, k];
                    }
                }
            }
            return new Matrix4(inv);
        }
    }

    /// <summary>
    /// Where two lines meet; Intersection3 is null when they don't.
    /// </summary>
    public class IntersectionResult
    {
        private readonly Vector3 intersection;

        public IntersectionResult(Vector3 intersection)
        {
            this.intersection = intersection;
        }

        public bool IsIntersecting
        {
            get { return intersection != null; }
        }

        public Vector3 Intersection3
        {
            get { return intersection; }
        }
    }

    /// <summary>
    /// A line through two points.
    /// </summary>
    public class Line3
    {
        public Vector3 p1;
        public Vector3 p2;

        public Line3()
        {
            p1 = new Vector3();
            p2 = new Vector3();
        }

        /// <summary>
        /// Copies the given points.
        /// </summary>
        public Line3(Vector3 p1, Vector3 p2)
        {
            this.p1 = new Vector3(p1);
            this.p2 = new Vector3(p2);
        }

        public Line3(Line3 source) : this(source.p1, source.p2)
        {
        }

        public double Length
        {
            get { return (p2 - p1).Length; }
        }

        /// <summary>
        /// The rise in y per run in x.
        /// </summary>
        public double Slope
        {
            get { return (p2.y - p1.y) / (p2.x - p1.x); }
        }

        /// <summary>
        /// The line moved in the XY plane by the offset, to its left for a positive offset.
        /// </summary>
        public Line3 CreateParallel(double offset)
        {
            double dx = p2.x - p1.x, dy = p2.y - p1.y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            Vector3 shift = new Vector3(-dy / length * offset, dx / length * offset, 0);
            return new Line3(p1 + shift, p2 + shift);
        }

        /// <summary>
        /// Where this line and the other, both taken as endless, meet.
        /// </summary>
        public IntersectionResult Intersection(Line3 other)
        {
            Vector3 d1 = p2 - p1, d2 = other.p2 - other.p1, r = p1 - other.p1;
            double a = Vector3.Dot(d1, d1), b = Vector3.Dot(d1, d2), c = Vector3.Dot(d2, d2);
            double d = Vector3.Dot(d1, r), e = Vector3.Dot(d2, r);
            double denominator = a * c - b * b;
            if (Math.Abs(denominator) < 1e-12 * a * c)
                return new IntersectionResult(null);
            double s = (b * e - c * d) / denominator;
            double t = (a * e - b * d) / denominator;
            Vector3 onThis = p1 + d1 * s;
            Vector3 onOther = other.p1 + d2 * t;
            if ((onThis - onOther).Length > 1e-6)
                return new IntersectionResult(null);
            return new IntersectionResult(onThis);
        }
    }
}
