/*
 * Keeps the main window's toolbar tools in step with the active 3D view and the application
 * settings, and sets up the catalog folders, status bar panels and tabbed MDI manager. The methods
 * that set Checked in code turn off ToolClick events on MainToolbarsManager first and turn them
 * back on in a finally block, so a change made in code is not handled as a user click.
 * ToggleToolCheckState checks one tool at a time across a toolbar and the tool's owning menu, and
 * copies the chosen tool's image and caption onto that menu. UpdateInfragisticsTool walks popup
 * menus recursively to set Enabled and Visible on every tool whose key is not in an exclude list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyCore;
using Brivelin.CyCatalog;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyApp
{
    public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
        #region Public Methods

        /// <summary>
        /// 3DView Toolbar için button toolları dizer
        /// </summary>
        /// <param name="activate"></param>
        /// <param name="viewMap"></param>
        private void UpdateView3DToolbar(bool activate, ViewMap3D viewMap)
        {
            #region Suspended the ToolClick Events

            // When programmatically maintaining the checked state of StateButtonTools, you need to suspend
            // the ToolClick event because otherwise it can occur when no one clicked the tool.
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
            #endregion (Suspended the ToolClick Events)
            // The try/finally makes sure ToolClick is turned back on even if a tool lookup or
            // setter throws. Here it is always re-enabled, even if it was already off before the
            // call, unlike UpdateStateButtonTools, which restores the earlier state.
            try
            {
                #region Kompleks görünümde butonları inaktif et

                // Every tool on View3DToolbar gets Enabled = activate. With activate false, the
                // whole toolbar is greyed out and the checked states below are left as they were.
                foreach (var tool in View3DToolbar.Tools)
                {
                    tool.SharedProps.Enabled = activate;
                }
                #endregion

                #region Aktif görünümde butonları duruma göre düzenle
                // Checked states are only synced when the toolbar is active and a view is given. A
                // null viewMap with activate true leaves the tools enabled but their checks
                // unchanged.
                if (activate && viewMap != null)
                {
                    PopupMenuTool popup;
                    StateButtonTool tool;

                    // For each display mode, the matching state button in the popup is checked and
                    // its small image is copied onto the popup, so the closed dropdown shows the
                    // current mode. For example, DisplayMode.Renderer maps to the key "DispGTex".
                    // A mode with no branch here, or a missing key, leaves the popup's check and
                    // image as they were.
                    popup = View3DToolbar.Tools["DisplayMode"] as PopupMenuTool;
                    if (popup != null)
                    {
                        if (viewMap.DisplayMode == DisplayMode.Wire)
                        {
                            tool = popup.Tools["DispWire"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.DisplayMode == DisplayMode.Inklined)
                        {
                            tool = popup.Tools["DispInklined"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.DisplayMode == DisplayMode.FullFeatured)
                        {
                            tool = popup.Tools["DispFullFeatured"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.DisplayMode == DisplayMode.Renderer)
                        {
                            tool = popup.Tools["DispGTex"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.DisplayMode == DisplayMode.HiddenLine)
                        {
                            tool = popup.Tools["DispHiddenLine"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                    }

                    // Unlike the popups, these two buttons are set from a bool, so they can be
                    // unchecked as well as checked.
                    tool = View3DToolbar.Tools["ViewOrtho"] as StateButtonTool;
                    if (tool != null)
                    {
                        tool.Checked = viewMap.IsOrtho;
                    }

                    tool = View3DToolbar.Tools["InternalLights"] as StateButtonTool;
                    if (tool != null)
                    {
                        tool.Checked = viewMap.InternalLightsOn;
                    }
                    // Same pattern as DisplayMode: the background mode picks one popup entry to
                    // check and supplies the popup's image. For example,
                    // BackgroundMode.PictureCentered maps to "BackPicCenter".
                    popup = View3DToolbar.Tools["BackgroundMode"] as PopupMenuTool;
                    if (popup != null)
                    {
                        if (viewMap.BackgroundMode == BackgroundMode.Color)
                        {
                            tool = popup.Tools["BackColor"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.BackgroundMode == BackgroundMode.Gradient)
                        {
                            tool = popup.Tools["BackGradient"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.BackgroundMode == BackgroundMode.Picture)
                        {
                            tool = popup.Tools["BackPic"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.BackgroundMode == BackgroundMode.PictureTiled)
                        {
                            tool = popup.Tools["BackPicTile"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.BackgroundMode == BackgroundMode.PictureCentered)
                        {
                            tool = popup.Tools["BackPicCenter"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                        else if (viewMap.BackgroundMode == BackgroundMode.Environment)
                        {
                            tool = popup.Tools["BackPicEnvironment"] as StateButtonTool;
                            if (tool != null)
                            {
                                tool.Checked = true;
                                popup.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                            }
                        }
                    }
                }
                #endregion
            }
            finally
            {
                // Without this, later real clicks on any tool in MainToolbarsManager would no
                // longer raise ToolClick.
                MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

		/// <summary>
		/// Updates the checked indicator and image for state button tools that are tied to application
		/// settings.
		/// </summary>
        private void UpdateStateButtonTools()
        {
            // When programmatically maintaining the checked state of StateButtonTools, you need to suspend
            // the ToolClick event because otherwise it can occur when no one clicked the tool.
            //
            bool isClickEnabled = this.MainToolbarsManager.EventManager.IsEnabled(ToolbarEventIds.ToolClick);

            // The earlier enabled state is captured above, so a call made while ToolClick is
            // already off (for example from inside another suspended block) does not turn it back
            // on too early.
            try
            {
                if (isClickEnabled)
                    this.MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

                StateButtonTool tool;

                // Each state button mirrors one setting from Brivelin.CyCore.Application.Settings.
                // A key missing from StandardToolbar is skipped rather than causing an error.
                tool = StandardToolbar.Tools["Grid"] as StateButtonTool;
                if (tool != null)
                {
                    tool.Checked = Brivelin.CyCore.Application.Settings.Grid.Enabled;
                }

                tool = StandardToolbar.Tools["Snap"] as StateButtonTool;
                if (tool != null)
                {
                    tool.Checked = Brivelin.CyCore.Application.Settings.Snap.Enabled;
                }

                tool = StandardToolbar.Tools["ShowLineWidth"] as StateButtonTool;
                if (tool != null)
                {
                    tool.Checked = Brivelin.CyCore.Application.Settings.Common.ShowLineWidth;
                }

                tool = StandardToolbar.Tools["ShowGuides"] as StateButtonTool;
                if (tool != null)
                {
                    tool.Checked = Brivelin.CyCore.Application.Settings.Common.ShowGuides;
                }
            }
            finally
            {
                // Restores ToolClick only if this method was the one that turned it off.
                if (isClickEnabled)
                    this.MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }


		/// <summary>
		/// Maintains the checked status of the state button tools on the toolbar and in the owning menu.
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="toolbar"></param>
		/// <param name="onlyWhenVisible"></param>
        private static void ToggleToolCheckState(ToolBase tool, UltraToolbar toolbar, bool onlyWhenVisible)
        {
            // Only the tool passed in, compared by reference, ends up checked; every other
            // StateButtonTool on the toolbar is unchecked. With onlyWhenVisible true, only tools
            // whose instance Visible is exactly DefaultableBoolean.True are touched. A tool left
            // at Default counts as not visible here and keeps its check.
            foreach (ToolBase otherTool in toolbar.Tools)
            {
                if (!onlyWhenVisible || otherTool.InstanceProps.Visible == DefaultableBoolean.True)
                {
                    StateButtonTool otherStateTool = otherTool as StateButtonTool;

                    if (otherStateTool != null)
                        otherStateTool.Checked = object.ReferenceEquals(otherStateTool, tool);
                }
            }

            // The same exclusive check is applied to the menu the tool sits in, since a menu
            // instance and a toolbar instance of a tool can be checked separately.
            if (tool.OwnerIsMenu)
            {
                PopupMenuTool owningMenu = tool.OwningMenu;

                if (owningMenu != null)
                {
                    foreach (ToolBase otherTool in owningMenu.Tools)
                    {
                        if (!onlyWhenVisible || otherTool.InstanceProps.Visible == DefaultableBoolean.True)
                        {
                            StateButtonTool otherStateTool = otherTool as StateButtonTool;

                            if (otherStateTool != null)
                                otherStateTool.Checked = object.ReferenceEquals(otherStateTool, tool);
                        }
                    }

                    // The owning menu takes on the chosen tool's image and caption, so the menu
                    // button shows the current choice. For example, picking an entry captioned
                    // "Wire" sets the menu's caption to "Wire".
                    owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
                    owningMenu.SharedProps.Caption = tool.SharedProps.Caption;
                }
            }
        }
        #endregion Public Methods

        #region Private Methods

		#region InitializeCatalog
		/// <summary>
		/// Points the catalog at the configured catalog root and sets each content folder from the
		/// default path entry for its file type in IOManager.IORegistry, resolved against
		/// GlobalConfig.CatalogPath. The AEC folder comes from GlobalConfig.AECPaths instead of the
		/// registry. This relies on the registry having entries for the object, texture, material
		/// and 2D graphics file types.
		/// </summary>
		private void InitializeCatalog()
		{
            catalog.RootDirectory = GlobalConfig.CatalogPath;
            catalog.ObjectsDirectory = IOManager.IORegistry[CyFileType.CyObject].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            catalog.TexturesDirectory = IOManager.IORegistry[CyFileType.CyTexture].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            catalog.MaterialsDirectory = IOManager.IORegistry[CyFileType.CyMaterial].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            catalog.Graphics2DDirectory = IOManager.IORegistry[CyFileType.CyGraphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            catalog.AECDirectory = GlobalConfig.AECPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
		}
		#endregion InitializeCatalog

		#region InitializeStatusbar
		/// <summary>
		/// Panels are added in order from left to right. The first is a Spring text panel that
		/// takes the leftover width and is kept as StatusPanelText. Next come three adjustable
		/// panels of width 80, kept for the X, Y and Z coordinates. Code that writes to these
		/// fields needs this method to have run first.
		/// </summary>
		private void InitializeStatusbar()
		{
			UltraStatusPanel panel;
			panel = this.StatusBar.Panels.Add(PanelStyle.Text);
			panel.SizingMode = PanelSizingMode.Spring;
			this.StatusPanelText = panel;
			panel = this.StatusBar.Panels.Add(PanelStyle.Text);
			panel.SizingMode = PanelSizingMode.Adjustable;
			panel.Width = 80;
			this.statusPanelCoordX = panel;
			panel = this.StatusBar.Panels.Add(PanelStyle.Text);
			panel.SizingMode = PanelSizingMode.Adjustable;
			panel.Width = 80;
			this.statusPanelCoordY = panel;
			panel = this.StatusBar.Panels.Add(PanelStyle.Text);
			panel.SizingMode = PanelSizingMode.Adjustable;
			panel.Width = 80;
			this.statusPanelCoordZ = panel;
		}
		#endregion InitializeStatusbar

		#region InitializeTabbedMdi
		/// <summary>
		/// Limits tab width to 150 with an ellipsis for longer titles, and uses a plain 3-wide
		/// splitter between tab groups.
		/// </summary>
		private void InitializeTabbedMdi()
		{
			this.TabbedMdiManager.TabGroupSettings.MaxTabWidth = 150;
			this.TabbedMdiManager.TabSettings.TabAppearance.TextTrimming = TextTrimming.EllipsisCharacter;

			this.TabbedMdiManager.SplitterBorderStyle = UIElementBorderStyle.None;
			this.TabbedMdiManager.SplitterWidth = 3;

			// Tabbed MDI starts on or off to match the TabbedMDI state button. If that tool is
			// missing, the manager keeps its current Enabled value.
			StateButtonTool tool = MainToolbarsManager.Tools["TabbedMDI"] as StateButtonTool;
			if (tool != null)
				this.TabbedMdiManager.Enabled = tool.Checked;
		}
		#endregion InitializeTabbedMdi

        /// <summary>
        /// Sets Enabled and Visible on one tool and, for popup menus, on every tool inside them,
        /// depth first.
        /// </summary>
        private void UpdateInfragisticsTool(ToolBase tool, bool changeOnlyWhenVisible, bool toolEnabled, bool toolVisible, bool changePopupMenuTools, ArrayList keysToExclude)
        {
            try
            {
                #region Check the Excluded Tool list!
                // Keys are compared by casting each list entry to string, so the list must hold
                // strings. Any other element type throws an InvalidCastException, which lands in
                // the catch below. An excluded popup returns here, so none of its child tools are
                // changed either.
                if (keysToExclude != null)
                {
                    for (int i = 0; i < keysToExclude.Count; i++)
                    {
                        if (tool.Key == (string)keysToExclude[i])
                        {
                            //the tool should be excluded!
                            return;
                        }
                    }
                }
                #endregion

                // A popup's own Enabled and Visible only change when changePopupMenuTools is true,
                // but its child tools are always processed. This lets a caller change menu items
                // while leaving the menus themselves alone.
                if (tool is PopupMenuTool)
                {
                    if (changePopupMenuTools)
                    {
                        // With changeOnlyWhenVisible, tools whose Visible is explicitly False are
                        // skipped, while Default counts as visible, unlike in
                        // ToggleToolCheckState. For example, a call with toolVisible false sets
                        // visible tools to False, and a later call with toolVisible true and
                        // changeOnlyWhenVisible true then skips those same tools.
                        if (tool.InstanceProps.Visible != DefaultableBoolean.False || !changeOnlyWhenVisible)
                        {
                            tool.SharedProps.Enabled = toolEnabled;
                            tool.InstanceProps.Visible = toolVisible ? DefaultableBoolean.True : DefaultableBoolean.False;
                        }
                    }
                    foreach (ToolBase popupTool in ((PopupMenuTool)tool).Tools)
                    {
                        UpdateInfragisticsTool(popupTool, changeOnlyWhenVisible, toolEnabled, toolVisible, changePopupMenuTools, keysToExclude);
                    }
                }
                else
                {
                    if (tool.InstanceProps.Visible != DefaultableBoolean.False || !changeOnlyWhenVisible)
                    {
                        tool.SharedProps.Enabled = toolEnabled;
                        tool.InstanceProps.Visible = toolVisible ? DefaultableBoolean.True : DefaultableBoolean.False;
                    }
                }
            }
            catch (Exception ex)
            {
                // Each recursive call has its own try/catch, so an error on one child tool shows a
                // message box and the loop moves on to its siblings.
                MessageBox.Show(ex.Message);
            }
        }


        #endregion Private Methods

    }


}
