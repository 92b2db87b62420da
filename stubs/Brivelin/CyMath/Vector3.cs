// Working replacement for Brivelin.CyMath (vectors and the Util maths helpers), written for this
// project from its callers: real geometry, mutable classes with value equality.
using System;

namespace Brivelin.CyMath
{
    /// <summary>
    /// A point or direction in 3D space.
    /// </summary>
    public class Vector3 : ICloneable
    {
        public double x;
        public double y;
        public double z;

        public Vector3()
        {
        }

        public Vector3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(Vector3 source) : this(source.x, source.y, source.z)
        {
        }

        public static Vector3 zeroVector
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 unitX
        {
            get { return new Vector3(1, 0, 0); }
        }

        public static Vector3 unitY
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 unitZ
        {
            get { return new Vector3(0, 0, 1); }
        }

        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public double Length
        {
            get { return Math.Sqrt(x * x + y * y + z * z); }
        }

        public object Clone()
        {
            return new Vector3(this);
        }

        public void Translate(double dx, double dy, double dz)
        {
            x += dx;
            y += dy;
            z += dz;
        }

        /// <summary>
        /// Rotates the point about the axis through center, counter-clockwise seen from the axis tip.
        /// </summary>
        public void Rotate(Vector3 center, Vector3 axis, double radians)
        {
            double length = axis.Length;
            double ux = axis.x / length, uy = axis.y / length, uz = axis.z / length;
            double px = x - center.x, py = y - center.y, pz = z - center.z;
            double cos = Math.Cos(radians), sin = Math.Sin(radians);
            double dot = ux * px + uy * py + uz * pz;
            // Rodrigues' rotation formula.
            double rx = px * cos + (uy * pz - uz * py) * sin + ux * dot * (1 - cos);
            double ry = py * cos + (uz * px - ux * pz) * sin + uy * dot * (1 - cos);
            double rz = pz * cos + (ux * py - uy * px) * sin + uz * dot * (1 - cos);
            x = center.x + rx;
            y = center.y + ry;
            z = center.z + rz;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        internal static double Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 v, double factor)
        {
            return new Vector3(v.x * factor, v.y * factor, v.z * factor);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Vector3;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return "(" + x + "; " + y + "; " + z + ")";
        }
    }

    /// <summary>
    /// A point or direction in the plane.
    /// </summary>
    public class Vector2
    {
        public double x;
        public double y;

        public Vector2()
        {
        }

        public Vector2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2(Vector2 source) : this(source.x, source.y)
        {
        }

        public static Vector2 unitX
        {
            get { return new Vector2(1, 0); }
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Vector2;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() * 397);
        }
    }

    /// <summary>
    /// Maths helpers.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The coordinate axes; x, XAxis and so on are names of the same axis.
        /// </summary>
        public enum AxisType
        {
            x = 0,
            XAxis = 0,
            y = 1,
            YAxis = 1,
            z = 2,
            Z = 2,
            ZAxis = 2
        }

        /// <summary>
        /// Order of a polygon's points, seen from the side its plane faces.
        /// </summary>
        public enum WindingRule
        {
            CW = -1,
            CCW = 1
        }

        public static double Round(double value, int decimals)
        {
            return Math.Round(value, decimals);
        }

        /// <summary>
        /// Rounds to 4 decimals, the precision CyroLor's callers compare at (a window's vertical
        /// move goes through it).
        /// </summary>
        public static double Round(double value)
        {
            return Math.Round(value, 4);
        }

        public static double Abs(double value)
        {
            return Math.Abs(value);
        }

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }

        public static double Sin(double radians)
        {
            return Math.Sin(radians);
        }

        public static double Cos(double radians)
        {
            return Math.Cos(radians);
        }

        public static double Tan(double radians)
        {
            return Math.Tan(radians);
        }

        public static double Sqrt(double value)
        {
            return Math.Sqrt(value);
        }

        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }

    /// <summary>
    /// Thrown when a polygon can't be used for what is asked of it.
    /// </summary>
    public class InvalidPolygonException : Exception
    {
        public InvalidPolygonException(string message) : base(message)
        {
        }
    }
}
