/*
 * Names the faces of a wall solid, outer, inner, lower, upper, left and right, each paired with a
 * Revert variant, giving twelve values.
 */
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;

namespace CyroLor.SceneObjects
{
	internal enum WallSolid {
		Outer,
		OuterRevert,
Inner ,
		InnerRevert ,
		Lower,
		LowerRevert,
		Upper,
		UpperRevert,
		Left,
		LeftRevert,
		Right,
		RightRevert};

	

}
