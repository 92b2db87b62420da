/*
 * Handles the MDI parent form's events: toolbar clicks, the toolbar list dropdown, viewpoint combo
 * changes, toolbar changes saved to configuration, document commands, form startup and shutdown,
 * file drag-and-drop, and the undo/redo popup lists. The two click handlers work in two phases.
 * First they update toolbar check states between InitializeToolbarUpdate and
 * FinalizeToolbarUpdate. Then they dispatch the click with ToolClick events switched off. Load
 * sets loadingMDIParent, so Layout does nothing until Load ends, and Layout runs its startup work
 * only once. Other state is shared by pairs of handlers: DragEnter stores lastDroppedFile for
 * DragDrop, and CmdTabbedMdi keeps form properties in viewHashtable between its two modes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Update;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyUtil.Win32;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Licensing;

using Brivelin.CyDocMan;

using Brivelin.CyVisu;




using Application = Brivelin.CyCore.Application;

namespace Brivelin.CyApp
{
    /// <summary>
    /// MDI parent form class.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        //
        // event handler
        //

        private void MainToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // A click event without a tool has nothing to handle.
            if (e.Tool == null)
                return;

            // The "Tools" popup is not handled here; MainToolbarsManager_BeforeToolbarListDropdown
            // checks for this same key.
            if (e.Tool.Key == "Tools")
                return;

            // Set only when the clicked tool lies on the "How" toolbar and its key matches a
            // ButtonGuid in tempToolsInHowTB; it decides which dispatch path the second phase
            // takes.
            ButtonDescriptor descriptor = null;
            bool enabled = true;

            // The finally block always passes the value returned by InitializeToolbarUpdate back
            // to FinalizeToolbarUpdate, even when a check-state step throws and is logged.
            try
            {
                enabled = InitializeToolbarUpdate();

                // Starting a section view aborts running tools, unchecks every state button on the
                // What toolbar, empties the How toolbar and leaves only the clicked button
                // checked.
                if (e.Tool.Key == "NewSectionView")
                {
                    AbortAllTools();
                    foreach (ToolBase tool in this.WhatToolbar.Tools)
                    {
                        StateButtonTool buttonTool = tool as StateButtonTool;
                        if (buttonTool != null)
                        {
                            buttonTool.Checked = false;
                        }
                    }

                    ClearHowToolbar();

                    StateButtonTool descenderButtonTool = e.Tool as StateButtonTool;
                    if (descenderButtonTool != null)
                    {
                        descenderButtonTool.Checked = true;
                    }
                }
                else if (e.Tool.Key != "SectionViewHow1" && e.Tool.Key != "SectionViewHow2")
                {
                    // The NewSectionView button is looked up on WindowToolbar, whatever toolbar
                    // the click came from.
                    StateButtonTool descenderButtonTool = GetStateButtonTool(this.WindowToolbar.Tools, "NewSectionView");
                    if (descenderButtonTool != null)
                    {
                        if (descenderButtonTool.Checked)
                        {
                            descenderButtonTool.Checked = false;
                        }
                    }
                }

                // A tool inside a menu has no OwningToolbar of its own, so the toolbar is found
                // through its menu chain below.
                ToolBase tool_ = e.Tool;
                UltraToolbar toolbar = tool_.OwningToolbar;
                if (toolbar == null && tool_.OwnerIsMenu)
                {
                    //
                    // walk up the bar/menu chain
                    //

                    ToolBase owningMenu = tool_;
                    // Climbs while the current owner is itself a menu. For a tool in a submenu of
                    // a popup on the "PlugIn" bar: tool to submenu (owned by a menu, go on),
                    // submenu to popup (not owned by a menu, stop), and then the popup's
                    // OwningToolbar is "PlugIn".
                    do
                    {

                        owningMenu = owningMenu.OwningMenu;

                    } while (owningMenu != null && owningMenu.OwnerIsMenu);

                    // If the chain ends without a menu, toolbar stays null and only the
                    // second-phase dispatch runs.
                    if (owningMenu != null)
                    {
                        toolbar = owningMenu.OwningToolbar;
                    }
                }

                if (toolbar != null)
                {
                    //
                    // Toolbar is already satisfied
                    // Handle tool click by toolbar
                    // 

                    switch (toolbar.Key)
                    {
                        // Tools on these bars need no check-state update here; only
                        // HandleToolClick below acts on them.
                        case "MainMenu":
                        case "Standard":
                        case "Window":
                            break;
                        case "What":
                            // The click is applied to the What toolbar and to the Modification
                            // toolbar, so the check states on both bars follow the click.
                            ToggleToolCheckState(tool_, toolbar, false);
                            ToggleToolCheckState(tool_, ModificationToolbar, false);
                            break;
                        case "How":

                            // Unlike the other toolbars, How passes true as the third argument.
                            ToggleToolCheckState(tool_, toolbar, true);

                            //
                            // retrieve descriptor data
                            // 

                            foreach (object o in this.tempToolsInHowTB)
                            {
                                // How tool keys are the GUID strings of their ButtonDescriptors.
                                // The loop does not break, so if two descriptors share a key, the
                                // last one wins.
                                if (o is ButtonDescriptor)
                                {
                                    ButtonDescriptor  desc = o as ButtonDescriptor;
                                    if (desc != null)
                                    {
                                        if (desc.ButtonGuid.ToString() == tool_.Key)
                                        {
                                            descriptor = desc;
                                        }
                                    }
                                }
                            }

                            break;
                        // After a PlugIn choice, CategoryTool takes the chosen tool's small image
                        // and caption, so the category dropdown shows the current choice.
                        case "PlugIn":

                            ToggleToolCheckState(tool_, toolbar, false);
                            ToggleToolCheckState(tool_, this.WhatToolbar, false);

                            this.CategoryTool.SharedProps.AppearancesSmall.Appearance.Image = tool_.SharedProps.AppearancesSmall.Appearance.Image;
                            this.CategoryTool.SharedProps.Caption = tool_.SharedProps.Caption;

                            break;
                        case "Modification":

                            ToggleToolCheckState(tool_, toolbar, false);
                            ToggleToolCheckState(tool_, this.WhatToolbar, false);

                            // The Modification toolbar is cleared only for tools sitting directly
                            // in the ModificationCategoryTool menu; selection mode is switched off
                            // for every Modification click.
                            if (tool_.OwnerIsMenu)
                            {
                                if (tool_.Owner == this.ModificationCategoryTool)
                                {
                                    ClearModificationToolbar();
                                }
                            }
                            SetSelectionMode(false);
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }
            finally
            {
                FinalizeToolbarUpdate(enabled);
            }

            // ToolClick events stay off while the handler runs, so toolbar changes made by the
            // handler cannot start a nested ToolClick. The finally block turns them back on even
            // after an exception.
            try
            {
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

                // A How-toolbar descriptor handler receives its button GUID and null. Every other
                // click goes to the generic HandleToolClick as a left-button click.
                if ((descriptor != null) && (descriptor.ClickHandler != null))
                {
                    descriptor.ClickHandler(descriptor.ButtonGuid, null);
                }
                else
                {
                    HandleToolClick(e.Tool, MouseButtons.Left);
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }
            finally
            {
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

        private void MainToolbarsManager_ToolDoubleClick(object sender, ToolEventArgs e)
        {
        }

        /// <summary>
        /// Used as a right-click on the active tool: the built-in toolbar list is always cancelled,
        /// and the click is routed to the category handler and to HandleToolClick.
        /// </summary>
        private void MainToolbarsManager_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            UltraToolbarsManager toolbarManager = sender as UltraToolbarsManager;
            // Without an active tool there is nothing to route, and the built-in dropdown is not
            // cancelled.
            if (toolbarManager == null || toolbarManager.ActiveTool == null)
                return;

            Brivelin.CyCore.PlugIn.CategoryToolsData catToData = null;
            bool enabled = true;

            try
            {
                enabled = InitializeToolbarUpdate();

                // Cancelled before any lookup, so the standard toolbar list never opens once this
                // point is reached.
                e.Cancel = true;
                if (toolbarManager.ActiveTool.Key == "Tools")
                {
                    PopupMenuTool menutool = toolbarManager.ActiveTool as PopupMenuTool;
                    if (menutool != null)
                    {
                        foreach (ToolBase tool in menutool.Tools)
                        {
                            StateButtonTool buttonTool = tool as StateButtonTool;
                            if ((buttonTool != null) && buttonTool.Checked)
                            {
                                // Category button keys are expected to be GUIDs; a key that fails
                                // to parse is logged and the next button is tried.
                                Guid catToolGuid;
                                try
                                {
                                    catToolGuid = new Guid(buttonTool.Key);
                                }
                                catch (Exception exc)
                                {
                                    Logging.Log(this, exc);
                                    continue;
                                }
                                // A GUID missing from categoryHashtable gives null, which fails
                                // the type test, and the search goes on to the next checked
                                // button.
                                object obj = this.categoryHashtable[catToolGuid];
                                if (obj is Brivelin.CyCore.PlugIn.CategoryToolsData)
                                {
                                    Brivelin.CyCore.PlugIn.CategoryToolsData objCatToData = obj as Brivelin.CyCore.PlugIn.CategoryToolsData;
                                    if (objCatToData != null)
                                    {
                                        // The first checked category ends the search. If it has no
                                        // right-click handler, catToData stays null and only
                                        // HandleToolClick runs.
                                        if (objCatToData.CategoryToolRightClickHandler == null)
                                        {
                                            break;
                                        }
                                        catToData = objCatToData;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                FinalizeToolbarUpdate(enabled);
            }

            try
            {
                // Same guard as in the ToolClick handler: no ToolClick events while handlers run,
                // restored in finally.
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

                if (catToData != null)
                {
                    // ActiveMdiChild is passed as IView, which is null when no child or a non-view
                    // child is active. The button GUID is passed as Guid.Empty.
                    CallToolClickHandler(catToData.CategoryToolRightClickHandler, ActiveMdiChild as IView, Guid.Empty, catToData, null);
                }

                // Runs whether or not a category handler was called, and after it.
                HandleToolClick(toolbarManager.ActiveTool, MouseButtons.Right);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }
            finally
            {
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

        /// <summary>
        /// Only the "ViewPointCombo" key is handled, and only while a 3D view with a ViewMap3D is
        /// the active child.
        /// </summary>
        private void MainToolbarsManager_ToolValueChanged(object sender, ToolEventArgs e)
        {
            UltraToolbarsManager toolbarManager = sender as UltraToolbarsManager;
            if (toolbarManager != null)
            {
                if (toolbarManager.ActiveTool != null)
                {
                    switch (toolbarManager.ActiveTool.Key)
                    {
                        case "ViewPointCombo":
                            {

                                View3D activeView = ActiveMdiChild as View3D;
                                if (activeView != null)
                                {
                                    ViewMap3D viewMap = activeView.ViewMap as ViewMap3D;
                                    if (viewMap != null)
                                    {
                                        Infragistics.Win.ValueList viewpointList = this.ViewPointCombo.ValueList;

                                        // SelectedIndex is -1 when nothing is selected;
                                        // out-of-range indexes skip the change.
                                        if (viewpointList.SelectedIndex >= 0 && viewpointList.SelectedIndex < viewpointList.ValueListItems.Count)
                                        {
                                            // Items whose DataValue is not a BViewPoint set no
                                            // viewpoint, but the combo reset below still runs.
                                            BViewPoint viewpoint = viewpointList.ValueListItems[viewpointList.SelectedIndex].DataValue as BViewPoint;
                                            if (viewpoint != (BViewPoint)null)
                                            {
                                                viewMap.SetViewpoint(viewpoint);
                                            }

                                            // do not remove this line because of repaint errors

                                            // now set current item to null to be able to select the just selected viewpoint once more time (even after maximizing viewpoint list)
                                            ViewPointCombo.SelectedItem = null;

                                            // .. and now write current value into TextBox because next combobox-process wants to overwrite it instead of overwriting when this list comes visible again
                                            ((TextBoxTool)ViewPointCombo).Text = ((ToolBase)ViewPointCombo).SharedProps.ToolTipText;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void MainToolbarsManager_ToolbarModified(object sender, ToolbarModifiedEventArgs e)
        {
            // Toolbar changes made while the toolbars are being set up are neither mirrored nor
            // saved.
            if (this.initalizingToolbars)
            {
                //
                // skip UI updating while initialization od MDIParent
                //

                return;
            }

            StateButtonTool submenuTool = null;
            try
            {
                // The "ToolbarMenu" tool for a toolbar mirrors that toolbar's visibility. A failed
                // lookup is logged and leaves submenuTool null.
                submenuTool = this.MainToolbarsManager.Tools["ToolbarMenu" + e.Toolbar.Key] as StateButtonTool;
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }

            if (submenuTool != null)
            {
                submenuTool.Checked = e.Toolbar.Visible;
            }

            // we do not want to update our configuration while MDI Parent is starting, this could result in an
            // endless loop of toolbarmodified calls ....
            CyConfigCategory category = GetToolbarCategory(e.Toolbar, true);
            // Without a configuration category for the toolbar, nothing is saved.
            if (category == null)
            {
                return;
            }

            switch (e.ToolbarChangeType)
            {
                case ToolbarChangeType.Reset: // toolbar reset to its original state
                    // A reset loads the stored properties into the toolbar, then writes them back
                    // to the category.
                    LoadToolbarProperties(e.Toolbar, category, true);
                    WriteToolbarProperties(e.Toolbar, category, true);
                    break;

                case ToolbarChangeType.ToolAdded: // tool added to the toolbar
                case ToolbarChangeType.ToolRemove: // tool will be removed from the toolbar
                case ToolbarChangeType.ToolRemoved: // tool has been removed from the toolbar
                case ToolbarChangeType.VisibilityChanged: // Toolbar's visibility has changed.
                case ToolbarChangeType.ToolMoved:

                    // Each listed change writes the toolbar's current properties to the category.
                    WriteToolbarProperties(e.Toolbar, category, false);

                    break;

                //
                // other changes would produce too many entries in the configuration data
                // 
            }
        }

        #region Command dispatcher
        //
        // Command dispatcher
        //

        private void CmdNew()
        {
            try
            {
                // The toolbox item is activated only if creating the document did not throw.
                Application.DocManager.NewDocument();
                ActivateToolboxItem(docViewer);
            }
            catch (Exception e)
            {                
                // Each command logs its own exceptions, so a failing document operation does not
                // escape into the toolbar click handler.
                Logging.Log(this, e);
            }
        }

        private void CmdOpen()
        {
            try
            {
                Application.DocManager.OpenDocument(this);
            }
            catch (Exception e)
            {             
                Logging.Log(this, e);
            }
        }

        private void CmdSave(bool saveAs)
        {
            try
            {
                Application.DocManager.SaveDocument(this, saveAs);
            }
            catch (Exception e)
            {                
                Logging.Log(this, e);
            }
        }

        private void CmdSaveAll()
        {
            try
            {
                Application.DocManager.SaveAllDocuments(this);
            }
            catch (Exception e)
            {                
                Logging.Log(this, e);
            }
        }

        private void CmdClose()
        {
            try
            {
                Application.DocManager.CloseDocument(this);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }

        }

        private void CmdNew2DView()
        {
            try
            {
                Application.DocManager.New2DView();
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void CmdNew3DView()
        {
            try
            {
                Application.DocManager.New3DView();
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void CmdNew3DFullscreenView()
        {
            try
            {
                Application.DocManager.New3DFullscreenView();
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void CmdSelect()
        {
            // Select mode is reached by aborting all running tools.
            AbortAllTools();
        }

        /// <summary>
        /// Switching modes keeps each MDIChild's form properties. Before tabbed MDI is enabled they
        /// are stored in viewHashtable by ViewGuid, and when it is disabled they are restored and
        /// the table is emptied.
        /// </summary>
        private void CmdTabbedMdi(bool tabbedMDI)
        {
            try
            {
                if (tabbedMDI)
                {
                    foreach (Form form in this.MdiChildren) 
                    {
                        MDIChild mdiChild = form as MDIChild;
                        if (mdiChild != null)
                        {
                            // Hashtable.Add throws on a duplicate ViewGuid. The outer catch then
                            // shows the message, and tabbed MDI stays in its previous state.
                            this.viewHashtable.Add(mdiChild.ViewGuid, mdiChild.FormProps.FormProps);
                        }
                    }

                    this.TabbedMdiManager.Enabled = tabbedMDI;

                    // After the switch, each 3D view's world view is detached from its handle and
                    // attached to the window again; the same happens in the other direction below.
                    foreach (Form form in this.MdiChildren)
                    {
                        View3D view3D = form as View3D;
                        if (view3D != null)
                        {
                            ViewMap3D viewMap = view3D.ViewMap as ViewMap3D;
                            if (viewMap != null)
                            {
                                viewMap.DetachWorldViewFromHandle();
                                viewMap.AttachWorldViewToWindow();
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Tabbed MDI is turned off before the stored properties are applied to the
                        // children.
                        this.TabbedMdiManager.Enabled = tabbedMDI;

                        foreach (Form form in this.MdiChildren)
                        {
                            MDIChild mdiChild = form as MDIChild;
                            if (mdiChild != null)
                            {
                                ICyPersistFormProps viewProps = mdiChild.FormProps;
                                object data = this.viewHashtable[mdiChild.ViewGuid];
                                // Children with no stored entry, such as views opened while
                                // tabbed, keep their current properties.
                                if (data != null)
                                {
                                    viewProps.FormProps = (CyFormProps)data;
                                }
                            }

                            View3D view3D = form as View3D;
                            if (view3D != null)
                            {
                                ViewMap3D viewMap = view3D.ViewMap as ViewMap3D;
                                if (viewMap != null)
                                {
                                    viewMap.DetachWorldViewFromHandle();
                                    viewMap.AttachWorldViewToWindow();
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Emptied in finally, even after a failure, so the next switch to tabbed
                        // mode starts with no old keys.
                        this.viewHashtable.Clear();
                    }
                }
            }
            catch (Exception exc)
            {
                // Mode-switch errors are shown to the user rather than logged.
                MessageBox.Show(exc.Message);
            }
        }

        #endregion

        private void MDIParent_Load(object sender, EventArgs e)
        {
            // Keeps MDIParent_Layout from running its startup work while loading; reset in the
            // finally block at the end.
            loadingMDIParent = true;

            // Core tools and plug-ins are set up before the status bar, tabbed area, global
            // defaults, supported file types and catalog.
            SystemConfig.Initialize(this);

            //
            // initialize shared objects engine 
            //

            Application.InitializeCoreTools();

            //
            // load plugin assemblies
            // 

            Application.InitializePlugIns();

            //
            // initialize status bar panels
            // 

            this.InitializeStatusbar();

            //
            // initialize tabbed mdi area 
            // 

            this.InitializeTabbedMdi();

            //
            // allow base object to access some components of this instance
            //

            Application.ReadGlobalDefaults();

            //
            // update supported file types for file manager
            // 

            IOManager.UpdateSupportedFileTypes();

            //
            // Catalog contents
            //

            this.InitializeCatalog();

            //
            // Initial setting of Profile
            //

            if (this.CategoryTool != null)
            {
                // The first entry of the category menu, and of the modification category menu
                // below, is checked as the starting choice.
                if (this.CategoryTool.Tools != null)
                {
                    if (this.CategoryTool.Tools.Count > 0)
                    {
                        StateButtonTool buttonTool = this.CategoryTool.Tools[0] as StateButtonTool;
                        if (buttonTool != null)
                        {
                            buttonTool.Checked = true;
                        }
                    }
                }
            }

            if (this.ModificationCategoryTool != null)
            {
                if (this.ModificationCategoryTool.Tools != null)
                {
                    if (this.ModificationCategoryTool.Tools.Count > 0)
                    {
                        StateButtonTool buttonTool = this.ModificationCategoryTool.Tools[0] as StateButtonTool;
                        if (buttonTool != null)
                        {
                            buttonTool.Checked = true;
                        }
                    }
                }
            }

            //
            // load menu system and main toolbar 
            // 

            LoadGUIData();

            foreach (UltraToolbar toolbar in this.MainToolbarsManager.Toolbars)
            {
                // Toolbars left with no tools after the GUI data is loaded are hidden.
                if (toolbar.Tools.Count == 0)
                {
                    toolbar.Visible = false;
                }
            }

            CreateToolbarsVisibilityMenu();
            MainToolbarsManager.Style = ToolbarStyle.OfficeXP;

            // From here on, toolbar changes reach MainToolbarsManager_ToolbarModified and are
            // saved to configuration.
            this.MainToolbarsManager.ToolbarModified += new ToolbarModifiedEventHandler(this.MainToolbarsManager_ToolbarModified);

            //
            // parse command line arguments
            // 

            try
            {
                string[] args = Environment.GetCommandLineArgs();
                ArrayList files = new ArrayList();

                foreach (string arg in args)
                {
                    // Arguments starting with '-' or '/' are treated as switches, and the
                    // executable path is skipped by a case-insensitive compare. Only arguments
                    // naming existing files are kept.
                    if (arg[0] != '-' &&
                        arg[0] != '/' &&
                        string.Compare(arg, System.Windows.Forms.Application.ExecutablePath, true) != 0)
                    {
                        if (File.Exists(arg))
                        {
                            files.Add(arg);
                        }
                    }
                }

                string fileName = null;
                // Only the first file supported by the FoilFile handler is opened; the others are
                // ignored. If IOManager is not initialized, no file is opened.
                foreach (object dummy in files)
                {
                    // could be that plugins have loaded and have changed the default FileManager plugin..
                    if (!IOManager.IsInitialized)
                    {
                        break;
                    }

                    if (IOManager.IORegistry[CyFileType.FoilFile].IsSupportedFileType((string)dummy))
                    {
                        fileName = (string)dummy;
                        break;
                    }
                }

                if (fileName != null)
                {
                    try
                    {
                        Application.DocManager.OpenDocument(fileName);
                    }
                    catch (Exception exc)
                    {
                        Logging.Log(this, exc);
                    }
                }

                // Runs whether or not a file was opened, unless an earlier step in this try block
                // threw.
                UpdateUI();
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }
            finally
            {
                loadingMDIParent = false;
            }
        }

        private void MDIParent_MdiChildActivate(object sender, EventArgs e)
        {
            // A 3D child enables the 3D toolbar and the "3DOutput" submenu and disables
            // NewSectionView; a 2D child does the reverse. Any other case, such as no active
            // child, leaves them unchanged, but Application.OnMdiChildActivate is still notified.
            View3D form3d = this.ActiveMdiChild as View3D;

            ToolBase descenderButtonTool = GetStateButtonTool(this.WindowToolbar.Tools, "NewSectionView");

            if (form3d != null)
            {
                ViewMap3D viewMap = form3d.ViewMap as ViewMap3D;

                UpdateView3DToolbar(true, viewMap);

                if (descenderButtonTool != null)
                {
                    descenderButtonTool.SharedProps.Enabled = false;
                }

                //
                // toggle outputmenu and 
                // 

                PopupMenuTool outputmenu = this.MainMenubar.Tools["OutputMenu"] as PopupMenuTool;
                if (outputmenu != null)
                {
                    PopupMenuTool outputmenu3d = outputmenu.Tools["3DOutput"] as PopupMenuTool;
                    if (outputmenu3d != null)
                    {
                        outputmenu3d.SharedProps.Enabled = true;
                    }
                }
            }
            else if (this.ActiveMdiChild is View2D)
            {
                UpdateView3DToolbar(false, null);

                if (descenderButtonTool != null)
                {
                    descenderButtonTool.SharedProps.Enabled = true;
                }

                PopupMenuTool outputmenu = this.MainMenubar.Tools["OutputMenu"] as PopupMenuTool;
                if (outputmenu != null)
                {
                    PopupMenuTool outputmenu3d = outputmenu.Tools["3DOutput"] as PopupMenuTool;
                    if (outputmenu3d != null)
                    {
                        outputmenu3d.SharedProps.Enabled = false;
                    }
                }
            }

            Application.OnMdiChildActivate(this.ActiveMdiChild as IView);
        }

        private void MDIParent_Layout(object sender, LayoutEventArgs e)
        {
            // Layout events raised during MDIParent_Load are ignored.
            if (loadingMDIParent)
            {
                return;
            }

            // if MDIParent becomes visible 
            if (!layoutCalled && e.AffectedProperty == "Visible")
            {
                // Runs once, on the first Visible layout after loading. layoutCalled is set in
                // finally, so a failing step is not retried, although its exception still
                // propagates.
                try
                {

                    // at the moment splash screen does not make use of owner property ..
                    if (SplashScreen.SplashForm != null)
                    {
                        // The main form is made the splash screen's owner and activated before the
                        // splash screen closes.
                        SplashScreen.SplashForm.Owner = this;
                    }

                    Activate();
                    SplashScreen.CloseForm();

                    //
                    // report PlugIns load errors and license time expired errors (if any)
                    //

                    Application.ReportPlugInsLoadErrors();
                    LicenseExpiredDialog.ReportPlugInsExpired();

                    //
                    // check whether there any news to show since last visit
                    //

                    if (UpdateManager.NewsAvailable)
                    {
                        // News is shown only when available and when the options allow it.
                        UpdateManager.CheckForNews(true);
                        if (UpdateManager.Options.ShouldShowNews)
                        {
                            Brivelin.CyCore.Update.Updater.ShowNews(true);
                        }
                    }

                    //
                    // PlugIns which have StartupPlugIn  flag
                    //

                    Application.ShowStartupPlugIns();
                }
                finally
                {
                    layoutCalled = true;
                }

            }
        }

        private void MDIParent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            //
            // allow PlugIns to cancel/prevent application to close
            // 

            CancelEventArgs args = new CancelEventArgs(false);
            // Plug-ins can cancel the close first; Application.OnMdiParentClosing can cancel it
            // after them.
            Application.NotifyPlugInsApplicationClosing(args);
            if (args.Cancel)
            {
                e.Cancel = args.Cancel;
                return;
            }

            Application.OnMdiParentClosing(e);

            // GUI data is written and the browser shut down only if neither step above cancelled
            // the close.
            if (e.Cancel)
            {
                return;
            }

            //
            // write UI properties to application data section
            // 

            WriteGUIData();

            //
            // shutdown ashinet embedded webbrowser
            //

            AshInet2Api.ainet_Shutdown(this.Handle);
        }

        private void MDIParent_Closed(object sender, EventArgs e)
        {
            //
            // shutdown ashinet embedded webbrowser
            //

            AshInet2Api.ainet_Destroy();
            System.Windows.Forms.Application.Exit();
        }

        private void MDIParent_DragEnter(object sender, DragEventArgs e)
        {
            // The file name is kept for MDIParent_DragDrop. Copy is offered only for file types
            // the FoilFile handler supports.
            lastDroppedFile = Brivelin.CyUtil.Windows.Forms.Util.GetDragDropFileName(e.Data);
            try
            {
                if (IOManager.IORegistry[CyFileType.FoilFile].IsSupportedFileType(lastDroppedFile))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                // If the file type check throws, the stored name is dropped and e.Effect is left
                // unchanged.
                lastDroppedFile = null;
            }
            finally
            {
                // An empty name is stored as null.
                if (string.IsNullOrEmpty(lastDroppedFile))
                {
                    lastDroppedFile = null;
                }
            }
        }

        private void MDIParent_DragDrop(object sender, DragEventArgs e)
        {
            // Uses the name kept by MDIParent_DragEnter, with an empty name turned into null.
            if (string.IsNullOrEmpty(lastDroppedFile))
            {
                lastDroppedFile = null;
            }

            try
            {
                Application.DocManager.OpenDocument(lastDroppedFile);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }
            finally
            {
                // Cleared after every drop, so a later drop cannot reuse an old name.
                lastDroppedFile = null;
            }
        }

        #region UI token helper

        private void undoGroupBox_Enter(object sender, EventArgs e)
        {
            // Entering the group selects the top item, the most recent action, so one action is
            // proposed by default.
            undoListBox.ClearSelected();
            if (undoListBox.Items.Count > 0)
            {
                undoListBox.SetSelected(0, true);
                undoTextBox.Text = ResourceHelper.GetString("strUndoOneAction");
            }
            else
            {
                undoTextBox.Text = "";
            }
        }

        private void undoListBox_Leave(object sender, EventArgs e)
        {
            undoListBox.ClearSelected();
        }

        private void undoListBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Undo is called on the active foil's document in a loop, and then the "undo" popup is
            // closed.
            int number = (undoListBox.SelectedIndices.Count) + 1;
            for (int undo = 0; undo < number; undo++)
            {
                ((CyCore.BaseObject)Brivelin.CyCore.Application.ActiveFoil).Document.DocUndoManager.Undo();
            }
            ((PopupControlContainerTool)this.MainToolbarsManager.Tools["undo"]).ClosePopup();
        }

        private void undoListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // The selection always runs from the top item down to the item under the pointer, or
            // covers every item if the pointer is below them all. Pointing at the third item
            // selects items 0 to 2, and the text reads "3 " followed by the strUndoNActions
            // resource.
            undoListBox.ClearSelected();
            for (int i = 0; i < undoListBox.Items.Count; i++)
            {
                undoListBox.SetSelected(i, true);
                if (undoListBox.GetItemRectangle(i).Contains(new System.Drawing.Point(e.X, e.Y)))
                {
                    break;
                }
            }
            if (undoListBox.SelectedItems.Count == 1)
            {
                undoTextBox.Text = ResourceHelper.GetString("strUndoOneAction");
                return;
            }
            undoTextBox.Text = String.Format("{0} {1}", undoListBox.SelectedItems.Count, ResourceHelper.GetString("strUndoNActions"));
        }

        private void redoGroupBox_Enter(object sender, EventArgs e)
        {
            // Same as the undo group: the top redo item is selected by default.
            redoListBox.ClearSelected();
            if (redoListBox.Items.Count > 0)
            {
                redoListBox.SetSelected(0, true);
                redoTextBox.Text = ResourceHelper.GetString("strRedoOneAction");
            }
            else
            {
                redoTextBox.Text = "";
            }
        }

        private void redoListBox_Leave(object sender, EventArgs e)
        {
            redoListBox.ClearSelected();
        }

        private void redoListBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Redo is called on the active foil's document in a loop, and then the "redo" popup is
            // closed.
            int number = (redoListBox.SelectedIndices.Count) + 1;
            for (int redo = 0; redo < number; redo++)
            {
                ((CyCore.BaseObject)Brivelin.CyCore.Application.ActiveFoil).Document.DocUndoManager.Redo();
            }
            ((PopupControlContainerTool)this.MainToolbarsManager.Tools["redo"]).ClosePopup();
        }

        private void redoListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // As in the undo list, the selection runs from the top item down to the item under the
            // pointer, and the count drives the text.
            redoListBox.ClearSelected();
            for (int i = 0; i < redoListBox.Items.Count; i++)
            {
                redoListBox.SetSelected(i, true);
                if (redoListBox.GetItemRectangle(i).Contains(new System.Drawing.Point(e.X, e.Y)))
                {
                    break;
                }
            }
            if (redoListBox.SelectedItems.Count == 1)
            {
                redoTextBox.Text = ResourceHelper.GetString("strRedoOneAction");
                return;
            }
            redoTextBox.Text = String.Format("{0} {1}", redoListBox.SelectedItems.Count, ResourceHelper.GetString("strRedoNActions"));
        }
        #endregion
    }
}
