/*
 * Serializable scene object kinds; Deleted is -1 and the value 8 is left unassigned.
 */
using System;

namespace CyroLor.SceneObjects
{
	[Serializable]
	public enum ObjType
	{
		Deleted = -1,

		BaseArea = 0,
		Cross = 1,
		Boundingbox = 2,
		Fitment = 3,

		Wall = 4,
		Window = 5,

		Group = 6,
		Floor = 7,
		None = 9,
		All = 10,

        Roof = 11,
        Ceiling = 12
		
	}
}
