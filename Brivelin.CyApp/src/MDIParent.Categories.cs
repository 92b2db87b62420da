/*
 * Keeps the main window's toolbars and menus in step with categories, the How toolbar and plug-in
 * menu entries. Every tool is registered once in MainToolbarsManager.Tools under a string key,
 * usually a Guid's string form, and is then placed on a toolbar or popup menu by that key. The
 * toolbar-changing methods wrap their work in InitializeToolbarUpdate and FinalizeToolbarUpdate
 * inside try/finally, so the flag from the first call is handed back even when a step returns
 * early. UpdateModificationHowButtons reads the active document's selection to enable or disable
 * How buttons, and SetSelectionMode reuses it after resetting that toolbar. Plug-in menu images
 * are collected by AddPlugInMenuImage, whose returned index is what a PlugInMenuEntry's ImageIndex
 * refers to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using CyAppGUI=Brivelin.CyGUI;


namespace Brivelin.CyApp
{
public partial class MDIParent : Form, IMDIParent
{
    #region Category Management

    /// <summary>
    /// Copies the tool images into the category's own image list and rewrites each ToolImageIndex
    /// to the new position. For example, image 3 of toolImages added to a list already holding 10
    /// images becomes index 10. The tool is then placed at the top level or under a parent found by
    /// parentToolID. The call does nothing when an argument is null, the category is unknown or the
    /// parent is not found. Because indexes are rewritten in place, passing the same ToolsData
    /// twice would read the wrong source image.
    /// </summary>
    public void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData)
    {
      // Check arguments
      if(toolImages == null || toolData == null)
        return;

      // Starts as true so the finally block still has a value to pass if InitializeToolbarUpdate
      // throws.
      bool toolbarUpdate = true;
      try
      {
        toolbarUpdate = InitializeToolbarUpdate();

        // The "as" cast gives null for an unknown id, and the early return still runs the finally
        // block.
        CategoryToolsData categoryData = this.categoryHashtable[categoryID] as CategoryToolsData;
        if(categoryData == null)
          return;

        // Update image index
        toolData.ToolImageIndex = categoryData.CategoryAndToolsImageList.Images.Add(toolImages.Images[toolData.ToolImageIndex], toolImages.TransparentColor);
        // Only three levels are remapped: the tool, its children and their children; any deeper
        // level keeps indexes into toolImages.
        if(toolData.SubOrHowTools != null)
        {
          foreach(ToolsData toolData1 in toolData.SubOrHowTools)
          {
            toolData1.ToolImageIndex = categoryData.CategoryAndToolsImageList.Images.Add(toolImages.Images[toolData1.ToolImageIndex], toolImages.TransparentColor);
            if(toolData1.SubOrHowTools != null)
            {
              foreach(ToolsData toolData2 in toolData1.SubOrHowTools)
                toolData2.ToolImageIndex = categoryData.CategoryAndToolsImageList.Images.Add(toolImages.Images[toolData2.ToolImageIndex], toolImages.TransparentColor);
            }
          }
        }

        // Add to top-level or sub tool?
	      if(parentToolID == Guid.Empty)
        {
          // Add
          categoryData.CategoryTools.Add(toolData);

          // Create tool(s)
          bool isSubTool = false;
	        // An empty parentToolID means a top-level tool, so the data goes straight into
	        // CategoryTools and AddTool builds the toolbar items.
	        AddTool(ref isSubTool, categoryData.CategoryAndToolsImageList, toolData);
          return;
        }

        // Find parent
        ToolsData parentToolData = categoryData.CategoryTools[parentToolID];
        // The parent is searched first among top-level tools and then among each top-level tool's
        // How tools; third-level tools cannot act as parents.
        if(parentToolData == null)
        {
          // Try 2nd level (How tools)
          foreach(ToolsData td1 in categoryData.CategoryTools)
          {
            if(td1.SubOrHowTools != null)
            {
              parentToolData = td1.SubOrHowTools[parentToolID];
              if(parentToolData != null)
                break;
            }
          }

          // Parent not found
          if(parentToolData == null)
            return;
        }

        // Add
        bool parentNoSubTools = false;
        // Records that the parent had no sub-tool list before this call, and AddToolsHowTool is
        // told so.
        if(parentToolData.SubOrHowTools == null)
        {
          parentNoSubTools = true;
          parentToolData.SubOrHowTools = new ToolsDataList(1);
        }
        // The new tool is appended, so it sits at index 0 only if the list was empty before.
        parentToolData.SubOrHowTools.Add(toolData);

        // Top level item?
	      if(parentToolData.ToolType == ToolsData.TypeOfTool.Menu)
	      {
	        // Add As Button (plus optional subtools for second level) or State Button
	        PopupMenuTool parentPopupTool = (PopupMenuTool)this.WhatToolbar.Tools[parentToolID.ToString()];
	        Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
	        ToolBase toolBase;
	        // Only these three tool types get a toolbar item; any other type returns here,
	        // although the data is already in the parent's list.
	        if(toolData.ToolType == ToolsData.TypeOfTool.StateButton)
	          toolBase = new StateButtonTool(toolData.ToolID.ToString());
	        else if(toolData.ToolType == ToolsData.TypeOfTool.Button)
	          toolBase = new ButtonTool(toolData.ToolID.ToString());
	        else if(toolData.ToolType == ToolsData.TypeOfTool.Menu)
	          toolBase = new PopupMenuTool(toolData.ToolID.ToString());
	        else
	          return;

	        // Uses the index already remapped into the category list above, not the caller's
	        // index.
	        appearance.Image = categoryData.CategoryAndToolsImageList.Images[toolData.ToolImageIndex];
	        toolBase.SharedProps.AppearancesSmall.Appearance = appearance;
	        toolBase.SharedProps.Caption = toolData.ToolName;
	        toolBase.SharedProps.CustomizerCaption = toolData.ToolName;
	        // Only the first child of a menu parent starts checked. For example, the first state
	        // button added under an empty parent is checked, and a second one is not.
	        if(toolData == parentToolData.SubOrHowTools[0] && toolBase is StateButtonTool )
            ((StateButtonTool)toolBase).Checked = true;

	        // The tool must be in the manager's shared collection before the popup can add an
	        // instance of it by key.
	        this.MainToolbarsManager.Tools.Add(toolBase);
          ToolBase parentTool = parentPopupTool.Tools.AddTool(toolBase.Key);
          // IsFirstInGroup is set on this instance only, which gives the menu a separator above
          // the tool.
          if(parentTool != null && toolData.FirstInGroup)
            parentTool.InstanceProps.IsFirstInGroup = true;

          // Add Sub Tools
          if(toolData.SubOrHowTools != null)
            AddToolsHowTools(categoryData.CategoryAndToolsImageList, toolData);
        }
	      else
	      {
	        // Add As SubTool Helper Method
          AddToolsHowTool(categoryData.CategoryAndToolsImageList, toolData, parentNoSubTools);
	      }
      }
      finally
      {
        // Runs on every exit path, including the early returns above.
        FinalizeToolbarUpdate(toolbarUpdate);
      }
    }

    /// <summary>
    /// An empty Guid is rejected. A key the manager does not know is ignored. Setting SharedProps
    /// affects every instance of the tool.
    /// </summary>
    public void CategoryEnableTool(Guid guid,bool enable)
    {
      if(guid == Guid.Empty)
        throw new BaseArgumentOutOfRangeException("guid");

      string key = guid.ToString();
      ToolBase toolBase = this.MainToolbarsManager.Tools[key];
      if(toolBase != null)
        toolBase.SharedProps.Enabled = enable;
    }
		#endregion

    #region How Management

		/// <summary>
		/// The tool is keyed by the descriptor's Guid and goes on the How toolbar only if that key
		/// is not yet registered, so repeating the call adds nothing. Unsupported button types are
		/// dropped without a message.
		/// </summary>
		public void AddTemporaryHowButton(ButtonDescriptor buttonDescriptor)
		{
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();

			// Create ToolBase
			ToolBase toolBase;
      if(buttonDescriptor.ButtonType == ButtonType.StateButton)
				toolBase = new StateButtonTool(buttonDescriptor.ButtonGuid.ToString());
      else if(buttonDescriptor.ButtonType == ButtonType.Button)
				toolBase = new ButtonTool(buttonDescriptor.ButtonGuid.ToString());
      else if(buttonDescriptor.ButtonType == ButtonType.Menu)
        toolBase = new PopupMenuTool(buttonDescriptor.ButtonGuid.ToString());
			else
        return;

			// Set Props
			appearance.Image = buttonDescriptor.ButtonImage;
			toolBase.SharedProps.AppearancesSmall.Appearance = appearance;
			// Prefixes "temp" to the tooltip text to form the caption, and the customizer shows
			// the same caption.
			toolBase.SharedProps.Caption = "temp" + buttonDescriptor.ToolTip;
			toolBase.SharedProps.CustomizerCaption = toolBase.SharedProps.Caption;
			toolBase.InstanceProps.Visible = DefaultableBoolean.True;

			try 
			{
				// Checking the key first avoids a second registration. Only a new tool is recorded
				// in tempToolsInHowTB.
				if(!MainToolbarsManager.Tools.Exists(toolBase.Key))
				{
					this.MainToolbarsManager.Tools.Add(toolBase);
          HowToolbar.Tools.AddTool(toolBase.Key);
          tempToolsInHowTB.Add(buttonDescriptor);
				}
			}
			catch(Exception exc) 
			{
				// Any failure while registering is shown to the user instead of being passed to
				// the caller.
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Removes the How-toolbar instance and the manager registration of a temporary button. An
		/// unknown key is ignored, but an empty Guid throws.
		/// </summary>
		public void RemoveTemporaryHowButton(Guid guid)
		{
			if(guid == Guid.Empty)
				throw new BaseArgumentException("Empty Guid not accepted.","guid");

			string key = guid.ToString();
			if(MainToolbarsManager.Tools.Exists(key))
			{
				ToolBase toolBase = MainToolbarsManager.Tools[key];
				if(toolBase != null)
				{
          // The toolbar instance is removed before the manager entry that it refers to.
          HowToolbar.Tools.Remove(toolBase);
					MainToolbarsManager.Tools.Remove(toolBase);		
				}
			}
		}

		/// <summary>
		/// Enables each known How button from the selection's Modifications flags and object count.
		/// Keys not listed below are left as they are.
		/// </summary>
		public void UpdateModificationHowButtons(bool updateToolbarsManager)
		{
			Document document = Brivelin.CyCore.Application.ActiveDocument as Document;
			BaseObjectCollList selObjCol = null;
			// With no active document, no flag is set and no selection exists, so every listed
			// button is disabled.
			Modifications modifications = 0;
      bool oneGroupSelected = false;

			if(document != null)
			{
				modifications = document.GetSelectedObjectsModifications();
			  selObjCol = document.SelectedObjects;
        oneGroupSelected = document.SelectedObjectsAreOneGroup;
			}

      bool toolbarUpdate = true;
			try
			{
        // Wraps the whole loop so that the toolbar update finishes in the finally block even if
        // SetToolbaseProps throws.
        toolbarUpdate = InitializeToolbarUpdate();

        // Iterate through all visible How toolbar buttons
		    foreach(ToolBase toolBase in HowToolbar.Tools)
		    {

			    // Move
			    if(toolBase.Key=="MoveSelection" || toolBase.Key=="MoveSelectionPoint")
				    SetToolbaseProps(toolBase,(modifications & Modifications.Move) > 0);

			    // Rotate: View Plane
			    else if(toolBase.Key=="RotateSelectionViewPlane" || toolBase.Key=="RotateSelectionPointViewPlane")
				    SetToolbaseProps(toolBase,(modifications & Modifications.ViewPlaneAlignment) > 0);

			    // Rotate: X-Axis 
			    else if(toolBase.Key=="RotateSelectionXAxis" || toolBase.Key=="RotateSelectionXPointAxis")
				    SetToolbaseProps(toolBase,(modifications & Modifications.XAxisAlignment) > 0);

			    // Rotate: Y-Axis 
			    else if(toolBase.Key=="RotateSelectionYAxis" || toolBase.Key=="RotateSelectionYPointAxis")
				    SetToolbaseProps(toolBase,(modifications & Modifications.YAxisAlignment) > 0);
			    
			    // Rotate: Z-Axis 
			    else if(toolBase.Key=="RotateSelectionZAxis" || toolBase.Key=="RotateSelectionZPointAxis")
				    SetToolbaseProps(toolBase,(modifications & Modifications.ZAxisAlignment) > 0);

			    // Drawing Priority
			    else if(toolBase.Key=="DrawingPriorityMax" ||
					    toolBase.Key=="DrawingPriorityMin" ||
					    toolBase.Key=="DrawingPriorityUp" ||
					    toolBase.Key=="DrawingPriorityDown")
				    SetToolbaseProps(toolBase,(modifications & Modifications.RenderPriority) > 0);

			    // Group
			    else if(toolBase.Key=="GroupObjects")
				    SetToolbaseProps(toolBase,selObjCol != null && (selObjCol.Count > 1 && !oneGroupSelected));

			    // Ungroup
			    else if(toolBase.Key=="UngroupObjects")
				    SetToolbaseProps(toolBase,oneGroupSelected);

			    // Multi copy
			    else if(toolBase.Key=="MultiCopySelection")
				    SetToolbaseProps(toolBase,(modifications & Modifications.Copy) > 0 && (selObjCol!=null && selObjCol.Count==1));

			    // Copy selection point
			    else if(toolBase.Key=="CopySelectionPoint")
				    SetToolbaseProps(toolBase,((modifications & Modifications.Move) > 0) && ((modifications & Modifications.Copy) > 0));

			    // Plug-In Menu "Properties"
			    else if(toolBase.Key=="AssignProperties")
				    SetToolbaseProps(toolBase,(modifications & Modifications.Name) > 0 && (selObjCol!=null && selObjCol.Count==1));
			  }
			}
      finally
      {
        FinalizeToolbarUpdate(toolbarUpdate);
      }
		}

    /// <summary>
    /// Aborts running tools, resets the select tool and clears the How toolbar, then shows only the
    /// first "SelectHow1" button as visible, enabled and checked. It finishes by refreshing the
    /// modification buttons for the current selection.
    /// </summary>
    public void SetSelectionMode(bool updateToolbarsManager)
    {
      bool toolbarUpdate = true;
      try
      {
        toolbarUpdate = InitializeToolbarUpdate();

        AbortAllTools();
        ToggleToolCheckState(this.SelectTool, WhatToolbar, false);
        ClearHowToolbar();

        foreach(ToolBase toolBase in HowToolbar.Tools)
        {
          if(toolBase.Key == "SelectHow1")
          {
            toolBase.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
            toolBase.SharedProps.Enabled = true;
            // Recorded in toolsVisibleInHowTB alongside the other visible How tools.
            toolsVisibleInHowTB.Add(toolBase);
            ((StateButtonTool)toolBase).Checked = true;

            // Stops at the first match, so only one SelectHow1 instance is turned on.
            break;
          }
        }
        // UpdateModificationHowButtons opens its own nested toolbar update inside this one.
        UpdateModificationHowButtons(false);
      }
      finally
      {
        FinalizeToolbarUpdate(toolbarUpdate);
      }
    }
		#endregion

    #region Plug-in menu management

		/// <summary>
		/// Validates the entry, records it in the dictionary for its category and chooses a parent
		/// popup from the category and subcategory. It then creates a plain or checkable button
		/// under that popup. If no parent is found, the entry stays recorded but no menu item is
		/// created. A duplicate Key within one category throws.
		/// </summary>
		public void AddPlugInMenuEntry(PlugInMenuEntry menuEntry)
		{
			// Check arguments
			if(menuEntry == null)
				throw new BaseArgumentNullException("menuEntry");

			// A null or empty Name is rejected. The Key is not checked here.
			if(menuEntry.Name == null || menuEntry.Name == String.Empty)
				throw new BaseArgumentOutOfRangeException("menuEntry.Name");

			if(menuEntry.EventHandler == null)
				throw new BaseArgumentOutOfRangeException("menuEntry.EventHandler");

			// Find parent menu
			PopupMenuTool parentTool = null;
			bool addAsFirstToGroup = false;

			switch(menuEntry.Category)
			{
				case MenuCategories.File :

					// Add to collection
					if(this.fileMenuEntries == null)
						this.fileMenuEntries = new StringObjectDictionary();
					else				
						if(this.fileMenuEntries.ContainsKey(menuEntry.Key))
							throw new BaseArgumentOutOfRangeException("menuEntry.Key","Entry-Key already present");						

					// The entry is stored before its menu is looked up, so it stays stored even
					// when the menu or subcategory is missing.
					this.fileMenuEntries.Add(menuEntry.Key,menuEntry);

					// Find File-item
					PopupMenuTool fileMenu = this.MainMenubar.Tools["FileMenu"] as PopupMenuTool;
					if(fileMenu != null)
					{
						// File-Item wanted?
						if(menuEntry.SubCategory == SubMenuCategories.FileFile)
						{
							parentTool = fileMenu;
							// The separator goes only on the category's very first entry. For
							// example, if an Import entry came first, a later File entry sees
							// Count 2 and gets no separator.
							addAsFirstToGroup = this.fileMenuEntries.Count == 1;
						}

						// Import-Item wanted?
						if(menuEntry.SubCategory == SubMenuCategories.FileImport)
						{
							PopupMenuTool fileImportMenu = fileMenu.Tools["FileImport"] as PopupMenuTool;
							if(fileImportMenu != null)
							{
								parentTool = fileImportMenu;
								// The Import submenu is enabled once it receives an entry.
								fileImportMenu.SharedProps.Enabled = true;
							}
						}
					}

					// done      
					break;

				case MenuCategories.View :
					// Add to collection
					if(this.viewMenuEntries == null)
						this.viewMenuEntries = new StringObjectDictionary();
					else				
						if(this.viewMenuEntries.ContainsKey(menuEntry.Key))
							throw new BaseArgumentOutOfRangeException("menuEntry.Key","Entry-Key already present");						

					this.viewMenuEntries.Add(menuEntry.Key,menuEntry);

					// Find View-item
					PopupMenuTool viewMenu = this.MainMenubar.Tools["ViewMenu"] as PopupMenuTool;
					if(viewMenu != null)
					{
						// View-Item wanted?
						if(menuEntry.SubCategory == SubMenuCategories.ViewView)
						{
							parentTool = viewMenu;
							addAsFirstToGroup = this.viewMenuEntries.Count == 1;
						}

						// ToolTips-Item
						if(menuEntry.SubCategory == SubMenuCategories.ViewToolTips)
						{
							parentTool = viewMenu;
							addAsFirstToGroup = false;
							// Sets EntryIndex to one past the ToolTips item, so the entry lands
							// directly after it. For example, ToolTips at index 4 gives 5, which
							// replaces any index the caller set.
							ToolBase toolBase = viewMenu.Tools["ToolTips"];
							if(toolBase != null)
								menuEntry.EntryIndex = (viewMenu.Tools.IndexOf(toolBase) + 1);
						}
					}

					// done      
					break;

				case MenuCategories.Settings :
					// Add to collection
					if(this.settingsMenuEntries == null)
						this.settingsMenuEntries = new StringObjectDictionary();
					else				
						if(this.settingsMenuEntries.ContainsKey(menuEntry.Key))
							throw new BaseArgumentOutOfRangeException("menuEntry.Key","Entry-key already present");

					this.settingsMenuEntries.Add(menuEntry.Key,menuEntry);

					// Find settings-menu
					PopupMenuTool settingsMenu = this.MainMenubar.Tools["Settings"] as PopupMenuTool;
					// Only the SettingsSettings subcategory has a parent here; other subcategories
					// are recorded but get no menu item.
					if(settingsMenu != null && menuEntry.SubCategory == SubMenuCategories.SettingsSettings)
					{
						parentTool = settingsMenu;
						addAsFirstToGroup = this.settingsMenuEntries.Count == 1;
					}
					// done
					break;
				case MenuCategories.Output :
					// Add plug-in to collection
					if(this.outputMenuEntries == null)
						this.outputMenuEntries = new StringObjectDictionary();
					else				
						if(this.outputMenuEntries.ContainsKey(menuEntry.Key))
							throw new BaseArgumentOutOfRangeException("menuEntry.Key","Entry-Key already present");

					this.outputMenuEntries.Add(menuEntry.Key,menuEntry);

					// Find output menu
					PopupMenuTool outputMenu = this.MainMenubar.Tools["OutputMenu"] as PopupMenuTool;
					if(outputMenu != null)
					{
						// Lists/RoomBook
						if(menuEntry.SubCategory == SubMenuCategories.OutputLists || 
							menuEntry.SubCategory == SubMenuCategories.OutputRoomBook)
						{
							// Lists and room-book entries go into submenus of Reports, which is
							// enabled even if that submenu is not found.
							PopupMenuTool reportMenu = outputMenu.Tools["Reports"] as PopupMenuTool;
							if(reportMenu != null)
							{
								if(menuEntry.SubCategory == SubMenuCategories.OutputLists)
									parentTool = reportMenu.Tools["Lists"] as PopupMenuTool;
								else if(menuEntry.SubCategory == SubMenuCategories.OutputRoomBook)
									parentTool = reportMenu.Tools["Roombook"] as PopupMenuTool;

								reportMenu.SharedProps.Enabled = true;
							}
						}
							// 2D - Formats			
						else if(menuEntry.SubCategory == SubMenuCategories.OutputDrawing2DFormats)
						{
							parentTool = outputMenu.Tools["2DFormats"] as PopupMenuTool;
						}
							// 3D - Formats
						else if (menuEntry.SubCategory == SubMenuCategories.Output3DFormats)
						{
							parentTool = outputMenu.Tools["3DOutput"] as PopupMenuTool;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.OutputBatch)
							// Batch output
						{
							parentTool = outputMenu.Tools["BatchOutput"] as PopupMenuTool;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.OutputCNC)
							// CNC
						{
							parentTool = outputMenu.Tools["CNC"] as PopupMenuTool;
						}
					}
					// Output entries never set addAsFirstToGroup, so they get no separator.
					break;

				case MenuCategories.Help :
				{
					// Add to collection
					if(this.helpMenuEntries == null)
						this.helpMenuEntries = new StringObjectDictionary();
					else				
						if(this.helpMenuEntries.ContainsKey(menuEntry.Key))
						throw new BaseArgumentOutOfRangeException("menuEntry.Key","Entry-Key already present");

					this.helpMenuEntries.Add(menuEntry.Key,menuEntry);

					// Find help-item
					PopupMenuTool helpMenu = this.MainMenubar.Tools["HelpMenu"] as PopupMenuTool;
					if(helpMenu != null)
					{
						// Help-Item wanted?
						if(menuEntry.SubCategory == SubMenuCategories.HelpHelp)
						{
							parentTool = helpMenu;
							addAsFirstToGroup = this.helpMenuEntries.Count == 1;
						}
						else if(menuEntry.SubCategory == SubMenuCategories.HelpPluginHelp)
						{
							PopupMenuTool helpPluginHelp = helpMenu.Tools["PlugInHelp"] as PopupMenuTool;
							if(helpPluginHelp != null)
							{
								parentTool = helpPluginHelp;
								helpPluginHelp.SharedProps.Enabled = true;
							}
						}
					}
				}
					// The braces around this case only limit the scope of its locals.
					break;
			}

			// Every path that found no parent popup ends here without creating a tool.
			if(parentTool != null)
			{
				// The parent is enabled, because some parent menus may start disabled until they
				// have entries.
				parentTool.SharedProps.Enabled = true;

				// Create tool and add
				ButtonTool buttonTool;
				// A checkable entry becomes a StateButtonTool that shows its image as the check
				// mark in menus.
				if(menuEntry.IsCheckable)
				{
					buttonTool = new StateButtonTool(menuEntry.Key);
					((StateButtonTool)buttonTool).MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
				}
				else
				{
					buttonTool = new ButtonTool(menuEntry.Key);
				}

				// Display image or only text in menubar?
				if(menuEntry.ImageIndex >= 0)
				{
					// Any failure fetching the image, such as an index past the end of menuImages,
					// is logged and the entry falls back to text only.
					try
					{
						Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
						appearance.Image = this.menuImages.Images[menuEntry.ImageIndex];
						buttonTool.SharedProps.AppearancesSmall.Appearance = appearance;
						buttonTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
					}
					catch(Exception exc)
					{
						Logging.Log(this,exc);
						buttonTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
					}
				}
				else
				{
					buttonTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
				}

				// Set Captions
				buttonTool.SharedProps.Caption = menuEntry.Name;
				buttonTool.SharedProps.CustomizerCaption = menuEntry.Name;

				// The entry's Key is used both as the manager key and as the key for placing it in
				// the parent menu.
				this.MainToolbarsManager.Tools.Add(buttonTool);
				try
				{
          // A non-negative EntryIndex inserts at that position, and otherwise the entry is
          // appended. A failure here is logged, but the tool stays registered in the manager.
          if(menuEntry.EntryIndex >= 0)
            parentTool.Tools.InsertTool(menuEntry.EntryIndex, menuEntry.Key);
          else
            parentTool.Tools.AddTool(menuEntry.Key);
				}
				catch(Exception exc)
				{
					Logging.Log(this,exc);
				}

				// Set group separator
				if(addAsFirstToGroup)
				{
					// The separator is set on this menu's instance of the tool, found by the same
					// Key.
					ToolBase toolBase = parentTool.Tools[menuEntry.Key];
					toolBase.InstanceProps.IsFirstInGroup = true;
				}    
			}
		}
		
		/// <summary>
		/// Returns the index that a later PlugInMenuEntry.ImageIndex should carry. The image list
		/// is created on first use with 16x16 images at 32-bit depth, so the first image added gets
		/// index 0. ImageList scales images of any other size to 16x16.
		/// </summary>
		public int AddPlugInMenuImage(Image menuImage,Color transparentColor)
		{
			if(this.menuImages == null)
			{
				this.menuImages = new ImageList();
				this.menuImages.ColorDepth = ColorDepth.Depth32Bit;
				this.menuImages.ImageSize = new Size(16,16);
			}

			return this.menuImages.Images.Add(menuImage,transparentColor);
		}
		#endregion
	}
}
