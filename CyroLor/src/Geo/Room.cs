/*
 * Small enums for wall geometry: a direction whose Down and Backward names share Left's value 0,
 * the sides of a wall, and the kinds of gable jamb and slope wall.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

using CyroLor.Project;
using CyroLor.SceneObjects;

namespace CyroLor.Geo
{
	public enum Direction {
		Left = 0,
		Right = 1,
		Down = Left,
		Backward = Left
	}
	
	internal enum WallSide {
		Outer,
		Inner,
		Lower,
		Upper,
		Left,
		Right
	}
	
	[Flags,Serializable]
	public enum GableJambType {
		None = 0,
		Left = 1,
		Right = 2,
		Both = 4
	}
	
	public enum SlopeWallType {
		None = 0,
		BottomLeft = 1,
		BottomRight = 2,
		Bottoms = 4
	}
}
