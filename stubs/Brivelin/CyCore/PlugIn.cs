// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the data plug-ins hand the main window (tool
// categories, tools, menu entries, toolbar tools, toolbox items, temporary How buttons). Written
// for this project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>
    /// A button a plug-in puts on the How toolbar for a while.
    /// </summary>
    public enum ButtonType
    {
        Button,
        StateButton,
        Menu
    }

    public delegate void ButtonClickEventHandler(Guid buttonGuid, object data);

    public class ButtonDescriptor
    {
        public ButtonType ButtonType { get; set; }

        public Guid ButtonGuid { get; set; }

        public Image ButtonImage { get; set; }

        public string ToolTip { get; set; }

        public ButtonClickEventHandler ClickHandler { get; set; }
    }
}

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>
    /// A tool was clicked with the left button; parentToolID: the tool it belongs to (or empty).
    /// </summary>
    public delegate void ToolClickEventHandler(IView view, Guid parentToolID);

    /// <summary>
    /// A tool was clicked with the right button.
    /// </summary>
    public delegate void ToolRightClickEventHandler(IView view, Guid parentToolID);

    /// <summary>
    /// A plug-in menu entry was clicked (entryKey: its key).
    /// </summary>
    public delegate void PlugInMenuEventHandler(IView view, string entryKey);

    /// <summary>
    /// A plug-in menu bar entry was clicked (isChecked: a check entry's state after the click).
    /// </summary>
    public delegate void MenuEntryClickEventHandler(IView view, Guid entryID, bool isChecked);

    /// <summary>
    /// A loaded plug-in.
    /// </summary>
    public class PlugInBase
    {
        public string Name { get; set; }

        /// <summary>
        /// Whether its licence has expired.
        /// </summary>
        public bool IsExpired { get; set; }
    }

    /// <summary>
    /// A tool of a plug-in. The names of each kind of tool are the same value (the plug-in
    /// interfaces grew them over time): Button = ButtonTool; StateButton = StateButtonTool =
    /// UsedToBeCheckButton; Menu = ComboButton = PopupMenu = PopupMenuTool.
    /// </summary>
    public class ToolsData
    {
        public enum TypeOfTool
        {
            Button = 0,
            ButtonTool = Button,
            StateButton = 1,
            StateButtonTool = StateButton,
            UsedToBeCheckButton = StateButton,
            Menu = 2,
            ComboButton = Menu,
            PopupMenu = Menu,
            PopupMenuTool = Menu
        }

        public enum ToolStyle
        {
            ImageOnly,
            ImageAndText
        }

        public Guid ToolID { get; set; }

        public string ToolName { get; set; }

        public int ToolImageIndex { get; set; }

        public TypeOfTool ToolType { get; set; }

        /// <summary>
        /// The tools of a menu tool or the How tools of a tool, or null.
        /// </summary>
        public ToolsDataList SubOrHowTools { get; set; }

        public bool FirstInGroup { get; set; }

        public bool IsHiddenByDefault { get; set; }

        public ToolStyle DisplayStyle { get; set; }

        public ToolClickEventHandler ToolClickHandler { get; set; }

        public ToolRightClickEventHandler ToolRightClickHandler { get; set; }

        /// <summary>
        /// The last call the main window handed the tool (EnsureObjectVisibility,
        /// DefaultRightClickHandler), or null.
        /// </summary>
        public CommandCall LastCall { get; private set; }

        /// <summary>
        /// Takes the name, image, type, style, flags and handlers of another tool's data.
        /// </summary>
        public void UpdateToolsData(ToolsData other)
        {
            ToolName = other.ToolName;
            ToolImageIndex = other.ToolImageIndex;
            ToolType = other.ToolType;
            FirstInGroup = other.FirstInGroup;
            IsHiddenByDefault = other.IsHiddenByDefault;
            DisplayStyle = other.DisplayStyle;
            ToolClickHandler = other.ToolClickHandler;
            ToolRightClickHandler = other.ToolRightClickHandler;
        }

        public void EnsureObjectVisibility(IView view)
        {
            LastCall = new CommandCall("EnsureObjectVisibility", view);
        }

        public void DefaultRightClickHandler()
        {
            LastCall = new CommandCall("DefaultRightClickHandler");
        }
    }

    public class ToolsDataList : List<ToolsData>
    {
        public ToolsDataList()
        {
        }

        public ToolsDataList(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// The tool with that id, or null.
        /// </summary>
        public ToolsData this[Guid toolID]
        {
            get { return Find(t => t != null && t.ToolID == toolID); }
        }
    }

    /// <summary>
    /// A plug-in's tool category with its tools.
    /// </summary>
    public class CategoryToolsData
    {
        public Guid CategoryID { get; set; }

        public string CategoryName { get; set; }

        public int CategoryImageIndex { get; set; }

        public ImageList CategoryAndToolsImageList { get; set; }

        public ToolsDataList CategoryTools { get; set; }

        /// <summary>
        /// Whether the category needs an open document.
        /// </summary>
        public bool DocumentRelated { get; set; }

        public ToolClickEventHandler CategoryToolClickHandler { get; set; }

        public ToolRightClickEventHandler CategoryToolRightClickHandler { get; set; }

        public PlugInBase CategoryPlugIn { get; set; }
    }

    /// <summary>
    /// A pane for the toolbox (the main window's dock area).
    /// </summary>
    public class ToolboxItemData
    {
        public string Key { get; set; }

        public string Text { get; set; }

        public Control Control { get; set; }

        public Image Image { get; set; }
    }

    public enum MenuCategories
    {
        File,
        View,
        Settings,
        Output,
        Help
    }

    public enum SubMenuCategories
    {
        FileFile,
        FileImport,
        ViewView,
        ViewToolTips,
        SettingsSettings,
        OutputLists,
        OutputRoomBook,
        OutputDrawing2DFormats,
        Output3DFormats,
        OutputBatch,
        OutputCNC,
        HelpHelp,
        HelpPluginHelp
    }

    /// <summary>
    /// When a menu entry is enabled: with a document, or always.
    /// </summary>
    public enum MenuEntryActivation
    {
        WithDocument,
        Always
    }

    /// <summary>
    /// A plug-in's entry in one of the main menus.
    /// </summary>
    public class PlugInMenuEntry
    {
        public PlugInMenuEntry()
        {
            EntryIndex = -1;
            ImageIndex = -1;
        }

        public string Name { get; set; }

        public string Key { get; set; }

        public PlugInMenuEventHandler EventHandler { get; set; }

        public MenuCategories Category { get; set; }

        public SubMenuCategories SubCategory { get; set; }

        /// <summary>
        /// The position in the menu; -1: at the end.
        /// </summary>
        public int EntryIndex { get; set; }

        public bool IsCheckable { get; set; }

        /// <summary>
        /// The image in the main window's plug-in menu images; -1: none.
        /// </summary>
        public int ImageIndex { get; set; }

        public MenuEntryActivation Activate { get; set; }

        public PlugInBase PlugIn { get; set; }
    }

    /// <summary>
    /// An entry of a plug-in's own menu on the plug-in menu bar.
    /// </summary>
    public class MenuEntry
    {
        public enum EntryType
        {
            NormalMenuEntry,
            CheckMenuEntry,
            PopupMenu
        }

        public MenuEntry()
        {
            ImageIndex = -1;
            SubMenuEntries = new MenuEntryList();
        }

        public Guid EntryID { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The image in the entries' image list; -1: none.
        /// </summary>
        public int ImageIndex { get; set; }

        public EntryType MenuEntryType { get; set; }

        public bool DocumentRelated { get; set; }

        public bool InitiallyChecked { get; set; }

        public MenuEntryList SubMenuEntries { get; set; }

        public bool FirstInGroup { get; set; }

        public MenuEntryClickEventHandler ClickHandler { get; set; }
    }

    public class MenuEntryList : List<MenuEntry>
    {
    }

    /// <summary>
    /// Tools a plug-in adds to one of the application's toolbars.
    /// </summary>
    public class ToolbarToolsData
    {
        public ToolsDataList ToolbarTools { get; set; }

        public ImageList ToolbarToolsImageList { get; set; }

        public ApplicationToolbars ApplicationToolbar { get; set; }
    }
}
