// Working replacement for the tools of Infragistics.Win.UltraWinToolbars (ToolBase, ButtonTool,
// StateButtonTool, PopupMenuTool, ComboBoxTool, ListTool, ...), written on plain WinForms for this
// project; not the vendor's code.
//
// Model: UltraToolbarsManager.Tools holds the root tools. A toolbar or popup menu holds instances.
// An instance finds its root by key (case-insensitive) through the manager it belongs to, and reads
// and writes all shared state (SharedProps, Checked, the popup's Tools, list items, ...) on that
// root; only InstanceProps, Tag and the place where it sits belong to the instance itself. An
// instance without a root (yet) uses its own state.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using IgAppearance = Infragistics.Win.Appearance;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolDisplayStyle
    {
        Default,
        ImageAndText,
        TextOnlyAlways,
        ImageOnlyOnToolbars
    }

    public enum DropDownArrowStyle
    {
        Standard,
        Segmented,
        SegmentedStateButton
    }

    public enum StateButtonMenuDisplayStyle
    {
        DisplayToolImage,
        DisplayCheckmark
    }

    public enum MdiWindowListCommandDisplayStyle
    {
        Default,
        Hide
    }

    /// <summary>Properties shared by a root tool and all its instances.</summary>
    public class SharedProps
    {
        private readonly ToolBase tool;
        private string caption = string.Empty;
        private string customizerCaption = string.Empty;
        private string toolTipText = string.Empty;
        private bool enabled = true;
        private bool visible = true;
        private Shortcut shortcut = Shortcut.None;
        private ToolDisplayStyle displayStyle;

        internal SharedProps(ToolBase tool)
        {
            this.tool = tool;
            AppearancesSmall = new ToolAppearances(tool);
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; tool.OnChanged(); }
        }

        public string CustomizerCaption
        {
            get { return customizerCaption; }
            set { customizerCaption = value ?? string.Empty; }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value ?? string.Empty; tool.OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { if (enabled != value) { enabled = value; tool.OnChanged(); } }
        }

        public bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; tool.OnChanged(); } }
        }

        public Shortcut Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; tool.OnChanged(); }
        }

        public ToolDisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set { displayStyle = value; tool.OnChanged(); }
        }

        public ToolAppearances AppearancesSmall { get; }
    }

    /// <summary>Holds the appearance of a tool's small image.</summary>
    public class ToolAppearances
    {
        private readonly ToolBase tool;
        private IgAppearance appearance;

        internal ToolAppearances(ToolBase tool)
        {
            this.tool = tool;
        }

        /// <summary>Never null: an appearance is created on first read.</summary>
        public IgAppearance Appearance
        {
            get
            {
                if (appearance == null)
                    Attach(new IgAppearance());
                return appearance;
            }
            set
            {
                Attach(value);
                tool.OnChanged();
            }
        }

        /// <summary>The appearance without creating one.</summary>
        internal IgAppearance Current
        {
            get { return appearance; }
        }

        private void Attach(IgAppearance value)
        {
            if (appearance != null)
                appearance.Changed -= OnAppearanceChanged;
            appearance = value;
            if (appearance != null)
                appearance.Changed += OnAppearanceChanged;
        }

        private void OnAppearanceChanged(object sender, EventArgs e)
        {
            tool.OnChanged();
        }
    }

    /// <summary>Properties of one instance of a tool.</summary>
    public class InstanceProps
    {
        private readonly ToolBase tool;
        private DefaultableBoolean visible;
        private bool isFirstInGroup;

        internal InstanceProps(ToolBase tool)
        {
            this.tool = tool;
        }

        public DefaultableBoolean Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; tool.OnChanged(); } }
        }

        public bool IsFirstInGroup
        {
            get { return isFirstInGroup; }
            set { if (isFirstInGroup != value) { isFirstInGroup = value; tool.OnChanged(); } }
        }

        public object Tag { get; set; }

        internal InstanceProps CopyFor(ToolBase instance)
        {
            return new InstanceProps(instance) { visible = visible, isFirstInGroup = isFirstInGroup, Tag = Tag };
        }
    }

    /// <summary>Base of all tools.</summary>
    public abstract class ToolBase
    {
        private readonly SharedProps sharedProps;
        private InstanceProps instanceProps;

        protected ToolBase(string key)
        {
            Key = key ?? string.Empty;
            sharedProps = new SharedProps(this);
            instanceProps = new InstanceProps(this);
        }

        public string Key { get; }

        public object Tag { get; set; }

        /// <summary>Shared with the root tool and all its instances.</summary>
        public SharedProps SharedProps
        {
            get { return Root.sharedProps; }
        }

        /// <summary>The same object as SharedProps; the designer fills it through resources.</summary>
        public SharedProps SharedPropsInternal
        {
            get { return SharedProps; }
        }

        public InstanceProps InstanceProps
        {
            get { return instanceProps; }
        }

        /// <summary>Set by the designer; has no effect here.</summary>
        public string ForceApplyResources { get; set; }

        /// <summary>
        /// The toolbar or popup menu the instance sits in. For a tool in a popup menu that was
        /// reached through the UI, the popup instance it was reached through.
        /// </summary>
        public object Owner
        {
            get { return DisplayOwner ?? Collection?.Owner; }
        }

        public bool OwnerIsMenu
        {
            get { return Owner is PopupMenuTool; }
        }

        public bool OwnerIsToolbar
        {
            get { return Owner is UltraToolbar; }
        }

        public PopupMenuTool OwningMenu
        {
            get { return Owner as PopupMenuTool; }
        }

        public UltraToolbar OwningToolbar
        {
            get { return Owner as UltraToolbar; }
        }

        /// <summary>The collection holding this tool (root or instance collection).</summary>
        internal ToolsCollectionBase Collection { get; set; }

        /// <summary>The popup instance through which the UI last reached this tool.</summary>
        internal ToolBase DisplayOwner { get; set; }

        /// <summary>The UI item currently showing this instance.</summary>
        internal ToolStripItem UiItem { get; set; }

        internal UltraToolbarsManager Manager
        {
            get { return Collection?.Manager; }
        }

        internal bool IsRoot
        {
            get { return Collection is RootToolsCollection; }
        }

        /// <summary>The root tool with this key, or the tool itself when there is none.</summary>
        internal ToolBase Root
        {
            get
            {
                if (IsRoot)
                    return this;
                UltraToolbarsManager manager = Manager;
                return manager?.Tools.Find(Key) ?? this;
            }
        }

        /// <summary>Makes a new instance of this (root) tool.</summary>
        internal ToolBase CreateInstance()
        {
            ToolBase instance = (ToolBase)MemberwiseClone();
            instance.Collection = null;
            instance.DisplayOwner = null;
            instance.UiItem = null;
            instance.instanceProps = instanceProps.CopyFor(instance);
            return instance;
        }

        internal void OnChanged()
        {
            Manager?.RequestRefresh();
        }

        public override string ToString()
        {
            return GetType().Name + " " + Key;
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key)
        {
        }
    }

    /// <summary>A checkable button; an OptionSetKey naming an option set makes it a radio button.</summary>
    public class StateButtonTool : ButtonTool
    {
        private bool isChecked;
        private string optionSetKey;
        private StateButtonMenuDisplayStyle menuDisplayStyle;

        public StateButtonTool(string key) : this(key, string.Empty)
        {
        }

        public StateButtonTool(string key, string optionSetKey) : base(key)
        {
            this.optionSetKey = optionSetKey ?? string.Empty;
        }

        private StateButtonTool State
        {
            get { return Root as StateButtonTool ?? this; }
        }

        /// <summary>A change made in code raises the manager's ToolClick for this tool.</summary>
        public bool Checked
        {
            get { return State.isChecked; }
            set
            {
                if (State.SetChecked(value))
                    Manager?.OnCheckedInCode(this);
            }
        }

        public string OptionSetKey
        {
            get { return State.optionSetKey; }
            set { State.optionSetKey = value ?? string.Empty; }
        }

        public StateButtonMenuDisplayStyle MenuDisplayStyle
        {
            get { return State.menuDisplayStyle; }
            set { State.menuDisplayStyle = value; OnChanged(); }
        }

        /// <summary>True when the tool belongs to an option set of its manager.</summary>
        internal bool InOptionSet
        {
            get
            {
                UltraToolbarsManager manager = State.Manager;
                return manager != null && OptionSetKey.Length > 0 && manager.OptionSets.Exists(OptionSetKey);
            }
        }

        /// <summary>Sets the state as a click does (the click raises ToolClick itself).</summary>
        internal void CheckByClick(bool value)
        {
            State.SetChecked(value);
        }

        /// <summary>True when the state changed.</summary>
        private bool SetChecked(bool value)
        {
            if (isChecked == value)
                return false;
            isChecked = value;
            if (value && InOptionSet)
            {
                foreach (ToolBase other in Manager.Tools)
                {
                    if (other is StateButtonTool state && !ReferenceEquals(state, this) &&
                        string.Equals(state.optionSetKey, optionSetKey, StringComparison.OrdinalIgnoreCase))
                        state.isChecked = false;
                }
            }
            OnChanged();
            return true;
        }
    }

    /// <summary>A drop-down menu of tools.</summary>
    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection tools;
        private DropDownArrowStyle dropDownArrowStyle;

        public PopupMenuTool(string key) : base(key)
        {
            tools = new ToolsCollection(this);
        }

        private PopupMenuTool State
        {
            get { return Root as PopupMenuTool ?? this; }
        }

        /// <summary>The tools of the menu; shared by the root and all its instances.</summary>
        public ToolsCollection Tools
        {
            get { return State.tools; }
        }

        public DropDownArrowStyle DropDownArrowStyle
        {
            get { return State.dropDownArrowStyle; }
            set { State.dropDownArrowStyle = value; OnChanged(); }
        }

        /// <summary>Opens the menu under its button (this instance's, or the first one shown).</summary>
        public void ShowPopup()
        {
            ToolStripDropDownItem item = UiItem as ToolStripDropDownItem;
            if (item == null && Manager != null)
            {
                foreach (ToolBase instance in Manager.InstancesOf(Key))
                {
                    item = instance.UiItem as ToolStripDropDownItem;
                    if (item != null)
                        break;
                }
            }
            item?.ShowDropDown();
        }
    }

    /// <summary>A button whose drop-down shows a control of the form (found by ControlName).</summary>
    public class PopupControlContainerTool : ToolBase
    {
        private string controlName = string.Empty;
        private DropDownArrowStyle dropDownArrowStyle;

        public PopupControlContainerTool(string key) : base(key)
        {
        }

        private PopupControlContainerTool State
        {
            get { return Root as PopupControlContainerTool ?? this; }
        }

        public string ControlName
        {
            get { return State.controlName; }
            set { State.controlName = value ?? string.Empty; OnChanged(); }
        }

        public DropDownArrowStyle DropDownArrowStyle
        {
            get { return State.dropDownArrowStyle; }
            set { State.dropDownArrowStyle = value; OnChanged(); }
        }

        /// <summary>The drop-down hosting the control; made once per root by the UI.</summary>
        internal ToolStripDropDown DropDown
        {
            get { return State.dropDown; }
            set { State.dropDown = value; }
        }

        private ToolStripDropDown dropDown;

        public void ClosePopup()
        {
            DropDown?.Close();
        }
    }

    /// <summary>A tool with a text.</summary>
    public abstract class TextBoxTool : ToolBase
    {
        private string text = string.Empty;

        protected TextBoxTool(string key) : base(key)
        {
        }

        public string Text
        {
            get { return (Root as TextBoxTool ?? this).text; }
            set { (Root as TextBoxTool ?? this).text = value ?? string.Empty; OnChanged(); }
        }
    }

    /// <summary>A combo box whose items come from a ValueList.</summary>
    public class ComboBoxTool : TextBoxTool
    {
        private ValueList valueList;

        public ComboBoxTool(string key) : base(key)
        {
        }

        private ComboBoxTool State
        {
            get { return Root as ComboBoxTool ?? this; }
        }

        public ValueList ValueList
        {
            get { return State.valueList; }
            set
            {
                ComboBoxTool state = State;
                if (state.valueList != null)
                    state.valueList.Changed -= state.OnValueListChanged;
                state.valueList = value;
                if (value != null)
                    value.Changed += state.OnValueListChanged;
                OnChanged();
            }
        }

        /// <summary>The item at ValueList.SelectedIndex; null selects nothing.</summary>
        public ValueListItem SelectedItem
        {
            get
            {
                ValueList list = ValueList;
                if (list == null || list.SelectedIndex < 0 || list.SelectedIndex >= list.ValueListItems.Count)
                    return null;
                return list.ValueListItems[list.SelectedIndex];
            }
            set
            {
                ValueList list = ValueList;
                if (list != null)
                    list.SelectedIndex = value == null ? -1 : list.ValueListItems.IndexOf(value);
            }
        }

        private void OnValueListChanged(object sender, EventArgs e)
        {
            OnChanged();
        }
    }

    /// <summary>An entry of a ListTool.</summary>
    public class ListToolItem
    {
        internal ListToolItem(string key, string text)
        {
            Key = key ?? string.Empty;
            Text = text ?? string.Empty;
        }

        public string Key { get; }

        public string Text { get; set; }
    }

    public class ListToolItemsCollection : IEnumerable<ListToolItem>
    {
        private readonly List<ListToolItem> items = new List<ListToolItem>();
        private readonly ListTool owner;

        internal ListToolItemsCollection(ListTool owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>The item with the key (case-insensitive), or null.</summary>
        public ListToolItem this[string key]
        {
            get { return items.Find(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public ListToolItem Add(string key, string text)
        {
            return Insert(items.Count, key, text);
        }

        public ListToolItem Insert(int index, string key, string text)
        {
            ListToolItem item = new ListToolItem(key, text);
            items.Insert(Math.Max(0, Math.Min(index, items.Count)), item);
            owner.OnChanged();
            return item;
        }

        public void Remove(ListToolItem item)
        {
            if (items.Remove(item))
                owner.OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            owner.OnChanged();
        }

        public IEnumerator<ListToolItem> GetEnumerator()
        {
            return new List<ListToolItem>(items).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A list of entries shown in place in a menu (e.g. the recent files).</summary>
    public class ListTool : ToolBase
    {
        private readonly ListToolItemsCollection listToolItems;
        private int maxItemsToDisplay = 10;
        private bool displayCheckmark = true;
        private ListToolItem selectedItem;

        public ListTool(string key) : base(key)
        {
            listToolItems = new ListToolItemsCollection(this);
        }

        private ListTool State
        {
            get { return Root as ListTool ?? this; }
        }

        public ListToolItemsCollection ListToolItems
        {
            get { return State.listToolItems; }
        }

        public int MaxItemsToDisplay
        {
            get { return State.maxItemsToDisplay; }
            set { State.maxItemsToDisplay = value; OnChanged(); }
        }

        public bool DisplayCheckmark
        {
            get { return State.displayCheckmark; }
            set { State.displayCheckmark = value; OnChanged(); }
        }

        /// <summary>The entry last clicked; set before ToolClick is raised.</summary>
        public ListToolItem SelectedItem
        {
            get { return State.selectedItem; }
            set { State.selectedItem = value; OnChanged(); }
        }
    }

    /// <summary>Lists the MDI children of the form in a menu; a click activates the child.</summary>
    public class MdiWindowListTool : ToolBase
    {
        public MdiWindowListTool(string key) : base(key)
        {
        }

        // The window commands are never shown by this replacement (Brivelin.CyApp hides them all);
        // the values are only kept.
        public MdiWindowListCommandDisplayStyle DisplayArrangeIconsCommand { get; set; }

        public MdiWindowListCommandDisplayStyle DisplayCascadeCommand { get; set; }

        public MdiWindowListCommandDisplayStyle DisplayCloseWindowsCommand { get; set; }

        public MdiWindowListCommandDisplayStyle DisplayMinimizeCommand { get; set; }

        public MdiWindowListCommandDisplayStyle DisplayTileHorizontalCommand { get; set; }

        public MdiWindowListCommandDisplayStyle DisplayTileVerticalCommand { get; set; }

        /// <summary>Kept only; all windows are listed.</summary>
        public string MoreItemsText { get; set; }
    }

    /// <summary>A radio group of state buttons with the same OptionSetKey.</summary>
    public class OptionSet
    {
        public OptionSet(string key)
        {
            Key = key ?? string.Empty;
        }

        public string Key { get; }
    }

    public class OptionSetsCollection
    {
        private readonly List<OptionSet> sets = new List<OptionSet>();

        internal OptionSetsCollection()
        {
        }

        public void Add(OptionSet optionSet)
        {
            sets.Add(optionSet);
        }

        internal bool Exists(string key)
        {
            return sets.Exists(s => string.Equals(s.Key, key, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>Base of the tool collections: lookups by index and by key (case-insensitive).</summary>
    public abstract class ToolsCollectionBase : IEnumerable<ToolBase>
    {
        internal readonly List<ToolBase> List = new List<ToolBase>();

        internal ToolsCollectionBase()
        {
        }

        public int Count
        {
            get { return List.Count; }
        }

        public ToolBase this[int index]
        {
            get { return List[index]; }
        }

        /// <summary>The first tool with the key, or null.</summary>
        public ToolBase this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index >= 0 ? List[index] : null;
            }
        }

        public ToolBase GetItem(int index)
        {
            return List[index];
        }

        public int IndexOf(string key)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (string.Equals(List[i].Key, key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public int IndexOf(ToolBase tool)
        {
            return List.IndexOf(tool);
        }

        public bool Exists(string key)
        {
            return IndexOf(key) >= 0;
        }

        /// <summary>Enumerates a snapshot, so the collection may change meanwhile.</summary>
        public IEnumerator<ToolBase> GetEnumerator()
        {
            return new List<ToolBase>(List).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The UltraToolbar or PopupMenuTool holding the tools; null for the root tools.</summary>
        internal abstract object Owner { get; }

        internal abstract UltraToolbarsManager Manager { get; }
    }

    /// <summary>The root tools of a manager.</summary>
    public class RootToolsCollection : ToolsCollectionBase
    {
        private readonly UltraToolbarsManager manager;
        private readonly Dictionary<string, ToolBase> byKey = new Dictionary<string, ToolBase>(StringComparer.OrdinalIgnoreCase);

        internal RootToolsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        internal override object Owner
        {
            get { return null; }
        }

        internal override UltraToolbarsManager Manager
        {
            get { return manager; }
        }

        /// <summary>Adds a root tool; its key must be new.</summary>
        public void Add(ToolBase tool)
        {
            if (tool == null)
                throw new ArgumentNullException(nameof(tool));
            if (byKey.ContainsKey(tool.Key))
                throw new ArgumentException("A tool with the key '" + tool.Key + "' already exists.", nameof(tool));
            if (tool.Collection != null)
                throw new ArgumentException("The tool '" + tool.Key + "' is already in a collection.", nameof(tool));
            tool.Collection = this;
            List.Add(tool);
            byKey.Add(tool.Key, tool);
            manager.RequestRefresh();
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
                Add(tool);
        }

        /// <summary>
        /// Removes the root tool (given itself or one of its instances) and all its instances on the
        /// toolbars and menus.
        /// </summary>
        public void Remove(ToolBase tool)
        {
            if (tool == null)
                return;
            ToolBase root = List.Contains(tool) ? tool : Find(tool.Key);
            if (root == null)
                return;
            foreach (ToolBase instance in manager.InstancesOf(root.Key))
            {
                instance.Collection?.List.Remove(instance);
                instance.Collection = null;
            }
            List.Remove(root);
            byKey.Remove(root.Key);
            root.Collection = null;
            manager.RequestRefresh();
        }

        public void RemoveAt(int index)
        {
            Remove(List[index]);
        }

        internal ToolBase Find(string key)
        {
            ToolBase tool;
            return key != null && byKey.TryGetValue(key, out tool) ? tool : null;
        }
    }

    /// <summary>The tools (instances) of a toolbar or popup menu.</summary>
    public class ToolsCollection : ToolsCollectionBase
    {
        private readonly object owner;

        internal ToolsCollection(object owner)
        {
            this.owner = owner;
        }

        internal override object Owner
        {
            get { return owner; }
        }

        internal override UltraToolbarsManager Manager
        {
            get { return (owner as UltraToolbar)?.Manager ?? (owner as ToolBase)?.Manager; }
        }

        /// <summary>Adds an instance of the root tool with the key; null when there is no such root.</summary>
        public ToolBase AddTool(string key)
        {
            return InsertTool(List.Count, key);
        }

        /// <summary>Inserts an instance of the root tool with the key; null when there is no such root.</summary>
        public ToolBase InsertTool(int index, string key)
        {
            ToolBase root = Manager?.Tools.Find(key);
            if (root == null)
                return null;
            ToolBase instance = root.CreateInstance();
            Insert(index, instance);
            return instance;
        }

        /// <summary>
        /// Adds the tool. A tool that already sits somewhere (e.g. a root tool) is added as a new
        /// instance of it; a free tool becomes an instance itself.
        /// </summary>
        public void Add(ToolBase tool)
        {
            if (tool == null)
                throw new ArgumentNullException(nameof(tool));
            if (tool.Collection != null)
                Insert(List.Count, tool.Root.CreateInstance());
            else
                Insert(List.Count, tool);
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
                Add(tool);
        }

        /// <summary>Removes the instance (or, given another object, the first instance with its key).</summary>
        public void Remove(ToolBase tool)
        {
            if (tool == null)
                return;
            int index = List.IndexOf(tool);
            if (index < 0)
                index = IndexOf(tool.Key);
            if (index < 0)
                return;
            List[index].Collection = null;
            List.RemoveAt(index);
            Manager?.RequestRefresh();
        }

        private void Insert(int index, ToolBase tool)
        {
            tool.Collection = this;
            List.Insert(Math.Max(0, Math.Min(index, List.Count)), tool);
            Manager?.RequestRefresh();
        }
    }
}
