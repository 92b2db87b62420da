// Working replacement for Brivelin.CyMath.Collections, written for this project from its callers.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// A collection of points, as a scene node's snap points.
    /// </summary>
    public interface IVector3Collection
    {
        int Count { get; }

        Vector3 this[int index] { get; set; }

        void Add(Vector3 item);

        void Clear();
    }

    /// <summary>
    /// A list of points; IndexOf and Contains compare by value.
    /// </summary>
    public class Vector3List : List<Vector3>, IVector3Collection, ICloneable
    {
        /// <summary>
        /// A deep copy: the points are copied too.
        /// </summary>
        public object Clone()
        {
            Vector3List copy = new Vector3List();
            foreach (Vector3 v in this)
                copy.Add(new Vector3(v));
            return copy;
        }
    }

    public class Vector2List : List<Vector2>
    {
    }

    public class Poly3List : List<Poly3>
    {
    }

    public class Poly2List : List<Poly2>
    {
    }
}
