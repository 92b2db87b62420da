/*
 * Builds the 3D scene geometry of a room story (walls, floor and ceiling) and can rebuild a single
 * wall so its faces carry window holes and reveals. CreateRoom picks a wall count from the room
 * type and calls SetRoom. SetRoom chains BuildWall quads into a closed outline, lets RoomPolygon
 * supply wall and floor polygons, then calls CreateWall for each wall, followed by CreateFloor and
 * CreateCeiling, and wraps the results in a SceneStory. Each wall goes through
 * SetBlockVerticesAll, which fills twelve face nodes under a new group held in _Solid and gives
 * them materials through Make3DRectangle. The wall slots in _walls, the _currentSurface cursor,
 * the _knifeMaterials pair and the _Solid group are state shared by these methods. SetRoom or the
 * WallsCount setter must size _walls before CreateWallSolid runs, and ReplaceWallWithHoles parents
 * its result into the story held in _Story.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CyroLor.Geo;
using CyroLor.SceneObjects;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;

namespace CyroLor
{
    /// <summary>
    /// room creator
    /// </summary>
    public class RoomCreator
    {
        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="rootPath"></param>
        public RoomCreator(Manager manager, string rootPath)
        {
            // The wall texture path is rooted at rootPath. The floor texture path stays relative
            // with a leading separator; CreateFloor prepends _rootPath to it only as its last
            // fallback.
            _strDefWallTexturer = Path.Combine(rootPath, Path.Combine("Textures", ResourceHelper.GetString("strDefWallTexture")));
            _strDefFloorTexture = Path.DirectorySeparatorChar + Path.Combine("Textures", ResourceHelper.GetString("strDefFloorTexture"));

            // Each of the two entries in both coordinate arrays gets its own two-element array.
            for (int i = 0; i < _lbbCoordOld.Length; i++)
            {
                _lbbCoordOld[i] = new double[2];
                _bbCoordOld[i] = new double[2];
            }

            // _factor divides every dimension read in SetRoom, so inputs are given in units
            // _factor times smaller than scene units; for example, 4000 with a factor of 1000
            // gives 4.0.
            _factor = manager.Factor;
            _rootPath = rootPath;
            _strOuterWallTexturer = Path.Combine(rootPath, Path.Combine("Textures", ResourceHelper.GetString("strOuterWallTexturer")));
            // Inner walls start with the same texture path as outer walls.
            _strInnerWallTexturer = _strOuterWallTexturer;
            _preview = manager.Preview;
        }

        private readonly string _strOuterWallTexturer = string.Empty;
        private readonly string _strInnerWallTexturer = string.Empty;
        private readonly string _strDefWallTexturer = string.Empty;
        private readonly string _strDefFloorTexture = string.Empty;
        /// <summary>
        /// Divisor for each dimension in SetRoom; a zero factor would turn every size into an
        /// infinite or NaN double.
        /// </summary>
        private readonly double _factor = 0d;
        /// <summary>
        /// Area cut out of the floor's middle face node by AddKnifeHole; CreateRoom sets it.
        /// </summary>
        private SceneFitment _hole = null;
        /// <summary>
        /// Both wall sizes are overwritten by SetRoom from the dimensions and by
        /// ReplaceWallWithHoles from the wall being rebuilt.
        /// </summary>
        private double _wallThickness = 0.2f;
        private double _wallHeight = 2.0d;
        /// <summary>
        /// One six-value row per window: origin x, y, z, then width, height, depth. KnifeHole fills
        /// it, and ReplaceWallWithHoles sizes it to the window count.
        /// </summary>
        private double[][] _bbCoord;
        private readonly double[][] _lbbCoordOld = new[] { new double[2], new[] { 0.0, 0.0 }, };
        private readonly double[][] _bbCoordOld = new[] { new double[2], new[] { 0.0, 0.0 }, };
        /// <summary>
        /// Number of slots in _walls; CreateRoom sets it from the room type, and the WallsCount
        /// setter sets it directly.
        /// </summary>
        private int _wallsCount = 0;
        private SceneStory _Story;
        /// <summary>
        /// Group node of the wall currently being built. AddSolid replaces it, and faces made
        /// through the SetBlockVertices overloads are parented to it.
        /// </summary>
        private ISceneNode _Solid;
        private IGroupNode _floorGroup;
        private readonly string _rootPath;
        /// <summary>
        /// Face nodes of the current wall; SetBlockVerticesAll resizes it to twelve before AddSolid
        /// fills each slot.
        /// </summary>
        private IGeometryNode[] _solids = new IGeometryNode[4];
        /// <summary>
        /// Index of the next slot in _walls; CreateWall and CreateWallSolid write there and then
        /// advance it.
        /// </summary>
        private int _currentSurface;
        /// <summary>
        /// Slot whose wall axis KnifeHole uses to orient rectangular window holes.
        /// </summary>
        private int _lastActiveWallIndex = 0;
        private SceneWall[] _walls;
        private SceneCeiling _ceiling;
        /// <summary>
        /// Windows of the wall being rebuilt; AddHole cuts nothing while this is null or empty.
        /// </summary>
        private List<SceneWindow> _windows;
        /// <summary>
        /// Face material pair: index 0 serves the outer face and the edge faces, index 1 the inner
        /// face. Make3DRectangle assigns the same instance to many nodes, so changing one material
        /// shows on every face that uses it.
        /// </summary>
        private IMaterial[] _knifeMaterials = new IMaterial[2];
        /// <summary>
        /// Read by SetBlockVerticesAll as the addHole flag of its four outer and inner face nodes;
        /// it starts false.
        /// </summary>
        private bool _biGlue;

        private readonly BrivelinPreview _preview;
        /// <summary>
        /// When true, CreateWall registers a new SceneWall in the current slot. CreateWall sets it
        /// back to true after each call, so a false set by ReplaceWallWithHoles lasts for one wall
        /// only.
        /// </summary>
        private bool _isWallSolidClear = true;

        /// <summary>
        /// creates room
        /// </summary>
        public SceneStory CreateRoom(RoomType roomType, double[] nDim, SceneObject hole)
        {
            // Rectangle gives 4 walls, both L shapes give 6, and every other type gives 8. SetRoom
            // sizes _walls from this count before any wall is built.
            switch (roomType)
            {
                case RoomType.Rectangle:
                    _wallsCount = 4;
                    break;
                case RoomType.LShapedLeft:
                    _wallsCount = 6;
                    break;
                case RoomType.LShapedRight:
                    _wallsCount = 6;
                    break;
                default:
                    _wallsCount = 8;
                    break;
            }
            // The cast throws if hole is not a SceneFitment. A null hole passes the cast but makes
            // AddKnifeHole fail, which CreateFloor logs and answers with null.
            _hole = (SceneFitment)hole;
            return SetRoom(nDim, roomType);
        }

        /// <summary>
        /// sets the room
        /// </summary>
        public SceneStory SetRoom(double[] dimensions, RoomType roomType)
        {
            ISceneNode storyGroup = _preview.CreateGroup();
            // Resetting the flag makes every CreateWall call below register a new SceneWall, even
            // if an earlier ReplaceWallWithHoles left it false.
            _isWallSolidClear = true;

            var polyList = new Poly3List();
            double[][] nwCoord = new double[8][];
            for (int ii = 0; ii < nwCoord.Length; ii++)
                nwCoord[ii] = new double[2];

            nwCoord[0][0] = 0;
            nwCoord[0][1] = 0;
            // dimensions needs at least nine values: 0 length, 1 width, 2 to 4 the values kept as
            // dimsKM, dimsKN and dimsKO, 7 wall thickness and 8 wall height; indices 5 and 6 are
            // not read here.
            var length = dimensions[0] / _factor;
            var width = dimensions[1] / _factor;
            var dimsKM = dimensions[2] / _factor;
            var dimsKN = dimensions[3] / _factor;
            var dimsKO = dimensions[4] / _factor;
            // Every outer run below adds _wallThickness twice, once for each end. _wallHeight is
            // the height the walls are raised to.
            _wallThickness = dimensions[7] / _factor;
            _wallHeight = dimensions[8] / _factor;

            var wallName = ResourceHelper.GetString("rsWall");
            _currentSurface = 0;
            // Half extents from which the L-shaped outlines place their first wall.
            double xe = length / 2.0;
            double ye = width / 2.0;

            // Sized from _wallsCount, so SetRoom must follow CreateRoom or the WallsCount setter.
            // If RoomPolygon yields more walls than slots, the index error is caught below and
            // null is returned.
            _walls = new SceneWall[_wallsCount];

            try
            {
                // Each case chains BuildWall calls, starting each wall at index 3 of the previous
                // poly, its base end point, since every poly here has four points. Along x, Left
                // moves toward smaller x and Right toward larger x; along y, Left moves toward
                // larger y and Right toward smaller y.
                switch (roomType)
                {
                    case RoomType.Rectangle:
                        // Example: length 4, width 3 and thickness 0.2 start at (2.2, 1.7, 0). The
                        // walls then run 4.4 to x = -2.2, 3.4 to y = -1.7, 4.4 back to x = 2.2 and
                        // 3.4 back to y = 1.7, closing the outer outline around the origin.
                        var point0 = (new Vector3(length / 2 + _wallThickness, width / 2 + _wallThickness, 0));
                        length += 2 * _wallThickness;
                        width += 2 * _wallThickness;
                        polyList.Add(BuildWall(point0, Axis.x, Direction.Left, length, _wallHeight));
                        polyList.Add(BuildWall(polyList[0].Points[polyList[0].Points.Count - 1], Axis.y, Direction.Right, width, _wallHeight));
                        polyList.Add(BuildWall(polyList[1].Points[polyList[0].Points.Count - 1], Axis.x, Direction.Right, length, _wallHeight));
                        polyList.Add(BuildWall(polyList[2].Points[polyList[0].Points.Count - 1], Axis.y, Direction.Left, width, _wallHeight));
                        break;

                    case RoomType.LShapedLeft:
                        // The x runs -(length+2t), +(length-dimsKM) and +(dimsKM+2t) sum to zero,
                        // as do the y runs -(width-dimsKN+2t), -dimsKN and +(width+2t), so the
                        // sixth wall ends where the first began.
                        var point01 = new Vector3(xe + _wallThickness, ye + _wallThickness, 0);
                        polyList.Add(BuildWall(point01, Axis.x, Direction.Left, length + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[0][polyList[0].Points.Count - 1], Axis.y, Direction.Right, width - dimsKN + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[1][polyList[0].Points.Count - 1], Axis.x, Direction.Right, length - dimsKM, _wallHeight));
                        polyList.Add(BuildWall(polyList[2][polyList[0].Points.Count - 1], Axis.y, Direction.Right, dimsKN, _wallHeight));
                        polyList.Add(BuildWall(polyList[3][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKM + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[4][polyList[0].Points.Count - 1], Axis.y, Direction.Left, width + 2 * _wallThickness, _wallHeight));
                        break;

                    case RoomType.LShapedRight:
                        // The x runs -(length+2t), +(dimsKM+2t) and +(length-dimsKM) sum to zero,
                        // as do the y runs -(dimsKN+2t), +width and +(dimsKN-width+2t), so this
                        // outline closes too.
                        var point02 = new Vector3(xe + _wallThickness, dimsKN / 2 + _wallThickness, 0);
                        polyList.Add(BuildWall(point02, Axis.x, Direction.Left, length + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[0][polyList[0].Points.Count - 1], Axis.y, Direction.Right, dimsKN + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[1][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKM + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[2][polyList[0].Points.Count - 1], Axis.y, Direction.Left, width, _wallHeight));
                        polyList.Add(BuildWall(polyList[3][polyList[0].Points.Count - 1], Axis.x, Direction.Right, length - dimsKM, _wallHeight));
                        polyList.Add(BuildWall(polyList[4][polyList[0].Points.Count - 1], Axis.y, Direction.Left, dimsKN - width + 2 * _wallThickness, _wallHeight));
                        break;

                    case RoomType.UShaped:
                        // The x runs -(length+2t), +(dimsKO+2t), +(dimsKM-2t) and
                        // +(length-dimsKM-dimsKO+2t) cancel, and the y runs -(width+2t), +dimsKN,
                        // -dimsKN and +(width+2t) cancel, closing the eight walls.
                        var point03 = new Vector3(length / 2 + _wallThickness, width / 2 + _wallThickness, 0);
                        polyList.Add(BuildWall(point03, Axis.x, Direction.Left, length + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[0][polyList[0].Points.Count - 1], Axis.y, Direction.Right, width + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[1][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKO + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[2][polyList[0].Points.Count - 1], Axis.y, Direction.Left, dimsKN, _wallHeight));
                        polyList.Add(BuildWall(polyList[3][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKM - 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[4][polyList[0].Points.Count - 1], Axis.y, Direction.Right, dimsKN, _wallHeight));
                        polyList.Add(BuildWall(polyList[5][polyList[0].Points.Count - 1], Axis.x, Direction.Right, length - dimsKM - dimsKO + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[6][polyList[0].Points.Count - 1], Axis.y, Direction.Left, width + 2 * _wallThickness, _wallHeight));
                        break;

                    case RoomType.Porched:
                        // The x runs -(length+2t), +dimsKO, +(dimsKM+2t) and
                        // +(length-dimsKM-dimsKO) cancel, and the y runs -(width+2t), -dimsKN,
                        // +dimsKN and +(width+2t) cancel, closing the eight walls.
                        var point04 = new Vector3(length / 2 + _wallThickness, width / 2 + _wallThickness, 0);
                        polyList.Add(BuildWall(point04, Axis.x, Direction.Left, length + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[0][polyList[0].Points.Count - 1], Axis.y, Direction.Right, width + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[1][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKO, _wallHeight));
                        polyList.Add(BuildWall(polyList[2][polyList[0].Points.Count - 1], Axis.y, Direction.Right, dimsKN, _wallHeight));
                        polyList.Add(BuildWall(polyList[3][polyList[0].Points.Count - 1], Axis.x, Direction.Right, dimsKM + 2 * _wallThickness, _wallHeight));
                        polyList.Add(BuildWall(polyList[4][polyList[0].Points.Count - 1], Axis.y, Direction.Left, dimsKN, _wallHeight));
                        polyList.Add(BuildWall(polyList[5][polyList[0].Points.Count - 1], Axis.x, Direction.Right, length - dimsKM - dimsKO, _wallHeight));
                        polyList.Add(BuildWall(polyList[6][polyList[0].Points.Count - 1], Axis.y, Direction.Left, width + 2 * _wallThickness, _wallHeight));
                        break;
                }
                // The cursor is reset so the walls below fill slots 0, 1, 2 and onward in outline
                // order, each with a GroupObjId equal to its slot.
                _currentSurface = 0;
                string[] strFloorTextureFull = {_strDefFloorTexture};
                // RoomPolygon supplies the per-wall polygons and the floor polygon derived from
                // the outline quads and the thickness.
                var roomPolygon = new RoomPolygon(polyList, _wallThickness);
                List<ISceneNode> wll = new List<ISceneNode>();
                for (int jj = 0; jj < roomPolygon.WallsCount; jj++)
                {
                    // Each wall gets its own new material pair, so walls built here do not share
                    // instances; index 0 loads the inner wall texture and index 1 the default wall
                    // texture.
                    _knifeMaterials = new IMaterial[2];
                    _knifeMaterials[0] = BaseMaterial(_preview.CreateMaterial());
                    _knifeMaterials[0].BaseTexture = (_preview.LoadTexture(_strInnerWallTexturer));
                    _knifeMaterials[1] = BaseMaterial(_preview.CreateMaterial());
                    _knifeMaterials[1].BaseTexture = (_preview.LoadTexture(_strDefWallTexturer));
                    // Names are the wall resource string, a space and the index. isSingleObject
                    // false keeps the previous wall's solid in the scene, and 4 is recorded as the
                    // surface count.
                    wll.Add(CreateWall(roomPolygon.Walls[jj], wallName + @" " + jj, false, 4));
                }

                // The floor uses the default floor texture and cuts out _hole.
                var floor = CreateFloor(ResourceHelper.GetString("rsFloor"), roomPolygon.FloorPoly, strFloorTextureFull, _hole);
                // The ceiling is built on a new Poly3 made from the floor polygon; CreateCeiling
                // then sets Closed and CCW winding on the poly it receives.
                Poly3 ceilingPoly = new Poly3(roomPolygon.FloorPoly);
                // CreateCeiling tries index 1 under _rootPath first and index 0 as given second.
                // Both texture entries are empty, so the ceiling's look comes from the material
                // file when it exists.
                string[] ceilingMat = { "", ResourceHelper.GetString("strCeilingTexture") };
                string[] ceilingTex = { "", "" };
                CreateCeiling(ceilingPoly, ceilingMat, ceilingTex);
                _currentSurface = 0;
                // _ceiling was set by CreateCeiling above; if that call failed, it still holds
                // whatever it held before.
                _Story = new SceneStory(floor, _ceiling, storyGroup);
                _Story.Height = _wallHeight;
                // A separate group named Story gathers the wall solids; ReplaceWallWithHoles and
                // CreateWallSolid later parent their new solids to it.
                _Story.StorySolid = _preview.CreateGroup();
                _Story.StorySolid.Name = "Story";
                foreach (var wll1 in wll)
                    wll1.Parent = (_Story.StorySolid);
                return _Story;
            }
            catch (Exception x)
            {
                // Any failure while building gives null. The message box appears only when
                // Globals.IsDebug is set, and the exception is logged in every case.
                if (Globals.IsDebug)
                    MessageBox.Show(x.Message + "\n\n" + x.Source);
                Brivelin.CyUtil.Logging.Log(this, x);
            }

            return null;
        }

        /// <summary>
        /// creates floor
        /// </summary>
        public SceneFloor CreateFloor(string objName, Poly3 floorPoints, string[] texture, SceneObject area)
        {
            // Builds three face nodes in a new group, all sharing one texture path: the floor at
            // the given points, a copy at z = -0.01, and a copy with the area cut out.
            try
            {
                _floorGroup = _preview.CreateGroup();
                IGeometryNode[] floorNode = new IGeometryNode[4];

                floorNode[0] = _preview.CreateConstructor();
                floorNode[1] = _preview.CreateConstructor();
                floorNode[2] = _preview.CreateConstructor();
                floorNode[3] = _preview.CreateConstructor();
                //== compose vertices ============================== 
                string texturePath = File.Exists(texture[0])
                    ? texture[0]
                    : BuildTexturePath(texture, _strDefFloorTexture);
                // Texture lookup order: texture[0] as given, then BuildTexturePath's candidates,
                // then _rootPath joined with the default floor texture. The join works by plain
                // concatenation because that path begins with a separator.
                if (!File.Exists(texturePath))
                    texturePath = _rootPath + _strDefFloorTexture;
                int[] texVecGen = { 0, 0, 1 };
                // add outer visible floor solid object
                SetBlockVertices(floorNode[0], floorPoints, 0, 0, texturePath, objName, false);
                // Mode 0 gives UVs equal to x and y. A null material makes Make3DRectangle create
                // a base material with the texture, and a null parent leaves the node loose until
                // it is added to the floor group below.
                Make3DRectangle(floorNode[0], texturePath, objName, null, null);
                var floorPointsLowered = new Poly3(floorPoints);
                // lower the floor copy slightly
                for (int i = 0; i < floorPointsLowered.PointCount; i++)
                    floorPointsLowered.Points[i].z = -0.01;
                // add lowered floor solid object
                SetBlockVertices(floorNode[3], floorPointsLowered, 0, 0, texturePath, objName, false);
                // The lowering step sets every z to -0.01 rather than subtracting, so a floor
                // whose points are not at z 0 becomes flat at that height.
                Make3DRectangle(floorNode[3], texturePath, objName, null, null);
                // Overrides the false TwoSided set by BaseMaterial, so both of these faces show
                // from above and below.
                floorNode[0].Material.TwoSided = true;
                floorNode[3].Material.TwoSided = true;
                // add area object with a hole
                SetBlockVertices(floorNode[1], floorPoints, 0, 0, texturePath, objName, false);
                // The hole contour is added before Make3DRectangle calls AddFace, the same order
                // AddHole follows for walls.
                AddKnifeHole(floorNode[1], area);
                Make3DRectangle(floorNode[1], texturePath, objName, null, null);
                _preview.CurrentObject = _floorGroup;
                _floorGroup.AddChild(floorNode[0]);
                _floorGroup.AddChild(floorNode[1]);
                _floorGroup.AddChild(floorNode[3]);
                SceneFloor sFloor = new SceneFloor(_floorGroup, floorPoints, _preview, _rootPath);
                return sFloor;
            }
            catch (Exception)
            {
                // Any failure, such as a null area, is logged and gives null, so callers must
                // check the returned floor.
                Brivelin.CyUtil.Logging.Log(this, "Error cerating ceiling object");
                return null;
            }
        }

        /// <summary>
        /// creates ceiling
        /// </summary>
        public SceneCeiling CreateCeiling(Poly3 points, string[] material, string[] ceilingTexture)
        {
            try
            {
                // A null poly becomes an empty one, so a ceiling node with no vertices is still
                // created.
                if (points == null)
                    points = new Poly3();
                // Material lookup: material[1] under _rootPath, then material[0] as given, else an
                // empty path, which leaves material1 null.
                string materialPath = Path.Combine(_rootPath, material[1]);
                points.Closed = true;
                points.Winding = Util.WindingRule.CCW;
                if (!File.Exists(materialPath))
                {
                    materialPath = File.Exists(material[0])
                        ? material[0]
                        : string.Empty;
                }
                // creating the object
                string ceilTexturePath = Path.Combine(_rootPath, ceilingTexture[1]);
                IMaterial material1 = null;
                // loading a texture
                if (!File.Exists(ceilTexturePath))
                {
                    // Texture lookup follows the same order; if no file is found, the path is
                    // empty.
                    ceilTexturePath = File.Exists(ceilingTexture[0])
                        ? ceilingTexture[0]
                        : string.Empty;
                }
                // SceneManager.FindMaterial is tried before SceneManager.LoadMaterial. If
                // material1 stays null, Make3DRectangle builds a base material from
                // ceilTexturePath instead.
                if (File.Exists(materialPath))
                    material1 = SceneManager.FindMaterial(materialPath) ?? SceneManager.LoadMaterial(materialPath);
                var node = _preview.CreateGroup();
                var ceiling1 = _preview.CreateConstructor();
                // UVs come from each point's offset to the first point, and the ceiling gets no
                // hole contours.
                SetBlockVertices(ceiling1, points, ResourceHelper.GetString("strCeiling"), true, false, false);
                Make3DRectangle(ceiling1, ceilTexturePath, ResourceHelper.GetString("strCeiling"), null, material1);
                node.AddChild(ceiling1);
                _preview.CurrentObject = node;
                // _ceiling keeps this instance, and SetRoom passes it to the SceneStory.
                _ceiling = new SceneCeiling(node, points, _preview, _rootPath);
                return _ceiling;
            }
            catch (Exception)
            {
                // A failure is logged and gives null without changing _ceiling.
                Brivelin.CyUtil.Logging.Log(this, "Error cerating ceiling object");
            }
            return null;
        }



        /// <summary>
        /// add knife hole
        /// </summary>
        public void AddHole(IGeometryNode newObj, ContourPoly wallPoly, bool isInner)
        {
            // check for windows
            if (_windows == null || _windows.Count == 0)
                return;
            // Window 0 alone decides the mode. If it lacks an inner or outer contour of at least
            // three points, KnifeHole cuts a rectangle for every window from its position and
            // size, using the wall poly's first point as origin. Otherwise every window's contour
            // is traced as given.
            bool isEmpty = _windows[0].OuterPoly == null || _windows[0].OuterPoly.PointCount < 3 ||
                           _windows[0].InnerPoly == null || _windows[0].InnerPoly.PointCount < 3;
            if (isEmpty)
            {
                KnifeHole(newObj, wallPoly[0], isInner);
                return;
            }
            // Hole contour jj uses the inner contour on inner faces and the outer contour on outer
            // faces. Each vertex's UV is the first contour point minus that vertex, the same rule
            // SetBlockVertices uses for the wall outline.
            for (short jj = 0; jj < _windows.Count; jj++)
            {
                Poly3 holePoly = new Poly3(isInner ? _windows[jj].InnerPoly : _windows[jj].OuterPoly);
                foreach (var holeVertex in holePoly.Points)
                    newObj.AddHoleVertex(jj, holeVertex.x, holeVertex.y, holeVertex.z, holePoly.Points[0].x - holeVertex.x, holePoly.Points[0].y - holeVertex.y);
            }
        }

        /// <summary>
        /// Cuts one rectangular hole per window into newObject, oriented by the axis of the wall in
        /// slot _lastActiveWallIndex, and records each box in _bbCoord, which needs a six-value row
        /// per window. The window position is treated as the hole centre, so half the size is
        /// subtracted to reach the corner. Example on an x wall: position (3, 0, 1.2) and size (1,
        /// 0.2, 1.4) give x from 2.5 to 3.5 and z from 0.5 to 1.9 at the wall's y. A wall on any
        /// other axis gets no holes.
        /// </summary>
        private void KnifeHole(IGeometryNode newObject, Vector3 wallOrig, bool isInner)
        {
            Axis axis = _walls[_lastActiveWallIndex].WallAxis;
            double holeHorIndent = 0;
            double holeVertIndent = 0;
            double holeDepthIndent = 0;
            for (short jj = 0; jj < _windows.Count; jj++)
            {
                //== get begin of hole ==============================
                _windows[jj].GetPosition(ref holeHorIndent, ref holeVertIndent, ref holeDepthIndent);
                double hWidth = _windows[jj].Size.x;
                double hHeight = _windows[jj].Size.y;
                double hDepth = _windows[jj].Size.z;

                holeHorIndent = holeHorIndent - hWidth / 2;
                holeVertIndent = holeVertIndent - hHeight / 2;
                holeDepthIndent = holeDepthIndent - hDepth / 2;
                // fix for double deviation
                holeHorIndent = Util.Round(holeHorIndent, 4);
                holeVertIndent = Util.Round(holeVertIndent, 4);
                holeDepthIndent = Util.Round(holeDepthIndent, 4);
                // Offsets of the hole corner from the wall origin; the hole vertices use them as
                // texture coordinates.
                double dX = holeHorIndent - wallOrig.x;
                double dY = holeVertIndent - wallOrig.y;
                double dZ = holeDepthIndent - wallOrig.z;
                short i = jj;

                // On an x wall the hole lies in the x-z plane at the wall's y, sized by width and
                // the z size. On a y wall it lies in the y-z plane at the wall's x, sized by
                // height and the z size.
                if (axis == Axis.x)
                {
                    if (isInner)
                    {
                        newObject.AddHoleVertex(i, holeHorIndent, wallOrig.y, holeDepthIndent, dX, dZ);
                        newObject.AddHoleVertex(i, holeHorIndent + hWidth, wallOrig.y, holeDepthIndent, dX + hWidth, dZ);
                        newObject.AddHoleVertex(i, holeHorIndent + hWidth, wallOrig.y, holeDepthIndent + hDepth, dX + hWidth,
                                                dZ + hDepth);
                        newObject.AddHoleVertex(i, holeHorIndent, wallOrig.y, holeDepthIndent + hDepth, dX, dZ + hDepth);
                    }
                    else
                    {
                        newObject.AddHoleVertex(i, holeHorIndent, wallOrig.y, holeDepthIndent, dX, dZ);
                        newObject.AddHoleVertex(i, holeHorIndent + hWidth, wallOrig.y, holeDepthIndent, dX + hWidth, dZ);
                        newObject.AddHoleVertex(i, holeHorIndent + hWidth, wallOrig.y, holeDepthIndent + hDepth, dX + hWidth,
                                                dZ + hDepth);
                        newObject.AddHoleVertex(i, holeHorIndent, wallOrig.y, holeDepthIndent + hDepth, dX, dZ + hDepth);
                    }
                    // The stored row is the corner followed by the full size, including the
                    // dimension the hole itself does not span.
                    _bbCoord[jj][0] = holeHorIndent;
                    _bbCoord[jj][1] = wallOrig.y;
                    _bbCoord[jj][2] = holeDepthIndent;
                    _bbCoord[jj][3] = hWidth;
                    _bbCoord[jj][4] = hHeight;
                    _bbCoord[jj][5] = hDepth;
                }
                else if (axis == Axis.y)
                {
                    if (isInner)
                    {
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent, holeDepthIndent, dY, dZ);
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent, holeDepthIndent + hDepth, dY, dZ + hDepth);
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent + hHeight, holeDepthIndent + hDepth, dY + hHeight,
                                                dZ + hDepth);
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent + hHeight, holeDepthIndent, dY + hHeight, dZ);
                    }
                    else
                    {
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent, holeDepthIndent, dY, dZ);
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent, holeDepthIndent + hDepth, dY, dZ + hDepth);
                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent + hHeight, holeDepthIndent + hDepth, dY + hHeight,
                                                dZ + hDepth);

                        newObject.AddHoleVertex(i, wallOrig.x, holeVertIndent + hHeight, holeDepthIndent, dY + hHeight, dZ);
                    }

                    _bbCoord[jj][0] = wallOrig.x;
                    _bbCoord[jj][1] = holeVertIndent;
                    _bbCoord[jj][2] = holeDepthIndent;
                    _bbCoord[jj][3] = hWidth;
                    _bbCoord[jj][4] = hHeight;
                    _bbCoord[jj][5] = hDepth;
                }
            }
        }

        /// <summary>
        /// replace wall with holes
        /// </summary>
        public ISceneNode ReplaceWallWithHoles(SceneWall wall)
        {
            // Rebuilds an existing wall in place. The old solid is put in _Solid, so CreateWall's
            // AddSolid deletes it and drops it from the story. A new solid with window holes and
            // reveals then takes its place in the story and in wall.SceneObj. _isWallSolidClear
            // false stops CreateWall from registering a second SceneWall.
            try
            {
                _isWallSolidClear = false;
                _Solid = wall.SceneObj;
                _solids = new IGeometryNode[4 + wall.Windows.Count];
                _windows = wall.Windows;
                // KnifeHole reads the wall axis from this slot, so the wall's GroupObjId must be
                // its index in _walls.
                _lastActiveWallIndex = wall.GroupObjId;
                var windowCount = wall.Windows.Count;
                
                if (windowCount > 0)
                {
                    // While this wall is rebuilt, _biGlue gives its outer and inner faces
                    // window holes.
                    _biGlue = true;
                    _windows = wall.Windows;
                    // One six-value row per window for KnifeHole to fill.
                    _bbCoord = new double[_windows.Count][];
                    for (var g = 0; g < _windows.Count; g++)
                        _bbCoord[g] = new double[6];
                }
                // Depth can be negative; its absolute value is used as the thickness.
                _wallThickness = Util.Abs(wall.Depth);
                _wallHeight = wall.WorldExt.z;
                // Materials are cloned from children 0 and 2 of the old solid before CreateWall
                // deletes that solid.
                _knifeMaterials[0] = (IMaterial)wall.SceneObj.GetChild(0).Material.Clone();
                _knifeMaterials[1] = (IMaterial)wall.SceneObj.GetChild(2).Material.Clone();
                // CreateWall advances the cursor after building, so afterwards it sits one past
                // this wall's id; no slot is written because _isWallSolidClear is false.
                _currentSurface = wall.GroupObjId;
                CreateWall(wall.WallPoly, wall.Name, true, 4);
                // Reset so walls built later by CreateWallSolid or SetRoom get no window holes.
                _biGlue = false;
                // Reveals hang under the first child of the new _Solid, so they must follow
                // CreateWall.
                RebuildInnerWalls(wall);
                // With no story, this line throws. The error is logged and the new solid is still
                // returned, but it is not stored in wall.SceneObj.
                _Solid.Parent = (_Story.StorySolid);
                wall.SceneObj = _Solid;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            try { return _Solid; }
            catch (Exception x)
            {
                if (Globals.IsDebug)
                    Globals.ShowMessage(@"return new PreviewObject(theWall), Message: " + x.Message);
            }
            return _Solid;
        }

        /// <summary>
        /// generate wall solid object
        /// </summary>
        public ISceneNode CreateWallSolid(SceneWall wall)
        {
            // Builds a wall solid from a SceneWall's stored polygons and material paths and
            // registers it in the next slot of _walls. Slots fill in call order, and this method
            // has no try, so a call past the last slot throws to the caller.
            SetSingleMaterial1(wall.MaterialPaths, wall.TexturePaths);
            // clearSceneObjcts false leaves any previous solid in the scene, unlike
            // ReplaceWallWithHoles.
            SetBlockVerticesAll(wall.WallPoly.GetContourPolys(true), wall.Name, false, wall.WallPoly.UpperPolys);
            _Solid.Name = wall.Name;
            _preview.Redraw();
            _preview.CurrentObject = _Solid;

            // As in CreateWall, the wall's position is the first point of its first contour.
            var point0 = wall.WallPoly.GetContourPolys(true)[0][0];
            wall.SetPosition(point0.x, point0.y, point0.z);
            // 12 matches the twelve face nodes from SetBlockVerticesAll; room walls built through
            // CreateWall record 4 instead.
            wall.Surfaces = 12;
            _lastActiveWallIndex = _currentSurface;
            _walls[_currentSurface++] = wall;
            wall.SceneObj = _Solid;
            wall.ApplyCachedMaterials();

            // The solid is parented only when it is not yet a child of the story group.
            if (_Story != null && _Story.StorySolid.FindChild(_Solid) < 0)
                _Solid.Parent = (_Story.StorySolid);
            return _Solid;
        }

        /// <summary>
        /// generates a wall solid object with holes
        /// </summary>
        private void SetBlockVerticesAll(List<ContourPoly> holesList, string sceneObjName, bool clearSceneObjcts,
                                        List<ContourPoly> upsideHoles)
        {
            // Each contour i gets two face nodes: 2i as given and 2i+1 reversed, so each face
            // shows from both sides. Contour 0 is the outer face and 1 the inner face; both are
            // named after the wall and cut by AddHole while _biGlue is set. Contours 2 to 5 use
            // material 0. holesList must hold six contours, and contour 3 is skipped when
            // upsideHoles is given.
            const int vertice = 12;
            _solids = new IGeometryNode[vertice];

            // AddSolid creates a new _Solid group and twelve empty face nodes; with
            // clearSceneObjcts set, it first deletes the previous solid.
            AddSolid(clearSceneObjcts);


            try
            {
                SetBlockVertices(_solids[0], holesList[0],
                                 sceneObjName + "(" + ResourceHelper.GetString("strOuterWall") + ")", true, false, _biGlue);

                var pol1 = new ContourPoly((Poly3)holesList[0]);
                pol1.Revert();
                SetBlockVertices(_solids[1], pol1,
                                 sceneObjName + "(" + ResourceHelper.GetString("strOuterWall") + ")", true, false, _biGlue);

                SetBlockVertices(_solids[2], holesList[1],
                                 sceneObjName + "(" + ResourceHelper.GetString("strInnerWall") + ")", true, true, _biGlue);
                pol1 = new ContourPoly((Poly3)holesList[1]);
                pol1.Revert();
                SetBlockVertices(_solids[3], pol1,
                                 sceneObjName + "(" + ResourceHelper.GetString("strInnerWall") + ")", true, true, _biGlue);

                SetBlockVertices(_solids[4], holesList[2],
                                 ResourceHelper.GetString("rsWall"), true, false, false);
                pol1 = new ContourPoly((Poly3)holesList[2]);
                pol1.Revert();
                SetBlockVertices(_solids[5], pol1, ResourceHelper.GetString("rsWall"), true, false, false);

                // add upside-down holes
                if (upsideHoles != null)
                {
                    // Each upside poly gets a front face and a reversed face parented to
                    // _solids[6]. That node then hangs under the outer face node and gets no
                    // vertices of its own on this path.
                    foreach (var upsideHole in upsideHoles)
                    {
                        var solid = new IGeometryNode[1];
                        solid[0] = _preview.CreateConstructor();
                        SetBlockVertices(solid[0], upsideHole, ResourceHelper.GetString("rsWall"), false, false, false);
                        Make3DRectangle(solid[0], null, "", _solids[6], _knifeMaterials[0]);
                        var thePoly = new ContourPoly((Poly3)upsideHole);
                        thePoly.Revert();
                        var solid1 = new IGeometryNode[1];
                        solid1[0] = _preview.CreateConstructor();
                        SetBlockVertices(solid1[0], thePoly, ResourceHelper.GetString("rsWall"), false, false, false);
                        Make3DRectangle(solid1[0], null, "", _solids[6], _knifeMaterials[0]);
                    }
                    _solids[6].Parent = (_solids[0]);
                }
                else
                {
                    // Without upside polys, contour 3 fills nodes 6 and 7 like the other contours.
                    SetBlockVertices(_solids[6], holesList[3], ResourceHelper.GetString("rsWall"),
                                     true, false, false);
                    pol1 = new ContourPoly((Poly3)holesList[3]);
                    pol1.Revert();
                    SetBlockVertices(_solids[7], pol1, ResourceHelper.GetString("rsWall"),
                                     true, false, false);
                    Make3DRectangle(_solids[6], null, "", null, _knifeMaterials[0]);
                }


                SetBlockVertices(_solids[8], holesList[4], ResourceHelper.GetString("rsWall"),
                                 true, false, false);
                pol1 = new ContourPoly((Poly3)holesList[4]);
                pol1.Revert();
                SetBlockVertices(_solids[9], pol1, ResourceHelper.GetString("rsWall"), true, false, false);

                SetBlockVertices(_solids[10], holesList[5], ResourceHelper.GetString("rsWall"),
                                 true, false, false);
                pol1 = new ContourPoly((Poly3)holesList[5]);
                pol1.Revert();
                SetBlockVertices(_solids[11], pol1, ResourceHelper.GetString("rsWall"), true, false, false);
            }
            catch (Exception e)
            {
                // A short contour list or any other failure is logged, and the faces built so far
                // stay in _Solid.
                Brivelin.CyUtil.Logging.Log(this, e);
            }
        }

        /// <summary>
        /// generates wall object
        /// </summary>
        private ISceneNode CreateWall(WallPoly poly, string wallName, bool isSingleObject, int surf)
        {
            // GetContourPolys(true) supplies the contour list. Its first contour's first point
            // becomes the wall position.
            List<ContourPoly> holesList = poly.GetContourPolys(true);
            // isSingleObject is passed on as clearSceneObjcts, so true deletes the current _Solid
            // before the new one is made.
            SetBlockVerticesAll(holesList, wallName, isSingleObject, poly.UpperPolys);

            Vector3 point0 = holesList[0][0];
            _Solid.Name = wallName;
            _Solid.SnapTarget = true;
            _preview.CurrentObject = _Solid;
            // Example: SetRoom builds wall 0 in slot 0 with GroupObjId 0 and moves the cursor to
            // 1. When ReplaceWallWithHoles clears this flag, the call only advances the cursor.
            if (_isWallSolidClear)
            {
                _walls[_currentSurface] = new SceneWall(_preview, _Solid, _rootPath);
                _walls[_currentSurface].Name = wallName;
                _walls[_currentSurface].SetPosition(point0[0], point0[1], point0[2]);
                _walls[_currentSurface].Surfaces = surf;
                _walls[_currentSurface].SetPolys(poly);
                _lastActiveWallIndex = _currentSurface;
                _walls[_currentSurface].GroupObjId = _currentSurface;
            }
            // Reset here, so the next call registers a wall again unless its caller clears the
            // flag anew.
            _isWallSolidClear = true;
            _currentSurface++;
            return _Solid;
        }

        /// <summary>
        /// sets block vertices
        /// </summary>
        private void SetBlockVertices(IGeometryNode solid, Poly3 holesList, int mode, int aa, string textureName, string sceneObjName,
                                      bool addPolygon)
        {
            // UVs are the point's x and y. Mode 2 with aa 1 uses z for v instead, and mode 2 with
            // any other aa keeps y. Floor callers pass mode 0, so floor UVs equal floor
            // coordinates.
            var vU = new double[holesList.PointCount];
            var vV = new double[holesList.PointCount];
            for (int ii = 0; ii < holesList.PointCount; ii++)
            {
                vU[ii] = holesList.Points[ii].x;
                vV[ii] = holesList.Points[ii].y;
                if (mode == 2)
                {
                    vV[ii] = aa == 1 ? holesList.Points[ii].z : holesList.Points[ii].y;
                }
            }

            try
            {
                // If a vertex fails, the error is logged and the remaining vertices are skipped,
                // yet the face below can still be added.
                for (int ii = 0; ii < holesList.PointCount; ii++)
                {
                    solid.AddVertex(holesList.Points[ii].x, holesList.Points[ii].y, holesList.Points[ii].z, vU[ii], vV[ii]);
                }
            }
            catch (Exception c)
            {
                Brivelin.CyUtil.Logging.Log(this, c);
            }
            // The face goes under _Solid with a new base material that loads textureName.
            if (addPolygon)
                Make3DRectangle(solid, textureName, sceneObjName, _Solid, null);
        }

        /// <summary>
        /// adds the vertices of an axis-aligned rectangle given by a start point and offsets
        /// </summary>
        private void SetBlock2Vertices(IGeometryNode dsp, Vector3 vector, double xOffset, double yOffset, double zOffset,
                                      ISceneNode sceneObj, string textureName, string sceneObjName, bool stepUp, Axis wallAxis, bool twoSided)
        {
            // Adds four vertices of an axis-aligned rectangle and a face using _knifeMaterials[0].
            // A negative offset is made positive by moving the start point back; for example,
            // start x 1 with xOffset -0.5 becomes start x 0.5 with xOffset 0.5. stepUp swaps the u
            // and v extents.
            var begPoint = new Vector3(vector);
            if (yOffset < 0)
            {
                begPoint[1] += yOffset;
                yOffset *= -1;
            }
            if (xOffset < 0)
            {
                begPoint[0] += xOffset;
                xOffset *= -1;
            }
            double uOffset = xOffset;
            double vOffset = yOffset;
            if (stepUp)
            {
                vOffset = xOffset;
                uOffset = yOffset;
            }
            // Zero xOffset gives a rectangle in the y-z plane and zero yOffset one in the x-z
            // plane. Otherwise the rectangle lies flat at the start z, and its vertex order
            // depends on the wall axis and twoSided.
            if (xOffset == 0)
            {
                dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2], vOffset, 0);
                dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2] + zOffset, vOffset, zOffset);
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2] + zOffset, 0, zOffset);
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, 0);
            }
            else if (yOffset == 0)
            {
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, 0);
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2] + zOffset, 0, zOffset);
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2] + zOffset, uOffset, zOffset);
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2], uOffset, 0);
            }
            else if (wallAxis == Axis.x)
            {
                if (!twoSided)
                {
                    dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, 0);
                    dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2], uOffset, 0);
                    dsp.AddVertex(begPoint[0] + xOffset, begPoint[1] + yOffset, begPoint[2], uOffset, vOffset);
                    dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2], 0, vOffset);
                }
                else
                {
                    dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2], uOffset, 0);
                    dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, 0);
                    dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2], 0, vOffset);
                    dsp.AddVertex(begPoint[0] + xOffset, begPoint[1] + yOffset, begPoint[2], uOffset, vOffset);
                }
            }
            else if (twoSided)
            {
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, 0);
                dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2], 0, vOffset);
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1] + yOffset, begPoint[2], uOffset, vOffset);
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2], uOffset, 0);
            }
            else
            {
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1], begPoint[2], uOffset, 0);
                dsp.AddVertex(begPoint[0] + xOffset, begPoint[1] + yOffset, begPoint[2], uOffset, 0);
                dsp.AddVertex(begPoint[0], begPoint[1] + yOffset, begPoint[2], uOffset, vOffset);
                dsp.AddVertex(begPoint[0], begPoint[1], begPoint[2], 0, vOffset);
            }
            string texPath = textureName;
            try
            {
                if (!string.IsNullOrEmpty(texPath) && texPath.Substring(1, 2) != @":\")
                    texPath = textureName;
            }
            catch (Exception)
            {
            }
            // A non-null material is passed, so Make3DRectangle loads no texture from texPath.
            Make3DRectangle(dsp, texPath, sceneObjName, sceneObj, _knifeMaterials[0]);
        }

        /// <summary>
        /// generates a solid object with holes
        /// </summary>
        private void SetBlockVertices(IGeometryNode nodeNode, Poly3 outer, string sceneObjName, bool addPolygon, bool isInner, bool addHole)
        {
            // Vertices come from a ContourPoly built from outer. Each UV is the first point minus
            // the vertex; for example, first point (2.2, 1.7) and vertex (-2.2, 1.7) give u 4.4
            // and v 0.
            ContourPoly tempPoly = new ContourPoly(outer);
            Globals.Round4(outer);

            for (int ii = 0; ii < tempPoly.PointCount; ii++)
            {
                nodeNode.AddVertex(tempPoly.Points[ii].x, tempPoly.Points[ii].y, tempPoly.Points[ii].z,
                                     tempPoly.Points[0].x - tempPoly.Points[ii].x,
                                     tempPoly.Points[0].y - tempPoly.Points[ii].y);
            }

            // Holes are added after all outline vertices and before any face is made.
            if (addHole)
            {
                AddHole(nodeNode, tempPoly, isInner);
            }


            // The face hangs under _Solid: inner faces take _knifeMaterials[1], all others
            // _knifeMaterials[0]. With addPolygon false, the caller must call Make3DRectangle
            // itself.
            if (addPolygon)
                Make3DRectangle(nodeNode, null, sceneObjName, _Solid, isInner ? _knifeMaterials[1] : _knifeMaterials[0]);
        }

        /// <summary>
        /// generates 3D object
        /// </summary>
        private void Make3DRectangle(IGeometryNode solidObj, string texturePath, string sceneObjName, ISceneNode parent, IMaterial material)
        {
            // Turns the vertices and hole vertices in solidObj into a face. It assigns a material
            // (making a base material with the texture when none is given), names the node, adds
            // the face, parents it if a parent is given, then recomputes normals and vertex-mode
            // texture coordinates. A failure is logged and leaves the node as far as it got.
            try
            {
                if (material == null)
                {
                    material = BaseMaterial(_preview.CreateMaterial());
                    material.BaseTexture = _preview.LoadTexture(texturePath);
                }
                solidObj.Material = material;
                solidObj.Name = sceneObjName;
                solidObj.AddFace();

                if (parent != null)
                    solidObj.Parent = parent;
                solidObj.RecalcNormals();
                solidObj.RecalcTexcoords(TextureMode.Vertex);
                _preview.InvalidateCaches();
            }
            catch (Exception a)
            {
                Brivelin.CyUtil.Logging.Log(this, a);
            }
        }

        /// <summary>
        /// rebuilds inner walls of the room
        /// </summary>
        private void RebuildInnerWalls(SceneWall wall)
        {
            // Adds the faces that line each window opening between its inner and outer contours,
            // each face doubled in reverse and hung under the first child of the new _Solid with
            // _knifeMaterials[0].
            foreach (SceneWindow window in wall.Windows)
            {
                // Windows without usable inner or outer contours get no reveals.
                if (window.InnerPoly == null || window.InnerPoly.PointCount < 3 ||
                    window.OuterPoly == null || window.OuterPoly.PointCount < 3)
                    continue;
                // The closing quad joins the last and first inner points to the matching outer
                // points. The outer contour is indexed with the inner count, so it needs at least
                // as many points as the inner one.
                Poly3 sillPoly = new Poly3();
                sillPoly.Points.Add(new Vector3(window.InnerPoly.Points[0]));
                sillPoly.Points.Add(new Vector3(window.InnerPoly.Points[window.InnerPoly.Points.Count - 1]));
                sillPoly.Points.Add(new Vector3(window.OuterPoly.Points[window.InnerPoly.Points.Count - 1]));
                sillPoly.Points.Add(new Vector3(window.OuterPoly.Points[0]));
                var sN = _preview.CreateConstructor();
                SetBlockVertices(sN, sillPoly, "LowerReveal", false, false, false);
                Make3DRectangle(sN, null, "LowerReveal", _Solid.GetChild(0), _knifeMaterials[0]);
                sillPoly.Revert();
                sN = _preview.CreateConstructor();
                SetBlockVertices(sN, sillPoly, "LowerReveal", false, false, false);
                Make3DRectangle(sN, null, "LowerReveal", _Solid.GetChild(0), _knifeMaterials[0]);
                // One quad per remaining edge: inner jj, inner jj+1, outer jj+1, outer jj.
                // Example: a four-point window gives one LowerReveal and three Reveal quads, eight
                // face nodes in all.
                for (int jj = 0; jj < window.InnerPoly.PointCount - 1; jj++)
                {
                    Poly3 tempPoly = new Poly3();
                    tempPoly.Points.Add(new Vector3(window.InnerPoly.Points[jj]));
                    tempPoly.Points.Add(new Vector3(window.InnerPoly.Points[jj + 1]));
                    tempPoly.Points.Add(new Vector3(window.OuterPoly.Points[jj + 1]));
                    tempPoly.Points.Add(new Vector3(window.OuterPoly.Points[jj]));
                    tempPoly.Closed = true;
                    sN = _preview.CreateConstructor();
                    SetBlockVertices(sN, tempPoly, "Reveal " + jj, false, false, false);
                    Make3DRectangle(sN, null, "Reveal " + jj, _Solid.GetChild(0), _knifeMaterials[0]);
                    var poly2 = new Poly3(tempPoly);
                    poly2.Revert();
                    sN = _preview.CreateConstructor();
                    SetBlockVertices(sN, poly2, "Reveal " + jj, false, false, false);
                    Make3DRectangle(sN, null, "Reveal " + jj, _Solid.GetChild(0), _knifeMaterials[0]);
                }
            }
        }

        /// <summary>
        /// adds a hole in object
        /// </summary>
        private static void AddKnifeHole(IGeometryNode solidObject, SceneObject sceneObject)
        {
            // A null sceneObject throws at GetCenter, which CreateFloor catches.
            double cX;
            double cY;
            double cZ;
            // The hole is a rectangle running from the area's lower corner in the +x and +y
            // directions by its size. Its UVs equal its coordinates. It is always contour 0.
            sceneObject.GetCenter(out cX, out cY, out cZ);
            // Every hole vertex is placed at z 0, whatever the height of the face being cut.
            solidObject.AddHoleVertex(0, cX + sceneObject.Size[0], cY, 0, cX + sceneObject.Size[0], cY);
            solidObject.AddHoleVertex(0, cX, cY, 0, cX, cY);
            solidObject.AddHoleVertex(0, cX, cY + sceneObject.Size[1], 0, cX, cY + sceneObject.Size[1]);
            solidObject.AddHoleVertex(0, cX + sceneObject.Size[0], cY + sceneObject.Size[1], 0, cX + sceneObject.Size[0], cY + sceneObject.Size[1]);
        }

        /// <summary>
        /// builds the path to the texture
        /// </summary>
        private string BuildTexturePath(String[] path, string defaultPath)
        {
            // Candidates in order: _rootPath/Textures/path[0], then path[0] as given, then path[1]
            // if present; if none exists, defaultPath is returned. Example: a single entry naming
            // a file found nowhere returns defaultPath. An empty array throws to the caller,
            // because path[0] is read before the try.
            string str = Path.Combine(_rootPath, "Textures", path[0]);
            try
            {
                if (!File.Exists(str))
                {
                    str = path[0];
                    if (!File.Exists(str))
                    {
                        if (path.Length > 1)
                            str = path[1];
                        if (!File.Exists(str))
                            return defaultPath;
                    }
                }
                return str;
            }
            catch
            {
                return defaultPath;
            }
        }

        /// <summary>
        /// creates a new solid group and its geometry nodes
        /// </summary>
        /// <param name="clrObjs">removes the previous solid first</param>
        private void AddSolid(bool clrObjs)
        {
            // Fills every slot of _solids, so callers size the array first. With clrObjs set, the
            // old solid is deleted from the preview and removed from the story before _Solid is
            // replaced.
            if (clrObjs)
            {
                _preview.DeleteObject(_Solid);
                if (_Story != null) { _Story.StorySolid.RemoveChild(_Solid); }
            }
            _Solid = _preview.CreateGroup();
            for (int ii = 0; ii < _solids.Length; ii++)
            {
                _solids[ii] = _preview.CreateConstructor();
            }
        }

        /// <summary>
        /// generates a base material
        /// </summary>
        public static IMaterial BaseMaterial(IMaterial material)
        {
            // Same as the two-argument form with false.
            return BaseMaterial(material, false);
        }

        /// <summary>
        /// generates a base material
        /// </summary>
        public static IMaterial BaseMaterial(IMaterial material, bool twoSided)
        {
            // Sets a white, fully diffuse, non-specular look with TwoSided off, and returns the
            // same instance it was given; CreateFloor turns TwoSided on afterwards for its floor
            // faces.
            material.TwoSided = false;
            material.BaseColor = new Color4(1, 1, 1);
            material.DiffuseIntensity = 1;
            material.SpecularColor = new Color4(1, 1, 1);
            material.SpecularIntensity = 0;
            material.Shininess = 0.5;
            return material;
        }

        /// <summary>
        /// builds the wall
        /// </summary>
        /// <returns>returns the poly of the wall</returns>
        private static Poly3 BuildWall(Vector3 beginPoint, Axis wallAxis, Direction dir, double dimensionK, double constHeight)
        {
            // Returns four points: base start, top start, top end, base end, so point 3 is where
            // the next wall begins. dirInt is 1 for Left and -1 for Right; along x the run
            // subtracts length times dirInt, and along y it adds it. Example: start (2.2, 1.7, 0),
            // axis x, Left, length 4.4 ends at (-2.2, 1.7, 0). Any other axis gives an empty poly.
            var wallPoly = new Poly3();
            int dirInt = dir == Direction.Left ? 1 : -1;
            if (wallAxis == Axis.x)
            {
                wallPoly.Points.Add(new Vector3(beginPoint.x, beginPoint.y, beginPoint.z));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[0].x, wallPoly.Points[0].y, wallPoly.Points[0].z + constHeight));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[1].x - dimensionK * dirInt, wallPoly.Points[1].y, wallPoly[1].z));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[2].x, wallPoly.Points[2].y, wallPoly.Points[0].z));
            }
            if (wallAxis == Axis.y)
            {
                wallPoly.Points.Add(new Vector3(beginPoint[0], beginPoint[1], beginPoint[2]));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[0].x, wallPoly.Points[0].y, wallPoly.Points[0].z + constHeight));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[1].x, wallPoly.Points[1].y + dimensionK * dirInt, wallPoly[1][2]));
                wallPoly.Points.Add(new Vector3(wallPoly.Points[2].x, wallPoly.Points[2].y, wallPoly.Points[0].z));
            }
            return wallPoly;
        }

        /// <summary>
        /// sets the material and texture
        /// </summary>
        /// <returns>returns an instance of the texture</returns>
        public static IMaterial SetSingleMaterial(string[] materialName, string[] textureName, string altTexture, string rootPath)
        {
            // Material: materialName[0] under rootPath, then materialName[1] as given, each looked
            // up among loaded materials before loading; otherwise a new base material.
            IMaterial material;
            var matPath = Path.Combine(rootPath, materialName[0]);
            if (File.Exists(matPath))
                material = SceneManager.FindMaterial(matPath)
                           ?? SceneManager.LoadMaterial(matPath);
            else if (File.Exists(materialName[1]))
                material = SceneManager.FindMaterial(materialName[1])
                           ?? SceneManager.LoadMaterial(materialName[1]);
            else
                material = BaseMaterial(SceneManager.CreateBaseMaterial());
            var texPath = textureName[0];
            // The leading backslash is dropped because Path.Combine returns the second path
            // unchanged when it is rooted, which would bypass rootPath.
            if (texPath.StartsWith(@"\"))
                texPath = texPath.Remove(0, 1);
            texPath = Path.Combine(rootPath, texPath);
            // Texture fallbacks: textureName[1], then altTexture. If none exists, the material
            // keeps whatever texture it already had.
            if (!File.Exists(texPath))
                texPath = textureName[1];
            if (!File.Exists(texPath))
                texPath = altTexture;
            if (File.Exists(texPath))
                material.BaseTexture = SceneManager.LoadTexture(texPath);
            return material;
        }

        /// <summary>
        /// sets the 1st material and texture
        /// </summary>
        /// <param name="materialName">material paths</param>
        /// <param name="textureName">texture paths</param>
        private void SetSingleMaterial1(string[][] materialName, string[][] textureName)
        {
            // Index 0 falls back to the inner wall texture and index 1 to the default wall
            // texture, matching the pair SetRoom builds. Both arrays need two entries, each
            // holding two paths.
            _knifeMaterials = new IMaterial[2];
            _knifeMaterials[0] = SetSingleMaterial(materialName[0], textureName[0], _strInnerWallTexturer, _rootPath);
            _knifeMaterials[1] = SetSingleMaterial(materialName[1], textureName[1], _strDefWallTexturer, _rootPath);
        }

        /// <summary>
        /// returns array of the walls
        /// </summary>
        public SceneWall[] Walls { get { return _walls; } }

        /// <summary>
        /// returns the story
        /// </summary>
        public SceneStory Story { get { return _Story; } set { _Story = value; } }

        /// <summary>
        /// Setting the count discards any registered walls and resets the slot cursor, the active
        /// index and the registration flag, ready for a series of CreateWallSolid calls.
        /// </summary>
        public int WallsCount
        {
            get { return _wallsCount; }
            set
            {
                _wallsCount = value;
                _walls = new SceneWall[_wallsCount];
                _currentSurface = 0;
                _lastActiveWallIndex = 0;
                _isWallSolidClear = true;
            }
        }

        /// <summary>
        /// Holds the ceiling from the last successful CreateCeiling unless replaced through this
        /// setter.
        /// </summary>
        public SceneCeiling Ceiling { get { return _ceiling; } set { _ceiling = value; } }
    }
}
