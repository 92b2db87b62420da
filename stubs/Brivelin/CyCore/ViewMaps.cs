// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the view managers (what a view shows) and the view maps
// (what a view window hands its events and commands to). Written for this project from the
// callers in Brivelin.CyApp.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Settings;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore
{
    public enum ViewUpdateReason
    {
        MapChanged
    }

    /// <summary>
    /// Gives a view the map to use instead of its own (null: its own).
    /// </summary>
    public delegate IViewMap ViewMapHookDelegate();

    /// <summary>
    /// The tooltip of an object under the cursor.
    /// </summary>
    public class ObjectToolTipInfo
    {
        public string ToolTipText { get; set; }

        public string ToolTipTitle { get; set; }

        public Image ToolTipImage { get; set; }
    }

    /// <summary>
    /// What a view window hands its events and commands to.
    /// </summary>
    public interface IViewMap
    {
        BFoil ActiveFoil { get; set; }

        BView ViewFoil { get; set; }

        void Print();

        void UpdateView(ViewUpdateReason reason, object data);

        void InitViewMap(Vector3 min, Vector3 max);

        void OnVisibleChanged(object sender, EventArgs e);

        void OnFormTimer(object sender, EventArgs e);

        void OnDoubleClick(object sender, EventArgs e);

        void OnMouseDown(object sender, MouseEventArgs e);

        void OnMouseEnter(object sender, EventArgs e);

        void OnMouseLeave(object sender, EventArgs e);

        void OnMouseMove(object sender, MouseEventArgs e);

        /// <summary>
        /// contextMenu (null for other buttons than the right one) gets the map's menu items.
        /// </summary>
        void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu);

        void OnMouseWheel(object sender, MouseEventArgs e);

        void OnActivated(object sender, EventArgs e);

        void OnDeactivated(object sender, EventArgs e);

        void OnPaint(object sender, PaintEventArgs e);

        void OnSizeChanged(object sender, EventArgs e);

        void OnClosed(object sender, EventArgs e);

        void OnKeyUp(object sender, KeyEventArgs e);

        void OnKeyDown(object sender, KeyEventArgs e);

        void OnDragDrop(object sender, DragEventArgs e);

        void OnDragEnter(object sender, DragEventArgs e);

        void OnDragLeave(object sender, EventArgs e);

        void OnDragOver(object sender, DragEventArgs e);

        void OnDragGiveFeedback(object sender, GiveFeedbackEventArgs e);

        void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e);

        void RotateViewDown(object sender, int elapsedTime);

        void RotateViewLeft(object sender, int elapsedTime);

        void RotateViewRight(object sender, int elapsedTime);

        void RotateViewUp(object sender, int elapsedTime);

        void MoveViewBack(object sender, int elapsedTime);

        void MoveViewDown(object sender, int elapsedTime);

        void MoveViewForward(object sender, int elapsedTime);

        void MoveViewLeft(object sender, int elapsedTime);

        void MoveViewRight(object sender, int elapsedTime);

        void MoveViewUp(object sender, int elapsedTime);

        /// <summary>
        /// True when the map used the key.
        /// </summary>
        bool ProcessDialogKey(Keys keyData);
    }

    public interface IViewMapGeo
    {
        void ZoomIn();

        void ZoomOut();

        void ZoomAll();
    }

    /// <summary>
    /// A view window's map. Commands (print, update, zoom, walkthrough moves, ...) are recorded in
    /// LastCall; the window events keep the state they change (active, size, closed). Nothing is
    /// drawn and no object is hit by the mouse.
    /// </summary>
    public class ViewMap : IViewMap
    {
        public ViewMap(ViewMan viewMan, Form window)
        {
            ViewMan = viewMan;
            Window = window;
        }

        public ViewMan ViewMan { get; private set; }

        public Form Window { get; private set; }

        /// <summary>
        /// The window as a view (null for a window that is none).
        /// </summary>
        public IView View
        {
            get { return Window as IView; }
        }

        public BFoil ActiveFoil { get; set; }

        public BView ViewFoil { get; set; }

        public bool IsActive { get; private set; }

        public Size ClientSize { get; private set; }

        /// <summary>
        /// The last command handed to the map (its name and the program's arguments).
        /// </summary>
        public CommandCall LastCall { get; private set; }

        public void Print()
        {
            Record("Print");
        }

        public void UpdateView(ViewUpdateReason reason, object data)
        {
            Record("UpdateView", reason, data);
            if (Window != null)
                Window.Invalidate();
        }

        public virtual void InitViewMap(Vector3 min, Vector3 max)
        {
        }

        public void OnVisibleChanged(object sender, EventArgs e)
        {
        }

        public void OnFormTimer(object sender, EventArgs e)
        {
        }

        public void OnDoubleClick(object sender, EventArgs e)
        {
        }

        public void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        public void OnMouseEnter(object sender, EventArgs e)
        {
        }

        public void OnMouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the pointer's position in the view in the main window's coordinate panels (the
        /// stand-in computes no world coordinates).
        /// </summary>
        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            Application.NotifyMainWindow(w => w.StatusCoord = e.X + "\t" + e.Y + "\t0");
        }

        public void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
        }

        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
        }

        public void OnActivated(object sender, EventArgs e)
        {
            IsActive = true;
        }

        public void OnDeactivated(object sender, EventArgs e)
        {
            IsActive = false;
        }

        public virtual void OnPaint(object sender, PaintEventArgs e)
        {
        }

        public void OnSizeChanged(object sender, EventArgs e)
        {
            if (Window != null)
                ClientSize = Window.ClientSize;
        }

        public void OnClosed(object sender, EventArgs e)
        {
        }

        public void OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        public void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        public void OnDragDrop(object sender, DragEventArgs e)
        {
        }

        public void OnDragEnter(object sender, DragEventArgs e)
        {
        }

        public void OnDragLeave(object sender, EventArgs e)
        {
        }

        public void OnDragOver(object sender, DragEventArgs e)
        {
        }

        public void OnDragGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        public void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }

        public void RotateViewDown(object sender, int elapsedTime)
        {
            Record("RotateViewDown", elapsedTime);
        }

        public void RotateViewLeft(object sender, int elapsedTime)
        {
            Record("RotateViewLeft", elapsedTime);
        }

        public void RotateViewRight(object sender, int elapsedTime)
        {
            Record("RotateViewRight", elapsedTime);
        }

        public void RotateViewUp(object sender, int elapsedTime)
        {
            Record("RotateViewUp", elapsedTime);
        }

        public void MoveViewBack(object sender, int elapsedTime)
        {
            Record("MoveViewBack", elapsedTime);
        }

        public void MoveViewDown(object sender, int elapsedTime)
        {
            Record("MoveViewDown", elapsedTime);
        }

        public void MoveViewForward(object sender, int elapsedTime)
        {
            Record("MoveViewForward", elapsedTime);
        }

        public void MoveViewLeft(object sender, int elapsedTime)
        {
            Record("MoveViewLeft", elapsedTime);
        }

        public void MoveViewRight(object sender, int elapsedTime)
        {
            Record("MoveViewRight", elapsedTime);
        }

        public void MoveViewUp(object sender, int elapsedTime)
        {
            Record("MoveViewUp", elapsedTime);
        }

        /// <summary>
        /// Uses no key.
        /// </summary>
        public bool ProcessDialogKey(Keys keyData)
        {
            return false;
        }

        /// <summary>
        /// Records a command handed to the map.
        /// </summary>
        internal void Record(string name, params object[] arguments)
        {
            LastCall = new CommandCall(name, arguments);
        }
    }

    /// <summary>
    /// The map of a view that shows geometry: it zooms and gives tooltips (none: nothing is drawn,
    /// so nothing is under the cursor).
    /// </summary>
    public class ViewMapGeo : ViewMap, IViewMapGeo
    {
        public ViewMapGeo(ViewMan viewMan, Form window)
            : base(viewMan, window)
        {
        }

        public void ZoomIn()
        {
            Record("ZoomIn");
        }

        public void ZoomOut()
        {
            Record("ZoomOut");
        }

        public void ZoomAll()
        {
            Record("ZoomAll");
        }

        public ObjectToolTipInfo GetToolTipInfoAtPoint(Point point)
        {
            return null;
        }
    }

    /// <summary>
    /// How a 3D view is drawn.
    /// </summary>
    public class Renderer
    {
        public Renderer()
        {
            DisplayMode = DisplayMode.FullFeatured;
            BackgroundMode = BackgroundMode.Color;
            BackgroundColor = Color.LightSteelBlue;
            TopColor = Color.SteelBlue;
            HighColor = Color.LightSteelBlue;
            LowColor = Color.WhiteSmoke;
            BottomColor = Color.White;
        }

        public DisplayMode DisplayMode { get; set; }

        public BackgroundMode BackgroundMode { get; set; }

        public Color BackgroundColor { get; set; }

        /// <summary>
        /// The path of the background picture, or null.
        /// </summary>
        public string BackgroundImage { get; set; }

        public Color TopColor { get; set; }

        public Color HighColor { get; set; }

        public Color LowColor { get; set; }

        public Color BottomColor { get; set; }
    }

    /// <summary>
    /// The map of a 3D view: display and background mode, projection, lights, the camera (eye and
    /// target) and the sun and moon data applied. It only fills the window with its background.
    /// </summary>
    public class ViewMap3D : ViewMapGeo
    {
        public ViewMap3D(ViewMan viewMan, Form window)
            : base(viewMan, window)
        {
            Renderer = new Renderer();
            Eye = new Vector3(10, -10, 10);
            Target = new Vector3(0, 0, 0);
            Application.VisuSettings.View.ApplyToViewMap(this);
        }

        public Renderer Renderer { get; private set; }

        public DisplayMode DisplayMode
        {
            get { return Renderer.DisplayMode; }
            set
            {
                Renderer.DisplayMode = value;
                Invalidate();
            }
        }

        public BackgroundMode BackgroundMode
        {
            get { return Renderer.BackgroundMode; }
            set
            {
                Renderer.BackgroundMode = value;
                Invalidate();
            }
        }

        public bool IsOrtho { get; set; }

        public bool InternalLightsOn { get; set; }

        public Vector3 Eye { get; set; }

        public Vector3 Target { get; set; }

        /// <summary>
        /// The viewpoint set last, or null.
        /// </summary>
        public BViewPoint CurrentViewPoint { get; private set; }

        /// <summary>
        /// The sun and moon data applied last, or null.
        /// </summary>
        public SunAndMoonData SunAndMoon { get; set; }

        /// <summary>
        /// Looks at the middle of the extent from a distance of its diagonal.
        /// </summary>
        public override void InitViewMap(Vector3 min, Vector3 max)
        {
            base.InitViewMap(min, max);
            Target = (min + max) * 0.5;
            double distance = Math.Max((max - min).Length, 1.0);
            Eye = Target + new Vector3(distance, -distance, distance);
        }

        /// <summary>
        /// A new viewpoint of the current camera, named "Viewpoint n" (not yet in the document).
        /// </summary>
        public BViewPoint ExtractViewPoint()
        {
            Document document = View != null && View.Document != null ? View.Document : ViewMan.Document;
            BViewPoint viewPoint = new BViewPoint(document, new Vector3(Eye), new Vector3(Target));
            viewPoint.Props.ObjectName = "Viewpoint " + (document.InternalFoil.BaseObjectList.OfType<BViewPoint>().Count() + 1);
            return viewPoint;
        }

        public void SetViewpoint(BViewPoint viewPoint)
        {
            CurrentViewPoint = viewPoint;
            Eye = new Vector3(viewPoint.Eye);
            Target = new Vector3(viewPoint.Target);
            Invalidate();
        }

        public void DetachWorldViewFromHandle()
        {
        }

        public void AttachWorldViewToWindow()
        {
        }

        public void Raytrace()
        {
            Record("Raytrace");
        }

        public void Walkthrough()
        {
            Record("Walkthrough");
        }

        public override void OnPaint(object sender, PaintEventArgs e)
        {
            Rectangle area = Window == null ? e.ClipRectangle : Window.ClientRectangle;
            if (area.Width <= 0 || area.Height <= 0)
                return;
            if (BackgroundMode == BackgroundMode.Gradient)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(area, Renderer.TopColor, Renderer.BottomColor, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, area);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(Renderer.BackgroundColor))
                    e.Graphics.FillRectangle(brush, area);
            }
        }

        private void Invalidate()
        {
            if (Window != null)
                Window.Invalidate();
        }
    }

    /// <summary>
    /// What the views of one kind show of a document: its objects in drawing order (by
    /// DrawingPriority, lowest first).
    /// </summary>
    public abstract class ViewMan
    {
        private readonly BaseObjectCollList objects = new BaseObjectCollList();

        protected ViewMan(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }

        public BaseObjectCollList Objects
        {
            get { return objects; }
        }

        public abstract ViewMap CreateViewMap(Form window);

        /// <summary>
        /// Takes in every object on the document's drawing foils.
        /// </summary>
        public void InsertAllObjects()
        {
            objects.Clear();
            foreach (BFoil foil in Document.DocumentGroup.BaseObjectList.OfType<BFoil>().Where(f => f.IsSelectable))
            {
                foreach (IBaseObject baseObject in foil.BaseObjectList)
                    Insert(baseObject as BaseObject);
            }
        }

        internal void Insert(BaseObject baseObject)
        {
            if (baseObject == null || objects.Contains(baseObject))
                return;
            int index = objects.FindIndex(o => o.DrawingPriority > baseObject.DrawingPriority);
            objects.Insert(index < 0 ? objects.Count : index, baseObject);
        }

        internal void Remove(BaseObject baseObject)
        {
            objects.Remove(baseObject);
        }
    }

    public class ViewMan2D : ViewMan
    {
        [Flags]
        public enum RepresentationFlag
        {
            None = 0,
            Exact3DInObjects = 1,
            Contour3DInObjects = 2,
            SectionWithHiddenLine = 4
        }

        public ViewMan2D(Document document)
            : base(document)
        {
            Scale = 1.0;
        }

        public double Scale { get; set; }

        public RepresentationFlag RepresentationFlags { get; set; }

        public override ViewMap CreateViewMap(Form window)
        {
            return new ViewMapGeo(this, window);
        }
    }

    /// <summary>
    /// The view manager of a section view.
    /// </summary>
    public class ViewManSection : ViewMan2D
    {
        public ViewManSection(Document document)
            : base(document)
        {
            ClipLineProps = new LineProperties();
            ClipDefaultFillProps = new FillProperties();
        }

        public LineProperties ClipLineProps { get; set; }

        public FillProperties ClipDefaultFillProps { get; set; }
    }

    public class ViewMan3D : ViewMan
    {
        public ViewMan3D(Document document)
            : base(document)
        {
        }

        public override ViewMap CreateViewMap(Form window)
        {
            return new ViewMap3D(this, window);
        }
    }
}
