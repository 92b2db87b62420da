// Working replacement for Infragistics.Win.UltraWinToolbars (UltraToolbarsManager, UltraToolbar, the
// toolbar events and enums), written on plain WinForms for this project; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum ToolbarEventIds
    {
        ToolClick,
        ToolValueChanged,
        ToolbarModified
    }

    public enum ToolbarChangeType
    {
        Reset,
        ToolAdded,
        ToolRemove,
        ToolRemoved,
        VisibilityChanged,
        ToolMoved
    }

    public enum ToolbarStyle
    {
        Default,
        OfficeXP
    }

    [Flags]
    public enum RuntimeCustomizationOptions
    {
        None = 0,
        AllowImageEditing = 1
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool)
        {
            ListToolItem = listToolItem;
        }

        /// <summary>The clicked entry when the tool is a ListTool, else null.</summary>
        public ListToolItem ListToolItem { get; }
    }

    /// <summary>Raised on a right click on a toolbar or tool, before the toolbar list is shown.</summary>
    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
    }

    public class ToolbarModifiedEventArgs : EventArgs
    {
        public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType toolbarChangeType)
        {
            Toolbar = toolbar;
            ToolbarChangeType = toolbarChangeType;
        }

        public UltraToolbar Toolbar { get; }

        public ToolbarChangeType ToolbarChangeType { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);

    /// <summary>Turns single manager events off and on.</summary>
    public class ToolbarsEventManager
    {
        private readonly HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();

        internal ToolbarsEventManager()
        {
        }

        public void SetEnabled(ToolbarEventIds eventId, bool enabled)
        {
            if (enabled)
                disabled.Remove(eventId);
            else
                disabled.Add(eventId);
        }

        public bool IsEnabled(ToolbarEventIds eventId)
        {
            return !disabled.Contains(eventId);
        }
    }

    public class ToolbarSettings
    {
        internal ToolbarSettings()
        {
        }

        /// <summary>Kept only; toolbars cannot be customized here.</summary>
        public DefaultableBoolean AllowCustomize { get; set; }
    }

    /// <summary>A toolbar; the one with IsMainMenuBar becomes the form's MenuStrip.</summary>
    public class UltraToolbar
    {
        private string text = string.Empty;
        private bool visible = true;
        private int dockedColumn;
        private int dockedRow;
        private DockedPosition dockedPosition = DockedPosition.Top;
        private bool isMainMenuBar;
        private bool showInToolbarList = true;

        public UltraToolbar(string key)
        {
            Key = key ?? string.Empty;
            Tools = new ToolsCollection(this);
        }

        public string Key { get; }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; Changed(); }
        }

        /// <summary>Raises ToolbarModified (VisibilityChanged) when the value changes.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                Manager?.OnToolbarModified(this, ToolbarChangeType.VisibilityChanged);
                Changed();
            }
        }

        public int DockedColumn
        {
            get { return dockedColumn; }
            set { dockedColumn = value; Changed(); }
        }

        public int DockedRow
        {
            get { return dockedRow; }
            set { dockedRow = value; Changed(); }
        }

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set { dockedPosition = value; Changed(); }
        }

        /// <summary>Kept only; toolbars do not float here.</summary>
        public Point FloatingLocation { get; set; }

        /// <summary>Kept only; toolbars do not float here.</summary>
        public Size FloatingSize { get; set; }

        public bool IsMainMenuBar
        {
            get { return isMainMenuBar; }
            set { isMainMenuBar = value; Changed(); }
        }

        /// <summary>Whether the toolbar is offered in the toolbar list (right click on a toolbar).</summary>
        public bool ShowInToolbarList
        {
            get { return showInToolbarList; }
            set { showInToolbarList = value; }
        }

        public ToolsCollection Tools { get; }

        /// <summary>The same collection as Tools.</summary>
        public ToolsCollection NonInheritedTools
        {
            get { return Tools; }
        }

        internal UltraToolbarsManager Manager { get; set; }

        private void Changed()
        {
            Manager?.RequestRefresh();
        }
    }

    public class UltraToolbarsCollection : IEnumerable<UltraToolbar>
    {
        private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
        private readonly UltraToolbarsManager manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        /// <summary>The toolbar with the key (case-insensitive), or null.</summary>
        public UltraToolbar this[string key]
        {
            get { return toolbars.Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public void AddRange(UltraToolbar[] toolbarsToAdd)
        {
            foreach (UltraToolbar toolbar in toolbarsToAdd)
            {
                toolbar.Manager = manager;
                toolbars.Add(toolbar);
            }
            manager.RequestRefresh();
        }

        public IEnumerator<UltraToolbar> GetEnumerator()
        {
            return new List<UltraToolbar>(toolbars).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Shows its toolbars on DockWithinContainer: the main menu bar as the form's MenuStrip, the
    /// other toolbars as ToolStrips in the UltraToolbarsDockArea of their DockedPosition. Changes
    /// to tools and toolbars are shown on the next pass of the message loop.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private Control dockWithinContainer;
        private ImageList imageListSmall;
        private bool initializing;
        private int updateCount;
        private bool raisingToolClick;
        private ToolbarsUI ui;

        public UltraToolbarsManager(IContainer container)
        {
            container?.Add(this);
            Tools = new RootToolsCollection(this);
            Toolbars = new UltraToolbarsCollection(this);
            OptionSets = new OptionSetsCollection();
            ToolbarSettings = new ToolbarSettings();
            EventManager = new ToolbarsEventManager();
        }

        public event ToolClickEventHandler ToolClick;

        /// <summary>Never raised by this replacement, so handlers are not kept.</summary>
        public event ToolEventHandler ToolDoubleClick
        {
            add { }
            remove { }
        }

        public event ToolEventHandler ToolValueChanged;

        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

        public event ToolbarModifiedEventHandler ToolbarModified;

        public int DesignerFlags { get; set; }

        /// <summary>The form (or control) the toolbars are shown on.</summary>
        public Control DockWithinContainer
        {
            get { return dockWithinContainer; }
            set
            {
                dockWithinContainer = value;
                if (!initializing)
                    Attach();
            }
        }

        public Type DockWithinContainerBaseType { get; set; }

        /// <summary>The images that an Appearance.Image index or key refers to.</summary>
        public ImageList ImageListSmall
        {
            get { return imageListSmall; }
            set { imageListSmall = value; ui?.ClearImageCache(); RequestRefresh(); }
        }

        public OptionSetsCollection OptionSets { get; }

        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }

        public int ShowFullMenusDelay { get; set; }

        public ToolbarSettings ToolbarSettings { get; }

        public ToolbarStyle Style { get; set; }

        public ToolbarsEventManager EventManager { get; }

        public UltraToolbarsCollection Toolbars { get; }

        public RootToolsCollection Tools { get; }

        /// <summary>The tool last clicked, right clicked or changed.</summary>
        public ToolBase ActiveTool { get; set; }

        public bool IsUpdating
        {
            get { return updateCount > 0; }
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            if (updateCount == 0)
                ui?.FlushIfPending();
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Attach();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ui != null)
            {
                ui.Dispose();
                ui = null;
            }
            base.Dispose(disposing);
        }

        private void Attach()
        {
            if (ui != null && ui.Container != dockWithinContainer)
            {
                ui.Dispose();
                ui = null;
            }
            if (ui == null && dockWithinContainer != null)
                ui = new ToolbarsUI(this, dockWithinContainer);
            ui?.Flush();
        }

        /// <summary>Asks for the UI to be brought up to date (deferred).</summary>
        internal void RequestRefresh()
        {
            ui?.Post();
        }

        /// <summary>All instances (not roots) with the key on the toolbars and in the menus.</summary>
        internal List<ToolBase> InstancesOf(string key)
        {
            List<ToolBase> result = new List<ToolBase>();
            List<ToolsCollectionBase> collections = new List<ToolsCollectionBase>();
            foreach (UltraToolbar toolbar in Toolbars)
                collections.Add(toolbar.Tools);
            foreach (ToolBase root in Tools)
            {
                if (root is PopupMenuTool popup)
                    collections.Add(popup.Tools);
            }
            foreach (ToolsCollectionBase collection in collections)
            {
                foreach (ToolBase tool in collection)
                {
                    if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
                        result.Add(tool);
                }
            }
            return result;
        }

        internal void OnToolClick(ToolClickEventArgs e)
        {
            ActiveTool = e.Tool;
            if (!EventManager.IsEnabled(ToolbarEventIds.ToolClick))
                return;
            bool raising = raisingToolClick;
            raisingToolClick = true;
            try
            {
                ToolClick?.Invoke(this, e);
            }
            finally
            {
                raisingToolClick = raising;
            }
        }

        /// <summary>
        /// A state button's Checked was changed in code: raises ToolClick for it, unless a ToolClick
        /// is being raised already (its handler checks other tools). A popup entry that no click has
        /// reached yet counts as reached through its popup's instance on a toolbar.
        /// </summary>
        internal void OnCheckedInCode(StateButtonTool tool)
        {
            if (raisingToolClick || !EventManager.IsEnabled(ToolbarEventIds.ToolClick))
                return;
            if (tool.DisplayOwner == null && tool.Collection?.Owner is PopupMenuTool popup)
                tool.DisplayOwner = InstancesOf(popup.Key).Find(instance => instance.Collection.Owner is UltraToolbar);
            OnToolClick(new ToolClickEventArgs(tool, null));
        }

        internal void OnToolValueChanged(ToolBase tool)
        {
            ActiveTool = tool;
            if (EventManager.IsEnabled(ToolbarEventIds.ToolValueChanged))
                ToolValueChanged?.Invoke(this, new ToolEventArgs(tool));
        }

        /// <summary>Raises BeforeToolbarListDropdown; true when the toolbar list may be shown.</summary>
        internal bool OnBeforeToolbarListDropdown(ToolBase tool)
        {
            ActiveTool = tool;
            BeforeToolbarListDropdownEventArgs e = new BeforeToolbarListDropdownEventArgs();
            BeforeToolbarListDropdown?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void OnToolbarModified(UltraToolbar toolbar, ToolbarChangeType changeType)
        {
            if (EventManager.IsEnabled(ToolbarEventIds.ToolbarModified))
                ToolbarModified?.Invoke(this, new ToolbarModifiedEventArgs(toolbar, changeType));
        }
    }
}
