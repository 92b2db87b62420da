/*
 * Holds the scene objects in an ArrayList and adds typed lookups by index and by Guid. The index
 * getters return null, not an exception, when the index is past the end. GetObject(Guid) and
 * GetObjectBySceneNodeGuid find entries through the scene node's IsGuid check, while
 * GetSceneObjectByGuid compares each object's Guid property.
 */
using System;
using System.Collections;
using CyroLor.SceneObjects;

namespace CyroLor
{
	/// <summary>
	/// Array für die Auflistung der einzelnen Szenen-Objekte.
	/// </summary>
	public sealed class SceneObjectsArray : System.Collections.ArrayList
	{

		public SceneObject GetObject(int index)
		{
			// An index past the end or a null slot gives null; e.g. with Count 3, index 3 returns
			// null.
			if(index <= this.Count-1 && this[index] != null)
			{
				return (SceneObject)this[index];
			}
			return null;
		}

		public SceneFitment GetFitment(int index)
		{
			if(index >= this.Count || this[index] is SceneFitment || this[index] is SceneFitment)
			{
			    if(index <= this.Count-1 && this[index] != null)
			    {
				    return (SceneFitment)this[index];
			    }
			}
			return null;
		}

		public SceneWindow GetWindow(int index)
		{
			// Returns null when the index is past the end or the entry is not a SceneWindow, so
			// callers can use it as a type test.
			if (index >= this.Count || !(this[index] is SceneWindow))
			{
				return null;
			}
			else
			{
					return (SceneWindow)this[index];
			}
		}

		public SceneObject GetObject(Guid objGuid)
		{
			int id = 0;
			// Leaves the search to GetIdWithSceneNodeGuid, where -1 means no match.
			if( (id = GetIdWithSceneNodeGuid(objGuid)) != -1)
			{
				return (SceneObject)this[id];
			}
			return null;
		}

		public SceneWall GetWall(int index)
		{
            if (index <= this.Count - 1 && index < this.Count && this[index] != null)
            {
                return (SceneWall)this[index];
            }
            return null;
		}


		public SceneFloor GetFloor(int index)
		{
			if(index <= this.Count-1 && this[index] != null)
			{
				return (SceneFloor)this[index];
			}
			return null;
		}

		public SceneObjectsArray Clone()
		{
			SceneObjectsArray cloneArray = new SceneObjectsArray();
			// Adds the same object references to a new array, so both arrays share the objects.
			for(int index=0; index < this.Count; index++)
			{
				cloneArray.Add(this[index]);
			}
			return cloneArray;
		} // public SceneObjectArray Clone() ### Ende ###

		public int GetIdWithSceneNodeGuid(Guid currenGuid)
		{
			for (int index = 0; index < Count;index++)
			{
                SceneObject sObject;
                // Entries that fail the cast to SceneObject are skipped, so mixed content does not
                // stop the search; the lowest matching index wins.
                try
                {
                    sObject = (SceneObject)this[index];
                }
                catch
                {
                    continue;
                }
                if (sObject != null && sObject.SceneObj != null && sObject.IsGuid(currenGuid))
				{
					return index;
				}
			}
			return -1;
		} // public int GetIdWithSceneNodeGuid(Guid currenGuid) ### Ende ###

		public SceneObject GetObjectBySceneNodeGuid(Guid currenGuid)
		{
			SceneObject obj = null;
			for (int index = 0; index < Count;index++)
			{
				try
				{
					obj = (SceneObject)this[index];
				}
				catch
				{
					// OK ignore it
					continue;
				}
				// Entries without a scene node are never matched.
				if(obj != null && obj.SceneObj != null && obj.IsGuid(currenGuid))
				{
					return obj;
				}
			}
			return null;
		} // public SceneObject GetObjectBySceneNodeGuid(Guid currenGuid) ### Ende ###

        public SceneObject GetSceneObjectByGuid(Guid guid)
        {
            foreach (SceneObject obj in this)
            {
                // Compares the object's own Guid, unlike the IsGuid scene-node lookups above.
                if (obj.Guid == guid)
                {
                    return obj;
                }
            }
            return null;
        }
	} // public class SceneObjectsArray ### Ende ###
} // namespace CyroLor ### Ende ###
