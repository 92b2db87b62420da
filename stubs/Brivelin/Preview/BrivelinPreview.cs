// Plain stand-in for the Brivelin.Preview 3D viewer control (a renderer, not rebuilt): a WinForms
// control that keeps a real scene tree, the camera and view settings and the measurements, and
// draws nothing. Picking works on a fixed top-down view mapping (see MouseToWorld). Written for
// this project from CyroLor's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.Preview
{
    /// <summary>
    /// Ray-tracing quality (stored as an int).
    /// </summary>
    public enum AntialiasMode
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }

    /// <summary>
    /// The viewer's measurement list and redraw.
    /// </summary>
    public interface IBrivelinPreview
    {
        int MeasurementCount { get; }

        /// <summary>
        /// Gives the nodes of measurement index and copies its two points into point1 and point2.
        /// </summary>
        void GetMeasurement(int index, ref ISceneNode node1, Vector3 point1, ref ISceneNode node2, Vector3 point2);

        /// <summary>
        /// Appends a measurement between point1 on node1 and point2 on node2 (the points are copied).
        /// </summary>
        void AddMeasurement(ISceneNode node1, Vector3 point1, ISceneNode node2, Vector3 point2);

        void Redraw();
    }

    /// <summary>
    /// The viewer's camera: plain values, kept as set (they don't move each other).
    /// </summary>
    public class PreviewCamera
    {
        public PreviewCamera()
        {
            UpZ = 1;
        }

        public double Phi { get; set; }

        public double Psi { get; set; }

        public double UpX { get; set; }

        public double UpY { get; set; }

        public double UpZ { get; set; }

        public double TargetX { get; set; }

        public double TargetY { get; set; }

        public double TargetZ { get; set; }

        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public double PositionZ { get; set; }
    }

    /// <summary>
    /// The viewer's scene: its top-level nodes.
    /// </summary>
    public class PreviewScene
    {
        private readonly SceneNode root;

        internal PreviewScene(SceneNode root)
        {
            this.root = root;
        }

        /// <summary>
        /// Makes the node a top-level node of the scene (it leaves its old parent).
        /// </summary>
        public void AddObject(ISceneNode node)
        {
            root.AddChild(node);
        }
    }

    /// <summary>
    /// The 3D viewer control. It draws nothing; its scene is a tree of nodes under a hidden root.
    /// Nodes it creates (AddObject, CreateGroup, CreateConstructor) start at the top level of the
    /// scene; AddChild and Parent move them from there.
    /// </summary>
    public class BrivelinPreview : UserControl, IBrivelinPreview
    {
        /// <summary>
        /// World units per pixel at Zoom 1.
        /// </summary>
        public const double UnitsPerPixel = 0.01;

        private readonly SceneNode root = new SceneNode();
        private readonly PreviewScene scene;
        private readonly PreviewCamera camera = new PreviewCamera();
        private readonly List<Measurement> measurements = new List<Measurement>();
        private double zoom = 1;

        public BrivelinPreview()
        {
            root.IsSceneRoot = true;
            root.Name = "Scene";
            scene = new PreviewScene(root);
            DisplayMode = DisplayMode.ShadedTexturedEdge;
            BackgroundMode = BackgroundMode.Color;
            BackgroundColor = Color.White;
            BackgroundTopColor = Color.White;
            BackgroundBottomColor = Color.White;
            BackgroundHighColor = Color.White;
            BackgroundLowColor = Color.White;
            BackpicURL = string.Empty;
            InternalLightsOn = true;
            MeasurementsVisible = true;
            MeasurementLabel = string.Empty;
            MeasurementFactor = 1;
            RayAntialias = AntialiasMode.High;
        }

        #region Scene

        /// <summary>
        /// The node the application works on; plain state, set by the callers.
        /// </summary>
        public ISceneNode CurrentObject { get; set; }

        public PreviewScene Scene
        {
            get { return scene; }
        }

        /// <summary>
        /// Loads a model file. The .cyg format can't be read, so every file gives the same
        /// stand-in: a node named after the file holding one geometry node, a unit box from
        /// (-0.5, -0.5, 0) to (0.5, 0.5, 1) with a base material. Its DefaultZ, the height of its
        /// centre when it stands on the ground, is 0.5. The node is added at the top level of the
        /// scene; CurrentObject is left as it is.
        /// </summary>
        public ISceneNode AddObject(string file)
        {
            string name = string.IsNullOrEmpty(file) ? string.Empty : Path.GetFileNameWithoutExtension(file.Replace('\\', '/'));
            GroupNode node = new GroupNode();
            node.Name = name;
            GeometryNode box = new GeometryNode();
            box.Name = name;
            box.Material = SceneManager.CreateBaseMaterial();
            for (int i = 0; i < 8; i++)
                box.AddVertex((i & 1) == 0 ? -0.5 : 0.5, (i & 2) == 0 ? -0.5 : 0.5, (i & 4) == 0 ? 0 : 1, 0, 0);
            box.AddFace();
            node.AddChild(box);
            node.DefaultZ = 0.5;
            root.AddChild(node);
            return node;
        }

        /// <summary>
        /// Takes the node out of the scene (from wherever it hangs); null is ignored.
        /// </summary>
        public void DeleteObject(ISceneNode node)
        {
            SceneNode sceneNode = node as SceneNode;
            if (sceneNode != null)
                sceneNode.Detach();
        }

        /// <summary>
        /// A new empty group at the top level of the scene.
        /// </summary>
        public IGroupNode CreateGroup()
        {
            GroupNode node = new GroupNode();
            root.AddChild(node);
            return node;
        }

        /// <summary>
        /// A new geometry node without vertices or material at the top level of the scene.
        /// </summary>
        public IGeometryNode CreateConstructor()
        {
            GeometryNode node = new GeometryNode();
            root.AddChild(node);
            return node;
        }

        public IMaterial CreateMaterial()
        {
            return SceneManager.CreateBaseMaterial();
        }

        public ITexture LoadTexture(string file)
        {
            return SceneManager.LoadTexture(file);
        }

        /// <summary>
        /// The material already loaded from file, else a newly loaded one (as SceneManager).
        /// </summary>
        public IMaterial LoadMaterial(string file)
        {
            return SceneManager.FindMaterial(file) ?? SceneManager.LoadMaterial(file);
        }

        /// <summary>
        /// Removes every node from the scene; CurrentObject becomes null. Measurements are kept.
        /// </summary>
        public void ClearScene()
        {
            while (root.ChildCount > 0)
                root.RemoveChild(root.GetChild(0));
            CurrentObject = null;
        }

        /// <summary>
        /// The .cyg format can't be written: returns false.
        /// </summary>
        public bool SaveObject(ISceneNode node, string file)
        {
            return false;
        }

        /// <summary>
        /// Nothing to fit: the view mapping stays as it is.
        /// </summary>
        public void ShowAll()
        {
            Redraw();
        }

        public void Redraw()
        {
            Invalidate();
        }

        public void InvalidateCaches()
        {
        }

        #endregion

        #region Picking

        /// <summary>
        /// The point of the ground plane z = 0 under the client point (x, y), as a new vector.
        /// The view mapping is a fixed top-down one: the client centre shows (Camera.TargetX,
        /// Camera.TargetY), one pixel is UnitsPerPixel / Zoom world units, x grows to the right
        /// and y grows upwards (against the pixel rows):
        ///   world x = TargetX + (x - ClientSize.Width / 2.0) * UnitsPerPixel / Zoom
        ///   world y = TargetY - (y - ClientSize.Height / 2.0) * UnitsPerPixel / Zoom
        /// The camera angles do not enter; snapping is not done.
        /// </summary>
        public Vector3 MouseToWorld(int x, int y, bool snap)
        {
            double scale = UnitsPerPixel / (zoom > 0 ? zoom : 1);
            Size size = ClientSize;
            return new Vector3(
                camera.TargetX + (x - size.Width / 2.0) * scale,
                camera.TargetY - (y - size.Height / 2.0) * scale,
                0);
        }

        /// <summary>
        /// As MouseToWorld(x, y, snap); the dragged node does not change the result.
        /// </summary>
        public Vector3 MouseToWorld(int x, int y, ISceneNode dragged, bool snap)
        {
            return MouseToWorld(x, y, snap);
        }

        /// <summary>
        /// Picks at the client point (x, y): hit becomes the ground point of MouseToWorld. The hit
        /// node (sub) is the visible geometry node whose own vertices' world box covers that point
        /// in x and y, taking the smallest such box footprint (then the highest box top, then the
        /// deeper node, then the later one in tree order); top is its ancestor at the top level of
        /// the scene. A node counts as visible when it and all its ancestors are. When nothing is
        /// hit, top and sub become null.
        /// </summary>
        public void PickObject(int x, int y, ref Vector3 hit, ref ISceneNode top, ref ISceneNode sub)
        {
            Vector3 ground = MouseToWorld(x, y, false);
            hit = ground;
            SceneNode best = null;
            double bestArea = 0, bestTop = 0;
            int bestDepth = 0;
            Stack<KeyValuePair<SceneNode, int>> open = new Stack<KeyValuePair<SceneNode, int>>();
            for (int i = root.Children.Count - 1; i >= 0; i--)
                open.Push(new KeyValuePair<SceneNode, int>(root.Children[i], 1));
            while (open.Count > 0)
            {
                KeyValuePair<SceneNode, int> entry = open.Pop();
                SceneNode node = entry.Key;
                int depth = entry.Value;
                if (!node.Visible)
                    continue;
                for (int i = node.Children.Count - 1; i >= 0; i--)
                    open.Push(new KeyValuePair<SceneNode, int>(node.Children[i], depth + 1));
                Box box = node.ComputeBox(false);
                const double eps = 1e-9;
                if (box.IsEmpty || ground.x < box.Min.x - eps || ground.x > box.Max.x + eps
                    || ground.y < box.Min.y - eps || ground.y > box.Max.y + eps)
                    continue;
                double area = (box.Max.x - box.Min.x) * (box.Max.y - box.Min.y);
                double boxTop = box.Max.z;
                bool better = best == null || area < bestArea
                    || (area == bestArea && (boxTop > bestTop || (boxTop == bestTop && depth >= bestDepth)));
                if (better)
                {
                    best = node;
                    bestArea = area;
                    bestTop = boxTop;
                    bestDepth = depth;
                }
            }
            sub = best;
            top = best == null ? null : best.Root;
        }

        /// <summary>
        /// The picking data for the client point (x, y), as the viewer would hand it to a click or
        /// drag handler (not snapped).
        /// </summary>
        public ObjectPickedEventArgs CreatePickedEventArgs(int x, int y)
        {
            Vector3 hit = null;
            ISceneNode top = null, sub = null;
            PickObject(x, y, ref hit, ref top, ref sub);
            return new ObjectPickedEventArgs(top, sub, hit, false);
        }

        #endregion

        #region Measurements

        private sealed class Measurement
        {
            public ISceneNode Node1;
            public Vector3 Point1;
            public ISceneNode Node2;
            public Vector3 Point2;
        }

        public int MeasurementCount
        {
            get { return measurements.Count; }
        }

        public void AddMeasurement(ISceneNode node1, Vector3 point1, ISceneNode node2, Vector3 point2)
        {
            Measurement measurement = new Measurement();
            measurement.Node1 = node1;
            measurement.Point1 = point1 == null ? new Vector3() : new Vector3(point1);
            measurement.Node2 = node2;
            measurement.Point2 = point2 == null ? new Vector3() : new Vector3(point2);
            measurements.Add(measurement);
            Redraw();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a bad index; null vectors are not filled.
        /// </summary>
        public void GetMeasurement(int index, ref ISceneNode node1, Vector3 point1, ref ISceneNode node2, Vector3 point2)
        {
            Measurement measurement = measurements[index];
            node1 = measurement.Node1;
            node2 = measurement.Node2;
            CopyInto(measurement.Point1, point1);
            CopyInto(measurement.Point2, point2);
        }

        private static void CopyInto(Vector3 source, Vector3 target)
        {
            if (target == null)
                return;
            target.x = source.x;
            target.y = source.y;
            target.z = source.z;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a bad index.
        /// </summary>
        public void RemoveMeasurement(int index)
        {
            measurements.RemoveAt(index);
            Redraw();
        }

        /// <summary>
        /// Ends an interactive measurement pick; the stand-in has none, so nothing happens.
        /// </summary>
        public void CancelPickMeasurement()
        {
        }

        public bool MeasurementsVisible { get; set; }

        public string MeasurementLabel { get; set; }

        public double MeasurementFactor { get; set; }

        #endregion

        #region View settings

        public PreviewCamera Camera
        {
            get { return camera; }
        }

        /// <summary>
        /// The zoom factor of the view mapping (1 by default; values up to 0 act as 1).
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        public bool PhiPsiLocked { get; set; }

        public bool InternalLightsOn { get; set; }

        public BackgroundMode BackgroundMode { get; set; }

        public Color BackgroundColor { get; set; }

        public Color BackgroundTopColor { get; set; }

        public Color BackgroundBottomColor { get; set; }

        public Color BackgroundHighColor { get; set; }

        public Color BackgroundLowColor { get; set; }

        public string BackpicURL { get; set; }

        public DisplayMode DisplayMode { get; set; }

        public AntialiasMode RayAntialias { get; set; }

        /// <summary>
        /// A blank bitmap of the asked size, filled with BackgroundColor (nothing is rendered).
        /// </summary>
        public Bitmap RaytraceToBitmap(int width, int height, AntialiasMode antialias)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(BackgroundColor);
            }
            return bitmap;
        }

        #endregion
    }
}
