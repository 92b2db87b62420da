using CyroLor.Project;
using Brivelin.CyVisu;

namespace CyroLor.SceneObjects
{
	/// <summary>
	/// All Axis as enum. Also as WallSourceAxis for this class.
	/// </summary>
	public enum Axis
	{
		/// <summary>
		/// Values are bit flags, so a combined axis is the OR of its parts, e.g. xz = x | z = 5 and
		/// All = 7.
		/// </summary>
		No = 0,
		x = 1,
		y = 2,
		z = 4,
		xy = 3,
		xz = 5,
		yz = 6,
		All = 7
	}
}
