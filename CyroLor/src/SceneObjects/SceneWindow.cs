/*
 * Models a window or door opening that belongs to a parent SceneWall and is kept as a movable
 * scene object constrained to that wall. The constructor classifies the opening from its url,
 * turns it to match the wall and builds an outer and an inner face polygon, and SetPolys rebuilds
 * both polygons from the object's world bounds after resizing. Moves go through MoveWindow,
 * ProofWinPosition and IsPointInWall, which compare the window with the wall's polygons or world
 * extents and clamp it or push it back inside. WriteData and ReadData share one section order
 * (WINDEF fields, outer points, inner points), and the reader depends on that order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Brivelin.Preview;
using CyroLor.Geo;
using CyroLor.Project;
using Brivelin.CyMath;
using System.IO;
using Brivelin.CyMath.Geo3D;

namespace CyroLor.SceneObjects {
    
    /// <summary>
    /// Windows and Doors
    /// </summary>
    public class SceneWindow : SceneObject  {

        #region members
        /// <summary>
        /// Parent wall. Assign it through the Wall property so that winAxis follows it. Delete and
        /// Insert remove and add this window in the wall's Windows list.
        /// </summary>
        private SceneWall wall;                                      // parent object
        /// <summary>
        /// Offset along a slanted wall. SetAngledLeftPos computes it and the Left setter overwrites
        /// it.
        /// </summary>
        private double left;                                         // distance from the face of the wall where the window is situated. 
        private bool winLeft;                                          // If true, the window and the wall side point on the left. 
        private bool winRight;                                         // If true, the window and the wall side point on the right. 
        /// <summary>
        /// Copied from the wall's axis. It selects which coordinate of pos becomes
        /// positionAcrossWall, and the value xy makes Move call Turn2 instead.
        /// </summary>
        private Axis winAxis;                                           // Axis of the wall the window is attached to
        /// <summary>
        /// The coordinate of pos that does not run along the wall: pos.y for an x-axis wall and
        /// pos.x for a y-axis wall. Exposed as WallPos.
        /// </summary>
        private double positionAcrossWall;                                  // position of the window across the wall
        /// <summary>
        /// Set from the url prefix in the constructor or read back in ReadData. It is the only
        /// field that tells doors apart from windows, because type is always ObjType.Window.
        /// </summary>
        private OpeningType openingType;                                          // window or door
        /// <summary>
        /// Toggled by Mirror and saved in the WINDEF section.
        /// </summary>
        private bool mirrored = false;
        /// <summary>
        /// Toggled by Turn and saved in the WINDEF section. It is read-only from outside.
        /// </summary>
        private bool turned = false;
        /// <summary>
        /// Four-corner rectangle on the outer face of the wall. SetPolys rebuilds it, MoveWindow
        /// translates it and WriteData saves it.
        /// </summary>
        private Poly3 outerPoly = new Poly3();
        /// <summary>
        /// Counterpart of outerPoly on the inner face of the wall. WriteData skips it when it is
        /// null.
        /// </summary>
        private Poly3 innerPoly = new Poly3();
        #endregion

        #region constructor

        #region default
        /// <summary>
        /// Leaves wall unset, so the wall-dependent methods need Wall assigned before they are
        /// called.
        /// </summary>
        public SceneWindow()
            : base() {
        }
        #endregion
        #region general
        public SceneWindow(int objId, BrivelinPreview preview, int iGroupId, string rootPath, SceneWall wall, string url)
            : base(objId, ObjType.Window, iGroupId, preview, rootPath, url) {
            // Goes through the property, so winAxis is copied from the wall here as well.
            Wall = wall;

            // The url is reduced to its part below the AEC folder of rootPath. A path beginning with
            // door, in any case, marks a door; anything else is a window.
            string path = url.Replace(Path.Combine(rootPath, "AEC" + Path.DirectorySeparatorChar), "");

            // Example: a remaining path "Doors\single" becomes "doors\single", which starts with
            // "door", so the opening is a Door.
            openingType = path.ToLower().StartsWith("door") ? OpeningType.Door : OpeningType.Window;
            // Each branch of the conditional adds 0, so the object is rotated about z by the
            // negated wall rotation.
            this.Rotate(-(Wall.Rotation + (Wall.WallAxis == Axis.y ? (0) : (Wall.WallAxis == Axis.x ? (0) : (0)))), true, Axis.z);

            // These flags allow the opening to be dragged and selected in the preview.
            moveable = true;
            sceneObj.Moveable = true;
            sceneObj.Selectable = true;

            // Doors also get ObjType.Window. Only openingType tells the two apart.
            type = ObjType.Window;
            winAxis = Wall.WallAxis;

            // SetPosition must run first, because SetDimensions reads pos to derive
            // positionAcrossWall.
            SetPosition();
            SetDimensions();
            // Both polygons start empty. Only x-axis walls get corners below, so on other axes
            // they stay empty until SetPolys or ReadData fills them.
            this.outerPoly = new Poly3();
            this.innerPoly = new Poly3();

            // Builds the outer face as a rectangle in the xz plane, RealSize.x wide and RealSize.z
            // high.
            if(Wall.WallAxis == Axis.x) {
                Vector3 p1 = new Vector3(pos);
                // Moves p1 left from the centre by half the width, so the rectangle stays centred
                // on pos in x.
                p1.x -= RealSize.x / 2d;
                p1.y -= p1.x / 2d + Wall.Depth / 2d;
                p1.z -= Wall.Depth / 2d;
                // Corner order is bottom-left, bottom-right, top-right, top-left. Example: p1 =
                // (2, y, 0.5) with RealSize (1.0, ·, 1.2) gives (2,y,0.5), (3,y,0.5), (3,y,1.7),
                // (2,y,1.7).
                this.outerPoly.Points.Add(p1);
                this.outerPoly.Points.Add(new Vector3(p1.x + RealSize.x, p1.y, p1.z));
                this.outerPoly.Points.Add(new Vector3(p1.x + RealSize.x, p1.y, p1.z + RealSize.z));
                this.outerPoly.Points.Add(new Vector3(p1.x, p1.y, p1.z + RealSize.z));

                // The inner face starts as a copy of the outer face, and each copied point is then
                // shifted by the wall depth in y so it lies on the opposite face.
                this.innerPoly = new Poly3(this.outerPoly);
                foreach(Vector3 p in this.innerPoly.Points) {
                    p.y += Wall.Depth;
                }
            }
        }
        #endregion     

        #endregion

        #region properties

        /// <summary>
        /// Exposes the field itself, so MoveWindow translating OuterPoly changes the stored polygon
        /// directly.
        /// </summary>
        public Poly3 OuterPoly {
            get { return this.outerPoly; }
            set { this.outerPoly = value; }
        }
        public Poly3 InnerPoly {
            get { return this.innerPoly; }
            set { this.innerPoly = value; }
        }

        /// <summary>
        /// Window or door
        /// </summary>
        public OpeningType OpeningType {
            get { return openingType; }
        }
        /// <summary>
        /// Moves by a relative offset with proofOnly and ignoreRestrictions both false, so the wall
        /// clamping and a fixed height still apply. When replace is true, the base position state
        /// is refreshed afterwards.
        /// </summary>
        public void MoveAndReplace(double x, double y, double z, bool replace) {
            this.MoveWindow(this.pos, new Vector3(this.pos.x + x, this.pos.y + y, this.pos.z + z), false, false);
            if(replace) {
                SetPosition();
            }
        }
        #endregion

        #region methods

        #region Write XML
        /// <summary>
        /// Writes XML
        /// </summary>
        public XmlElement WriteXml(XmlDocument doc, int nNodeIndex) {
            // Node name is "Window" plus the index, for example index 3 gives "Window3". Doors use
            // the same name.
            XmlElement nodeObj = WriteXml(doc, "Window" + nNodeIndex, url);

            // Only the width, size.x, is written here, under "Length".
            AddNode(nodeObj, "Length", size.x, true);

            return nodeObj;
        }
        #endregion
        /// <summary>
        /// With onlyFromWall true the object is left as it is and only dropped from the wall.
        /// Otherwise destroy chooses between DeleteMe and a soft delete that Insert can undo.
        /// </summary>
        public void Delete(bool onlyFromWall, bool destroy) {
            if(!onlyFromWall) {
                if(destroy)
                    DeleteMe();
                else
                    this.Deleted = true;
            }
            // Runs in every case, so the wall never keeps a window that was deleted through this
            // method.
            wall.DeleteWindow(this.objId);
        }

        /// <summary>
        /// Sets the position of the window across the wall, depending on the axis of the window
        /// </summary>
        public void SetDimensions() {
            // Windows on an xy axis leave positionAcrossWall unchanged.
            switch(winAxis) {
                // For an x-axis wall the y coordinate is kept, and for a y-axis wall the x
                // coordinate is kept.
                case Axis.x: positionAcrossWall = this.pos.y; break;
                case Axis.y: positionAcrossWall = this.pos.x; break;
            }
        }

        /// <summary>
        /// Reverses a soft Delete by clearing the flag, re-adding the window to the wall and
        /// showing it. Nothing here checks whether the wall's list already holds it.
        /// </summary>
        public void Insert() {
            deleted = false;
            wall.Windows.Add(this);
            sceneObj.Visible = true;
        }

        /// <summary>
        /// Change the size(the extend) of a the window
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="newExt"></param>
        /// <param name="newExtZ"></param>
        public void ChangeExtend(Axis axis, double newExt, double newExtZ) {
            // Factors that round to 1 at four decimals are skipped. Example: 1.00004 rounds to
            // 1.0000 and is skipped, while 1.0001 is applied.
            if(Math.Round(newExt, 4) != 1) {
                ChangeExtend(axis, newExt);
            }

            // The height factor always acts on Axis.z, whatever axis is passed.
            if(Math.Round(newExtZ, 4) != 1) {
                ChangeExtend(Axis.z, newExtZ);
            }
            // After scaling, the across-wall coordinate and both face polygons are rebuilt from
            // the new bounds.
            SetDimensions();
            SetPolys();
        }

        /// <summary>
        /// Move a window
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="save">Save object but it does not write it into the file.</param>
        /// <returns></returns>
        public bool Move(double x, double y, double z, bool save) {
            // The base class moves by the relative offset. The across-wall coordinate is then
            // refreshed, except on xy walls, where Turn2 recomputes size instead.
            bool success = base.Move(x, y, z, save);

            switch(winAxis) {
                case Axis.x: positionAcrossWall = this.pos.y; break;   // the window is referring to  X-axis!    
                case Axis.y: positionAcrossWall = this.pos.x; break;   // the window is referring to  Y-axis! 
                case Axis.xy: Turn2(); break;
            }
            return success;
        }

        /// <summary>
        /// Set the position of the window depending on the position of the wall
        /// </summary>
        /// <returns></returns>
        public double SetAngledLeftPos() {
            // Example: inner line start x = 5, pos.x = 3, Rise = 1 gives left = 2. Only the x
            // difference is used.
            left = (wall.WallPoly.InnerLine.p1.x - this.pos.x) * wall.Rise;
            return left;
        }

        /// <summary>
        /// Scales a window
        /// </summary>
        /// <param name="newExtends"></param>
        /// <param name="proofPosition"></param>
        public void ScaleWindow(Vector3 newExtends, bool proofPosition) {
            // Bottom edge in world z before scaling. Used later to keep the sill height.
            double initialBottom = WorldPosition.z - worldSize.z / 2d;

            // Turns the object back to its unrotated orientation so the scale factors act along
            // its own width and height. It is turned again after scaling.
            sceneObj.TransformControl.RotateZ(Util.DegreesToRadians(-rotation));

            // Scaling may shift the world x position. It is measured before and after, and the
            // object is moved back by the difference. Example: 4.0 before, 4.3 after, so
            // MoveBy(-0.3).
            double oldX = sceneObj.GetWorldPosition().x;
            // Each factor is new size over current size, for example a width going from 0.8 to 1.2
            // gives 1.5. A y factor of 1 keeps the depth unchanged.
            sceneObj.TransformControl.ScaleBy(newExtends.x / RealSize.x, 1, newExtends.z / RealSize.z);
            double newX = sceneObj.GetWorldPosition().x;
            sceneObj.TransformControl.MoveBy(oldX - newX, 0);
            
            sceneObj.TransformControl.RotateZ(Util.DegreesToRadians(rotation));

            // RealSize is updated only after scaling, because the ratios above need the old
            // values.
            RealSize.x = newExtends.x;
            RealSize.z = newExtends.z;
            SetDimensions();
            SetExtend();
            
            // Bottom edge after scaling, read after SetExtend has updated the extents.
            double newBottom = WorldPosition.z - worldSize.z / 2;
            SetPolys();

            // Moves the window by initialBottom − newBottom so the bottom stays where it was.
            // Example: 0.9 before and 0.8 after moves it up 0.1. ignoreRestrictions is true so
            // that a fixed height does not block this move.
            if(proofPosition) {
                MoveWindow(new Vector3(WorldPosition), 
                    new Vector3(WorldPosition.x, WorldPosition.y, WorldPosition.z + (initialBottom - newBottom)), 
                    false, true);
            }
            SetPosition();
        }

        /// <summary>
        /// Proofs the restrictions of the position of the window.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="onlyProof"></param>
        /// <param name="blockedAxis"></param>
        public void ProofWinPosition(Vector3 position, bool onlyProof, Axis blockedAxis) {
            // When onlyProof is true the offsets stay 0, so the checks below only clamp the
            // current position through reMove, and Move is called with zero offsets.
            double x = 0, y = 0, z = 0;
            if(!onlyProof) {
                x = position.x;
                y = position.y;
                z = position.z;
            }

            // Proof if blocked
            if(blockedAxis == Axis.z || blockedAxis == Axis.xz || blockedAxis == Axis.yz)
                z = 0;

            // Proof Height
            if(!IsPointInWall(0, 0, Axis.z, z, true))
                z = 0;

            // On an x-axis wall only the x and z offsets are checked. The y offset is passed on as
            // given.
            if(wall.WallAxis == Axis.x) {
                // IsPointInWall with reMove true may already snap the window to the wall edge
                // before x is zeroed here.
                if(!IsPointInWall(0, 0, Axis.x, x, true))
                    x = 0;

                // Proof if blocked
                if(blockedAxis == Axis.x || blockedAxis == Axis.xy || blockedAxis == Axis.xz)
                    x = 0;

                Move(x, y, z, false);
            }
            else if(wall.WallAxis == Axis.y) {
                // On a y-axis wall only the y and z offsets are checked. The x offset is passed on
                // as given.
                if(!IsPointInWall(0, 0, Axis.y, y, true))
                    y = 0;

                // Proof if blocked
                if(blockedAxis == Axis.y || blockedAxis == Axis.xy || blockedAxis == Axis.yz)
                    y = 0;

                Move(x, y, z, false);
            }
            else if(wall.WallAxis == Axis.xy) {
                // wall.Mirrored is used as a sign factor. Example: depth 0.3, angle 45° and
                // Mirrored 1 give xOrigin ≈ 0.212 and yOrigin ≈ 0.424 − 0.212 = 0.212, which
                // become the lower and upper y borders below.
                double xOrigin = Util.Abs(wall.Depth) * Util.Sin(wall.Angle * Math.PI / 180) * wall.Mirrored;
                double yOrigin = Util.Abs(wall.Depth) / Util.Cos(wall.Angle * Math.PI / 180) * wall.Mirrored;
                yOrigin -= xOrigin;

                // The y check decides the x move: when it fails, x is zeroed, so the window does
                // not slide along the wall.
                if(IsPointInWall(xOrigin, yOrigin, Axis.y, y, false) == false)
                    x = 0;

                // Movement is unblocked so the diagonal move can run, and the xy block is set
                // again afterwards. y follows x along the slope, for example x 0.5 with Rise 2
                // gives y 1.0.
                BlockMoving(Axis.No);
                Move(x, x * wall.Rise, z, false);
                BlockMoving(Axis.xy);
            }
        }

        /// <summary>
        /// Tests if the point lays within the wall.
        /// </summary>
        /// <param name="nBorderLower"></param>
        /// <param name="nBorderUpper"></param>
        /// <param name="axis"></param>
        /// <param name="nMove"></param>
        /// <param name="reMove">Set true if the window should be moved back to the insert of the wall if the target position hinder to do so.</param>
        /// <returns></returns>
        public bool IsPointInWall(double nBorderLower, double nBorderUpper, Axis axis, double nMove, bool reMove) {
            // Returns true when moving by nMove along axis keeps the window inside the wall. It
            // also returns true when the window is outside but nMove heads back toward the inside.
            // Otherwise, with reMove, it snaps the window to the edge it crossed and returns
            // false.
            Vector3 worldSize = sceneObj.GetWorldExtends();
            Vector3 worldPos = sceneObj.GetWorldPosition();
            // The x and y bounds come from the endpoints of the wall's inner line, with the y
            // bounds widened by the two borders. The z bounds come from the wall's world extents.
            double nWallX1 = wall.WallPoly.InnerLine.p1.x;
            double nWallX2 = wall.WallPoly.InnerLine.p2.x;
            double nWallY1 = wall.WallPoly.InnerLine.p1.y + nBorderLower;
            double nWallY2 = wall.WallPoly.InnerLine.p2.y + nBorderUpper;
            double buffer;

            // The swaps make Y1 and X1 the upper bounds and Y2 and X2 the lower ones. Example:
            // p1.x = 2 and p2.x = 7 give X1 = 7 and X2 = 2.
            if(nWallY1 < nWallY2) {
                buffer = nWallY1;
                nWallY1 = nWallY2;
                nWallY2 = buffer;
            }
            if(nWallX1 < nWallX2) {
                buffer = nWallX1;
                nWallX1 = nWallX2;
                nWallX2 = buffer;
            }

            // Halved to half-extents, so position ± half-extent gives the two edges.
            worldSize.x /= 2;
            worldSize.y /= 2;
            worldSize.z /= 2;

            Vector3 wallSize = wall.GetWorldExtend();
            Vector3 wallPos = wall.WorldPosition;

            wallSize.x /= 2;
            wallSize.y /= 2;
            wallSize.z /= 2;

            if(axis == Axis.x) {
                // Example: centre 4, half-width 0.5, nMove 1 gives edges 5.5 and 4.5, both inside
                // [2, 7], so the result is true.
                if(worldPos.x + worldSize.x + nMove <= nWallX1 && worldPos.x - worldSize.x + nMove >= nWallX2)
                    return true;
                else {
                    // Past the upper bound, a negative move brings the window back and is allowed.
                    // Otherwise the right edge is snapped onto X1.
                    if(worldPos.x + worldSize.x + nMove >= nWallX1) {
                        if(nMove < 0)
                            return true;
                        else if(reMove)
                            MoveAbsolute(nWallX1 - worldSize.x, worldPos.y, worldPos.z, false);
                    }
                    else {
                        if(nMove > 0)
                            return true;
                        else if(reMove)
                            MoveAbsolute(nWallX2 + worldSize.x, worldPos.y, worldPos.z, false);
                    }
                }
            }

            if(axis == Axis.y) {
                if(worldPos.y + worldSize.y + nMove <= nWallY1 && worldPos.y - worldSize.y + nMove >= nWallY2)
                    return true;
                else {
                    if(worldPos.y + worldSize.y + nMove >= nWallY1) {
                        if(nMove < 0)
                            return true;                        
                        else if(wall.WallAxis == Axis.xy) {
                            double dif = worldPos.y + worldSize.y - nWallY1;
                            double by = dif / wall.Rise;
                            Move(-by, -dif, 0, false);
                        }
                        else if(reMove)
                            MoveAbsolute(worldPos.x, nWallY1 - worldSize.y, worldPos.z, false);
                    }
                    else {
                        if(nMove > 0)
                            return true;                        
                        else if(wall.WallAxis == Axis.xy && reMove != false) {
                            // At the lower bound the slanted push happens only when reMove is
                            // true.
                            double dif = nWallY2 - (worldPos.y - worldSize.y);
                            double by = dif / wall.Rise;
                            Move(by, dif, 0, false);
                        }
                        else if(reMove)
                            MoveAbsolute(worldPos.x, nWallY2 + worldSize.y, worldPos.z, false);
                    }
                }
            }

            if(axis == Axis.z) {
                // Compared with the wall's world centre ± half height. Unlike x and y, the sign of
                // nMove gives no allowance here.
                if(worldPos.z + worldSize.z + nMove <= wallPos.z + wallSize.z && worldPos.z - worldSize.z + nMove >= wallPos.z - wallSize.z)
                    return true;
                else {
                    if(worldPos.z + worldSize.z + nMove > wallPos.z + wallSize.z) {
                        if(reMove)
                            MoveAbsolute(worldPos.x, worldPos.y, wallPos.z + wallSize.z - worldSize.z, false);
                    }
                    else {
                        if(reMove)
                            MoveAbsolute(worldPos.x, worldPos.y, wallPos.z - wallSize.z + worldSize.z, false);
                    }
                }
            }

            // Also reached for any axis other than x, y or z.
            return false;
        }

        /// <summary>
        /// Measures the horizontal distance from the end of the wall's outer polygon to the
        /// window's outer polygon. It uses minima when the wall polygon's direction is Right and
        /// maxima otherwise.
        /// </summary>
        public double GetLeftPosition() {
            Vector3 start;
            Vector3 end;
            // y walls are measured along y, while x and xy walls are measured along x.
            Util.AxisType ordinate = wall.WallAxis == Axis.y ? Util.AxisType.YAxis : Util.AxisType.XAxis;
            if(wall.WallPoly.Direction == Direction.Right) {
                start = wall.WallPoly.OuterPoly.GetPointMin(ordinate);
                end = outerPoly.GetPointMin(ordinate);
            }
            else {
                start = wall.WallPoly.OuterPoly.GetPointMax(ordinate);
                end = outerPoly.GetPointMax(ordinate);
            }
            // Outer polygons with fewer than three points give 0.
            if(outerPoly.PointCount < 3)
                return 0;
            // The start point takes the end point's z, so only the horizontal offset counts.
            // Example: start (0,0,0) and end (1.5,0,0.9) give 1.5.
            var l = new Line3(new Vector3(start.x, start.y, end.z), end);
            return Util.Abs(l.Length);
        }


        /// <summary>
        /// The window is turned around 90 degrees. It is supported for the moment only windows in corners, where it is 45 degrees
        /// to the side of the wall.
        /// </summary>
        void Turn2() {
            // Turns the object axis-aligned, stores its world x and y extents swapped as size.x
            // and size.y, then turns it back. Example: wall rotation 45 turns the object by 315
            // and then by -315.
            float angle = 360 - wall.Rotation;
            Rotate(angle, false, Axis.z);

            size.x = sceneObj.GetWorldExtends().y;
            size.y = sceneObj.GetWorldExtends().x;

            Rotate(-angle, false, Axis.z);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="projectData"></param>
        public override void WriteData(ProjectData projectData) {
            // ReadData reads the WINDEF fields by position as axis, type, mirrored, turned, so any
            // new field must be appended after these.
            base.WriteData(projectData);

            projectData.AddData((int) winAxis);
            projectData.AddData((int) openingType);
            projectData.AddData(mirrored);
            projectData.AddData(turned);
            projectData.FinishDataSection("WINDEF");

            // Each vertex writes x, y and z followed by a POINT section. The whole list is then
            // closed with the outer-points tag.
            for(int i = 0; i < this.outerPoly.PointCount; i++) {
                Vector3 vertice = this.outerPoly.Points[i];
                projectData.AddData(vertice[0], true);
                projectData.AddData(vertice[1], true);
                projectData.AddData(vertice[2], true);
                projectData.FinishDataSection("POINT");
            }
            projectData.FinishDataSection(";OUTERWINPOINTS");

            // Without an inner polygon the data ends after the outer points.
            if(this.innerPoly == null) {
                return;
            }
            for(int i = 0; i < this.innerPoly.PointCount; i++) {
                Vector3 vertice = this.innerPoly.Points[i];
                projectData.AddData(vertice[0], true);
                projectData.AddData(vertice[1], true);
                projectData.AddData(vertice[2], true);
                projectData.FinishDataSection("POINT");
            }
            projectData.FinishDataSection(";INNERWINPOINTS;");
        }

        /// <summary>
        /// Splits at WINDEF. The base class reads the part before it, and the text it returns holds
        /// the window fields. The result is always the empty string.
        /// </summary>
        public override string ReadData(string dataArray) {
            List<string> strNextSection = Globals.Split(dataArray, "WINDEF");
            string subPart = base.ReadData(strNextSection[0]);

            string[] strSet = subPart.Split(';');
            // The axis field is always read from strSet[0], and unparseable text falls back to 1
            // cast to Axis. Each later field is used only when present and otherwise gets the
            // default shown.
            winAxis = (Axis) Globals.ConvertSavely(strSet[0], 1);
            openingType = strSet.Length > 1 ? (OpeningType) Globals.ConvertSavely(strSet[1], 1) : OpeningType.Window;
            mirrored = strSet.Length > 2 ? Globals.ConvertSavely(strSet[2], false) : false;
            turned = strSet.Length > 3 ? Globals.ConvertSavely(strSet[3], false) : false;

            // Without a section after WINDEF the polygons keep their current points.
            if(strNextSection.Count < 2)
                return string.Empty;

            List<string> NextSection = Globals.Split(strNextSection[1], "OUTERWINPOINTS");
            List<string> strPointData = new List<string>();
            // Uses pos from the base read and the winAxis just read.
            SetDimensions();
            if(NextSection.Count > 0) {
                // Each POINT chunk is split on ';' into x, y and z, and unparseable values become
                // 0.
                strPointData = Globals.Split(NextSection[0], "POINT");

                this.outerPoly = new Poly3();
                for(int i = 0; i < strPointData.Count; i++) {
                    string[] strPoint = strPointData[i].Split(';');
                    Vector3 vertice = new Vector3();

                    vertice.x = Globals.ConvertSavely<double>(strPoint[0], 0);
                    vertice.y = Globals.ConvertSavely<double>(strPoint[1], 0);
                    vertice.z = Globals.ConvertSavely<double>(strPoint[2], 0);
                    this.outerPoly.Points.Add(vertice);
                }
                this.outerPoly.Closed = true;
            }
            
            // The inner polygon is parsed only when more than one outer chunk was found.
            // NextSection[1] is the text after the outer tag.
            if(strPointData.Count > 1) {
                NextSection = Globals.Split(NextSection[1], "INNERWINPOINTS");
                strPointData = Globals.Split(NextSection[0], "POINT");

                this.innerPoly = new Poly3();
                for(int i = 0; i < strPointData.Count; i++) {
                    string[] strPoint = strPointData[i].Split(';');
                    Vector3 vertice = new Vector3();

                    vertice.x = Globals.ConvertSavely<double>(strPoint[0], 0);
                    vertice.y = Globals.ConvertSavely<double>(strPoint[1], 0);
                    vertice.z = Globals.ConvertSavely<double>(strPoint[2], 0);
                    this.innerPoly.Points.Add(vertice);
                }
                this.innerPoly.Closed = true;
            }

            return string.Empty;
        }

        /// <summary>
        /// Rebuilds both face polygons from the world bounding box. The object and copies of the
        /// wall polygons are turned by -rotation about the origin so the box is axis-aligned, and
        /// then everything is turned back. The two turns must stay paired.
        /// </summary>
        public void SetPolys() {
            sceneObj.TransformControl.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));

            // This local shadows the field and is built as a new Poly3 from the wall's outer
            // polygon, then turned with the object.
            Poly3 outerPoly = new Poly3((Poly3)wall.WallPoly.OuterPoly);
            outerPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));
            
            this.outerPoly.Points.Clear();
            // x and z come from the box, and y is the first point of the wall face, so the
            // rectangle lies on the face. Corner order is bottom-left, top-left, top-right,
            // bottom-right.
            this.outerPoly.Points.Add(
                new Vector3(sceneObj.WorldBounds.BoxMin.x, outerPoly.Points[0].y, sceneObj.WorldBounds.BoxMin.z));
            this.outerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMin.x, outerPoly.Points[0].y, sceneObj.WorldBounds.BoxMax.z));
            this.outerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMax.x, outerPoly.Points[0].y, sceneObj.WorldBounds.BoxMax.z));
            this.outerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMax.x, outerPoly.Points[0].y, sceneObj.WorldBounds.BoxMin.z));

            this.innerPoly.Points.Clear();
            // Same construction for the inner face, using the wall's inner polygon.
            Poly3 indoorPoly = new Poly3((Poly3)wall.WallPoly.InnerPoly);
            indoorPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-rotation));
            this.innerPoly.Points.Clear();
            this.innerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMin.x, indoorPoly.Points[0].y, sceneObj.WorldBounds.BoxMin.z));
            this.innerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMin.x, indoorPoly.Points[0].y, sceneObj.WorldBounds.BoxMax.z));
            this.innerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMax.x, indoorPoly.Points[0].y, sceneObj.WorldBounds.BoxMax.z));
            this.innerPoly.Points.Add(new Vector3(sceneObj.WorldBounds.BoxMax.x, indoorPoly.Points[0].y, sceneObj.WorldBounds.BoxMin.z));

            // Turns the rebuilt polygons and the object back to the window's rotation.
            this.outerPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
            this.innerPoly.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
            sceneObj.TransformControl.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(rotation));
        }
        #endregion

        #region enums and accessors
        public double WallPos {
            get { return positionAcrossWall; }
        }

        public bool WinLeft {
            get { return winLeft; }
            set { winLeft = value; }
        }

        public bool WinRight {
            get { return winRight; }
            set { winRight = value; }
        }

        public SceneWall Wall {
            get { return wall; }
            set {
                wall = value;
                winAxis = wall.WallAxis;
            }
        }

        public double Left {
            get { return left; }
            set { left = value; }
        }

        public Axis WinAxis {
            get { return winAxis; }
            set { winAxis = value; }
        }

        /// <summary>
        /// Bottom edge of the opening. Example: pos.z 1.5 and size z 1.2 give 0.9.
        /// </summary>
        public double VerticalPosition {
            get { return pos.z - size[2] / 2; }
        }

        public bool Mirrored {
            get { return mirrored; }
            set { mirrored = value; }
        }

        public bool Turned {
            get { return turned; }
        }

        #endregion

        #region Editing

        /// <summary>
        /// Toggles the flag, so mirroring twice returns the window to its first state.
        /// </summary>
        public void Mirror() {
            // Mirror along the normal vector, to the position of the object
            sceneObj.TransformControl.RotateZ(Util.DegreesToRadians(-rotation));
            // Mirrors across the plane through the window's world position with normal unitX,
            // while the object is unrotated.
            sceneObj.TransformControl.Mirror(this.WorldPosition, Vector3.unitX);
            sceneObj.TransformControl.RotateZ(Util.DegreesToRadians(rotation));
            mirrored = !mirrored;
        }

        /// <summary>
        /// Declared with new, so calls made through a SceneObject reference run the base version
        /// instead. The angle is given in degrees and is also recorded with SetRotation.
        /// </summary>
        public new void Rotate(Vector3 center, Vector3 axis, double angle) {
            sceneObj.TransformControl.Rotate(center, axis, Util.DegreesToRadians(angle));

            SetRotation((float) angle);

            SetPosition();
        }

        /// <summary>
        /// Move a window. Moving can be blocked or proofed for reachable positions.
        /// </summary>
        /// <param name="oldPosition">Old position.</param>
        /// <param name="newPosition">New position.</param>
        /// <param name="proofOnly">If true, the position is proofed.</param>
        /// <param name="ignoreRestrictions">If true, a fixed height does not restrict the vertical moving.</param>
        public void MoveWindow(Vector3 oldPosition, Vector3 newPosition, bool proofOnly, bool ignoreRestrictions) {
            // Movement is unblocked first so that the computed offsets can be applied.
            this.BlockMoving(Axis.No);

            var wallSide = wall.WallPoly.OuterLine;
            // y walls allow no x move and x walls no y move. Slanted walls derive y from x along
            // the outer line's slope, unless that line is vertical. Example: x move 1 with slope
            // -0.5 gives y 0.5.
            double new_xmove = this.wall.WallAxis == Axis.y ? 0 : newPosition.x - oldPosition.x;
            double new_ymove = this.wall.WallAxis == Axis.x ? 0 : (wallSide.p1.x == wallSide.p2.x) ? newPosition.y - oldPosition.y : (new_xmove * this.wall.WallPoly.OuterLine.SlopeXY) * -1;

            // Test if new position do fits into bounds of the wall
            Poly3 pchk = new Poly3(innerPoly);
            // The bounds test uses translated copies of both face polygons, rounded to four
            // decimals. Their extremes are compared with those of the wall's polygons.
            Poly3 pchkOuter = new Poly3(outerPoly);

            pchk.Translate(new_xmove, new_ymove, newPosition.z - oldPosition.z);
            Globals.Round4(pchk);
            double poly1minx2 = Util.Round(pchk.GetPointMin(Util.AxisType.XAxis).x, 4);

            pchkOuter.Translate(new_xmove, new_ymove, newPosition.z - oldPosition.z);
            Globals.Round4(pchkOuter);
            double poly2minx2 = Util.Round(pchkOuter.GetPointMin(Util.AxisType.XAxis).x, 4);

            double poly1minx = Util.Round(wall.WallPoly.InnerPoly.GetPointMin(Util.AxisType.XAxis).x, 4);
            double poly2minx = Util.Round(wall.WallPoly.OuterPoly.GetPointMin(Util.AxisType.XAxis).x, 4);
            double poly1maxx2 = Util.Round(pchk.GetPointMax(Util.AxisType.XAxis).x, 4);
            double poly2maxx2 = Util.Round(pchkOuter.GetPointMax(Util.AxisType.XAxis).x, 4);
            double poly1maxx = Util.Round(wall.WallPoly.InnerPoly.GetPointMax(Util.AxisType.XAxis).x, 4);
            double poly2maxx = Util.Round(wall.WallPoly.OuterPoly.GetPointMax(Util.AxisType.XAxis).x, 4);

            double poly1minz2 = Util.Round(pchk.GetPointMin(Util.AxisType.ZAxis).z, 4);
            double poly1minz = Util.Round(wall.WallPoly.InnerPoly.GetPointMin(Util.AxisType.ZAxis).z, 4);
            double poly1maxz2 = pchk.GetPointMax(Util.AxisType.ZAxis).z;    // Round cannot be used here
            double poly1maxz = Util.Round(wall.WallPoly.InnerPoly.GetPointMax(Util.AxisType.ZAxis).z, 4);

            double poly1maxy = Util.Round(wall.WallPoly.InnerPoly.GetPointMax(Util.AxisType.YAxis).y, 4);
            double poly2maxy = Util.Round(wall.WallPoly.OuterPoly.GetPointMax(Util.AxisType.YAxis).y, 4);
            double poly1miny = Util.Round(wall.WallPoly.InnerPoly.GetPointMin(Util.AxisType.YAxis).y, 4);
            double poly2miny = Util.Round(wall.WallPoly.OuterPoly.GetPointMin(Util.AxisType.YAxis).y, 4);
            double poly1maxy2 = Util.Round(pchk.GetPointMax(Util.AxisType.YAxis).y, 4);
            double poly1miny2 = Util.Round(pchk.GetPointMin(Util.AxisType.YAxis).y, 4);
            double poly2miny2 = Util.Round(pchkOuter.GetPointMin(Util.AxisType.YAxis).y, 4);
            double poly2maxy2 = Util.Round(pchkOuter.GetPointMax(Util.AxisType.YAxis).y, 4);

            double new_zmove;
            // With a fixed height, the moves below use z offset 0 and the old z.
            if(!ignoreRestrictions && this.FixHeight) {
                new_zmove = oldPosition.z - newPosition.z;
            }
            else {
                // A bottom below the wall's lowest z is lifted by the gap. Example: a bottom at
                // -0.1 with the wall at 0 adds 0.1.
                if(poly1minz2 <= poly1minz) {
                    double floatDiff = poly1minz - poly1minz2;
                    new_zmove = newPosition.z - oldPosition.z + floatDiff;
                }
                else if(poly1maxz2 >= poly1maxz) {
                    double floatDiff = poly1maxz - poly1maxz2;
                    new_zmove = Util.Round(newPosition.z - oldPosition.z + floatDiff, 4);
                }
                else {
                    new_zmove = Util.Round(newPosition.z - oldPosition.z);
                }
            }

            Vector3 proofMove = new Vector3();

            if(!proofOnly) {
                // On slanted walls the outer face is checked before the inner face. A correction
                // is computed only when the face crosses both its x and its y bound at the same
                // end, and x and y are kept on the slope.
                if(wall.WallAxis == Axis.xy) {
                    if((poly2minx2 < poly2minx && poly2miny2 < poly2miny) ||
                        (poly2maxx2 > poly2maxx && poly2maxy2 > poly2maxy)) {
                        if(poly2miny2 < poly2miny) {
                            proofMove.y = poly2miny2 < poly2miny ? poly2miny - poly2miny2 : poly2maxy - poly2maxy2;
                            proofMove.x = proofMove.y / wall.WallPoly.OuterLine.SlopeXY * -1;
                        }
                        else {
                            proofMove.x = poly2minx2 < poly2minx ? poly2minx - poly2minx2 : poly2maxx - poly2maxx2;
                            proofMove.y = proofMove.x * wall.WallPoly.OuterLine.SlopeXY * -1;
                        }
                    }
                    else if((poly1minx2 < poly1minx && poly1miny2 < poly1miny) ||
                        (poly1maxx2 > poly1maxx && poly1maxy2 > poly1maxy)) {
                        if(poly1miny2 < poly1miny) {
                            proofMove.y = poly1miny2 < poly1miny ? poly1miny - poly1miny2 : poly1maxy - poly1maxy2;
                            proofMove.x = proofMove.y / wall.WallPoly.InnerLine.SlopeXY * -1;
                        }
                        else {
                            proofMove.x = poly1minx2 < poly1minx ? poly1minx - poly1minx2 : poly1maxx - poly1maxx2;
                            proofMove.y = proofMove.x * wall.WallPoly.InnerLine.SlopeXY * -1;
                        }
                    }
                }
                else {
                    if(wall.WallAxis == Axis.x) {
                        // Axis-aligned walls are clamped along the running axis only. Example: a
                        // wall minimum of 0 with a translated minimum of -0.2 gives proofMove.x
                        // 0.2.
                        proofMove.x = poly1minx2 < poly1minx ? poly1minx - poly1minx2 : poly1maxx2 > poly1maxx ? poly1maxx - poly1maxx2 : 0;
                    }
                    if(wall.WallAxis == Axis.y) {
                        proofMove.y = poly1miny2 < poly1miny ? poly1miny - poly1miny2 : poly1maxy2 > poly1maxy ? poly1maxy - poly1maxy2 : 0;
                    }
                }

                // The same total offset is applied to the outer polygon, the object and the inner
                // polygon so they stay aligned.
                this.OuterPoly.Translate(
                    new_xmove + proofMove.x, new_ymove + proofMove.y, this.FixHeight ? 0 : new_zmove);

                this.MoveAbsolute(oldPosition.x + new_xmove + proofMove.x, oldPosition.y + new_ymove + proofMove.y,
                    this.FixHeight ? oldPosition.z: oldPosition.z + new_zmove, false);

                this.innerPoly.Translate(new_xmove + proofMove.x, new_ymove + proofMove.y, this.FixHeight ? 0 : new_zmove);
            }
            // In proof mode nothing was translated, and the object is put back at oldPosition.
            if(proofOnly) {  // The object wouldn't moved together with the wall. We return to old position
                this.MoveAbsolute(oldPosition.x, oldPosition.y, oldPosition.z, false);
            }
        }

        /// <summary>
        /// Rotates by 180° about z and toggles turned, so turning twice restores the window.
        /// </summary>
        public void Turn() {
            this.Rotate(180, true, Axis.z);

            turned = !turned;
        }
        #endregion
    }
}
