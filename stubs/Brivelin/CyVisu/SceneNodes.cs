// Plain stand-in for the Brivelin.CyVisu.Public scene library (a renderer, not rebuilt): keeps a
// real scene tree and draws nothing. Written for this project from CyroLor's and Brivelin.CyApp's
// callers.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyVisu.Public
{
    /// <summary>
    /// A node of the scene tree.
    /// Top-level nodes (children of a viewer's scene root) and detached nodes have a null Parent.
    /// Every transform is given in world coordinates and is accumulated: a node's world transform is
    /// its parent's world transform followed by its own. Re-parenting keeps the node's own transform.
    /// </summary>
    public interface ISceneNode
    {
        /// <summary>
        /// A fresh id per node.
        /// </summary>
        Guid GUID { get; }

        string Name { get; set; }

        /// <summary>
        /// Setting it re-parents: the node leaves its old parent and is appended to the new one;
        /// null just detaches it.
        /// </summary>
        ISceneNode Parent { get; set; }

        /// <summary>
        /// The topmost ancestor below the scene root (the node itself when it is top-level).
        /// </summary>
        ISceneNode Root { get; }

        int ChildCount { get; }

        /// <summary>
        /// The child at index, or null when the index is out of range.
        /// </summary>
        ISceneNode GetChild(int index);

        /// <summary>
        /// The index of a direct child, or -1 when it is not one.
        /// </summary>
        int FindChild(ISceneNode child);

        /// <summary>
        /// Appends the node as the last child (it leaves its old parent); a node that is
        /// already a child keeps its place.
        /// </summary>
        void AddChild(ISceneNode child);

        /// <summary>
        /// Detaches a direct child; anything else is ignored.
        /// </summary>
        void RemoveChild(ISceneNode child);

        /// <summary>
        /// The node's material, or null.
        /// </summary>
        IMaterial Material { get; set; }

        bool Visible { get; set; }

        bool Transparent { get; set; }

        bool Selected { get; set; }

        /// <summary>
        /// The same flag as Selected.
        /// </summary>
        bool IsSelected { get; }

        bool Selectable { get; set; }

        bool Moveable { get; set; }

        bool SnapSource { get; set; }

        bool SnapTarget { get; set; }

        IVector3Collection SnapPoints { get; }

        double DefaultZ { get; set; }

        /// <summary>
        /// The centre of WorldBounds as a new vector; for a node without any vertices (itself and
        /// below) the world image of its origin.
        /// </summary>
        Vector3 GetWorldPosition();

        /// <summary>
        /// The size of WorldBounds as a new vector (0, 0, 0 without any vertices).
        /// </summary>
        Vector3 GetWorldExtends();

        /// <summary>
        /// The axis-aligned box around the world images of the vertices of the node and all its
        /// descendants.
        /// </summary>
        BoundingBox WorldBounds { get; }

        ITransformControl TransformControl { get; }

        ITextureTransform TextureTransform { get; }

        /// <summary>
        /// The chunks of the node's file that hold no geometry (empty for nodes made in code).
        /// </summary>
        IList<Brivelin.CyVisu.Files.FileChunk> NonVisualChunks { get; }
    }

    /// <summary>
    /// A node that only groups others.
    /// </summary>
    public interface IGroupNode : ISceneNode
    {
    }

    /// <summary>
    /// A node with its own polygon geometry. Only the vertex positions are kept (they give the
    /// bounds); texture coordinates, faces, normals are not.
    /// </summary>
    public interface IGeometryNode : ISceneNode
    {
        void AddVertex(double x, double y, double z, double u, double v);

        /// <summary>
        /// Adds a vertex of hole contour number contour.
        /// </summary>
        void AddHoleVertex(int contour, double x, double y, double z, double u, double v);

        void AddFace();

        void RecalcNormals();

        void RecalcTexcoords(TextureMode mode);
    }

    /// <summary>
    /// Moves a node in world coordinates. Rotations without a centre, RotateZ and ScaleBy act
    /// about the node's world position, along the world axes.
    /// </summary>
    public interface ITransformControl
    {
        void MoveBy(Vector3 offset);

        void MoveBy(double dx, double dy, double dz);

        void MoveBy(double dx, double dy);

        /// <summary>
        /// Moves the node so that its world position becomes the given point.
        /// </summary>
        void MoveTo(double x, double y, double z);

        void MoveTo(Vector3 position);

        /// <summary>
        /// Rotates about the axis through center, counter-clockwise seen from the axis tip.
        /// </summary>
        void Rotate(Vector3 center, Vector3 axis, double radians);

        /// <summary>
        /// Rotates about the x, then the y, then the z axis through the world position.
        /// </summary>
        void Rotate(double radiansX, double radiansY, double radiansZ);

        void RotateZ(double radians);

        void ScaleBy(double sx, double sy, double sz);

        /// <summary>
        /// Reflects the node in the plane through point with the given normal.
        /// </summary>
        void Mirror(Vector3 point, Vector3 normal);
    }

    /// <summary>
    /// The node's texture mapping; the stand-in only records the accumulated scale.
    /// </summary>
    public interface ITextureTransform
    {
        void Scale(Vector3 factors);
    }

    /// <summary>
    /// An axis-aligned box; each read gives a new vector.
    /// </summary>
    public class BoundingBox
    {
        private readonly Vector3 min;
        private readonly Vector3 max;

        public BoundingBox(Vector3 min, Vector3 max)
        {
            this.min = new Vector3(min);
            this.max = new Vector3(max);
        }

        public Vector3 BoxMin
        {
            get { return new Vector3(min); }
        }

        public Vector3 BoxMax
        {
            get { return new Vector3(max); }
        }
    }

    /// <summary>
    /// The common node implementation; also a viewer's hidden scene root.
    /// </summary>
    internal class SceneNode : ISceneNode
    {
        private readonly Guid guid = Guid.NewGuid();
        private readonly List<SceneNode> children = new List<SceneNode>();
        private readonly Vector3List snapPoints = new Vector3List();
        private readonly NodeTransformControl transformControl;
        private readonly NodeTextureTransform textureTransform = new NodeTextureTransform();
        private readonly List<Brivelin.CyVisu.Files.FileChunk> nonVisualChunks = new List<Brivelin.CyVisu.Files.FileChunk>();
        private SceneNode parent;
        private Affine local = Affine.Identity;

        public SceneNode()
        {
            transformControl = new NodeTransformControl(this);
            Name = string.Empty;
            Visible = true;
            Selectable = true;
            Moveable = true;
        }

        /// <summary>
        /// True for a viewer's scene root, whose children are the top-level nodes.
        /// </summary>
        internal bool IsSceneRoot { get; set; }

        public Guid GUID
        {
            get { return guid; }
        }

        public string Name { get; set; }

        public ISceneNode Parent
        {
            get { return parent == null || parent.IsSceneRoot ? null : parent; }
            set
            {
                if (value == null)
                    Detach();
                else
                    value.AddChild(this);
            }
        }

        public ISceneNode Root
        {
            get
            {
                SceneNode node = this;
                while (node.parent != null && !node.parent.IsSceneRoot)
                    node = node.parent;
                return node;
            }
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public ISceneNode GetChild(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public int FindChild(ISceneNode child)
        {
            return children.IndexOf(child as SceneNode);
        }

        public void AddChild(ISceneNode child)
        {
            if (child == null)
                throw new ArgumentNullException("child");
            SceneNode node = (SceneNode)child;
            if (node.parent == this)
                return;
            for (SceneNode n = this; n != null; n = n.parent)
            {
                if (n == node)
                    throw new InvalidOperationException("A node can't become a child of itself or of its descendant.");
            }
            node.Detach();
            children.Add(node);
            node.parent = this;
        }

        public void RemoveChild(ISceneNode child)
        {
            SceneNode node = child as SceneNode;
            if (node != null && node.parent == this)
                node.Detach();
        }

        /// <summary>
        /// Takes the node out of its parent's children.
        /// </summary>
        internal void Detach()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent = null;
            }
        }

        internal IList<SceneNode> Children
        {
            get { return children; }
        }

        public IMaterial Material { get; set; }

        public bool Visible { get; set; }

        public bool Transparent { get; set; }

        public bool Selected { get; set; }

        public bool IsSelected
        {
            get { return Selected; }
        }

        public bool Selectable { get; set; }

        public bool Moveable { get; set; }

        public bool SnapSource { get; set; }

        public bool SnapTarget { get; set; }

        public IVector3Collection SnapPoints
        {
            get { return snapPoints; }
        }

        public double DefaultZ { get; set; }

        public ITransformControl TransformControl
        {
            get { return transformControl; }
        }

        public ITextureTransform TextureTransform
        {
            get { return textureTransform; }
        }

        public IList<Brivelin.CyVisu.Files.FileChunk> NonVisualChunks
        {
            get { return nonVisualChunks; }
        }

        /// <summary>
        /// The node's own vertices (in its own coordinates); none for a plain node.
        /// </summary>
        internal virtual IEnumerable<Vector3> OwnVertices
        {
            get { return new Vector3[0]; }
        }

        /// <summary>
        /// The map from the node's own coordinates to world coordinates.
        /// </summary>
        internal Affine World
        {
            get { return parent == null ? local : parent.World * local; }
        }

        /// <summary>
        /// Applies a map given in world coordinates to the node (and so to its descendants).
        /// </summary>
        internal void ApplyWorld(Affine map)
        {
            Affine parentWorld = parent == null ? null : parent.World;
            Affine inverse = parentWorld == null ? null : parentWorld.Inverse();
            // Under a parent that can't be inverted (scaled by 0) the map acts in the parent's space.
            local = inverse == null ? map * local : inverse * map * parentWorld * local;
        }

        public Vector3 GetWorldPosition()
        {
            Box box = ComputeBox(true);
            if (box.IsEmpty)
                return World.Apply(0, 0, 0);
            return new Vector3((box.Min.x + box.Max.x) / 2, (box.Min.y + box.Max.y) / 2, (box.Min.z + box.Max.z) / 2);
        }

        public Vector3 GetWorldExtends()
        {
            Box box = ComputeBox(true);
            if (box.IsEmpty)
                return new Vector3(0, 0, 0);
            return box.Max - box.Min;
        }

        public BoundingBox WorldBounds
        {
            get
            {
                Box box = ComputeBox(true);
                if (box.IsEmpty)
                {
                    Vector3 origin = World.Apply(0, 0, 0);
                    return new BoundingBox(origin, origin);
                }
                return new BoundingBox(box.Min, box.Max);
            }
        }

        /// <summary>
        /// The world box of the node's own vertices, with or without those of its descendants.
        /// </summary>
        internal Box ComputeBox(bool withDescendants)
        {
            Box box = new Box();
            AddToBox(box, World, withDescendants);
            return box;
        }

        private void AddToBox(Box box, Affine world, bool withDescendants)
        {
            foreach (Vector3 v in OwnVertices)
                box.Include(world.Apply(v.x, v.y, v.z));
            if (!withDescendants)
                return;
            foreach (SceneNode child in children)
                child.AddToBox(box, world * child.local, true);
        }

        public override string ToString()
        {
            return GetType().Name + " '" + Name + "'";
        }
    }

    /// <summary>
    /// A growing axis-aligned box.
    /// </summary>
    internal sealed class Box
    {
        public Vector3 Min { get; private set; }

        public Vector3 Max { get; private set; }

        public bool IsEmpty
        {
            get { return Min == null; }
        }

        public void Include(Vector3 p)
        {
            if (Min == null)
            {
                Min = new Vector3(p);
                Max = new Vector3(p);
                return;
            }
            Min = new Vector3(Math.Min(Min.x, p.x), Math.Min(Min.y, p.y), Math.Min(Min.z, p.z));
            Max = new Vector3(Math.Max(Max.x, p.x), Math.Max(Max.y, p.y), Math.Max(Max.z, p.z));
        }
    }

    internal class GroupNode : SceneNode, IGroupNode
    {
    }

    internal class GeometryNode : SceneNode, IGeometryNode
    {
        private readonly List<Vector3> vertices = new List<Vector3>();
        private readonly List<Vector3> holeVertices = new List<Vector3>();

        public void AddVertex(double x, double y, double z, double u, double v)
        {
            vertices.Add(new Vector3(x, y, z));
        }

        public void AddHoleVertex(int contour, double x, double y, double z, double u, double v)
        {
            holeVertices.Add(new Vector3(x, y, z));
        }

        public void AddFace()
        {
        }

        public void RecalcNormals()
        {
        }

        public void RecalcTexcoords(TextureMode mode)
        {
        }

        internal override IEnumerable<Vector3> OwnVertices
        {
            get
            {
                foreach (Vector3 v in vertices)
                    yield return v;
                foreach (Vector3 v in holeVertices)
                    yield return v;
            }
        }
    }

    internal sealed class NodeTransformControl : ITransformControl
    {
        private readonly SceneNode node;

        public NodeTransformControl(SceneNode node)
        {
            this.node = node;
        }

        public void MoveBy(Vector3 offset)
        {
            MoveBy(offset.x, offset.y, offset.z);
        }

        public void MoveBy(double dx, double dy, double dz)
        {
            node.ApplyWorld(Affine.Translation(dx, dy, dz));
        }

        public void MoveBy(double dx, double dy)
        {
            MoveBy(dx, dy, 0);
        }

        public void MoveTo(double x, double y, double z)
        {
            Vector3 position = node.GetWorldPosition();
            MoveBy(x - position.x, y - position.y, z - position.z);
        }

        public void MoveTo(Vector3 position)
        {
            MoveTo(position.x, position.y, position.z);
        }

        public void Rotate(Vector3 center, Vector3 axis, double radians)
        {
            node.ApplyWorld(Affine.Rotation(center, axis, radians));
        }

        public void Rotate(double radiansX, double radiansY, double radiansZ)
        {
            Vector3 center = node.GetWorldPosition();
            node.ApplyWorld(Affine.Rotation(center, Vector3.unitZ, radiansZ)
                * Affine.Rotation(center, Vector3.unitY, radiansY)
                * Affine.Rotation(center, Vector3.unitX, radiansX));
        }

        public void RotateZ(double radians)
        {
            Rotate(node.GetWorldPosition(), Vector3.unitZ, radians);
        }

        public void ScaleBy(double sx, double sy, double sz)
        {
            node.ApplyWorld(Affine.Scaling(node.GetWorldPosition(), sx, sy, sz));
        }

        public void Mirror(Vector3 point, Vector3 normal)
        {
            node.ApplyWorld(Affine.Mirror(point, normal));
        }
    }

    internal sealed class NodeTextureTransform : ITextureTransform
    {
        private Vector3 scaling = new Vector3(1, 1, 1);

        /// <summary>
        /// The product of all scales given so far.
        /// </summary>
        internal Vector3 Scaling
        {
            get { return new Vector3(scaling); }
        }

        public void Scale(Vector3 factors)
        {
            scaling = new Vector3(scaling.x * factors.x, scaling.y * factors.y, scaling.z * factors.z);
        }
    }
}
