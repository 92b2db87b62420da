/*
 * Builds and manages the main window's views, plug-in menus, undo/redo lists and toolbar tools.
 * Plug-in menubar entries are found by turning menu and entry Guids into the string keys of
 * toolbar tools. A 2D or 3D view is built from a viewman plus a view foil holding its properties,
 * then registered with the document. The undo and redo list boxes drive whether the "undo" and
 * "redo" toolbar buttons are enabled. Start-up helpers register file loaders and writers, build
 * the language menu from folders beside the executable, and run a named-pipe listener that hands
 * file names to the UI thread.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;
using ToolClickEventHandler = Brivelin.CyCore.PlugIn.ToolClickEventHandler;

using Brivelin.CyCore;
using Brivelin.Cy3DLibrary;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Win32;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyApp
{
	/// <summary>
	/// Summary description for MDIParent.
	/// Central MDI Application
	/// </summary>
	public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
        #region methods
        /// <summary>
        /// Removes one plug-in menubar entry. The menu and the entry are matched by the string form
        /// of their Guids, so entries must have been created with Guid.ToString() keys. If no menu
        /// or entry matches, nothing happens.
        /// </summary>
        public void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID)
        {
            // Check for valid parameters
            if (menuID == Guid.Empty)
            {
                // An empty Guid can never match a registered key, so it is rejected up front
                // instead of being searched for.
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }

            string key = menuID.ToString();

            // Search for specified menu
            foreach (PlugInMenubarMenu menu in plugInMenubarMenus)
            {
                // The menu's tool key is compared as a string, so both sides use the default
                // hyphenated Guid format.
                if (key == menu.tool.Key)
                {
                    // Search for specified entry
                    string entryKey = menuEntryID.ToString();
                    foreach (KeyValuePair<ToolBase, MenuEntry> p in menu.toolMenuEntryMap)
                    {
                        ToolBase tool = p.Key;
                        if (tool.Key == entryKey)
                        {
                            // Remove it from menubar toolsmanager (menu tool contains only reference)
                            PopupMenuTool owningTool = tool.Owner as PopupMenuTool;
                            if (owningTool != null)
                            {
                                // A tool held by a popup has to be detached from that popup before
                                // it is removed from the manager. Otherwise the menu would keep a
                                // reference to a tool that no longer exists.
                                owningTool.Tools.Remove(tool);
                            }
                            MainToolbarsManager.Tools.Remove(tool);

                            // Invalidate mapping entry
                            menu.toolMenuEntryMap.Remove(p);
                            // Returning right after removing the pair ends the enumeration, so the
                            // loop never continues over the map it has just modified.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables a single plug-in menubar entry. It uses the same Guid-to-key
        /// matching as PlugInMenubarRemoveEntry and does nothing when no entry matches.
        /// </summary>
        public void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable)
        {
            // Check for valid parameters
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }

            string key = menuID.ToString();

            // Search for specified menu
            foreach (PlugInMenubarMenu menu in plugInMenubarMenus)
            {
                if (key == menu.tool.Key)
                {
                    // Search for specified entry
                    string entryKey = menuEntryID.ToString();
                    foreach (KeyValuePair<ToolBase, MenuEntry> p in menu.toolMenuEntryMap)
                    {
                        ToolBase tool = p.Key;
                        if (tool.Key == entryKey)
                        {
                            // Only the first entry with a matching key is changed. SharedProps
                            // affect every instance of the tool, not only the one in this menu.
                            tool.SharedProps.Enabled = enable;
                            return;
                        }
                    }
                }
            }
        }

        public void TaskbarAddEntry(Guid entryGuid, String entryText, Image entryImage)
        {
        }

        public void TaskbarRemoveEntry(Guid entryGuid)
        {
        }

        /// <summary>
        /// Creates a new view for a viewman and links it to the active foil. It returns null when
        /// an argument is null or when the viewman is neither 2D nor 3D. When fullscreen is set,
        /// the view is shown modally and the call does not return until that view is closed.
        /// </summary>
        public IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen)
        {
            if (document == null || viewMan == null || activeFoil == null)
                return null;

            MDIChild view = null;
            BView viewFoil = null;

            if (viewMan is ViewMan2D)
            {
                ViewMan2D viewMan2D = viewMan as ViewMan2D;

                // view
                view = new View2D(this, document, viewMan2D);

                // viewfoil
                BasePropertiesCollList propsColl = new BasePropertiesCollList(null, 1);

                // The section flag given here comes from the runtime type. SectionView is set
                // again below only for section viewmen.
                View2DProperties viewProps = new View2DProperties(viewMan2D is ViewManSection);
                viewProps.ObjectName = view.GetViewTitle();
                viewProps.Scale = viewMan2D.Scale;
                // Each flag test is true only when every bit of the flag is set. For example,
                // flags with Exact3DInObjects set and Contour3DInObjects clear give Exact3DObjects
                // true and Contour3DObjects false.
                viewProps.Exact3DObjects = ((viewMan2D.RepresentationFlags & ViewMan2D.RepresentationFlag.Exact3DInObjects) == ViewMan2D.RepresentationFlag.Exact3DInObjects);
                viewProps.Contour3DObjects = ((viewMan2D.RepresentationFlags & ViewMan2D.RepresentationFlag.Contour3DInObjects) == ViewMan2D.RepresentationFlag.Contour3DInObjects);
                viewProps.SectionHiddenLine = ((viewMan2D.RepresentationFlags & ViewMan2D.RepresentationFlag.SectionWithHiddenLine) == ViewMan2D.RepresentationFlag.SectionWithHiddenLine);

                ViewManSection sectionViewMan = viewMan2D as ViewManSection;
                if (sectionViewMan != null)
                {
                    viewProps.SectionView = true;
                    viewProps.ClipLineProps = sectionViewMan.ClipLineProps;
                    viewProps.ClipFillProps = sectionViewMan.ClipDefaultFillProps;
                }

                propsColl.Add(viewProps);

                // The view foil gets a new WorkingPlane built from the active foil's plane, rather
                // than the active foil's own plane object.
                viewFoil = new BView2D(view, document, view.ViewName, new WorkingPlane(activeFoil.WorkingPlane), propsColl);
            }

            if (viewMan is ViewMan3D)
            {
                // Only the 3D branch reads fullscreen to pick its class. A 2D view created with
                // fullscreen set still goes through the fullscreen sizing and modal display below.
                if (fullscreen)
                view = new View3DFullscreen(this, document, viewMan as ViewMan3D);
                else
                view = new View3D(this, document, viewMan as ViewMan3D);

                // The 3D foil carries the view's own properties plus the application-wide view,
                // snap, sun-and-moon, raytrace and walkthrough settings, so they can be edited
                // through this foil.
                BasePropertiesCollList propsColl = new BasePropertiesCollList(null, 3);
                View3DProperties viewProps = new View3DProperties();
                viewProps.ObjectName = view.GetViewTitle();

                propsColl.Add(viewProps);
                propsColl.Add(Brivelin.CyCore.Application.VisuSettings.View);
                propsColl.Add(Brivelin.CyCore.Application.VisuSettings.Snap3d);
                propsColl.Add(Brivelin.CyCore.Application.VisuSettings.SunAndMoon);
                propsColl.Add(Brivelin.CyCore.Application.VisuSettings.Raytrace);
                propsColl.Add(Brivelin.CyCore.Application.VisuSettings.Walkthrough);

                viewFoil = new BView3D(view, document, view.ViewName, new WorkingPlane(activeFoil.WorkingPlane), propsColl);
            }

            if (view == null)
                return null;

            // link viewmap and viewfoil
            view.ViewMap.ActiveFoil = activeFoil;
            // The active foil and view foil are linked before InsertAllObjects runs, so the
            // viewmap has both when objects are inserted.
            view.ViewMap.ViewFoil = viewFoil;

            // rendering
            viewMan.InsertAllObjects();

            // connect everything to document
            document.AddViewMan(viewMan);
            document.Views.Add(view);
            // The viewman, the view and the view foil are registered with the document in this
            // order. This happens before the view is shown.
            document.AddFoil(viewFoil, true);

            if (fullscreen)
            {
                // ActiveMdiChild is read before the new view is shown, so it is still the view the
                // user was working in. Its camera and renderer state are copied so the fullscreen
                // view opens looking the same.
                View3D view3D = ActiveMdiChild as View3D;
                if (view3D != null)
                {
                    ViewMap3D oldViewMap3D = view3D.ViewMap as ViewMap3D;
                    if (oldViewMap3D != null)
                    {
                        ViewMap3D newViewMap3D = view.ViewMap as ViewMap3D;
                        if (newViewMap3D != null)
                        {
                            // The viewpoint is extracted from the old map and applied to the new
                            // one. The renderer settings that follow are copied field by field.
                            BViewPoint viewPoint = oldViewMap3D.ExtractViewPoint();
                            newViewMap3D.SetViewpoint(viewPoint);

                            // Set background, display mode and other renderer settings
                            newViewMap3D.Renderer.BackgroundColor = oldViewMap3D.Renderer.BackgroundColor;
                            newViewMap3D.Renderer.BackgroundImage = oldViewMap3D.Renderer.BackgroundImage;
                            newViewMap3D.Renderer.BackgroundMode = oldViewMap3D.Renderer.BackgroundMode;
                            newViewMap3D.Renderer.TopColor = oldViewMap3D.Renderer.TopColor;
                            newViewMap3D.Renderer.HighColor = oldViewMap3D.Renderer.HighColor;
                            newViewMap3D.Renderer.LowColor = oldViewMap3D.Renderer.LowColor;
                            newViewMap3D.Renderer.BottomColor = oldViewMap3D.Renderer.BottomColor;
                            newViewMap3D.Renderer.DisplayMode = oldViewMap3D.Renderer.DisplayMode;
                            newViewMap3D.InternalLightsOn = oldViewMap3D.InternalLightsOn;
                            newViewMap3D.IsOrtho = oldViewMap3D.IsOrtho;
                        }
                    }
                }

                // Bounds covers the whole screen, including any taskbar area, so the view fills
                // the entire monitor. If no screen is found, the primary screen is used.
                Screen afterScreen = Screen.FromRectangle(this.ClientRectangle);
                if (afterScreen == null)
                    afterScreen = Screen.PrimaryScreen;
                Rectangle rect = afterScreen.Bounds;

                view.Location = new Point(rect.Left, rect.Top);
                view.Size = new Size(rect.Width, rect.Height);

                // Do not show the fullscreen view with the MDI as parent, 
                // because for unknown reason this leads to race conditions and freezing of the whole GUI 
                // in the case of using a temporary system dialog window for logging into the operating system 
                // just while CACAD is fullscreen 
                view.ShowDialog();
            }
            else
                view.Show();

            // In fullscreen mode this line is reached only after the modal view has been closed.
            return view;
        }

        /// <summary>
        /// Rebuilds a stored view with its saved Guid and form properties. Unlike CreateView, it
        /// only adds the view to document.Views. It does not register the viewman or foil with the
        /// document and does not insert objects.
        /// </summary>
        public IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps, Guid activeFoilGuid, BView viewFoil)
        {
            if (document == null || viewMan == null || viewFoil == null)
                return null;

            MDIChild view = null;

            if (viewMan is ViewMan2D)
            {
                view = new View2D(this, document, viewMan as ViewMan2D, viewGuid, formProps);
            }

            if (viewMan is ViewMan3D)
            {
                view = new View3D(this, document, viewMan as ViewMan3D, viewGuid, formProps);
            }

            if (view != null)
            {
                // The saved active foil is looked up by Guid. If it is gone, the first selectable
                // foil in the document group takes its place.
                BFoil wpBaseObject = document.FindBaseObjectByGuid(activeFoilGuid) as BFoil;

                if (wpBaseObject == null) // security check
                {
                    foreach (IBaseObject bo in document.DocumentGroup.BaseObjectList)
                    {
                        BFoil checkBFoil = bo as BFoil;
                        // If the document has no selectable foil, wpBaseObject stays null and
                        // ActiveFoil is set to null.
                        if (checkBFoil != null && checkBFoil.IsSelectable == true)
                        {
                            wpBaseObject = checkBFoil;
                            break;
                        }
                    }
                }

                // link viewmap and viewfoil
                view.ViewMap.ActiveFoil = wpBaseObject;
                view.ViewMap.ViewFoil = viewFoil;

                // insert the restored view in the document
                document.Views.Add(view);

                if (formProps != null)
                {
                    // A view saved as hidden is not shown; its own FormProps are told that it was
                    // recreated while invisible. A view with no saved props is always shown.
                    if (formProps.Visible == true)
                        view.Show();
                    else
                        view.FormProps.OnInvisibleRecreation();
                }
                else
                    view.Show();
            }

            return view;
        }

        /// <summary>
        /// Closes every MDI child that is the same object as the given view. The comparison is by
        /// reference through the cast to object. MdiChildren returns an array, so closing a form
        /// does not disturb the loop.
        /// </summary>
        public void CloseView(IView view)
        {
            foreach (System.Windows.Forms.Form childView in MdiChildren)
            {
                if (childView == (object)view)
                {
                    childView.Close();
                }
            }
        }

        /// <summary>
        /// Shows a custom child view. If the same instance is already listed, it is made visible
        /// and brought to the front instead of being added twice.
        /// </summary>
        public void AddCustomView(CyBaseChild childView)
        {
            foreach (CyBaseChild foreignChildView in customChildViews)
            {
                if (ReferenceEquals(foreignChildView, childView))
                {
                    foreignChildView.Visible = true;
                    foreignChildView.BringToFront();
                    return;
                }
            }

            customChildViews.Add(childView);
            childView.Show();
        }

        /// <summary>
        /// Closes the given custom view if it is listed. This method does not remove it from
        /// customChildViews.
        /// </summary>
        public void RemoveCustomView(CyBaseChild childView)
        {
            foreach (CyBaseChild foreignChildView in customChildViews)
            {
                if (ReferenceEquals(foreignChildView, childView))
                {
                    foreignChildView.Close();
                    return;
                }
            }
        }

        /// <summary>
        /// New undo texts go in at index 0, so the newest action is at the top. A null text adds no
        /// item but still enables the undo button.
        /// </summary>
        public void AddToUndoListBox(string undoText)
        {
            if (undoText != null)
                undoListBox.Items.Insert(0, undoText);

            EnableUndoButton(true);
        }

        /// <summary>
        /// Mirrors AddToUndoListBox: the newest redo text goes to the top, and the redo button is
        /// enabled even when the text is null.
        /// </summary>
        public void AddToRedoListBox(string redoText)
        {
            if (redoText != null)
                redoListBox.Items.Insert(0, redoText);

            EnableRedoButton(true);
        }

        /// <summary>
        /// A negative index skips the removal. An index at or beyond the count throws from
        /// ListBox.ObjectCollection.RemoveAt. The undo button is turned off once the list is empty.
        /// </summary>
        public void RemoveFromUndoListBox(int index)
        {
            if (index >= 0)
                undoListBox.Items.RemoveAt(index);

            if (undoListBox.Items.Count == 0)
                EnableUndoButton(false);
        }

        /// <summary>
        /// Same rules as RemoveFromUndoListBox, applied to the redo list and the redo button.
        /// </summary>
        public void RemoveFromRedoListBox(int index)
        {
            if (index >= 0)
                redoListBox.Items.RemoveAt(index);

            if (redoListBox.Items.Count == 0)
                EnableRedoButton(false);
        }

        /// <summary>
        /// Empties the undo list and always disables the undo button.
        /// </summary>
        public void ClearUndoListBox()
        {
            undoListBox.Items.Clear();

            EnableUndoButton(false);
        }

        /// <summary>
        /// Empties the redo list and always disables the redo button.
        /// </summary>
        public void ClearRedoListBox()
        {
            redoListBox.Items.Clear();

            EnableRedoButton(false);
        }

        public void EnableUndoButton(bool enabled)
        {
            // Requires a tool keyed "undo" in the main toolbars manager. Setting SharedProps
            // changes every instance of the tool.
            MainToolbarsManager.Tools["undo"].SharedProps.Enabled = enabled;
        }

        public void EnableRedoButton(bool enabled)
        {
            MainToolbarsManager.Tools["redo"].SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Unpins the panes of the first dock area only. Panes in other dock areas keep their
        /// pinned state.
        /// </summary>
        public void UnPinDockManager()
        {
            foreach (DockableControlPane p in dockManager.DockAreas[0].Panes)
            {
                p.Pinned = false;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Registers this window as the application's main window and attaches the loaders and
        /// writers for each file type. It then initialises the AEC manager and subscribes to
        /// document loaded and written events. Registration adds new objects each time, so calling
        /// this twice would register duplicates.
        /// </summary>
        private void InitializeGlobalData()
        {
            // set GUI main window
            Brivelin.CyCore.Application.MDIParent = this;

            // register ICadFile IO
            IORegister drawingRegistry = IOManager.IORegistry[CyFileType.Drawing];
            drawingRegistry.Loaders.Add(new DocumentLoader());
            drawingRegistry.Writers.Add(new DocumentWriter());
            // register Symbol IO
            IORegister symbolRegistry = IOManager.IORegistry[CyFileType.Symbol];
            symbolRegistry.Loaders.Add(new SymbolLoader());
            symbolRegistry.Writers.Add(new SymbolWriter());

            // register Report IO
            IORegister reportRegistry = IOManager.IORegistry[CyFileType.Report];
            // Reports get only a writer and report templates only a loader. Other code can
            // therefore save reports and load templates, but not the reverse.
            reportRegistry.Writers.Add(new ReportWriter(new ReportData()));

            IORegister reportTemplateRegistry = IOManager.IORegistry[CyFileType.ReportTemplate];
            reportTemplateRegistry.Loaders.Add(new ReportTemplateLoader());

            IORegister cyBExIORegistry = IOManager.IORegistry[CyFileType.Rendering];
            cyBExIORegistry.Loaders.Add(new Cy3DLibrary.Loader());
            cyBExIORegistry.Writers.Add(new Cy3DLibrary.Writer());

            // Init AtE-Cad
            Brivelin.CyAEC.AECManager.Initialize();

            // register events
            Brivelin.CyCore.Application.DocManager.DocumentLoaded += new DocumentEventHandler(this.OnDocumentLoaded);
            Brivelin.CyCore.Application.DocManager.DocumentWritten += new DocumentEventHandler(this.OnDocumentWritten);
        }

        /// <summary>
        /// Fills the Language menu with a state button for each specific culture that also has a
        /// folder beside the executable. The culture stored in the registry is checked; it defaults
        /// to "de-DE" when no value is stored.
        /// </summary>
        private void InitializeLanguagesMenu()
        {
            // ToolClick events are switched off while entries are added and checked, so setting
            // Checked does not fire the language-change handler. The finally block switches them
            // on again even after an exception.
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
            try
            {
                // Find language menu
                PopupMenuTool menu = MainToolbarsManager.Tools["Language"] as PopupMenuTool;
                if (menu != null)
                {
                    string culture = RegistryAccess.GetStringRegistryValue("Language", "de-DE");

                    // Get installed cultures
                    CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

                    // Get supported cultures
                    string strLanguagePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    // Every subdirectory name counts as a candidate language. Names that match no
                    // culture, such as a plug-in folder, are simply never added.
                    List<string> languages = new List<string>(System.IO.Directory.GetDirectories(strLanguagePath));
                    for (int i = 0; i < languages.Count; i++)
                        languages[i] = System.IO.Path.GetFileName(languages[i]);

                    // Fallback-Language means Language used during development phase 
                    if (!(languages.Contains("de-DE")))
                        languages.Insert(0, "de-DE");

                    // Add languages (installed and supported)
                    for (int i = 0; i < cultures.Length; i++)
                    {
                        // The outer loop runs over the cultures, so menu order follows
                        // CultureInfo.GetCultures. The break after a match stops a culture from
                        // being added more than once. For example, with folders "en-US" and "Bin",
                        // only en-US and de-DE get entries.
                        foreach (string language in languages)
                        {
                            if (System.IO.Path.GetFileName(language) == cultures[i].Name)
                            {
                                // Add language
                                StateButtonTool languageEntry = new StateButtonTool(cultures[i].Name);

                                languageEntry.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                                languageEntry.SharedProps.Caption = cultures[i].DisplayName;
                                MainToolbarsManager.Tools.Add(languageEntry);
                                menu.Tools.Add(languageEntry);

                                if (cultures[i].Name == culture)
                                {
                                    // menu.Tag keeps the key of the checked entry. If the stored
                                    // culture has no entry, nothing is checked and Tag is left
                                    // unchanged.
                                    menu.Tag = languageEntry.Key;
                                    languageEntry.Checked = true;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while building the menu is only logged at debug level, so the menu may
                // be left partly filled.
                Logging.Log(this, "InitializeLanguagesMenu", ex.Message, LoggingType.Debug);
            }
            finally
            {
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

        /// <summary>
        /// Runs on a background thread as a blocking named-pipe server. For each client it reads
        /// one file name, stores it in cyViewerFileName, and posts cyViewerInteropMessage with
        /// wParam 1 to this window. The window's WndProc later reads the stored name.
        /// </summary>
        private void CyViewerReceiveFunction()
        {
            string fileName;
            MethodInvoker callLoadFileMethod = null;
            try
            {
                // The server pipe is created in blocking mode with a 4096 buffer, so each wait and
                // receive call suspends this thread until a client acts.
                cyViewerPipe = new ManagedPipe("BrivelinCyViewerTransfer", ManagedPipe.ManagedPipeType.ServerType, ManagedPipe.BlockingMode.Blocking, 4096);
                cyViewerPipe.Open();

                while (true)
                {
                    cyViewerPipe.WaitForClientToConnect();
                    fileName = cyViewerPipe.Receive();
                    if (fileName != null)
                    {
                        cyViewerFileName = fileName;
                        if (callLoadFileMethod == null)
                        {
                            // The delegate is created once and reused for later file names. It
                            // only posts the message, so the file is loaded later in the UI
                            // thread's message loop, not inside Invoke.
                            callLoadFileMethod = new MethodInvoker(() =>
                            {
                                // Post message to MDIParent Window, message will be received 
                                // by NativeWindow in its WndProc
                                User32Api.PostMessage(Handle, cyViewerInteropMessage, 1, 0);
                            });
                        }
                        // Invoke blocks until the posting delegate has run on the UI thread. A
                        // file name that arrives later overwrites cyViewerFileName.
                        Invoke(callLoadFileMethod);
                    }
                    // Disconnecting after every message frees the pipe so the next client can
                    // connect on the next pass of the loop.
                    cyViewerPipe.DisconnectClient();
                }
            }
            catch
            {
                // If other instance of caller died then simply return
                return;
            }
        }

        // Start "listening" for transfer events, called by CACAD itself
        private void StartCyViewerPipe()
        {
            // The thread is marked as a background thread, so it does not keep the process alive
            // after the main window closes. Any error while starting it is ignored.
            try
            {
                cyViewerReceiveThread = new Thread(new ThreadStart(CyViewerReceiveFunction));
                cyViewerReceiveThread.IsBackground = true;
                cyViewerReceiveThread.Start();
            }
            catch
            {
            }
        }

        private void SetVersionResources()
        {
            // Takes the window icon, caption and background image from VersionResources.
            Icon = VersionResources.AppIcon;
            Text = VersionResources.Caption;
            BackgroundImage = VersionResources.Background;
        }

        /// <summary>
        /// Aborts every tool on the tool stack of the active view's document. If there is no active
        /// MDIChild, it does nothing. Any exception, including a null document, is shown in a
        /// message box.
        /// </summary>
        private void AbortAllTools()
        {
            try
            {
                MDIChild activeView = ActiveMdiChild as MDIChild;
                if (activeView != null)
                {
                    // The toolstack is initiated, but not connected to the
                    // document, as there is a document destruction problem
                    Document activeDocument = activeView.Document;
                    activeDocument.ToolStack.AbortAllTools();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs a plug-in tool's default right-click handler. A null tool throws before the try
        /// block, so that error reaches the caller.
        /// </summary>
        private void CallDefaultRightClickHandler(ToolsData tool, CategoryToolsData category)
        {
            if (tool == null)
            {
                throw new BaseArgumentNullException("tool");
            }

            // call default right mouse button handler (if any)
            try
            {
                tool.DefaultRightClickHandler();
            }
            catch (Exception ex)
            {
                // The plug-in name falls back to the "strUnknown" resource when the category, its
                // plug-in or the plug-in name is null.
                string catPlugInName = ResourceHelper.GetString("strUnknown");

                if (category != null)
                {
                    if (category.CategoryPlugIn != null)
                    {
                        if(category.CategoryPlugIn.Name != null)
                            catPlugInName = category.CategoryPlugIn.Name;
                    }
                }

                string strCaption = ResourceHelper.GetString("strPlugInExceptionTitle");
                // The format string gets three values: the plug-in name, the exception message and
                // the stack trace.
                string strMessage = String.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), catPlugInName, ex.Message, ex.StackTrace);

                MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logging.Log(this, strMessage, LoggingType.Debug);
            }
        }

        /// <summary>
        /// Calls a plug-in click handler typed as object. The type test selects between left-click
        /// and right-click delegates, and any other type is silently ignored. Exceptions from the
        /// plug-in become an error box plus a debug log entry, in the same way as
        /// CallDefaultRightClickHandler.
        /// </summary>
        private void CallToolClickHandler(object clickHandler, IView activeView, Guid parentToolID, CategoryToolsData categoryData, ToolsData toolData)
        {
            if (clickHandler == null)
            {
                throw new BaseArgumentNullException("clickHandler");
            }

            try
            {
                // ToolClickEventHandler here is the plug-in delegate chosen by the using alias at
                // the top of the file, not the toolbar library's type of the same name.
                if (clickHandler is ToolClickEventHandler)
                {
                    // Only left clicks make sure the tool's object is visible in the active view
                    // before the handler runs. Right clicks skip this step.
                    if (toolData != null)
                        toolData.EnsureObjectVisibility(activeView);

                    ToolClickEventHandler handler = clickHandler as ToolClickEventHandler;
                    handler(activeView, parentToolID);
                }
                else if (clickHandler is ToolRightClickEventHandler)
                {
                    ToolRightClickEventHandler handler = clickHandler as ToolRightClickEventHandler;
                    handler(activeView, parentToolID);
                }
            }
            catch (Exception ex)
            {
                string catPlugInName = ResourceHelper.GetString("strUnknown");

                if (categoryData != null)
                {
                    if (categoryData.CategoryPlugIn != null)
                    {
                        if (categoryData.CategoryPlugIn.Name != null)
                            catPlugInName = categoryData.CategoryPlugIn.Name;
                    }
                }

                string strCaption = ResourceHelper.GetString("strPlugInExceptionTitle");
                string strMessage = String.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), catPlugInName, ex.Message, ex.StackTrace);

                MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logging.Log(this, strMessage, LoggingType.Debug);
            }
        }

		/// <summary>
		/// Creates one toolbar tool from toolData, adds it to the manager and to WhatToolbar as a
		/// hidden instance, and then builds its sub tools. An unsupported tool type returns before
		/// anything is added and leaves firstTool unchanged.
		/// </summary>
		private void AddTool(ref bool firstTool, ImageList toolsImageList, ToolsData toolData)
		{
			ToolBase tool;

			Appearance toolAppearance = new Appearance();

			if (toolData.ToolType == ToolsData.TypeOfTool.StateButton)
			{
                // The tool key is the ToolID Guid string, the same key format used for the plug-in
                // menubar lookups.
                tool = new StateButtonTool(toolData.ToolID.ToString());
			}
			else if (toolData.ToolType == ToolsData.TypeOfTool.Button)
			{
                tool = new ButtonTool(toolData.ToolID.ToString());
			}
			else if (toolData.ToolType == ToolsData.TypeOfTool.ComboButton)
			{
                tool = new PopupMenuTool(toolData.ToolID.ToString());
                ((PopupMenuTool)tool).DropDownArrowStyle = DropDownArrowStyle.Segmented;
			}
			else return;
			
			// ToolImageIndex must be a valid index into toolsImageList.
			toolAppearance.Image = toolsImageList.Images[toolData.ToolImageIndex];
			tool.SharedProps.AppearancesSmall.Appearance = toolAppearance;
			tool.SharedProps.Caption = toolData.ToolName;
			tool.SharedProps.CustomizerCaption = toolData.ToolName;
			MainToolbarsManager.Tools.Add(tool);
			WhatToolbar.Tools.AddTool(tool.Key);

			ToolBase tool_whatToolbar;
			tool_whatToolbar = WhatToolbar.Tools[tool.Key];
			// The WhatToolbar instance starts hidden. Its group start comes from FirstInGroup,
			// unless it is overridden just below.
			tool_whatToolbar.InstanceProps.Visible = DefaultableBoolean.False;
			tool_whatToolbar.InstanceProps.IsFirstInGroup = toolData.FirstInGroup;

			// The first tool that is actually added always starts a group, and firstTool is
			// cleared through the ref parameter for later calls. For example, if the first
			// toolData has FirstInGroup false, its instance still gets IsFirstInGroup true.
			if (firstTool)
			{
				tool_whatToolbar.InstanceProps.IsFirstInGroup = true;
				firstTool = false;
			}

			// PopupMenuTool
			if (toolData.ToolType == ToolsData.TypeOfTool.ComboButton && toolData.SubOrHowTools != null)
			{
				// For a combo button, each sub tool of a supported type is created, registered
				// with the manager and added to the popup by key. Sub tools with an unsupported
				// type are skipped.
				foreach (ToolsData howTool in toolData.SubOrHowTools)
				{
					Appearance toolAppearance_howTool = new Appearance();
					ToolBase tool_subToolData;

					if (howTool.ToolType == ToolsData.TypeOfTool.StateButton)
					{
                        tool_subToolData = new StateButtonTool(howTool.ToolID.ToString());
					}
					else if (howTool.ToolType == ToolsData.TypeOfTool.Button)
					{
                        tool_subToolData = new ButtonTool(howTool.ToolID.ToString());
					}
					else if (howTool.ToolType == ToolsData.TypeOfTool.ComboButton)
					{
                        tool_subToolData = new PopupMenuTool(howTool.ToolID.ToString());
					}
					else continue;

					toolAppearance_howTool.Image = toolsImageList.Images[howTool.ToolImageIndex];
					tool_subToolData.SharedProps.AppearancesSmall.Appearance = toolAppearance_howTool;
					tool_subToolData.SharedProps.Caption = howTool.ToolName;
					tool_subToolData.SharedProps.CustomizerCaption = howTool.ToolName;

					// Only the first listed sub tool is checked, and only if it is a state button.
					// The check compares references with SubOrHowTools[0].
					if (howTool == toolData.SubOrHowTools[0] && tool_subToolData is StateButtonTool)
						((StateButtonTool)(tool_subToolData)).Checked = true;

					MainToolbarsManager.Tools.Add(tool_subToolData);
					((PopupMenuTool)tool).Tools.AddTool(tool_subToolData.Key);

					ToolBase tool_subToolData_whatToolbar;
					tool_subToolData_whatToolbar = ((PopupMenuTool)tool).Tools[tool_subToolData.Key];
					tool_subToolData_whatToolbar.InstanceProps.IsFirstInGroup = howTool.FirstInGroup;

					// A sub tool that has its own SubOrHowTools list is passed on to
					// AddToolsHowTools. Nested popups do not get the segmented drop-down arrow.
					if(howTool.SubOrHowTools != null)
						AddToolsHowTools(toolsImageList, howTool);
				}
			}
			else if (toolData.SubOrHowTools != null)
				AddToolsHowTools(toolsImageList, toolData);
		}

        // Enables or disables the menu entries in the menubar of the MDIParent
        private void PlugInMenubarEnableUI(bool enableUI)
        {
            ToolBase item;
            MenuEntry menuEntry;
            // Popup tools are skipped, so submenus stay openable. An entry is switched when it has
            // no MenuEntry or its MenuEntry is document related. Entries that are not document
            // related keep their state.
            foreach (PlugInMenubarMenu menu in plugInMenubarMenus)
            {
                if (menu != null)
                {
                    foreach (KeyValuePair<ToolBase, MenuEntry> p in menu.toolMenuEntryMap)
                    {
                        item = p.Key;
                        menuEntry = p.Value;
                        if (item != null)
                        {
                            if (!(item is PopupMenuTool))
                            {
                                if ((menuEntry == null) || (menuEntry.DocumentRelated))
                                {
                                    item.SharedProps.Enabled = enableUI;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
