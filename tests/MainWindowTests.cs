/*
 * Drives the real main window through a MainWindowHost fixture that xUnit injects into every test
 * of the "MainWindow" collection, so all tests share one window, one application state and the
 * documents earlier tests left open. Each test clicks menu or toolbar items by key, answers any
 * modal dialog a click opens, and checks documents, views, settings or saved configuration. Clicks
 * that open a modal dialog go through StartClick, Dialog and Close or ChooseFile rather than
 * Click. The tests are meant to run in declaration order, with Exit last because it closes the
 * window. ProgramRunTests instead starts a copy of the built program under mono with a file
 * argument, closes its window over X11 and reads the configuration it wrote.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCatalog;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Tools;
using Brivelin.CyDocMan;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Win32;
using Brivelin.CyVisu.Public;
using Infragistics.Win.UltraWinStatusBar;
using Xunit;
using App = Brivelin.CyCore.Application;

namespace Tests
{
    /// <summary>
    /// The main window's jobs, as a user does them in the window MDIParent.Main opens.
    /// </summary>
    [Collection("MainWindow")]
    [TestCaseOrderer("Tests.DeclarationOrderer", "Tests")]
    public partial class MainWindowTests : IDisposable
    {
        /// <summary>
        /// One host for the whole collection: window, documents, settings and registry changes made
        /// by one test are still there in the next.
        /// </summary>
        private readonly MainWindowHost host;

        /// <summary>
        /// The class implements no class fixture, so this host is the collection's shared one.
        /// </summary>
        public MainWindowTests(MainWindowHost host)
        {
            this.host = host;
        }

        public void Dispose()
        {
            // xUnit creates a new instance per test and disposes it afterwards, so this runs after
            // every test, including one that failed before closing its dialog.
            host.CancelDialogs();
        }

        private Form Window
        {
            get { return host.Window; }
        }

        // ---------------- Start ----------------

        [Fact]
        public void MainOpensTheWindowWithItsMenusToolbarsStatusBarAndPanes()
        {
            host.Run(() =>
            {
                // Top-level menu items are compared by their keys from ToolKey, in this order.
                Assert.Equal(new[] { "FileMenu", "EditMenu", "ViewMenu", "Settings", "WindowMenu", "OutputMenu", "HelpMenu" },
                    Window.MainMenuStrip.Items.Cast<ToolStripItem>().Select(MainWindowHost.ToolKey));
                UltraStatusBar statusBar = MainWindowHost.Descendants(Window).OfType<UltraStatusBar>().Single();
                Assert.True(statusBar.Visible);
                // Panel 0 holds the status text; panels 1 to 3 hold X, Y and Z, as
                // StatusTextAndCoordinatesGoToTheirPanels shows, and each of those three is 80
                // wide.
                Assert.Equal(new[] { 80, 80, 80 }, statusBar.Panels.Skip(1).Select(p => p.Width));
                TabControl panes = MainWindowHost.Descendants(Window).OfType<TabControl>().Single();
                Assert.True(panes.Visible);
                // Each of the two tabs holds exactly one control: the catalog first, the document
                // viewer second.
                Assert.IsType<Catalog>(panes.TabPages[0].Controls.Cast<Control>().Single());
                Assert.IsType<DocumentViewer>(panes.TabPages[1].Controls.Cast<Control>().Single());
                // The catalog reads from the "Catalog" folder under the host's directory.
                Assert.Equal(Path.Combine(host.Dir, "Catalog"), ((Catalog)panes.TabPages[0].Controls[0]).RootDirectory);
            });
            // The toolbars with tools, but the Window toolbar, which the configuration keeps hidden.
            Assert.Equal("3D view,How,Modification,Standard,What", string.Join(",", host.StartToolbars.OrderBy(t => t)));
            // By the time the window is up, the splash form is gone.
            Assert.Null(SplashScreen.SplashForm);
        }

        [Fact]
        public void MainRemovesTheExpiredPlugInsAndStartsTheFrameworkBeforeTheWindow()
        {
            // Main runs before any test, so these check what it did at startup: the expired
            // plug-in file is deleted and its registry entry is left empty.
            Assert.False(File.Exists(host.ExpiredPlugIn));
            Assert.Equal(string.Empty, RegistryAccess.GetStringRegistryValue("RemoveExpiredPlugIns", string.Empty));
            Assert.True(AshInet2Api.IsInitialized);
            // Only the first ten recorded steps are compared, because later work such as Exit
            // appends further steps.
            Assert.Equal(new[] { "Initialize", "CollectPlugIns", "RegisterCoreBaseObjectTypes", "RegisterCoreBaseProperties", "OnAppInitialized",
                "InitializeCoreTools", "InitializePlugIns", "ReadGlobalDefaults", "ReportPlugInsLoadErrors", "ShowStartupPlugIns" }, App.Steps.Take(10));
        }

        // ---------------- File ----------------

        [Fact]
        public void NewOpensADocumentInA2DViewNamedInTheTitleBar()
        {
            // Counted first, because earlier tests may have left documents open.
            int documents = host.Run(() => App.DocList.Count);
            host.Click("New");
            Document document = host.ActiveDocument;
            Assert.Equal(documents + 1, host.Run(() => App.DocList.Count));
            Assert.IsType<View2D>(host.ActiveView);
            Assert.Same(document, host.ActiveView.Document);
            // An unsaved document puts its name in the title; a document read from a file puts its
            // full path there instead, as OpenReadsTheChosenFile shows.
            Assert.Equal(VersionResources.Caption + " - " + document.DocumentName, host.Run(() => Window.Text));
        }

        [Fact]
        public void OpenReadsTheChosenFile()
        {
            // The later menu entry "Latest.cyd" shows that a bare name like this becomes a .cyd
            // file in host.Dir.
            string file = host.NewFile("Opened");
            // Open shows a modal dialog, so the click is started and its handle passed on;
            // ChooseFile answers the dialog and receives the handle to finish the click.
            IAsyncResult job = host.StartClick("Open");
            host.ChooseFile(host.Dialog(), file, job);
            Assert.Equal(file, host.ActiveDocument.DocumentFileName);
            Assert.Equal("Opened", host.ActiveDocument.DocumentName);
            Assert.Equal(VersionResources.Caption + " - " + file, host.Run(() => Window.Text));
        }

        [Fact]
        public void SaveAsksForANameOnceSaveAsAlwaysAndSaveAllWritesEveryDocument()
        {
            // With every other document closed, SaveAll below meets only named documents. An
            // unnamed one would ask for a name and block the plain Click.
            host.CloseAll();
            host.Click("New");
            Document document = host.ActiveDocument;
            string file = Path.Combine(host.Dir, "Saved.cyd");
            // The first Save of an unnamed document asks for a name.
            IAsyncResult job = host.StartClick("Save");
            host.ChooseFile(host.Dialog(), file, job);
            Assert.True(File.Exists(file));
            Assert.Equal(VersionResources.Caption + " - " + file, host.Run(() => Window.Text));
            // The file is deleted and Save is clicked without a dialog; the file reappearing shows
            // the second Save writes to the known name without asking.
            File.Delete(file);
            host.Click("Save");
            Assert.True(File.Exists(file));

            string copy = Path.Combine(host.Dir, "SavedCopy.cyd");
            job = host.StartClick("SaveAs");
            host.ChooseFile(host.Dialog(), copy, job);
            // Save As also renames the document, so later saves go to the copy.
            Assert.Equal(copy, document.DocumentFileName);

            string other = host.NewFile("Other");
            // Dropping opens the file as a second named document.
            host.Drop(other);
            // Both files are removed, so their reappearance proves SaveAll wrote each document.
            File.Delete(copy);
            File.Delete(other);
            host.Click("SaveAll");
            Assert.True(File.Exists(copy) && File.Exists(other));
        }

        [Fact]
        public void CloseClosesTheActiveDocumentWithAllItsViews()
        {
            host.Click("New");
            Document kept = host.ActiveDocument;
            host.Click("New");
            Document closed = host.ActiveDocument;
            // A second view of the document to be closed, so Close must remove more than one view.
            host.Click("New3DView");
            host.Click("Close");
            Assert.DoesNotContain(closed, host.Run(() => App.DocList.ToList()));
            // No MDI child still shows the closed document.
            Assert.DoesNotContain(host.Run(() => Window.MdiChildren), v => ((MDIChild)v).Document == closed);
            Assert.Same(kept, host.ActiveDocument);
            Assert.Equal(VersionResources.Caption + " - " + kept.DocumentName, host.Run(() => Window.Text));
        }

        [Fact]
        public void DocumentPropertiesShowTheActiveDocumentsProperties()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            IAsyncResult job = host.StartClick("DocumentProperties");
            Form dialog = host.Dialog();
            // The dialog's single PropertyGrid edits the document's own Properties object.
            Assert.Same(document.Properties, host.Run(() => MainWindowHost.Descendants(dialog).OfType<PropertyGrid>().Single().SelectedObject));
            host.Close(dialog, DialogResult.OK, job);
        }

        [Fact]
        public void RecentFilesShowTheLatestSixFirstAndReopenTheChosenOne()
        {
            // Seven are stored; the menu shows six, in the stored order.
            Assert.Equal(Enumerable.Range(0, 6).Select(i => "Recent" + i + ".cyd"), host.StartRecentFiles);
            // Dropping a document file also puts it at the top of the recent files.
            string latest = host.NewFile("Latest");
            host.Drop(latest);
            List<string> shown = host.MenuEntries("FileMenu", "MRUFiles");
            // Still six after the new file is added, with the oldest shown one pushed off.
            Assert.Equal(6, shown.Count);
            Assert.Equal("Latest.cyd", shown[0]);

            // The last entry is the oldest shown. Reopening it moves it to the top, ahead of
            // Latest.cyd.
            string reopened = shown.Last();
            host.ClickEntry("FileMenu", "MRUFiles", reopened);
            Assert.Equal(Path.Combine(host.Dir, reopened), host.ActiveDocument.DocumentFileName);
            Assert.Equal(new[] { reopened, "Latest.cyd" }, host.MenuEntries("FileMenu", "MRUFiles").Take(2));
        }

        [Fact]
        public void DroppingADocumentFileOpensItAndOtherFilesAreRefused()
        {
            // A non-document file is refused with None and opens nothing; a .cyd file is accepted
            // with Copy and opened.
            Assert.Equal(DragDropEffects.None, host.Drop(host.NewFile("Notes.txt")));
            string file = host.NewFile("Dropped");
            Assert.Equal(DragDropEffects.Copy, host.Drop(file));
            Assert.Equal(file, host.ActiveDocument.DocumentFileName);
        }

        [Fact]
        public void PrintGoesToTheActiveViewAndPrinterSetupShowsThePrinterSettings()
        {
            host.Click("New");
            host.Click("Print");
            // Print goes to the active view's map, which records it as its last call.
            Assert.Equal("Print", ((ViewMap)host.ActiveView.ViewMap).LastCall.Name);
            IAsyncResult job = host.StartClick("PrinterSetup");
            Form dialog = host.Dialog();
            // Printer Setup shows the main window's own PrintDocument in the grid.
            Assert.Same(((MDIParent)Window).PrintDocument, host.Run(() => MainWindowHost.Descendants(dialog).OfType<PropertyGrid>().Single().SelectedObject));
            host.Close(dialog, DialogResult.OK, job);
        }

        [Fact]
        public void SavePictureSavesA2DViewAndRendersA3DView()
        {
            host.Click("New");
            // The map is taken before New3DView changes the active view.
            ViewMap map = (ViewMap)host.ActiveView.ViewMap;
            IAsyncResult job = host.StartClick("SavePicture");
            // After OK in the picture dialog, a 2D view saves through SaveBitmap on its map, while
            // a 3D view is rendered through the document (see the Render check below).
            host.Close(host.Dialog(), DialogResult.OK, job);
            Assert.Equal("SaveBitmap", map.LastCall.Name);

            host.Click("New3DView");
            job = host.StartClick("SavePicture");
            host.Close(host.Dialog(), DialogResult.OK, job);
            Assert.Equal("Render", host.ActiveDocument.LastCall.Name);
        }

        // ---------------- Edit ----------------

        [Fact]
        public void UndoAndRedoTakeBackAndRepeatTheLatestStep()
        {
            host.Click("New");
            // Paste then Cut record two steps. Cut is recorded as "CutSelection", and the step
            // lists are shown latest first.
            UndoManager undo = host.ActiveDocument.DocUndoManager;
            host.Click("Paste");
            host.Click("Cut");
            host.Click("Undo");
            // UndoCount counts the steps taken back: one Undo takes back CutSelection, leaving
            // Paste to undo and CutSelection to redo.
            Assert.Equal(1, undo.UndoCount);
            Assert.Equal(new[] { "Paste" }, host.Steps("Undo"));
            Assert.Equal(new[] { "CutSelection" }, host.Steps("Redo"));
            host.Click("Redo");
            // RedoCount likewise counts steps repeated. After one Redo the redo list is empty, so
            // the Redo item is disabled.
            Assert.Equal(1, undo.RedoCount);
            Assert.Equal(new[] { "CutSelection", "Paste" }, host.Steps("Undo"));
            Assert.False(host.Run(() => host.Item("Redo").Enabled));
        }

        [Fact]
        public void TheUndoAndRedoListsTakeBackAndRepeatEveryStepUpToThePointedOne()
        {
            host.Click("New");
            UndoManager undo = host.ActiveDocument.DocUndoManager;
            host.Click("Paste");
            host.Click("Cut");
            host.Click("Paste");
            // Three steps are listed: Paste, CutSelection, Paste. Picking index 1 takes back
            // entries 0 and 1, which is two steps. The label then reads "2 " followed by the
            // resource text, and only the first Paste is left.
            Assert.Equal("2 " + ResourceHelper.GetString("strUndoNActions"), host.PickSteps("Undo", 1));
            Assert.Equal(2, undo.UndoCount);
            Assert.Equal(new[] { "Paste" }, host.Steps("Undo"));
            // Picking an entry closes the drop-down list.
            Assert.False(host.Run(() => ((ToolStripDropDownItem)host.Item("Undo")).DropDown.Visible));

            // Picking index 1 of the redo list repeats both steps, so all three are back in the
            // undo list.
            Assert.Equal("2 " + ResourceHelper.GetString("strRedoNActions"), host.PickSteps("Redo", 1));
            Assert.Equal(2, undo.RedoCount);
            Assert.Equal(3, host.Steps("Undo").Count);
        }

        [Fact]
        public void CutCopyAndPasteGoToTheActiveDocument()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            // Each command reaches the document; its recorded name starts with the key, for
            // example CutSelection for Cut.
            foreach (string key in new[] { "Cut", "Copy", "Paste" })
            {
                host.Click(key);
                Assert.StartsWith(key, document.LastCall.Name);
            }
            // The last call, Paste, received the active view as its first argument.
            Assert.Same(host.ActiveView, document.LastCall.Arguments[0]);
        }

        [Fact]
        public void DeleteRemovesTheSelectionUnlessAPaneHasTheFocus()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            // While the document viewer pane has the focus, Delete reaches nothing, so a new
            // document still has no recorded call.
            host.Run(() => MainWindowHost.Descendants(Window).OfType<DocumentViewer>().Single().Focus());
            host.Click("Delete");
            Assert.Null(document.LastCall);
            host.Run(() => Window.ActiveMdiChild.Focus());
            host.Click("Delete");
            // With the view focused, Delete removes the selected objects.
            Assert.Equal("DeleteSelectedObjects", document.LastCall.Name);
        }

        // ---------------- View ----------------

        [Fact]
        public void ZoomToolsZoomTheActiveViewAndRefreshRedrawsIt()
        {
            host.Click("New");
            ViewMap map = (ViewMap)host.ActiveView.ViewMap;
            host.Click("ZoomRect");
            // ZoomRect pushes a rectangle-zoom tool onto the document's tool stack instead of
            // calling the map.
            Assert.IsType<ToolRectZoom>(host.ActiveDocument.ToolStack.Top);
            foreach (string zoom in new[] { "ZoomIn", "ZoomOut", "ZoomAll" })
            {
                host.Click(zoom);
                Assert.Equal(zoom, map.LastCall.Name);
            }
            host.Click("RefreshView");
            // Refresh asks the map to update for a map change with no argument, compared through
            // the call's text form.
            Assert.Equal("UpdateView(MapChanged, null)", map.LastCall.ToString());
        }

        [Fact]
        public void TheStatusBarAndTheToolTipsCanBeSwitchedOffAndOn()
        {
            // Reads the visibility anew on each call.
            Func<bool> statusBarShown = () => host.Run(() => MainWindowHost.Descendants(Window).OfType<UltraStatusBar>().Single().Visible);
            host.Click("StatusBar");
            Assert.False(statusBarShown());
            host.Click("StatusBar");
            Assert.True(statusBarShown());

            host.Click("New");
            MDIChild view = host.ActiveView;
            host.Click("ToolTips");
            // With tool tips off, a mouse move starts no wait; switched on again, a move does.
            Assert.False(RestingMouseAsksForATip(view, 10));
            host.Click("ToolTips");
            Assert.True(RestingMouseAsksForATip(view, 20));
        }

        // Moves the mouse over the view; true when the view starts waiting to show a tooltip. The
        // waiting a move of the X server's own pointer may have started is ended first.
        private bool RestingMouseAsksForATip(MDIChild view, int x)
        {
            return host.Run(() =>
            {
                // The view's private tooltip timer is read by reflection and stopped, so its state
                // afterwards shows only what this move did.
                Timer toolTipTimer = (Timer)typeof(MDIChild).GetField("toolTipTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                toolTipTimer.Enabled = false;
                // Control.OnMouseMove is invoked on the view, as a real pointer move would do.
                MainWindowHost.Raise(view, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, 10, 0));
                return toolTipTimer.Enabled;
            });
        }

        [Fact]
        public void ToolbarsAreShownAndHiddenFromTheViewMenuAndTheChoiceIsSaved()
        {
            // Kept hidden by the configuration at the start.
            Assert.DoesNotContain("Window", host.StartToolbars);
            host.Click("ToolbarMenuWindow");
            // Showing a toolbar writes Visible="True" to its saved entry at once, not only on
            // exit.
            Assert.Contains("Window", host.ShownToolbars());
            Assert.Equal("True", host.SavedToolbar("Window")["Visible"]);

            host.Click("HideAllToolbars");
            Assert.Empty(host.ShownToolbars());
            Assert.Equal("False", host.SavedToolbar("Standard")["Visible"]);
            // Hiding all toolbars also clears each one's check mark in the menu.
            Assert.False(host.Checked("ToolbarMenuStandard"));
            host.Click("ShowAllToolbars");
            Assert.Contains("Standard", host.ShownToolbars());
            Assert.Equal("True", host.SavedToolbar("Standard")["Visible"]);

            host.Click("ToolbarMenuStandard");
            Assert.DoesNotContain("Standard", host.ShownToolbars());
            Assert.Equal("False", host.SavedToolbar("Standard")["Visible"]);
            // Standard is shown again, so later tests, Exit among them, start with it visible.
            host.Click("ToolbarMenuStandard");
        }

        [Fact]
        public void StatusTextAndCoordinatesGoToTheirPanels()
        {
            // Applies the change to the main window and reads every panel's text in the same Run.
            Func<Action<MDIParent>, string[]> panels = set => host.Run(() =>
            {
                set((MDIParent)Window);
                return MainWindowHost.Descendants(Window).OfType<UltraStatusBar>().Single().Panels.Select(p => p.Text).ToArray();
            });
            // A tab-separated triple is split into the X, Y and Z panels; the status text goes to
            // panel 0.
            Assert.Equal(new[] { "Ready", "1.5", "-2", "3" }, panels(w => { w.StatusText = "Ready"; w.StatusCoord = "1.5\t-2\t3"; }));
            // Any other count of parts goes into X only (set in one go, so that no pointer moving over
            // an open view changes Y and Z in between).
            Assert.Equal(new[] { "Ready", "7\t8", "-2", "3" }, panels(w => { w.StatusCoord = "1.5\t-2\t3"; w.StatusCoord = "7\t8"; }));
            // Null clears all three coordinates and leaves the status text.
            Assert.Equal(new[] { "Ready", "", "", "" }, panels(w => w.StatusCoord = null));

            // The pointer's position over a view.
            host.Click("New");
            MDIChild view = host.ActiveView;
            // A move at pixel (12, 34) over a new view shows 12, 34 and 0.
            Assert.Equal(new[] { "Ready", "12", "34", "0" }, panels(w => MainWindowHost.Raise(view, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 12, 34, 0))));
        }

        // ---------------- Settings ----------------

        [Fact]
        public void SettingsDialogsShowTheCommonTheApplicationAndTheVisualisationSettings()
        {
            IAsyncResult job = host.StartClick("CommonSettings");
            Form dialog = host.Dialog();
            // Common Settings opens the dialog with ShowCommon set, and App Settings with it
            // cleared.
            Assert.True(App.Settings.ShowCommon);
            // The user switches snapping in the dialog; the Snap button follows.
            bool snap = host.Run(() => App.Settings.Snap.Enabled = !App.Settings.Snap.Enabled);
            host.Close(dialog, DialogResult.OK, job);
            // After OK, the Snap button's check follows the changed setting.
            Assert.Equal(snap, host.Checked("Snap"));

            job = host.StartClick("AppSettings");
            dialog = host.Dialog();
            Assert.False(App.Settings.ShowCommon);
            host.Close(dialog, DialogResult.Cancel, job);

            job = host.StartClick("VisuSettings");
            dialog = host.Dialog();
            // The first PropertyGrid of the visualisation dialog edits App.VisuSettings.View.
            Assert.Same(App.VisuSettings.View, host.Run(() => MainWindowHost.Descendants(dialog).OfType<PropertyGrid>().First().SelectedObject));
            host.Close(dialog, DialogResult.Cancel, job);
        }

        [Fact]
        public void GridSnapLineWidthAndGuidesButtonsSwitchTheirSettings()
        {
            // Each button is paired with a reader of the setting it toggles. A click must flip
            // both the setting and the button's check.
            var buttons = new Dictionary<string, Func<bool>>
            {
                { "Grid", () => App.Settings.Grid.Enabled },
                { "Snap", () => App.Settings.Snap.Enabled },
                { "ShowLineWidth", () => App.Settings.Common.ShowLineWidth },
                { "ShowGuides", () => App.Settings.Common.ShowGuides }
            };
            foreach (KeyValuePair<string, Func<bool>> button in buttons)
            {
                bool before = host.Run(button.Value);
                host.Click(button.Key);
                Assert.Equal(!before, host.Run(button.Value));
                Assert.Equal(!before, host.Checked(button.Key));
            }
            // Toggling Grid leaves a DataChanged event as the grid setting's last event.
            Assert.Equal(DialogDataEventType.DataChanged, App.Settings.Grid.LastEvent.EventType);
        }

        [Fact]
        public void RightClickOnGridOrSnapOpensTheSettingsAtTheirPage()
        {
            foreach (string key in new[] { "Grid", "Snap" })
            {
                // The right-click opens a modal dialog, so it is started, not awaited. The
                // selected tab is named after the button, for example "GridSettings".
                IAsyncResult job = host.StartRightClick(key);
                Form dialog = host.Dialog();
                Assert.Equal(key + "Settings", host.Run(() => MainWindowHost.Descendants(dialog).OfType<TabControl>().Single().SelectedTab.Text));
                host.Close(dialog, DialogResult.Cancel, job);
            }
        }

        [Fact]
        public void TheLanguageMenuOffersTheProgramsLanguagesAndStoresTheChoice()
        {
            // Stored to restore in finally; null means no value was stored.
            string stored = RegistryAccess.GetStringRegistryValue("Language", null);
            try
            {
                // The languages are the program folder's subfolders named after a culture, and German.
                string folder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // Expected languages: de-DE, plus every specific culture that has a folder of that
                // name beside the executable. Both sides are sorted, so menu order does not
                // matter.
                IEnumerable<string> offered = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => c.Name)
                    .Where(n => n == "de-DE" || Directory.Exists(Path.Combine(folder, n)));
                List<ToolStripMenuItem> entries = host.Run(() => ((ToolStripMenuItem)host.Item("Language")).DropDownItems.Cast<ToolStripMenuItem>().ToList());
                Assert.Equal(offered.OrderBy(n => n), entries.Select(MainWindowHost.ToolKey).OrderBy(n => n));

                // An unchecked entry is chosen, so the click is a real change.
                string choice = MainWindowHost.ToolKey(entries.First(e => !host.Run(() => e.Checked)));
                IAsyncResult job = host.StartClick(choice);
                // Choosing a language first shows a message box titled with the program caption.
                // The choice is stored only after it is closed.
                Form restartNeeded = host.Dialog();
                Assert.Equal(VersionResources.Caption, host.Run(() => restartNeeded.Text));
                host.Close(restartNeeded, DialogResult.OK, job);
                Assert.Equal(choice, RegistryAccess.GetStringRegistryValue("Language", null));
                // Afterwards only the chosen entry is checked.
                Assert.Equal(new[] { choice }, host.Run(() => entries.Where(e => e.Checked).Select(MainWindowHost.ToolKey).ToList()));
            }
            finally
            {
                // Restores the registry: the key is removed if there was none before, otherwise
                // the old value is written back.
                if (stored == null)
                    RegistryAccess.RemoveRegistryKey("Language");
                else
                    RegistryAccess.SetStringRegistryValue("Language", stored);
            }
        }

        // ---------------- Windows ----------------

        [Fact]
        public void New2DAnd3DViewsOpenFurtherViewsOfTheActiveDocument()
        {
            host.Click("New");
            Document document = host.ActiveDocument;
            host.Click("New3DView");
            Assert.IsType<View3D>(host.ActiveView);
            // DisplayMode is enabled only while a 3D view is active.
            Assert.True(host.Run(() => host.Item("DisplayMode").Enabled));
            host.Click("New2DView");
            Assert.IsType<View2D>(host.ActiveView);
            Assert.False(host.Run(() => host.Item("DisplayMode").Enabled));
            // The first 2D view, the 3D view and the new 2D view; each title starts with the
            // document name and " - ".
            Assert.Equal(3, document.Views.Count);
            Assert.All(document.Views, v => Assert.StartsWith(document.DocumentName + " - ", ((Form)v).Text));
        }

        [Fact]
        public void FullScreenWalkthroughShowsTheActive3DViewOnTheWholeScreenUntilEscape()
        {
            host.Click("New");
            host.Click("New3DView");
            // The 3D view is set to wireframe, so the full-screen view can be checked for taking
            // over that mode.
            host.Click("DispWire");
            IAsyncResult job = host.StartClick("FullscreenWalkthrough");
            // The predicate waits for the full-screen form itself rather than any dialog.
            View3DFullscreen fullScreen = (View3DFullscreen)host.Dialog(f => f is View3DFullscreen);
            Assert.Equal(Screen.PrimaryScreen.Bounds, host.Run(() => fullScreen.Bounds));
            Assert.Equal(DisplayMode.Wireframe, ((ViewMap3D)fullScreen.ViewMap).DisplayMode);
            Assert.Contains(fullScreen, host.ActiveDocument.Views);
            // Releasing Escape ends the walkthrough. Finish then completes the pending click, and
            // the full-screen view is gone from the document's views.
            host.Run(() => MainWindowHost.Raise(fullScreen, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Escape)));
            host.Finish(job);
            Assert.DoesNotContain(fullScreen, host.ActiveDocument.Views);
        }

        [Fact]
        public void SectionViewStartsTheSectionToolAndItsRightClickOpensTheSectionDialog()
        {
            host.Click("New");
            host.Click("NewSectionView");
            // The section tool is started for the active view, and SectionViewHow1 becomes
            // available.
            Assert.Equal("StartStraightSectionTool", Sections.LastCall.Name);
            Assert.Same(host.ActiveView, Sections.LastCall.Arguments[0]);
            Assert.True(host.Run(() => host.Item("SectionViewHow1").Available));
            RightClick("NewSectionView");
            Assert.Equal("ShowSectionDialog", Sections.LastCall.Name);
        }

        [Fact]
        public void TabbedWindowsShowTheViewsAsTabsAndGiveThemTheirPlacesBack()
        {
            // Closing the rest leaves only this test's three views as MDI children.
            host.CloseAll();
            host.Click("New");
            host.Click("New2DView");
            host.Click("New3DView");
            // Title, bounds and window state of each child, compared as text.
            Func<List<string>> places = () => host.Run(() => Window.MdiChildren.Select(c => c.Text + c.Bounds + c.WindowState).ToList());
            List<string> before = places();
            host.Click("TabbedMDI");
            Assert.Equal(FormWindowState.Maximized, host.Run(() => Window.ActiveMdiChild.WindowState));
            // Tabbed mode maximizes the active view and shows a visible tool strip with three
            // items, one per view.
            Assert.Contains(host.Run(() => MainWindowHost.Descendants(Window).OfType<ToolStrip>().Where(t => t.Visible).Select(t => t.Items.Count)), n => n == 3);
            host.Click("TabbedMDI");
            // Mono gives a maximized view its place back in steps.
            MainWindowHost.WaitFor(() => places().SequenceEqual(before));
        }

        [Fact]
        public void CascadeAndTileArrangeTheViews()
        {
            host.CloseAll();
            host.Click("New");
            host.Click("New2DView");
            host.Click("New2DView");
            Func<List<System.Drawing.Rectangle>> bounds = () => host.Run(() => Window.MdiChildren.Select(c => c.Bounds).ToList());
            host.Click("MDILayoutVerticalTile");
            // Vertical tiling puts the three views side by side: one top, three lefts. Horizontal
            // tiling stacks them: one left, three tops.
            Assert.Single(bounds().Select(b => b.Top).Distinct());
            Assert.Equal(3, bounds().Select(b => b.Left).Distinct().Count());
            host.Click("MDILayoutHorizontalTile");
            Assert.Single(bounds().Select(b => b.Left).Distinct());
            Assert.Equal(3, bounds().Select(b => b.Top).Distinct().Count());
            host.Click("MDILayoutCascade");
            // With the views sorted by X after cascading, each corner lies further right and
            // further down than the one before.
            List<System.Drawing.Point> corners = bounds().Select(b => b.Location).OrderBy(p => p.X).ToList();
            Assert.True(corners[0].X < corners[1].X && corners[1].X < corners[2].X && corners[0].Y < corners[1].Y && corners[1].Y < corners[2].Y);
        }

        [Fact]
        public void TheWindowListNamesTheViewsAndActivatesTheChosenOne()
        {
            host.CloseAll();
            host.Click("New");
            host.Click("New3DView");
            // The window list names the views as their titles, in MDI child order.
            Assert.Equal(host.Run(() => Window.MdiChildren.Select(c => c.Text).ToList()), host.MenuEntries("WindowMenu", "MDIWindowList"));
            string view2D = host.Run(() => Window.MdiChildren.OfType<View2D>().Single().Text);
            host.ClickEntry("WindowMenu", "MDIWindowList", view2D);
            Assert.IsType<View2D>(host.ActiveView);
            // Choosing an entry activates that view, and App.ActiveView follows.
            Assert.Same(host.ActiveView, host.Run(() => App.ActiveView));
        }

        // ---------------- Help ----------------

        [Fact]
        public void HelpShowsTheAboutBoxAndTheRefusingLicensingDialogAndStartsTheTrainingVideos()
        {
            IAsyncResult job = host.StartClick("HelpInfo");
            Form about = host.Dialog();
            // The about box's grid shows an AboutBoxData.
            Assert.IsType<AboutBoxData>(host.Run(() => MainWindowHost.Descendants(about).OfType<PropertyGrid>().Single().SelectedObject));
            host.Close(about, DialogResult.OK, job);

            job = host.StartClick("Licensing");
            Form licensing = host.Dialog(f => f is LicensingDialog);
            host.Close(licensing, DialogResult.Cancel, job);

            host.Click("TrainingVideos");
            // The click returns before the start can be seen, so the test polls for the file
            // host.VideosStarted names.
            MainWindowHost.WaitFor(() => File.Exists(host.VideosStarted));
        }

        // ---------------- Exit (last: it closes the window) ----------------

        [Fact]
        public void ExitClosesTheWindowAndWritesTheRecentFilesAndToolbars()
        {
            // Read before Exit. Toggling How makes the saved toolbar state differ from the start
            // for at least one toolbar.
            List<string> recent = host.MenuEntries("FileMenu", "MRUFiles");
            host.Click("ToolbarMenuHow");
            string[] toolbars = { "Standard", "What", "How", "Window", "PlugIn", "View3D", "Modification", "PlugInMenubar", "Taskbar", "SimplePlugin" };
            // Expected visibility per toolbar as "True" or "False", the same text as the saved
            // Visible values.
            Dictionary<string, string> shown = toolbars.ToDictionary(t => t, t => host.Checked("ToolbarMenu" + t).ToString());
            host.Click("Exit");
            // Exit ends the window, and MDIParent.Main returns.
            Assert.True(host.MainReturned);
            List<string> saved = host.Saved("MRUFile:").Values.Select(c => c["Text"]).ToList();
            // The saved recent files begin with exactly the entries the menu showed.
            Assert.Equal(recent, saved.Take(recent.Count));
            // The stored file the menu did not show at the start was not read back.
            Assert.DoesNotContain("Recent6.cyd", saved);
            // Every saved toolbar but the main menu bar keeps the visibility its menu check
            // showed.
            Assert.Equal(shown, host.Saved("Toolbar:").Values.Where(c => c["Key"] != "MainMenubar").ToDictionary(c => c["Key"], c => c["Visible"]));
            Assert.NotEqual(IntPtr.Zero, AshInet2Api.ShutdownWindow);
            Assert.True(AshInet2Api.IsDestroyed);
            // Shutdown finalizes the plug-ins as the last recorded step.
            Assert.Equal("FinalizePlugIns", App.Steps.Last());
        }
    }

    /// <summary>
    /// The program run as a user runs it, in a process of its own.
    /// </summary>
    public class ProgramRunTests
    {
        [Fact]
        public void TheProgramOpensTheFileOnItsCommandLineAndKeepsItAsARecentFile()
        {
            // The build folder name is taken from the tests' own output path, so if they run from
            // X/tests/bin/Release/net48, the program is read from
            // X/Brivelin.CyApp/bin/Release/net48.
            string build = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            string program = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "Brivelin.CyApp", "bin", build, "net48"));
            // A fresh folder per run, so the configuration read at the end was written by this
            // run.
            string dir = Path.Combine(Path.GetTempPath(), "cyapp-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Top-level files only are copied; the program runs from the copy and writes its
            // configuration there.
            foreach (string file in Directory.GetFiles(program))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(dir, "Plan.cyd"), "Plan" + Environment.NewLine);

            X11.Connect();
            // The file is passed by relative name and resolved against the working directory.
            ProcessStartInfo start = new ProcessStartInfo("mono", "Brivelin.CyApp.exe Plan.cyd") { WorkingDirectory = dir, UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                // The program shows the file's full path in its title, not the relative argument.
                string title = VersionResources.Caption + " - " + Path.Combine(dir, "Plan.cyd");
                try
                {
                    MainWindowHost.WaitFor(() => X11.Titles().Contains(title));
                    // Exactly one window with that title is closed, and the process must then exit
                    // within the host's timeout.
                    Assert.Equal(1, X11.Close(title));
                    Assert.True(process.WaitForExit((int)MainWindowHost.Timeout.TotalMilliseconds));
                }
                finally
                {
                    // A process still running after a failure is killed.
                    if (!process.HasExited)
                        process.Kill();
                }
            }
            string config = File.ReadAllText(Path.Combine(dir, "Brivelin.CyApp.config.xml"));
            // The saved configuration holds the opened file's full path as a value, which keeps it
            // as a recent file.
            Assert.Contains("Value=\"" + Path.Combine(dir, "Plan.cyd") + "\"", config);
            Directory.Delete(dir, true);
        }
    }
}
