using System.Windows.Forms;
using CyroLor;
using CyroLor.Project;
using CyroLor.Geo;
using CyroLor.SceneObjects;


namespace CyroLor.Project
{
	/// <summary>
	/// Interface for all storeable objects in a project
	/// </summary>
	public interface IStoreable {
		/// <summary>
		/// Writes its own object structure into data.
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		void WriteData (ProjectData data);
		
		/// <summary>
		/// Reads its own object values from string.
		/// </summary>
		/// <param name='dataArray'>
		/// Section data.
		/// </param>
		/// <returns>
		/// Any error message or null.
		/// </returns>
		string ReadData (string dataArray);
	}
}
