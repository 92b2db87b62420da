/*
 * Drives the main window through a host object that clicks, right-clicks, presses and chooses
 * items by key, then reads back check marks, toolbar key lists and the active document and view.
 * The effects are checked in three places: a CommandCall recorded by a guides, measuring, measure,
 * text, document or view-map object; the document's tool stack; or a plug-in handler that appends
 * to a local list. Plug-in facts build ToolsData, CategoryToolsData and MenuEntry values with the
 * factories at the end, hand them to the window through Main inside host.Run, and click the items
 * by their Guid strings. The window stays open from one fact to the next. For that reason, facts
 * that change application settings or toggle a toolbar restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Editing.AssignProperties;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Measuring;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.MultiCopy;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Infragistics.Win;
using Xunit;
using App = Brivelin.CyCore.Application;

namespace Tests
{
    /// <summary>
    /// The main window's drawing, modify, 3D and plug-in jobs, as a user does them and as a plug-in
    /// asks for them; these run before the window's other tests, whose last one closes it.
    /// </summary>
    public partial class MainWindowTests
    {
        /// <summary>
        /// The 19 keys of the modify buttons that can appear on the How toolbar.
        /// TheModifyButtonsShownAreThoseTheSelectionAllows intersects the shown How keys with this
        /// list, so other How buttons do not count.
        /// </summary>
        private static readonly string[] ModifyKeys =
        {
            "MoveSelection", "MoveSelectionPoint", "RotateSelectionViewPlane", "RotateSelectionPointViewPlane",
            "RotateSelectionXAxis", "RotateSelectionYAxis", "RotateSelectionZAxis", "RotateSelectionXPointAxis",
            "RotateSelectionYPointAxis", "RotateSelectionZPointAxis", "DrawingPriorityMax", "DrawingPriorityMin",
            "DrawingPriorityUp", "DrawingPriorityDown", "GroupObjects", "UngroupObjects", "MultiCopySelection",
            "CopySelectionPoint", "AssignProperties"
        };

        /// <summary>
        /// Maps each display-mode button key to the DisplayMode it must set on the 3D view. The
        /// keys also form one group of exclusive check marks, which AssertEachSets and the 3D
        /// toolbar fact rely on.
        /// </summary>
        private static readonly Dictionary<string, DisplayMode> DisplayModes = new Dictionary<string, DisplayMode>
        {
            { "DispWire", DisplayMode.Wire }, { "DispInklined", DisplayMode.Inklined }, { "DispFullFeatured", DisplayMode.FullFeatured },
            { "DispGTex", DisplayMode.Renderer }, { "DispHiddenLine", DisplayMode.HiddenLine }
        };

        /// <summary>
        /// Maps each background button key to the BackgroundMode it must set on the 3D view. Like
        /// DisplayModes, its keys form one exclusive group of check marks.
        /// </summary>
        private static readonly Dictionary<string, BackgroundMode> Backgrounds = new Dictionary<string, BackgroundMode>
        {
            { "BackColor", BackgroundMode.Color }, { "BackGradient", BackgroundMode.Gradient }, { "BackPic", BackgroundMode.Picture },
            { "BackPicTile", BackgroundMode.PictureTiled }, { "BackPicCenter", BackgroundMode.PictureCentered },
            { "BackPicEnvironment", BackgroundMode.Environment }
        };

        /// <summary>
        /// The window seen as IMDIParent, the interface through which the plug-in facts call it.
        /// The cast throws InvalidCastException if the window does not implement that interface.
        /// </summary>
        private IMDIParent Main
        {
            get { return (IMDIParent)Window; }
        }

        // First, while the How toolbar is still empty.
        [Fact]
        public void TheEmptyHowToolbarKeepsItsWidthThroughUpdates()
        {
            // Reads the width of the single strip whose text is "How". Single throws if no strip,
            // or more than one, has that text.
            Func<int> width = () => host.Run(() => MainWindowHost.Descendants(Window).OfType<ToolStrip>().Single(t => t.Text == "How").Width);
            // Taken before a document opens. The New and Close clicks below update the toolbars
            // and then return them to the no-document state, so the width must come back
            // unchanged.
            int before = width();
            host.Click("New");
            host.Click("Close");
            Assert.Equal(before, width());
        }

        // ---------------- Drawing modes ----------------

        [Fact]
        public void SelectAbortsTheRunningToolsAndOffersItsHowButton()
        {
            // A document is needed so that ZoomRect has a tool stack to push onto.
            host.Click("New");
            Document document = host.ActiveDocument;
            host.Click("ZoomRect");
            // The top tool is kept before Select is clicked, because afterwards it is no longer on
            // the stack and only its IsAborted flag shows what happened to it.
            Tool running = document.ToolStack.Top;
            // Select must abort the running tool and leave the stack empty. Then only its single
            // How button is shown, and that button is checked.
            host.Click("Select");
            Assert.True(running.IsAborted);
            Assert.Empty(document.ToolStack.Tools);
            Assert.Equal(new[] { "SelectHow1" }, HowButtons());
            Assert.True(host.Checked("SelectHow1"));
            // A second ZoomRect followed by a click on SelectHow1 proves that the How button alone
            // also clears the stack.
            host.Click("ZoomRect");
            host.Click("SelectHow1");
            Assert.Empty(document.ToolStack.Tools);
        }

        /// <summary>
        /// Each guide is clicked, and its shown How buttons must equal the expected set in any
        /// order. Clicking a guide runs its checked way at once. Every How click then records its
        /// own handler, and every How right-click records the shared settings handler with the How
        /// key and the guide key.
        /// </summary>
        [Fact]
        public void EachGuideOffersItsHowButtonsWhichRunTheirGuideForItAndOpenTheirSettings()
        {
            // Maps each guide key to its expected How keys. GuideLine and GuideRange both show
            // GuideHow1 to GuideHow8, so the guide key passed as the last call argument is what
            // tells them apart.
            var guides = new Dictionary<string, string[]>
            {
                { "GuideLine", Numbered("GuideHow", 8) }, { "GuideRange", Numbered("GuideHow", 8) }, { "GuideRect", Numbered("GuideRectHow", 1) },
                { "GuideCircle", Numbered("GuideCircleHow", 6) }, { "GuideEllipse", Numbered("GuideEllipseHow", 3) }, { "GuideLine3D", Numbered("Guide3DHow", 12) }
            };
            // Turns a How key into its handler name. For example, "GuideCircleHow2" gives
            // "OnGuideCircleHow2Click", and "Guide3DHow5" first becomes "GuideGuide3DHow5" and
            // then "OnGuideGuide3DHow5Click".
            Func<string, string> command = how => "On" + how.Replace("Guide3D", "GuideGuide3D") + "Click";
            host.Click("New");
            MDIChild view = host.ActiveView;
            foreach (KeyValuePair<string, string[]> guide in guides)
            {
                host.Click(guide.Key);
                List<string> shown = HowButtons();
                // Both sides are sorted, so only the set of buttons is checked here, not the order
                // they sit in.
                Assert.Equal(guide.Value.OrderBy(k => k), shown.OrderBy(k => k));
                // The group starts its checked way at once.
                AssertCall(Guides.LastCall, command(shown.Count == 1 ? shown[0] : shown.First(host.Checked)), view, guide.Key);
                // Every click is checked against Guides.LastCall, which holds only the latest
                // call. So the assertion must follow its click directly.
                foreach (string how in guide.Value)
                {
                    host.Click(how);
                    AssertCall(Guides.LastCall, command(how), view, guide.Key);
                    // The right-click arguments put the How key before the guide key, unlike the
                    // click, which passes only the guide key after the view.
                    RightClick(how);
                    AssertCall(Guides.LastCall, "OnGuidesHowRightClick", view, how, guide.Key);
                }
            }
        }

        /// <summary>
        /// Unlike the guides, the four measuring ways are compared in order. Each way's click
        /// handler is numbered by its position.
        /// </summary>
        [Fact]
        public void MeasuringOffersItsFourWaysWhichRunTheirMeasuringAndOpenItsSettings()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            string[] ways = { "MeasuringDistance", "MeasuringLinePoint", "MeasuringDistancePolygon", "MeasuringAngle" };
            host.Click("Measuring");
            Assert.Equal(ways, HowButtons());
            // A worked case: at i = 1 the way is "MeasuringLinePoint", and its handler is
            // "OnMeasuringHow2Click". Every way's right-click goes to the same
            // OnMeasuringRightClick with only the view as argument.
            for (int i = 0; i < ways.Length; i++)
            {
                host.Click(ways[i]);
                AssertCall(Measuring.LastCall, "OnMeasuringHow" + (i + 1) + "Click", view);
                RightClick(ways[i]);
                AssertCall(Measuring.LastCall, "OnMeasuringRightClick", view);
            }
            // After a way is chosen, a right-click on the Measuring What button itself must also
            // open the measuring settings.
            host.Click("MeasuringDistance");
            RightClick("Measuring");
            AssertCall(Measuring.LastCall, "OnMeasuringRightClick", view);
        }

        /// <summary>
        /// Each measurement shows its numbered How buttons in order. Clicking the measurement
        /// starts its checked way. The click and right-click handlers are named by the digit at the
        /// end of the How key.
        /// </summary>
        [Fact]
        public void EachMeasurementOffersItsHowButtonsWhichMeasureForItAndOpenTheirSettings()
        {
            // Maps each measurement key to its How keys. All counts stay below 10, which the
            // single-character digit lookup below needs.
            var measurements = new Dictionary<string, string[]>
            {
                { "SingleMeasurement", Numbered("SingleMeasurementHow", 3) }, { "MultiMeasurement", Numbered("MultiMeasurementHow", 3) },
                { "MeasurementHeight1", Numbered("MeasurementHeight1How", 1) }, { "MeasurementHeight2", Numbered("MeasurementHeight2How", 1) },
                { "CumulativeMeasurement", Numbered("CumulativeMeasurementHow", 2) }, { "AngleMeasurement", Numbered("AngleMeasurementHow", 1) }
            };
            host.Click("New");
            MDIChild view = host.ActiveView;
            foreach (KeyValuePair<string, string[]> measurement in measurements)
            {
                host.Click(measurement.Key);
                List<string> shown = HowButtons();
                // Compared without sorting, so the How buttons must appear in their numbered
                // order.
                Assert.Equal(measurement.Value, shown);
                // With one button, that button is the one started. Otherwise the first checked
                // button is used, and First throws if none is checked.
                string started = shown.Count == 1 ? shown[0] : shown.First(host.Checked);
                // Last() takes the final character of the key. For example,
                // "CumulativeMeasurementHow2" gives '2', so the expected name is
                // "OnMeasureHow2Click".
                AssertCall(Measures.LastCall, "OnMeasureHow" + started.Last() + "Click", view, measurement.Key);
                foreach (string how in measurement.Value)
                {
                    host.Click(how);
                    AssertCall(Measures.LastCall, "OnMeasureHow" + how.Last() + "Click", view, measurement.Key);
                    RightClick(how);
                    AssertCall(Measures.LastCall, "OnMeasureHow" + how.Last() + "RightClick", view, measurement.Key);
                }
                // The measurement's What button has its own right-click handler, which is separate
                // from its How buttons' handlers.
                RightClick(measurement.Key);
                AssertCall(Measures.LastCall, "OnMeasureRightClick", view, measurement.Key);
            }
        }

        [Fact]
        public void TextAndTextLabelOfferTheirHowButtonAndStartAtOnce()
        {
            // Each tuple holds the What key, the single How key, a reader of the recorder, the
            // click handler name and the right-click handler name. The reader is a Func so that
            // LastCall is read after each click, not when the array is built.
            var texts = new[]
            {
                Tuple.Create("TextTool", "TextHow1", new Func<CommandCall>(() => TextTool.LastCall), "OnTextHow1Click", "OnTextRightClick"),
                Tuple.Create("TextLabelTool", "TextLabelHowLine", new Func<CommandCall>(() => TextLabelTool.LastCall), "OnTextLabelHowLineClick", "OnTextLabelRightClick")
            };
            host.Click("New");
            MDIChild view = host.ActiveView;
            foreach (var text in texts)
            {
                // Clicking the What tool must show exactly its one How button and start that way
                // at once.
                host.Click(text.Item1);
                Assert.Equal(new[] { text.Item2 }, HowButtons());
                AssertCall(text.Item3(), text.Item4, view);
                // Right-clicks on the How button and on the What button both go to the same
                // right-click handler. The click in between re-runs the way.
                RightClick(text.Item2);
                AssertCall(text.Item3(), text.Item5, view);
                host.Click(text.Item2);
                AssertCall(text.Item3(), text.Item4, view);
                RightClick(text.Item1);
                AssertCall(text.Item3(), text.Item5, view);
            }
        }

        /// <summary>
        /// A plug-in category with one What tool that has two How tools, and one plain tool, is
        /// shown first through the Plug-in toolbar and then through the Tools popup. The recorded
        /// calls pin down which handler runs, with which view and parent Guid, and in what order.
        /// </summary>
        [Fact]
        public void APlugInsCategoryShowsItsToolsFromTheToolsPopupOrThePlugInToolbarAndRunsTheirHandlers()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            // Each entry records the handler's name, the view it received and the parent Guid.
            // Guid.Empty marks a top-level What tool or the category.
            var calls = new List<Tuple<string, IView, Guid>>();
            ToolsData first = PlugInTool(calls, "First way", ToolsData.TypeOfTool.UsedToBeCheckButton);
            ToolsData second = PlugInTool(calls, "Second way", ToolsData.TypeOfTool.UsedToBeCheckButton);
            // first and second become the How tools of walls. The first listed How tool is the one
            // that runs when walls is clicked.
            ToolsData walls = PlugInTool(calls, "Walls", ToolsData.TypeOfTool.StateButton, first, second);
            // Passing null calls leaves plain without a click handler. Its empty SubOrHowTools
            // list checks that a What tool with an empty How list is accepted.
            ToolsData plain = PlugInTool(null, "Plain", ToolsData.TypeOfTool.Button);
            plain.SubOrHowTools = new ToolsDataList();
            // Only walls and the category get right-click handlers. plain and first fall back to
            // DefaultRightClickHandler, which the asserts below read from their LastCall.
            walls.ToolRightClickHandler = (v, parent) => calls.Add(Tuple.Create("Walls right", v, parent));
            CategoryToolsData category = PlugInCategory(calls, "Plug-in building", walls, plain);
            category.CategoryToolRightClickHandler = (v, parent) => calls.Add(Tuple.Create("Plug-in building right", v, parent));
            host.Run(() => Main.CategoryAddTools(category));
            // The category's button key is its Guid as a string. The tool keys are made the same
            // way by Key.
            string key = category.CategoryID.ToString();
            // Shows the Plug-in toolbar. The finally block clicks the same toggle again, so later
            // facts see the toolbar as it was.
            host.Click("ToolbarMenuPlugIn");
            try
            {
                // Cleared so that registering the category cannot leave calls in the list before
                // the click being checked.
                calls.Clear();
                host.Click(key, "Plug-in");
                Assert.Equal(new[] { Tuple.Create("Plug-in building", (IView)view, Guid.Empty) }, calls);
                // Intersect keeps the What toolbar's own order, so walls must come before plain on
                // it.
                Assert.Equal(new[] { Key(walls), Key(plain) }, host.ToolbarKeys("What").Intersect(new[] { Key(walls), Key(plain) }));
                // Opening a plug-in category sets the Tools popup's text to the category name.
                Assert.Equal("Plug-in building", host.Run(() => host.Item("Tools").Text));

                // The What tool shows its How tools and runs the checked one, then itself.
                calls.Clear();
                // Clicking walls shows its How tools and runs the first one with walls' ID as
                // parent, and only then runs walls itself with an empty parent.
                host.Click(Key(walls));
                Assert.Equal(new[] { Key(first), Key(second) }, HowButtons());
                Assert.Equal(new[] { Tuple.Create("First way", (IView)view, walls.ToolID), Tuple.Create("Walls", (IView)view, Guid.Empty) }, calls);
                calls.Clear();
                // Clicking a How tool runs only that tool's handler, not the What tool's handler.
                host.Click(Key(second));
                Assert.Equal(new[] { Tuple.Create("Second way", (IView)view, walls.ToolID) }, calls);

                calls.Clear();
                RightClick(Key(walls));
                RightClick(Key(plain));
                RightClick(Key(first));
                // Of the three right-clicks, only walls has its own handler, so it is the only one
                // recorded in calls.
                Assert.Equal(new[] { Tuple.Create("Walls right", (IView)view, Guid.Empty) }, calls);
                Assert.Equal("DefaultRightClickHandler", plain.LastCall.Name);
                Assert.Equal("DefaultRightClickHandler", first.LastCall.Name);

                calls.Clear();
                // Choosing the category from the Tools popup runs the category handler again.
                // Right-clicking Tools reaches the category's right-click handler.
                host.Click(key, "Tools");
                RightClick("Tools");
                Assert.Equal(new[] { Tuple.Create("Plug-in building", (IView)view, Guid.Empty), Tuple.Create("Plug-in building right", (IView)view, Guid.Empty) }, calls);
            }
            finally
            {
                host.Click("ToolbarMenuPlugIn");
            }
        }

        // ---------------- Modify ----------------

        [Fact]
        public void MoveAndRotateHandTheSelectionToTheDocumentInEachVariant()
        {
            // Move and rotate need a selection. One BaseObject is selected, and every variant must
            // reach the document with the view and its flags.
            host.Click("New");
            MDIChild view = host.ActiveView;
            Document document = host.ActiveDocument;
            Select(document, new BaseObject(document));
            // Each tuple holds the button key, the name of the document method it must record, and
            // the expected arguments. The Point variants pass true as their last flag. X, Y and Z
            // map to Axis1, Axis2 and Axis3.
            var variants = new[]
            {
                Tuple.Create("MoveSelection", "MoveSelection", new object[] { view, false }),
                Tuple.Create("MoveSelectionPoint", "MoveSelection", new object[] { view, true }),
                Tuple.Create("RotateSelectionViewPlane", "RotateSelectionInViewPlane", new object[] { view, false }),
                Tuple.Create("RotateSelectionPointViewPlane", "RotateSelectionInViewPlane", new object[] { view, true }),
                Tuple.Create("RotateSelectionXAxis", "RotateSelection", new object[] { view, AxisType.Axis1, false }),
                Tuple.Create("RotateSelectionXPointAxis", "RotateSelection", new object[] { view, AxisType.Axis1, true }),
                Tuple.Create("RotateSelectionYAxis", "RotateSelection", new object[] { view, AxisType.Axis2, false }),
                Tuple.Create("RotateSelectionYPointAxis", "RotateSelection", new object[] { view, AxisType.Axis2, true }),
                Tuple.Create("RotateSelectionZAxis", "RotateSelection", new object[] { view, AxisType.Axis3, false }),
                Tuple.Create("RotateSelectionZPointAxis", "RotateSelection", new object[] { view, AxisType.Axis3, true })
            };
            foreach (var variant in variants)
            {
                host.Click(variant.Item1);
                AssertCall(document.LastCall, variant.Item2, variant.Item3);
            }
        }

        [Fact]
        public void DrawingPriorityRaisesAndLowersTheSelection()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            // Starting at 5 lets Up and Down be told apart from the bounds. The sequence expected
            // is 5, 6, 5, then Max gives 20 and Min gives 0.
            BaseObject low = new BaseObject(document) { DrawingPriority = 5 };
            Select(document, low);
            host.Click("DrawingPriorityUp");
            Assert.Equal(6, low.DrawingPriority);
            host.Click("DrawingPriorityDown");
            Assert.Equal(5, low.DrawingPriority);
            host.Click("DrawingPriorityMax");
            Assert.Equal(20, low.DrawingPriority);
            host.Click("DrawingPriorityMin");
            Assert.Equal(0, low.DrawingPriority);
        }

        [Fact]
        public void GroupUngroupCopiesAndPropertiesWorkOnTheSelection()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            Document document = host.ActiveDocument;
            // Two objects are selected, so grouping is allowed. The document records
            // GroupSelectedObjects with the view, not the objects.
            BaseObject first = new BaseObject(document), second = new BaseObject(document);
            Select(document, first, second);
            host.Click("GroupObjects");
            AssertCall(document.LastCall, "GroupSelectedObjects", view);
            // A BGroup as the selection is what makes UngroupObjects available, as
            // TheModifyButtonsShownAreThoseTheSelectionAllows shows.
            Select(document, new BGroup(document));
            host.Click("UngroupObjects");
            AssertCall(document.LastCall, "UngroupSelectedObjects", view);

            Select(document, first);
            host.Click("MultiCopySelection");
            // MultiCopySelection does not record a document call. It pushes a ToolMultiCopy that
            // works on the view's active foil.
            Assert.IsType<ToolMultiCopy>(document.ToolStack.Top);
            Assert.Same(view.ActiveFoil, document.ToolStack.Top.Foil);
            host.Click("CopySelectionPoint");
            // CopySelectionPoint records Paste with the view and the flag true.
            AssertCall(document.LastCall, "Paste", view, true);
            host.Click("AssignProperties");
            // AssignProperties passes the selected object itself to AssignObjectProperties.
            AssertCall(AssignProperties.LastCall, "AssignObjectProperties", first);
        }

        [Fact]
        public void TheModifyButtonsShownAreThoseTheSelectionAllows()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            // Only modify keys count, sorted so that the button order on the How toolbar does not
            // matter.
            Func<IEnumerable<string>> shown = () => HowButtons().Intersect(ModifyKeys).OrderBy(k => k);
            // With no objects passed, Select leaves the selection empty, and then no modify button
            // may show.
            Select(document);
            Assert.Empty(shown());
            // An object that allows only Move shows exactly the two move buttons.
            Select(document, new BaseObject(document) { AllowedModifications = Modifications.Move });
            Assert.Equal(new[] { "MoveSelection", "MoveSelectionPoint" }, shown());
            Select(document, new BaseObject(document), new BaseObject(document));
            // Two plain objects allow every modify button except ungroup, multi-copy and assign
            // properties, which leaves 16 keys.
            Assert.Equal(ModifyKeys.Except(new[] { "UngroupObjects", "MultiCopySelection", "AssignProperties" }).OrderBy(k => k), shown());
            Select(document, new BGroup(document));
            // A single group allows everything except grouping again, which leaves 18 keys.
            Assert.Equal(ModifyKeys.Except(new[] { "GroupObjects" }).OrderBy(k => k), shown());
        }

        // ---------------- 3D view ----------------

        [Fact]
        public void DisplayModesAndBackgroundsSetTheViewsModesAndTheVisualisationSettingsApplyToIt()
        {
            ViewMap3D map = New3DView();
            AssertEachSets(DisplayModes, () => map.DisplayMode);
            AssertEachSets(Backgrounds, () => map.BackgroundMode);

            // The settings object is application-wide and outlives this window's views. Its two
            // modes are saved here and put back in finally, so later facts start from the same
            // values.
            ViewSettings settings = App.VisuSettings.View;
            DisplayMode mode = settings.DisplayMode;
            BackgroundMode background = settings.BackgroundMode;
            try
            {
                // Right-clicking DisplayMode must show this very settings object. Changing it in
                // the dialog and accepting must carry the new mode to the open view.
                AcceptSettings("DisplayMode", settings, () => settings.DisplayMode = DisplayMode.Inklined);
                Assert.Equal(DisplayMode.Inklined, map.DisplayMode);
                AcceptSettings("BackgroundMode", settings, () => settings.BackgroundMode = BackgroundMode.Gradient);
                Assert.Equal(BackgroundMode.Gradient, map.BackgroundMode);
            }
            finally
            {
                settings.DisplayMode = mode;
                settings.BackgroundMode = background;
            }
        }

        // Clicks each entry: it sets the view's value and alone is checked.
        private void AssertEachSets<T>(Dictionary<string, T> entries, Func<T> value)
        {
            foreach (KeyValuePair<string, T> entry in entries)
            {
                host.Click(entry.Key);
                Assert.Equal(entry.Value, value());
                Assert.Equal(new[] { entry.Key }, entries.Keys.Where(host.Checked));
            }
        }

        // Right-clicks the tool, sees the settings in its dialog, changes them (if asked) and accepts.
        private void AcceptSettings(string key, object settings, Action change = null)
        {
            // The right-click opens a modal dialog, so it is only started here. The returned job
            // is handed to Close once the dialog has been looked at.
            IAsyncResult job = host.StartRightClick(key);
            Form dialog = host.Dialog();
            // Assert.Same requires the dialog's PropertyGrid to show the given instance itself,
            // not a copy. Single also requires there to be only one PropertyGrid.
            Assert.Same(settings, host.Run(() => MainWindowHost.Descendants(dialog).OfType<PropertyGrid>().Single().SelectedObject));
            if (change != null)
                host.Run(change);
            host.Close(dialog, DialogResult.OK, job);
        }

        [Fact]
        public void OrthographicLightsAndShadowSimulationFollowTheirButtonsAndTheSunAndMoonApplyToTheView()
        {
            ViewMap3D map = New3DView();
            foreach (string key in new[] { "ViewOrtho", "InternalLights" })
            {
                // The same loop checks two toggles. The key picks which property of the view map
                // holds that toggle's state.
                Func<bool> state = () => key == "ViewOrtho" ? map.IsOrtho : map.InternalLightsOn;
                bool before = state();
                host.Click(key);
                // Each click flips both the view's state and the button's check mark, whatever
                // state it started in.
                Assert.Equal(!before, state());
                Assert.Equal(!before, host.Checked(key));
            }
            host.Click("ShadowSim");
            // ShadowSim does not toggle anything. It pushes a ShadowSimTool bound to the active
            // view.
            ShadowSimTool simulation = Assert.IsType<ShadowSimTool>(host.ActiveDocument.ToolStack.Top);
            Assert.Same(host.ActiveView, simulation.View);
            foreach (string key in new[] { "InternalLights", "ShadowSim" })
            {
                // SunAndMoon is cleared first, so the Assert.Same below proves that accepting the
                // dialog assigned the settings. It was not already set.
                map.SunAndMoon = null;
                AcceptSettings(key, App.VisuSettings.SunAndMoon);
                Assert.Same(App.VisuSettings.SunAndMoon, map.SunAndMoon);
            }
        }

        [Fact]
        public void MaterialToolsStartOnTheActive3DView()
        {
            ViewMap3D map = New3DView();
            Document document = host.ActiveDocument;
            // ReplaceMaterial and ReplaceTexture push the same tool type and differ only in
            // TextureOnly. The material variant takes its name from the resource string.
            host.Click("ReplaceMaterial");
            ToolReplaceMaterial material = Assert.IsType<ToolReplaceMaterial>(document.ToolStack.Top);
            Assert.False(material.TextureOnly);
            Assert.Equal(ResourceHelper.GetString("strReplaceMaterial"), material.Name);
            host.Click("ReplaceTexture");
            ToolReplaceMaterial texture = Assert.IsType<ToolReplaceMaterial>(document.ToolStack.Top);
            Assert.True(texture.TextureOnly);
            host.Click("EditMaterial");
            // EditMaterial runs OnTop on the 3D view's active foil.
            ToolEditMaterial edit = Assert.IsType<ToolEditMaterial>(document.ToolStack.Top);
            Assert.Equal(Tool.ExclusiveMode.OnTop, edit.Mode);
            Assert.Same(map.ActiveFoil, edit.Foil);
        }

        [Fact]
        public void RaytraceRendersTheViewOrAPickedSectionAndItsRightClickOpensItsSettings()
        {
            ViewMap3D map = New3DView();
            host.Click("Raytrace");
            // Raytrace renders at once through the view map. RaytraceSection only pushes a
            // ToolRectRender, which picks the section afterwards.
            Assert.Equal("Raytrace", map.LastCall.Name);
            host.Click("RaytraceSection");
            Assert.IsType<ToolRectRender>(host.ActiveDocument.ToolStack.Top);
            // Both raytrace buttons open the same Raytrace settings object.
            AcceptSettings("Raytrace", App.VisuSettings.Raytrace);
            AcceptSettings("RaytraceSection", App.VisuSettings.Raytrace);
        }

        [Fact]
        public void WalkthroughStartsOnTheViewWhosePanelMovesTheCamera()
        {
            ViewMap3D map = New3DView();
            View3D view = (View3D)host.ActiveView;
            host.Click("WalkthroughMode");
            // WalkthroughMode starts on the view map. Its settings come from the Walkthrough part
            // of the visualisation settings.
            Assert.Equal("Walkthrough", map.LastCall.Name);
            AcceptSettings("WalkthroughMode", App.VisuSettings.Walkthrough);

            // Everything runs in one host.Run: it finds the walkthrough panel inside the view and
            // presses each button at (1, 1) with the left button. Buttons whose text is "_" are
            // skipped, and the view-map call each press records is collected.
            List<string> moves = host.Run(() =>
            {
                WalkthroughPanel panel = MainWindowHost.Descendants(view).OfType<WalkthroughPanel>().Single();
                List<WalkthroughButton> buttons = MainWindowHost.Descendants(panel).OfType<WalkthroughButton>().ToList();
                return buttons.Where(b => b.Text != "_").Select(b =>
                {
                    MainWindowHost.Press(b, new Point(1, 1), MouseButtons.Left);
                    return map.LastCall.Name;
                }).ToList();
            });
            // Sorted, because only the ten camera moves matter, not the order of the buttons on
            // the panel.
            Assert.Equal(new[] { "MoveViewBack", "MoveViewDown", "MoveViewForward", "MoveViewLeft", "MoveViewRight", "MoveViewUp",
                "RotateViewDown", "RotateViewLeft", "RotateViewRight", "RotateViewUp" }, moves.OrderBy(m => m));
        }

        [Fact]
        public void ViewpointsAreAddedListedChosenAndManaged()
        {
            ViewMap3D map = New3DView();
            Document document = host.ActiveDocument;
            // The add button opens a dialog, and accepting it with OK must add exactly one
            // BViewPoint to the document's internal foil. Single throws otherwise.
            IAsyncResult job = host.StartClick("AddViewpointButton");
            host.Close(host.Dialog(), DialogResult.OK, job);
            BViewPoint added = document.InternalFoil.BaseObjectList.OfType<BViewPoint>().Single();
            Assert.Equal(new[] { "Viewpoint 1" }, Viewpoints());

            // The eye is moved off the viewpoint first, so the eye check after selecting proves
            // that choosing the entry copied the viewpoint's eye.
            map.Eye = new Vector3(7, 8, 9);
            host.Run(() => ((ToolStripComboBox)host.Item("ViewPointCombo")).SelectedIndex = 0);
            Assert.Same(added, map.CurrentViewPoint);
            Assert.Equal(added.Eye, map.Eye);

            // A right-press on the combo opens the viewpoint dialog, which is simply accepted.
            job = host.StartPress("ViewPointCombo", MouseButtons.Right);
            host.Close(host.Dialog(), DialogResult.OK, job);
        }

        [Fact]
        public void The3DToolbarShowsTheModesOfTheActive3DViewAndIsOffForA2DView()
        {
            host.Click("New");
            MDIChild view2D = host.ActiveView;
            // Two 3D views of the same document get opposite ortho and lights states, so switching
            // between them must change every check mark.
            View3D first = Set3DView("DispWire", "BackGradient", true, false);
            View3D second = Set3DView("DispHiddenLine", "BackPic", false, true);
            // Keys in this order: display modes, backgrounds, ortho, lights. The expected lists
            // below follow that order because Where keeps it.
            string[] keys = DisplayModes.Keys.Concat(Backgrounds.Keys).Concat(new[] { "ViewOrtho", "InternalLights" }).ToArray();
            host.Run(() => first.Activate());
            Assert.Equal(new[] { "DispWire", "BackGradient", "ViewOrtho" }, keys.Where(host.Checked));
            host.Run(() => second.Activate());
            Assert.Equal(new[] { "DispHiddenLine", "BackPic", "InternalLights" }, keys.Where(host.Checked));
            host.Run(() => view2D.Activate());
            // The || makes the single False assert require both DisplayMode and Raytrace to be
            // disabled while the 2D view is active.
            Assert.False(host.Run(() => host.Item("DisplayMode").Enabled || host.Item("Raytrace").Enabled));
        }

        // A new 3D view of the active document with the modes given by clicking their buttons.
        private View3D Set3DView(string displayMode, string background, bool ortho, bool lights)
        {
            // New3DView opens a 3D view of the active document. The mode and background buttons
            // are exclusive, so one click each sets them.
            host.Click("New3DView");
            host.Click(displayMode);
            host.Click(background);
            // Ortho and lights are toggles, so each is clicked only when its check differs from
            // the wanted state. This works whatever state the new view starts with.
            if (host.Checked("ViewOrtho") != ortho)
                host.Click("ViewOrtho");
            if (host.Checked("InternalLights") != lights)
                host.Click("InternalLights");
            return (View3D)host.ActiveView;
        }

        // ---------------- Plug-in extension points ----------------

        [Fact]
        public void APlugInAddsUpdatesAndDisablesToolsOfItsCategoryLater()
        {
            // A plug-in category registered with some tools is later extended, updated and partly
            // disabled through the IMDIParent calls. The recorded calls prove that later tools
            // hook in under the right parents.
            host.Click("New");
            MDIChild view = host.ActiveView;
            var calls = new List<Tuple<string, IView, Guid>>();
            ToolsData roundHow = PlugInTool(calls, "Round how", ToolsData.TypeOfTool.UsedToBeCheckButton);
            ToolsData round = PlugInTool(calls, "Round", ToolsData.TypeOfTool.StateButton, roundHow);
            // shapes is a ComboButton whose entry is round, and round has the How tool roundHow.
            // This gives three levels: What, entry, How.
            ToolsData shapes = PlugInTool(calls, "Shapes", ToolsData.TypeOfTool.ComboButton, round);
            // A What tool without How tools, before the one whose How tool is updated.
            ToolsData plain = PlugInTool(null, "Plain", ToolsData.TypeOfTool.Button);
            CategoryToolsData category = PlugInCategory(calls, "Plug-in shapes", shapes, plain);
            // These tools are built after the category and are added only through the later
            // CategoryAddTool calls.
            ToolsData squareHow = PlugInTool(calls, "Square how", ToolsData.TypeOfTool.UsedToBeCheckButton);
            ToolsData square = PlugInTool(calls, "Square", ToolsData.TypeOfTool.StateButton, squareHow);
            ToolsData firstHow = PlugInTool(calls, "First how", ToolsData.TypeOfTool.UsedToBeCheckButton);
            ToolsData secondHow = PlugInTool(calls, "Second how", ToolsData.TypeOfTool.UsedToBeCheckButton);
            ToolsData later = PlugInTool(calls, "Later", ToolsData.TypeOfTool.StateButton, firstHow);
            host.Run(() =>
            {
                Main.CategoryAddTools(category);
                // The second argument names the parent. square goes into shapes, later goes to the
                // top level by Guid.Empty, and secondHow joins later's How tools next to firstHow.
                Main.CategoryAddTool(category.CategoryID, shapes.ToolID, Images(), square);
                Main.CategoryAddTool(category.CategoryID, Guid.Empty, Images(), later);
                Main.CategoryAddTool(category.CategoryID, later.ToolID, Images(), secondHow);
            });
            // The category is opened from the Tools popup, after the later additions, so the What
            // toolbar must already contain later.
            host.Click(category.CategoryID.ToString(), "Tools");
            Assert.Equal(new[] { Key(shapes), Key(later) }, host.ToolbarKeys("What").Intersect(new[] { Key(shapes), Key(later) }));

            // The menu runs its checked entry; each entry shows its How tools and runs the checked one.
            calls.Clear();
            // Clicking shapes runs its checked entry round. round runs roundHow with round as
            // parent, then itself with shapes as parent.
            host.Click(Key(shapes));
            Assert.Equal(new[] { Key(roundHow) }, HowButtons());
            // Choosing square switches the How toolbar to squareHow. The same pattern follows: the
            // How tool gets its parent square, and square gets parent shapes.
            host.Click(Key(square));
            Assert.Equal(new[] { Key(squareHow) }, HowButtons());
            Assert.Equal(new[]
            {
                Tuple.Create("Round how", (IView)view, round.ToolID), Tuple.Create("Round", (IView)view, shapes.ToolID),
                Tuple.Create("Square how", (IView)view, square.ToolID), Tuple.Create("Square", (IView)view, shapes.ToolID)
            }, calls);

            // The update checks the updated How tool and hands its click to the new handler.
            ToolsData update = PlugInTool(calls, "Second how, updated", ToolsData.TypeOfTool.UsedToBeCheckButton);
            // The update is found by ID, so it takes secondHow's ID. It carries a new name, which
            // shows whose handler now runs.
            update.ToolID = secondHow.ToolID;
            host.Run(() => Main.CategoryUpdateTool(update));
            calls.Clear();
            // After the update, secondHow is the checked How tool of later. Clicking later runs
            // the new handler with later as parent, then later itself.
            host.Click(Key(later));
            Assert.Equal(new[] { Key(firstHow), Key(secondHow) }, HowButtons());
            Assert.Equal(new[] { Key(secondHow) }, HowButtons().Where(host.Checked));
            Assert.Equal(new[] { Tuple.Create("Second how, updated", (IView)view, later.ToolID), Tuple.Create("Later", (IView)view, Guid.Empty) }, calls);

            // Disabling by tool ID alone must disable the What button of later.
            host.Run(() => Main.CategoryEnableTool(later.ToolID, false));
            Assert.False(host.Run(() => host.Item(Key(later)).Enabled));
        }

        [Fact]
        public void PlugInEntriesInTheMainMenusSitWhereAskedAndRunTheirHandler()
        {
            // A 3D view is opened first, so menus that exist only with a 3D view are present. The
            // handler must receive that view.
            New3DView();
            MDIChild view = host.ActiveView;
            // Each tuple holds the menu category, the sub-category and the key of the menu item
            // the entry must sit under. For example, ViewToolTips sits in "ViewMenu", and
            // FileImport in "FileImport".
            var places = new[]
            {
                Tuple.Create(MenuCategories.File, SubMenuCategories.FileFile, "FileMenu"), Tuple.Create(MenuCategories.File, SubMenuCategories.FileImport, "FileImport"),
                Tuple.Create(MenuCategories.View, SubMenuCategories.ViewView, "ViewMenu"), Tuple.Create(MenuCategories.View, SubMenuCategories.ViewToolTips, "ViewMenu"),
                Tuple.Create(MenuCategories.Settings, SubMenuCategories.SettingsSettings, "Settings"), Tuple.Create(MenuCategories.Output, SubMenuCategories.OutputLists, "Lists"),
                Tuple.Create(MenuCategories.Output, SubMenuCategories.OutputRoomBook, "Roombook"), Tuple.Create(MenuCategories.Output, SubMenuCategories.OutputDrawing2DFormats, "2DFormats"),
                Tuple.Create(MenuCategories.Output, SubMenuCategories.Output3DFormats, "3DOutput"), Tuple.Create(MenuCategories.Output, SubMenuCategories.OutputBatch, "BatchOutput"),
                Tuple.Create(MenuCategories.Output, SubMenuCategories.OutputCNC, "CNC"), Tuple.Create(MenuCategories.Help, SubMenuCategories.HelpHelp, "HelpMenu"),
                Tuple.Create(MenuCategories.Help, SubMenuCategories.HelpPluginHelp, "PlugInHelp")
            };
            var calls = new List<Tuple<IView, string>>();
            // All entries share one image index, returned by adding a 16 by 16 bitmap with
            // Magenta.
            int image = host.Run(() => Main.AddPlugInMenuImage(new Bitmap(16, 16), Color.Magenta));
            foreach (var place in places)
            {
                // The enum value's name becomes part of the key. For example,
                // SubMenuCategories.FileImport gives "PlugInFileImport".
                string key = "PlugIn" + place.Item2;
                host.Run(() => Main.AddPlugInMenuEntry(new PlugInMenuEntry
                {
                    Name = place.Item2 + " entry", Key = key, Category = place.Item1, SubCategory = place.Item2, ImageIndex = image,
                    EventHandler = (v, entryKey) => calls.Add(Tuple.Create(v, entryKey))
                }));
                // The item's owner drop-down leads to the menu item that opened it. That item's
                // key must equal the expected parent key.
                Assert.Equal(place.Item3, host.Run(() => MainWindowHost.ToolKey(((ToolStripDropDown)host.Item(key).Owner).OwnerItem)));
                Assert.NotNull(host.Run(() => host.Item(key).Image));
                calls.Clear();
                host.Click(key);
                // The handler gets the active view and the entry's own key.
                Assert.Equal(new[] { Tuple.Create((IView)view, key) }, calls);
            }
            // Within the View menu, the ToolTips sub-category places the entry directly after the
            // ToolTips item.
            List<string> viewMenu = host.Run(() => ((ToolStripMenuItem)host.Item("ViewMenu")).DropDownItems.Cast<ToolStripItem>().Select(MainWindowHost.ToolKey).ToList());
            Assert.Equal("PlugInViewToolTips", viewMenu[viewMenu.IndexOf("ToolTips") + 1]);
        }

        [Fact]
        public void APlugInsMenuOnThePlugInMenuBarRunsItsEntriesAndCanLoseThem()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            // Each entry records the view, the entry ID and the checked flag the click hands over.
            var calls = new List<Tuple<IView, Guid, bool>>();
            MenuEntry plain = MenuBarEntry(calls, "Plain", MenuEntry.EntryType.NormalMenuEntry);
            MenuEntry check = MenuBarEntry(calls, "Check", MenuEntry.EntryType.CheckMenuEntry);
            MenuEntry sub = MenuBarEntry(calls, "Sub", MenuEntry.EntryType.NormalMenuEntry);
            // More is a popup holding sub. Clicking sub must still reach its handler through the
            // popup.
            MenuEntry more = MenuBarEntry(calls, "More", MenuEntry.EntryType.PopupMenu);
            more.SubMenuEntries.Add(sub);
            Guid menu = Guid.NewGuid();
            host.Run(() =>
            {
                // The menu is registered first, then its entries are added under its Guid, which
                // is also its key on the plug-in menu bar.
                Main.PlugInMenubarAddMenu(menu, "Extras", null);
                Main.PlugInMenubarAddMenuEntries(menu, Images(), new MenuEntryList { plain, check, more });
            });
            // Shows the plug-in menu bar. The finally block clicks the toggle again, so later
            // facts see the bar as before.
            host.Click("ToolbarMenuPlugInMenubar");
            try
            {
                Assert.Equal(new[] { menu.ToString() }, host.ToolbarKeys("Plug-in menu bar"));
                // check is clicked twice: its flag goes true, then false. The normal entries
                // always pass false.
                foreach (MenuEntry entry in new[] { plain, check, check, sub })
                    host.Click(entry.EntryID.ToString());
                Assert.Equal(new[]
                {
                    Tuple.Create((IView)view, plain.EntryID, false), Tuple.Create((IView)view, check.EntryID, true),
                    Tuple.Create((IView)view, check.EntryID, false), Tuple.Create((IView)view, sub.EntryID, false)
                }, calls);

                // Removing one entry leaves its siblings. Removing the menu then empties the bar.
                host.Run(() => Main.PlugInMenubarRemoveEntry(menu, plain.EntryID));
                Assert.False(host.Shows(plain.EntryID.ToString()));
                Assert.True(host.Shows(check.EntryID.ToString()));
                host.Run(() => Main.PlugInMenubarRemoveMenu(menu));
                Assert.Empty(host.ToolbarKeys("Plug-in menu bar"));
            }
            finally
            {
                host.Click("ToolbarMenuPlugInMenubar");
            }
        }

        [Fact]
        public void APlugInsToolbarToolsRunTheirHandlersUntilRemoved()
        {
            New3DView();
            MDIChild view = host.ActiveView;
            var calls = new List<Tuple<string, IView, Guid>>();
            ToolsData button = PlugInTool(calls, "Plug-in button", ToolsData.TypeOfTool.ButtonTool);
            // A tool without a valid image is added all the same, and so are the tools after it.
            button.ToolImageIndex = -1;
            // Only button gets a right-click handler, so only its right-click is recorded.
            button.ToolRightClickHandler = (v, parent) => calls.Add(Tuple.Create("Plug-in button right", v, parent));
            ToolsData entry = PlugInTool(calls, "Plug-in entry", ToolsData.TypeOfTool.ButtonTool);
            ToolsData popup = PlugInTool(calls, "Plug-in popup", ToolsData.TypeOfTool.PopupMenuTool, entry);
            ToolsData switch3D = PlugInTool(calls, "Plug-in switch", ToolsData.TypeOfTool.StateButtonTool);
            ToolsData simple = PlugInTool(calls, "Plug-in simple", ToolsData.TypeOfTool.ButtonTool);
            host.Run(() =>
            {
                ToolsDataList tools = new ToolsDataList { button, popup };
                // Standard receives button and popup through a ToolbarToolsData. The other two are
                // added one at a time at position 0 of the 3D view and Simple plug-in bars.
                Main.ToolbarAddTools(new ToolbarToolsData { ApplicationToolbar = ApplicationToolbars.Standard, ToolbarToolsImageList = Images(), ToolbarTools = tools });
                Main.ToolbarAddTool(ApplicationToolbars.View3D, new List<Image> { new Bitmap(16, 16) }, switch3D, 0);
                Main.ToolbarAddTool(ApplicationToolbars.SimplePlugin, new List<Image> { new Bitmap(16, 16) }, simple, 0);
            });
            // The two tools must be the last two keys of Standard, in the order given.
            Assert.Equal(new[] { Key(button), Key(popup) }, host.ToolbarKeys("Standard").Skip(host.ToolbarKeys("Standard").Count - 2));
            Assert.Equal(Key(switch3D), host.ToolbarKeys("3D view")[0]);
            Assert.Equal(Key(simple), host.ToolbarKeys("Simple plug-in")[0]);
            // entry lies inside popup, yet clicking its key runs entry's handler. Every handler
            // gets the view and an empty parent.
            foreach (ToolsData tool in new[] { button, entry, switch3D })
                host.Click(Key(tool));
            RightClick(Key(button));
            Assert.Equal(new[]
            {
                Tuple.Create("Plug-in button", (IView)view, Guid.Empty), Tuple.Create("Plug-in entry", (IView)view, Guid.Empty),
                Tuple.Create("Plug-in switch", (IView)view, Guid.Empty), Tuple.Create("Plug-in button right", (IView)view, Guid.Empty)
            }, calls);

            host.Run(() =>
            {
                Main.ToolbarRemoveTool(ApplicationToolbars.Standard, button.ToolID);
                Main.ToolbarRemoveTool(ApplicationToolbars.Standard, popup.ToolID);
                Main.ToolbarRemoveTool(ApplicationToolbars.View3D, switch3D.ToolID);
                Main.ToolbarRemoveTool(ApplicationToolbars.SimplePlugin, simple.ToolID);
            });
            // After removal none of the four keys may still be shown, the popup included.
            Assert.False(new[] { button, popup, switch3D, simple }.Any(t => host.Shows(Key(t))));
        }

        [Fact]
        public void APlugInPutsExistingToolsOnItsToolbarAndShowsItUnlessTheUserHidIt()
        {
            host.Click("New");
            // ZoomAll placed on the plug-in toolbar must still act on this view's map, checked
            // through map.LastCall below.
            ViewMap map = (ViewMap)host.ActiveView.ViewMap;
            // ToolbarAddExistingTools places an existing key on a plug-in bar. The bar then holds
            // exactly ZoomAll.
            host.Run(() => Main.ToolbarAddExistingTools(new List<string> { "ZoomAll" }, ApplicationToolbars.SimplePlugin));
            Assert.Equal(new[] { "ZoomAll" }, host.ToolbarKeys("Simple plug-in"));

            // The user hides the toolbar: asked to respect the user's settings, the plug-in cannot
            // show it; without, it can.
            if (!host.Checked("ToolbarMenuSimplePlugin"))
                host.Click("ToolbarMenuSimplePlugin");
            // The guard above makes sure the bar is checked, so this click hides it as a user
            // would.
            host.Click("ToolbarMenuSimplePlugin");
            // With the last argument true, the user's hiding wins and the bar stays hidden. With
            // false, the plug-in's request shows it.
            host.Run(() => Main.ToolbarSetVisibility(ApplicationToolbars.SimplePlugin, true, true));
            Assert.DoesNotContain("Simple plug-in", host.ShownToolbars());
            host.Run(() => Main.ToolbarSetVisibility(ApplicationToolbars.SimplePlugin, true, false));
            Assert.Contains("Simple plug-in", host.ShownToolbars());
            host.Click("ZoomAll", "Simple plug-in");
            Assert.Equal("ZoomAll", map.LastCall.Name);
            // Visible false hides the bar again, so later facts find it as the user left it.
            host.Run(() => Main.ToolbarSetVisibility(ApplicationToolbars.SimplePlugin, false, false));
            Assert.DoesNotContain("Simple plug-in", host.ShownToolbars());
        }

        [Fact]
        public void APlugInsModificationCategoriesShowTheirToolsWhichRunTheirHandlers()
        {
            var calls = new List<Tuple<string, IView, Guid>>();
            // stretch gets a right-click handler. mirror does not, so mirror's right-click must
            // reach DefaultRightClickHandler.
            ToolsData stretch = PlugInTool(calls, "Stretch", ToolsData.TypeOfTool.StateButton);
            stretch.ToolRightClickHandler = (v, parent) => calls.Add(Tuple.Create("Stretch right", v, parent));
            ToolsData mirror = PlugInTool(calls, "Mirror", ToolsData.TypeOfTool.StateButton);
            // A tool without an image is added without one.
            mirror.ToolImageIndex = -1;
            host.Run(() =>
            {
                // Categories are added by name with image index 0 of the one-image list.
                // Registering before any document exists is part of what is checked.
                Main.ModificationToolbarAddTool("Plug-in stretching", 0, Images(), stretch);
                Main.ModificationToolbarAddTool("Plug-in mirroring", 0, Images(), mirror);
            });
            host.Click("New");
            MDIChild view = host.ActiveView;
            host.Click("Plug-in stretching");
            // Choosing a category shows the categories selector followed by only that category's
            // tool.
            Assert.Equal(new[] { "ModificationCategories", Key(stretch) }, host.ToolbarKeys("Modification"));
            host.Click(Key(stretch));
            RightClick(Key(stretch));
            Assert.Equal(new[] { Tuple.Create("Stretch", (IView)view, Guid.Empty), Tuple.Create("Stretch right", (IView)view, Guid.Empty) }, calls);

            host.Click("Plug-in mirroring");
            Assert.Equal(new[] { "ModificationCategories", Key(mirror) }, host.ToolbarKeys("Modification"));
            // Start and finish in one step, as RightClick does.
            host.Finish(host.StartPress(Key(mirror), MouseButtons.Right));
            Assert.Equal("DefaultRightClickHandler", mirror.LastCall.Name);

            // Checking a category in code clicks it.
            host.Run(() => Main.ModificationToolbarSelectCategory("Plug-in stretching"));
            // Selecting a category in code checks it, unchecks the other and switches the
            // Modification toolbar's tools, just like the click above.
            Assert.True(host.Checked("Plug-in stretching"));
            Assert.False(host.Checked("Plug-in mirroring"));
            Assert.Equal(new[] { "ModificationCategories", Key(stretch) }, host.ToolbarKeys("Modification"));
        }

        [Fact]
        public void APlugInsToolboxPaneIsShownActivatedUnpinnedAndRemoved()
        {
            // The pane is created inside host.Run, like the other window objects, so it belongs to
            // the same context as the window.
            Panel pane = host.Run(() => new Panel());
            TabControl tabs = host.Run(() => MainWindowHost.Descendants(Window).OfType<TabControl>().Single());
            // The count before adding tells where the new page must land: at index panes, the end.
            int panes = host.Run(() => tabs.TabCount);
            host.Run(() => Main.AddToolboxItem(new ToolboxItemData { Key = "PlugInPane", Text = "Plug-in pane", Control = pane, Image = new Bitmap(16, 16) }));
            TabPage page = host.Run(() => tabs.TabPages[panes]);
            Assert.Equal("Plug-in pane", host.Run(() => page.Text));
            // The plug-in's control is placed inside the new page.
            Assert.Same(page, host.Run(() => pane.Parent));
            host.Run(() => Main.ActivateToolboxItem(pane));
            Assert.Same(page, host.Run(() => tabs.SelectedTab));

            // Unpinned, the panes hide behind their buttons until the user pins them again.
            host.Run(() => Main.UnPinDockManager());
            Assert.False(host.Run(() => tabs.Visible));
            // Clicks the single item whose text is "Pin" among all strips in the window. Single
            // throws if there is none or more than one.
            host.Run(() => MainWindowHost.Descendants(Window).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Pin").PerformClick());
            Assert.True(host.Run(() => tabs.Visible));

            host.Run(() => Main.RemoveToolboxItem(pane));
            // Removing the pane takes its page away again, so the tab count returns to its start.
            Assert.Equal(panes, host.Run(() => tabs.TabCount));
        }

        [Fact]
        public void ATemporaryHowButtonRunsThePlugInsHandlerUntilRemoved()
        {
            host.Click("New");
            var clicks = new List<Tuple<Guid, object>>();
            // The button's key on the How toolbar is its Guid as a string. Its handler receives
            // that Guid and a data object.
            ButtonDescriptor finish = new ButtonDescriptor
            {
                ButtonType = ButtonType.Button, ButtonGuid = Guid.NewGuid(), ButtonImage = new Bitmap(16, 16), ToolTip = "Finish",
                ClickHandler = (id, data) => clicks.Add(Tuple.Create(id, data))
            };
            host.Run(() => Main.AddTemporaryHowButton(finish));
            Assert.Contains(finish.ButtonGuid.ToString(), HowButtons());
            host.Click(finish.ButtonGuid.ToString());
            // A plain click hands null as the data.
            Assert.Equal(new[] { Tuple.Create(finish.ButtonGuid, (object)null) }, clicks);
            host.Run(() => Main.RemoveTemporaryHowButton(finish.ButtonGuid));
            Assert.False(host.Shows(finish.ButtonGuid.ToString()));
        }

        [Fact]
        public void APlugInsCustomViewIsShownShownAgainAndClosed()
        {
            // The custom view is created as an MDI child of the window, so AddCustomView can show
            // it there.
            CyBaseChild custom = host.Run(() => new CyBaseChild { MdiParent = Window, Text = "Plug-in view" });
            host.Run(() => Main.AddCustomView(custom));
            Assert.True(host.Run(() => custom.Visible && Window.MdiChildren.Contains(custom)));
            // Hidden and added again, the same form must become visible again.
            host.Run(() => custom.Hide());
            host.Run(() => Main.AddCustomView(custom));
            Assert.True(host.Run(() => custom.Visible));
            host.Run(() => Main.RemoveCustomView(custom));
            // RemoveCustomView must dispose the form, not just hide it.
            Assert.True(host.Run(() => custom.IsDisposed));
        }

        [Fact]
        public void APlugInSetsAndReadsCheckMarksAndClicksToolsAsAUserWould()
        {
            ViewMap3D map = New3DView();
            // Remembering the start state lets the asserts work whether the view starts ortho or
            // not.
            bool ortho = map.IsOrtho;
            host.Run(() =>
            {
                // Setting the check to the opposite state and then invoking the click leaves the
                // view and the check both at !ortho.
                Main.SetToolCheckedState("ViewOrtho", !ortho);
                Main.InvokeToolClickEvent("ViewOrtho");
                // Invoking a display-mode key sets the view's mode as a click does.
                Main.InvokeToolClickEvent("DispHiddenLine");
            });
            Assert.Equal(!ortho, map.IsOrtho);
            Assert.Equal(!ortho, host.Checked("ViewOrtho"));
            Assert.Equal(DisplayMode.HiddenLine, map.DisplayMode);
            // A user click toggles ortho back, and GetToolCheckedState reads that state.
            host.Click("ViewOrtho");
            Assert.Equal(ortho, host.Run(() => Main.GetToolCheckedState("ViewOrtho")));
            // An unknown key reads as unchecked.
            Assert.False(host.Run(() => Main.GetToolCheckedState("NoSuchTool")));
        }

        // ---------------- Companion viewer ----------------

        [Fact]
        public void AnObjectSentByTheViewerIsPlacedWithTheToolForItsKind()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            string chair = Path.Combine(host.Dir, "Chair.cyg");
            // An empty file is enough for an object to be placed from it.
            File.WriteAllText(chair, string.Empty);
            SendToViewer(chair);
            // WaitFor keeps querying, each time through host.Run, and hands back the placing tool
            // once it is on top. The send through the pipe completes apart from the window.
            ToolPlaceObject placing = MainWindowHost.WaitFor(() => host.Run(() => document.ToolStack.Top as ToolPlaceObject));
            Assert.Equal(chair, placing.PlacedObject.FileName);

            IFileTypeCategory plans = IOManager.IOCategories[AECCategoryType.Plan];
            // Plan files are bound to PlanPlacingTool for this part. The finally block binds them
            // back to ToolPlaceObject, so later placements use the usual tool.
            ToolPlaceObject.SpecializedToolTypes[plans] = typeof(PlanPlacingTool);
            try
            {
                string plan = Path.Combine(host.Dir, "Plan.cyg");
                // The file's one text line carries the info chunk ID followed by "Plan", which is
                // what the plan category is expected to recognise.
                File.WriteAllText(plan, "chunk " + BrivelinChunkIDs.CYG_CHUNK_ID_INFO + " Plan" + Environment.NewLine);
                SendToViewer(plan);
                PlanPlacingTool planPlacing = MainWindowHost.WaitFor(() => host.Run(() => document.ToolStack.Top as PlanPlacingTool));
                Assert.Equal(plan, planPlacing.FileName);
                // The plan tool replaces the chair placement: one tool is left and the earlier one
                // is aborted.
                Assert.Single(document.ToolStack.Tools);
                Assert.True(placing.IsAborted);
            }
            finally
            {
                ToolPlaceObject.SpecializedToolTypes[plans] = typeof(ToolPlaceObject);
            }
        }

        /// <summary>
        /// The tool a plug-in gives for placing plans.
        /// </summary>
        public class PlanPlacingTool : Tool, IFileBasedTool
        {
            public PlanPlacingTool(Document document, BFoil foil)
                : base(document, foil)
            {
            }

            /// <summary>
            /// Set only by Initialize.
            /// </summary>
            public string FileName { get; private set; }

            public void Initialize(string fileName)
            {
                FileName = fileName;
            }
        }

        // Sends the file's name as the companion viewer does.
        private static void SendToViewer(string file)
        {
            // Opens a blocking client end of the named pipe and sends the path as one message. The
            // using block disposes the pipe after sending.
            using (ManagedPipe pipe = new ManagedPipe("BrivelinCyViewerTransfer", ManagedPipe.ManagedPipeType.ClientType, ManagedPipe.BlockingMode.Blocking, 4096))
            {
                pipe.Open();
                pipe.Send(file);
            }
        }

        // ---------------- Rules ----------------

        [Fact]
        public void OneToolIsCheckedOnTheWhatToolbarInItsPopupsAndAmongTheShownHowButtons()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            // Checking a What tool unchecks every other one, Select included.
            host.Click("Measuring");
            Assert.True(host.Checked("Measuring"));
            Assert.False(host.Checked("Select"));
            host.Click("MeasuringLinePoint");
            Assert.Equal(new[] { "MeasuringLinePoint" }, HowButtons().Where(host.Checked));
            // The right-click on a way must not change which way is checked.
            RightClick("MeasuringLinePoint");
            host.Click("Select");
            Assert.False(host.Checked("Measuring"));

            // Measuring again starts the way checked last.
            host.Click("Measuring");
            // MeasuringLinePoint is the second way, so starting Measuring again runs
            // OnMeasuringHow2Click.
            AssertCall(Measuring.LastCall, "OnMeasuringHow2Click", view);
            Assert.Equal(new[] { "MeasuringLinePoint" }, HowButtons().Where(host.Checked));

            string[] guides = { "GuideLine", "GuideRange", "GuideRect", "GuideCircle", "GuideEllipse", "GuideLine3D" };
            // The guides share one exclusive group with each other and with Measuring. After two
            // guides, only the last one is checked.
            host.Click("GuideLine");
            host.Click("GuideRange");
            Assert.Equal(new[] { "GuideRange" }, guides.Where(host.Checked));
            Assert.False(host.Checked("Measuring"));
        }

        [Fact]
        public void ASegmentedPopupRunsItsCheckedEntryAndItsRightClickGoesToThatEntry()
        {
            host.Click("New");
            MDIChild view = host.ActiveView;
            // Choose picks GuideCircle from the Guides popup, then How4 is checked.
            host.Choose("Guides", "GuideCircle");
            host.Click("GuideCircleHow4");
            // The right-click on How4 opens its settings and must not change the popup's checked
            // entry.
            RightClick("GuideCircleHow4");
            // Clicking the popup button reruns the chosen guide's checked way, with the guide key
            // as argument.
            host.Click("Guides");
            AssertCall(Guides.LastCall, "OnGuideCircleHow4Click", view, "GuideCircle");
            RightClick("Guides");
            AssertCall(Guides.LastCall, "OnGuidesRightClick", view, "GuideCircle");
            // Invoking the popup's click in code behaves the same as the user's click.
            host.Run(() => Main.InvokeToolClickEvent("Guides"));
            AssertCall(Guides.LastCall, "OnGuideCircleHow4Click", view, "GuideCircle");

            host.Choose("Measurement", "CumulativeMeasurement");
            host.Click("CumulativeMeasurementHow2");
            // The same rule holds for the Measurement popup: its click runs How2 of the cumulative
            // measurement, and its right-click goes to the measurement settings with that
            // measurement key.
            RightClick("CumulativeMeasurementHow2");
            host.Click("Measurement");
            AssertCall(Measures.LastCall, "OnMeasureHow2Click", view, "CumulativeMeasurement");
            RightClick("Measurement");
            AssertCall(Measures.LastCall, "OnMeasureRightClick", view, "CumulativeMeasurement");

            // The Text popup with the label tool chosen runs the label's How button when clicked,
            // even after a right-click on that button.
            host.Choose("Text", "TextLabelTool");
            RightClick("TextLabelHowLine");
            host.Click("Text");
            AssertCall(TextLabelTool.LastCall, "OnTextLabelHowLineClick", view);
        }

        [Fact]
        public void ADisabledPlugInEntryDoesNotRun()
        {
            host.Click("New");
            var calls = new List<string>();
            // The tool and the entry each record a bare word, so the list shows only which
            // handlers ran.
            ToolsData tool = PlugInTool(null, "Plug-in tool", ToolsData.TypeOfTool.ButtonTool);
            tool.ToolClickHandler = (v, parent) => calls.Add("tool");
            MenuEntry entry = MenuBarEntry(null, "Plug-in entry", MenuEntry.EntryType.NormalMenuEntry);
            entry.ClickHandler = (v, id, isChecked) => calls.Add("entry");
            Guid menu = Guid.NewGuid();
            host.Run(() =>
            {
                // Position -1 is passed for the tool on Standard. The finally block removes both
                // the tool and the menu, so Standard and the menu bar end as they began.
                Main.ToolbarAddTool(ApplicationToolbars.Standard, new List<Image> { new Bitmap(16, 16) }, tool, -1);
                Main.PlugInMenubarAddMenu(menu, "Disabled", null);
                Main.PlugInMenubarAddMenuEntries(menu, Images(), new MenuEntryList { entry });
            });
            try
            {
                // The first round runs with both disabled and must record nothing. The second
                // round runs enabled, so each word appears once.
                foreach (bool enabled in new[] { false, true })
                {
                    host.Run(() =>
                    {
                        Main.ToolbarEnableTool(ApplicationToolbars.Standard, tool.ToolID, enabled);
                        Main.PlugInMenubarEnableEntry(menu, entry.EntryID, enabled);
                    });
                    host.Click(Key(tool));
                    host.Click(entry.EntryID.ToString());
                }
                Assert.Equal(new[] { "tool", "entry" }, calls);
            }
            finally
            {
                host.Run(() =>
                {
                    Main.ToolbarRemoveTool(ApplicationToolbars.Standard, tool.ToolID);
                    Main.PlugInMenubarRemoveMenu(menu);
                });
            }
        }

        // ---------------- Helpers ----------------

        private List<string> HowButtons()
        {
            // The How toolbar's keys in their shown order.
            return host.ToolbarKeys("How");
        }

        private void RightClick(string key)
        {
            // For right-clicks that open nothing to wait on, the click is started and finished at
            // once.
            host.Finish(host.StartRightClick(key));
        }

        private ViewMap3D New3DView()
        {
            // A 3D view needs an open document, so New comes first. The cast assumes the 3D view's
            // map is a ViewMap3D.
            host.Click("New");
            host.Click("New3DView");
            return (ViewMap3D)host.ActiveView.ViewMap;
        }

        // Makes the objects the document's selection and tells the window, as the framework does.
        private void Select(Document document, params IBaseObject[] objects)
        {
            // Clearing before adding makes the selection exactly the given objects. No objects
            // means an empty selection. UpdateModificationHowButtons(true) then refreshes the
            // modify buttons from it.
            host.Run(() =>
            {
                document.SelectedObjects.Clear();
                document.SelectedObjects.AddRange(objects);
                Main.UpdateModificationHowButtons(true);
            });
        }

        private List<string> Viewpoints()
        {
            // The combo's items are ValueListItem values, and their display texts are the names
            // the user sees.
            return host.Run(() => ((ToolStripComboBox)host.Item("ViewPointCombo")).Items.Cast<ValueListItem>().Select(i => i.DisplayText).ToList());
        }

        private static void AssertCall(CommandCall call, string name, params object[] arguments)
        {
            // Assert.Equal compares the argument arrays element by element, so count, order and
            // values must all match.
            Assert.Equal(name, call.Name);
            Assert.Equal(arguments, call.Arguments);
        }

        private static string[] Numbered(string prefix, int count)
        {
            // Numbering starts at 1. For example, ("GuideHow", 3) gives GuideHow1, GuideHow2 and
            // GuideHow3.
            return Enumerable.Range(1, count).Select(i => prefix + i).ToArray();
        }

        private static string Key(ToolsData tool)
        {
            // Plug-in tools appear on the toolbars under their ID as a string.
            return tool.ToolID.ToString();
        }

        private static ImageList Images()
        {
            // A single 16 by 16 bitmap, so the tools that keep image index 0 find an image.
            ImageList images = new ImageList();
            images.Images.Add(new Bitmap(16, 16));
            return images;
        }

        // A plug-in tool with one image, whose clicks (if calls is given) are recorded by its name.
        private static ToolsData PlugInTool(List<Tuple<string, IView, Guid>> calls, string name, ToolsData.TypeOfTool type, params ToolsData[] howTools)
        {
            // Every tool gets a fresh Guid, so keys never clash between facts that keep the same
            // window.
            ToolsData tool = new ToolsData { ToolID = Guid.NewGuid(), ToolName = name, ToolType = type };
            // Without a calls list, no click handler is set. The fact may then set its own handler
            // or leave the tool without one.
            if (calls != null)
                tool.ToolClickHandler = (view, parent) => calls.Add(Tuple.Create(name, view, parent));
            // With no How tools passed, SubOrHowTools keeps whatever the ToolsData constructor
            // gives it.
            if (howTools.Length > 0)
            {
                tool.SubOrHowTools = new ToolsDataList();
                tool.SubOrHowTools.AddRange(howTools);
            }
            return tool;
        }

        private CategoryToolsData PlugInCategory(List<Tuple<string, IView, Guid>> calls, string name, params ToolsData[] tools)
        {
            // The image list is made inside host.Run, unlike in PlugInTool's callers. The click
            // handler appends to calls, so every caller passes a list.
            CategoryToolsData category = new CategoryToolsData
            {
                CategoryID = Guid.NewGuid(), CategoryName = name, CategoryAndToolsImageList = host.Run(() => Images()),
                CategoryTools = new ToolsDataList(), DocumentRelated = true,
                CategoryToolClickHandler = (view, parent) => calls.Add(Tuple.Create(name, view, parent))
            };
            category.CategoryTools.AddRange(tools);
            return category;
        }

        private static MenuEntry MenuBarEntry(List<Tuple<IView, Guid, bool>> calls, string text, MenuEntry.EntryType type)
        {
            MenuEntry entry = new MenuEntry { EntryID = Guid.NewGuid(), Text = text, MenuEntryType = type };
            // With no calls list, no handler is set, and the fact can set its own ClickHandler
            // afterwards.
            if (calls != null)
                entry.ClickHandler = (view, id, isChecked) => calls.Add(Tuple.Create(view, id, isChecked));
            return entry;
        }
    }
}
