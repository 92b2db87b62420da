/*
 * Shows a document in a 2D view window. The constructor gets a view map for this window from the
 * given 2D view manager. Each paint, resize, key and close event of the window is then handed on
 * to that map. After the window closes the map is dropped, so later events reach nothing.
 */
namespace Brivelin.CyApp
{
    using System;
    using System.Windows.Forms;

    using Brivelin.CyCore;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyUtil;

    /// <summary>
    /// A 2D view window of a document.
    /// </summary>
    public class View2D : MDIChild
    {
        /// <summary>
        /// Opens a new view with Guid.Empty and no placement; the internal overload takes a view
        /// GUID and a placement of its own.
        /// </summary>
        public View2D(Form mdiParent, Document document, ViewMan2D viewMan)
            : this(mdiParent, document, viewMan, Guid.Empty, null)
        {
        }

        internal View2D(Form mdiParent, Document document, ViewMan2D viewMan, Guid viewGuid, CyFormProps formProps)
            : base(mdiParent, document, viewGuid, formProps)
        {
            // All drawing is done in the Paint handler, with no separate background erase, and the
            // window repaints whole on every resize. UpdateStyles applies these styles at once.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            UpdateStyles();

            // A null map stops construction with an exception, so the window never runs without a
            // map.
            IViewMap newViewMap = viewMan.CreateViewMap(this);
            if (newViewMap == null)
            {
                throw new BaseInvalidOperationException("viewMap is not of expected type!");
            }
            SetViewMap(newViewMap);

            // The title is the document name, the separator and the localized view title; a
            // missing title string adds nothing.
            Text = Document.DocumentName + Document.docNameViewNameSeperator + ResourceHelper.GetString("strView2DTitle");

            Paint += new PaintEventHandler(View2D_Paint);
            SizeChanged += new EventHandler(View2D_SizeChanged);
            KeyDown += new KeyEventHandler(View2D_KeyDown);
            KeyUp += new KeyEventHandler(View2D_KeyUp);
            Closed += new EventHandler(View2D_Closed);
        }

        private void View2D_Paint(object sender, PaintEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnPaint(sender, e);
            }
        }

        private void View2D_SizeChanged(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnSizeChanged(sender, e);
            }
        }

        private void View2D_KeyDown(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnKeyDown(sender, e);
            }
        }

        private void View2D_KeyUp(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnKeyUp(sender, e);
            }
        }

        private void View2D_Closed(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnClosed(sender, e);
            }
            // Cleared after the last forward, so events arriving after the close no longer touch
            // the map.
            viewMap = null;
        }
    }
}
