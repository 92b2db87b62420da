/*
 * Drives Manager's interactive editing end to end and checks the scene, the project data and the
 * undo history it produces. Each test gets a new Manager on a form and a new history list, because
 * xUnit builds a fresh instance of the class for every Fact. Ground points in metres become client
 * pixels through At. From those pixels Pick builds picked-event args, Drop runs the drag-drop
 * sequence, and Click feeds ObjectClicked. Insert, InsertWindow and AddRoom build the scenes the
 * tests edit. Scene renders a text snapshot, so undo and redo can be compared against states
 * recorded after each edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using CyroLor;
using CyroLor.SceneObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The interactive jobs of Manager, driven as a host drives them from its viewer's events,
    /// drag-drop and keys. The viewer shows the ground top-down around the origin, 1 cm a pixel.
    /// They share CyroLorTests' collection: WinForms on Mono (libgdiplus, fontconfig) breaks when
    /// two test classes use it at the same time.
    /// </summary>
    [Collection("CyroLor")]
    public class CyroLorEditingTests
    {
        /// <summary>
        /// A new manager for each test instance, so no selection, copy mode or undo stack carries
        /// over from one Fact to the next.
        /// </summary>
        private readonly Manager manager = CyroLorHost.NewManagerOnForm();
        /// <summary>
        /// Each entry is UnRedoState and UnRedoInfo joined by a space, for example "AddUndoEntry
        /// Chair - Insert". The tests compare the last entry or count entries by prefix.
        /// </summary>
        private readonly List<string> history = new List<string>();

        public CyroLorEditingTests()
        {
            // Hooked in the constructor, before any edit, so history holds every notification from
            // the first insert on. The count checks at the end of the undo test depend on nothing
            // being missed.
            manager.UnRedoChanged += delegate(object sender, UnRedoEventArgs e) { history.Add(e.UnRedoState + " " + e.UnRedoInfo); };
        }

        /// <summary>
        /// Turns a ground point in metres into the viewer's client pixel. At 1 cm a pixel, x = 1
        /// lands 100 pixels from the origin's pixel.
        /// </summary>
        private Point At(double x, double y)
        {
            return CyroLorHost.ClientPoint(manager.Preview, x, y);
        }

        private IObjectPickedEventArgs Pick(double x, double y)
        {
            // The args describe whatever the viewer finds at that pixel. The same point can
            // therefore pick a chair, a wall face, the ceiling or the floor, depending on what the
            // scene holds there.
            Point at = At(x, y);
            return manager.Preview.CreatePickedEventArgs(at.X, at.Y);
        }

        /// <summary>
        /// What the viewer hands on while the user drags node: the node and the point of it under
        /// the mouse.
        /// </summary>
        private static IObjectPickedEventArgs Dragging(ISceneNode node, double x, double y, double z)
        {
            // The dragged node serves as both the picked node and its sub node. The point is in
            // world metres, not pixels, unlike the values At returns.
            return new ObjectPickedEventArgs(node, node, new Vector3(x, y, z), false);
        }

        /// <summary>
        /// Drags a catalogue file into the viewer and drops it on the ground point (x, y).
        /// </summary>
        private void Drop(string catalogFile, double x, double y)
        {
            // All three drag calls use the same pixel, in the order a real drag produces them:
            // enter, over, then drop.
            Point at = At(x, y);
            // The data object carries the catalogue path as a string. The manager decides from
            // that file whether it inserts a fitment, a window or door, a texture or a material.
            DataObject data = new DataObject(CyroLorHost.Catalog(catalogFile));
            manager.DragEnter(new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy), at);
            manager.DragOver(at);
            manager.DragDrop(at);
        }

        private SceneFitment Insert(string model, double x, double y)
        {
            Drop(Path.Combine("Objects", model + ".cyg"), x, y);
            // Relies on the drop appending to Project.Fitments. The first test expects two
            // fitments after a single drop, so index 0 is already taken and the first dropped
            // fitment sits at index 1.
            return (SceneFitment)manager.Project.Fitments[manager.Project.Fitments.Count - 1];
        }

        private void Click(double x, double y)
        {
            // ObjectClicked does different things depending on the mode earlier calls left behind.
            // It can select, place a pending insert, copy or paste, or finish a key command such
            // as snap to wall.
            manager.ObjectClicked(Pick(x, y));
        }

        /// <summary>
        /// A 4 m x 3 m room, walls 0.24 m thick and 2.5 m high; wall 0 runs along x with its
        /// inner face at y = 1.5 and its outer face at y = 1.74, wall 1 along y at x -2 .. -2.24.
        /// </summary>
        private void AddRoom()
        {
            // The dimensions are in millimetres: 4000 gives the 4 m of the summary. Indices 0 and
            // 1 are the two sides, 7 the wall thickness and 8 the height, all set before
            // InsertRoom builds the walls.
            manager.Dimensions[0] = 4000;
            manager.Dimensions[1] = 3000;
            manager.Dimensions[7] = 240;
            manager.Dimensions[8] = 2500;
            manager.InsertRoom(RoomType.Rectangle);
        }

        /// <summary>
        /// Saves the project into a new temporary file and loads that into a new Manager, which is
        /// returned.
        /// </summary>
        private Manager SavedAndLoaded()
        {
            // A customer and a file name unique to each call are set before saving, so saves from
            // different tests never write to the same temp file.
            manager.Project.Customer = new Customers();
            manager.Project.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            manager.SaveProject();
            // Loading into a separate Manager lets the tests compare the original objects with
            // independently read ones.
            Manager loaded = CyroLorHost.NewManagerOnForm();
            loaded.LoadProject(manager.Project.FileName);
            return loaded;
        }

        private SceneWall Wall(int index)
        {
            // The index follows Project.Walls order. After AddRoom, wall 0 lies along x and wall 1
            // along y.
            return (SceneWall)manager.Project.Walls[index];
        }

        /// <summary>
        /// Drags a model of the AEC folder over the wall face at (x, y) and drops it there.
        /// </summary>
        private SceneWindow InsertWindow(string model, double x, double y)
        {
            Drop(Path.Combine("AEC", model + ".cyg"), x, y);
            // The newest window in AllObjects is taken to be the one just dropped.
            return manager.Project.AllObjects.OfType<SceneWindow>().Last();
        }

        /// <summary>
        /// Drops the wood texture, then the oak material on the ground point (x, y): each shows on
        /// the surface that lies there.
        /// </summary>
        private void AssertDropsChangeLook(double x, double y)
        {
            Drop(Path.Combine("Textures", "wood.png"), x, y);
            // The surface's texture name is compared with the full catalogue path, not just the
            // file name.
            Assert.Equal(CyroLorHost.Catalog(Path.Combine("Textures", "wood.png")), Pick(x, y).SubNode.Material.BaseTexture.Name);
            Drop(Path.Combine("Materials", "oak.mat"), x, y);
            // Assert.Same requires the surface to hold the very instance FindMaterial returns for
            // that file, not an equal copy.
            Assert.Same(SceneManager.FindMaterial(CyroLorHost.Catalog(Path.Combine("Materials", "oak.mat"))), Pick(x, y).SubNode.Material);
        }

        /// <summary>
        /// The window's hole, its outline on the outer and on the inner face of its wall, covers
        /// the window and lies inside the wall.
        /// </summary>
        private static void AssertHoleInWall(SceneWindow window)
        {
            // Both boxes are in world coordinates, so the outline points can be compared with them
            // directly.
            BoundingBox wall = window.Wall.SceneObj.WorldBounds;
            BoundingBox shape = window.SceneObj.WorldBounds;
            foreach (Poly3 outline in new[] { window.OuterPoly, window.InnerPoly })
            {
                List<Vector3> points = outline.Points.Cast<Vector3>().ToList();
                // Each outline must be a quad.
                Assert.Equal(4, points.Count);
                // Checks x, y and z in turn.
                for (int i = 0; i < 3; i++)
                {
                    double min = points.Min(p => p[i]);
                    double max = points.Max(p => p[i]);
                    // With the 1e-6 tolerance for rounding, these two checks keep min and max in
                    // order and inside the wall's box on every axis.
                    Assert.InRange(min, wall.BoxMin[i] - 1e-6, max);
                    Assert.InRange(max, min, wall.BoxMax[i] + 1e-6);
                    // Across the wall the outline is flat on its face; along it, it spans the window.
                    if (max - min > 1e-6)
                    {
                        Assert.Equal(shape.BoxMin[i], min, 6);
                        Assert.Equal(shape.BoxMax[i], max, 6);
                    }
                }
            }
        }

        /// <summary>
        /// What the user sees of the walls, floors, fitments (not the groups themselves), windows
        /// and measurements, rounded to 0.1 mm.
        /// </summary>
        private string Scene()
        {
            // Two Scene strings are equal only if every listed value matches. The undo test
            // depends on this to catch any change an undo leaves behind.
            StringBuilder scene = new StringBuilder();
            foreach (SceneWall wall in manager.Project.Walls)
            {
                // Children 2 and 3 of a wall node carry the inner face. A drop on the inner face
                // changes these two, as the wall-texture test shows.
                scene.AppendFormat("{0} with {1} windows, inner face {2} {3}", wall.Name, wall.Windows.Count,
                    Look(wall.SceneObj.GetChild(2)), Look(wall.SceneObj.GetChild(3))).AppendLine();
            }
            foreach (SceneFloor floor in manager.Project.AllObjects.OfType<SceneFloor>())
                scene.AppendFormat("floor {0}", Look(floor.SceneObj.GetChild(0))).AppendLine();
            foreach (SceneObject item in manager.Project.AllObjects)
            {
                // Skips everything that is not a window or fitment, and skips groups. It also
                // skips objects that are both deleted and hidden, so a delete that hides an object
                // reads the same as the object's absence.
                if (!(item is SceneWindow || item is SceneFitment) || item is SceneGroup || (item.Deleted && !item.SceneObj.Visible))
                    continue;
                BoundingBox box = item.SceneObj.WorldBounds;
                // Positions are rounded to four decimals, i.e. 0.1 mm. The grouped flag is just
                // whether the node has a parent.
                scene.AppendFormat("{0} {1} {2} {3} {4} {5} {6} grouped {7}", item.Url, item.Deleted, item.SceneObj.Visible,
                    Round(box.BoxMin), Round(box.BoxMax), item.Rotation, Look(item.SceneObj.GetChild(0)), item.SceneObj.Parent != null);
                SceneWindow window = item as SceneWindow;
                if (window != null)
                {
                    // For a window, the line also records whether its wall's Windows list holds it
                    // and all eight corners of its outer and inner outlines.
                    scene.AppendFormat(" mirrored {0} on wall {1}: {2}", window.Mirrored, window.Wall.Windows.Contains(window),
                        string.Join(" ", window.OuterPoly.Points.Cast<Vector3>().Concat(window.InnerPoly.Points.Cast<Vector3>()).Select(Round)));
                }
                scene.AppendLine();
            }
            // The measurement count is added last, so adding or deleting a measurement also
            // changes the snapshot.
            scene.Append("measurements ").Append(manager.Preview.MeasurementCount);
            return scene.ToString();
        }

        private static string Look(ISceneNode node)
        {
            return node.Material + " " + node.Material.BaseTexture;
        }

        private static string Round(Vector3 v)
        {
            // Invariant culture keeps the dot as the decimal separator on any locale. For example,
            // (1.5, 1, 0.5) gives "(1.5000 1.0000 0.5000)", the exact text the drag test compares.
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0000} {1:0.0000} {2:0.0000})", v.x, v.y, v.z);
        }

        [Fact]
        public void FitmentDroppedFromTheCatalogueStandsUnderTheMouseWithItsArticleData()
        {
            SceneFitment chair = Insert("Chair", 1, -0.5);

            // The chair is the second entry, joining the one that was already in Fitments.
            Assert.Equal(2, manager.Project.Fitments.Count);
            Assert.Equal("1001", chair.ArtNr);
            Assert.Equal("Chair", chair.ArtName);
            Assert.Equal(49.90m, chair.Price);
            Assert.Equal(Path.Combine("Objects", "Chair.cyg"), chair.RelativeUrl);
            Assert.Equal(1, chair.WorldPosition.x, 6);
            Assert.Equal(-0.5, chair.WorldPosition.y, 6);
            // The bottom of the model rests on the ground (z = 0) wherever it is dropped.
            Assert.Equal(0, chair.SceneObj.WorldBounds.BoxMin.z, 6);
            Assert.Equal("AddUndoEntry Chair - Insert", history.Last());
        }

        [Fact]
        public void FitmentInsertedFromTheViewerIsPlacedByAClickAndStaysThereSavedLoadedAndScaled()
        {
            // The handler plays the host's part: when the manager asks for a position, it moves to
            // the pixel of (-1, 1).
            manager.GetPosition += delegate { manager.MoveToMouse(At(-1, 1)); };

            // Starts a pending insert; nothing is placed until the click that follows.
            manager.StartInsertingViewerFitment(CyroLorHost.Catalog(Path.Combine("Objects", "Table.cyg")));
            Click(-1, 1);

            SceneFitment table = (SceneFitment)manager.Project.Fitments[1];
            Assert.Equal("1002", table.ArtNr);
            Assert.Equal(-1, table.WorldPosition.x, 6);
            Assert.Equal(1, table.WorldPosition.y, 6);
            Assert.Equal(0, table.SceneObj.WorldBounds.BoxMin.z, 6);
            Assert.Equal("AddUndoEntry Table - Insert", history.Last());

            Manager loaded = SavedAndLoaded();
            // Positions are compared as rounded strings, so float noise from saving and loading
            // does not fail the test.
            Assert.Equal(Round(table.WorldPosition), Round(((SceneFitment)loaded.Project.Fitments[1]).WorldPosition));
            // Loaded with another catalogue that lacks the model, the fitment keeps the file it was
            // found in.
            Configuration moved = CyroLorHost.NewConfiguration();
            // An empty temp folder serves as the catalogue, so the model cannot be found there
            // when the project loads.
            moved.CatalogPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Manager elsewhere = CyroLorHost.NewManager(moved);
            elsewhere.LoadProject(manager.Project.FileName);
            Assert.Equal(table.Url, ((SceneFitment)elsewhere.Project.Fitments[1]).Url);
            // Sizes are in millimetres. After scaling to 1.6 by 0.8 by 0.75 m, the centre stays at
            // (-1, 1) and the bottom stays on the ground.
            manager.ScaleFitment(1600, 800, 750);
            Assert.Equal(-1, table.WorldPosition.x, 6);
            Assert.Equal(1, table.WorldPosition.y, 6);
            Assert.Equal(0, table.SceneObj.WorldBounds.BoxMin.z, 6);
        }

        [Fact]
        public void WindowOrDoorDraggedOntoAWallSitsInAHoleOfTheRebuiltWall()
        {
            AddRoom();
            // The node is kept so the test can show that inserting a window replaces it with a
            // rebuilt one.
            ISceneNode solid = Wall(0).SceneObj;

            // (0.5, 1.5) lies on wall 0's inner face. (-2, 0) lies on wall 1's inner face, at x =
            // -2.
            SceneWindow window = InsertWindow("window", 0.5, 1.5);
            SceneWindow door = InsertWindow("door", -2, 0);

            Assert.Same(Wall(0), window.Wall);
            Assert.Equal(new[] { window }, Wall(0).Windows);
            Assert.NotSame(solid, Wall(0).SceneObj);
            // RoomData still refers to the same SceneWall object; only its node is rebuilt.
            Assert.Same(Wall(0), manager.RoomData.Walls[0]);
            Assert.Equal(OpeningType.Window, window.OpeningType);
            Assert.Equal(0.5, window.WorldPosition.x, 6);
            AssertHoleInWall(window);
            Assert.Same(Wall(1), door.Wall);
            Assert.Equal(OpeningType.Door, door.OpeningType);
            Assert.Equal(0, door.WorldPosition.y, 6);
            AssertHoleInWall(door);
            Assert.Equal("AddUndoEntry Window - Insert", history.Last());
        }

        [Fact]
        public void SelectedWindowIsMovedResizedAndMirroredInItsHole()
        {
            AddRoom();
            SceneWindow window = InsertWindow("window", 0.5, 1.5);
            // The test expects a click at y = 1.3, just inside the inner face at 1.5, to select
            // the window.
            Click(0.5, 1.3);
            Assert.Same(window, manager.CurWindow);
            Vector3 start = new Vector3(window.WorldPosition);

            // Raises the window by 0.3 m along z.
            manager.MoveWindowVertical(0.3);
            Assert.Equal(start.z + 0.3, window.WorldPosition.z, 6);
            // Wall 0 runs towards -x.
            manager.MoveWindowHorizontal(0.5, false);
            Assert.Equal(start.x - 0.5, window.WorldPosition.x, 6);
            // The assertions fix the argument order: 1.2 ends up as the height along z and 0.8 as
            // the width along x.
            manager.ChangeWinExtension(Axis.x, 1.2, 0.8);
            Assert.Equal(0.8, window.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(1.2, window.SceneObj.GetWorldExtends().z, 6);
            // Expected result: the width grows from 0.8 to 1.2, and the centre moves from start.x
            // - 0.5 to start.x - 0.4, 0.1 m towards +x. RealSize follows the node's extent.
            manager.ChangeWinSize(Axis.x, 1.5, 1, 0.1, 0, 0, window);
            Assert.Equal(1.2, window.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(1.2, window.RealSize.x, 6);
            Assert.Equal(start.x - 0.4, window.WorldPosition.x, 6);
            AssertHoleInWall(window);
            manager.MirrorWindow(window);
            Assert.True(window.Mirrored);
            // The prefix also matches the insert's "Window - Insert" entry, so the five counted
            // entries cover the insert and the edits above together.
            Assert.Equal(5, history.Count(h => h.StartsWith("AddUndoEntry Window")));
        }

        [Fact]
        public void ImageOrMaterialDroppedOnAFitmentWallFloorOrCeilingChangesItsLook()
        {
            AddRoom();
            Insert("Chair", 1, 0);

            // The four points hit the chair, wall 0's inner face and the ceiling over the origin.
            // Once the ceiling is hidden, the same point hits the floor.
            AssertDropsChangeLook(1, 0);
            AssertDropsChangeLook(0, 1.5);
            AssertDropsChangeLook(0, 0);
            manager.ShowCeiling(false);
            AssertDropsChangeLook(0, 0);
            // Four surfaces with two drops each give eight change entries.
            Assert.Equal(8, history.Count(h => h.StartsWith("AddUndoEntry") && h.Contains("Change")));

            // A material from outside the catalogue is kept with its own path in the project file.
            string outside = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, "oak.mat");
            // A copy outside the catalogue folder, so the project must store that absolute path,
            // not a catalogue-relative one.
            File.Copy(CyroLorHost.Catalog(Path.Combine("Materials", "oak.mat")), outside);
            Drop(outside, 1, 0);
            Manager loaded = SavedAndLoaded();
            // After loading, the fitment's surface must hold the material instance registered for
            // the outside path.
            Assert.Same(SceneManager.FindMaterial(outside), ((SceneFitment)loaded.Project.Fitments[1]).SceneObj.GetChild(0).Material);
        }

        [Fact]
        public void WindowPushedPastTheEndOrTopOfItsWallStaysInsideIt()
        {
            AddRoom();
            SceneWindow window = InsertWindow("window", 0.5, 1.5);
            Click(0.5, 1.3);

            // A positive offset moves the window towards -x, so -10 pushes it towards +x, far past
            // the wall's end.
            manager.MoveWindowHorizontal(-10, false);
            manager.MoveWindowVertical(10);

            // The window stops at the room's inner end, x = 2 (half of 4 m), and at the wall's 2.5
            // m height.
            Assert.Equal(2, window.SceneObj.WorldBounds.BoxMax.x, 6);
            Assert.Equal(2.5, window.SceneObj.WorldBounds.BoxMax.z, 6);
            AssertHoleInWall(window);
        }

        [Fact]
        public void WindowDraggedAlongItsWallTakesItsHoleAlong()
        {
            AddRoom();
            SceneWindow window = InsertWindow("window", 0.5, 1.5);
            Click(0.5, 1.3);

            // The user takes the window at its centre and drags it 1 m along the wall.
            manager.ObjectBeginMove(Dragging(window.SceneObj, 0.5, 1.62, 0.5));
            // While the drag is under way, the window is out of its wall's list. The list only
            // gets it back when the move ends.
            Assert.Empty(Wall(0).Windows);
            // y = 1.62 is the middle of wall 0: 1.5 plus half of 0.24.
            manager.ObjectMoved(Dragging(window.SceneObj, -0.5, 1.62, 0.5), At(-0.5, 1.62));
            manager.ObjectEndMove(Dragging(window.SceneObj, -0.5, 1.62, 0.5));

            Assert.Equal(-0.5, window.WorldPosition.x, 6);
            Assert.Equal(new[] { window }, Wall(0).Windows);
            AssertHoleInWall(window);
            // The whole drag yields a single Move entry, added at the end of the move.
            Assert.Equal("AddUndoEntry Window - Move", history.Last());
        }

        [Fact]
        public void ClickSelectsOneFitmentSelectAllMarksThemAllAndUnmarkingClearsThem()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            SceneFitment table = Insert("Table", -1, 0);

            Click(1, 0);
            // A plain click replaces the selection instead of adding to it, so only the last
            // clicked fitment stays marked.
            Assert.Equal(new[] { chair }, manager.MarkedObjects.Cast<SceneFitment>());
            Click(-1, 0);
            Assert.Equal(new[] { table }, manager.MarkedObjects.Cast<SceneFitment>());
            Assert.False(chair.SceneObj.Selected);
            Assert.True(table.SceneObj.Selected);

            manager.SelectAll();
            Assert.Equal(new[] { chair, table }, manager.MarkedObjects.Cast<SceneFitment>());
            Assert.True(manager.MultiSelect);
            Assert.True(chair.SceneObj.Selected && table.SceneObj.Selected);

            manager.UnMarkAllObjects();
            Assert.Empty(manager.MarkedObjects);
            Assert.False(chair.SceneObj.Selected || table.SceneObj.Selected);

            Click(-1, 0);
            // An empty point picks nothing but ground. The selection clears and the base area
            // becomes the current object.
            Click(4, 3);
            Assert.Empty(manager.MarkedObjects);
            Assert.Same(manager.Project.BaseArea, manager.CurObject);
        }

        [Fact]
        public void FitmentDraggedInTheViewerStaysWhereItIsLetGo()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            Click(1, 0);

            manager.ObjectBeginMove(Pick(1, 0));
            // The viewer moves the picked node with the mouse and reports where it is.
            chair.SceneObj.TransformControl.MoveBy(0.5, 1, 0);
            manager.ObjectMoved(Dragging(chair.SceneObj, 1.5, 1, 0), At(1.5, 1));
            manager.ObjectEndMove(Dragging(chair.SceneObj, 1.5, 1, 0));

            // The chair's Position must match the node's new place after the move ends.
            Assert.Equal("(1.5000 1.0000 0.5000)", Round(chair.Position));
            Assert.Equal(1.5, chair.WorldPosition.x, 6);
            Assert.Equal(0, chair.SceneObj.WorldBounds.BoxMin.z, 6);
            Assert.Equal("AddUndoEntry Chair - Move", history.Last());
        }

        [Fact]
        public void MarkedFitmentsMoveByTheGivenOffsetUnlessLocked()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            SceneFitment table = Insert("Table", -1, 0);

            manager.SelectAll();
            // The offsets are in metres. The 0.2 along z lifts the table off the ground, and
            // VertPos reports that height.
            manager.MoveFitment(0.5, 1, 0.2);
            Assert.Equal(1.5, chair.WorldPosition.x, 6);
            Assert.Equal(-0.5, table.WorldPosition.x, 6);
            Assert.Equal(0.2, table.SceneObj.WorldBounds.BoxMin.z, 6);
            Assert.Equal(0.2, table.VertPos, 6);
            // A move of several marked objects is logged under one "Objects" entry.
            Assert.Equal("AddUndoEntry Objects - Move", history.Last());

            // (1.5, 1) is where the chair now stands, so this click selects only the chair.
            Click(1.5, 1);
            // Locking the chair makes MoveFitment leave it in place.
            manager.ChangeMovability(false);
            manager.MoveFitment(1, 0, 0);
            Assert.False(chair.SceneObj.Moveable);
            Assert.Equal(1.5, chair.WorldPosition.x, 6);
        }

        [Fact]
        public void SelectedFitmentTurnsByAFixedAngleOrFreely()
        {
            SceneFitment table = Insert("Table", 1, 0);
            Click(1, 0);

            manager.RotateFixedAngle(90);
            Assert.Equal(90, table.Rotation);
            // The D key turns the selection another 90 degrees: 90 becomes 180.
            manager.KeyDown(new KeyEventArgs(Keys.D));
            Assert.Equal(180, table.Rotation);
            // A free turn of 30 degrees, confirmed by FinishRotation, takes 180 to 210.
            manager.Rotate(30, true, Axis.z);
            manager.FinishRotation(30);
            Assert.Equal(210, table.Rotation);
            // A w by d footprint turned 210 degrees spans w·cos 30° + d·sin 30° along x. The
            // expected value, about 1.366 m, is that of a 1 m by 1 m footprint.
            Assert.Equal(Math.Cos(Math.PI / 6) + Math.Sin(Math.PI / 6), table.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(1, table.WorldPosition.x, 6);
            // Fixed angle, key and free turn each log their own Rotate entry.
            Assert.Equal(3, history.Count(h => h == "AddUndoEntry Table - Rotate"));
            // Written as XML and read into another fitment, the turn comes along.
            SceneFitment copy = Insert("Table", -1, 0);
            // Writing to XML and reading into another fitment carries the rotation with it.
            copy.ReadXml(table.WriteXml(new System.Xml.XmlDocument(), 0, ""));
            Assert.Equal(210, copy.Rotation);
        }

        [Fact]
        public void SelectedFitmentIsScaledToTheGivenSizeEvenThatOfTheBaseArea()
        {
            SceneFitment table = Insert("Table", 1, 0);
            Click(1, 0);

            manager.ScaleFitment(1600, 800, 750);
            Assert.Equal(new Vector3(1.6, 0.8, 0.75), table.SceneObj.GetWorldExtends());
            Assert.Equal(0, table.SceneObj.WorldBounds.BoxMin.z, 6);
            // 6 by 4 m is larger than the 4 by 3 m room summarised above, and the requested size
            // is still applied in full.
            manager.ScaleFitment(6000, 4000, 750);
            Assert.Equal(6, table.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(4, table.SceneObj.GetWorldExtends().y, 6);
            Assert.Equal(2, history.Count(h => h == "AddUndoEntry Table - Resize"));
        }

        [Fact]
        public void KeysSnapToAWallAndCopyAnotherFitmentsHeightOrRotation()
        {
            AddRoom();
            SceneFitment chair = Insert("Chair", 1, 0);
            SceneFitment table = Insert("Table", -1, 0);
            Click(-1, 0);
            // The table is raised to 0.7 m and turned 30 degrees, so the keys below have a height
            // and a rotation to copy.
            manager.MoveFitment(0, 0, 0.7);
            manager.RotateFixedAngle(30);

            // W, then a click on a wall: the fitment moves until it touches the wall's inner face.
            Click(1, 0);
            // KeyDown returns the text of the command it starts.
            Assert.Equal("Snap to wall", manager.KeyDown(new KeyEventArgs(Keys.W)));
            // (0, 1.6) lies between wall 0's inner face at 1.5 and its outer face at 1.74.
            Click(0, 1.6);
            // The chair moves along y only, until its far side reaches the inner face. Its x stays
            // 1.
            Assert.Equal(1.5, chair.SceneObj.WorldBounds.BoxMax.y, 6);
            Assert.Equal(1, chair.WorldPosition.x, 6);

            // H, a right click on the other fitment, H: the fitment takes over its height.
            Assert.Equal("Copy object height", manager.KeyDown(new KeyEventArgs(Keys.H)));
            // ObjectPicked is the right-click route. The second H then applies the picked table's
            // 0.7 m height to the chair.
            manager.ObjectPicked(At(-1, 0));
            manager.KeyDown(new KeyEventArgs(Keys.H));
            Assert.Equal(0.7, chair.SceneObj.WorldBounds.BoxMin.z, 6);

            // Ctrl+D reads the live Control key, so the test makes the calls that Ctrl+D, a right
            // click on the other fitment and Ctrl+D again lead to.
            manager.GetObjectAtMouse(At(-1, 0));
            // Copies the picked table's 30 degrees onto the chair.
            manager.CopyRotation();
            Assert.Equal(30, chair.Rotation);
        }

        [Fact]
        public void CopiedFitmentFollowsTheMouseUntilAClickPlacesIt()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            Click(1, 0);

            // Starts copy mode at the pixel of (2, 1). The copy follows MoveCopyingObject until a
            // click places it.
            manager.CopyObject(true, At(2, 1));
            Assert.True(manager.Copying);
            manager.MoveCopyingObject(At(2.5, 1.5));
            Click(2.5, 1.5);

            // The copy is the third fitment. The original chair keeps its place at x = 1.
            SceneFitment copy = (SceneFitment)manager.Project.Fitments[2];
            Assert.False(manager.Copying);
            Assert.Equal(2.5, copy.WorldPosition.x, 6);
            Assert.Equal(1.5, copy.WorldPosition.y, 6);
            Assert.Equal(1, chair.WorldPosition.x, 6);
            Assert.Equal("1001", copy.ArtNr);
            Assert.Equal("AddUndoEntry Chair - Insert", history.Last());
        }

        [Fact]
        public void CutFitmentIsPastedAtTheMouseAndEscapeDropsAPaste()
        {
            AddRoom();
            SceneFitment chair = Insert("Chair", 1, 0);
            Click(1, 0);

            // A cut marks the chair deleted and logs it as a Delete.
            manager.Cut();
            Assert.True(chair.Deleted);
            Assert.Equal("AddUndoEntry Chair - Delete", history.Last());
            // Nothing is selected now: a second cut does nothing.
            manager.Cut();
            manager.Paste(true, At(-1, 1));
            // The click places the paste. The cut chair stays in Fitments as deleted, so the
            // pasted one is at index 2.
            Click(-1, 1);
            SceneFitment pasted = (SceneFitment)manager.Project.Fitments[2];
            Assert.Equal(-1, pasted.WorldPosition.x, 6);
            Assert.False(pasted.Deleted);

            // With the room deleted, the dropped paste takes a removed wall's id; the paste before it
            // is current again.
            manager.DeleteRoom();
            manager.Paste(true, At(2, 2));
            // Escape drops the pending paste, so Fitments keeps three entries.
            manager.KeyDown(new KeyEventArgs(Keys.Escape));
            Assert.False(manager.Copying);
            Assert.Equal(3, manager.Project.Fitments.Count);
            Assert.Same(pasted, manager.CurFitment);
        }

        [Fact]
        public void DeletedFitmentIsHidden()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            Click(1, 0);

            // A deleted fitment stays in the project but is hidden.
            manager.Delete();
            Assert.True(chair.Deleted);
            Assert.False(chair.SceneObj.Visible);
            Assert.Equal("AddUndoEntry Chair - Delete", history.Last());
        }

        [Fact]
        public void GroupedFitmentsMoveTogetherUntilUngroupedAndUndoGroupsThemAgain()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            SceneFitment table = Insert("Table", -1, 0);
            Click(1, 0);
            // The chair is scaled and turned before grouping, so the test can check both survive
            // ungrouping.
            manager.ScaleFitment(600, 400, 900);
            manager.RotateFixedAngle(30);
            manager.SelectAll();

            manager.GroupFitments(manager.MarkedObjects);
            SceneGroup group = manager.CurGroup;
            Assert.Equal(new[] { chair, table }, group.Fitments);
            Assert.Same(group.SceneObj, chair.SceneObj.Parent);
            // A part two levels down is found again by its index path, as a copy or a load finds it.
            ISceneNode part = chair.SceneObj.GetChild(0);
            // GetSubIndicies gives the child path of the part, and FindSub follows that path back
            // to the same node.
            Assert.Same(part, group.FindSub(group.GetSubIndicies(part)));
            // With the chair grouped, clicking it makes the group the current fitment, so the move
            // that follows shifts both members.
            Click(1, 0);
            Assert.Same(group, manager.CurFitment);
            manager.MoveFitment(0.5, 1, 0);
            Assert.Equal(1.5, chair.WorldPosition.x, 6);
            Assert.Equal(-0.5, table.WorldPosition.x, 6);
            Assert.Equal(1, table.WorldPosition.y, 6);

            manager.UnGroup(true);
            Assert.Null(chair.SceneObj.Parent);
            Assert.True(chair.SceneObj.Moveable && table.SceneObj.Moveable);
            Assert.Equal(1.5, chair.WorldPosition.x, 6);
            // The chair keeps its 0.6 by 0.4 m size and 30 degree turn after ungrouping: 0.6·cos
            // 30° + 0.4·sin 30° ≈ 0.7196 m.
            Assert.Equal(0.6 * Math.Cos(Math.PI / 6) + 0.4 * Math.Sin(Math.PI / 6), chair.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal("AddUndoEntry Group 1 - Delete group", history.Last());

            // Undo puts both fitments back under one common parent; Redo detaches them again.
            manager.Undo();
            Assert.NotNull(chair.SceneObj.Parent);
            Assert.Same(chair.SceneObj.Parent, table.SceneObj.Parent);
            manager.Redo();
            Assert.Null(chair.SceneObj.Parent);
            Assert.Null(table.SceneObj.Parent);
        }

        [Fact]
        public void MeasurementsAreDeletedWhenSelectedAndKeptInTheProjectFile()
        {
            SceneFitment chair = Insert("Chair", 1, 0);
            SceneFitment table = Insert("Table", -1, 0);
            // What the viewer does when the user picks two points.
            manager.Preview.AddMeasurement(chair.SceneObj, new Vector3(1, 0, 0.5), table.SceneObj, new Vector3(-1, 0, 0.5));
            manager.Preview.AddMeasurement(table.SceneObj, new Vector3(-1, 0, 1), manager.Project.BaseArea.SceneObj, new Vector3(-3, 0, 0));
            manager.Preview.AddMeasurement(chair.SceneObj, new Vector3(1, 0, 1), manager.Project.BaseArea.SceneObj, new Vector3(3, 0, 0));

            // Selects the second measurement, the one from the table to the base area.
            manager.SelectedMeasure.Add(1);
            manager.DeleteMeasurement();
            Assert.Equal(2, manager.Preview.MeasurementCount);
            Assert.Equal("AddUndoEntry Base area - Delete measurement", history.Last());

            Manager loaded = SavedAndLoaded();

            Assert.Equal(2, loaded.Preview.MeasurementCount);
            ISceneNode node1 = null, node2 = null;
            Vector3 point1 = new Vector3(), point2 = new Vector3();
            // After the delete, the chair's measurement moved from index 2 to index 1. Its points
            // (1, 0, 1) and (3, 0, 0) are read back here.
            loaded.Preview.GetMeasurement(1, ref node1, point1, ref node2, point2);
            Assert.Equal(new Vector3(1, 0, 1), point1);
            Assert.Equal(new Vector3(3, 0, 0), point2);
            // node1 is resolved through its GUID back to the chair, article 1001.
            Assert.Equal("1001", ((SceneFitment)loaded.Project.Fitments.GetObjectBySceneNodeGuid(node1.GUID)).ArtNr);
            Assert.Same(loaded.Project.BaseArea.SceneObj, node2);
        }

        [Fact]
        public void WallFacesShowTheirTexturesAgainAfterSaveAndLoad()
        {
            AddRoom();
            // The wood texture lands on wall 0's inner face.
            Drop(Path.Combine("Textures", "wood.png"), 0, 1.5);
            Func<Manager, string[]> faces = m => m.Project.Walls.Cast<SceneWall>()
                .SelectMany(w => Enumerable.Range(0, 4).Select(i => Path.GetFileName(w.SceneObj.GetChild(i).Material.BaseTexture.Name))).ToArray();
            // Each wall contributes its four children in order. Wall 0's children 0 and 1 keep the
            // outer texture, while 2 and 3 take the wood.
            Assert.Equal(new[] { "outerwall.png", "outerwall.png", "wood.png", "wood.png" }, faces(manager).Take(4));
            // Index 6 is wall 1's inner face, which keeps the default wall texture.
            Assert.Equal("wall.png", faces(manager)[6]);

            Manager loaded = SavedAndLoaded();

            Assert.Equal(faces(manager), faces(loaded));
        }

        [Fact]
        public void UndoAndRedoOfAMeasurementTakeTheOneTheyPutBack()
        {
            Func<string> measurements = () => string.Join(" ", Enumerable.Range(0, manager.Preview.MeasurementCount).Select(i =>
            {
                ISceneNode node1 = null, node2 = null;
                Vector3 point1 = new Vector3();
                manager.Preview.GetMeasurement(i, ref node1, point1, ref node2, new Vector3());
                // The first points' x values 0, 1 and 2 label the measurements A, B and C.
                return "ABC"[(int)point1.x];
            }));
            // What a host does when the viewer reports a measurement picked by the user.
            for (int i = 0; i < 3; i++)
            {
                manager.Preview.AddMeasurement(null, new Vector3(i, 0, 0), null, new Vector3(i, 1, 0));
                // Each add is followed by the undo entry a host records for it.
                manager.MakeUndo(UndoType.InsertMeasure, -1, manager.Project.BaseArea, 1);
            }

            manager.Undo();
            manager.Redo();
            manager.Undo();
            // Starting from A B C: undo removes C, redo restores it, and undo removes it again,
            // leaving "A B".
            Assert.Equal("A B", measurements());
            manager.Redo();
            manager.SelectedMeasure.Add(1);
            manager.DeleteMeasurement();
            manager.Undo();
            manager.Redo();
            // Redo restores A B C. Deleting index 1 gives A C, undo brings back A B C, and redo
            // gives A C again.
            Assert.Equal("A C", measurements());
        }

        [Fact]
        public void UndoStepsBackThroughEveryEditAndRedoAfterUndoGivesTheStateBack()
        {
            AddRoom();
            // With the ceiling hidden, the drop at (0, 0) below reaches the floor.
            manager.ShowCeiling(false);
            // A measurement to delete in the last edit.
            manager.Preview.AddMeasurement(null, new Vector3(), null, new Vector3(1, 0, 0));
            // states[0] is the scene before any edit; states[i + 1] is added after edit i.
            List<string> states = new List<string> { Scene() };
            List<Action> edits = new List<Action>
            {
                () => Insert("Chair", 1, 0),
                () => Insert("Table", -1, 0),
                () =>
                {
                    Click(1, 0);
                    manager.ObjectBeginMove(Pick(1, 0));
                    manager.CurFitment.SceneObj.TransformControl.MoveBy(0, 0.5, 0);
                    manager.ObjectMoved(Dragging(manager.CurFitment.SceneObj, 1, 0.5, 0), At(1, 0.5));
                    manager.ObjectEndMove(Dragging(manager.CurFitment.SceneObj, 1, 0.5, 0));
                },
                () => manager.RotateFixedAngle(30),
                () => manager.ScaleFitment(600, 400, 900),
                () => Drop(Path.Combine("Textures", "wood.png"), 1, 0.5),
                () => Drop(Path.Combine("Materials", "oak.mat"), 1, 0.5),
                () => Drop(Path.Combine("Textures", "wood.png"), 0, 1.5),
                () => Drop(Path.Combine("Textures", "wood.png"), 0, 0),
                () => { manager.SelectAll(); manager.MoveFitment(0, -0.5, 0); },
                () => { Click(-1, -0.5); manager.Delete(); },
                () => InsertWindow("window", 0.5, 1.5),
                () => { Click(0.5, 1.3); manager.MoveWindowHorizontal(0.5, false); },
                () => manager.MoveWindowVertical(0.3),
                () => manager.ChangeWinExtension(Axis.x, 1.2, 0.8),
                () => manager.MirrorWindow(manager.CurWindow),
                () => { manager.SelectedMeasure.Add(0); manager.DeleteMeasurement(); },
            };
            foreach (Action edit in edits)
            {
                edit();
                states.Add(Scene());
            }
            // Undoing edit i must bring back exactly states[i].
            for (int i = edits.Count - 1; i >= 0; i--)
            {
                manager.Undo();
                Assert.Equal(states[i], Scene());
            }
            // Each redo must bring back the state recorded right after that edit.
            for (int i = 1; i <= edits.Count; i++)
            {
                manager.Redo();
                Assert.Equal(states[i], Scene());
            }
            manager.Undo();
            // A single undo after the full redo returns to the state before the last edit.
            Assert.Equal(states[edits.Count - 1], Scene());
            // Each edit adds exactly one undo entry. AddRoom, ShowCeiling and the setup
            // measurement add none.
            Assert.Equal(edits.Count, history.Count(h => h.StartsWith("AddUndoEntry")));
            // Equals the number of Undo calls made above, edits.Count + 1.
            Assert.Equal(edits.Count + 1, history.Count(h => h.StartsWith("UndoDone")));

            // A new room clears the history: undo has nothing left to take back.
            AddRoom();
            // After AddRoom there is nothing to undo. The last notification therefore stays the
            // ClearAll from the new room.
            manager.Undo();
            Assert.StartsWith("ClearAll", history.Last());
        }
    }
}
