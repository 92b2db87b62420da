/*
 * Builds and changes the Infragistics toolbars, menus and plug-in menubar of the main MDI window
 * at run time, from ToolsData descriptors and menu entries. New tools are added to
 * MainToolbarsManager.Tools before they are placed on a toolbar or popup by key. That key is a
 * Guid string, or the category name for modification categories. Side lists keep track of what was
 * added: modificationCategoryToolsMap links each category button to its tools and descriptors,
 * toolbarExtensionToolsMap links tool keys to descriptors, and plugInMenubarMenus holds the
 * plug-in menus. ToolbarAddTool, ToolbarRemoveTool and ToolbarEnableTool wrap their work in
 * InitializeToolbarUpdate and FinalizeToolbarUpdate, passing the result of the first to the
 * second. Failures inside that wrapper are logged, while argument checks made before it throw.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;


using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Appearance = Infragistics.Win.Appearance;

using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyApp
{
    //	Toolbarbehandlung...
    public partial class MDIParent : Form, IMDIParent
    {
        #region // Modifikationstoolbar
        public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, System.Windows.Forms.ImageList categoryImages, ToolsData tool)
        {
            // Without a name, a non-negative image index and an image list, no category can be
            // found or built, so the call does nothing, even when a tool is given.
            if (categoryName == null || categoryImageIndex < 0 || categoryImages == null)
                return;

            StateButtonTool categoryTool = null;
            ToolsToolsDataMap categoryToolsDataMap = null;
            // Looks for an existing category button by key. Once a button is found, its tool map
            // must be in modificationCategoryToolsMap; a button without a map raises
            // BaseInvalidOperationException instead of being rebuilt.
            foreach (ToolBase tb in ModificationCategoryTool.Tools)
            {
                if (tb.Key == categoryName)
                {
                    categoryTool = tb as StateButtonTool;
                    foreach (KeyValuePair<ToolBase, ToolsToolsDataMap> kvp in modificationCategoryToolsMap)
                    {
                        // Entries are matched by tool key, so a different ToolBase object with the
                        // same key also counts as this category.
                        if (kvp.Key.Key == tb.Key)
                        {
                            categoryToolsDataMap = kvp.Value;
                            break;
                        }
                    }

                    if (categoryToolsDataMap != null)
                        break;

                    throw new BaseInvalidOperationException("No Map-Informations for the tool found");
                }
            }
			
            // No category with this name exists yet. Builds its state button with the category
            // image, registers it with the manager, adds it to the category tool by key and gives
            // it an empty tool map.
            if (categoryTool == null)
            {
                categoryTool = new StateButtonTool(categoryName);

                Appearance keyCategoryToolAppearance = new Appearance();
                // categoryImageIndex is only checked for being non-negative, so callers must also
                // keep it below the list's image count.
                keyCategoryToolAppearance.Image = categoryImages.Images[categoryImageIndex];
                categoryTool.SharedProps.AppearancesSmall.Appearance.Image = keyCategoryToolAppearance.Image;
                categoryTool.SharedProps.Caption = categoryName;
                categoryTool.SharedProps.CustomizerCaption = categoryName;
                MainToolbarsManager.Tools.Add(categoryTool);

                // AddTool works by key, so the button must already be in MainToolbarsManager.Tools
                // from the line above.
                ModificationCategoryTool.Tools.AddTool(categoryTool.Key);

                //	Erstelle eine neue Map für die Tools dieser Kategorie
                categoryToolsDataMap = new ToolsToolsDataMap();
                modificationCategoryToolsMap.Add(new KeyValuePair<ToolBase, ToolsToolsDataMap>(categoryTool, categoryToolsDataMap));
            }

			// A null tool only ensures the category exists.
			if (tool != null)
			{
                Appearance appearance = new Appearance();
                StateButtonTool newTool = new StateButtonTool(tool.ToolID.ToString());
                // An image index out of range leaves the tool without an image instead of failing;
                // for example, index 5 with 5 images gives null.
                appearance.Image = tool.ToolImageIndex >= 0 && tool.ToolImageIndex < categoryImages.Images.Count ? categoryImages.Images[tool.ToolImageIndex] : null;

                newTool.SharedProps.AppearancesSmall.Appearance = appearance;
                newTool.SharedProps.Caption = tool.ToolName;
                newTool.SharedProps.CustomizerCaption = tool.ToolName;
                // New modification tools start disabled and are hidden on ModificationToolbar
                // below.
                newTool.SharedProps.Enabled = false;

                if (tool.DisplayStyle == ToolsData.ToolStyle.ImageAndText)
                {
                    newTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                }

                MainToolbarsManager.Tools.Add(newTool);

                ModificationToolbar.Tools.AddTool(newTool.Key);

                // dann das Attribut Visible setzen durch die Änderung der Eigenschaft Visible im InstanceProps-Tool:
                ToolBase modificationTool = ModificationToolbar.Tools[newTool.Key];
                // Visibility is set on this toolbar's instance rather than on SharedProps, so only
                // this placement is hidden.
                modificationTool.InstanceProps.Visible = DefaultableBoolean.False;

                // Records the new button with its descriptor under its category, which keeps the
                // category's tools and descriptors together.
                categoryToolsDataMap.Add(new KeyValuePair<ToolBase, ToolsData>(newTool, tool));
            }
        }

        public void ModificationToolbarSelectCategory(string categoryName)
        {
            if (string.IsNullOrEmpty(categoryName))
                return;

            // Only the first tool whose key equals the name is looked at. Nothing happens for an
            // unknown name, for a tool that is not a StateButtonTool, or for one already checked,
            // and no other category button is unchecked here.
            foreach (ToolBase tb in ModificationCategoryTool.Tools)
            {
                if (tb.Key == categoryName)
                {
                    StateButtonTool tool = tb as StateButtonTool;
                    if (tool == null || tool.Checked == true)
                        break;

                    tool.Checked = true;
                    break;
                }
            }
        }
        #endregion
        #region // Taskleisten und Toolbars


        public void ToolbarAddTools(ToolbarToolsData toolbarToolsData)
        {
            try
            {
                // For each top-level descriptor, collects its own image and, for a popup, each
                // sub-tool's image followed depth-first by its children's images, down to the
                // fourth level. Images whose index is out of range are left out of the list
                // entirely; no gap is kept in their place.
                foreach (ToolsData topLevelTool in toolbarToolsData.ToolbarTools)
                {
                    List<Image> toolImages = new List<Image>();
                    if (toolbarToolsData.ToolbarToolsImageList != null)
                    {
                        if (topLevelTool.ToolImageIndex >= 0 && topLevelTool.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                            toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[topLevelTool.ToolImageIndex]);                        
                    }

                    //	popup menutool
                    if (topLevelTool.ToolType == ToolsData.TypeOfTool.PopupMenuTool && topLevelTool.SubOrHowTools != null)
                    {
                        // Without an image list, no sub-tool images are collected, and the tool is
                        // still added with an empty list, so it shows no image.
                        if (toolbarToolsData.ToolbarToolsImageList != null)
                        {
                            //	die Infodatenliste nochmal durchgehen....
                            foreach (ToolsData secondLevelTool in topLevelTool.SubOrHowTools)
                            {
                                if (secondLevelTool.ToolImageIndex >= 0 && secondLevelTool.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                                    toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[secondLevelTool.ToolImageIndex]);
                                //	hier tauchen ggf auch wieder Popup-Menutools auf...
                                if (secondLevelTool.SubOrHowTools != null)
                                {
                                    foreach (ToolsData thirdLevelTool in secondLevelTool.SubOrHowTools)
                                    {
                                        if (thirdLevelTool.ToolImageIndex >= 0 && thirdLevelTool.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                                            toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[thirdLevelTool.ToolImageIndex]);
                                        if (thirdLevelTool.SubOrHowTools != null)
                                        {
                                            foreach (ToolsData fourthLevelTool in thirdLevelTool.SubOrHowTools)
                                            {
                                                if (fourthLevelTool.ToolImageIndex >= 0 && fourthLevelTool.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count)
                                                    toolImages.Add(toolbarToolsData.ToolbarToolsImageList.Images[fourthLevelTool.ToolImageIndex]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Position -1 appends the tool at the toolbar's end. ToolbarAddTool throws its
                    // argument errors before its own try block, so an empty ToolID, for example,
                    // lands in the catch below and ends the loop for all remaining tools.
                    ToolbarAddTool(toolbarToolsData.ApplicationToolbar, toolImages, topLevelTool, -1);
                }
            }
            catch (Exception exc)
            {
                Brivelin.CyUtil.Logging.Log(this, exc);
            }
        }

        public void ToolbarSetVisibility (ApplicationToolbars toolbar, bool visible, bool checkUserSettings)
        {
            //	Evtl. von benutzerspezifischen Einstellungen überschrieben
            if (checkUserSettings)
            {
                // The stored setting is the toolbar's own category, where WriteToolbarProperties
                // keeps it.
                CyConfigCategory TBConfig = GetToolbarCategory(MainToolbarsManager.Toolbars[toolbar.ToString()], false);

                if (TBConfig != null)
                {
                    // A stored category wins over the call, and a missing Visible option counts as
                    // false. If the stored value differs from visible, the method returns without
                    // change. For example, stored true with visible false leaves the toolbar as it
                    // is; with no stored category, the requested value applies.
                    bool userVisible = TBConfig.Options["Visible"] != null
                        && (bool)TBConfig.Options["Visible"].Value;
                    if (userVisible != visible)
                        return;
                }                
            }

            // initalizingToolbars is true only while Visible is assigned, so code run during that
            // assignment sees the flag set; a toolbar that does not exist is skipped.
            initalizingToolbars = true;
            string toolBar = toolbar.ToString();
            if (MainToolbarsManager.Toolbars.Exists(toolBar))
                MainToolbarsManager.Toolbars[toolBar].Visible = visible;
            initalizingToolbars = false;
        }

        /// <summary>
        /// Fügt ein neues Tool zu einer Toolbar hinzu, die irgendwo auf dem Bildschirm zwischen Desktop, User- und bearbeitbaren Toolbars liegt.
        /// </summary>
        public void ToolbarAddTool(Brivelin.CyCore.ApplicationToolbars toolBar, List<Image> toolImages, Brivelin.CyCore.PlugIn.ToolsData toolDescriptor, int position)
        {
            // toolImages[0], where given, becomes the tool's own icon; a tool without one shows
            // no image. A missing list is rejected before any toolbar update begins.
            if (toolImages == null)
                throw new Brivelin.CyUtil.BaseArgumentNullException("toolImages");

            if (toolDescriptor == null)
                throw new Brivelin.CyUtil.BaseArgumentNullException("toolDescriptor");

            // The Guid string becomes the tool's key in the manager and in
            // toolbarExtensionToolsMap, which is why an empty Guid is refused.
            if (toolDescriptor.ToolID == Guid.Empty)
                throw new Brivelin.CyUtil.BaseArgumentException("toolDescriptor.ToolID is empty Guid!");

            // result starts true so FinalizeToolbarUpdate still gets a value if
            // InitializeToolbarUpdate throws. The finally block runs on every exit, including the
            // early returns below.
            bool result = true;
            try
            {
                result = InitializeToolbarUpdate();

                UltraToolbar targetToolbar = null;
                // Maps the enum to a toolbar key, with SimplePlugin using the key "SimplePlugIn".
                // Any other value leaves targetToolbar null, and the method returns.
                if (toolBar == Brivelin.CyCore.ApplicationToolbars.Standard)
                    targetToolbar = MainToolbarsManager.Toolbars["Standard"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.Window)
                    targetToolbar = MainToolbarsManager.Toolbars["Window"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.View3D)
                    targetToolbar = MainToolbarsManager.Toolbars["View3D"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.Taskbar)
                    targetToolbar = MainToolbarsManager.Toolbars["Taskbar"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.SimplePlugin)
                    targetToolbar = MainToolbarsManager.Toolbars["SimplePlugIn"];

                if (targetToolbar == null)
                    return;

                ToolBase newTool = null;
                Appearance appearance = new Appearance();

                // Only these three tool types create a tool; any other type returns before
                // anything is registered.
                if (toolDescriptor.ToolType == ToolsData.TypeOfTool.StateButtonTool)
                {
                    newTool = new StateButtonTool(toolDescriptor.ToolID.ToString());
                }
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.ButtonTool)
                {
                    newTool = new ButtonTool(toolDescriptor.ToolID.ToString());
                }
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.PopupMenuTool)
                {
                    newTool = new PopupMenuTool(toolDescriptor.ToolID.ToString());
                    // Children are built before the popup itself is registered. They take images
                    // from index 1 onward, because index 0 is the popup's own icon.
                    AddSubPopupTool(newTool, toolDescriptor.SubOrHowTools, toolImages, 1);
                }
                
                if (newTool == null)
                    return;

                appearance.Image = toolImages.Count > 0 ? toolImages[0] : null;
                newTool.SharedProps.AppearancesSmall.Appearance = appearance;
                newTool.SharedProps.Caption = toolDescriptor.ToolName;
                newTool.SharedProps.CustomizerCaption = toolDescriptor.ToolName;

                if (toolDescriptor.DisplayStyle == ToolsData.ToolStyle.ImageAndText)
                {
                    newTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                }

                // Links the tool key to its descriptor; AddSubPopupTool does the same for each
                // child.
                toolbarExtensionToolsMap.Add(new KeyValuePair<string, ToolsData>(newTool.Key, toolDescriptor));

                MainToolbarsManager.Tools.Add(newTool);
               
                ToolBase tool;
                // Only a position inside the current tool count inserts there. With 3 tools,
                // positions 0 to 2 insert, while 3 or -1 append.
                if (position >= 0 && position < targetToolbar.Tools.Count)
                    tool = targetToolbar.Tools.InsertTool(position, newTool.Key);
                else
                    tool = targetToolbar.Tools.AddTool(newTool.Key);
                // FirstInGroup is set on this toolbar's instance, so the group separator appears
                // only on this toolbar.
                if (tool != null && toolDescriptor.FirstInGroup == true)
                    tool.InstanceProps.IsFirstInGroup = true;
            }
            catch (Exception exc)
            {
                // Failures after the argument checks are only logged at debug level, and the
                // caller gets no exception.
                Brivelin.CyUtil.Logging.Log(this, "ToolbarAddTool", exc, Brivelin.CyUtil.LoggingType.Debug);
            }
            finally
            {
                FinalizeToolbarUpdate(result);
            }
        }

        public void ToolbarAddExistingTools(List<string> toolkeys, ApplicationToolbars toolbar)
        {
            string toolbarKey = null;
            // Only Taskbar and SimplePlugin are handled; for other toolbars the key stays null and
            // nothing is added.
            switch (toolbar)
            {
                case ApplicationToolbars.Taskbar:
                    toolbarKey = "Taskbar";
                    break;
                case ApplicationToolbars.SimplePlugin:
                    toolbarKey = "SimplePlugin";
                    break;
            }

            if (!string.IsNullOrEmpty(toolbarKey))
            {
                UltraToolbar toolbarToAdd = this.MainToolbarsManager.Toolbars[toolbarKey];

                // Places existing root tools onto the toolbar by key, skipping unknown keys
                // without error. The toolbar is listed in the toolbar list once it holds any tool.
                foreach (string key in toolkeys)
                {
                    if (this.MainToolbarsManager.Tools.Exists(key))
                        toolbarToAdd.Tools.Add(this.MainToolbarsManager.Tools[key]);

                    if (toolbarToAdd.Tools.Count > 0)
                        toolbarToAdd.ShowInToolbarList = true;
                }
            }

            UltraToolbar toolbarWhat = this.MainToolbarsManager.Toolbars["What"]; // Commandline wird noch von alter Version genutzt
        }

        private void AddSubPopupTool(ToolBase tool, ToolsDataList toolDescriptors, List<Image> toolImages, int imageIndex)
        {
            // Builds a popup's children recursively. A descriptor with sub-tools becomes a nested
            // PopupMenuTool and any other becomes a ButtonTool, so children are only ever added
            // under tools built as popups.
            PopupMenuTool popupTool = tool as PopupMenuTool;

            if (toolDescriptors != null)
            {
                for (int i = 0; i < toolDescriptors.Count; i++)
                {
                    ToolsData toolDescriptor = toolDescriptors[i];

                    ToolBase newTool;
                    if(toolDescriptor.SubOrHowTools != null && toolDescriptor.SubOrHowTools.Count > 0)
                   {
                       Guid id = toolDescriptor.ToolID;
                       newTool = new PopupMenuTool(id.ToString());
                   }
                   else
                       newTool = new ButtonTool(toolDescriptor.ToolID.ToString());
                   
                    newTool.SharedProps.Caption = toolDescriptor.ToolName;
                    Appearance appearance = new Appearance();
                    // Each child takes the image at imageIndex and advances it. The recursive call
                    // below gets the advanced value as its own copy, so advances made deeper do
                    // not come back to this level. For example, children A (with child A1) and B
                    // starting at 1: A takes 1, A1 takes 2, and B also takes 2.
                    appearance.Image = toolImages.Count > imageIndex ? toolImages[imageIndex++] : null;
                    newTool.SharedProps.AppearancesSmall.Appearance = appearance;

                    // Child entries always show image and text, unlike the top-level tool, which
                    // follows its descriptor's DisplayStyle.
                    newTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;

                    toolbarExtensionToolsMap.Add(new KeyValuePair<string, ToolsData>(newTool.Key, toolDescriptor));

                    this.MainToolbarsManager.Tools.Add(newTool);
                    popupTool.Tools.Add(newTool);
                    
                    AddSubPopupTool(newTool, toolDescriptor.SubOrHowTools, toolImages, imageIndex);
                }
            }
        }

        //	Entfernen von Toolbartools...
        public void ToolbarRemoveTool(Brivelin.CyCore.ApplicationToolbars toolBar, Guid toolGuid)
        {
            if (toolGuid == Guid.Empty)
                throw new Brivelin.CyUtil.BaseArgumentException("toolGuid is empty Guid!");

            bool result = true;
            try
            {
                result = InitializeToolbarUpdate();

                string toolGuidString = toolGuid.ToString();

                UltraToolbar selectedToolbar = null;
                if (toolBar == Brivelin.CyCore.ApplicationToolbars.Standard)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["Standard"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.Window)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["Window"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.View3D)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["View3D"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.Taskbar)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["Taskbar"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.SimplePlugin)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["SimplePlugIn"];

                if (selectedToolbar == null || toolGuidString == null || toolGuidString.Length == 0)
                    return;

                // The tool is looked up only on the chosen toolbar; a tool not on it is left
                // untouched, in the manager as well.
                ToolBase tool = selectedToolbar.Tools[toolGuidString];
                

                if (tool != null)
                {
                    selectedToolbar.Tools.Remove(tool);
                    this.MainToolbarsManager.Tools.Remove(tool);
                    
                    // Drops the one map entry whose key and descriptor ToolID both equal the tool
                    // key, and the loop ends right after Remove so enumeration does not go on over
                    // the changed list. Entries that AddSubPopupTool recorded for a popup's
                    // children stay in the map.
                    foreach (KeyValuePair<string, ToolsData> kvp in toolbarExtensionToolsMap)
                    {
                        if (kvp.Key == null)
                            continue;

                        if (kvp.Key != tool.Key)
                            continue;

                        ToolsData tData = kvp.Value;

                        if (tData == null)
                            continue;

                        if (tData.ToolID.ToString() == tool.Key)
                        {
                            toolbarExtensionToolsMap.Remove(kvp);
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Brivelin.CyUtil.Logging.Log(this, exc);
            }
            finally
            {
                FinalizeToolbarUpdate(result);
            }
        }

        //	Aktiovieren oder Deaktivieren von vorhandenen Toolbartools...
        public void ToolbarEnableTool(Brivelin.CyCore.ApplicationToolbars toolBar, Guid toolGuid, bool enable)
        {
            if (toolGuid == Guid.Empty)
                throw new Brivelin.CyUtil.BaseArgumentException("toolGuid is empty Guid!");

            bool result = true;
            try
            {
                result = InitializeToolbarUpdate();

                string toolGuidString = toolGuid.ToString();
                
                UltraToolbar selectedToolbar = null;
                // Only Standard, Window and View3D are handled here. Taskbar, SimplePlugin and
                // other values return without change, and the finally block still runs.
                if (toolBar == Brivelin.CyCore.ApplicationToolbars.Standard)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["Standard"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.Window)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["Window"];
                else if (toolBar == Brivelin.CyCore.ApplicationToolbars.View3D)
                    selectedToolbar = this.MainToolbarsManager.Toolbars["View3D"];

                if (selectedToolbar == null || toolGuidString == null || toolGuidString.Length == 0)
                    return;

                ToolBase tool = selectedToolbar.Tools[toolGuidString];

                if (tool != null)
                {
                    // Enabled is a shared property, so it applies to every placement of this tool,
                    // not only the one on this toolbar.
                    tool.SharedProps.Enabled = enable;
                }
            }
            catch (Exception exc)
            {
                Brivelin.CyUtil.Logging.Log(this, "ToolbarEnableTool", exc, Brivelin.CyUtil.LoggingType.Debug);
            }
            finally
            {
                FinalizeToolbarUpdate(result);
            }
        }
        #endregion

        /// <summary>
        /// Invokes the toolClick event for the specified tool with the specified toolKey
        /// </summary>
        /// <param name="toolKey">Key of the tool for which to invoke the toolclick event</param>
        public void InvokeToolClickEvent(string toolKey)
        {
            ToolBase tool = null;
            // Searches each toolbar's own tools, then the direct children of its popup menus;
            // tools nested deeper in popups are not found. A match inside a popup ends only the
            // inner loop, so later toolbars are still searched and a later match replaces it.
            foreach (UltraToolbar toolbar in this.MainToolbarsManager.Toolbars)
            {
                if (toolbar.Tools.Exists(toolKey) == true)
                {
                    tool = toolbar.Tools[toolKey];
                    break;
                }
                else
                {
                    //	Hier weitersuchen, ob ein PopupMenutool vorhanden ist...
                    foreach (ToolBase tb in toolbar.Tools)
                    {
                        PopupMenuTool popTool = tb as PopupMenuTool;
                        if (popTool != null)
                        {
                            if (popTool.Tools.Exists(toolKey) == true)
                            {
                                tool = popTool.Tools[toolKey];
                                break;
                            }
                        }
                    }
                }
            }

            if (tool == null)
                return;

            // Calls the handler method directly rather than raising the event, so other
            // subscribers to the manager's ToolClick event are not called.
            MainToolbarsManager_ToolClick(this.MainToolbarsManager, new ToolClickEventArgs(tool, null));
        }
		
				
       
        #region PlugIn Toplevel-Menu-Funktionen
        /// <summary>
        /// Add a new plugIn Menu to the CyApp Menu bar
        /// </summary>
        public void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage)
        {
            if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");

            if (string.IsNullOrEmpty(menuText))
                throw new BaseArgumentException("Menu-Text is missing", "menuText");

            // A menu whose ID is already in plugInMenubarMenus is ignored without error, so
            // repeated calls add it only once.
            foreach (PlugInMenubarMenu pMenu in plugInMenubarMenus)
            {
                if (pMenu.menuID == menuID)
                    return;
            }

            ToolBase mainMenu = new PopupMenuTool(menuID.ToString());
            (mainMenu as PopupMenuTool).DropDownArrowStyle = DropDownArrowStyle.Segmented;

            Appearance mainMenuAppearance = new Appearance();
            // The appearance is assigned before its image is set; both refer to the same
            // Appearance object, so an image set below still shows.
            mainMenu.SharedProps.AppearancesSmall.Appearance = mainMenuAppearance;
            mainMenu.SharedProps.Caption = menuText;
            mainMenu.SharedProps.CustomizerCaption = menuText;
            
            if (menuImage != null)
            {
                mainMenuAppearance.Image = menuImage;
                mainMenu.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            }
            else
            {
                // Without an image, the caption is shown as text only.
                mainMenu.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            }

            this.MainToolbarsManager.Tools.Add(mainMenu);

            // The menu is registered in the manager first, because AddTool places it on
            // PlugInMenubar by key.
            this.PlugInMenubar.Tools.AddTool(mainMenu.Key);

            // The record keeps the tool so PlugInMenubarRemoveMenu and PlugInMenubarAddMenuEntries
            // can find it later by ID.
            PlugInMenubarMenu newMenu = new PlugInMenubarMenu(menuID, menuText, mainMenu);
            this.plugInMenubarMenus.Add(newMenu);
        }

        /// <summary>
        /// Remove a plugInMenu from the CyApp MenuBar
        /// </summary>
        public void PlugInMenubarRemoveMenu(Guid menuID)
        {
            if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");

            string menuString = menuID.ToString();

            foreach (PlugInMenubarMenu pMenu in plugInMenubarMenus)
            {
                // Matches the stored tool's key, which PlugInMenubarAddMenu set to the menu ID
                // string. An unknown ID removes nothing, and the break stops the foreach from
                // going on over the list it just changed.
                if (menuString == pMenu.tool.Key)
                {
                    this.PlugInMenubar.Tools.Remove(pMenu.tool);
                    this.MainToolbarsManager.Tools.Remove(pMenu.tool);

                    this.plugInMenubarMenus.Remove(pMenu);
                    break;
                }
            }
        }

        /// <summary>
        /// Add Menu Entries to a certain PlugIn menu
        /// </summary>
        public void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList)
        {
			if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");

            if (entryImages == null)
                throw new BaseArgumentNullException("entryImages");

            if (menuEntryList == null)
                throw new BaseArgumentNullException("menuEntryList");

            // An ID not added through PlugInMenubarAddMenu finds no menu, and the entries are then
            // ignored without error.
            PlugInMenubarMenu curMenu = null;
            foreach (PlugInMenubarMenu pm in this.plugInMenubarMenus)
            {
                if (menuID == pm.menuID)
                {
                    curMenu = pm;
                    break;
                }
            }

            if (curMenu != null)
            {
                PopupMenuTool popupTool = curMenu.tool as PopupMenuTool;

                if (popupTool == null)
                    return;

                foreach (MenuEntry menuEntry in menuEntryList)
                {
                    // CreatePlugInMenubarTool receives this menu's toolMenuEntryMap; a null result
                    // skips the entry.
                    ToolBase tool = CreatePlugInMenubarTool(menuEntry, entryImages, curMenu.toolMenuEntryMap);
                    if (tool != null)
                    {
					    popupTool.Tools.AddTool(tool.Key);
					    // The group flag belongs to the instance inside this menu, so that
					    // instance is fetched by key after AddTool.
					    ToolBase t = popupTool.Tools[tool.Key];
					    if (t != null && t.InstanceProps != null)
						    t.InstanceProps.IsFirstInGroup = menuEntry.FirstInGroup;
                    }
                }
             }           
        }
        #endregion

    }
}
