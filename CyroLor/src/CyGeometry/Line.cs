/*
 * Represents a segment between two points and derives its planar slope and y-intercept, the axis
 * or plane it runs along, whether it runs toward increasing values, and its length in the XY
 * plane, all from coordinates rounded to three decimals. Length gives the 3D length from the base
 * type only for lines built as 3D, and otherwise this planar length. Lines can be chained through
 * settable previous and next references, which the class itself only ever fills when copying.
 * ContourPoly builds these lines to classify and measure polygon edges while flattening them.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using CyroLor.Geo;
using CyroLor.SceneObjects;

namespace CyGeometry
{
    class Line : Line3
    {
        /// <summary>
        /// Set only by the point constructors; it decides whether Length returns the 3D length or
        /// the XY distance, and whether z is kept or forced to 0 when rounding.
        /// </summary>
        readonly bool _is3D;

        /// <summary>
        /// Neighbours in a chain of lines; they stay null until a caller assigns them or a copy
        /// takes them from its source.
        /// </summary>
        private Line _lastLine;
        private Line _nextLine;

        /// <summary>
        /// Records which coordinates differ between the endpoints, as worked out in the point
        /// constructor; callers can overwrite it through Axis.
        /// </summary>
        private Axis _axis;
        /// <summary>
        /// Right means the changing coordinate grows from p1 to p2; cases that never set it keep
        /// Left.
        /// </summary>
        private Direction _direction;
        private double _axisInterception;
        private double _distanceXY;

        /// <summary>
        /// Shares the neighbour references of the source rather than copying them.
        /// </summary>
        public Line(Line source) : base(source)
        {
            if (source._lastLine != null)
                _lastLine = source._lastLine;
            if (source._nextLine != null)
                _nextLine = source._nextLine;
            _axis = source._axis;
            _axisInterception = source._axisInterception;
            _direction = source._direction;
            _distanceXY = source._distanceXY;
        }


        public Line(Vector2 p1, Vector2 p2, bool is3D)
            : this(new Vector3(p1.x,p1.y,0),new Vector3(p2.x,p2.y,0),is3D)
        {

        }

        public Line(Vector3 p1, Vector3 p2, bool is3D) : base(p1,p2)
        {
            _is3D = is3D;

            p1.x = Util.Round(p1.x, 3);
            p2.x = Util.Round(p2.x, 3);
            p1.y = Util.Round(p1.y, 3);
            p2.y = Util.Round(p2.y, 3);
            p1.z = is3D ? Util.Round(p1.z, 3) : 0;
            p2.z = is3D ? Util.Round(p2.z, 3) : 0;

            // The absolute value discards the sign of the quotient, and the check below restores
            // it from how x and y move relative to each other.
            double slope = Util.Abs(((p2.y - p1.y)) / ((p1.x - p2.x)));
            
            // Example p1=(1,3), p2=(3,1): Abs(-2 / -2) = 1, and y falls while x rises, so slope =
            // -1 and the intercept below is 3 - (-1 * 1) = 4, giving y = -x + 4.
            if ((p2.y < p1.y && p1.x < p2.x) || (p2.y > p1.y && p1.x > p2.x))
                slope *= -1;
            
            _axisInterception = (p1.y - (slope * p1.x));
            
            _direction = Direction.Left;
            _axis = Axis.x;

            // Same z: the edge lies in a horizontal plane, and Direction follows the coordinate
            // that changes.
            if (p1.z == p2.z)
            {
                if (p1.y != p2.y && p1.x == p2.x)
                {
                    _axis = Axis.y;
                    _distanceXY = this.p1.y - this.p2.x;
                    
                    if (p1.y < p2.y)
                        _direction = Direction.Right;
                }
                else if (p1.y == p2.y && p1.x != p2.x)
                {
                    _axis = Axis.x;
                    
                    if (p1.x < p2.x)
                        _direction = Direction.Right;
                }
                else
                {
                    // Reached by slanted lines in the XY plane and also when both endpoints share
                    // x and y.
                    _axis = Axis.xy;
                    
                    if (p1.x < p2.x)
                        _direction = Direction.Right;
                }
            }
            else if (p1.y == p2.y && p1.x == p2.x)
            {
                _axis = Axis.z;
                
                if (p1.z < p2.z)
                    _direction = Direction.Right;
            }
            else if (p1.y == p2.y && p1.z == p2.z)
            {
                _axis = Axis.x;
            }
                
            else if (p1.x == p2.x && p1.z == p2.z) 
            {
                _axis = Axis.y;
            }
            
            else if (p1.x == p2.x && p1.y != p2.y && p1.z != p2.z) 
            {
                _axis = Axis.yz;
            }
            
            else if (p1.y == p2.y && p1.x != p2.x && p1.z != p2.z)
            {
                _axis = Axis.xz;
            }
            else
            {
                _axis = Axis.All;
            }

            // Planar length that ignores z. Example: (0,0,7) to (3,4,1) gives Sqrt(9 + 16) = 5.
            double dx2 = p2.x - p1.x;
            double dy2 = p2.y - p1.y;
            _distanceXY = Util.Sqrt(dx2 * dx2 + dy2 * dy2);
        }

        /// <summary>
        /// Leaves every field at its default, so Length returns 0 until the base points are set by
        /// other means.
        /// </summary>
        public Line()
        {

        }

        public double DistanceXY
        {
            get
            {
                return _distanceXY;
            }
        }

        /// <summary>
        /// Returns an offset of length |dbl| that is perpendicular to the segment in the XY plane.
        /// a = Atan(dx/dy), and (cos a, -sin a) dotted with (dx, dy) gives 0. Example (0,0)→(4,4):
        /// a = π/4, so the result is about (0.707·dbl, -0.707·dbl). Because Atan stays within ±π/2,
        /// the x part has the same sign as dbl.
        /// </summary>
        internal Vector2 calcPoint(double dbl)
        {
             double deltaX = this.p2.x - this.p1.x;
             double deltaY = this.p2.y - this.p1.y;
             double a = Math.Atan(deltaX / deltaY);
             
             deltaX = Util.Cos(a) * dbl;
             deltaY = Util.Sin(a) * dbl;
             
             return new Vector2(deltaX, -deltaY);
        }

        internal Line LastLine
        {
            get
            {
                return _lastLine;
            }
            set
            {
                _lastLine = value;
            }
        }

        internal Line NextLine
        {
            get
            {
                return _nextLine;
            }
            set
            {
                _nextLine = value;
            }
        }
        internal Axis Axis
        {
            get
            {
                return _axis;
            }
            set
            {
                _axis = value;
            }
        }
        internal Direction Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }
        internal double AxisInterception
        {
            get
            {
                return _axisInterception;
            }
        }
        /// <summary>
        /// For a 2D line z was set to 0, but the base length is bypassed anyway in favour of the
        /// stored XY distance.
        /// </summary>
        internal double Length
        {
            get
            {
                if (_is3D)
                    return base.Length;
                else
                    return _distanceXY;
            }
        }
        /// <summary>
        /// Divides the y change by the x change taken as p1.x - p2.x. Example (0,0)→(2,4): 4 / (0 -
        /// 2) = -2.
        /// </summary>
        internal double SlopeXY
        {
            get
            {
                return ((p2.y - p1.y) / (p1.x - p2.x));
            }
        }
    }

}
