// Plain stand-in for the Brivelin.CyVisu.Public scene library (a renderer, not rebuilt): its enums
// and the picking event data. Only the values CyroLor and Brivelin.CyApp use; written for this
// project from their callers.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
    /// <summary>
    /// How texture coordinates are computed.
    /// </summary>
    public enum TextureMode
    {
        Vertex = 0
    }

    /// <summary>
    /// How the viewer draws the scene (stored as an int in project files). Wire and Wireframe,
    /// Renderer and GTex are names of the same mode.
    /// </summary>
    public enum DisplayMode
    {
        ShadedTexturedEdge = 0,
        Wire = 1,
        Wireframe = Wire,
        Inklined = 2,
        FullFeatured = 3,
        Renderer = 4,
        GTex = Renderer,
        HiddenLine = 5
    }

    /// <summary>
    /// What the viewer draws behind the scene (stored as an int in project files). PictureTiled
    /// and Tile, PictureCentered and Center are names of the same mode.
    /// </summary>
    public enum BackgroundMode
    {
        Color = 0,
        Gradient = 1,
        Picture = 2,
        PictureTiled = 3,
        Tile = PictureTiled,
        PictureCentered = 4,
        Center = PictureCentered,
        Environment = 5
    }

    /// <summary>
    /// What dragged objects snap to. The two names of each bit are the same value: the
    /// configuration file stores ConnectionPoint/ConnectionLine, the options dialog shows
    /// Points/Edges. PlaceHolder is no bit (nothing set).
    /// </summary>
    [Flags]
    public enum SnapFlags
    {
        PlaceHolder = 0,
        ConnectionPoint = 1,
        Points = ConnectionPoint,
        ConnectionLine = 2,
        Edges = ConnectionLine,
        Grid = 4
    }

    /// <summary>
    /// What a click or drag in the viewer hit.
    /// </summary>
    public interface IObjectPickedEventArgs
    {
        /// <summary>
        /// The hit node's ancestor at the top level of the scene, or null.
        /// </summary>
        ISceneNode TopNode { get; }

        /// <summary>
        /// The deepest node hit, or null.
        /// </summary>
        ISceneNode SubNode { get; }

        Vector3 Position { get; }

        bool Snapped { get; }
    }

    /// <summary>
    /// Plain picking event data, as a viewer hands it out.
    /// </summary>
    public class ObjectPickedEventArgs : EventArgs, IObjectPickedEventArgs
    {
        private readonly ISceneNode topNode;
        private readonly ISceneNode subNode;
        private readonly Vector3 position;
        private readonly bool snapped;

        public ObjectPickedEventArgs(ISceneNode topNode, ISceneNode subNode, Vector3 position, bool snapped)
        {
            this.topNode = topNode;
            this.subNode = subNode;
            this.position = position == null ? new Vector3() : new Vector3(position);
            this.snapped = snapped;
        }

        public ISceneNode TopNode
        {
            get { return topNode; }
        }

        public ISceneNode SubNode
        {
            get { return subNode; }
        }

        /// <summary>
        /// The hit point, as a new vector on each read.
        /// </summary>
        public Vector3 Position
        {
            get { return new Vector3(position); }
        }

        public bool Snapped
        {
            get { return snapped; }
        }
    }
}
