/*
 * Builds toolbar tools from plug-in menu entries and how-tool data, controls which tools are shown
 * on the How and Modification toolbars, and saves and restores GUI state: the MRU file list,
 * toolbar layout and the tabbed MDI setting. CreatePlugInMenubarTool registers every tool it
 * creates with MainToolbarsManager and records each tool/entry pair in the caller's entryMap.
 * SetToolbaseProps and ClearHowToolbar share toolsVisibleInHowTB, which lists the How toolbar
 * tools currently shown. InitializeToolbarUpdate and FinalizeToolbarUpdate are used in pairs, and
 * the first one's result is passed to the second. LoadGUIData and WriteGUIData read and write
 * matching "MRUFile:n" and "Toolbar:n" subcategories under MDIParentPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;
using Size = System.Drawing.Size;

namespace Brivelin.CyApp
{
    /// <summary>
    /// Represents a main MDI form of an application.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class MDIParent : Form, Brivelin.CyCore.IMDIParent
    {
        #region Plugin-Menu methods

        /// <summary>
        /// Returns null for a null entry or an unknown entry type; otherwise the tool's key is the
        /// entry's EntryID text. Popup menus recurse into their sub-entries, so a whole menu tree
        /// is registered with the manager in one call.
        /// </summary>
        private ToolBase CreatePlugInMenubarTool(Brivelin.CyCore.PlugIn.MenuEntry entry,
                                                 ImageList imageList,
                                                 ToolMenuEntryMap entryMap)
        {
            if (entry == null)
            {
                return null;
            }

            ToolBase result = null;

            Appearance appearance = new Appearance();

            // Document-related entries are enabled only if a document is open at the moment the
            // tool is created; with an empty DocList such a button starts disabled.
            bool hasDocuments = (Brivelin.CyCore.Application.DocList.Count > 0);
            if (entry.MenuEntryType == Brivelin.CyCore.PlugIn.MenuEntry.EntryType.NormalMenuEntry)
            {
                ButtonTool buttonTool = new ButtonTool(entry.EntryID.ToString());
                if (entry.DocumentRelated)
                {
                    buttonTool.SharedProps.Enabled = hasDocuments;
                }

                result = buttonTool;

                MainToolbarsManager.Tools.Add(result);

                entryMap.Add(new KeyValuePair<ToolBase, Brivelin.CyCore.PlugIn.MenuEntry>(result, entry));
            }
            else if (entry.MenuEntryType == Brivelin.CyCore.PlugIn.MenuEntry.EntryType.CheckMenuEntry)
            {
                StateButtonTool stateButtonTool = new StateButtonTool(entry.EntryID.ToString());
                if (entry.DocumentRelated)
                {
                    stateButtonTool.SharedProps.Enabled = hasDocuments;
                }

                // An entry without an image (negative ImageIndex) shows a checkmark in menus;
                // otherwise the tool image itself shows the checked state.
                if (entry.ImageIndex < 0)
                {
                    stateButtonTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
                }
                else
                {
                    stateButtonTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                }
                if (entry.InitiallyChecked)
                {
                    stateButtonTool.Checked = true;
                }

                result = stateButtonTool;

                MainToolbarsManager.Tools.Add(result);

                entryMap.Add(new KeyValuePair<ToolBase, Brivelin.CyCore.PlugIn.MenuEntry>(result, entry));
            }
            else if (entry.MenuEntryType == Brivelin.CyCore.PlugIn.MenuEntry.EntryType.PopupMenu)
            {
                PopupMenuTool popupMenu = new PopupMenuTool(entry.EntryID.ToString());
                popupMenu.DropDownArrowStyle = DropDownArrowStyle.Standard;

                result = popupMenu;

                MainToolbarsManager.Tools.Add(result);

                // Each child is built through this same method, so it is registered with the
                // manager before the popup refers to it by key. Children that come back null, such
                // as null or unknown-type entries, are skipped.
                foreach (Brivelin.CyCore.PlugIn.MenuEntry subMenuEntry in entry.SubMenuEntries)
                {
                    ToolBase tempTool = CreatePlugInMenubarTool(subMenuEntry, imageList, entryMap);
                    if (tempTool != null)
                    {
                        popupMenu.Tools.AddTool(tempTool.Key);
                    }
                }

                // The popup's own pair is added after all of its descendants' pairs, so in
                // entryMap the children come before their popup.
                entryMap.Add(new KeyValuePair<ToolBase, Brivelin.CyCore.PlugIn.MenuEntry>(result, entry));
            }
            else
            {
                return null;
            }
            // A non-negative ImageIndex shows the image alone on toolbars; otherwise the tool
            // shows text only. The same Appearance is assigned in both cases, but without an image
            // when the index is negative.
            if (result != null)
            {
                if (entry.ImageIndex >= 0)
                {
                    appearance.Image = imageList.Images[entry.ImageIndex];
                    result.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
                }
                else
                {
                    result.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
                }
                result.SharedProps.AppearancesSmall.Appearance = appearance;

                result.SharedProps.Caption = entry.Text;
                result.SharedProps.CustomizerCaption = entry.Text;
            }

            return result;
        }

        #endregion
        #region HowTools-Toolbar methods

        /// <summary>
        /// Only the first how tool that is not hidden by default gets a check. For example, with
        /// hidden flags true, false, false the index is 1. If every tool is hidden, the index stays
        /// 0, so the first tool is still passed true. An empty list adds nothing.
        /// </summary>
        private void AddToolsHowTools(ImageList toolsImageList, Brivelin.CyCore.PlugIn.ToolsData toolData)
        {
            int indexFirstVisibleHowTool = 0;
            int howToolCount = toolData.SubOrHowTools.Count;
            for (int i = 0; i < howToolCount; ++i)
            {
                if (!toolData.SubOrHowTools[i].IsHiddenByDefault)
                {
                    indexFirstVisibleHowTool = i;
                    break;
                }
            }

            for (int i = 0; i < howToolCount; i++)
            {
                AddToolsHowTool(toolsImageList, toolData.SubOrHowTools[i], indexFirstVisibleHowTool == i);
            }
        }

        /// <summary>
        /// Creates one tool of the type given in howToolData and adds it to HowToolbar as hidden.
        /// Unknown tool types return without adding anything.
        /// </summary>
        private void AddToolsHowTool(ImageList toolsImageList,
                                     Brivelin.CyCore.PlugIn.ToolsData howToolData,
                                     bool checkHowTool)
        {
            ToolBase tempHowTool;

            Appearance appearance = new Appearance();

            if (howToolData.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.UsedToBeCheckButton)
            {
                tempHowTool = new StateButtonTool(howToolData.ToolID.ToString());
            }
            else if (howToolData.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.ButtonTool)
            {
                tempHowTool = new ButtonTool(howToolData.ToolID.ToString());
            }
            else if (howToolData.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
            {
                tempHowTool = new PopupMenuTool(howToolData.ToolID.ToString());
            }
            else
            {
                return;
            }

            // The image is read from toolsImageList at ToolImageIndex with no check for a negative
            // index, unlike the menu entries above.
            appearance.Image = toolsImageList.Images[howToolData.ToolImageIndex];
            tempHowTool.SharedProps.AppearancesSmall.Appearance = appearance;

            tempHowTool.SharedProps.Caption = howToolData.ToolName;
            tempHowTool.SharedProps.CustomizerCaption = howToolData.ToolName;

            // How tools start hidden; SetToolbaseProps shows them later.
            tempHowTool.InstanceProps.Visible = DefaultableBoolean.False;

            // Only UsedToBeCheckButton tools become StateButtonTools, so checkHowTool has no
            // effect on buttons or popups.
            if (checkHowTool && tempHowTool is StateButtonTool)
            {
                (tempHowTool as StateButtonTool).Checked = true;
            }

            try
            {
                // Maybe already added, because this Tool can be used several times in differnet plugins
                if (!MainToolbarsManager.Tools.Exists(tempHowTool.Key))
                {
                    // When the key already exists, the new tool is discarded, and the first
                    // definition registered (caption, image, group flag) stays in use. The toolbar
                    // also gets no second instance of that tool.
                    MainToolbarsManager.Tools.Add(tempHowTool);

                    // HowToolbar gets an instance that refers to the shared tool by key.
                    // FirstInGroup is set on that instance so it starts a new group on the
                    // toolbar.
                    ToolBase addedHowTool = HowToolbar.Tools.AddTool(tempHowTool.Key);
                    if (addedHowTool != null && howToolData.FirstInGroup)
                    {
                        addedHowTool.InstanceProps.IsFirstInGroup = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from the toolbar manager is shown to the user in a message box
                // instead of propagating to the caller.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Hides every tool that SetToolbaseProps recorded as shown and then empties the list.
        /// Items that are not ToolBase are skipped. Nothing happens while the list is null.
        /// </summary>
        private void ClearHowToolbar()
        {
            if (toolsVisibleInHowTB != null)
            {
                for (int i = 0; i < toolsVisibleInHowTB.Count; ++i)
                {
                    if (toolsVisibleInHowTB[i] is ToolBase tool)
                    {
                        tool.InstanceProps.Visible = DefaultableBoolean.False;
                    }
                }

                toolsVisibleInHowTB.Clear();
            }
        }

        #endregion
        #region Methods for ModificationToolbar

        private void ClearModificationToolbar()
        {
            // The loop starts at 1, so the toolbar's first tool stays as it is. All later tools
            // are hidden, not removed, so they can be shown again.
            for (int toolIndex = 1; toolIndex < ModificationToolbar.Tools.Count; toolIndex++)
            {
                ToolBase toolBase = ModificationToolbar.Tools[toolIndex];

                toolBase.InstanceProps.Visible = DefaultableBoolean.False;
            }
        }

        #endregion
        #region Some methods for toolbar managing

        /// <summary>
        /// Starts a batch update only if none is already running, and returns whether this call
        /// started it. ToolbarModified events are turned off in every case, so programmatic changes
        /// do not look like user customization.
        /// </summary>
        private bool InitializeToolbarUpdate()
        {
            bool result = false;
            if (!MainToolbarsManager.IsUpdating)
            {
                MainToolbarsManager.BeginUpdate();
                result = true;
            }

            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolbarModified, false);

            return result;
        }

        private void FinalizeToolbarUpdate(bool initializeResult)
        {
            // Events are turned back on even when this call did not start the batch update, so a
            // nested pair re-enables them before the outer pair finishes.
            MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolbarModified, true);

            // Only the call whose Initialize started the batch update ends it, so nested pairs do
            // not end an outer update early.
            if (initializeResult && MainToolbarsManager.IsUpdating)
            {
                MainToolbarsManager.EndUpdate();
            }
        }

        /// <summary>
        /// Enables and shows, or disables and hides, a How toolbar tool, and keeps
        /// toolsVisibleInHowTB in step so ClearHowToolbar can hide it later. A null tool is
        /// ignored.
        /// </summary>
        private void SetToolbaseProps(ToolBase toolbase, bool show)
        {
            if (toolbase == null)
            {
                return;
            }
            toolbase.SharedProps.Enabled = show;
            if (show)
            {
                toolbase.InstanceProps.Visible = DefaultableBoolean.True;
                toolsVisibleInHowTB.Add(toolbase);
            }
            else
            {
                toolbase.InstanceProps.Visible = DefaultableBoolean.False;
                toolsVisibleInHowTB.Remove(toolbase);
            }
        }

        #endregion
        #region Plugin - manager methods (not only for plugins)

        /// <summary>
        /// Restores the state that WriteGUIData saved. If no MDIParent category exists, only the
        /// default tabbed MDI state is applied.
        /// </summary>
        private void LoadGUIData()
        {
            CyConfigCategory category = GlobalConfig.Categories[MDIParentPath, false];
            if (category == null)
            {
                SetTabbedMdiManagerState(GlobalConfig.DefaultTabbedMdiManagerState);

                return;
            }

            // load file list
            ListTool fileList = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            // Without the MRUFiles list tool, the method returns before the toolbar layout, tabbed
            // state and IOManager paths are loaded.
            if (fileList == null || fileList.ListToolItems == null)
            {
                return;
            }

            fileList.ListToolItems.Clear();

            // Reads MRUFile:0, MRUFile:1 and so on up to MaxItemsToDisplay, and stops at the first
            // missing subcategory. For example, with MaxItemsToDisplay 4 and MRUFile:1 pointing to
            // a deleted file, entries 0, 2 and 3 are loaded.
            for (int mruFileIndex = 0; mruFileIndex < fileList.MaxItemsToDisplay; mruFileIndex++)
            {
                string categoryName = "MRUFile:" + mruFileIndex;

                CyConfigCategory subCategory = category.Categories[categoryName, false];

                if (subCategory == null)
                {
                    break;
                }

                string fileName = subCategory.GetValue<string>("Key", string.Empty);
                string text = subCategory.GetValue<string>("Text", string.Empty);

                // Entries with an empty key or text, a file that no longer exists, or a key
                // already in the list are skipped, but the loop keeps going.
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(text) || !File.Exists(fileName) ||
                    fileList.ListToolItems.Exists(fileName))
                {
                    continue;
                }

                fileList.ListToolItems.Add(fileName, text);
            }

            LoadToolbarProperties(category);

            SetTabbedMdiManagerState(category.GetValue<bool>("TabbedMdiManager", GlobalConfig.DefaultTabbedMdiManagerState));

            IOManager.LoadMRUPaths(category);
            IOManager.LoadFavPaths(category);
        }

        /// <summary>
        /// Reads Toolbar:0 up to Toolbar:99 and stops at the first missing subcategory. Each
        /// category is matched to a toolbar by its stored Key, not by its position. A key with no
        /// matching toolbar gives null, which the overload ignores.
        /// </summary>
        private void LoadToolbarProperties(CyConfigCategory category)
        {
            int toolbarIndex = 0;

            do
            {
                string categoryName = "Toolbar:" + toolbarIndex;

                CyConfigCategory toolbarCategory = category.Categories[categoryName, false];

                if (toolbarCategory == null)
                {
                    break;
                }

                try
                {
                    string toolbarKey =
                        toolbarCategory.GetValue<string>("Key", string.Empty);
                    UltraToolbar toolbar = null;

                    if (MainToolbarsManager.Toolbars.Exists(toolbarKey))
                    {
                        toolbar = MainToolbarsManager.Toolbars[toolbarKey];
                    }

                    LoadToolbarProperties(toolbar, toolbarCategory, false);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception);
                }
                finally
                {
                    // The index moves on even when a toolbar fails to load, so one bad entry does
                    // not stop the ones after it.
                    toolbarIndex++;
                }
            } while (toolbarIndex < 100);
        }

        /// <summary>
        /// Applies a saved layout to one toolbar. Missing values fall back to Point.Empty,
        /// Size.Empty, DockedPosition 0, row and column 0, and visible. alwaysVisible forces the
        /// toolbar to be shown whatever was stored.
        /// </summary>
        private static void LoadToolbarProperties(UltraToolbar toolbar, CyConfigCategory category, bool alwaysVisible)
        {
            if (toolbar == null)
            {
                return;
            }

            try
            {
                toolbar.FloatingLocation =
                    category.GetValue<Point>("FloatingLocation", Point.Empty);
                toolbar.FloatingSize = category.GetValue<Size>("FloatingSize", Size.Empty);
                toolbar.DockedPosition =
                    (DockedPosition) category.GetValue<int>("DockedPosition", 0);
                toolbar.DockedRow = category.GetValue<int>("DockedRow", 0);
                toolbar.DockedColumn = category.GetValue<int>("DockedColumn", 0);

                toolbar.Visible = alwaysVisible || category.GetValue<bool>("Visible", true);
            }
            catch (Exception exception)
            {
                // The method is static, so there is no form instance to pass to Logging.Log.
                Logging.Log(null, exception);
            }
        }

        /// <summary>
        /// Mirrors LoadGUIData and creates the MDIParent category if it is missing. Without the
        /// MRUFiles list tool, nothing at all is written.
        /// </summary>
        private void WriteGUIData()
        {
            CyConfigCategory category = GlobalConfig.Categories[MDIParentPath, true];
            if (category == null)
            {
                return;
            }

            ListTool fileList = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            if (fileList == null || fileList.ListToolItems == null)
            {
                return;
            }

            category.Options.Clear();

            int fileCounter = 0;
            // Items are written in list order as MRUFile:0, MRUFile:1 and so on, so LoadGUIData
            // rebuilds the list in the same order.
            foreach (ListToolItem item in fileList.ListToolItems)
            {
                string categoryName = "MRUFile:" + fileCounter;

                CyConfigCategory fileCategory = category.Categories[categoryName, true];

                if (fileCategory == null)
                {
                    break;
                }

                fileCategory.SetValue("Key", item.Key);
                fileCategory.SetValue("Text", item.Text);

                fileCounter++;
            }

            WriteToolbarProperties(category);

            category.SetValue("TabbedMdiManager", TabbedMdiManager.Enabled);

            IOManager.WriteMRUPaths(category);
            IOManager.WriteFavPaths(category);
        }

        /// <summary>
        /// Writes each toolbar to Toolbar:n by its position in Toolbars, including its key so
        /// loading can match by key. This is the same numbering that GetToolbarCategory uses.
        /// </summary>
        private void WriteToolbarProperties(CyConfigCategory category)
        {
            int toolbarIndex = 0;

            foreach (UltraToolbar toolbar in MainToolbarsManager.Toolbars)
            {
                try
                {
                    string categoryName = "Toolbar:" + toolbarIndex;

                    CyConfigCategory toolbarCategory = category.Categories[categoryName, true];

                    if (toolbarCategory == null)
                    {
                        continue;
                    }

                    WriteToolbarProperties(toolbar, toolbarCategory, true);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception);
                }
                finally
                {
                    // The index moves on even when a write fails, so later toolbars keep the
                    // category that matches their position.
                    toolbarIndex++;
                }
            }
        }

        /// <summary>
        /// Saves one toolbar's key, dock state and floating bounds. With writeVisibility false, any
        /// stored Visible value is left unchanged. A null toolbar or category writes nothing.
        /// </summary>
        private void WriteToolbarProperties(UltraToolbar toolbar, CyConfigCategory category, bool writeVisibility)
        {
            if (toolbar == null || category == null)
            {
                return;
            }

            try
            {
                category.SetValue("Key", toolbar.Key);

                category.SetValue("DockedPosition", (int) toolbar.DockedPosition);
                category.SetValue("DockedColumn", toolbar.DockedColumn);
                category.SetValue("DockedRow", toolbar.DockedRow);

                category.SetValue("FloatingLocation", toolbar.FloatingLocation);
                category.SetValue("FloatingSize", toolbar.FloatingSize);

                if (writeVisibility)
                {
                    category.SetValue("Visible", toolbar.Visible);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
        }

        /// <summary>
        /// Finds the toolbar's position in Toolbars and returns the matching Toolbar:n category. If
        /// the toolbar is not in the collection, the index equals the toolbar count, which names a
        /// category past the last toolbar. With createIfNotFound false, a missing category gives
        /// null.
        /// </summary>
        private CyConfigCategory GetToolbarCategory(UltraToolbar toolbar, bool createIfNotFound)
        {
            int toolbarIndex = 0;

            foreach (UltraToolbar tempToolbar in MainToolbarsManager.Toolbars)
            {
                if (ReferenceEquals(tempToolbar, toolbar))
                {
                    break;
                }

                toolbarIndex++;
            }

            try
            {
                CyConfigCategory mdiParentCategory =
                    GlobalConfig.Categories[MDIParentPath, createIfNotFound];

                if (mdiParentCategory == null)
                {
                    return null;
                }

                string categoryName = "Toolbar:" + toolbarIndex;

                return mdiParentCategory.Categories[categoryName, createIfNotFound];
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }

            return null;
        }

        /// <summary>
        /// Sets the tabbed MDI manager and keeps the TabbedMDI state button's check in step with
        /// it, if that button exists.
        /// </summary>
        private void SetTabbedMdiManagerState(bool enabledState)
        {
            TabbedMdiManager.Enabled = enabledState;

            Infragistics.Win.UltraWinToolbars.StateButtonTool tool =
                MainToolbarsManager.Tools["TabbedMDI"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;

            if (tool != null)
            {
                tool.Checked = TabbedMdiManager.Enabled;
            }
        }

        /// <summary>
        /// Adds a checkable ViewToolbars menu item for every toolbar except MainMenubar. Each
        /// item's key is "ToolbarMenu" plus the toolbar key, and each item is checked according to
        /// the toolbar's visibility at creation time.
        /// </summary>
        private void CreateToolbarsVisibilityMenu()
        {
            PopupMenuTool tool =
                MainToolbarsManager.Tools["ViewToolbars"] as PopupMenuTool;

            if (tool == null)
            {
                return;
            }

            foreach (UltraToolbar toolbar in MainToolbarsManager.Toolbars)
            {
                if (toolbar.Key == "MainMenubar")
                {
                    continue;
                }

                StateButtonTool button = new StateButtonTool("ToolbarMenu" + toolbar.Key)
                                         {
                                             Checked = toolbar.Visible,
                                             MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark
                                         };

                button.SharedProps.Caption = toolbar.Text;
                // The toolbar key is stored in both the instance Tag and the shared Tag, so it can
                // be read from either one to find the toolbar.
                button.InstanceProps.Tag = toolbar.Key;
                button.Tag = toolbar.Key;

                MainToolbarsManager.Tools.Add(button);
                tool.Tools.Add(button);
            }
        }

        /// <summary>
        /// Returns the tool with the given key only if it exists and is a StateButtonTool. A null
        /// collection, a missing key or a tool of another type gives null. The lookup goes through
        /// IndexOf, so a missing key never reaches GetItem.
        /// </summary>
        private static StateButtonTool GetStateButtonTool(ToolsCollectionBase tools, string key)
        {
            if (tools == null)
            {
                return null;
            }

            int index = tools.IndexOf(key);

            if (index >= 0)
            {
                return tools.GetItem(index) as StateButtonTool;
            }

            return null;
        }

        #endregion
    }
}
