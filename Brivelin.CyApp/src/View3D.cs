/*
 * A 3D MDI child window that hands nearly all of its painting, input, activation, drag-and-drop
 * and navigation to a ViewMap3D, which the ViewMan3D given to the constructor creates. The
 * constructor stores that map with SetViewMap. Each handler then forwards to viewMap only while it
 * is non-null, and the Closed handler clears it, so events arriving after close do nothing. The
 * embedded WalkthroughPanel raises move and rotate events that carry an elapsed time, and these
 * are passed to the matching view map methods. Activating or deactivating the window also switches
 * the document's undo manager on or off.
 */
namespace Brivelin.CyApp
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Brivelin.CyVisu;
    using Brivelin.CyDocMan;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyCore;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyMath;
    using Brivelin.CyUtil;
    using Brivelin.CyUtil.Win32;

    using Application = Brivelin.CyCore.Application;

    public class View3D : MDIChild
    {
        #region privat Controls

        /// <summary>
        /// Navigation panel built in InitializeComponent; it starts minimized and is kept on the
        /// bottom edge of the client area whenever its minimized state changes.
        /// </summary>
        private WalkthroughPanel walkthroughPanel;

        #endregion

        #region Constructor

        internal View3D()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Uses Guid.Empty and no form properties, so the base class receives no stored view
        /// identity or layout.
        /// </summary>
        public View3D(Form mdiParent, Document document, ViewMan3D viewMan)
            : this(mdiParent, document, viewMan, Guid.Empty, null)
        {
        }

        internal View3D(Form mdiParent, Document document, ViewMan3D viewMan, Guid viewGuid, CyFormProps formProps)
            : base(mdiParent, document, viewGuid, formProps)
        {
            // Must run first, because walkthroughPanel is created here and its UpdateInterval is
            // set at the end of this constructor.
            InitializeComponent();

            // Styles setzen
            CreateParams.ClassStyle = CreateParams.ClassStyle | User32Api.CS_HREDRAW | User32Api.CS_VREDRAW | User32Api.CS_OWNDC;
            // The view map is the only thing that draws. AllPaintingInWmPaint, Opaque and the
            // empty OnPaintBackground stop background erasing. ResizeRedraw repaints the whole
            // view after a size change, and Selectable lets the form take keyboard focus.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            UpdateStyles();

            // ViewMap erzeugen :
            ViewMap3D newViewMap =  viewMan.CreateViewMap(this) as ViewMap3D;
            // The 'as' cast gives null when CreateViewMap returns another map type or null, so
            // construction fails here instead of leaving a view without a map.
            if (newViewMap == null)
            {
                throw new BaseInvalidOperationException("viewMap is not of expected type!");
            }
            SetViewMap(newViewMap);

            string strView3DTitle = ResourceHelper.GetString("strView3DTitle");
            // Produces the document name, the document's separator and then the localized 3D
            // title.
            Text = Document.DocumentName + Document.docNameViewNameSeperator + strView3DTitle;

            // Replaces the UpdateInterval of 100 that InitializeComponent set, so the panel fires
            // its movement events more often.
            walkthroughPanel.UpdateInterval = 20;
        }

        #endregion

        #region öffentliche Eigenschaften

        public override bool IsGraphicView
        {
            get { return true; }
        }

        #endregion

        #region private Ereignisse

        private void View3D_Load(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                // Starts the view map with a default box that spans -1 to 1 on each axis.
                viewMap.InitViewMap(new Vector3(-1, -1, -1), new Vector3(1, 1, 1));
            }
        }

        private void View3D_Activated(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnActivated(sender, e);
            }
            // Only the active view's document has its undo manager active; View3D_Deactivate
            // reverses this.
            Document.DocUndoManager.Activate();
        }

        private void View3D_Deactivate(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnDeactivated(sender, e);
            }
            Document.DocUndoManager.Deactivate();
        }

        private void View3D_Paint(object sender, PaintEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnPaint(sender, e);
            }
        }

        private void View3D_SizeChanged(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnSizeChanged(sender, e);
            }
        }

        private void View3D_Move(object sender, EventArgs e)
        {
        }

        private void View3D_Closing(object sender, CancelEventArgs e)
        {
        }

        private void View3D_Closed(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnClosed(sender, e);
            }
            // Cleared after OnClosed so that any later paint, key or drag event skips forwarding.
            viewMap = null;
        }

        private void View3D_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Space opens the settings dialog on its visualisation section and marks the key
            // handled, so the view map never receives it. Because KeyPreview is on and the panel's
            // KeyUp is also routed here, this works whichever of the two has focus.
            if ((e.KeyCode == Keys.Space) && e.Control)
            {
                Application.Settings.ShowCommon = true;
                ((CyDialogObject)Application.Settings).ShowDialog(Application.MDIWindow, DialogCreateFlags.SetUpdatable | DialogCreateFlags.LoadValues, (int)SectionIndex.Visualisation);
                e.Handled = true;
            }
            else
            {
                if (viewMap != null)
                {
                    viewMap.OnKeyUp(sender, e);
                    // Keys count as handled only when a view map exists to take them.
                    e.Handled = true;
                }
            }
        }

        private void View3D_KeyDown(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnKeyDown(sender, e);
                e.Handled = true;
            }
        }

        #region Drag and Drop

        private void View3D_DragDrop(object sender, DragEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnDragDrop(sender, e);
            }

            // Returns keyboard focus to this window after a drop, so key navigation continues in
            // the view.
            User32Api.SetFocus(Handle);
        }

        private void View3D_DragEnter(object sender, DragEventArgs e)
        {
            // Brings the MDI parent and then this child to the front, so the drop target becomes
            // the active view before the view map evaluates the drag.
            if (!MdiParent.Focused)
            {
                MdiParent.Activate();
            }
            if (!Focused)
            {
                Activate();
            }

            if (viewMap != null)
            {
                viewMap.OnDragEnter(sender, e);
            }
        }

        private void View3D_DragLeave(object sender, EventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnDragLeave(sender, e);
            }
        }

        private void View3D_DragOver(object sender, DragEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnDragOver(sender, e);
            }
        }

        private void View3D_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnDragGiveFeedback(sender, e);
            }
        }

        private void View3D_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnQueryContinueDrag(sender, e);
            }
        }

        #endregion

        #region WalkthroghPanelEvent

        private void walkthroughPanel_MinimizeChanged(object sender, EventArgs e)
        {
            // Y equals client height minus panel height. For example, a 600-pixel client area and
            // a 40-pixel panel give Y = 560, which keeps the panel on the bottom edge at either
            // size.
            walkthroughPanel.Location = new System.Drawing.Point(walkthroughPanel.Location.X, (ClientRectangle.Height - walkthroughPanel.Height));
            User32Api.SetFocus(Handle);
        }

        /// <summary>
        /// elapsedTime from the panel is passed on unchanged, so the view map scales the motion
        /// itself. The other movement handlers follow the same pattern.
        /// </summary>
        private void walkthroughPanel_RotateViewDown(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.RotateViewDown(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_RotateViewLeft(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.RotateViewLeft(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_RotateViewRight(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.RotateViewRight(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_RotateViewUp(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.RotateViewUp(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewBack(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewBack(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewDown(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewDown(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewForward(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewForward(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewLeft(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewLeft(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewRight(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewRight(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_MoveViewUp(object sender, int elapsedTime)
        {
            if (viewMap != null)
            {
                viewMap.MoveViewUp(sender, elapsedTime);
            }
        }

        private void walkthroughPanel_ActionDone(object sender, EventArgs e)
        {
            // After any panel action, focus goes back to the view so keys reach the view map
            // again.
            User32Api.SetFocus(Handle);
        }

        private void walkthroughPanel_ProcessingDialogKey(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                // The view map's return value is ignored here, so the panel gets no feedback on
                // whether the key was consumed.
                viewMap.ProcessDialogKey(e.KeyData);
            }
        }

        #endregion

        #endregion

        #region protected Funktionen

        /// <summary>
        /// The view map gets the key first. Because || short-circuits, base.ProcessDialogKey runs
        /// only when the view map returns false.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (viewMap == null)
            {
                return base.ProcessDialogKey(keyData);
            }
            else
            {
                return viewMap.ProcessDialogKey(keyData) || base.ProcessDialogKey(keyData); 
            }
        }
        /// <summary>
        /// Skipping the background erase keeps the BackColor from being drawn between frames, which
        /// would otherwise flicker under the view map's output.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Empty, don't paint background;
        }

        #endregion

        /// <summary>
        /// Creates the panel and wires every panel and form event to the handlers above, including
        /// the panel's KeyUp and KeyDown to the form's own key handlers. KeyPreview lets the form
        /// see keys before its focused child, and AllowDrop enables the drag-and-drop handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View3D));
            this.walkthroughPanel = new Brivelin.CyGUI.Controls.WalkthroughPanel();
            this.SuspendLayout();
            // 
            // walkthroughPanel
            // 
            resources.ApplyResources(this.walkthroughPanel, "walkthroughPanel");
            this.walkthroughPanel.Minimized = true;
            this.walkthroughPanel.Name = "walkthroughPanel";
            this.walkthroughPanel.UpdateInterval = 100;
            this.walkthroughPanel.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.walkthroughPanel_ProcessingDialogKey);
            this.walkthroughPanel.RotateViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewDown);
            this.walkthroughPanel.MoveViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewUp);
            this.walkthroughPanel.ActionDone += new System.EventHandler(this.walkthroughPanel_ActionDone);
            this.walkthroughPanel.MinimizeChanged += new System.EventHandler(this.walkthroughPanel_MinimizeChanged);
            this.walkthroughPanel.MoveViewBack += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewBack);
            this.walkthroughPanel.RotateViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewUp);
            this.walkthroughPanel.MoveViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewRight);
            this.walkthroughPanel.MoveViewForward += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewForward);
            this.walkthroughPanel.MoveViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewLeft);
            this.walkthroughPanel.MoveViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewDown);
            this.walkthroughPanel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.View3D_KeyUp);
            this.walkthroughPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.View3D_KeyDown);
            this.walkthroughPanel.RotateViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewLeft);
            this.walkthroughPanel.RotateViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewRight);
            // 
            // View3D
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Controls.Add(this.walkthroughPanel);
            this.KeyPreview = true;
            this.Name = "View3D";
            this.ViewName = "3D-View";
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.View3D_QueryContinueDrag);
            this.Deactivate += new System.EventHandler(this.View3D_Deactivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.View3D_DragDrop);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.View3D_Paint);
            this.SizeChanged += new System.EventHandler(this.View3D_SizeChanged);
            this.Closed += new System.EventHandler(this.View3D_Closed);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.View3D_DragOver);
            this.Activated += new System.EventHandler(this.View3D_Activated);
            this.DragLeave += new System.EventHandler(this.View3D_DragLeave);
            this.Move += new System.EventHandler(this.View3D_Move);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.View3D_Closing);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.View3D_GiveFeedback);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.View3D_DragEnter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.View3D_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.View3D_KeyDown);
            this.Load += new System.EventHandler(this.View3D_Load);
            this.ResumeLayout(false);

        }
    }
}
