using Brivelin.CyGUI;
using Brivelin.CyVisu.Public;
using System.Collections;
namespace CyroLor
{
	/// <summary> summary description for SceneNodeCollection. </summary>		
	public class SceneNodeArray : ArrayList
	{
		/// <summary> Initializes a new instance of the SceneNodeArray class. </summary>		
		public SceneNodeArray() { }

		/// <summary> Adds node to array. </summary>		
		/// <param name="value"> node to add. </param>		
		/// <returns> index at which the node was added. </returns>		
		public int Add(ISceneNode value)
		{
			// An exact type check against an interface is never true for a concrete node, so both
			// branches add the value unchanged.
			if (value.GetType() == typeof(IGroupNode))
			{
				ISceneNode o = value as ISceneNode;
				return base.Add(o);
			}
			else
			{
				return base.Add(value);
			}
		}

		/// <summary> Get Object with given index. </summary>		
		/// <param name="index"> index. </param>		
		/// <returns> returns SceneNode. </returns>		
		public ISceneNode GetObject(int index)
		{
			return (ISceneNode)this[index];
		}

		/// <summary> Gets the index of the last object. </summary>		
		/// <value> returns the index of the last object. </value>		
		public int LastIndex
		{
			get { return Count - 1; }
		}

		/// <summary> Get node with given index. </summary>		
		/// <param name="index"> index of objectv.</param>		
		/// <returns> returns SceneNode. </returns>		
		public ISceneNode GetNode(int index) { return (ISceneNode)this[index]; }

		/// <summary> Removes Objects. </summary>		
		/// <param name="index"> index of object to remove. </param>		
		public override void RemoveAt(int index)
		{
			// An index past the end is ignored instead of throwing, but a negative index still
			// reaches the base and throws.
			if (index <= Count - 1)
				base.RemoveAt(index);
		}
	}
}
