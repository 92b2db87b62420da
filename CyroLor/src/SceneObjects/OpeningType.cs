using CyroLor.SceneObjects;

namespace CyroLor.SceneObjects
{	
	/// <summary>
	/// Wall-opening-types for cutting from wall
	/// </summary>
	public enum OpeningType
	{
		/// <summary>
		/// The order sets the implicit values (Door 0, Window 1).
		/// </summary>
		Door,
		Window
	}
}
