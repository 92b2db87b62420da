/*
 * Exercises CyroLor at three levels, all through CyroLorHost. Whole runs of a copied example
 * program are judged by what it prints and by the settings file it leaves. Manager calls are made
 * on a fresh Manager per test, configured with millimetres and a 6 m x 4 m base area. Dialogs and
 * controls are shown and driven through their named child controls. ManagerWithRoom is shared by
 * the tests that need a 4000 x 3000 mm rectangular room already in place.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Xml;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor;
using CyroLor.SceneObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs every class of one collection one after another, so these tests never overlap on
    /// shared process state such as the culture that NewConfiguration sets.
    /// </summary>
    [Collection("CyroLor")]
    public class CyroLorTests
    {
        [Fact]
        public void ExampleBuildsSavesAndLoadsARoomWithTheShippedSettings()
        {
            // Each run gets its own temporary copy with the shipped settings restored, so whatever
            // the program writes never reaches the built example or another test.
            string appDir = CyroLorHost.CopyExample();
            // Given without an extension; the recent-projects line is expected to show it with
            // ".cyr" appended. The folder lies beside the copy's program folder, inside the
            // temporary root.
            string file = Path.Combine(appDir, "..", "Projects", "miller");
            // CreateDirectory does nothing if the folder is already there, so the save target
            // exists either way.
            Directory.CreateDirectory(Path.GetDirectoryName(file));

            // RunExample quotes each argument and throws on a timeout or on a non-zero exit code,
            // so a failed run never reaches the asserts.
            string output = CyroLorHost.RunExample(appDir, "room", "Rectangle", "4000", "3000", "Miller", file);

            Assert.Contains("Unit mm, base area 6 x 4 m", output);
            Assert.Contains("Loading: Ok", output);
            Assert.Contains("Customer: Miller", output);
            // A 4000 x 3000 rectangle has two walls of each length. Thickness 240 and height 2500
            // are not passed on the command line, so they are the values the program is expected
            // to use by default.
            Assert.Equal(2, output.Split('\n').Count(l => l.Contains(": length 4000, thickness 240, height 2500")));
            Assert.Equal(2, output.Split('\n').Count(l => l.Contains(": length 3000, thickness 240, height 2500")));
            Assert.Contains("Recent projects: " + file + ".cyr", output);
            Assert.Contains("Videos: 2", output);
        }

        [Fact]
        public void ExampleKeepsAChangedUnitInTheSettingsFile()
        {
            string appDir = CyroLorHost.CopyExample();

            // After the run, the settings file must hold the new unit and still keep the base
            // width of 6 that it shipped with.
            Assert.Contains("1 m = 100 cm", CyroLorHost.RunExample(appDir, "unit", "cm"));

            var settings = new XmlDocument();
            settings.Load(Path.Combine(appDir, "Example.xml"));
            Assert.Equal("cm", settings.SelectSingleNode("configuration/Measure").InnerText);
            Assert.Equal("6", settings.SelectSingleNode("configuration/BaseX").InnerText);
        }

        /// <summary>
        /// The input 1.23456 is read as metres. In mm, 1234.56 rounds to 1235; in cm, 123.456 gives
        /// 123.5; in m, the result is 1.235; in inch, 1.23456 / 0.0254 = 48.60 gives 48.6.
        /// </summary>
        [Theory]
        [InlineData("mm", 1235)]
        [InlineData("cm", 123.5)]
        [InlineData("m", 1.235)]
        [InlineData("inch", 48.6)]
        public void UnitConversionRoundsToTheUnitsPlaces(string unit, double expected)
        {
            var config = new Configuration();
            config.MeasureUnit = unit;

            // Attribute arguments cannot be decimal, so the expected value arrives as a double and
            // is cast. Decimal equality ignores scale, so 123.5 equals 123.50.
            Assert.Equal((decimal)expected, config.ConvertUnit(1.23456));
        }

        [Fact]
        public void NewProjectScalesTheBaseAreaToTheConfiguredSizeAndAddsTheCross()
        {
            Manager manager = CyroLorHost.NewManager();

            SceneObject baseArea = manager.Project.BaseArea;
            // The last argument compares to 6 decimal places, which absorbs floating-point noise
            // from the scaling.
            Assert.Equal(6, baseArea.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(4, baseArea.SceneObj.GetWorldExtends().y, 6);
            // The texture name is expected as the full path under the install folder's Logos
            // directory.
            Assert.Equal(Path.Combine(CyroLorHost.InstallDir, "Logos", "Flaeche.png"), baseArea.SceneObj.GetChild(0).Material.BaseTexture.Name);
            Assert.Equal(2, manager.Project.AllObjects.Count);
            Assert.Same(manager.Cross, manager.Project.AllObjects[1]);

            // InitProject builds a new base area, yet the list still holds two objects with the
            // same cross second, so the cross is not added a second time.
            manager.InitProject();
            Assert.NotSame(baseArea, manager.Project.BaseArea);
            Assert.Equal(2, manager.Project.AllObjects.Count);
            Assert.Same(manager.Cross, manager.Project.AllObjects[1]);
        }

        [Theory]
        [InlineData(RoomType.Rectangle, new[] { 6.0, 4.0, 6.0, 4.0 })]
        [InlineData(RoomType.LShapedLeft, new[] { 6.0, 2.5, 3.0, 1.5, 3.0, 4.0 })]
        [InlineData(RoomType.LShapedRight, new[] { 6.0, 6.0, 3.0, 4.0, 3.0, 2.0 })]
        [InlineData(RoomType.UShaped, new[] { 6.0, 4.0, 1.5, 1.5, 3.0, 1.5, 1.5, 4.0 })]
        [InlineData(RoomType.Porched, new[] { 6.0, 4.0, 1.5, 1.5, 3.0, 1.5, 1.5, 4.0 })]
        public void EachRoomTemplateGivesItsWalls(RoomType template, double[] lengths)
        {
            Manager manager = CyroLorHost.NewManager();
            // The template's default notches, for a 6 m x 4 m room with walls 0.24 m thick, 2.5 m high.
            for (int i = 0; i < 5; i++)
                manager.Dimensions[i] = (double)manager.WallDimensions[(int)template][i] * manager.Factor;
            // Depth is forced to 4000 mm whatever the template's default was. Indices 7 and 8 are
            // the wall thickness and height, given in millimetres.
            manager.Dimensions[1] = 4000;
            manager.Dimensions[7] = 240;
            manager.Dimensions[8] = 2500;

            manager.InsertRoom(template);

            var walls = manager.Project.Walls.Cast<SceneWall>().ToList();
            // The walls are compared in order, each length rounded to 6 places and given in
            // metres.
            Assert.Equal(lengths, walls.Select(w => Math.Round(w.Length, 6)));
            // Height comes back in metres: 2500 mm becomes 2.5.
            Assert.All(walls, w => Assert.Equal(2.5, w.Size.z, 6));
        }
        /// <summary>
        /// Gives a fresh Manager holding a rectangular room of 4 m x 3 m, with walls 0.24 m thick
        /// and 2.5 m high.
        /// </summary>
        private static Manager ManagerWithRoom()
        {
            Manager manager = CyroLorHost.NewManager();
            manager.Dimensions[0] = 4000;
            manager.Dimensions[1] = 3000;
            manager.Dimensions[7] = 240;
            manager.Dimensions[8] = 2500;
            manager.InsertRoom(RoomType.Rectangle);
            return manager;
        }

        [Fact]
        public void RoomWallsAndCeilingsCanBeHiddenAndTheRoomDeleted()
        {
            Manager manager = ManagerWithRoom();
            var walls = manager.Project.Walls.Cast<SceneWall>().ToList();
            // Kept before any changes, so the same object can be checked once it has been hidden.
            SceneCeiling ceiling = manager.RoomData.Ceiling;

            // At 0.5 the walls stay visible but turn transparent; at 1 they are hidden. Only these
            // two values are checked.
            manager.ChangeWallVisibility(0.5);
            Assert.All(walls, w => Assert.True(w.SceneObj.Visible && w.SceneObj.Transparent));
            manager.ChangeWallVisibility(1);
            Assert.All(walls, w => Assert.False(w.SceneObj.Visible));
            manager.ShowCeiling(false);
            Assert.False(ceiling.SceneObj.Visible);

            // Empties the Walls list; each wall object the test still holds must report Deleted.
            manager.DeleteRoom();
            Assert.Empty(manager.Project.Walls);
            Assert.All(walls, w => Assert.True(w.Deleted));
        }

        [Fact]
        public void BaseAreaIsScaledMovedPutOnTheGroundAndHidden()
        {
            Manager manager = CyroLorHost.NewManager();
            SceneObject baseArea = manager.Project.BaseArea;

            // Arguments are in metres, and the project's BaseX follows the new width.
            manager.ScaleBaseArea(8, 5);
            Assert.Equal(8, baseArea.SceneObj.GetWorldExtends().x, 6);
            Assert.Equal(5, baseArea.SceneObj.GetWorldExtends().y, 6);
            Assert.Equal(8, manager.Project.BaseX);

            var before = baseArea.SceneObj.GetWorldPosition();
            // The move is relative: the offsets are added to the area's earlier position.
            manager.MoveArea(1, -2);
            Assert.Equal(before.x + 1, baseArea.SceneObj.GetWorldPosition().x, 6);
            Assert.Equal(before.y - 2, baseArea.SceneObj.GetWorldPosition().y, 6);

            manager.MoveAreaAbsolute();
            var box = baseArea.SceneObj.WorldBounds;
            Assert.Equal(0.003, box.BoxMax.z, 6);

            manager.ShowBaseArea(false, false);
            Assert.False(baseArea.SceneObj.Visible);
        }

        [Fact]
        public void SavedProjectLoadsBackWithWhatWasSaved()
        {
            Manager manager = ManagerWithRoom();
            manager.ScaleBaseArea(7, 5);
            manager.Preview.Camera.PositionX = 3;
            manager.Preview.Camera.PositionZ = 5;
            manager.Preview.Camera.TargetY = 1;
            manager.Project.Customer = new Customers();
            manager.Project.Customer.Name = "Miller";
            manager.Project.Customer.Firstname = "Ann";
            manager.Project.SceneBMP[1].SetDimension(640, 480);
            // A random name in the temp folder, so parallel or repeated runs never share a project
            // file.
            manager.Project.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            manager.SaveProject();

            Manager loaded = CyroLorHost.NewManager();
            // Starts at Failure, so the test also fails if LoadingFinished is never raised.
            LoadingFinishState result = LoadingFinishState.Failure;
            loaded.LoadingFinished += delegate(object sender, LoadingFinishedEventArgs e) { result = e.Result; };
            // The result is asserted straight after this call, so LoadingFinished must be raised
            // before LoadProject returns.
            loaded.LoadProject(manager.Project.FileName);

            Assert.Equal(LoadingFinishState.Ok, result);
            Assert.Equal("Miller", loaded.Project.Customer.Name);
            Assert.Equal("Ann", loaded.Project.Customer.Firstname);
            Assert.Equal(7, loaded.Project.BaseX);
            Assert.Equal(5, loaded.Project.BaseY);
            Assert.Equal(3, loaded.Preview.Camera.PositionX);
            Assert.Equal(5, loaded.Preview.Camera.PositionZ);
            Assert.Equal(1, loaded.Preview.Camera.TargetY);
            int width = 0, height = 0;
            loaded.Project.SceneBMP[1].GetDimension(ref width, ref height);
            Assert.Equal(new[] { 640, 480 }, new[] { width, height });
            Assert.Equal(new[] { 4.0, 3.0, 4.0, 3.0 }, loaded.Project.Walls.Cast<SceneWall>().Select(w => Math.Round(w.Length, 6)));
            // Dimensions come back as well: both side lengths twice, three zeros, then the
            // thickness and height, rounded to 3 places.
            Assert.Equal(new[] { 4000.0, 3000, 4000, 3000, 0, 0, 0, 240, 2500 }, loaded.Dimensions.Select(d => Math.Round(d, 3)));
            // Loading must leave exactly one live floor and one ceiling, not add more beside those
            // of the loaded room.
            Assert.Single(loaded.Project.AllObjects.OfType<SceneFloor>().Where(f => !f.Deleted));
            Assert.Single(loaded.Project.AllObjects.OfType<SceneCeiling>());
        }

        [Fact]
        public void PartsListHasARowPerArticleAndTheNetSum()
        {
            Manager manager = CyroLorHost.NewManager();
            // Two chairs and one table, so the parts list is expected to merge the chairs into one
            // row with quantity 2.
            foreach (string model in new[] { "Chair", "Table", "Chair" })
            {
                manager.CurDragFile = CyroLorHost.Catalog(Path.Combine("Objects", model + ".cyg"));
                manager.AddObject(ObjType.Fitment, true, manager.CurDragFile);
            }
            ((SceneFitment)manager.Project.Fitments[2]).Discount = 10;

            DataTable parts = manager.GetExportTable();

            Assert.Equal(2, parts.Rows.Count);
            DataRow chairs = parts.Rows.Cast<DataRow>().Single(r => (string)r["ArtNr"] == "1001");
            Assert.Equal(2, chairs["Qty"]);
            Assert.Equal("Chair", chairs["Name"]);
            Assert.Equal(99.80m, chairs["Net"]);
            // Export over the same fitments must total the net values of both rows, 99.80 plus
            // 179.10.
            Assert.Equal(99.80m + 179.10m, new Export(manager.Project.Fitments).Sum);
        }

        [Fact]
        public void SceneBitmapIsWrittenInItsSize()
        {
            Manager manager = CyroLorHost.NewManager();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            var bitmap = new SceneBitmap(file);
            bitmap.SetDimension(64, 48);

            // The target file comes from the constructor; the test checks that the written image
            // has the size set before saving.
            bitmap.SaveSceneBmp(manager.Preview, Path.GetTempPath());

            // Disposing the bitmap releases the lock that loading puts on the file.
            using (var written = new Bitmap(file))
                Assert.Equal(new Size(64, 48), written.Size);
        }

        [Fact]
        public void ViewCameraDayNightAndBackgroundFollowTheCalls()
        {
            Manager manager = CyroLorHost.NewManager();

            // ChangeView returns the perspective it ended in: these angles give D3, while 180 and
            // 270 give D2.
            Assert.Equal(Perspective.D3, manager.ChangeView(45, 30, 2, false));
            Assert.Equal(45, manager.Preview.Camera.Phi);
            Assert.Equal(30, manager.Preview.Camera.Psi);
            Assert.Equal(2, manager.Preview.Zoom);
            Assert.Equal(Perspective.D2, manager.ChangeView(180, 270, 1, false));

            manager.DayNight(true);
            Assert.True(manager.Project.IsNight);
            Assert.False(manager.Preview.InternalLightsOn);
            // Colours are compared by ToArgb because Color equality also compares names, so
            // Color.Red would not equal the same value made with FromArgb.
            Assert.Equal(Color.FromArgb(7, 9, 70).ToArgb(), manager.Preview.BackColor.ToArgb());

            manager.ChangeBackGroundColor(Color.Red);
            Assert.Equal(Color.Red.ToArgb(), manager.Preview.BackColor.ToArgb());
        }

        [Fact]
        public void CatalogueWriterListsEveryModelAndSettingsHelperKeepsItsNodes()
        {
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            // The CSV lists the catalogue's models, one per line after a header, with
            // semicolon-separated fields.
            new ObejctDataFileWriter().Write(CyroLorHost.Catalog(""), csv);
            var rows = File.ReadAllLines(csv).Skip(1).Select(l => l.Split(';')).ToList();
            // Sorted without regard to case, since the listing order is not fixed and the names
            // differ in case.
            Assert.Equal(new[] { "Chair.cyg", "Cupboard.cyg", "door.cyg", "Table.cyg", "window.cyg" }, rows.Select(r => r[0]).OrderBy(n => n, StringComparer.OrdinalIgnoreCase));
            Assert.All(rows, r => Assert.Equal(5, r.Length));

            string xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // A second instance reads the same file back, so each AddNode and AddToRoot call must
            // already have written it.
            var settings = new SaveSettings(xml, "Settings");
            settings.AddNode("Unit", "cm");
            settings.AddToRoot("Recent", "File", "a.cyr", true);
            var reread = new SaveSettings(xml, "Settings");
            Assert.False(reread.LoadFailed);
            Assert.Equal("cm", reread.GetRootNodeContent("Unit"));
            Assert.Equal("a.cyr", reread.GetSubNode("Recent", "File"));
        }
        /// <summary>
        /// Searches all descendants by Name. Single throws when none or several match, so a renamed
        /// control fails here rather than silently.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void OptionsOkPutsTheChoicesIntoTheSettingsAndCancelLeavesThem()
        {
            Configuration config = CyroLorHost.NewConfiguration();
            using (var dialog = new Optionen(config))
            {
                dialog.Show();
                Find<RadioButton>(dialog, "rbMassCm").Checked = true;
                // With centimetres chosen, 700 becomes a default base width of 7 m; the depth
                // keeps its earlier value of 4.
                Find<NumericUpDown>(dialog, "nmPlanungslaenge").Value = 700;
                // Edges on and points off yield Grid | Edges; Grid is not set by any box here, so
                // it comes from the configuration.
                Find<CheckBox>(dialog, "cbEdges").Checked = true;
                Find<CheckBox>(dialog, "cbPoints").Checked = false;
                Find<RadioButton>(dialog, "rbRaytraceMedium").Checked = true;
                Find<CheckBox>(dialog, "cbCross").Checked = true;
                Find<TextBox>(dialog, "txtCatPath").Text = "/catalogue";
                ((Button)dialog.AcceptButton).PerformClick();
            }
            Assert.Equal("cm", config.MeasureUnit);
            Assert.Equal(7, config.DefaultBaseX, 6);
            Assert.Equal(4, config.DefaultBaseY, 6);
            Assert.Equal(SnapFlags.Grid | SnapFlags.Edges, config.SnapFlag);
            Assert.Equal(AntialiasMode.Medium, config.RtQuality);
            Assert.True(config.CrossVisible);
            Assert.Equal("/catalogue", config.CatalogPath);

            // These changes are cancelled, so the unit and the cross setting keep the values the
            // first dialog's OK stored.
            using (var dialog = new Optionen(config))
            {
                dialog.Show();
                Find<RadioButton>(dialog, "rBMassMM").Checked = true;
                Find<CheckBox>(dialog, "cbCross").Checked = false;
                ((Button)dialog.CancelButton).PerformClick();
            }
            Assert.Equal("cm", config.MeasureUnit);
            Assert.True(config.CrossVisible);
        }

        [Fact]
        public void ShortcutListShowsItsRows()
        {
            using (var dialog = new ShortKeys())
            {
                dialog.Show();
                ListView list = Find<ListView>(dialog, "listView1");
                Assert.Equal(19, list.Items.Count);
                // SubItems counts the item's own text as its first entry, so 2 means one extra
                // column.
                Assert.Equal(2, list.Items[0].SubItems.Count);
            }
        }

        [Fact]
        public void UndoHistoryListSelectsUpToTheClickedRowAndRaisesItsButton()
        {
            using (var form = new Form())
            {
                var history = new UnRedoListBox();
                form.Controls.Add(history);
                form.Show();
                history.AddItem("move");
                history.AddItem("rotate");
                history.AddItem("delete");
                // The list goes from move, rotate, delete to insert, move, rotate, delete, so
                // deleting index 2 removes rotate.
                history.InsertItem(0, "insert");
                history.DeleteItem(2);
                Assert.Equal(new[] { "insert", "move", "delete" }, history.Items.Cast<string>());

                int clicks = 0;
                history.Button_Click += delegate { clicks++; };
                // Choosing row 1 selects every row from 0 down to it in the inner list, and
                // enables the button.
                history.SelectedIndex = 1;
                ListBox list = Find<ListBox>(history, "listBox");
                Assert.Equal(new[] { 0, 1 }, list.SelectedIndices.Cast<int>());
                Button button = Find<Button>(history, "button");
                Assert.True(button.Enabled);
                // The click raises Button_Click once, leaves SelectedIndex at 1 and disables the
                // button until a new selection.
                button.PerformClick();
                Assert.Equal(1, clicks);
                Assert.Equal(1, history.SelectedIndex);
                Assert.False(button.Enabled);

                history.Clear();
                Assert.Empty(history.Items);
            }
        }
    }
}
