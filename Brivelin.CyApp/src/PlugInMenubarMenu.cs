using System;
using System.Collections.Generic;
using Brivelin.CyCore.PlugIn;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.CyApp
{
    /// <summary>
    /// A plug-in's menu on the plug-in menu bar: its ID, its popup tool and the tools of its
    /// entries mapped to the entries.
    /// </summary>
    internal class PlugInMenubarMenu
    {
        internal readonly Guid menuID;
        internal readonly string text;
        internal readonly ToolBase tool;
        internal readonly ToolMenuEntryMap toolMenuEntryMap = new ToolMenuEntryMap();

        internal PlugInMenubarMenu(Guid menuID, string text, ToolBase tool)
        {
            this.menuID = menuID;
            this.text = text;
            this.tool = tool;
        }

        /// <summary>
        /// The entry of the given tool, matched by key, or null.
        /// </summary>
        internal MenuEntry FindTool(ToolBase entryTool)
        {
            foreach (KeyValuePair<ToolBase, MenuEntry> p in toolMenuEntryMap)
            {
                if (p.Key.Key == entryTool.Key)
                    return p.Value;
            }
            return null;
        }
    }

    internal class PlugInMenubarMenuList : List<PlugInMenubarMenu>
    {
    }

    internal class ToolMenuEntryMap : List<KeyValuePair<ToolBase, MenuEntry>>
    {
    }

    internal class ModificationCategoryToolsMap : List<KeyValuePair<ToolBase, ToolsToolsDataMap>>
    {
    }

    internal class ToolsToolsDataMap : List<KeyValuePair<ToolBase, ToolsData>>
    {
    }

    internal class KeyToolsDataMap : List<KeyValuePair<string, ToolsData>>
    {
    }
}
