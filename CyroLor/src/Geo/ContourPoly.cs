/*
 * Holds a 3D polygon whose coordinates are rounded to four decimals and flattens it into a 2D
 * polygon that starts at (0,0). To2DPoly chooses how. If every point shares one x, y or z value,
 * it projects onto the other two axes. If every z change happens at a fixed x,y, it unfolds the
 * edges into horizontal and vertical runs. Otherwise To2DPolyAlternative keeps each point's x,y
 * offset from the first point. CyGeometry.Line supplies the edge classification and lengths, and
 * minHeight gives the lowest z used by the alternative flattening and by modifyDepth.
 */
using System;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using CyGeometry;
using CyroLor.SceneObjects ;
using Brivelin.CyMath;

namespace CyroLor.Geo
{
    public class ContourPoly : Poly3
    {
        internal ContourPoly(Vector3List list) : base(list)
        {
            // Rounds after the base constructor has filled Points, so the stored points are the
            // rounded ones.
            RoundPoints();
        }

        public ContourPoly()
        {
        }

        /// <summary>
        /// Each source point is copied into a new Vector3 before rounding. Rounding runs after
        /// every add, but the end result is the same as rounding all points once.
        /// </summary>
        public ContourPoly(Poly3 poly)
        {
            foreach (Vector3 v in poly.Points)
            {
                Points.Add(new Vector3(v));
                RoundPoints();
            }
        }

        internal Brivelin.CyMath.Geo2D.Poly2 To2DPoly()
        {
            // Each flag stays true only if that coordinate matches the first point's across all
            // points.
            Boolean xEqual = true, yEqual = true, zEqual = true;

            // For an empty polygon the loop does not run, so zEqual stays true and the result is
            // just (0,0).
            for (int i = 0; i < Points.Count; i++)
            {
                if (Points[i][2] != Points[0][2])
                {
                    zEqual = false;
                }
                if (Points[i][1] != Points[0][1])
                {
                    yEqual = false;
                }
                if (Points[i][0] != Points[0][0])
                {
                    xEqual = false;
                }
            }

            //Points are equal on 2D
            Brivelin.CyMath.Geo2D.Poly2 newPoly2 = new Brivelin.CyMath.Geo2D.Poly2();

            newPoly2.Points.Add(new Vector2(0, 0));

            // Coordinates become offsets from the first point. Example: (5,5,2),(8,5,2),(8,9,2)
            // gives (0,0),(3,0),(3,4).
            if (zEqual)
            {
                for (int i = 1; i < Points.Count; i++)
                {
                    newPoly2.Points.Add(new Vector2(Points[i][0] - Points[0][0], Points[i][1] - Points[0][1]));
                }
                return newPoly2;
            }
            else if (yEqual)
            {
                for (int i = 1; i < Points.Count; i++)
                {
                    newPoly2.Points.Add(new Vector2(Points[i][0] - Points[0][0], Points[i][2] - Points[0][2]));
                }
                return newPoly2;
            }
            else if (xEqual)
            {
                for (int i = 1; i < Points.Count; i++)
                {
                    newPoly2.Points.Add(new Vector2(Points[i][1] - Points[0][1], Points[i][2] - Points[0][2]));
                }
                return newPoly2;
            }
            else
            {
                bool contourNotOnOnePlane = false;

                // Flags any edge that changes z and also moves in x or y, meaning it is neither a
                // vertical nor a horizontal run.
                for (int i = 0; i < Points.Count; i++)
                {
                    // For i = 0 the first point is compared with itself, which never sets the
                    // flag.
                    int last = (i > 0) ? i - 1 : 0;

                    if (Points[last][2] != Points[i][2])
                    {
                        if (Points[last][0] != Points[i][0] || Points[last][1] != Points[i][1])
                            contourNotOnOnePlane = true;
                    }
                }

                if(contourNotOnOnePlane)
                   return To2DPolyAlternative();


                // Unfolds the contour: each vertical edge (Axis.z) adds its Length upward from the
                // previous 2D point, and every other edge adds its Length to the right. For
                // example, a wall contour becomes a rectangle whose width is the total run along
                // the floor.
                for (int i = 1; i < Points.Count; i++)
                {
                    CyGeometry.Line l = new CyGeometry.Line(new Vector3(Points[i - 1]), new Vector3(Points[i]), true);
                    if (l.Axis == Axis.z)
                    {
                        newPoly2.Points.Add(new Vector2(newPoly2.Points[i - 1].x, newPoly2[i - 1].y + l.Length));
                    }
                    else
                    {
                        newPoly2.Points.Add(new Vector2(newPoly2.Points[i - 1].x + l.Length, newPoly2.Points[i - 1].y));
                    }
                }
                return newPoly2;
            }            
        }

        internal Brivelin.CyMath.Geo2D.Poly2 To2DPolyAlternative()
        {
            // Works on copies of the points, so the z shift below leaves this polygon unchanged.
            Poly3 temp = new Poly3();
            for (int i = 0; i < Points.Count; i++)
            {
                temp.Points.Add(new Vector3(Points[i]));
            }

            // Shifts heights so the lowest point sits at z = 0, e.g. z values 3,5 become 0,2.
            double min = minHeight(temp);
            for (int i = 0; i < temp.PointCount; i++)
            {
                temp[i][2] -= min;         
            }

            Brivelin.CyMath.Geo2D.Poly2 newPoly2 = new Brivelin.CyMath.Geo2D.Poly2();

            newPoly2.Points.Add(new Vector2(0, 0));

            // Both branches produce the point's x,y offset from the first point, so z never
            // reaches the 2D result.
            for (int i = 1; i < temp.PointCount; i++)
            {
                Vector2 c = new Vector2();

                int last = (i > 0) ? i - 1 : 0;

                if (temp[last][2] != temp[i][2])
                {
                    Line l = new Line(temp[last], temp[i], true);
                    double x = temp[i][0] - temp[0][0];
                    double y =  temp[i][1] - temp[0][1];

                    c = new Vector2(x, y);
                }
                else
                {
                     double x = temp[i][0] - temp[0][0];
                     double y =  temp[i][1] - temp[0][1];

                     c = new Vector2(x, y);
                }

                newPoly2.Points.Add(c);
                
            }

            // Compares the first and last point with z ignored. If they differ only in y, the
            // contour runs along y.
            Line newLine = new Line(new Vector3(Points[0]), new Vector3(Points[Points.Count - 1]), false);

            // Swaps x and y so the run lies along the 2D x axis. Example: offsets (0,0),(0,5)
            // become (0,0),(5,0).
            if (newLine.Axis == Axis.y)
            {
                Brivelin.CyMath.Geo2D.Poly2 newPoly3 = new Brivelin.CyMath.Geo2D.Poly2();
                for (int i = 0; i < newPoly2.PointCount; i++)
                {
                    newPoly3.Points.Add(new Vector2(newPoly2[i].y, newPoly2[i].x));
                }
                return newPoly3;
            }

            return newPoly2;
        }

        /// <summary>
        /// Returns the smallest z, starting from 99999, so an empty polygon, or one whose z values
        /// are all at least 99999, yields 99999.
        /// </summary>
        private static double minHeight(Poly3 p)
        {
            double min = 99999;
            for (int i = 0; i < p.Points.Count; i++)
			{
			    if (p.Points[i][2] < min)
	            {
		             min = p.Points[i][2];
	            }
			}

            return min;
        }
        /// <summary>
        /// Lifts every point above the lowest z by depth, and points at the minimum stay put.
        /// Example: z 0,0,2,2 with depth 3 becomes 0,0,5,5.
        /// </summary>
        internal void modifyDepth(double depth)
        {
            // Used only to find the minimum, which is fixed before any point changes.
            Poly3 newPoly3 = new Poly3(this.Points);

            double min = minHeight(newPoly3);
            for (int i = 0; i < this.Points.Count; i++)
            {
                if (this.Points[i][2] != min)
                {
                    this.Points[i][2] += depth;
                }
            }
        }


        /// <summary>
        /// Changes the point objects in place instead of replacing them in Points.
        /// </summary>
        private void RoundPoints()
        {
            foreach (Vector3 v in this.Points)
            {
                v.x = Util.Round(v.x, 4);
                v.y = Util.Round(v.y, 4);
                v.z = Util.Round(v.z, 4);
            }
        }

        /// <summary>
        /// Returns the base Poly3 result unchanged.
        /// </summary>
        public bool IsRectangle
        {
            get
            {
                return base.IsRectangle;
            }
        }

    }
}
