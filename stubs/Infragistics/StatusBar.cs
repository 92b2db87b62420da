// Working replacement for Infragistics.Win.UltraWinStatusBar (UltraStatusBar and its panels), written
// on plain WinForms for this project; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle
    {
        Text
    }

    public enum PanelSizingMode
    {
        Adjustable,
        Spring
    }

    /// <summary>A panel of the status bar; Spring panels share the width the others leave.</summary>
    public class UltraStatusPanel
    {
        private readonly UltraStatusBar owner;
        private string text = string.Empty;
        private int width = 100;
        private PanelSizingMode sizingMode;

        internal UltraStatusPanel(UltraStatusBar owner, PanelStyle style)
        {
            this.owner = owner;
            Style = style;
        }

        public PanelStyle Style { get; }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; owner.Invalidate(); }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); owner.Invalidate(); }
        }

        public PanelSizingMode SizingMode
        {
            get { return sizingMode; }
            set { sizingMode = value; owner.Invalidate(); }
        }
    }

    public class StatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        private readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();
        private readonly UltraStatusBar owner;

        internal StatusPanelsCollection(UltraStatusBar owner)
        {
            this.owner = owner;
        }

        public UltraStatusPanel Add(PanelStyle style)
        {
            UltraStatusPanel panel = new UltraStatusPanel(owner, style);
            panels.Add(panel);
            owner.Invalidate();
            return panel;
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator()
        {
            return panels.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A bar docked at the bottom that shows the texts of its panels side by side.</summary>
    public class UltraStatusBar : Control, ISupportInitialize
    {
        public UltraStatusBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Dock = DockStyle.Bottom;
            Height = 23;
            Panels = new StatusPanelsCollection(this);
        }

        public StatusPanelsCollection Panels { get; }

        /// <summary>Kept only; panels show no tool tips here.</summary>
        public bool ShowToolTips { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>The bounds of each panel, in panel order.</summary>
        internal List<Rectangle> PanelBounds()
        {
            List<Rectangle> bounds = new List<Rectangle>();
            int fixedWidth = 0;
            int springs = 0;
            foreach (UltraStatusPanel panel in Panels)
            {
                if (panel.SizingMode == PanelSizingMode.Spring)
                    springs++;
                else
                    fixedWidth += panel.Width;
            }
            int rest = Math.Max(0, ClientSize.Width - fixedWidth);
            int x = 0;
            int spring = 0;
            foreach (UltraStatusPanel panel in Panels)
            {
                int width = panel.Width;
                if (panel.SizingMode == PanelSizingMode.Spring)
                {
                    width = rest / springs + (spring < rest % springs ? 1 : 0);
                    spring++;
                }
                bounds.Add(new Rectangle(x, 0, width, ClientSize.Height));
                x += width;
            }
            return bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            List<Rectangle> bounds = PanelBounds();
            int i = 0;
            foreach (UltraStatusPanel panel in Panels)
            {
                Rectangle rect = bounds[i++];
                if (rect.Width <= 0)
                    continue;
                Rectangle inner = Rectangle.Inflate(rect, -1, -2);
                ControlPaint.DrawBorder3D(e.Graphics, inner, Border3DStyle.SunkenOuter);
                TextRenderer.DrawText(e.Graphics, panel.Text, Font, Rectangle.Inflate(inner, -3, 0), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
        }
    }
}
