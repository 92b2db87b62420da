// Working replacement for the display part of Infragistics.Win.UltraWinToolbars
// (UltraToolbarsDockArea and the ToolStrip/MenuStrip building behind UltraToolbarsManager), written
// on plain WinForms for this project; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>The band at one side of the form that holds the toolbars docked there.</summary>
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition dockedPosition = DockedPosition.Top;
        private bool arranging;

        public UltraToolbarsDockArea()
        {
            Dock = DockStyle.Top;
        }

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set
            {
                dockedPosition = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left
                    : value == DockedPosition.Right ? DockStyle.Right
                    : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : DockStyle.Top;
                PerformLayout();
            }
        }

        public UltraToolbarsManager ToolbarsManager { get; set; }

        internal ToolbarsUI Ui { get; set; }

        private bool IsHorizontal
        {
            get { return dockedPosition != DockedPosition.Left && dockedPosition != DockedPosition.Right; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (arranging)
                return;
            arranging = true;
            try
            {
                Arrange();
            }
            finally
            {
                arranging = false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
                Ui?.RightClick(null, null);
        }

        /// <summary>
        /// Lays the visible toolbars out in rows (DockedRow), each row ordered by DockedColumn, and
        /// sizes the area to the rows.
        /// </summary>
        private void Arrange()
        {
            List<ToolbarStrip> strips = new List<ToolbarStrip>();
            foreach (Control control in Controls)
            {
                if (control is ToolbarStrip strip && strip.Toolbar.Visible)
                    strips.Add(strip);
            }
            strips.Sort((a, b) => a.Toolbar.DockedRow != b.Toolbar.DockedRow
                ? a.Toolbar.DockedRow.CompareTo(b.Toolbar.DockedRow)
                : a.Toolbar.DockedColumn.CompareTo(b.Toolbar.DockedColumn));

            bool horizontal = IsHorizontal;
            ToolStripLayoutStyle layoutStyle = horizontal ? ToolStripLayoutStyle.HorizontalStackWithOverflow : ToolStripLayoutStyle.VerticalStackWithOverflow;
            int offset = 0;
            int position = 0;
            int thickness = 0;
            int row = int.MinValue;
            // Each strip is placed only by its DockedRow and DockedColumn; unlike the Infragistics
            // dock area, a user cannot drag a toolbar to another row or float it off the form.
            foreach (ToolbarStrip strip in strips)
            {
                if (strip.Toolbar.DockedRow != row)
                {
                    offset += thickness;
                    position = 0;
                    thickness = 0;
                    row = strip.Toolbar.DockedRow;
                }
                if (strip.LayoutStyle != layoutStyle)
                    strip.LayoutStyle = layoutStyle;
                Size preferred = StripSize(strip, horizontal);
                if (horizontal)
                {
                    int width = Math.Max(24, Math.Min(preferred.Width, Width - position));
                    strip.SetBounds(position, offset, width, preferred.Height);
                    position += width;
                    thickness = Math.Max(thickness, preferred.Height);
                }
                else
                {
                    int height = Math.Max(24, Math.Min(preferred.Height, Height - position));
                    strip.SetBounds(offset, position, preferred.Width, height);
                    position += height;
                    thickness = Math.Max(thickness, preferred.Width);
                }
            }
            offset += thickness;
            if (horizontal && Height != offset)
                Height = offset;
            else if (!horizontal && Width != offset)
                Width = offset;
        }

        /// <summary>The strip's preferred size; a vertical strip is made as wide as its widest item.</summary>
        private static Size StripSize(ToolbarStrip strip, bool horizontal)
        {
            Size size = strip.GetPreferredSize(Size.Empty);
            if (!horizontal)
            {
                int width = 0;
                foreach (ToolStripItem item in strip.Items)
                    width = Math.Max(width, item.GetPreferredSize(Size.Empty).Width + item.Margin.Horizontal);
                // Without items Mono prefers the strip's own width plus its padding, which would
                // widen it on every layout: it keeps its width.
                size.Width = width > 0 ? Math.Max(size.Width, width + strip.Padding.Horizontal + 2) : strip.Width;
            }
            return size;
        }
    }

    /// <summary>The ToolStrip showing one toolbar.</summary>
    internal sealed class ToolbarStrip : ToolStrip
    {
        public ToolbarStrip(UltraToolbar toolbar)
        {
            Toolbar = toolbar;
            Dock = DockStyle.None;
            AutoSize = false;
            ShowItemToolTips = true;
        }

        public UltraToolbar Toolbar { get; }
    }

    /// <summary>
    /// The split button of a segmented tool. Mono's DropDownButtonBounds starts at the strip's top
    /// while the mouse position is in strip coordinates; a press on the arrow part is moved into it.
    /// </summary>
    internal sealed class SegmentedButton : ToolStripSplitButton
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Rectangle arrow = DropDownButtonBounds;
            if (e.X >= arrow.Left && e.X < arrow.Right)
                e = new MouseEventArgs(e.Button, e.Clicks, e.X, arrow.Top + e.Y - Bounds.Top, e.Delta);
            base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// One shown entry: a tool instance, a list item or MDI window of a list tool, or a separator
    /// (Tool null). Parent is the entry of the popup whose drop-down holds it.
    /// </summary>
    internal sealed class Entry
    {
        public Entry(ToolBase tool, object item, Entry parent)
        {
            Tool = tool;
            Item = item;
            Parent = parent;
            // The arrow style decides the kind of item shown for a popup or container tool.
            if (tool is PopupMenuTool popup)
                Variant = (int)popup.DropDownArrowStyle;
            else if (tool is PopupControlContainerTool container)
                Variant = container.DropDown == null ? -1 : (int)container.DropDownArrowStyle;
        }

        public ToolBase Tool { get; }

        public object Item { get; }

        public Entry Parent { get; }

        public int Variant { get; }

        public bool IsSeparator
        {
            get { return Tool == null; }
        }

        public bool SameAs(Entry other)
        {
            return other != null && ReferenceEquals(Tool, other.Tool) && ReferenceEquals(Item, other.Item) && Variant == other.Variant;
        }
    }

    /// <summary>The entries and items this UI put into one ToolStrip (kept in its Tag).</summary>
    internal sealed class StripContent
    {
        public List<Entry> Entries = new List<Entry>();

        public List<ToolStripItem> Items = new List<ToolStripItem>();
    }

    internal enum StripMode
    {
        Toolbar,
        MenuBar,
        DropDown
    }

    /// <summary>Builds and updates the ToolStrips, the MenuStrip and the drop-downs of a manager.</summary>
    internal sealed class ToolbarsUI : IDisposable
    {
        private const int MaxDepth = 8;

        private readonly UltraToolbarsManager manager;
        private readonly Dictionary<UltraToolbar, ToolbarStrip> strips = new Dictionary<UltraToolbar, ToolbarStrip>();
        private readonly List<UltraToolbarsDockArea> areas = new List<UltraToolbarsDockArea>();
        private readonly Dictionary<object, Image> imageCache = new Dictionary<object, Image>();
        private MenuStrip menuStrip;
        private ContextMenuStrip toolbarList;
        private ToolStripItem rightClickedItem;
        private bool pending;
        private bool posted;
        private bool flushing;
        private bool syncing;
        private bool disposed;

        public ToolbarsUI(UltraToolbarsManager manager, Control container)
        {
            this.manager = manager;
            Container = container;
            container.HandleCreated += OnContainerHandleCreated;
        }

        public Control Container { get; }

        public void Dispose()
        {
            disposed = true;
            Container.HandleCreated -= OnContainerHandleCreated;
            menuStrip?.Dispose();
            foreach (ToolbarStrip strip in strips.Values)
                strip.Dispose();
            strips.Clear();
            toolbarList?.Dispose();
        }

        public void ClearImageCache()
        {
            imageCache.Clear();
        }

        /// <summary>Schedules a Flush on the message loop (or for when the handle exists).</summary>
        public void Post()
        {
            if (disposed || flushing)
                return;
            pending = true;
            if (posted || manager.IsUpdating || !Container.IsHandleCreated || Container.IsDisposed)
                return;
            try
            {
                Container.BeginInvoke(new MethodInvoker(Flush));
                posted = true;
            }
            catch (Exception e) when (e is InvalidOperationException || e is ObjectDisposedException)
            {
                // The handle went away meanwhile; HandleCreated posts again.
            }
        }

        public void FlushIfPending()
        {
            if (pending)
                Post();
        }

        private void OnContainerHandleCreated(object sender, EventArgs e)
        {
            posted = false;
            if (pending)
                Post();
        }

        /// <summary>Brings all toolbars and menus up to date with the tools.</summary>
        public void Flush()
        {
            posted = false;
            if (disposed || Container.IsDisposed)
                return;
            if (manager.IsUpdating)
            {
                pending = true;
                return;
            }
            pending = false;
            flushing = true;
            try
            {
                foreach (UltraToolbar toolbar in manager.Toolbars)
                {
                    if (toolbar.IsMainMenuBar)
                    {
                        MenuStrip menu = EnsureMenuStrip();
                        Fill(menu, toolbar.Tools, StripMode.MenuBar, null, 0);
                        menu.Visible = toolbar.Visible;
                    }
                    else
                    {
                        ToolbarStrip strip = EnsureStrip(toolbar);
                        strip.Text = toolbar.Text;
                        Fill(strip, toolbar.Tools, StripMode.Toolbar, null, 0);
                        strip.Visible = toolbar.Visible;
                    }
                }
                foreach (UltraToolbarsDockArea area in areas)
                    area.PerformLayout();
            }
            finally
            {
                flushing = false;
            }
        }

        private MenuStrip EnsureMenuStrip()
        {
            if (menuStrip == null)
            {
                menuStrip = new MenuStrip { Dock = DockStyle.Top };
                menuStrip.MouseUp += OnStripMouseUp;
                Container.Controls.Add(menuStrip);
                if (Container is Form form)
                    form.MainMenuStrip = menuStrip;
            }
            return menuStrip;
        }

        private ToolbarStrip EnsureStrip(UltraToolbar toolbar)
        {
            ToolbarStrip strip;
            if (!strips.TryGetValue(toolbar, out strip))
            {
                strip = new ToolbarStrip(toolbar);
                strip.MouseUp += OnStripMouseUp;
                strips.Add(toolbar, strip);
            }
            UltraToolbarsDockArea area = EnsureArea(toolbar.DockedPosition);
            if (strip.Parent != area)
                area.Controls.Add(strip);
            return strip;
        }

        /// <summary>The dock area of this manager for the position; made when the form has none.</summary>
        private UltraToolbarsDockArea EnsureArea(DockedPosition position)
        {
            if (!Enum.IsDefined(typeof(DockedPosition), position))
                position = DockedPosition.Top;
            foreach (Control control in Container.Controls)
            {
                if (control is UltraToolbarsDockArea area && area.DockedPosition == position &&
                    (area.ToolbarsManager == manager || area.ToolbarsManager == null))
                {
                    Adopt(area);
                    return area;
                }
            }
            UltraToolbarsDockArea created = new UltraToolbarsDockArea { ToolbarsManager = manager, DockedPosition = position };
            Container.Controls.Add(created);
            Adopt(created);
            return created;
        }

        private void Adopt(UltraToolbarsDockArea area)
        {
            if (area.Ui == this)
                return;
            area.Ui = this;
            area.ToolbarsManager = manager;
            areas.Add(area);
        }

        /// <summary>
        /// Shows the tools in the strip: rebuilds the items when the shown entries changed, and then
        /// updates every item from its tool (drop-downs included).
        /// </summary>
        private void Fill(ToolStrip strip, IEnumerable<ToolBase> tools, StripMode mode, Entry parent, int depth)
        {
            List<Entry> entries = BuildEntries(tools, mode, parent);
            StripContent content = strip.Tag as StripContent;
            bool rebuilt = content == null || !SameEntries(content.Entries, entries);
            if (rebuilt)
            {
                strip.SuspendLayout();
                int index = strip.Items.Count;
                if (content != null)
                {
                    if (content.Items.Count > 0 && strip.Items.Contains(content.Items[0]))
                        index = strip.Items.IndexOf(content.Items[0]);
                    foreach (ToolStripItem old in content.Items)
                    {
                        strip.Items.Remove(old);
                        Release(old);
                    }
                    index = Math.Min(index, strip.Items.Count);
                }
                content = new StripContent { Entries = entries };
                foreach (Entry entry in entries)
                {
                    ToolStripItem item = CreateItem(entry, mode);
                    content.Items.Add(item);
                    strip.Items.Insert(index++, item);
                }
                strip.Tag = content;
                strip.ResumeLayout();
            }
            foreach (ToolStripItem item in content.Items)
                Sync(item, mode, depth);
            // New items get their texts and images only now; the strip is laid out with them.
            if (rebuilt)
                strip.PerformLayout();
        }

        private static bool SameEntries(List<Entry> a, List<Entry> b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (!a[i].SameAs(b[i]))
                    return false;
            }
            return true;
        }

        private void Release(ToolStripItem item)
        {
            Entry entry = item.Tag as Entry;
            if (entry?.Tool != null && entry.Tool.UiItem == item)
                entry.Tool.UiItem = null;
            // The drop-down of a control container is shared and hosts a control of the form.
            if (entry?.Tool is PopupControlContainerTool)
                return;
            item.Dispose();
        }

        /// <summary>The visible entries of the tools; list tools and the window list expand in menus.</summary>
        private List<Entry> BuildEntries(IEnumerable<ToolBase> tools, StripMode mode, Entry parent)
        {
            List<Entry> entries = new List<Entry>();
            bool separator = false;
            foreach (ToolBase tool in tools)
            {
                if (!tool.SharedProps.Visible || tool.InstanceProps.Visible == DefaultableBoolean.False)
                    continue;
                separator |= tool.InstanceProps.IsFirstInGroup;
                List<Entry> toolEntries = new List<Entry>();
                if (mode == StripMode.DropDown && tool is ListTool list)
                {
                    foreach (ListToolItem listItem in list.ListToolItems)
                    {
                        if (list.MaxItemsToDisplay > 0 && toolEntries.Count >= list.MaxItemsToDisplay)
                            break;
                        toolEntries.Add(new Entry(tool, listItem, parent));
                    }
                }
                else if (mode == StripMode.DropDown && tool is MdiWindowListTool)
                {
                    Form form = Container as Form ?? Container.FindForm();
                    if (form != null && form.IsMdiContainer)
                    {
                        foreach (Form child in form.MdiChildren)
                        {
                            if (child.Visible)
                                toolEntries.Add(new Entry(tool, child, parent));
                        }
                    }
                }
                else
                {
                    if (mode == StripMode.Toolbar && tool is PopupControlContainerTool container)
                        GetContainerDropDown(container);
                    toolEntries.Add(new Entry(tool, null, parent));
                }
                if (toolEntries.Count == 0)
                    continue;
                if (separator && entries.Count > 0)
                    entries.Add(new Entry(null, null, parent));
                separator = false;
                entries.AddRange(toolEntries);
            }
            return entries;
        }

        private static bool HasChildren(Entry entry, StripMode mode)
        {
            return entry.Item == null && (entry.Tool is PopupMenuTool ||
                (mode != StripMode.DropDown && (entry.Tool is ListTool || entry.Tool is MdiWindowListTool)));
        }

        private ToolStripItem CreateItem(Entry entry, StripMode mode)
        {
            if (entry.IsSeparator)
                return new ToolStripSeparator { Tag = entry };

            ToolBase tool = entry.Tool;
            bool bar = mode == StripMode.Toolbar;
            ToolStripItem item;
            ToolStripDropDown containerDropDown = null;
            if (entry.Item != null)
                item = new ToolStripMenuItem();
            else if (tool is PopupMenuTool popup)
                item = !bar ? new ToolStripMenuItem()
                    : popup.DropDownArrowStyle == DropDownArrowStyle.Segmented ? new SegmentedButton()
                    : (ToolStripItem)new ToolStripDropDownButton();
            else if (bar && tool is PopupControlContainerTool container && (containerDropDown = GetContainerDropDown(container)) != null)
                item = container.DropDownArrowStyle == DropDownArrowStyle.Standard ? new ToolStripDropDownButton() : (ToolStripItem)new SegmentedButton();
            else if (tool is ComboBoxTool)
                item = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDown };
            else if (HasChildren(entry, mode))
                item = bar ? new ToolStripDropDownButton() : (ToolStripItem)new ToolStripMenuItem();
            else
                item = bar ? new ToolStripButton() : (ToolStripItem)new ToolStripMenuItem();

            item.Tag = entry;
            if (entry.Item == null)
                tool.UiItem = item;
            item.MouseDown += OnItemMouseDown;
            item.MouseUp += OnItemMouseUp;

            if (containerDropDown != null)
                ((ToolStripDropDownItem)item).DropDown = containerDropDown;
            if (item is ToolStripComboBox combo)
            {
                combo.SelectedIndexChanged += OnComboSelectedIndexChanged;
                // Mono does not pass the box's own mouse events on to the item.
                combo.ComboBox.MouseUp += (sender, e) => OnItemMouseUp(combo, e);
            }
            else if (item is ToolStripSplitButton split)
                split.ButtonClick += OnItemClick;
            else if (!HasChildren(entry, mode))
                item.Click += OnItemClick;
            if (HasChildren(entry, mode))
                ((ToolStripDropDownItem)item).DropDownOpening += OnDropDownOpening;
            return item;
        }

        /// <summary>Updates the item from its tool; fills its drop-down too.</summary>
        private void Sync(ToolStripItem item, StripMode mode, int depth)
        {
            Entry entry = item.Tag as Entry;
            if (entry == null || entry.IsSeparator)
                return;
            ToolBase tool = entry.Tool;
            SharedProps props = tool.SharedProps;

            if (entry.Item is ListToolItem listItem)
            {
                ListTool list = (ListTool)tool;
                SetText(item, listItem.Text);
                item.Enabled = props.Enabled;
                ((ToolStripMenuItem)item).Checked = list.DisplayCheckmark && ReferenceEquals(list.SelectedItem, listItem);
                return;
            }
            if (entry.Item is Form child)
            {
                SetText(item, child.Text);
                ((ToolStripMenuItem)item).Checked = child.MdiParent != null && ReferenceEquals(child.MdiParent.ActiveMdiChild, child);
                return;
            }
            if (item is ToolStripComboBox combo)
            {
                SyncCombo(combo, (ComboBoxTool)tool);
                return;
            }

            Image image = ResolveImage(props.AppearancesSmall.Current?.Image);
            StateButtonTool state = tool as StateButtonTool;
            if (state != null && mode != StripMode.Toolbar && state.MenuDisplayStyle == StateButtonMenuDisplayStyle.DisplayCheckmark)
                image = null;
            // Without a caption (e.g. missing resources) the key is shown.
            string text = props.Caption.Length == 0 ? tool.Key : props.Caption;
            SetText(item, text);
            string tip = props.ToolTipText.Length > 0 ? props.ToolTipText : text.Replace("&", string.Empty);
            if (item.ToolTipText != tip)
                item.ToolTipText = tip;
            if (item.Enabled != props.Enabled)
                item.Enabled = props.Enabled;
            if (!ReferenceEquals(item.Image, image))
                item.Image = image;
            ToolStripItemDisplayStyle style = DisplayStyleFor(props.DisplayStyle, mode, image != null);
            if (item.DisplayStyle != style)
                item.DisplayStyle = style;
            if (state != null)
            {
                if (item is ToolStripButton button && button.Checked != state.Checked)
                    button.Checked = state.Checked;
                else if (item is ToolStripMenuItem stateMenuItem && stateMenuItem.Checked != state.Checked)
                    stateMenuItem.Checked = state.Checked;
            }
            if (item is ToolStripMenuItem menuItem && mode == StripMode.DropDown)
                SetShortcut(menuItem, props.Shortcut);
            if (depth < MaxDepth && HasChildren(entry, mode))
                FillChildren((ToolStripDropDownItem)item, depth + 1);
        }

        private void FillChildren(ToolStripDropDownItem item, int depth)
        {
            Entry entry = (Entry)item.Tag;
            if (entry.Tool is PopupMenuTool popup)
                Fill(item.DropDown, popup.Tools, StripMode.DropDown, entry, depth);
            else
                Fill(item.DropDown, new[] { entry.Tool }, StripMode.DropDown, entry.Parent, depth);
        }

        private static ToolStripItemDisplayStyle DisplayStyleFor(ToolDisplayStyle style, StripMode mode, bool hasImage)
        {
            if (style == ToolDisplayStyle.TextOnlyAlways || !hasImage)
                return ToolStripItemDisplayStyle.Text;
            if (style == ToolDisplayStyle.ImageAndText || mode == StripMode.DropDown)
                return ToolStripItemDisplayStyle.ImageAndText;
            return mode == StripMode.Toolbar ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }

        private static void SetText(ToolStripItem item, string text)
        {
            if (item.Text != text)
                item.Text = text;
        }

        private static void SetShortcut(ToolStripMenuItem item, Shortcut shortcut)
        {
            Keys keys = (Keys)(int)shortcut;
            if (item.ShortcutKeys == keys)
                return;
            try
            {
                item.ShortcutKeys = keys;
            }
            catch (ArgumentException)
            {
                // A key WinForms does not accept as a menu shortcut is left out.
            }
        }

        private void SyncCombo(ToolStripComboBox combo, ComboBoxTool tool)
        {
            syncing = true;
            try
            {
                ValueList list = tool.ValueList;
                int count = list == null ? 0 : list.ValueListItems.Count;
                bool same = combo.Items.Count == count;
                for (int i = 0; same && i < count; i++)
                    same = ReferenceEquals(combo.Items[i], list.ValueListItems[i]);
                if (!same)
                {
                    combo.Items.Clear();
                    for (int i = 0; i < count; i++)
                        combo.Items.Add(list.ValueListItems[i]);
                }
                int selected = list == null || list.SelectedIndex >= count ? -1 : list.SelectedIndex;
                if (combo.SelectedIndex != selected)
                    combo.SelectedIndex = selected;
                if (selected < 0 && combo.Text != tool.Text)
                    combo.Text = tool.Text;
                combo.Enabled = tool.SharedProps.Enabled;
                combo.ToolTipText = tool.SharedProps.ToolTipText;
            }
            finally
            {
                syncing = false;
            }
        }

        private Image ResolveImage(object image)
        {
            if (image == null || image is Image)
                return image as Image;
            Image resolved;
            if (!imageCache.TryGetValue(image, out resolved))
            {
                resolved = Infragistics.Win.Appearance.ResolveImage(image, manager.ImageListSmall);
                imageCache[image] = resolved;
            }
            return resolved;
        }

        /// <summary>The shared drop-down hosting the container tool's control, or null without one.</summary>
        private ToolStripDropDown GetContainerDropDown(PopupControlContainerTool tool)
        {
            if (tool.DropDown != null)
                return tool.DropDown;
            if (tool.ControlName.Length == 0)
                return null;
            Control[] found = Container.Controls.Find(tool.ControlName, true);
            if (found.Length == 0)
                return null;
            Control control = found[0];
            control.Parent?.Controls.Remove(control);
            // Mono leaves the control where the form had it instead of placing it on the host.
            control.Location = Point.Empty;
            ToolStripControlHost host = new ToolStripControlHost(control)
            {
                AutoSize = false,
                Size = control.Size,
                Margin = Padding.Empty,
                Padding = Padding.Empty
            };
            ToolStripDropDown dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            tool.DropDown = dropDown;
            return dropDown;
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            flushing = true;
            try
            {
                FillChildren((ToolStripDropDownItem)sender, 1);
            }
            finally
            {
                flushing = false;
            }
        }

        private void OnItemMouseDown(object sender, MouseEventArgs e)
        {
            rightClickedItem = e.Button == MouseButtons.Right ? (ToolStripItem)sender : null;
        }

        private void OnItemMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            ToolStripItem item = (ToolStripItem)sender;
            Entry entry = item.Tag as Entry;
            if (entry == null || entry.IsSeparator)
                return;
            RightClick(entry, item);
            // A Click that WinForms may raise for this right click comes before this runs.
            if (Container.IsHandleCreated)
                Container.BeginInvoke(new MethodInvoker(() => rightClickedItem = null));
        }

        private void OnStripMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && ((ToolStrip)sender).GetItemAt(e.Location) == null)
                RightClick(null, null);
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            if (ReferenceEquals(rightClickedItem, item))
            {
                rightClickedItem = null;
                return;
            }
            Entry entry = item.Tag as Entry;
            if (entry == null || entry.IsSeparator)
                return;
            Click(entry, item);
        }

        /// <summary>
        /// A left click or shortcut on an entry: toggles a state button, then raises ToolClick. A
        /// segmented popup runs its checked entry instead.
        /// </summary>
        private void Click(Entry entry, ToolStripItem item)
        {
            ToolBase tool = entry.Tool;
            if (!tool.SharedProps.Enabled)
                return;
            CloseMenus(item);
            AssignOwners(entry);

            if (entry.Item is Form child)
            {
                child.Activate();
                return;
            }
            if (entry.Item is ListToolItem listItem)
            {
                ((ListTool)tool).SelectedItem = listItem;
                manager.OnToolClick(new ToolClickEventArgs(tool, listItem));
                return;
            }
            if (tool is PopupMenuTool popup)
            {
                StateButtonTool checkedTool = null;
                foreach (ToolBase subTool in popup.Tools)
                {
                    if (subTool is StateButtonTool state && state.Checked && state.SharedProps.Enabled &&
                        state.SharedProps.Visible && state.InstanceProps.Visible != DefaultableBoolean.False)
                    {
                        checkedTool = state;
                        break;
                    }
                }
                if (checkedTool == null)
                {
                    (item as ToolStripDropDownItem)?.ShowDropDown();
                    return;
                }
                checkedTool.DisplayOwner = popup;
                manager.OnToolClick(new ToolClickEventArgs(checkedTool, null));
                return;
            }
            if (tool is StateButtonTool stateButton)
                stateButton.CheckByClick(stateButton.InOptionSet || !stateButton.Checked);
            manager.OnToolClick(new ToolClickEventArgs(tool, null));
        }

        /// <summary>A right click on an entry (or on a toolbar when entry is null).</summary>
        internal void RightClick(Entry entry, ToolStripItem item)
        {
            if (item != null)
                CloseMenus(item);
            if (entry != null)
                AssignOwners(entry);
            if (manager.OnBeforeToolbarListDropdown(entry?.Tool))
                ShowToolbarList();
        }

        /// <summary>Makes Owner of the tools on the entry's path name the popups it was reached through.</summary>
        private static void AssignOwners(Entry entry)
        {
            for (Entry e = entry; e != null; e = e.Parent)
            {
                if (e.Tool != null)
                    e.Tool.DisplayOwner = e.Parent?.Tool;
            }
        }

        private static void CloseMenus(ToolStripItem item)
        {
            ToolStripDropDown top = null;
            for (ToolStrip owner = item.Owner; owner is ToolStripDropDown dropDown; owner = dropDown.OwnerItem?.Owner)
                top = dropDown;
            top?.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        private void OnComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (syncing)
                return;
            ToolStripComboBox combo = (ToolStripComboBox)sender;
            Entry entry = combo.Tag as Entry;
            ComboBoxTool tool = entry?.Tool as ComboBoxTool;
            if (tool?.ValueList == null || combo.SelectedIndex < 0)
                return;
            AssignOwners(entry);
            tool.ValueList.SelectedIndex = combo.SelectedIndex;
            manager.OnToolValueChanged(tool);
        }

        /// <summary>The context menu to show and hide the toolbars.</summary>
        private void ShowToolbarList()
        {
            if (toolbarList == null)
                toolbarList = new ContextMenuStrip();
            foreach (ToolStripItem old in new List<ToolStripItem>(GetItems(toolbarList)))
                old.Dispose();
            toolbarList.Items.Clear();
            // Only the toolbars are listed; the Infragistics toolbar list also offers a Customize
            // entry when customizing is allowed, which this stub leaves out.
            foreach (UltraToolbar toolbar in manager.Toolbars)
            {
                if (toolbar.IsMainMenuBar || !toolbar.ShowInToolbarList)
                    continue;
                UltraToolbar target = toolbar;
                ToolStripMenuItem item = new ToolStripMenuItem(toolbar.Text.Length > 0 ? toolbar.Text : toolbar.Key) { Checked = toolbar.Visible };
                item.Click += (s, a) => target.Visible = !target.Visible;
                toolbarList.Items.Add(item);
            }
            if (toolbarList.Items.Count > 0)
                toolbarList.Show(Cursor.Position);
        }

        private static IEnumerable<ToolStripItem> GetItems(ToolStrip strip)
        {
            foreach (ToolStripItem item in strip.Items)
                yield return item;
        }
    }
}
