/*
 * Builds the faces of one wall from its outer and inner contour polygons and a z rotation in
 * degrees. The constructor derives the bottom lines, a four-point floor outline, a top face, both
 * end faces and unrolled 2D profiles. Rectangular walls with equal top heights get a top lifted
 * from the outline. All others go through CalculateNonRectangularWall, which works on unrotated
 * copies and may split a gable top into pieces. The accessors and GetContourPolys then read these
 * stored results.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyMath;
using WallLine = CyGeometry.Line;

namespace CyroLor.Geo
{
	/// <summary>
	/// Beschreibt Wandelement
	/// </summary>
	public class WallPoly 
	{
		readonly ContourPoly outerPoly;
		readonly WallLine outerLine;
		readonly WallLine innerLine;
		readonly ContourPoly innerPoly = new ContourPoly ();
		/// <summary>
		/// Top face; the rectangular branch replaces this object, while CalculateNonRectangularWall
		/// appends to the one created here.
		/// </summary>
		ContourPoly upperPoly = new ContourPoly ();
		/// <summary>
		/// Floor outline of four points; the inner points take the outer face's lowest z.
		/// </summary>
		readonly ContourPoly surroundPoly;
		/// <summary>
		/// Index 0 holds the outer face profile and index 1 the inner one, each as (distance from
		/// the face's first point, z).
		/// </summary>
		readonly Poly2List polyList;
		readonly double depth;
		readonly double rotation;
		Poly3 leftPoly;
		Poly3 rightPoly;
		/// <summary>
		/// Stays null for walls that take the rectangular branch.
		/// </summary>
		List<ContourPoly> upperPolys;

		/// <summary>
		/// Takes the thickness across the wall's axis from the two faces' first points: for an
		/// x-axis wall with outer y 0 and inner y 0.24 it is 0.24, and for axes other than x and y
		/// it stays 0.
		/// </summary>
		public WallPoly (ContourPoly outerPoly, ContourPoly innerPoly, double rotation)
			: this (outerPoly, innerPoly, 0, rotation) {
			if (outerLine.Axis == SceneObjects.Axis.x)
				depth = innerPoly[0][1] - outerPoly[0][1];
			if (outerLine.Axis == SceneObjects.Axis.y)
				depth = innerPoly[0][0] - outerPoly[0][0];
		}

		public WallPoly (ContourPoly outerPoly, ContourPoly innerPoly, double depth, double rotation) {
			this.depth = depth;
			this.rotation = rotation;
			// Rounded lowest and highest z of the outer face; walltop becomes the z of the flat
			// top.
			double height = Globals.Round4(outerPoly.GetPointMin (Util.AxisType.z).z);
			double walltop = Globals.Round4(outerPoly.GetPointMax (Util.AxisType.z).z);
			outerLine = GetLine(outerPoly);
			innerLine = GetLine(innerPoly);
			surroundPoly = new ContourPoly();
			this.outerPoly = outerPoly;
			outerPoly.Winding = WindingRule.CW;
			this.innerPoly = innerPoly;
			outerPoly.Rotate (Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));
			PolyTools.IsGableJambWall (PolyTools.Poly3ToPoly2 (outerPoly, Vector3.unitY));
			outerPoly.Rotate (Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));

			surroundPoly.Points.Add (new Vector3 (outerLine.p1));
			surroundPoly.Points.Add (new Vector3 (outerLine.p2));
			// Inner p1 goes third only when the inner line runs the other way, which keeps
			// surround index 3 beside outer p1 and index 2 beside outer p2, as the end faces below
			// rely on.
			if (innerLine.Direction != outerLine.Direction) {
				surroundPoly.Points.Add (new Vector3(innerLine.p1.x, innerLine.p1.y, height));
				surroundPoly.Points.Add (new Vector3(innerLine.p2.x, innerLine.p2.y, height));
			} else {
				surroundPoly.Points.Add (new Vector3(innerLine.p2.x, innerLine.p2.y, height));
				surroundPoly.Points.Add (new Vector3(innerLine.p1.x, innerLine.p1.y, height));
			}
			outerPoly.Closed = true;
			
			// Simple case: both faces are rectangles with the same top z after rounding to four
			// decimals.
			if (PolyTools.IsRectangle (outerPoly) && PolyTools.IsRectangle (innerPoly)&& Globals.Round4(outerPoly.GetPointMax(Util.AxisType.z).z)==Globals.Round4(innerPoly.GetPointMax(Util.AxisType.z).z)) {
				upperPoly = new ContourPoly ();
				foreach (Vector3 surroundPoint in surroundPoly.Points){
					upperPoly.Points.Add(new Vector3(surroundPoint.x, surroundPoint.y, walltop));
				}
				// End face at outer p1, built from surround points 0 and 3 and their lifted
				// copies; the right face uses indices 1 and 2 the same way.
				leftPoly = new Poly3 ();
				leftPoly.Points.Add(new Vector3(surroundPoly.Points[0]));
				leftPoly.Points.Add(new Vector3(surroundPoly.Points[3]));
				leftPoly.Points.Add(new Vector3(upperPoly.Points[3]));
				leftPoly.Points.Add(new Vector3(upperPoly.Points[0]));
				
				rightPoly = new Poly3 ();
				rightPoly.Points.Add(new Vector3(surroundPoly.Points[1]));
				rightPoly.Points.Add(new Vector3(surroundPoly.Points[2]));
				rightPoly.Points.Add(new Vector3(upperPoly.Points[2]));
				rightPoly.Points.Add(new Vector3(upperPoly.Points[1]));
			} else {
				CalculateNonRectangularWall();
			}

			// Each unrolled profile starts with the origin for the face's first point; every other
			// point adds the length of the line from that first point, paired with the point's own
			// z.
			int pointCount = outerPoly.Points.Count;
			polyList = new Poly2List ();
			polyList.Add (new Poly2());
			polyList[0].Points.Add (new Vector2 (0, 0));
			polyList.Add (new Poly2());
			polyList[1].Points.Add (new Vector2 (0, 0));
			Vector3 startPoint = new Vector3(outerPoly[0]);
			WallLine line;
			for(int i = 1; i < pointCount; i++) {
				line = new WallLine(new Vector3(outerPoly[i]) , startPoint, false);
				polyList[0].Points.Add (new Vector2 (line.Length, outerPoly[i].z));
			}
			if (innerPoly != null) {
				pointCount = innerPoly.PointCount;
				startPoint = new Vector3(innerPoly[0]);
				for(int i = 1; i < pointCount; i++) {
					line = new WallLine(new Vector3(innerPoly[i]) , startPoint , false);
					polyList[1].Points.Add (new Vector2 (line.Length, innerPoly[i].z));
				}
			}
		}

		internal SceneObjects.Axis Axis {
			get { return outerLine.Axis; }
		}

		internal Direction Direction {
			get { return outerLine.Direction; }
		}

        /// <summary>
        /// Returns outer, inner, floor outline, top, left end and right end in that order. Except
        /// for the reversed copies of outer and outline made when reverted is true, these are the
        /// field objects themselves, so changes by the caller reach this wall; the end faces are
        /// wrapped anew on each call.
        /// </summary>
        internal List<ContourPoly> GetContourPolys(bool reverted)
        {
			ContourPoly outer = new ContourPoly();
			ContourPoly upper = new ContourPoly();
			if (reverted) {
				for (int i = outerPoly.PointCount - 1; i >= 0; i--) {
					outer.Points.Add (outerPoly[i]);
				}
				for (int i = surroundPoly.PointCount - 1; i >= 0; i--) {
					upper.Points.Add (surroundPoly[i]);
				}
			} else {
				outer = outerPoly;
				upper = surroundPoly;
			}

			List<ContourPoly> returnList = new List<ContourPoly>();
			returnList.Add(outer);
			returnList.Add(innerPoly);
			returnList.Add(upper);
			returnList.Add(upperPoly);
			returnList.Add(new ContourPoly(leftPoly));
			returnList.Add(new ContourPoly(rightPoly));
			return (returnList);
        }

        internal Poly2 GetPoly2(bool outer)
        {
			if (!outer)
				return (polyList[1]);
			return (polyList[0]);
		}

		internal double Depth {
			get { return depth; }
		}

		
		internal Vector3 GetSize () {
			// Null when there is no inner outline. Along the wall the size is taken from the inner
			// face, across it from the distance between the two faces' first points, and the height
			// from its lowest and highest points.
			if (innerPoly == null)
				return null;

			Vector3 s = new Vector3 ();
			if (outerLine.Axis == SceneObjects.Axis.x) {
				s.x = GetPolySize (innerPoly, 0);
				s.y = Util.Abs (innerPoly[0][1] - outerPoly[0][1]);
			}
			else {
				s.x = Util.Abs (innerPoly[0][0] - outerPoly[0][0]);
				s.y = GetPolySize (innerPoly, 1);
			}
			s.z = innerPoly.GetPointMax (Util.AxisType.z).z - innerPoly.GetPointMin (Util.AxisType.z).z;
			
			return s;
		}
		
		public void Rotate (Vector3 center, Vector3 axis, float rotation) {
		}

		#region property

		internal WallLine OuterLine {
			get { return outerLine; }
		}
		internal WallLine InnerLine {
			get { return innerLine; }
		}
		internal ContourPoly OuterPoly {
			get { return outerPoly; }
		}
		internal ContourPoly InnerPoly {
			get { return innerPoly; }
		}

		internal List<ContourPoly> UpperPolys {
			get { return upperPolys; }
		}
		#endregion

		/// <summary>
		/// Returns the line in the middle of thickness of the wall.
		/// </summary>
		/// <returns>Returns null if no line can be calculated, because one line is missing.</returns>
		public Line3 GetCenterLine () {
			Line3 line = outerLine.CreateParallel (-Util.Abs (Depth / 2));
			Poly3 p = new Poly3();
			p.Points.Add(OuterLine.p1);
			p.Points.Add(OuterLine.p2);
			p.Points.Add(InnerLine.p2);
			p.Points.Add(InnerLine.p1);
			Vector3 vec = p.GetCenter();
			
			// Ending the centre line where the offset line meets the lines joining outer to inner
			// ends handles slanted wall ends; for outer (0,0)-(4,0), inner (0,0.2)-(4,0.2) and an
			// offset line at y 0.1, the ends are (0,0.1) and (4,0.1).
			WallLine parallel = new WallLine(line.p1, line.p2, true);
			WallLine outline1 = new WallLine(OuterLine.p1, InnerLine.p1, true);
			WallLine outline2 = new WallLine(OuterLine.p2, InnerLine.p2, true);

			Vector3 point1 = parallel.Intersection(outline1).Intersection3 ;
			Vector3 point2 = parallel.Intersection(outline2).Intersection3 ;
			// If either intersection is null the result is null; otherwise both ends are flattened
			// to z 0.
			if (point1 != null && point2 != null)
				return new Line3 (new Vector3 (point1.x, point1.y, 0),
				                  new Vector3 (point2.x, point2.y, 0));
			return null;
		}

		/// <summary>
		/// Measures in the polygon's own plane frame and transforms it back, so the passed polygon
		/// is changed in the meantime; the starting bounds are 9999 and -9999, so an empty polygon
		/// yields -19998.
		/// </summary>
		private static double GetPolySize (ContourPoly poly, int axis) {
			Matrix4 matrix = poly.GetPolygonPlane().CreateInverseMatrix ();
			poly.Transform (matrix);
			double min = 9999, max = -9999;
			for (int i = 0; i < poly.PointCount; i++) {
				min = min > poly.Points[i][axis] ? poly.Points[i][axis] : min;
				max = max < poly.Points[i][axis] ? poly.Points[i][axis] : max;
			}
			poly.Transform (matrix.Inverse());
			return max - min;
		}

		/// <summary>
		/// Keeps only the points at the polygon's lowest z, all rounded to four decimals, and joins
		/// the first two that RemoveUnnecessaryPoints leaves. A face
		/// (0,0,0),(4,0,0),(4,0,2.5),(0,0,2.5) gives bottom points (0,0) and (4,0), and, if both
		/// remain, the line (0,0,0) to (4,0,0).
		/// </summary>
		private WallLine GetLine(ContourPoly cp) {
			double height = Util.Round(cp.GetPointMin (Util.AxisType.z).z, 4);
			Poly2 p2 = new Poly2 ();
			foreach (Vector3 point in cp.Points) {
				if(Util.Round(point.z,4) == height) {
					p2.Points.Add(new Vector2(Util.Round(point.x,4), Util.Round(point.y,4)));
				}
			}
			p2.RemoveUnnecessaryPoints();
			return new WallLine(new Vector3(p2.Points[0].x, p2.Points[0].y, height),new Vector3(p2.Points[1].x, p2.Points[1].y, height), true);
		}
		
		private void CalculateNonRectangularWall () {
			// we asume that the outerpoly is clockwise.
			// inconsitent results with innerpoly (window!)
			Poly3 op = new Poly3(outerPoly.Points.Clone() as Vector3List);
			// Works on rounded copies turned by -rotation, so that min and max x and the gable
			// test below run in an unrotated frame.
			op.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));
			op.Winding = WindingRule.CCW;
			Globals.Round4(op);
			Poly3 ip = new Poly3(innerPoly.Points.Clone() as Vector3List);
			ip.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));
			Globals.Round4(ip);
			ip.Winding = WindingRule.CCW;
			int outerxmin;
			int innerxmin;
			// If the point after the inner copy's minimum, or the point before the outer copy's
			// minimum, lies at z 0, that copy is reverted and searched again, which changes the
			// order in which the loops below add its points.
			Vector3 outerPoint = PolyTools.GetMinPointX(ip, true, out innerxmin);
			Vector3 innerPoint = ip.Points[innerxmin == ip.PointCount - 1 ? 0 :innerxmin + 1];
			if (innerPoint.z == 0) {
				ip.Revert ();
				outerPoint = PolyTools.GetMinPointX (ip, true, out innerxmin);
			}
			
			Vector3 outerPoint2 = PolyTools.GetMinPointX(op, true, out outerxmin);
			innerPoint = op.Points[outerxmin == 0 ? op.PointCount - 1 : outerxmin - 1];
			if (innerPoint.z == 0) {
				op.Revert ();
				outerPoint2 = PolyTools.GetMinPointX (op, true, out outerxmin);
			}
			upperPoly.Points.Add(new Vector3(outerPoint));
			upperPoly.Points.Add(new Vector3(outerPoint2));
			int outer2xmax ;
			PolyTools.GetMaxPointX(op, true, out outer2xmax);
			// These loops walk each copy downward from just before its minimum, wrapping past
			// index 0, and add only points whose z is not 0; outer points come first, then inner
			// ones.
			for (int i = outerxmin - 1 ; i >= 0  ; i--) {
				Vector3 point = op.Points[i];
				if (point.z != 0)
					upperPoly.Points.Add(new Vector3(point));
			}
			
			for (int i = op.PointCount - 1 ; i > outerxmin ; i--) {
				Vector3 point = op.Points[i];
				if (point.z != 0) 
					upperPoly.Points.Add(new Vector3(point));
			}
			for (int i = innerxmin - 1 ; i >= 0  ; i--) {
				Vector3 point = ip.Points[i];
				if (point.z != 0) 
					upperPoly.Points.Add(new Vector3(point));
			}
			for (int i = ip.PointCount - 1 ; i > innerxmin ; i--) {
				Vector3 point = ip.Points[i];
				if (point.z != 0) 
					upperPoly.Points.Add(new Vector3(point));
			}

			upperPoly.Closed = true;
			
			// The end faces take the minimum or maximum x points of both copies for each flag
			// value, then are turned back by rotation.
			leftPoly = new Poly3 ();
			leftPoly.Points.Add(PolyTools.GetMinPointX (op, false));
			leftPoly.Points.Add(PolyTools.GetMinPointX (ip, false));
			leftPoly.Points.Add(PolyTools.GetMinPointX (ip, true));
			leftPoly.Points.Add(PolyTools.GetMinPointX (op, true));
			leftPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
			
			rightPoly = new Poly3 ();
			rightPoly.Points.Add(PolyTools.GetMaxPointX (op, false));
			rightPoly.Points.Add(PolyTools.GetMaxPointX (ip, false));
			rightPoly.Points.Add(PolyTools.GetMaxPointX (ip, true));
			rightPoly.Points.Add(PolyTools.GetMaxPointX (op, true));
			rightPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
			
			upperPoly.Closed = true;
			
			upperPolys = new List<ContourPoly>();
			bool isGable = false;
			// Scanning from index 1, a point whose x differs from point 1's and which lies lower
			// than its predecessor marks a top that falls again, which is treated as a gable.
			for (int i = 1 ; i < upperPoly.PointCount ; i++) {
				if (upperPoly.Points[i].x != upperPoly.Points[1].x &&
				    upperPoly.Points[i].z < upperPoly.Points[i-1].z) {
					// gable where upperpolys exist
					isGable = true;
					break;
				}
			}
			// to avoid rounding errors ...
			upperPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
			// A gable top with more than five points is cut into pieces that pair points taken
			// forward from index 2 with points taken backward from the end. With 7 points the
			// pieces are [6,2,1,0] and [5,3,2,6], and since 3.5 exceeds 3 a triangle [4,3,5]
			// follows; with 8 points they are [7,2,1,0], [6,3,2,7] and [5,4,3,6], with no
			// triangle.
			if (isGable && upperPoly.PointCount > 5){
				int lastpos = upperPoly.PointCount - 1;
				ContourPoly cp = new ContourPoly();
				cp.Points.Add(new Vector3(upperPoly.Points[lastpos--]));
				cp.Points.Add(new Vector3(upperPoly.Points[2]));
				cp.Points.Add(new Vector3(upperPoly.Points[1]));
				cp.Points.Add(new Vector3(upperPoly.Points[0]));
				upperPolys.Add(cp);
				for (int i = 3; i < lastpos; i++) {
					cp = new ContourPoly();
					cp.Points.Add(new Vector3(upperPoly.Points[lastpos--]));
					cp.Points.Add(new Vector3(upperPoly.Points[i]));
					cp.Points.Add(new Vector3(upperPolys[upperPolys.Count-1].Points[1]));
					cp.Points.Add(new Vector3(upperPolys[upperPolys.Count-1].Points[0]));
					upperPolys.Add(cp);
				}
				if (upperPoly.Points.Count / 2.0  > upperPolys.Count + 1) {
					cp = new ContourPoly();
					cp.Points.Add(new Vector3(upperPoly.Points[lastpos]));
					cp.Points.Add(new Vector3(upperPolys[upperPolys.Count-1].Points[1]));
					cp.Points.Add(new Vector3(upperPolys[upperPolys.Count-1].Points[0]));
					upperPolys.Add(cp);
				}
				// The pieces stand in for the whole top, so upperPolys then does not contain
				// upperPoly itself.
				return;
			}

			upperPolys.Add(upperPoly);
		}
		
		/// <summary>
		/// Returns a copy whose point order starts at the minimum-x point, or at the first point
		/// sharing that x with a smaller y if one exists, and continues around to the point before
		/// it, wound CCW.
		/// </summary>
		private Poly3 ShiftMinPointX (Poly3 poly) {
		 	int pos;
			Vector3 mmx, mmy;
			mmy = poly.GetPointMax (Util.AxisType.y);
			mmx = poly.GetPointMin (Util.AxisType.x);
			foreach (Vector3 v in poly.Points) {
				if (v.x == mmx.x && v.y < mmx.y) {
					mmx = v;
					break;
				}
			}
			pos = poly.Points.IndexOf (mmx);
			Poly3 pnew = new Poly3 ();
			for (int i = pos; i < poly.PointCount; i++) {
				pnew.Points.Add(new Vector3(poly.Points[i]));
			}
			for (int i = 0; i < pos; i++) {
				pnew.Points.Add(new Vector3(poly.Points[i]));
			}
			pnew.Winding = WindingRule.CCW;
			return pnew;
		}
		
		/// <summary>
		/// Turns a copy of the polygon by rotation as passed, without unit conversion, and finds
		/// the index of its smallest x, preferring the lower z when x matches to four decimals; the
		/// point at that index is returned from the unturned polygon.
		/// </summary>
		private static Vector3 GetMaxPointX (Poly3 poly, double rotation) {
			int j = 0;
			Poly3 p = new Poly3(poly);
			p.Rotate (Vector3.zeroVector, Vector3.unitZ, rotation);
			
			Vector3 min = new Vector3 (p.Points[0]);
			for (int i = 0; i < p.PointCount; i++) {
				if (p.Points[i].x < min.x) {
					min = new Vector3 (p.Points[i]);
					j = i;
				}
				else if (Util.Round (p.Points[i].x, 4) == Util.Round (min.x, 4) && p.Points[i].z < min.z) {
					min = new Vector3 (p.Points[i]);
					j = i;
				}
			}
			return new Vector3 (poly[j]);
		}

	}
}
