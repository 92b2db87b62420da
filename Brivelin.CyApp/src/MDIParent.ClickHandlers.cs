/*
 * Routes clicks on toolbar and menu tools in the MDI parent to the code that should act on them.
 * Each Handle method checks whether the clicked tool belongs to its own area: the Modification
 * toolbar, the plug-in menubar, toolbar visibility items, plug-in entries under the standard
 * menus, the Language menu, or toolbar extensions. A method returns true when it treats the click
 * as consumed and false otherwise, so a caller can offer the tool to the next handler. They share
 * the form's tool maps and plug-in entry collections, and each passes the active MDI child, cast
 * to IView, to any callback it invokes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Win32;


namespace Brivelin.CyApp
{
    public partial class MDIParent : System.Windows.Forms.Form
    {
        #region Handle Case Toolbar

        /// <summary>
        /// Handles tools on the "Modification" toolbar, whether they sit on the toolbar directly or
        /// in its menus. Picking a category from the "ModificationCategories" popup changes the
        /// category tool's look and shows that category's tools. Any other tool is resolved through
        /// the currently checked category and dispatched by mouse button. Clicks that only select,
        /// or that find no checked category or no map, return true. The path that dispatches to a
        /// handler ends at the final return false.
        /// </summary>
        private bool HandleModificationToolbarClick(ToolBase eventTool, MouseButtons button)
        {
            if (eventTool == null)
            {
                return false;
            }
            
            UltraToolbar parentToolbar = null;

            IView activeView = ActiveMdiChild as IView;

            if (eventTool.OwnerIsToolbar)
            {
                parentToolbar = eventTool.Owner as UltraToolbar;
            }
            else if (eventTool.OwnerIsMenu)
            {
                // Climbs the owner chain while the owner is a menu, stopping at the top-level tool
                // whose owner is a toolbar. Example: a button inside a submenu of a popup on the
                // toolbar moves to the submenu, then to the popup. The popup's Owner is the
                // toolbar, so the loop stops there.
                ToolBase parentTool = eventTool;

                while (parentTool != null && (parentTool.Owner != null && parentTool.OwnerIsMenu))
                {
                    parentTool = parentTool.Owner as ToolBase;
                }

                if (parentTool != null)
                {
                    parentToolbar = parentTool.Owner as UltraToolbar;
                }
            }
            else
            {
                return false;
            }

            if (parentToolbar == null)
            {
                return false;
            }

            // Toolbars are identified by key string, so any toolbar whose key is not exactly
            // "Modification" is left for other handlers.
            if (parentToolbar.Key != "Modification")
            {
                return false;
            }

            // Sub Popup Menu
            if (eventTool.Key == "ModificationCategories")
            {
                // Clicking the category popup itself only opens it, so it is consumed with no
                // further action.
                return true;
            }

            // Sub Popup Menu Item or Popup Menu Item in Combo Box
            if (eventTool.OwnerIsMenu && ((ToolBase)eventTool.Owner).Key == "ModificationCategories")
            {
                // Change Appearance
                ((ToolBase)ModificationCategoryTool).SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;

                ((ToolBase)ModificationCategoryTool).SharedProps.Caption = eventTool.SharedProps.Caption;

                // Once the category tool shows the chosen item's image and caption, the chosen
                // item is looked up in modificationCategoryToolsMap. The match is on the Key
                // string, not on the ToolBase reference, so a different instance with the same key
                // still matches.
                ToolsToolsDataMap toolsToolsDataMap = null;

                foreach (KeyValuePair<ToolBase, ToolsToolsDataMap> kvp in modificationCategoryToolsMap)
                {
                    if (kvp.Key.Key == eventTool.Key)
                    {
                        toolsToolsDataMap = kvp.Value;
                        break;
                    }
                }

                if (toolsToolsDataMap != null)
                {
                    // Each tool listed for the category is looked up on ModificationToolbar by key
                    // and made visible. Keys absent from the toolbar are skipped. This loop only
                    // ever sets Visible to true.
                    foreach (KeyValuePair<ToolBase, ToolsData> toolsToolsData in toolsToolsDataMap)
                    {
                        ToolBase targetTool = this.ModificationToolbar.Tools[toolsToolsData.Key.Key];
                        
                        if (targetTool != null)
                        {
                            targetTool.InstanceProps.Visible = DefaultableBoolean.True;
                        }                        
                    }
                }

                return true;
            }

            // Get Checked Item in Popup Menu of ModificationCategory Tool
            StateButtonTool checkedTool = null;

            // The first checked StateButtonTool in the category popup decides which category's map
            // applies to the clicked tool.
            foreach (ToolBase tool in ModificationCategoryTool.Tools)
            {
                if (tool is StateButtonTool && ((StateButtonTool)tool).Checked)
                {
                    checkedTool = (StateButtonTool)tool;
                    break;
                }
            }

            // Checked Item Not Found
            if (checkedTool == null)
            {
                return true;
            }

            // Get ToolsData
            ToolsToolsDataMap checkedToolsDataMap = null;

            foreach (KeyValuePair<ToolBase, ToolsToolsDataMap> kvp in modificationCategoryToolsMap)
            {
                if (kvp.Key.Key == checkedTool.Key)
                {
                    checkedToolsDataMap = kvp.Value;
                    break;
                }
            }

            // ToolsData Not Found
            if (checkedToolsDataMap == null)
            {
                return true;
            }

            // Get Target ToolData
            ToolsData toolsData = null;

            // No window GUID is resolved here, so the handlers always receive Guid.Empty.
            System.Guid winGUID = System.Guid.Empty;

            foreach (KeyValuePair<ToolBase, ToolsData> kvp in checkedToolsDataMap)
            {
                if (kvp.Key.Key == eventTool.Key)
                {
                    toolsData = kvp.Value;
                    break;
                }
            }

            // Get ClickHandler based on mouse button
            if (toolsData != null)
            {
                // A left click invokes ToolClickHandler. A right click invokes
                // ToolRightClickHandler, or falls back to CallDefaultRightClickHandler when none
                // is set. Any other button does nothing.
                if (button == MouseButtons.Left)
                {
                    if (toolsData.ToolClickHandler != null)
                    {
                        CallToolClickHandler(toolsData.ToolClickHandler, activeView, winGUID, null, toolsData);
                    }
                }
                else if (button == MouseButtons.Right)
                {
                    if (toolsData.ToolRightClickHandler != null)
                    {
                        CallToolClickHandler(toolsData.ToolRightClickHandler, activeView, winGUID, null, toolsData);
                    }
                    else
                    {
                        CallDefaultRightClickHandler(toolsData, null);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Handles tools on PlugInMenubar. A top-level tool there is consumed without invoking
        /// anything. A nested item is traced up to its top-level popup, whose Key must equal a
        /// plug-in menu's menuID.ToString(). The entry that FindTool returns is then invoked. The
        /// method returns true only when a handler was actually called.
        /// </summary>
        private bool HandlePlugInMenubarClick(ToolBase eventTool)
        {
            // The menu item given was invalid.
            if (eventTool == null)
            {
                return false;
            }

            // Check if this is the PlugInMenubar
            UltraToolbar parentToolbar = null;

            // Top-Level Menu
            if (eventTool.OwnerIsToolbar)
            {
                parentToolbar = eventTool.Owner as UltraToolbar;

                if ((parentToolbar == PlugInMenubar))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Find the first parent menu of the menu item and that's its parent toolbar
            if (eventTool.OwnerIsMenu)
            {
                ToolBase parentTool = eventTool;

                while (parentTool != null && (parentTool.Owner != null && parentTool.OwnerIsMenu))
                {
                    parentTool = parentTool.Owner as ToolBase;
                }

                if (parentTool != null)
                {
                    parentToolbar = parentTool.Owner as UltraToolbar;
                }

                // If the climb ends at a null tool, parentToolbar stays null. That is not equal to
                // PlugInMenubar, so the method returns false here.
                if ((parentToolbar != PlugInMenubar))
                {
                    return false;
                }

                // START:  Handle PlugIn Menubar Item(tool)
                PopupMenuTool eventMenu = parentTool as PopupMenuTool;

                if (eventMenu == null)
                {
                    return false;
                }
                else
                {
                    foreach (PlugInMenubarMenu plugInMenubarMenu in this.plugInMenubarMenus)
                    {
                        if (plugInMenubarMenu != null && plugInMenubarMenu.menuID.ToString() == eventMenu.Key)
                        {
                            MenuEntry targetEntry = plugInMenubarMenu.FindTool(eventTool);

                            if (targetEntry != null)
                            {
                                if (targetEntry.ClickHandler != null)
                                {
                                    IView activeView = ActiveMdiChild as IView;
                                    // Ordinary buttons have no checked state, so handlers receive
                                    // false for them. A StateButtonTool passes its Checked value
                                    // as it stands after the click.
                                    bool toolChecked = false;

                                    if (eventTool is StateButtonTool)
                                    {
                                        toolChecked = ((StateButtonTool)eventTool).Checked;
                                    }

                                    (targetEntry.ClickHandler).Invoke(activeView, targetEntry.EntryID, toolChecked);

                                    return true;
                                }
                            }
                        }
                    }

                }
                // END:  PlugIn Menubar Item(tool)             
            }

            return false;
        }

        /// <summary>
        /// eventTool is dereferenced without a null check, so callers must pass a non-null tool.
        /// Show All and Hide All change every toolbar except MainMenubar. Individual "ToolbarMenu…"
        /// state buttons toggle one toolbar. Each change is persisted through GetToolbarCategory
        /// and WriteToolbarProperties.
        /// </summary>
        private bool HandleToolBarVisibilityClick(ToolBase eventTool)
        {
            if (eventTool.Key == "ShowAllToolbars" || eventTool.Key == "HideAllToolbars")
            {
                foreach (UltraToolbar loopToolbar in this.MainToolbarsManager.Toolbars)
                {
                    if (!(loopToolbar.Key == "MainMenubar"))
                    {
                        loopToolbar.Visible = (eventTool.Key == "ShowAllToolbars" ? true : false);

                        // Save Toobar State
                        CyConfigCategory toolbarCategory = this.GetToolbarCategory(loopToolbar, true);

                        // The state is written per toolbar inside the loop, so every toolbar whose
                        // visibility changed has its new state saved.
                        this.WriteToolbarProperties(loopToolbar, toolbarCategory, true);
                    }
                }

                return true;
            }

            if (eventTool.Key.StartsWith("ToolbarMenu"))
            {
                StateButtonTool t = eventTool as StateButtonTool;

                if (t == null)
                {
                    return false;
                }

                // The target toolbar key comes from removing the prefix. For example,
                // "ToolbarMenuStandard" becomes "Standard". Replace removes every occurrence of
                // the text, not just the leading one.
                string targetToolbarKey = t.Key.Replace("ToolbarMenu", string.Empty);

                UltraToolbar targetToolbar = null;

                // Exists is checked before the indexer, so an unknown key returns false instead of
                // reaching the lookup.
                if (this.MainToolbarsManager.Toolbars.Exists(targetToolbarKey))
                {
                    targetToolbar = this.MainToolbarsManager.Toolbars[targetToolbarKey];

                }

                if (targetToolbar == null)
                {
                    return false;
                }

                // The toolbar follows the button's Checked state as it is when the click is
                // handled.
                targetToolbar.Visible = t.Checked;

                // Save Toobar State
                CyConfigCategory toolbarCategory = this.GetToolbarCategory(targetToolbar, true);

                this.WriteToolbarProperties(targetToolbar, toolbarCategory, true);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles plug-in entries placed under the standard menus. The root menu is found by
        /// following OwningMenu to the top. Its key chooses which entry collection is searched for
        /// the clicked tool's key. A root menu with any other key leaves loopPlugInMenu null, and
        /// the method returns false.
        /// </summary>
        private bool HandlePlugInMenuClick(ToolBase eventTool)
        {
            if (eventTool == null)
            {
                return false;
            }

            string toolKey = eventTool.Key;

            if (toolKey == null || toolKey == String.Empty)
            {
                return false;
            }

            PopupMenuTool parentMenuTool = eventTool.OwningMenu;

            // Walks up through nested submenus so that an entry several levels deep is still
            // classified by its top-level menu.
            while (parentMenuTool != null && parentMenuTool.OwningMenu != null)
            {
                parentMenuTool = parentMenuTool.OwningMenu;
            }

            if (parentMenuTool != null)
            {
                PlugInMenuEntry loopPlugInMenu = null;

                if (parentMenuTool.Key == "OutputMenu")
                {
                    // Output Menu(File -> Output)
                    if ((this.outputMenuEntries == null))
                    {
                        return false;
                    }

                    loopPlugInMenu = this.outputMenuEntries.GetByKey(toolKey) as PlugInMenuEntry;
                }
                else if (parentMenuTool.Key == "HelpMenu")
                {
                    // Help menu(Help)
                    if ((this.helpMenuEntries == null))
                    {
                        return false;
                    }

                    loopPlugInMenu = this.helpMenuEntries.GetByKey(toolKey) as PlugInMenuEntry;
                }
                else if (parentMenuTool.Key == "FileMenu")
                {
                    // File menu(File)
                    if ((this.fileMenuEntries == null))
                    {
                        return false;
                    }

                    loopPlugInMenu = this.fileMenuEntries.GetByKey(toolKey) as PlugInMenuEntry;
                }
                else if (parentMenuTool.Key == "ViewMenu")
                {
                    // View menu(View)
                    if ((this.viewMenuEntries == null))
                    {
                        return false;
                    }

                    loopPlugInMenu = this.viewMenuEntries.GetByKey(toolKey) as PlugInMenuEntry;
                }
                else if (parentMenuTool.Key == "Settings")
                {
                    // Settings menu(Settings)
                    if ((this.settingsMenuEntries == null))
                    {
                        return false;
                    }

                    loopPlugInMenu = this.settingsMenuEntries.GetByKey(toolKey) as PlugInMenuEntry;
                }

                if (loopPlugInMenu != null && loopPlugInMenu.EventHandler != null)
                {
                    // Exceptions thrown by the plug-in handler are caught, shown in a message box
                    // and logged. The method still returns true, because the click belonged to a
                    // plug-in entry either way.
                    try
                    {
                        loopPlugInMenu.EventHandler.Invoke(ActiveMdiChild as IView, loopPlugInMenu.Key);
                    }
                    catch (Exception eX)
                    {
                        // If the entry has no plug-in or the plug-in has no name, the localized
                        // "strUnknown" text is used as the name.
                        string plugInName = ResourceHelper.GetString("strUnknown");

                        if (loopPlugInMenu.PlugIn != null && loopPlugInMenu.PlugIn.Name != null)
                        {
                            plugInName = loopPlugInMenu.PlugIn.Name;
                        }

                        string exceptionMessageTitle = ResourceHelper.GetString("strPlugInExceptionTitle");
                        // The format arguments are, in order, the plug-in name, the exception
                        // message and the stack trace.
                        string exceptionMessage = string.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), plugInName, eX.Message, eX.StackTrace);

                        MessageBox.Show(exceptionMessage, exceptionMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        Logging.Log(this, exceptionMessage, LoggingType.Error);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles items in the "Language" popup, whose Tag holds the key of the currently checked
        /// language item. Tag must be non-null, because ToString is called on it. Each item's key
        /// must be a valid culture name, because it is passed to CultureInfo.
        /// </summary>
        private bool HandleLanguageItemClick(StateButtonTool eventTool)
        {
            if (eventTool == null)
            {
                return false;
            }

            PopupMenuTool languageTool = this.MainToolbarsManager.Tools["Language"] as PopupMenuTool;

            if (languageTool == null || !languageTool.Tools.Exists(eventTool.Key))
            {
                return false;
            }

            CultureInfo currentLanguage = new CultureInfo(eventTool.Key);

            // The culture's normalized Name is stored in the "Language" registry value. This
            // happens before the menu is updated.
            RegistryAccess.SetStringRegistryValue("Language", currentLanguage.Name);

            // The previously checked item is found through the key kept in Tag. It is unchecked
            // before the new item is checked and recorded in Tag, so only one item stays checked.
            StateButtonTool beforeCheckedItem = languageTool.Tools[languageTool.Tag.ToString()] as StateButtonTool;

            if (beforeCheckedItem != null)
            {
                beforeCheckedItem.Checked = false;
            }

            eventTool.Checked = true;
            languageTool.Tag = eventTool.Key;

            // The restart notice appears only when a previous item was found and its key differs
            // from the new one. Re-selecting the current language gives no message. Afterwards the
            // current thread's UI culture is switched to the chosen key.
            if (beforeCheckedItem != null && eventTool.Key != beforeCheckedItem.Key)
            {
                MessageBox.Show(ResourceHelper.GetString("strRestartNeeded"), Brivelin.CyUtil.VersionResources.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Set Execution Thread UICulture
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(eventTool.Key);

            return true;
        }

        /// <summary>
        /// Handles extension tools listed in toolbarExtensionToolsMap by searching for the clicked
        /// tool's key. An entry counts as a match only if its ToolID string equals that same key. A
        /// match returns true even when no handler exists for the button used.
        /// </summary>
        private bool HandleToolbarExtensionClick(ToolBase eventTool, MouseButtons button)
        {
            if (eventTool == null)
            {
                return false;
            }

            // Extension ToolbarMenuItem
            ToolsData toolsData = null;

            foreach (KeyValuePair<string, ToolsData> kvp in toolbarExtensionToolsMap)
            {
                if (kvp.Key != null && kvp.Key == eventTool.Key)
                {
                    toolsData = kvp.Value;
                    break;
                }
            }

            if (toolsData != null)
            {
                // Tool ID Match Check
                if (eventTool.Key == toolsData.ToolID.ToString())
                {
                    IView currentView = this.ActiveMdiChild as IView;

                    if (button == MouseButtons.Left && toolsData.ToolClickHandler != null)
                    {
                        // Extension handlers take only the view and a GUID, and the GUID passed is
                        // always Guid.Empty.
                        toolsData.ToolClickHandler.Invoke(currentView, System.Guid.Empty);
                    }
                    else if (button == MouseButtons.Right && toolsData.ToolRightClickHandler != null)
                    {
                        toolsData.ToolRightClickHandler.Invoke(currentView, System.Guid.Empty);
                    }

                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
