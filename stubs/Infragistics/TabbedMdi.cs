// Working replacement for Infragistics.Win.UltraWinTabbedMdi (UltraTabbedMdiManager), written on plain
// WinForms for this project; not the vendor's code.
//
// While Enabled, a strip of tabs (one per MDI child) is docked above the MDI client area of
// MdiParent; a tab activates its child and the active child is kept maximized. Disabled, the strip goes
// away and the children are restored to normal windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using IgAppearance = Infragistics.Win.Appearance;

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public class TabGroupSettings
    {
        internal TabGroupSettings()
        {
        }

        /// <summary>Longer tab texts are cut to this width (0: no limit).</summary>
        public int MaxTabWidth { get; set; }
    }

    public class TabSettings
    {
        internal TabSettings()
        {
            TabAppearance = new IgAppearance();
        }

        /// <summary>TextTrimming EllipsisCharacter ends a cut tab text with an ellipsis.</summary>
        public IgAppearance TabAppearance { get; }
    }

    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        private Form mdiParent;
        private MdiClient client;
        private ToolStrip tabStrip;
        private bool enabled = true;
        private bool initializing;
        private bool posted;

        public UltraTabbedMdiManager(IContainer container)
        {
            container?.Add(this);
            TabGroupSettings = new TabGroupSettings();
            TabSettings = new TabSettings();
        }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null)
                    mdiParent.MdiChildActivate -= OnChildrenChanged;
                DetachClient();
                tabStrip?.Dispose();
                tabStrip = null;
                mdiParent = value;
                if (mdiParent != null)
                    mdiParent.MdiChildActivate += OnChildrenChanged;
                UpdateTabs();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;
                enabled = value;
                UpdateTabs();
            }
        }

        public TabGroupSettings TabGroupSettings { get; }

        public TabSettings TabSettings { get; }

        /// <summary>Kept only; there are no tab group splitters here.</summary>
        public UIElementBorderStyle SplitterBorderStyle { get; set; }

        /// <summary>Kept only; there are no tab group splitters here.</summary>
        public int SplitterWidth { get; set; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            UpdateTabs();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mdiParent != null)
                    mdiParent.MdiChildActivate -= OnChildrenChanged;
                DetachClient();
                tabStrip?.Dispose();
                tabStrip = null;
            }
            base.Dispose(disposing);
        }

        private void DetachClient()
        {
            if (client == null)
                return;
            client.ControlAdded -= OnClientControlAdded;
            client.ControlRemoved -= OnClientControlRemoved;
            foreach (Control child in client.Controls)
                child.TextChanged -= OnChildrenChanged;
            client = null;
        }

        private void AttachClient()
        {
            if (client != null || mdiParent == null)
                return;
            foreach (Control control in mdiParent.Controls)
            {
                if (control is MdiClient mdiClient)
                    client = mdiClient;
            }
            if (client == null)
                return;
            client.ControlAdded += OnClientControlAdded;
            client.ControlRemoved += OnClientControlRemoved;
            foreach (Control child in client.Controls)
                child.TextChanged += OnChildrenChanged;
        }

        private void OnClientControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.TextChanged += OnChildrenChanged;
            Post();
        }

        private void OnClientControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.TextChanged -= OnChildrenChanged;
            Post();
        }

        private void OnChildrenChanged(object sender, EventArgs e)
        {
            Post();
        }

        private void Post()
        {
            if (posted || mdiParent == null)
                return;
            if (!mdiParent.IsHandleCreated)
            {
                UpdateTabs();
                return;
            }
            posted = true;
            mdiParent.BeginInvoke(new MethodInvoker(() => { posted = false; UpdateTabs(); }));
        }

        /// <summary>Shows or removes the tab strip and brings the tabs up to date.</summary>
        private void UpdateTabs()
        {
            if (initializing || mdiParent == null || mdiParent.IsDisposed)
                return;
            AttachClient();
            List<Form> children = new List<Form>();
            foreach (Form child in mdiParent.MdiChildren)
            {
                if (!child.IsDisposed && child.Visible)
                    children.Add(child);
            }

            if (!enabled)
            {
                if (tabStrip != null)
                {
                    tabStrip.Dispose();
                    tabStrip = null;
                    foreach (Form child in children)
                    {
                        if (child.WindowState == FormWindowState.Maximized)
                            child.WindowState = FormWindowState.Normal;
                    }
                }
                return;
            }

            if (tabStrip == null)
            {
                if (children.Count == 0)
                    return;
                tabStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, ShowItemToolTips = true };
                mdiParent.Controls.Add(tabStrip);
                MdiClientOrder.DockInnermost(tabStrip);
            }

            foreach (ToolStripItem old in new List<ToolStripItem>(GetItems(tabStrip)))
                old.Dispose();
            tabStrip.Items.Clear();
            Form active = mdiParent.ActiveMdiChild;
            foreach (Form child in children)
            {
                Form target = child;
                ToolStripButton tab = new ToolStripButton(TabText(child.Text).Replace("&", "&&"))
                {
                    ToolTipText = child.Text,
                    Checked = ReferenceEquals(child, active),
                    DisplayStyle = ToolStripItemDisplayStyle.Text
                };
                tab.Click += (s, e) => target.Activate();
                tabStrip.Items.Add(tab);
            }
            tabStrip.Visible = children.Count > 0;
            // Maximizing the active child is enough: MDI shows the others maximized when activated.
            if (active != null && active.WindowState != FormWindowState.Maximized)
                active.WindowState = FormWindowState.Maximized;
        }

        /// <summary>The text cut to MaxTabWidth, with an ellipsis when TextTrimming asks for one.</summary>
        private string TabText(string text)
        {
            text = text ?? string.Empty;
            int maxWidth = TabGroupSettings.MaxTabWidth;
            if (maxWidth <= 0 || TextRenderer.MeasureText(text, tabStrip.Font).Width <= maxWidth)
                return text;
            string ellipsis = TabSettings.TabAppearance.TextTrimming == TextTrimming.EllipsisCharacter ? "\u2026" : string.Empty;
            string cut = text;
            while (cut.Length > 0 && TextRenderer.MeasureText(cut + ellipsis, tabStrip.Font).Width > maxWidth)
                cut = cut.Substring(0, cut.Length - 1);
            return cut + ellipsis;
        }

        private static IEnumerable<ToolStripItem> GetItems(ToolStrip strip)
        {
            foreach (ToolStripItem item in strip.Items)
                yield return item;
        }
    }
}
