/*
 * Builds a room outline from wall polygons. It takes from each polygon the two points lying at its
 * first point's height as a base line, chains those lines end to end, and derives one floor corner
 * per line by offsetting it by the wall depth. Input polygons whose first point lies on a wall
 * start are copied as outer contours. A second copy has the coordinates that match the wall's ends
 * moved onto the matching floor edge, and each pair becomes a WallPoly. All work happens in the
 * constructor; the properties only expose its results.
 */
using System.Collections.Generic;

using CyroLor.SceneObjects;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using WallLine = CyGeometry.Line;

namespace CyroLor.Geo
{
   public class RoomPolygon
   {
      #region Konstruktoren

      /// <summary>
      /// Das ist der Konstruktor für den Raumumfang
      /// </summary>
      /// <param name="polygones">Der angepasste Plan</param>
      /// <param name="depth">Wandstärke</param>
      public RoomPolygon(Poly3List polygones, double depth)
      {
         _depth = depth;

         _wallLines = new List<WallLine>();
         List<WallLine> wallLines = new List<WallLine>();
         List<WallLine> wallLines1 = new List<WallLine>();
         // One WallLine per input polygon, in input order: only points sharing the first point's z
         // are kept, and exactly two of them form the line; any other count adds a WallLine from
         // the parameterless constructor.
         for (int x = 0; x < polygones.Count; x++)
         {
            Poly3 poly31 = new Poly3();
            for (int i = 0; i < polygones[x].Points.Count; i++)
            {
               if (polygones[x].Points[i].z == polygones[x].Points[0].z)
                  poly31.Points.Add(new Vector3(polygones[x].Points[i]));
            }
            WallLine inputLine = new WallLine ();
            if (poly31.Points.Count == 2)
               inputLine = new WallLine(new Vector3(poly31.Points[0]), new Vector3(poly31.Points[1]), false);
            wallLines1.Add(inputLine);
         }


         // Orders the lines into a chain, matching ends exactly (the neighbour search below rounds
         // instead). Example: A (0,0→1,0), C (1,1→0,1), B (1,0→1,1) starts with A, finds no match
         // at C, matches B at the last index, then matches C, giving A, B, C.
         _wallLines.Add(new WallLine(wallLines1[0]));
         wallLines1.RemoveAt(0);
         for (int x = 0; x < wallLines1.Count; x++)
         {
            if (_wallLines[_wallLines.Count-1].p2.x == wallLines1[x].p1.x
                && _wallLines[_wallLines.Count-1].p2.y == wallLines1[x].p1.y)
            {
               _wallLines.Add(wallLines1[x]);
               wallLines1.RemoveAt(x);
               // Setting x to -1 restarts the scan at 0 after the increment, because removal
               // shifts the list; the loop ends once every line has been moved.
               x = -1;
            }
            else if (x == wallLines1.Count - 1)
            {
               // No leftover line continues the chain, so the first leftover is appended anyway
               // and the next run continues from its end; separate runs end up one after another.
               _wallLines.Add(wallLines1[0]);
               wallLines1.RemoveAt(0);
               x = -1;
            }
         }

         _floorPoly = new Poly3();
         for (int x = 0; x < _wallLines.Count; x++)
         {
            WallLine line = _wallLines[x];
            WallLine wallLine0 = null;
            WallLine wallLine1 = null;
            Vector2 newPoint = new Vector2();
            bool bContainerWall = true;
            // Finds neighbours by matching ends rounded to 3 decimals; the diagonal case below
            // uses the neighbour found as LastLine.
            for (int i = 0; i < _wallLines.Count; i++)
            {
               wallLine0 = _wallLines[i==0?_wallLines.Count-1:i-1];
               wallLine1 = _wallLines[i==_wallLines.Count-1?0:i+1];
               if (Util.Round(wallLine0.p2.x, 3) == Util.Round(line.p1.x, 3)
                   && Util.Round(wallLine0.p2.y, 3) == Util.Round(line.p1.y, 3))
               {
                  line.LastLine = wallLine0;
               }
               if (Util.Round(wallLine1.p1.x, 3) == Util.Round(line.p2.x, 3)
                   && Util.Round(wallLine1.p1.y, 3) == Util.Round(line.p2.y, 3))
               {
                  line.NextLine = wallLine1;
               }
            }
            // Without both neighbours, or with a length not above depth (length 0.2, depth 0.2),
            // the line keeps bContainerWall true and newPoint keeps the value from new Vector2().
            if (line.NextLine != null && line.LastLine != null
               && depth < line.Length)
               bContainerWall = false;

            // Corner for Axis.x lines. Example: Down, p1 (2,5), depth 0.2, previous line Right
            // gives (1.8, 4.8); any direction other than Down moves y up by depth instead.
            if (line.Axis == Axis.x)
            {
               if (line.Direction == Direction.Down)
               {
                  if (!bContainerWall)
                  {
                     if (line.LastLine.Direction == Direction.Right)
                     {
                        newPoint.x = line.p1.x-depth;
                     }
                     else
                     {
                        newPoint.x = line.p1.x+depth;
                     }
                     newPoint.y = line.p1.y-depth;
                  }
               }
               else
               {
                  if (!bContainerWall)
                  {
                     if (line.LastLine.Direction == Direction.Down)
                     {
                        newPoint.x = line.p1.x + depth;
                     }
                     else
                     {
                        newPoint.x = line.p1.x - depth;
                     }
                     newPoint.y = line.p1.y + depth;
                  }
               }
            }
            // Corner for Axis.y lines: Right moves x back by depth, Down moves it forward, and y
            // moves up when the previous line runs Right, otherwise down; other directions get no
            // offset here.
            if (line.Axis == Axis.y)
            {
               if (!bContainerWall)
               {
                  if (line.Direction == Direction.Right)
                  {
                     newPoint.x = line.p1.x - depth;
                     if (line.LastLine.Direction == Direction.Right)
                     {
                        newPoint.y = line.p1.y + depth;
                     }
                     else
                     {
                        newPoint.y = line.p1.y - depth;
                     }
                  }
                  else if (line.Direction == Direction.Down)
                  {
                     newPoint.x = line.p1.x + depth;
                     if (line.LastLine.Direction == Direction.Right)
                     {
                        newPoint.y = line.p1.y + depth;
                     }
                     else
                     {
                        newPoint.y = line.p1.y - depth;
                     }
                  }
               }
            }
            // Slanted lines take the meeting point of this line and its previous line after both
            // are shifted; if they do not meet, p1 is shifted by calcPoint(depth) alone.
            if (line.Axis == Axis.xy)
            {
               if (!bContainerWall)
               {
                  Vector2 ip = GetIntersectedPoint(line, line.LastLine);
                  if (ip != null)
                  {
                     newPoint = ip;
                  }
                  else
                  {
                     Vector2 d = line.calcPoint(depth);
                     newPoint = new Vector2(line.p1.x + d.x, line.p1.y + d.y);
                  }
               }
            }
            // One floor point per wall line at z 0, in chain order, so floor point i belongs to
            // wall line i.
            _floorPoly.Points.Add(new Vector3(newPoint.x, newPoint.y, 0));
         }

         List<ContourPoly> contourPoly = new List<ContourPoly>();
         Poly3 poly32 = new Poly3();
         // For each wall line in chain order, the first input polygon whose first point equals the
         // line's start in x and y is copied; a line with no such polygon adds no contour.
         for (int x = 0; x < _wallLines.Count; x++)
         {
            poly32.Points.Add(new Vector3(_wallLines[x].p1.x, _wallLines[x].p1.y, 0));
            for (int i = 0; i < polygones.Count; i++)
            {
               if (_wallLines[x].p1.x == polygones[i].Points[0].x && 
                  _wallLines[x].p1.y == polygones[i].Points[0].y)
               {
                  contourPoly.Add(new ContourPoly());
                  for (int z = 0; z < polygones[i].Points.Count; z++)
                  {
                     contourPoly[contourPoly.Count - 1].Points.Add(new Vector3(polygones[i][z]));
                  }
                  // This copy is shrunk by modifyDepth(-0.005) and then thrown away; contourPoly is left
                  // unchanged.
                  ContourPoly c = new ContourPoly(contourPoly[contourPoly.Count - 1].Points);
                  c.modifyDepth(-0.005);
                  break;
               }
            }
         }

         List<ContourPoly> contourPoly3 = new List<ContourPoly>();

         for (int i = 0; i < contourPoly.Count; i++)
         {
            contourPoly3.Add(new ContourPoly());
            // Floor edge i runs from floor point i to the next one, wrapping to point 0 when i is
            // polygones.Count - 1.
            WallLine line = new WallLine(_floorPoly.Points[i], _floorPoly[(i < polygones.Count - 1) ? i + 1 : 0], false);
            wallLines.Add(line);
            for (int j = 0; j < contourPoly[i].PointCount; j++)
            {
               contourPoly3[i].Points.Add(new Vector3(contourPoly[i][j]));
            }

            // Coordinates equal to a wall end are moved to the floor edge, z untouched. Example:
            // wall (0,0→4,0), floor edge (0.2,0.2→3.8,0.2): point (4,0,h) becomes (3.8,0.2,h). The
            // checks run in sequence, so a value just replaced can still match the p2 test.
            for (int t = 0; t < contourPoly[i].PointCount;t++ )
            {
               if (contourPoly3[i].Points[t][0] == _wallLines[i].p1.x)
               {
                  contourPoly3[i].Points[t][0] = line.p1.x;
               }
               if (contourPoly3[i].Points[t][0] == _wallLines[i].p2.x)
               {
                  contourPoly3[i].Points[t][0] = line.p2.x;
               }
               if (contourPoly3[i].Points[t][1] == _wallLines[i].p1.y)
               {
                  contourPoly3[i].Points[t][1] = line.p1.y;
               }
               if (contourPoly3[i].Points[t][1] == _wallLines[i].p2.y)
               {
                  contourPoly3[i].Points[t][1] = line.p2.y;
               }
            }
         }   

         _wallPolys = new List<WallPoly>();
         for (int i = 0; i < contourPoly.Count; i++)
         {
            // Angle 90 when floor edge i lies on Axis.y, otherwise 0.
            double winkel =(wallLines[i].Axis==Axis.y?90:0);
            WallPoly wp = new WallPoly(contourPoly[i], (contourPoly3.Count == 0 ? contourPoly[i] : contourPoly3[i]), winkel);
            _wallPolys.Add(wp);
         }
      }
      #endregion

      #region Datenfelder
      /// <summary>
      /// Wall base lines in chain order, with LastLine and NextLine set where a neighbour was
      /// found.
      /// </summary>
      List<WallLine> _wallLines;
      List<WallPoly> _wallPolys;
      readonly double _depth;
      Poly3 _floorPoly;
      #endregion

      #region Eigenschaften
      public List<WallPoly> Walls
      {
         get { return _wallPolys; }
      }

      internal Poly3 FloorPoly
      {
         get {return _floorPoly;}
      }

      /// <summary>
      /// Counts wall lines, which can exceed Walls.Count when some lines got no contour.
      /// </summary>
      internal int WallsCount
      {
         get { return _wallLines.Count; }
      }
      #endregion

      #region Hilfsmethoden
      /// <summary>
      /// Shifts both lines by calcPoint(_depth) and returns where the shifted lines meet, or null
      /// when they do not.
      /// </summary>
      Vector2 GetIntersectedPoint(WallLine line1, WallLine line2)
      {

         Vector2 offset = line1.calcPoint(_depth);
         Vector2 p1 = new Vector2(line1.p1.x + offset.x, line1.p1.y + offset.y);
         Vector2 p2 = new Vector2(line1.p2.x + offset.x, line1.p2.y + offset.y);
         WallLine wl1StraitLine = new WallLine(p1, p2, false);

         offset = line2.calcPoint(_depth);
         Vector2 p3 = new Vector2(line2.p1.x + offset.x, line2.p1.y + offset.y);
         Vector2 p4 = new Vector2(line2.p2.x + offset.x, line2.p2.y + offset.y);
         WallLine wl2StraitLine = new WallLine(p3, p4, false);

         IntersectionResult ir = wl1StraitLine.Intersection(wl2StraitLine);

         if (ir.IsIntersecting == false)
            return null;

         // Only x and y of the meeting point are kept.
         return new Vector2(ir.Intersection3.x, ir.Intersection3.y);

      }
      #endregion

      #region Eigenschaften
      public double Depth
      {
         get { return _depth; }
      }
      #endregion
   }
}
