// Working replacement for Infragistics.Win.UltraWinDock (UltraDockManager, DockAreaPane,
// DockableControlPane and the controls the designer creates for them), written on plain WinForms for
// this project; not the vendor's code.
//
// Each dock area is shown on HostControl as a docked panel with a tab per pane and a splitter. When
// all its panes are unpinned the panel shrinks to a strip of buttons; a button (or Activate) shows
// the panes as a fly-out beside the strip, with a button to pin them again.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using IgAppearance = Infragistics.Win.Appearance;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Docks every DockAreaPane on the left of HostControl as a Panel holding a TabControl, with a
    /// Splitter beside it, whatever layout the designer describes; unlike UltraWinDock, only
    /// DockedLeft and TabGroup exist, and nothing floats or splits. Setters on panes and on the
    /// manager call RefreshHosts, which does nothing while BeginInit is in force or while
    /// HostControl is unset or disposed, so EndInit or setting HostControl builds the hosts. Each
    /// host rebuilds its tab pages only when its list of control panes changes by reference, and
    /// skips panes whose Control is null. When every shown pane is unpinned, the TabControl moves
    /// into a fly-out panel and a strip of buttons takes its place.
    /// </summary>
    public enum DockedLocation
    {
        DockedLeft
    }

    public enum ChildPaneStyle
    {
        TabGroup
    }

    public class PaneSettings
    {
        internal PaneSettings()
        {
        }

        /// <summary>Kept only; panes have no close button here.</summary>
        public DefaultableBoolean AllowClose { get; set; }

        /// <summary>Image (an index or key into UltraDockManager.ImageList) of the pane's tab.</summary>
        public IgAppearance Appearance { get; set; }
    }

    public abstract class DockablePaneBase
    {
        internal DockablePaneBase()
        {
        }

        public Size Size { get; set; }

        internal DockableGroupPane ParentPane { get; set; }

        internal virtual UltraDockManager Manager
        {
            get { return ParentPane?.Manager; }
        }
    }

    public class DockableGroupPane : DockablePaneBase
    {
        private int selectedTabIndex;

        internal DockableGroupPane()
        {
            Panes = new DockablePanesCollection(this);
            DefaultPaneSettings = new PaneSettings();
        }

        public DockablePanesCollection Panes { get; }

        public ChildPaneStyle ChildPaneStyle { get; set; }

        public PaneSettings DefaultPaneSettings { get; }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; Manager?.RefreshHosts(); }
        }

        /// <summary>Set by the UI when the user picks a tab.</summary>
        internal void SetSelectedTabIndex(int index)
        {
            selectedTabIndex = index;
        }
    }

    /// <summary>A root pane docked at one side of the host control.</summary>
    public class DockAreaPane : DockableGroupPane
    {
        public DockAreaPane(DockedLocation dockedLocation, Guid id)
        {
            DockedLocation = dockedLocation;
        }

        internal DockedLocation DockedLocation { get; }

        internal UltraDockManager Owner { get; set; }

        internal override UltraDockManager Manager
        {
            get { return Owner; }
        }
    }

    /// <summary>A pane showing one control.</summary>
    public class DockableControlPane : DockablePaneBase
    {
        private Control control;
        private string text;
        private bool pinned = true;

        /// <summary>The designer's constructor; the ids are not used here.</summary>
        public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
        {
            Settings = new PaneSettings();
        }

        public DockableControlPane(string key, string text, Control control) : this(Guid.NewGuid(), Guid.Empty, -1, Guid.Empty, -1)
        {
            Key = key;
            this.text = text;
            this.control = control;
        }

        public Control Control
        {
            get { return control; }
            set { control = value; Manager?.RefreshHosts(); }
        }

        public string Key { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; Manager?.RefreshHosts(); }
        }

        public Size FlyoutSize { get; set; }

        public Rectangle OriginalControlBounds { get; set; }

        public PaneSettings Settings { get; }

        /// <summary>False hides the pane to the side (it shows as a fly-out on demand).</summary>
        public bool Pinned
        {
            get { return pinned; }
            set { pinned = value; Manager?.RefreshHosts(); }
        }

        /// <summary>Brings the pane to the front (opens the fly-out when unpinned) and focuses it.</summary>
        public void Activate()
        {
            Manager?.Activate(this);
        }
    }

    public class DockablePanesCollection : IEnumerable<DockablePaneBase>
    {
        private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();
        private readonly DockableGroupPane owner;

        internal DockablePanesCollection(DockableGroupPane owner)
        {
            this.owner = owner;
        }

        /// <summary>The control pane with the key (case-insensitive), or null.</summary>
        public DockablePaneBase this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index >= 0 ? panes[index] : null;
            }
        }

        public int IndexOf(string key)
        {
            return panes.FindIndex(p => p is DockableControlPane pane && string.Equals(pane.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public void Add(DockablePaneBase pane)
        {
            pane.ParentPane = owner;
            panes.Add(pane);
            owner.Manager?.RefreshHosts();
        }

        public void AddRange(DockablePaneBase[] panesToAdd)
        {
            foreach (DockablePaneBase pane in panesToAdd)
                Add(pane);
        }

        public void Remove(DockablePaneBase pane)
        {
            if (!panes.Remove(pane))
                return;
            pane.ParentPane = null;
            owner.Manager?.RefreshHosts();
        }

        public IEnumerator<DockablePaneBase> GetEnumerator()
        {
            return new List<DockablePaneBase>(panes).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DockAreasCollection : IEnumerable<DockAreaPane>
    {
        private readonly List<DockAreaPane> areas = new List<DockAreaPane>();
        private readonly UltraDockManager manager;

        internal DockAreasCollection(UltraDockManager manager)
        {
            this.manager = manager;
        }

        public int Count
        {
            get { return areas.Count; }
        }

        public DockAreaPane this[int index]
        {
            get { return areas[index]; }
        }

        public void AddRange(DockAreaPane[] areasToAdd)
        {
            foreach (DockAreaPane area in areasToAdd)
            {
                area.Owner = manager;
                areas.Add(area);
            }
            manager.RefreshHosts();
        }

        public IEnumerator<DockAreaPane> GetEnumerator()
        {
            return new List<DockAreaPane>(areas).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Shows its dock areas, with the panes' controls, docked on HostControl.</summary>
    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly Dictionary<DockAreaPane, DockAreaHost> hosts = new Dictionary<DockAreaPane, DockAreaHost>();
        private Control hostControl;
        private ImageList imageList;
        private bool initializing;

        public UltraDockManager(IContainer container)
        {
            container?.Add(this);
            DockAreas = new DockAreasCollection(this);
            ShowCloseButton = true;
        }

        public DockAreasCollection DockAreas { get; }

        public Control HostControl
        {
            get { return hostControl; }
            set { hostControl = value; RefreshHosts(); }
        }

        /// <summary>The images that a pane's Settings.Appearance.Image index refers to.</summary>
        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; RefreshHosts(); }
        }

        /// <summary>Kept only; the layout is not saved.</summary>
        public string SettingsKey { get; set; }

        /// <summary>Kept only; panes have no close button here.</summary>
        public bool ShowCloseButton { get; set; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            RefreshHosts();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (DockAreaHost host in hosts.Values)
                    host.DisposeAll();
                hosts.Clear();
            }
            base.Dispose(disposing);
        }

        internal void RefreshHosts()
        {
            if (initializing || hostControl == null || hostControl.IsDisposed)
                return;
            foreach (DockAreaPane area in DockAreas)
            {
                DockAreaHost host;
                if (!hosts.TryGetValue(area, out host))
                {
                    host = new DockAreaHost(this, area);
                    hosts.Add(area, host);
                    host.AttachTo(hostControl);
                }
                host.UpdatePanes();
            }
        }

        internal void Activate(DockableControlPane pane)
        {
            RefreshHosts();
            for (DockableGroupPane group = pane.ParentPane; group != null; group = group.ParentPane)
            {
                DockAreaHost host;
                if (group is DockAreaPane area && hosts.TryGetValue(area, out host))
                {
                    host.Activate(pane);
                    return;
                }
            }
        }
    }

    /// <summary>The panel showing one dock area.</summary>
    internal sealed class DockAreaHost : Panel
    {
        private readonly UltraDockManager manager;
        private readonly DockAreaPane area;
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly Splitter splitter = new Splitter { Dock = DockStyle.Left };
        private readonly ToolStrip unpinnedStrip = new ToolStrip();
        private readonly Panel flyout = new Panel { Visible = false, BorderStyle = BorderStyle.FixedSingle };
        private readonly Dictionary<DockableControlPane, TabPage> pages = new Dictionary<DockableControlPane, TabPage>();
        private readonly List<DockableControlPane> shown = new List<DockableControlPane>();
        private int pinnedWidth;
        private bool updating;

        public DockAreaHost(UltraDockManager manager, DockAreaPane area)
        {
            this.manager = manager;
            this.area = area;
            Dock = DockStyle.Left;
            pinnedWidth = area.Size.Width > 0 ? area.Size.Width : 200;
            Width = pinnedWidth;

            tabs.SelectedIndexChanged += (s, e) => { if (!updating) area.SetSelectedTabIndex(tabs.SelectedIndex); };
            Controls.Add(tabs);

            unpinnedStrip.Dock = DockStyle.Fill;
            unpinnedStrip.GripStyle = ToolStripGripStyle.Hidden;
            unpinnedStrip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            unpinnedStrip.Visible = false;
            Controls.Add(unpinnedStrip);

            ToolStrip flyoutBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            flyoutBar.Items.Add(new ToolStripButton("Pin", null, (s, e) => PinAll()) { Alignment = ToolStripItemAlignment.Right });
            flyout.Controls.Add(flyoutBar);
            flyout.Leave += (s, e) => flyout.Visible = false;
        }

        public void AttachTo(Control parent)
        {
            parent.Controls.Add(this);
            parent.Controls.Add(splitter);
            parent.Controls.Add(flyout);
            MdiClientOrder.DockInnermost(this);
            MdiClientOrder.DockInnermost(splitter);
            flyout.BringToFront();
        }

        public void DisposeAll()
        {
            foreach (DockableControlPane pane in shown)
            {
                if (pane.Control != null && pages.ContainsKey(pane))
                    pages[pane].Controls.Remove(pane.Control);
            }
            splitter.Dispose();
            flyout.Dispose();
            Dispose();
        }

        /// <summary>Shows the current panes, their texts and images, and the pinned state.</summary>
        public void UpdatePanes()
        {
            updating = true;
            try
            {
                List<DockableControlPane> panes = new List<DockableControlPane>();
                foreach (DockablePaneBase paneBase in area.Panes)
                {
                    if (paneBase is DockableControlPane pane && pane.Control != null)
                        panes.Add(pane);
                }
                if (!SameList(panes, shown))
                    RebuildPages(panes);

                tabs.ImageList = manager.ImageList;
                foreach (DockableControlPane pane in panes)
                {
                    TabPage page = pages[pane];
                    string text = pane.Text ?? pane.Key ?? string.Empty;
                    if (page.Text != text)
                        page.Text = text;
                    object image = pane.Settings.Appearance?.Image;
                    if (image is int index && page.ImageIndex != index)
                        page.ImageIndex = index;
                    else if (image is string key && page.ImageKey != key)
                        page.ImageKey = key;
                }
                if (tabs.TabCount > 0)
                {
                    int selected = Math.Max(0, Math.Min(area.SelectedTabIndex, tabs.TabCount - 1));
                    if (tabs.SelectedIndex != selected)
                        tabs.SelectedIndex = selected;
                }

                bool unpinned = panes.Count > 0 && panes.TrueForAll(p => !p.Pinned);
                ShowPinned(!unpinned, panes);
                Visible = panes.Count > 0;
                splitter.Visible = panes.Count > 0 && !unpinned;
            }
            finally
            {
                updating = false;
            }
        }

        public void Activate(DockableControlPane pane)
        {
            TabPage page;
            if (!pages.TryGetValue(pane, out page))
                return;
            tabs.SelectedTab = page;
            if (tabs.Parent == flyout)
            {
                int width = pane.FlyoutSize.Width > 0 ? pane.FlyoutSize.Width : pinnedWidth;
                flyout.Bounds = new Rectangle(Right, Top, width, Height);
                flyout.Visible = true;
                flyout.BringToFront();
            }
            if (!pane.Control.Focus())
                tabs.Focus();
        }

        private static bool SameList(List<DockableControlPane> a, List<DockableControlPane> b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (!ReferenceEquals(a[i], b[i]))
                    return false;
            }
            return true;
        }

        private void RebuildPages(List<DockableControlPane> panes)
        {
            foreach (DockableControlPane old in shown)
            {
                if (panes.Contains(old))
                    continue;
                TabPage page = pages[old];
                page.Controls.Clear();
                pages.Remove(old);
                page.Dispose();
            }
            tabs.TabPages.Clear();
            foreach (DockableControlPane pane in panes)
            {
                TabPage page;
                if (!pages.TryGetValue(pane, out page))
                {
                    page = new TabPage();
                    pages.Add(pane, page);
                }
                if (pane.Control.Parent != page)
                {
                    pane.Control.Parent?.Controls.Remove(pane.Control);
                    pane.Control.Dock = DockStyle.Fill;
                    page.Controls.Add(pane.Control);
                }
                pane.Control.Visible = true;
                tabs.TabPages.Add(page);
            }
            shown.Clear();
            shown.AddRange(panes);
        }

        /// <summary>Pinned: the tabs fill the panel. Unpinned: a strip of buttons opens the fly-out.</summary>
        private void ShowPinned(bool pinned, List<DockableControlPane> panes)
        {
            if (pinned)
            {
                if (tabs.Parent != this)
                {
                    Controls.Add(tabs);
                    Width = pinnedWidth;
                }
                tabs.BringToFront();
                unpinnedStrip.Visible = false;
                flyout.Visible = false;
                return;
            }
            if (tabs.Parent != flyout)
            {
                pinnedWidth = Width;
                flyout.Controls.Add(tabs);
                tabs.BringToFront();
            }
            foreach (ToolStripItem old in new List<ToolStripItem>(GetItems(unpinnedStrip)))
                old.Dispose();
            unpinnedStrip.Items.Clear();
            foreach (DockableControlPane pane in panes)
            {
                DockableControlPane target = pane;
                TabPage page = pages[pane];
                ToolStripButton button = new ToolStripButton(page.Text)
                {
                    Image = tabs.ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < tabs.ImageList.Images.Count ? tabs.ImageList.Images[page.ImageIndex] : null,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    TextAlign = ContentAlignment.MiddleLeft
                };
                button.Click += (s, e) =>
                {
                    if (flyout.Visible && tabs.SelectedTab == pages[target])
                        flyout.Visible = false;
                    else
                        Activate(target);
                };
                unpinnedStrip.Items.Add(button);
            }
            unpinnedStrip.Visible = true;
            int width = 0;
            foreach (ToolStripItem item in unpinnedStrip.Items)
                width = Math.Max(width, item.GetPreferredSize(Size.Empty).Width + item.Margin.Horizontal);
            Width = width + unpinnedStrip.Padding.Horizontal + 4;
        }

        private void PinAll()
        {
            foreach (DockablePaneBase pane in area.Panes)
            {
                if (pane is DockableControlPane controlPane)
                    controlPane.Pinned = true;
            }
        }

        private static IEnumerable<ToolStripItem> GetItems(ToolStrip strip)
        {
            foreach (ToolStripItem item in strip.Items)
                yield return item;
        }
    }

    /// <summary>A control of the designer's dock layout; kept hidden, the manager shows the panes itself.</summary>
    public class UnpinnedTabArea : Control
    {
        public UnpinnedTabArea()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }

    /// <summary>A control of the designer's dock layout; kept hidden, the manager shows the panes itself.</summary>
    public class AutoHideControl : Control
    {
        public AutoHideControl()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }

    /// <summary>A control of the designer's dock layout; kept hidden, the manager shows the panes itself.</summary>
    public class DockableWindow : Control
    {
        public DockableWindow()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }

    /// <summary>A control of the designer's dock layout; kept hidden, the manager shows the panes itself.</summary>
    public class WindowDockingArea : Control
    {
        public WindowDockingArea()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }
}
