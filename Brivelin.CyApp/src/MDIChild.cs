/*
 * Hosts a document view as an MDI child window and passes its mouse, keyboard, visibility and
 * timer events to an attached view map, which does the view-specific work. The map comes from
 * SetViewMap, or from an installed hook delegate when ActiveFoil and ViewMap are read. Hover tool
 * tips work as a small cycle: a mouse move with no button held starts a one-second timer. Its tick
 * asks a geographic view map for tip info at the cursor and shows the tip. The next move, click,
 * wheel, enter, leave or closing hides the tip again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;

namespace Brivelin.CyApp
{
	public class MDIChild : Form, IView
	{
		protected Brivelin.CyCore.Document	document;
		protected Form						mainForm;
		protected IViewMap					viewMap;
		private readonly ICyPersistFormProps persistentFormProps;
		private readonly Guid viewID;

		// Required designer variable.
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// When set, ActiveFoil and ViewMap ask this delegate for the current map, while event
		/// forwarding still uses the viewMap field.
		/// </summary>
		private ViewMapHookDelegate viewMapHook;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager	toolTipManager;
		/// <summary>
		/// Set when a tip is shown and cleared by the next move or StopToolTip; a tick that finds
		/// it set only stops the timer.
		/// </summary>
		private bool													showingToolTip;
		private System.Windows.Forms.Timer								toolTipTimer;
		internal MDIChild() : 
			this(null, null)
		{
		}

		public MDIChild(Form mdiParent, Document viewDocument) :
			this(mdiParent, viewDocument, Guid.Empty, CyFormProps.Empty)
		{
		}

		private readonly System.Windows.Forms.Timer		formTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Last mouse position seen by MouseMove, starting at (-1,-1) so the first real move always
		/// counts; PageUp and PageDown also use it as the position of their synthetic wheel events.
		/// </summary>
		private Point	oldLocation = new Point(-1, -1);

		internal MDIChild(Form mdiParent, Brivelin.CyCore.Document viewDocument, Guid viewGuid, CyFormProps initialFormProps)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MdiParent = mdiParent;
			mainForm = mdiParent;
			document = viewDocument;
			// An empty guid means the caller has no identity for the view, so a new one is made; a
			// non-empty guid is kept as given.
			viewID = (viewGuid == Guid.Empty) ? Guid.NewGuid() : viewGuid;
			viewMap = null;
			persistentFormProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.Position,
				initialFormProps, Rectangle.Empty);

			Closing += new CancelEventHandler(ViewClosing);
			Closed += new EventHandler(ViewClosed);
			formTimer.Tick += new EventHandler(formTimer_Tick);
		}

		public Guid ViewGuid
		{
			get { return viewID; }
		}

		public virtual bool IsGraphicView
		{
			get { return false; }
		}

		public Document Document
		{
			get { return document; }
		}

		public BFoil ActiveFoil
		{
			get
			{ 
				if(viewMapHook == null)
				{
					return (viewMap != null) ? viewMap.ActiveFoil : null;
				}
				else
				{
					// Unlike ViewMap, an exception from the hook is not caught here, and a null
					// hook result gives a null foil instead of falling back to the field.
					IViewMap invokedViewMap = viewMapHook();
					return (invokedViewMap != null) ? invokedViewMap.ActiveFoil : null;
				}
			}
		}

		public IViewMap ViewMap
		{
			get
			{
				if(viewMapHook != null)
				{
					// If the hook throws or returns null, the viewMap field is used instead.
					try
					{
						IViewMap hookMap = viewMapHook();
						return (hookMap != null) ? hookMap : viewMap;
					}
					catch
					{
						return viewMap;
					}
				}
				else
				{
					return viewMap;
				}
			}
		}


		public string ViewName
		{
			get { return this.Text; }
			set 
			{ 
				// Null is ignored, so the caption keeps its previous text.
				if(value != null)
				{
					this.Text = value;
				}
			}
		}

		public ICyPersistFormProps FormProps
		{
			get { return persistentFormProps; }
		}

		public System.Windows.Forms.Timer FormTimer
		{
			get { return formTimer; }
		}

		public ViewMapHookDelegate ViewMapHook
		{
			set { viewMapHook = value; }
		}

		protected virtual void ViewClosing(object sender, CancelEventArgs e)
		{
			Brivelin.CyCore.Application.OnMdiChildClosing(sender as IView, e);
			StopToolTip();
		}

		protected virtual void ViewClosed(object sender, EventArgs e)
		{
			Brivelin.CyCore.Application.OnMdiChildClosed(sender as IView);
		}

		private void MDIChild_VisibleChanged(object sender, EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnVisibleChanged(sender, e);
			}
		}

		private void formTimer_Tick(object sender, EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnFormTimer(sender, e);
			}
		}

		private void toolTipTimer_Tick(object sender, EventArgs e)
		{
			if(showingToolTip)
			{
				toolTipTimer.Stop();
				toolTipTimer.Enabled = false;
				return;
			}
			// Only a ViewMapGeo can give tip info at a point, and tips also require the parent's
			// tool tip setting.
			if((viewMap as ViewMapGeo) == null)
			{				
				return;
			}
			if(!ToolTipsEnabled)
			{
				return;
			}

			// generate point
			Point cursorPos = Cursor.Position;
			// Cursor.Position is in screen coordinates, but the view map expects client
			// coordinates of this form.
			Point clientPoint = PointToClient(cursorPos);

			// get tooltip from viewmap
			ViewMapGeo geoMap = (ViewMapGeo)viewMap;
			ObjectToolTipInfo tipInfo = geoMap.GetToolTipInfoAtPoint(clientPoint);

			// show tool tip
			if(tipInfo != null)
			{
				Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraTipInfo = toolTipManager.GetUltraToolTip(this);
				ultraTipInfo.ToolTipText = tipInfo.ToolTipText;
				ultraTipInfo.ToolTipTextFormatted = tipInfo.ToolTipText;
				ultraTipInfo.ToolTipTitle = tipInfo.ToolTipTitle;
				ultraTipInfo.Appearance.Image = tipInfo.ToolTipImage;
				// Custom shows the image placed in Appearance, while None leaves out the image
				// area when the tip has no image.
				ultraTipInfo.ToolTipImage = (tipInfo.ToolTipImage != null) ? Infragistics.Win.ToolTipImage.Custom : Infragistics.Win.ToolTipImage.None;

				ultraTipInfo.Enabled = Infragistics.Win.DefaultableBoolean.True;
				toolTipManager.ShowToolTip(this);
				showingToolTip = true;
			}

			// clean up
			toolTipTimer.Stop();
			toolTipTimer.Enabled = false;
		}

		private void MDIChild_KeyDown(object sender, KeyEventArgs e)
		{
			// PageUp and PageDown act as one wheel notch up (120) or down (-120) at the last mouse
			// position, so the view map handles them like scrolling.
			if(e.KeyCode == Keys.PageUp)
			{
				this.MDIChild_MouseWheel(this, new MouseEventArgs(MouseButtons.None, 0,
					oldLocation.X, oldLocation.Y, 120));
				return;
			}
			if(e.KeyCode == Keys.PageDown)
			{
				this.MDIChild_MouseWheel(this, new MouseEventArgs(MouseButtons.None, 0,
					oldLocation.X, oldLocation.Y, -120));
				return;
			}
		}

		private void MDIChild_DoubleClick(object sender, EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDoubleClick(sender, e);
			}
			StopToolTip();
		}

		private void MDIChild_MouseDown(object sender, MouseEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnMouseDown(sender, e);
			}
			StopToolTip();
		}

		private void MDIChild_MouseEnter(object sender, EventArgs e)
		{
			if(this is View3DFullscreen)
			{
				return;
			}
			Type activeType = MdiParent.ActiveControl.GetType();
			// Focus stays on a plain MDIChild subclass that is not a CyBaseChild; otherwise focus
			// moves to the active MDI child, or to this form if no child is active.
			if(activeType.IsSubclassOf(typeof(MDIChild)) &&
				!activeType.IsSubclassOf(typeof(CyBaseChild)))
			{
				// don't change
			}
			else
			{
				// we change construction base grid control to active control
				if(MdiParent.ActiveMdiChild != null)
				{
					MdiParent.ActiveControl = MdiParent.ActiveMdiChild;
				}
				else
				{
					MdiParent.ActiveControl = this;
				}
			}
			if(viewMap != null)
			{
				viewMap.OnMouseEnter(sender, e);
			}
			StopToolTip();
		}

		private void MDIChild_MouseLeave(object sender, EventArgs e)
		{
			if(this is View3DFullscreen)
			{
				return;
			}
			if(viewMap != null)
			{
				viewMap.OnMouseLeave(sender, e);
			}
			StopToolTip();
		}

		private void MDIChild_MouseMove(object sender, MouseEventArgs e)
		{
			// A move event at an unchanged point is dropped, so the view map is not notified again
			// and the tip timer is not re-armed.
			if(e.Location == oldLocation)
			{
				return;
			}
			oldLocation = e.Location;
			if(viewMap != null)
			{
				viewMap.OnMouseMove(sender, e);
			}
			if(showingToolTip)
			{
				toolTipManager.HideToolTip();
				showingToolTip = false;
			}
			// Tips are only armed while no button is held, so drags never start the timer.
			if(e.Button == MouseButtons.None)
			{
				if(!ToolTipsEnabled)
				{
					return;
				}

				toolTipTimer.Enabled = true;
				toolTipTimer.Start();			
			}
		}

		private void MDIChild_MouseUp(object sender, MouseEventArgs e)
		{
			// On a right click the view map fills a new context menu, which is shown at the click
			// point only if the map added items; other buttons pass a null menu.
			if(e.Button == MouseButtons.Right)
			{
				ContextMenu cm = new ContextMenu();
				if(viewMap != null)
				{
					viewMap.OnMouseUp(sender, e, cm);
				}
				if(cm.MenuItems.Count > 0)
				{
					cm.Show(this, new Point(e.X, e.Y));
				}
			}
			else
			{
				if(viewMap != null)
				{
					viewMap.OnMouseUp(sender, e, null);
				}
			}
			StopToolTip();
		}

		private void MDIChild_MouseWheel(object sender, MouseEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnMouseWheel(sender, e);
			}
			StopToolTip();
		}

		public string GetViewTitle()
		{
			// Returns the text after the separator. For example, with the separator at index 5 and
			// 3 characters long, firstViewLetter is 8, and a 12-character caption yields its last
			// 4 characters. Without a separator, the whole caption is returned.
			int indexOfDivider = Text.IndexOf(Document.docNameViewNameSeperator);
			if(indexOfDivider >= 0)
			{
				int firstViewLetter = indexOfDivider + Document.docNameViewNameSeperator.Length;
				int length = Text.Length - firstViewLetter;
				return Text.Substring(firstViewLetter, length);
			}
			else
			{
				return Text;
			}
		}


		protected void SetViewMap(IViewMap viewMap)
		{
			this.viewMap = viewMap;
		}

		private void StopToolTip()
		{
			toolTipTimer.Stop();
			toolTipManager.HideToolTip();
			showingToolTip = false;
			toolTipTimer.Enabled = false;
			// Also disables this form's tip entry, so the manager shows nothing until a timer tick
			// enables the entry again.
			toolTipManager.GetUltraToolTip(this).Enabled = Infragistics.Win.DefaultableBoolean.False;
		}

		private bool ToolTipsEnabled
		{
			get
			{
				MDIParent mdiParent = MdiParent as MDIParent;
				// False when the parent is not an MDIParent, including when there is no parent.
				return mdiParent != null && mdiParent.ToolTipsEnabled;
			}
		}

		/// <summary>
		/// Creates the tip manager and the 1000 ms tip timer inside the components container, and
		/// wires the form's input handlers; it runs before the constructor assigns the other
		/// fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.toolTipTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// toolTipManager
			// 
			this.toolTipManager.ContainingControl = this;
			this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
			// 
			// toolTipTimer
			// 
			this.toolTipTimer.Interval = 1000;
			this.toolTipTimer.Tick += new System.EventHandler(this.toolTipTimer_Tick);
			// 
			// MDIChild
			// 
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "MDIChild";
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MDIChild_MouseWheel);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MDIChild_MouseUp);
			this.MouseEnter += new System.EventHandler(this.MDIChild_MouseEnter);
			this.DoubleClick += new System.EventHandler(this.MDIChild_DoubleClick);
			this.VisibleChanged += new System.EventHandler(this.MDIChild_VisibleChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MDIChild_MouseDown);
			this.MouseLeave += new System.EventHandler(this.MDIChild_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MDIChild_MouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MDIChild_KeyDown);
			this.ResumeLayout(false);

		}
	}
}
