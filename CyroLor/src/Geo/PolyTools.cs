/*
 * Geometry helpers for building walls. Most work on 2D polygons and compare coordinates with a
 * tolerance of 0.005 through IsEqual, IsLower and IsGreater. The corner-search methods
 * (lower/upper, left/right) give the reference points for IsRectangle, and IsRectangle is called
 * first by ChangeHeight, WallSlopes and IsGableJambWall. IsRectangle changes the polygon it is
 * given by removing duplicate and unnecessary points, so every caller of these methods gets back a
 * changed polygon. The 3D helpers project a Poly3 onto a 2D plane, pick extreme points filtered by
 * z, and rotate or reverse point order around a start index.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace CyroLor.Geo
{
    /// <summary>
    /// Holds no state; every member is static, and several of them change the Poly2 passed in
    /// rather than working on a copy.
    /// </summary>
    public class PolyTools
    {
        /// <summary>
        /// Returns the lower left Vertex of the Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <returns>The Point of the lower left Vertex</returns>
        public static Vector2 GetLowerLeftPoint(Poly2 poly)
        {
            // The starting value does not matter, because the ref overload overwrites edgeIndex
            // before it reads it.
            int edgeIndex = 0;
            return GetLowerLeftPoint(poly, ref edgeIndex);
        }


        /// <summary>
        /// Returns the lower left Vertex of the Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <param name="edgeIndex">Index of the Edge, the Point is Point1</param>
        /// <returns>The Point of the lower left Vertex</returns>
        public static Vector2 GetLowerLeftPoint(Poly2 poly, ref int edgeIndex)
        {
            // Needs at least one point, because Points[0] is the first candidate. If point 0 stays
            // the winner, edgeIndex keeps Count-1, the last point, whose edge closes onto point 0.
            Vector2 lowerLeftPoint = new Vector2(poly.Points[0]);
            edgeIndex = poly.Points.Count - 1;
            for (int i = 0; i < poly.Points.Count; i++)
            {
                Vector2 tmpPoint = poly.Points[i];
                // IsLower is true only when y is at least 0.005 below the current candidate. The
                // new edgeIndex is then i-1, the point before the winner.
                if (IsLower(tmpPoint.y, lowerLeftPoint.y))
                {
                    if (i > 0)
                        edgeIndex = i - 1;

                    lowerLeftPoint = new Vector2(tmpPoint);
                }
                else if(IsEqual(tmpPoint.y, lowerLeftPoint.y))
                {
                    // A tie in y within tolerance goes to the strictly smaller x, and here
                    // edgeIndex is set to i itself. For example, with (5,0),(0,0) the result is
                    // (0,0) and edgeIndex is 1.
                    if (lowerLeftPoint.x > tmpPoint.x)
                    {
                        lowerLeftPoint = new Vector2(tmpPoint);
                        edgeIndex = i;
                    }
                }
            }

            return lowerLeftPoint;
        }


        /// <summary>
        /// Return Point of the upper right point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <returns>The Point of the upper Vertex</returns>
        public static Vector2 GetUpperRightPoint(Poly2 poly, Vector2 direction)
        {

            int edgeIndex = 0;
            return GetUpperRightPoint(poly, ref edgeIndex, direction);
        }

        /// <summary>
        /// Return Point of the upper right point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <param name="edgeIndex">Index of the Edge, the Point is Point1</param>
        /// <returns>The Point of the upper Vertex</returns>
        public static Vector2 GetUpperRightPoint(Poly2 poly, ref int edgeIndex, Vector2 direction)
        {
            // These sentinels lose to any real point, so point 0 always replaces them on the first
            // pass.
            Vector2 Max = new Vector2(-1e+99, -1e+99);
            edgeIndex = poly.Points.Count - 1;

            for (int i = 0; i < poly.Points.Count; i++)
            {
                // Only Vector2.unitX selects the x-based search. Every other direction, including
                // unitY or a zero vector, uses the y-based branch below.
                if (direction == Vector2.unitX)
                {
                    Vector2 tmpMax = poly.Points[i];
                    if (IsGreater(tmpMax.x,Max.x))
                    {
                        // The stored x is the value Util.Round(x, 3), not the raw x, so later
                        // comparisons are made against that value.
                        Max.x = Util.Round(tmpMax.x, 3);
                        Max.y = tmpMax.y;
                        edgeIndex = i;
                    }

                    // This is not an else, so it also runs right after an update. In that case y
                    // is unchanged and nothing happens. Otherwise, among points whose x is within
                    // tolerance, the larger y wins. For (0,0),(4,0),(4,2),(0,2) the result is
                    // (4,2) with edgeIndex 2.
                    if (IsEqual(tmpMax.x, Max.x))
                    {
                        if (tmpMax.y > Max.y)
                        {
                            Max.y = tmpMax.y;
                            edgeIndex = i;
                        }
                    }
                }
                else
                {
                    // The highest y wins, and a tie within tolerance goes to the larger x. Unlike
                    // the unitX branch, the whole point is copied, with no rounding.
                    Vector2 tmpMax = poly.Points[i];
                    if (IsGreater(tmpMax.y, Max.y))
                    {
                        Max = new Vector2(tmpMax);
                        edgeIndex = i;
                    }

                    if (IsEqual(tmpMax.y, Max.y))
                    {
                        if (tmpMax.x > Max.x)
                        {
                            Max = new Vector2(tmpMax);
                            edgeIndex = i;
                        }
                    }
                }

            }
            // With no points, the sentinel (-1e99,-1e99) is returned and edgeIndex is -1.
            return Max;
        }


        /// <summary>
        /// Return Point of the lower right point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <returns>The Point of the lower Vertex(right)</returns>
        public static Vector2 GetLowerRightPoint(Poly2 poly)
        {
            int edgeIndex = 0;
            return GetLowerRightPoint(poly, ref edgeIndex);
        }


        /// <summary>
        /// Return Point of the lower right point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <param name="edgeIndex">Index of the Edge, the Point is Point1</param>
        /// <returns>The Point of the lower Vertex(right)</returns>
        public static Vector2 GetLowerRightPoint(Poly2 poly, ref int edgeIndex)
        {
            // The y sentinel is huge, so point 0 always counts as lower. The x sentinel is tiny,
            // so any tie on y goes to a real point.
            Vector2 Max = new Vector2(-1e+99, 1e+99);
            edgeIndex = poly.Points.Count - 1;

            for (int i = 0; i < poly.Points.Count; i++)
            {
                Vector2 tmpMax = poly.Points[i];

                // For (0,0),(4,0),(4,2),(0,2): point 0 replaces the sentinel, then (4,0) ties on y
                // with a larger x. The result is (4,0) with edgeIndex 1.
                if (IsLower(tmpMax.y, Max.y))
                {
                    Max = new Vector2(tmpMax);
                    edgeIndex = i;
                }
                else if (IsEqual(tmpMax.y, Max.y))
                {
                    if (tmpMax.x > Max.x)
                    {
                        Max = new Vector2(tmpMax);
                        edgeIndex = i;
                    }
                }
            }

            return Max;
        }


        /// <summary>
        /// Return Point of the upper left point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <returns>The Point of the upper Vertex(left)</returns>
        public static Vector2 GetUpperLeftPoint(Poly2 poly, Vector2 direction)
        {
            int edgeIndex = 0;
            return GetUpperLeftPoint(poly, ref edgeIndex, direction);
        }

        /// <summary>
        /// Return Point of the upper left point of this Poly
        /// </summary>
        /// <param name="poly">The Polygon</param>
        /// <param name="edgeIndex">Index of the Edge, the Point is Point1</param>
        /// <returns>The Point of the upper Vertex(left)</returns>
        public static Vector2 GetUpperLeftPoint(Poly2 poly, ref int edgeIndex, Vector2 direction)
        {
            // The x sentinel is huge and the y sentinel tiny, so point 0 wins in either branch.
            Vector2 Max = new Vector2(1e+99, -1e+99);
            edgeIndex = poly.Points.Count - 1;

            if (direction == Vector2.unitX)
            {
                for (int i = 0; i < poly.Points.Count; i++)
                {
                    Vector2 tmpMax = poly.Points[i];

                    // When a clearly smaller x is found, edgeIndex is i-1. This gives -1 when the
                    // winner is point 0 found through this branch.
                    if (IsLower(tmpMax.x, Max.x))
                    {
                        edgeIndex = i-1;
                        Max = new Vector2(tmpMax);
                    }
                    else if (IsEqual(tmpMax.x, Max.x))
                    {
                        // Among points with x within tolerance, the larger y wins. For the
                        // rectangle (0,0),(4,0),(4,2),(0,2), (0,0) gives edgeIndex -1, and then
                        // (0,2) replaces it with edgeIndex 3.
                        if (Max.y<tmpMax.y)
                        {
                            Max = new Vector2(tmpMax);
                            edgeIndex = i;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < poly.Points.Count; i++)
                {
                    Vector2 tmpMax = poly.Points[i];

                    // When direction is not unitX, the highest y wins, and ties go to the smaller
                    // x.
                    if (IsGreater(tmpMax.y, Max.y))
                    {
                        edgeIndex = i-1;
                        Max = new Vector2(tmpMax);
                    }
                    else if (IsEqual(tmpMax.y, Max.y))
                    {
                        if (Max.x>tmpMax.x)
                        {
                            Max = new Vector2(tmpMax);
                            edgeIndex = i;
                        }
                    }
                }
            }

            return Max;
        }



        /// <summary>
        /// Returns the max height of the Polygon
        /// </summary>
        public static double GetMaxHeight(Poly2 poly)
        {
            // With no points the result stays -1e99. The comparison is exact, with no tolerance.
            double maxHeight = -1e+99;

            foreach (Vector2 p in poly.Points)
            {
                maxHeight = (p.y > maxHeight) ? p.y : maxHeight;
            }

            return maxHeight;
        }

        /// <summary>
        /// Move the side of the Poly
        /// </summary>
        /// <param name="poly">Polygon</param>
        /// <param name="pos">The position of the side</param>
        /// <param name="length">Delta</param>
        public static void MoveSide(Poly2 poly, double pos, double length)
        {
            // Changing p.x here changes the polygon's own point. Assigning a field of a foreach
            // variable only compiles when Vector2 is a reference type. Both sides pass through
            // Util.Round(…, 4), so the match is on those rounded values, and every matching point
            // moves.
            foreach (Vector2 p in poly.Points)
            {
                if (Util.Round(p.x, 4) == Util.Round(pos, 4))
                {
                    p.x += length;
                }
            }
        }

        /// <summary>
        /// Change the height of the Poly
        /// </summary>
        /// <param name="poly">Polygon</param>
        /// <param name="pos">The position of height</param>
        /// <param name="length">Delta</param>
        public static void ChangeHeight(Poly2 poly, double pos, double length)
        {
            // IsRectangle has already cleaned up the polygon by the time it returns, whatever its
            // answer. Non-rectangles keep that cleanup but get no height change.
            if (!IsRectangle(poly))
                return;

            foreach (Vector2 p in poly.Points)
            {
                if (Util.Round(p.y, 4) == Util.Round(pos, 4))
                {
                    p.y += length;
                }
            }
        }

        /// <summary>
        /// Check if the Points of this Poly lying on a rectangular surface.
        /// </summary>
        public static bool IsRectangle(Poly2 poly)
        {
            // This is read before cleanup. With unitX it is the y of the leftmost vertex, taking
            // the top one if several share that x. It is not necessarily the polygon's highest y.
            double HighestPointY = PolyTools.GetUpperLeftPoint(poly, Vector2.unitX).y;

            // These two calls change the caller's polygon, and every corner check below sees the
            // cleaned points.
            poly.RemoveDuplicates();
            poly.RemoveUnnecessaryPoints();
            
            if (poly.PointCount != 4)
                return false;

            // This comparison is exact. For the parallelogram (0,0),(4,0),(5,2),(1,2), the
            // leftmost vertex is (0,0), so HighestPointY is 0, and (5,2) fails here.
            foreach (Vector2 p in poly.Points)
            {
                if (p.y > HighestPointY)
                    return false;
            }

            // The remaining checks require a top edge at one height with two distinct x values,
            // vertical left and right sides, and a level bottom. All of them use the 0.005
            // tolerance. (0,0),(4,0),(4,2),(0,2) passes every check.
            if (!IsEqual(HighestPointY, PolyTools.GetUpperRightPoint(poly, Vector2.unitX).y))
                return false;
            if (IsEqual(PolyTools.GetUpperRightPoint(poly, Vector2.unitX).x, PolyTools.GetUpperLeftPoint(poly, Vector2.unitX).x))
                return false;

            if (!IsEqual(PolyTools.GetLowerLeftPoint(poly).x, PolyTools.GetUpperLeftPoint(poly, Vector2.unitX).x))
                return false;

            if (!IsEqual(PolyTools.GetLowerRightPoint(poly).x, PolyTools.GetUpperRightPoint(poly, Vector2.unitX).x))
                return false;

            if (!IsEqual(PolyTools.GetLowerRightPoint(poly).y, PolyTools.GetLowerLeftPoint(poly).y))
                return false;


            return true;
        }


        /// <summary>
        /// Is a lower than b by more than epsilon?
        /// </summary>
        private static bool IsLower(double a, double b)
        {
            // Because IsEqual is excluded, the result is true only when a-b is at most -0.005. For
            // example, 0.996 against 1.0 is not lower.
            return a - b < 0.005 && !IsEqual(a, b);
        }



        /// <summary>
        /// Is a greater than b by more than epsilon?
        /// </summary>
        private static bool IsGreater(double a, double b)
        {
            // The result is true only when a-b exceeds 0.005, so a difference of exactly 0.005
            // does not count.
            return a - b > 0.005 && !IsEqual(a, b);
        }

        /// <summary>
        /// Two Doubles are equal? btween them is a gap of +-epsilon
        /// </summary>
        public static bool IsEqual(double a, double b)
        {
            // Either branch covers one sign of a-b, so together they mean |a-b| < 0.005. For
            // example, 1.003 equals 1.0, while 1.006 does not.
            return a - b < 0.005 && a - b >= 0 || a - b > -0.005 && a - b <= 0;
        }

        /// <summary>
        /// Counts the lower corners where neither neighbouring edge is vertical (same x within
        /// tolerance) and casts that count to SlopeWallType. A rectangle returns None at once.
        /// </summary>
        public static SlopeWallType WallSlopes(Poly2 poly)
        {
            if (IsRectangle(poly))
                return SlopeWallType.None;


            // The corner is taken before RemoveUnnecessaryPoints and found again afterwards
            // through Equals. If that point was removed, the corner is simply not counted.
            Vector2 LowerLeftPoint = PolyTools.GetLowerLeftPoint(poly);

            poly.RemoveUnnecessaryPoints();

            int kslope = 0;
            
            for (int i = 0; i < poly.Points.Count; i++)
            {
                // Neighbours wrap around, so point 0 has the last point as its previous neighbour.
                int pre = i > 0 ? i - 1 : poly.Points.Count - 1;
                int next = i < poly.Points.Count - 1 ? i + 1 : 0;

                if (LowerLeftPoint.Equals(poly.Points[i]))
                {
                    if (!IsEqual(poly.Points[pre].x, LowerLeftPoint.x) &&
                        !IsEqual(poly.Points[next].x, LowerLeftPoint.x))
                    {
                        kslope++;
                        // The break means each corner adds at most one, even if equal points
                        // repeat.
                        break;
                    }
                }
            }

            // LowerLeftPoint is reused here to hold the lower-right corner, which is checked the
            // same way.
            LowerLeftPoint = GetLowerRightPoint(poly);
            for (int i = 0; i < poly.Points.Count; i++)
            {
                int pre = i > 0 ? i - 1 : poly.Points.Count - 1;
                int next = i < poly.Points.Count - 1 ? i + 1 : 0;

                if (LowerLeftPoint.Equals(poly.Points[i]))
                {
                    if (!IsEqual(poly.Points[pre].x, LowerLeftPoint.x) &&
                        !IsEqual(poly.Points[next].x, LowerLeftPoint.x))
                    {
                        kslope++;
                        break;
                    }
                }
            }

            // The possible counts 0, 1 and 2 become 0, 1 and 4. For the triangle
            // (0,0),(4,0),(2,3), both lower corners have slanted neighbours, so 2 becomes 4. For
            // (0,0),(4,0),(2,3),(0,3), only the right corner counts, giving 1.
            if (kslope == 2)
                kslope = 4;

            return (SlopeWallType)kslope;
        }

        /// <summary>
        /// Check for triangles,trapeze on one side
        /// </summary>
        public static GableJambType IsGableJambWall(Poly2 poly)
        {
            // A rectangle returns None. Otherwise each side is tested separately, and a side that
            // matches marks Left or Right.
            GableJambType retValue = GableJambType.None;

            if (IsRectangle(poly))
                return GableJambType.None;

            poly.RemoveUnnecessaryPoints();
            
            poly.Winding = (Util.WindingRule)(-1);

            Vector2 LowerLeftPoint = PolyTools.GetLowerLeftPoint(poly);
            int Index = poly.Points.IndexOf(PolyTools.GetLowerLeftPoint(poly));
            int nextIndex;
            for (int i = 0; i < poly.Points.Count; i++)
            {
                nextIndex = i < poly.Points.Count - 1 ? i + 1 : 0;
                if (LowerLeftPoint.Equals(poly.Points[i]))
                {
                    // These checks use exact == and < with no tolerance. The next point must sit
                    // directly above the lower-left corner, and the point after it must lie both
                    // right of and above the corner. For (0,0),(0,2),(2,3),(4,0) this holds, and
                    // the result is Left.
                    if (LowerLeftPoint.x == poly.Points[nextIndex].x &&
                        LowerLeftPoint.y < poly.Points[nextIndex].y)
                    {
                        // The index wraps, so when nextIndex is the last point the point after it
                        // is point 0.
                        if (LowerLeftPoint.x < poly.Points[nextIndex == poly.Points.Count - 1 ? 0 : nextIndex + 1].x)
                        {
                            if (LowerLeftPoint.y < poly.Points[nextIndex == poly.Points.Count - 1 ? 0 : nextIndex + 1].y)
                            {
                                // Left is recorded here. A matching right side later turns it
                                // into Both.
                                retValue = GableJambType.Left;
                            }
                        }
                    }
                }
            }

            // This mirrors the left test. The previous point must sit directly above the
            // lower-right corner, and the point before that, wrapping to the last point, must have
            // a larger x and a larger y than the corner.
            Vector2 LowerRightPoint = PolyTools.GetLowerRightPoint(poly);
            for (int i = 0; i < poly.Points.Count; i++)
            {
                int prev = i > 0 ? i - 1 : poly.Points.Count - 1;
                if (LowerRightPoint.Equals(poly.Points[i]))
                {
                    if (LowerRightPoint.x == poly.Points[prev].x && LowerRightPoint.y < poly.Points[prev].y)
                    {
                        if (LowerRightPoint.x < poly.Points[prev == 0 ? poly.Points.Count - 1 : prev - 1].x)
                        {
                            if (LowerRightPoint.y < poly.Points[prev == 0 ? poly.Points.Count - 1 : prev - 1].y)
                            {
                                // A right match after a left match gives Both. A right match on
                                // its own gives Right.
                                retValue = retValue == GableJambType.None ? GableJambType.Right : GableJambType.Both;
                            }
                        }
                    }
                }
            }

            if (retValue != GableJambType.None)
                return retValue;

            // When neither side matched, the result is Both, not None. None comes only from the
            // rectangle check.
            return GableJambType.Both;
        }

        internal static bool IsExcluded(Poly3 poly)
        {
            return false;
        }

        /// <summary>
        /// Drops the coordinate named by nullAxis and keeps the other two, in order, as x and y.
        /// The first coordinate passes through Util.Round(…, 3) and the second through
        /// Util.Round(…, 4). For (1,2,3) with unitY the result is (1,3). Any other axis yields a
        /// polygon with no points.
        /// </summary>
        public static Poly2 Poly3ToPoly2(Poly3 poly3, Vector3 nullAxis)
        {
            Poly2 poly2 = new Poly2();

            if (nullAxis == Vector3.unitX)
            {
                for (int i = 0; i < poly3.PointCount; i++)
                {
                    poly2.Points.Add(new Vector2(Util.Round(poly3.Points[i].y, 3), Util.Round(poly3.Points[i].z, 4)));
                }
            }
            if (nullAxis == Vector3.unitY)
            {
                for (int i = 0; i < poly3.PointCount; i++)
                {
                    poly2.Points.Add(new Vector2(Util.Round(poly3.Points[i].x, 3), Util.Round(poly3.Points[i].z, 4)));
                }
            }

            if (nullAxis == Vector3.unitZ)
            {
                for (int i = 0; i < poly3.PointCount; i++)
                {
                    poly2.Points.Add(new Vector2(Util.Round(poly3.Points[i].x, 3), Util.Round(poly3.Points[i].y, 4)));
                }
            }
          
            return poly2;
        }

        /// <summary>
        /// Builds a Poly3 copy of the contour and transforms it by the inverse of its polygon
        /// plane's matrix. It then projects along Z and runs the 2D rectangle test, which changes
        /// only the projected copy.
        /// </summary>
        public static bool IsRectangle(ContourPoly poly)
        {
            var countourPoly3 = new Poly3(poly);

            countourPoly3.Transform(countourPoly3.GetPolygonPlane().CreateInverseMatrix());
            var contourPoly2 = Poly3ToPoly2(countourPoly3, Vector3.unitZ);
           
            return IsRectangle(contourPoly2);
        }

        public static Vector3 GetMaxPointX(Poly3 poly,bool maxZ)
        {
            int dummy;
            return GetMaxPointX(poly, maxZ,out dummy);
        }


        /// <summary>
        /// With maxZ set, only points whose z is not exactly 0.0 are considered; otherwise only
        /// points with z exactly 0.0. The largest x wins. Because the skip uses &gt;=, the first of
        /// several equal x values is kept.
        /// </summary>
        public static Vector3 GetMaxPointX(Poly3 poly, bool maxZ, out int pointIndex)
        {
            // When no point qualifies, this sentinel is returned with pointIndex -1.
            Vector3 maxPoint = new Vector3(double.MinValue,0.0d,0.0d);
            pointIndex = -1;

            for (int index = 0; index < poly.Points.Count;index++ )
            {
                if (maxZ && poly.Points[index].z == 0.0d)
                    continue;

                if (maxZ == false && poly.Points[index].z != 0.0d)
                    continue;

                if (maxPoint.x >= poly.Points[index].x)
                    continue;

                maxPoint = new Vector3(poly.Points[index]);
                pointIndex = index;
            }

            return maxPoint;
        }

        public static Vector3 GetMinPointX(Poly3 poly, bool maxZ)
        {
            int dummy;
            return GetMinPointX(poly, maxZ, out dummy);
        }


        /// <summary>
        /// Mirrors GetMaxPointX, using the same z filter. The smallest x wins, and the first of
        /// several equal x values is kept. When no point qualifies, the result is
        /// (double.MaxValue,0,0) with pointIndex -1.
        /// </summary>
        public static Vector3 GetMinPointX(Poly3 poly, bool maxZ, out int pointIndex)
        {
            Vector3 minPoint = new Vector3(double.MaxValue, 0.0d, 0.0d);
            pointIndex = -1;

            for (int index = 0; index < poly.Points.Count; index++)
            {
                if (maxZ && poly.Points[index].z == 0.0d)
                    continue;

                if (maxZ == false && poly.Points[index].z != 0.0d)
                    continue;

                if (minPoint.x <= poly.Points[index].x)
                    continue;

                minPoint = new Vector3(poly.Points[index]);
                pointIndex = index;
            }

            return minPoint;
        }

        /// <summary>
        /// Only points whose z is at least the z of poly.GetPointMax(Z) take part. Among them, minX
        /// chooses the smallest x, otherwise the largest, and the first of several equal x values
        /// is kept. When no point qualifies, the x sentinel comes back with pointIndex -1.
        /// </summary>
        public static Vector3 GetMaxPointZ(Poly3 poly, bool minX, out int pointIndex)
        {
            double maxZ = poly.GetPointMax(Util.AxisType.Z).z;
            Vector3 maxPoint = new Vector3(minX == true ? double.MaxValue : double.MinValue,0.0d,0.0d);
            pointIndex = -1;

            for (int index = 0; index < poly.Points.Count; index++)
            {
                if (poly.Points[index].z < maxZ)
                    continue;

                if (minX == true && maxPoint.x <= poly.Points[index].x)
                    continue;

                if (minX == false && maxPoint.x >= poly.Points[index].x)
                    continue;

                maxPoint = new Vector3(poly.Points[index]);
                pointIndex = index;
            }

            return maxPoint;
        }

        /// <summary>
        /// Returns a new Poly3 whose points are built from the source points, starting at index.
        /// For A,B,C,D with index 2, forward gives C,D,A,B and backward gives C,B,A,D.
        /// </summary>
        public static Poly3 SortPoly(Poly3 poly3,int index,bool forward)
        {
            Poly3 poly = new Poly3();

            if (forward == true)
            {
                for (int i = index; i < poly3.Points.Count; i++)
                {
                    poly.Points.Add(new Vector3(poly3.Points[i]));
                }

                for (int i = 0; i < index; i++)
                {
                    poly.Points.Add(new Vector3(poly3.Points[i]));
                }
            }

            if (forward == false)
            {
                // Walks down from index to point 0, then from the last point down to index+1, so
                // the order is reversed but still a closed cycle.
                for (int i = index; i >= 0; i--)
                {
                    poly.Points.Add(new Vector3(poly3.Points[i]));
                }

                for (int i = poly3.Points.Count - 1; i > index; i--)
                {
                    poly.Points.Add(new Vector3(poly3.Points[i]));
                }
            }

            // If the two counts differ, an InvalidPolygonException is thrown. This happens, for
            // example, with a negative index in forward mode, where only the points from 0 upward
            // are copied.
            if (poly.PointCount != poly3.PointCount)
                throw new InvalidPolygonException("Number of points is not equal");


            return poly;
        }

        /// <summary>
        /// Forwards to the three-argument GetMaxPointZ and discards the point index.
        /// </summary>
        public static Vector3 GetMaxPointZ(ContourPoly poly, bool b)
        {
            int dummy;
            return GetMaxPointZ(poly, b, out dummy);
        }
    }
}
