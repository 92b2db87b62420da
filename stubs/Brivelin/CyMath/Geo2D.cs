// Working replacement for Brivelin.CyMath.Geo2D, written for this project from its callers.
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// A polygon in the plane.
    /// </summary>
    public class Poly2
    {
        private const double Epsilon = 1e-9;

        private readonly Vector2List points = new Vector2List();

        public Vector2List Points
        {
            get { return points; }
        }

        public int PointCount
        {
            get { return points.Count; }
        }

        public Vector2 this[int index]
        {
            get { return points[index]; }
            set { points[index] = value; }
        }

        /// <summary>
        /// Counter-clockwise is the positive turn from x to y; setting the other winding reverses the
        /// points.
        /// </summary>
        public Util.WindingRule Winding
        {
            get { return SignedArea() < 0 ? Util.WindingRule.CW : Util.WindingRule.CCW; }
            set
            {
                if (value != Winding)
                    points.Reverse();
            }
        }

        private double SignedArea()
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Vector2 a = points[i];
                Vector2 b = points[(i + 1) % points.Count];
                area += a.x * b.y - b.x * a.y;
            }
            return area / 2;
        }

        /// <summary>
        /// Removes each point equal to the one before it, and a last point equal to the first.
        /// </summary>
        public void RemoveDuplicates()
        {
            for (int i = points.Count - 1; i > 0; i--)
            {
                if (points[i] == points[i - 1])
                    points.RemoveAt(i);
            }
            if (points.Count > 1 && points[points.Count - 1] == points[0])
                points.RemoveAt(points.Count - 1);
        }

        /// <summary>
        /// Removes duplicates and the points that lie on the straight line between their neighbours.
        /// </summary>
        public void RemoveUnnecessaryPoints()
        {
            RemoveDuplicates();
            bool removed = true;
            while (removed && points.Count > 2)
            {
                removed = false;
                for (int i = 0; i < points.Count; i++)
                {
                    Vector2 prev = points[(i + points.Count - 1) % points.Count];
                    Vector2 p = points[i];
                    Vector2 next = points[(i + 1) % points.Count];
                    double cross = (p.x - prev.x) * (next.y - prev.y) - (p.y - prev.y) * (next.x - prev.x);
                    double between = (p.x - prev.x) * (p.x - next.x) + (p.y - prev.y) * (p.y - next.y);
                    if (Math.Abs(cross) < Epsilon && between <= 0)
                    {
                        points.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
            }
        }
    }
}
