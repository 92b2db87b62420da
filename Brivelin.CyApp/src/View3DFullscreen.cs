/*
 * Shows a document's 3D scene in a borderless, topmost form and hands almost every window event to
 * a 3D view map. The constructor builds the controls, turns off background erasing, asks the
 * supplied ViewMan3D for a map and rejects any map that is not a ViewMap3D. Load then initializes
 * that map, and the paint, size, mouse, key and drag handlers pass their events on to it. The
 * walkthrough panel's movement and rotation events reach the same map, and focus is handed back to
 * the form after panel actions and drops. Closing the form notifies the map and then clears the
 * viewMap reference, which most handlers test before use.
 */
namespace Brivelin.CyApp
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyMath;
	using Brivelin.CyCore;
	using Brivelin.CyUtil;
	using Brivelin.CyUtil.Win32;

	/// <summary>
	/// A borderless form with no control box that fills its client area with the 3D view; the
	/// walkthrough panel and close button sit on top.
	/// </summary>
	public class View3DFullscreen : MDIChild
	{
		#region Private Fields
		/// <summary>
		/// Closes the form when clicked and passes its dialog keys to the view map.
		/// </summary>
		private WalkthroughButton closeButton;
        /// <summary>
        /// Raises move and rotate events that carry an elapsed time, which are passed on to the
        /// view map.
        /// </summary>
        private WalkthroughPanel walkthroughPanel;
		#endregion

		internal View3DFullscreen() : this(null,null,null) {}

		/// <summary>
		/// Uses Guid.Empty as the view id and passes no form properties.
		/// </summary>
		public View3DFullscreen(Form mdiParent, Document document, ViewMan3D viewMan) : this(mdiParent,document,viewMan,Guid.Empty,null) {}
		internal View3DFullscreen(Form mdiParent
		                  ,Document    document
		                  ,ViewMan3D   viewMan
                         ,Guid        viewGuid
		                  ,CyFormProps formProps) : base(null,document,viewGuid,formProps)
		{
			InitializeComponent();

			//
			// Set the style to get the control not to flash
			//
			this.CreateParams.ClassStyle |= (int)ClassStyles.CS_HREDRAW |
				(int)ClassStyles.CS_VREDRAW |
				(int)ClassStyles.CS_OWNDC;
			
			// AllPaintingInWmPaint, Opaque and the empty OnPaintBackground below work together:
			// the background is never erased, so the view map has to paint every pixel in OnPaint.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.UpdateStyles();

			// viewMan must not be null. The map it creates must be a ViewMap3D, otherwise
			// construction fails before any handler can run.
			ViewMap viewMap = viewMan.CreateViewMap(this);
			// The "as" cast gives null instead of throwing, so the check below can report a map of
			// the wrong type.
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if (viewMap3D == null)
				throw new BaseInvalidOperationException("viewMap is not of expected type!");

			// Must run before Load, which initializes whatever map was set here.
			SetViewMap(viewMap3D);

			string title    = ResourceHelper.GetString("strView3DFullscreenTitle");
			// Set after InitializeComponent, so it replaces the resource title. The result is the
			// document name, the separator and the localized view title.
			this.Text = this.Document.DocumentName + Document.docNameViewNameSeperator + title;
            // Runs after InitializeComponent, so this 20 overrides the designer's UpdateInterval
            // of 100. Moving it above that call would let the designer value win.
            this.walkthroughPanel.UpdateInterval = 20;
		}

		/// <summary>
		/// Always true for this view.
		/// </summary>
		public override bool IsGraphicView
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The two corner vectors (-1,-1,-1) and (1,1,1) span a cube of edge 2 centred on the
		/// origin.
		/// </summary>
		private void View3DFullscreen_Load(object sender,EventArgs e)
		{
			if (viewMap != null) 
				viewMap.InitViewMap(new Vector3(-1,-1,-1),new Vector3(1,1,1));
		}

		/// <summary>
		/// Left empty on purpose so no background erase happens between 3D frames.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// With UserPaint and Opaque set, this call does all of the form's drawing.
		/// </summary>
		private void View3DFullscreen_Paint(object sender,PaintEventArgs e)
		{
			if (viewMap != null)
				viewMap.OnPaint(sender,e);
		}

		private void View3DFullscreen_SizeChanged(object sender,System.EventArgs e)
		{
			if (viewMap != null)
				viewMap.OnSizeChanged(sender,e);
		}

		/// <summary>
		/// Never sets e.Cancel, so closing always goes ahead.
		/// </summary>
		private void View3DFullscreen_Closing(object sender,CancelEventArgs e)
		{

		}	

		private void View3DFullscreen_Closed(object sender,EventArgs e)
		{
			if (viewMap != null)
				viewMap.OnClosed(sender,e);
			// Cleared after the map is told of the close, so every handler's null check turns late
			// events into no-ops.
			viewMap = null;
		}

		private void View3DFullscreen_Activated(object sender, System.EventArgs e)
		{
			// The document's undo manager and TopMost follow activation. When deactivated, the
			// window drops out of topmost so other windows can come in front.
			this.Document.DocUndoManager.Activate();
			// The designer also starts the form with TopMost set to true.
			this.TopMost = true;
		}

		private void View3DFullscreen_Deactivate(object sender, System.EventArgs e)
		{
			this.Document.DocUndoManager.Deactivate();
			this.TopMost = false;
		}

		/// <summary>
		/// Only a right button gets a context menu; other buttons pass null, so the map must accept
		/// a missing menu.
		/// </summary>
		private void View3DFullscreen_MouseUp(object sender, MouseEventArgs e)
		{
			if (viewMap != null) 
			{
				if (e.Button == MouseButtons.Right) 
				{
					// A fresh menu is built on every right-click and the view map fills it. It is
					// shown only if the map added items.
					ContextMenu contextMenu = new ContextMenu();
					viewMap.OnMouseUp(sender,e,contextMenu);
	
					// Shown at the click point in this form's client coordinates.
					if (contextMenu.MenuItems.Count > 0) contextMenu.Show(this, new Point(e.X,e.Y));
				} 
				else 
					viewMap.OnMouseUp(sender,e,null);
			}
		}
		
		private void View3DFullscreen_MouseEnter(object sender,EventArgs e)
		{
			if (viewMap != null)
				viewMap.OnMouseEnter(sender,e);
		}

		private void View3DFullscreen_MouseDown(object sender,MouseEventArgs e)
		{
			if (viewMap != null)
				viewMap.OnMouseDown(sender,e);
		}

		/// <summary>
		/// Left empty, so the view map is not told when the mouse leaves.
		/// </summary>
		private void View3DFullscreen_MouseLeave(object sender,EventArgs e)
		{
		}

		private void View3DFullscreen_MouseMove(object sender,MouseEventArgs e)
		{
			if (viewMap != null) 
				viewMap.OnMouseMove(sender,e);
		}

		private void View3DFullscreen_MouseWheel(object sender,MouseEventArgs e)
		{
			if (viewMap != null) 
				viewMap.OnMouseWheel(sender,e);
		}

		private void View3DFullscreen_DoubleClick(object sender,EventArgs e)
		{	
			if (viewMap != null) 
				viewMap.OnDoubleClick(sender,e);
		}

		private void View3DFullscreen_KeyUp(object sender, KeyEventArgs e)
		{
			if (viewMap != null) 
			{
				viewMap.OnKeyUp(sender, e);
				// Marked handled after the view map sees the key. Escape also closes the window.
				// KeyPreview lets the form see keys before its child controls do.
				e.Handled = true;
				if(e.KeyCode == Keys.Escape)
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// Marks the key handled once the view map has seen it; unlike KeyUp, Escape is not checked
		/// here.
		/// </summary>
		private void View3DFullscreen_KeyDown(object sender, KeyEventArgs e)
		{
			if (viewMap != null) 
			{
				viewMap.OnKeyDown(sender, e);
				e.Handled = true;
			}
		}

		/// <summary>
		/// The map gets the drop first, and focus is reset even when no map is present.
		/// </summary>
		private void View3DFullscreen_DragDrop(object sender,DragEventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnDragDrop(sender,e);
			
			// Focus returns to the form so keyboard input reaches the 3D view after a drop. The
			// panel handlers below do the same.
			User32Api.SetFocus(this.Handle);
		}

		private void View3DFullscreen_DragEnter(object sender,DragEventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnDragEnter(sender,e);
		}

		private void View3DFullscreen_DragLeave(object sender,EventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnDragLeave(sender,e);
		}

		private void View3DFullscreen_DragOver(object sender,DragEventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnDragOver(sender,e);
		}

		/// <summary>
		/// The map can set the cursor feedback during a drag that starts from this view.
		/// </summary>
		private void View3DFullscreen_GiveFeedback(object sender,GiveFeedbackEventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnDragGiveFeedback(sender,e);		
		}

		private void View3DFullscreen_QueryContinueDrag(object sender,QueryContinueDragEventArgs e)
		{
			if (this.viewMap != null) 
				this.viewMap.OnQueryContinueDrag(sender,e);
		}

		#region Walkthrough events

		private void walkthroughPanel_MinimizeChanged(object sender, EventArgs e)
		{
			// Keeps the panel's bottom edge on the client bottom when its height changes, and
			// leaves X unchanged.
			this.walkthroughPanel.Location = new Point(this.walkthroughPanel.Location.X, this.ClientRectangle.Height - this.walkthroughPanel.Height);
			User32Api.SetFocus(this.Handle);
		}

		/// <summary>
		/// The panel's elapsed time is passed on unchanged. It is raised on the 20 interval set in
		/// the constructor.
		/// </summary>
		private void walkthroughPanel_RotateViewDown(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.RotateViewDown(sender, elapsedTime);
		}

		private void walkthroughPanel_RotateViewLeft(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.RotateViewLeft(sender, elapsedTime);  
		}

		private void walkthroughPanel_RotateViewRight(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.RotateViewRight(sender, elapsedTime);   
		}

		private void walkthroughPanel_RotateViewUp(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.RotateViewUp(sender, elapsedTime);   
		}

		private void walkthroughPanel_MoveViewBack(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewBack(sender, elapsedTime);  
		}

		private void walkthroughPanel_MoveViewDown(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewDown(sender, elapsedTime);   
		}

		private void walkthroughPanel_MoveViewForward(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewForward(sender, elapsedTime);   
		}

		private void walkthroughPanel_MoveViewLeft(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewLeft(sender, elapsedTime);    
		}

		private void walkthroughPanel_MoveViewRight(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewRight(sender, elapsedTime);   
		}

		private void walkthroughPanel_MoveViewUp(object sender, int elapsedTime)
		{
			if (this.viewMap != null) viewMap.MoveViewUp(sender, elapsedTime);   
		}

		/// <summary>
		/// Gives focus back to the form so that the keyboard drives the view again after a panel
		/// action.
		/// </summary>
		private void walkthroughPanel_ActionDone(object sender, EventArgs e)
		{
			User32Api.SetFocus(this.Handle);
		}

		/// <summary>
		/// Closes the form the same way as Escape, so View3DFullscreen_Closed notifies the map.
		/// </summary>
		private void closeButton_MouseClick(object sender, WalkthroughButton.MouseClickEventArgs e)
		{
			this.Close();
		}

		private void walkthroughPanel_ProcessingDialogKey(object sender, KeyEventArgs e)
		{
			// Keys seen by the panel or the close button go to the view map. Its result is ignored
			// here.
			if (this.viewMap != null) this.viewMap.ProcessDialogKey(e.KeyData);   
		}

		

        protected override bool ProcessDialogKey(Keys keyData)
		{
            // The view map gets the first chance. A key it consumes never reaches the base form.
            if (this.viewMap.ProcessDialogKey(keyData))
				return true;
			else
				return base.ProcessDialogKey(keyData);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Reads sizes, images, anchors and texts from the resource set for this type, then adds
		/// the panel and the button to the form. It also turns on KeyPreview and attaches every
		/// handler above. The constructor's style and interval changes run after this method.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources =  new System.Resources.ResourceManager(typeof(View3DFullscreen));
            this.closeButton = new Brivelin.CyGUI.Controls.WalkthroughButton();
            this.walkthroughPanel = new Brivelin.CyGUI.Controls.WalkthroughPanel();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.AccessibleDescription = resources.GetString("closeButton.AccessibleDescription");
            this.closeButton.AccessibleName = resources.GetString("closeButton.AccessibleName");
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("closeButton.Anchor")));
            this.closeButton.AutoScroll = ((bool)(resources.GetObject("closeButton.AutoScroll")));
            this.closeButton.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("closeButton.AutoScrollMargin")));
            this.closeButton.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("closeButton.AutoScrollMinSize")));
            this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
            this.closeButton.ContinousEvents = false;
            this.closeButton.DisabledImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.DisabledImage")));
            this.closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("closeButton.Dock")));
            this.closeButton.DownImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.DownImage")));
            this.closeButton.Enabled = ((bool)(resources.GetObject("closeButton.Enabled")));
            this.closeButton.EventInterval = 100;
            this.closeButton.Font = ((System.Drawing.Font)(resources.GetObject("closeButton.Font")));
            this.closeButton.HoverImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.HoverImage")));
            this.closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("closeButton.ImeMode")));
            this.closeButton.Location = ((System.Drawing.Point)(resources.GetObject("closeButton.Location")));
            this.closeButton.Name = "closeButton";
            this.closeButton.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.NormalImage")));
            this.closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("closeButton.RightToLeft")));
            this.closeButton.Size = ((System.Drawing.Size)(resources.GetObject("closeButton.Size")));
            this.closeButton.TabIndex = ((int)(resources.GetObject("closeButton.TabIndex")));
            this.closeButton.Visible = ((bool)(resources.GetObject("closeButton.Visible")));
            this.closeButton.MouseClick += new Brivelin.CyGUI.Controls.WalkthroughButton.MouseClickEventHandler(this.closeButton_MouseClick);
            this.closeButton.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.walkthroughPanel_ProcessingDialogKey);
            // 
            // walkthroughPanel
            // 
            this.walkthroughPanel.AccessibleDescription = resources.GetString("walkthroughPanel.AccessibleDescription");
            this.walkthroughPanel.AccessibleName = resources.GetString("walkthroughPanel.AccessibleName");
            this.walkthroughPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("walkthroughPanel.Anchor")));
            this.walkthroughPanel.AutoScroll = ((bool)(resources.GetObject("walkthroughPanel.AutoScroll")));
            this.walkthroughPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.AutoScrollMargin")));
            this.walkthroughPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.AutoScrollMinSize")));
            this.walkthroughPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("walkthroughPanel.BackgroundImage")));
            this.walkthroughPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("walkthroughPanel.Dock")));
            this.walkthroughPanel.Enabled = ((bool)(resources.GetObject("walkthroughPanel.Enabled")));
            this.walkthroughPanel.Font = ((System.Drawing.Font)(resources.GetObject("walkthroughPanel.Font")));
            this.walkthroughPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("walkthroughPanel.ImeMode")));
            this.walkthroughPanel.Location = ((System.Drawing.Point)(resources.GetObject("walkthroughPanel.Location")));
            this.walkthroughPanel.Minimized = false;
            this.walkthroughPanel.Name = "walkthroughPanel";
            this.walkthroughPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("walkthroughPanel.RightToLeft")));
            this.walkthroughPanel.Size = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.Size")));
            this.walkthroughPanel.TabIndex = ((int)(resources.GetObject("walkthroughPanel.TabIndex")));
            this.walkthroughPanel.UpdateInterval = 100;
            this.walkthroughPanel.Visible = ((bool)(resources.GetObject("walkthroughPanel.Visible")));
            this.walkthroughPanel.MinimizeChanged += new System.EventHandler(this.walkthroughPanel_MinimizeChanged);
            this.walkthroughPanel.MoveViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewLeft);
            this.walkthroughPanel.ActionDone += new System.EventHandler(this.walkthroughPanel_ActionDone);
            this.walkthroughPanel.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.walkthroughPanel_ProcessingDialogKey);
            this.walkthroughPanel.MoveViewBack += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewBack);
            this.walkthroughPanel.RotateViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewRight);
            this.walkthroughPanel.RotateViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewUp);
            this.walkthroughPanel.MoveViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewRight);
            this.walkthroughPanel.RotateViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewDown);
            this.walkthroughPanel.MoveViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewUp);
            this.walkthroughPanel.MoveViewForward += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewForward);
            this.walkthroughPanel.RotateViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_RotateViewLeft);
            this.walkthroughPanel.MoveViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.walkthroughPanel_MoveViewDown);
            // 
            // View3DFullscreen
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.walkthroughPanel);
            this.Controls.Add(this.closeButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.KeyPreview = true;
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "View3DFullscreen";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.ViewName = "View3DFullscreen";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.View3DFullscreen_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.View3DFullscreen_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.View3DFullscreen_Closing);
            this.SizeChanged += new System.EventHandler(this.View3DFullscreen_SizeChanged);
            this.Load += new System.EventHandler(this.View3DFullscreen_Load);
            this.DoubleClick += new System.EventHandler(this.View3DFullscreen_DoubleClick);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.View3DFullscreen_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.View3DFullscreen_DragDrop);
            this.Closed += new System.EventHandler(this.View3DFullscreen_Closed);
            this.Activated += new System.EventHandler(this.View3DFullscreen_Activated);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.View3DFullscreen_QueryContinueDrag);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.View3DFullscreen_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.View3DFullscreen_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.View3DFullscreen_MouseMove);
            this.MouseEnter += new System.EventHandler(this.View3DFullscreen_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.View3DFullscreen_MouseLeave);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.View3DFullscreen_DragEnter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.View3DFullscreen_KeyUp);
            this.DragLeave += new System.EventHandler(this.View3DFullscreen_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.View3DFullscreen_GiveFeedback);
            this.Deactivate += new System.EventHandler(this.View3DFullscreen_Deactivate);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
