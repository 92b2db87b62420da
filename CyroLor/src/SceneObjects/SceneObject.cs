using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Project;

namespace CyroLor.SceneObjects
{
	/// <summary>
	/// Class providing the functionality of a scene object
	/// </summary>
	public class SceneObject
	{
		#region some useful constants

		protected const string XFULLFILE = "FullFile";
		protected const string xMaterial = "Materials";
		private const string xFile = "File";

		#endregion

		#region public variables

		protected ISceneNode sceneObj;
		protected bool moveable;
		protected int objId;
		protected int oldId = -1;
		protected ObjType type;
		protected int groupObjId;
		protected float rotation;
		//property'd
		protected Vector3 worldSize = new Vector3();
		protected List<int[]> changedTextSubs = new List<int[]>();
		private readonly List<int[]> changedMatSubs = new List<int[]>();
		protected List<string[]> changedTextures = new List<string[]>();
		protected List<string[]> changedMaterials = new List<string[]>();
		protected string url;
		protected string relativeUrl;
		protected string rootPath;
		protected string curTexDir;
		protected string curObjDir;
		protected string curMatDir;
		protected Vector3 pos = new Vector3(0, 0, 0);
		protected Vector3 size = new Vector3();
		private readonly Vector3 scaleFactor = new Vector3();

		protected double vertPos;
		protected int currentObj;
		protected string fullPath;
		protected ISceneNode curSub;
		protected int curSubIndex;
		protected Axis lockedAxis;

		protected bool deleted;

		#endregion

		#region private variables

		// Production for Highlighting / Unhighlighting
		private BrivelinPreview preview;

		private bool highlighted;
		private IMaterial[] savedMaterials;
		private List<ITexture> savedTextures;

		private Vector3 realExtent;

		private Guid objGuid;
		private bool selectable; //check if selectable
		private bool fixHeight;//boolean which shows whether or not the height of this object should be fixed

		#endregion

		public SceneObject()
		{
			objGuid = Guid.NewGuid();
		}

	    public SceneObject(int globalID, ObjType type, int iGroupCount, BrivelinPreview thePlayer, string rootPath, string url) : this()
	    {
		    preview = thePlayer;
		    sceneObj = preview.CurrentObject;
		    this.url = url ?? string.Empty;
		    // A null url becomes an empty string. relativeUrl is the url without the rootPath prefix
		    // and its separator.
		    relativeUrl = url != null ? url.Replace(rootPath + Path.DirectorySeparatorChar, string.Empty) : string.Empty;
		    this.rootPath = rootPath;

		    SetDirs();

		    objId = globalID;
		    this.type = type;
		    groupObjId = iGroupCount;
		    // The size must be read before GetVertPos, which uses half the height.
		    SetExtend();

		    vertPos = GetVertPos();
		    SetScaleFactor(1, 1, 1);
		    // realExtent starts as the extent at load time, with scale factors of 1.
		    realExtent = new Vector3(size);
	    }

	    public SceneObject(ISceneNode obj, int globalID, ObjType type, int iGroupCount, string rootPath) : this()
	    {
		    sceneObj = obj;
		    this.rootPath = rootPath;
		    objId = globalID;
		    this.type = type;
		    groupObjId = iGroupCount;
		    rotation = 0f;

		    SetDirs();
	    }

	    /// <summary>
		/// Public copy constructor
		/// </summary>
		/// <param name="source"></param>
		public SceneObject(SceneObject source)
		{
			objGuid = Guid.NewGuid();
			preview = source.preview;
			url = source.Url;
			relativeUrl = source.relativeUrl;
			sceneObj = preview.AddObject(url);
			preview.CurrentObject = sceneObj;
			objId = source.objId;
			type = source.type;
			groupObjId = source.groupObjId;
			SetExtend();
			realExtent = source.realExtent;
			// The fresh node's size is scaled toward the source's real extent. For example, a real
			// x of 3 against a fresh x of 1.5 gives a factor of 2.
			ScaleObject(realExtent.x / size.x, realExtent.y / size.y, realExtent.z / size.z);
			Rotate(source.rotation, true, Axis.z);
			pos = (Vector3)source.pos.Clone();
			rootPath = source.rootPath;

			SetDirs();
			changedTextures = new List<string[]>(source.changedTextures);
			changedMaterials = new List<string[]>(source.changedMaterials);
			changedTextSubs = new List<int[]>(source.changedTextSubs);
			// The saved-material array takes the source's child count. The loop below fills only
			// the entries whose part has a material.
			savedMaterials = new IMaterial[source.SceneObj.ChildCount];

			for (int i = 0; i < Mat.Length; i++)
			{
				if (sceneObj.GetChild(i).Material != null)
				{
					savedMaterials[i] = source.FindSub(i).Material;
				}
			}
			changedMatSubs = new List<int[]>(source.changedMatSubs);

			// The copied lists are replayed against the new node, so each index i must refer to
			// the same part in changedMatSubs and changedMaterials (and likewise for the texture
			// lists).
			for (int i = 0; i < source.changedMaterials.Count; i++)
			{
				var s = changedMaterials[i];
				ISceneNode changedSub = FindSub(changedMatSubs[i]);
				ChangeMaterial(changedSub, s[1]);
			}

			for (int i = 0; i < source.changedTextures.Count; i++)
			{
				var s = changedTextures[i];
				ISceneNode changedSub = FindSub(changedTextSubs[i]);
				ChangeTexture(changedSub, s[1]);
			}
			vertPos = source.VertPos;
		}

		#region public methodes

		/// <summary>
		/// Sets the position of an object i.e. the center of its bounding box
		/// and sets the position to the offset from the center of its 
		/// bounding box the the center of the coordinate system
		/// </summary>
		public virtual void SetPosition()
		{
			// Copies the world position into pos for each axis that is not locked, then derives
			// vertPos as the bottom: center z minus half the height. For example, z 1.2 with
			// height 0.8 gives 0.8.
			if (lockedAxis == Axis.All)
				return;
			if (lockedAxis!=Axis.x && lockedAxis !=Axis.xy && lockedAxis!=Axis.xz)
				pos.x = sceneObj.GetWorldPosition().x;
			if (lockedAxis!=Axis.y && lockedAxis !=Axis.yz && lockedAxis!=Axis.xy)
				pos.y = WorldPosition.y;
			if (lockedAxis != Axis.z && lockedAxis != Axis.yz && lockedAxis != Axis.xz)
				pos.z = WorldPosition.z;
			vertPos = pos.z - size[2]/2;
		}

		/// <summary>
		/// Sets the position of an object i.e. the center of its bounding box
		/// and sets the position to the offset from the center of its 
		/// bounding box the the center of the coordinate system
		/// </summary>
		public virtual void SetPosition(Vector3 position)
		{
			pos = new Vector3(position);
			vertPos = pos.z - size[2] / 2;
		}

		/// <summary>
		/// Gets the position variables for an object i.e. the center of its bounding box
		/// </summary>
		public void GetPosition(ref double x, ref double y, ref double z)
		{
			x = pos.x;
			y = pos.y;
			z = pos.z;
		}

		/// <summary>
		/// Returns the position as a vector
		/// </summary>
		/// <returns> A vector with the position</returns>
		public Vector3 GetPosition()
		{
			return (Vector3)pos.Clone();
		}

		/// <summary>
		/// Returns single position values
		/// </summary>
		/// <param name="xyz"> Index to convert: 0 == x, 1 == y, other == z</param>
		/// <returns>The selected value</returns>
		public double GetSinglePos(int xyz)
		{
			switch (xyz)
			{
				case 0: return pos.x;
				case 1: return pos.y;
				default: return pos.z;
			}
		}

		/// <summary>
		/// Set the object's possibility to move and it's option to let it collide
		/// </summary>
		/// <param name="letMove"></param>
		/// <param name="bCollision"></param>
		public void SetMoveAbility(bool letMove, bool bCollision)
		{
			sceneObj.Moveable = letMove;
			moveable = sceneObj.Moveable;
		}

		/// <summary>
		/// Sets the extend of the object (called once on object creation)
		/// </summary>
		public void SetExtend()
		{
			size.x = sceneObj.GetWorldExtends().x;
			size.y = sceneObj.GetWorldExtends().y;
			size.z = sceneObj.GetWorldExtends().z;
			SetWorldExtent();
		}

		/// <summary>
		/// Returns the world extend as vector
		/// </summary>
		/// <returns>A vector with the extend</returns>
		public Vector3 GetWorldExtend()
		{
			return (sceneObj.GetWorldExtends());
		}

		/// <summary>
		/// Changes one scaling value
		/// </summary>
		/// <param name="axis">The axis to scale</param>
		/// <param name="factor">The specific factor</param>
		public void ChangeExtend(Axis axis, double factor)
		{
			switch (axis)
			{
				case Axis.x:
					ScaleObject(factor, 1, 1);
					break;
				case Axis.y:
					ScaleObject(1, factor, 1);
					break;
				case Axis.z:
					ScaleObject(1, 1, factor);
					break;
			}
			SetExtend();
		}

		/// <summary>
		/// Clones an object
		/// </summary>
		/// <returns> The clone of the object</returns>
		public object Clone()
		{
			return new SceneObject(objId, type, groupObjId, preview, rootPath, url);
		}

		/// <summary>
		/// Marks the object as selected
		/// </summary>
		/// <param name="seleceted"></param>
		public void Select(bool seleceted)
		{
			if (!deleted)
			{
				sceneObj.Selected = seleceted;
			}
			sceneObj.SnapTarget = !seleceted;
			Preview.Redraw();
		}

		/// <summary>
		/// Highlights an object or Unhilights it, if it is already highlighted
		/// </summary>
		public void Highlight()
		{
			try
			{
				if (highlighted)
				{
					RestoreMat();
					highlighted = false;
				}
				else
				{
					SaveMaterial();
					highlighted = true;
					for (int i = 0; i < sceneObj.ChildCount; i++)
					{
						if (sceneObj.GetChild(i).Material != null)
						{
							sceneObj.GetChild(i).Material = SceneManager.CreateBaseMaterial();
							sceneObj.GetChild(i).Material.BaseColor = new Color4(System.Drawing.Color.Green);
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// turns off the snapping function for an object
		/// </summary>
		public void DisableSnapping()
		{
			sceneObj.SnapSource = false;
			sceneObj.SnapTarget = false;
		}

		/// <summary>
		/// Sets the rotation factor of an object; after changing the extend
		/// and rotating the extend has to be reset
		/// </summary>
		/// <param name="rot">New rotation of the object</param>
		public void SetRotation(float rot)
		{
			rotation += rot;
			if (rotation > 360)
				rotation -= 360;
			if (rotation < 0)
				rotation += 360;
			SetExtend();
		}

		/// <summary>
		/// Changes the texture of an object
		/// </summary>
		/// <param name="child">The object where the texture should be changed</param>
		/// <param name="textureName">The name of the new texture</param>
		/// <returns>True, if the texture was changed</returns>
		public bool ChangeTexture(ISceneNode child, string textureName)
		{
			// Looking up the index also registers the part's path in changedTextSubs if it is new.
			// The entry in changedTextures is added or replaced at that same index below.
			int no = GetChangedIndex(GetSubIndicies(child), changedTextSubs);
			if (textureName != null)
			{
				// set the absolute path of the texture for easier handling
				try
				{
					// A name that is not an existing file is resolved in one of two ways. A
					// relative name (no "X:\" drive prefix at positions 1–2) is joined to rootPath
					// after dropping a leading backslash. An absolute name is redirected to the
					// same file name inside curTexDir. If the name is too short for Substring, the
					// catch takes the curTexDir route.
					if (!File.Exists(textureName))
					{
						if (textureName.Substring(1, 2) != ":\\")
						{
							//The name is relative, so replace with root path
							if (textureName.StartsWith("\\"))
								textureName = textureName.Remove(0, 1);
							textureName = Path.Combine(rootPath, textureName);
						}
						else
							textureName = curTexDir + Path.DirectorySeparatorChar + Path.GetFileName(textureName);
					}
				}
				catch
				{
					textureName = curTexDir + Path.DirectorySeparatorChar + Path.GetFileName(textureName);
				}
				if (!File.Exists(textureName))
					return false;
			}
			
			if (child != null)
			{
				if(textureName != null)
					child.Material.BaseTexture = SceneManager.LoadTexture(textureName);
				else
				{
					child.Material.BaseTexture = null;
					return false;
				}
			}

			// Entry [0] holds the path relative to rootPath, lower-cased, and is used as the
			// written "Name". Entry [1] keeps the full path.
			string[] changedFiles = new string[2];
			changedFiles[0] = textureName.ToLower().Replace(rootPath.ToLower() + "\\", "");
			changedFiles[1] = textureName;
			if (no == changedTextures.Count)
			{
				changedTextures.Add(changedFiles);
			}
			else
			{
				changedTextures[no] = changedFiles;
			}
			return true;
		}

		/// <summary>
		/// Reloads an object - only used if the name of a texture changes
		/// </summary>
		public void ReloadObject()
		{
			bool select = sceneObj.Selected;
			preview.DeleteObject(sceneObj);
			sceneObj = preview.AddObject(url);
			// The reloaded node starts out moveable so it can be placed at the stored position.
			// The saved moveable flag is applied after the move.
			sceneObj.Moveable = true;
			MoveAbsolute(pos.x, pos.y, pos.z, false);
			sceneObj.Moveable = moveable;
			Rotate(rotation, false, Axis.z);
			sceneObj.Selectable = true;
			sceneObj.Selected = select;
		}

		/// <summary>
		/// Transfers the snap points of an object when reloading it
		/// </summary>
		/// <param name="sourceObj">The object of which the snap need to be transfered</param>
		/// <param name="targetObj">The new reloaded object</param>
		public void TransferSnapPoints(ISceneNode sourceObj, ISceneNode targetObj)
		{
			// Snap points are copied only when both trees have the same child count at each level,
			// and the copy recurses into every child pair.
			ISceneNode oldChild =  null;
			ISceneNode newChild =  null;
			if (sourceObj.ChildCount != targetObj.ChildCount)
				return;

			for (int i = 0; i < sourceObj.ChildCount; i++)
			{
				oldChild = sourceObj.GetChild(i);
				newChild = targetObj.GetChild(i);
				newChild.SnapPoints.Clear();
				// redefine snappoints
				for (int j = 0; j < ((IVector3Collection)oldChild.SnapPoints).Count; j++)
				{
					newChild.SnapPoints.Add(oldChild.SnapPoints[j]);
				}
				TransferSnapPoints(oldChild, newChild);
			}
		}

		/// <summary>
		/// Rotation around the z axis
		/// </summary>
		/// <param name="angle">Angle to rotate</param>
		/// <param name="save">Saves the rotation in the object, so that 
		/// the extend can be set correctly</param>
		/// <param name="axis">The axis to roate on</param>
		public virtual void Rotate(float angle, bool save, Axis axis)
		{
			if (sceneObj == null) return;
			//store save in local variable to prevent sub calls
			bool bSave = save;
			save = false;
			float a = (float)Util.DegreesToRadians(angle);
			if ((axis == Axis.z))
			{
				sceneObj.TransformControl.Rotate(WorldPosition, Vector3.unitZ, a);
				save = bSave;
			}
			if ((axis == Axis.x))
			{
				sceneObj.TransformControl.Rotate(a, 0, 0);
			}
			if ((axis == Axis.y))
			{
				sceneObj.TransformControl.Rotate(0, a, 0);
			}
			preview.Redraw();
			if (save)
			{
				SetRotation(angle);
			}
			MoveAbsolute(pos.x, pos.y, pos.z, false);
		}

		/// <summary>
		/// Rotates an object around a point
		/// </summary>
		/// <param name="center">Point to rotate around</param>
		/// <param name="angle">Angle to rotate with</param>
		/// <param name="axis">Axis to rotate around</param>
		public void Rotate(ISceneNode center, float angle, Vector3 axis)
		{
			float ang = angle * 0.017453292f;				// angle z 0.017453292 (PI/180) 
			Vector3 point = center.GetWorldPosition();	// get point position
			sceneObj.TransformControl.Rotate(point, axis, ang);	// rotate at point 
			SetRotation(angle);
		}

		/// <summary>
		/// Saves a pointer to the material of an object
		/// </summary>
		public void GetMat()
		{
			savedMaterials = new IMaterial[sceneObj.ChildCount];
			for (int i = 0; i < sceneObj.ChildCount; i++)
			{
				if (sceneObj.GetChild(i).Material != null)
				{
					savedMaterials[i] = sceneObj.GetChild(i).Material;
				}
			}
		}

		/// <summary>
		/// Writes all properties of a scene object as as an Xml element
		/// </summary>
		/// <param name="doc">The document where the element should be written</param>
		/// <param name="sNodename">The name of the root xml element</param>
		/// <param name="sCurRootDir">The current root dir of the project</param>
		/// <returns>The Xml element with all module data</returns>
		public XmlElement WriteXml(XmlDocument doc, string sNodename, string sCurRootDir)
		{
			XmlElement module = doc.CreateElement(sNodename);

			AddNode(module, "Rotation", rotation, true);

			XmlNode position = doc.CreateElement("Position");
			AddNode(position, "X", pos.x, true);
			AddNode(position, "Y", pos.y, true);
			AddNode(position, "Z", pos.z, true);
			module.AppendChild(position);

			XmlNode scaled = doc.CreateElement("Scaled");
			AddNode(scaled, "X", scaleFactor.x, true);
			AddNode(scaled, "Y", scaleFactor.y, true);
			AddNode(scaled, "Z", scaleFactor.z, true);
			module.AppendChild(scaled);

			AddNode(module, "Move", moveable, true);

			XmlNode extend = doc.CreateElement("Extend");
			AddNode(extend, "X", size[0], true);
			AddNode(extend, "Y", size[1], true);
			AddNode(extend, "Z", size[2], true);

			AddNode(module, "Selected", sceneObj.Selected, true);

			module.AppendChild(extend);

			AddNode(module, "Id", objId, true);
			AddNode(module, "Type", (int)type, true);
			if (GetType() != typeof(SceneWall))
			{
				XmlNode xChangedTextures = WriteChangedTextures(doc);
				if (xChangedTextures != null)
					module.AppendChild(xChangedTextures);

				XmlNode xChangedMaterials = WriteChangedMaterials(doc);
				if (xChangedMaterials != null)
					module.AppendChild(xChangedMaterials);
			}

			if (url != null)
			{
				AddNode(module, xFile, url, true);
				if (fullPath != null)
					AddNode(module, XFULLFILE, fullPath, true);
			}

			return module;
		}

		/// <summary>
		/// Returns null when nothing changed, so no element is written. Children are named T0, T1,
		/// … counting only the entries written. Indices are joined with ';'; the leading separator
		/// is removed.
		/// </summary>
		private XmlElement WriteChangedTextures(XmlDocument doc)
		{
			XmlElement module = doc.CreateElement("Texture");
			int curChanged = 0;
			if (changedTextures.Count > 0)
			{
				for (int i = 0; i < changedTextures.Count; i++)
				{
					var changedFiles = changedTextures[i];
					if (changedFiles[0] != "")
					{
						XmlNode texModule = doc.CreateElement("T" + curChanged);
						curChanged++;
						string ind = string.Empty;
						if (changedTextSubs[i] != null)
						{
							foreach (int curInd in changedTextSubs[i])
							{
								ind += ";" + curInd;
							}
						}
						ind = ind.Remove(0, 1);
						if (ind != string.Empty) AddNode(texModule, "Indicies", ind, true);
						AddNode(texModule, "Name", changedFiles[0], true);
						AddNode(texModule, "FullPath", changedFiles[1], true);
						if (texModule != null)
							module.AppendChild(texModule);
					}
				}
				return module;
			}
			else
				return null;
		}

		/// <summary>
		/// Same layout as the texture element, with M0, M1, … children. "Path" is the full file
		/// with curMatDir removed.
		/// </summary>
		private XmlElement WriteChangedMaterials(XmlDocument doc)
		{
			XmlElement module = doc.CreateElement(xMaterial);
			int curChanged = 0;
			if (changedMaterials.Count > 0)
			{
				for (int i = 0; i < changedMaterials.Count; i++)
				{
					var changedFiles = changedMaterials[i];
					if (changedFiles[0] != "")
					{
						XmlNode texModule = doc.CreateElement("M" + curChanged);
						curChanged++;
						string ind = string.Empty;
						if (changedMatSubs[i] != null)
						{
							foreach (int curInd in changedMatSubs[i])
							{
								ind += ";" + curInd;
							}
						}
						ind = ind.Remove(0, 1);
						if (ind != string.Empty) AddNode(texModule, "Indicies", ind, true);
						AddNode(texModule, "Path", changedFiles[1].Replace(curMatDir, ""), true);
						AddNode(texModule, "FullPath", changedFiles[1], true);
						module.AppendChild(texModule);
					}
				}
				return module;
			}
			else
				return null;
		}

		/// <summary>
		/// Each entry is written as "&lt;indices&gt;SUB&lt;path relative to rootPath&gt;;SUBMAT"; a
		/// file outside rootPath keeps its full path.
		/// The reader splits on SUBMAT and then SUB.
		/// </summary>
		private void WriteChangedMaterials(ProjectData projectData)
		{
			if (changedMaterials.Count > 0)
			{
				for (int i = 0; i < changedMaterials.Count; i++)
				{
					var changedFiles = changedMaterials[i];
					if (changedFiles[0] != "")
					{
						// write the child indicies
						if (changedMatSubs[i] != null)
						{
							foreach (int iChildIndex in changedMatSubs[i])
								projectData.AddData(iChildIndex, true);
						}
						projectData.FinishDataSection("SUB");
						projectData.AddData(changedFiles[1].Replace(rootPath + Path.DirectorySeparatorChar, string.Empty));
						projectData.FinishDataSection(";SUBMAT");
					}
				}
			}
		}

		/// <summary>
		/// Each entry is written as "&lt;indices&gt;SUB&lt;path without rootPath\&gt;;SUBTEX",
		/// matching ReadTextures(string).
		/// </summary>
		private void WriteChangedTextures(ProjectData projectData)
		{
			if (changedTextures.Count == 0)
				return;
			for (int i = 0; i < changedTextures.Count; i++)
			{
				var changedFiles = changedTextures[i];
				if (!string.IsNullOrEmpty(changedFiles[0]))
				{
					if (changedTextSubs[i] != null)
					{
						foreach (int iChildIndex in changedTextSubs[i])
							projectData.AddData(iChildIndex);
					}
					projectData.FinishDataSection("SUB");
                    projectData.AddData(changedFiles[1].Replace(rootPath+"\\", string.Empty));
					projectData.FinishDataSection(";SUBTEX");
				}
			}
		}

		/// <summary>
		/// Only the stored id is taken, as oldId. The current objId is not changed.
		/// </summary>
		public void GetOldIdFromXml(XmlNode xData)
		{
			XmlNode sub;
			sub = xData.SelectSingleNode("Id");
			if (sub != null)	OldId = XmlConvert.ToInt32(sub.InnerText);
		}

		/// <summary>
		/// Reads the data of an object from an xml node
		/// </summary>
		/// <param name="xData">The xml node with the object data</param>
		public void ReadXml(XmlNode xData)
		{
			try
			{
				GetOldIdFromXml(xData);

				XmlNode sub;

				// The rotation is applied first and on its own, so the extent and position that
				// follow refer to the turned object.
				sub = xData.SelectSingleNode("Rotation");
				// Set the rotation (without anything else to ensure save rotation for 
				// concave objects, which may get completly transformed in space)
				if (sub != null)		Rotate(XmlConvert.ToSingle(sub.InnerText), true, Axis.z);

				// Set the new extent of the object
				sub = xData.SelectSingleNode("Extend");
				if (sub != null)
				{
					XmlNode subSub;
					subSub = sub.SelectSingleNode("X");
					if (subSub != null) size[0] = XmlConvert.ToSingle(subSub.InnerText);
					subSub = sub.SelectSingleNode("Y");
					if (subSub != null) size[1] = XmlConvert.ToSingle(subSub.InnerText);
					subSub = sub.SelectSingleNode("Z");
					if (subSub != null) size[2] = XmlConvert.ToSingle(subSub.InnerText);
					//detection for reasonable scalling values; they floor objects are scaled so that visibility is not influenced
					if (size[0] != 0 && size[1] != 0 && size[2] != 0)
						ScaleObject(size[0] / sceneObj.GetWorldExtends().x, size[1] / sceneObj.GetWorldExtends().y, size[2] / sceneObj.GetWorldExtends().z);
				}

				sub = xData.SelectSingleNode("Type");
				try
				{
					Type = (ObjType)XmlConvert.ToInt32(sub.InnerText);
				}
				catch
				{
					if (Globals.IsDebug) MessageBox.Show("Error while adding type to object");
				}

				sub = xData.SelectSingleNode("Move");
				moveable = XmlConvert.ToBoolean(sub.InnerText);

				//get position of the object
				sub = xData.SelectSingleNode("Position");
				XmlNode subChild;
				subChild = sub.SelectSingleNode("X");
				pos.x = XmlConvert.ToSingle(subChild.InnerText);
				subChild = sub.SelectSingleNode("Y");
				pos.y = XmlConvert.ToSingle(subChild.InnerText);
				subChild = sub.SelectSingleNode("Z");
				pos.z = XmlConvert.ToSingle(subChild.InnerText);

				// The node is made moveable only for this move, since Move does nothing otherwise.
				// The previous flag is restored afterwards.
				bool wasMoveable = sceneObj.Moveable;
				sceneObj.Moveable = true;
				MoveAbsolute(pos.x, pos.y, pos.z, true);
				sceneObj.Moveable = wasMoveable;

				//Textures

				sub = xData.SelectSingleNode("Texture");

				ReadTextures(sub);

				// materials
				sub = xData.SelectSingleNode(xMaterial);

				ReadMaterials(sub);


				sub = xData.SelectSingleNode(xFile);
				if (sub != null)
					if (url == null)
						url = sub.InnerText;

				sub = xData.SelectSingleNode("Selected");
				if (sub != null)
				{
					Select(Globals.ConvertSavely<bool>(sub, sceneObj.Selected));
				}
			}
			catch (Exception me)
			{
				if (Globals.IsDebug) MessageBox.Show(me.Message);
			}
		}

		/// <summary>
		/// Reads the data of an object from a project data string
		/// </summary>
		/// <param name="dataArray">The project data of the object</param>
		/// <returns>The material source path</returns>
		public virtual string ReadData(string dataArray)
		{
			var readSections = Globals.Split(dataArray, "GROUP");
			var sceneObjects = Globals.Split(readSections.Count == 1 ? readSections[0] : readSections[1], "OBJ");
			var meshIds = new List<string>();
			var objSections = sceneObjects[0].Split(';');
			int i=0;
			url = objSections[i++];
			try
			{
				float rot = (float) Globals.ConvertSavely<double>(objSections[i++], 0d);

				pos = new Vector3();
				pos.x = Globals.ConvertSavely<double>(objSections[i++], 0d);
				pos.y = Globals.ConvertSavely<double>(objSections[i++], 0d);
				pos.z = Globals.ConvertSavely<double>(objSections[i++], 0d);

				moveable = Globals.ConvertSavely<bool>(objSections[i++], true);

				size = new Vector3();
				size.x = Globals.ConvertSavely<double>(objSections[i++], 0d);
				size.y = Globals.ConvertSavely<double>(objSections[i++], 0d);
				size.z = Globals.ConvertSavely<double>(objSections[i++], 0d);

				// Skips the "selected" flag that WriteData writes between size and id.
				i++;
				// The stored id goes into oldId, not objId, so the object keeps its current id and
				// the saved one remains available for remapping.
				oldId = Globals.ConvertSavely<int>(objSections[i++], -1);
				Type = (ObjType)Globals.ConvertSavely<int>(objSections[i++], 3);

				selectable = Globals.ConvertSavely<bool>(objSections[i++], true);

				// The guid, fixHeight, relative url and real extents are read only if present, so
				// shorter records still load. Each one falls back to a default when absent.
				if (objSections.Length > i) objGuid = new Guid(objSections[i++]);
				
				fixHeight = objSections.Length> i? Globals.ConvertSavely<bool>(objSections[i++], false) : false;

				relativeUrl = objSections.Length > i ? objSections[i++] : url;

				realExtent = new Vector3();
				realExtent.x = objSections.Length > i ? Globals.ConvertSavely<double>(objSections[i++], 0) : 0;
				realExtent.y = objSections.Length > i ? Globals.ConvertSavely<double>(objSections[i++], 0) : 0;
				realExtent.z = objSections.Length > i ? Globals.ConvertSavely<double>(objSections[i], 0) : 0;
				
				if (sceneObjects.Count > 1)
				{
					// reload the subTexs
					var changedItems = Globals.Split(sceneObjects[1], "TEX");
					meshIds = Globals.Split(changedItems[1], "MAT");

					ReadMaterials(meshIds[0]);
					ReadTextures(changedItems[0]);
				}

				if (sceneObj != null)
				{
					sceneObj.Moveable = true;

					//first rotate and scale the object as desired
					var curSize = new Vector3(size.x, size.y, size.z);
					Rotate(rot, true, Axis.z);

					var realSize = sceneObj.GetWorldExtends();
					// The mesh is rescaled only if the loaded extents differ from the saved size
					// at four decimals. The scale factor for each axis is saved / current; for
					// example, saved 2.0 with current 1.6 scales by 1.25. The texture transform
					// receives the same factors so textures are stretched along with the mesh.
					if (Util.Round(curSize.x, 4) != Util.Round(realSize.x, 4) || Util.Round(curSize.y, 4) != Util.Round(realSize.y, 4) || Util.Round(curSize.z, 4) != Util.Round(realSize.z, 4))
					{
						sceneObj.TransformControl.ScaleBy(curSize.x / realSize[0], curSize.y / realSize[1], curSize.z / realSize[2]);
						sceneObj.TextureTransform.Scale(new Vector3(curSize.x / realSize[0], curSize.y / realSize[1], curSize.z / realSize[2]));
						SetExtend();
					}
					else SetWorldExtent();

					//next move the object to its position
					MoveAbsolute(pos[0], pos[1], pos[2], true);

					//finally make the object moveable (for consitency)
					sceneObj.Moveable = moveable;
					sceneObj.Selectable = selectable;
				}
				else rotation = rot;
			}
			catch (Exception e)
			{
				if (Globals.IsDebug) MessageBox.Show(e.Message);
			}

			// get the material source path
			if (meshIds.Count > 0)
				return meshIds[meshIds.Count - 1];
			return string.Empty;
		}

		/// <summary>
		/// Reads the changed textures of an object from an xml node
		/// </summary>
		/// <param name="xChildData">The xml node with the texture changes</param>
		public void ReadTextures(XmlNode xChildData)
		{
			if (xChildData != null)
			{
				// load the subindicies for texturing
				try
				{
					foreach (XmlNode child in xChildData.ChildNodes)
					{
						if (child.SelectSingleNode("Indicies") == null)
							break;
						var ind = child.SelectSingleNode("Indicies").InnerText;
						//Split the indicies with ;
						var strArrInd = ind.Split(';');
						var iIndic = new int[strArrInd.Length];
						for (int k = 0; k < strArrInd.Length; k++)
						{
							iIndic[k] = Globals.XmlConvertSavely<int>(strArrInd[k], iIndic[k]);
						}
						changedTextSubs.Add(iIndic);
						ISceneNode findSub = FindSub(iIndic);
						//Load texture
						if (!ChangeTexture(findSub, child.SelectSingleNode("FullPath").InnerText))
							if (!ChangeTexture(findSub, child.SelectSingleNode("Name").InnerText))
								if (Globals.IsDebug)
									MessageBox.Show("Could not find texture: " + child.SelectSingleNode("FullPath").InnerText);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads the changed materials of an object from an xml node
		/// </summary>
		/// <param name="xChildData">The xml node with the material changes</param>
		public void ReadMaterials(XmlNode xChildData)
		{
			if (xChildData != null)
			{
				// load the subindicies for texturing
				try
				{
					foreach (XmlNode child in xChildData.ChildNodes)
					{
						if (child.SelectSingleNode("Indicies") == null)
							break;
						string ind = child.SelectSingleNode("Indicies").InnerText;
						//Split the indicies with ;
						string[] strArrInd = ind.Split(';');
						int[] iIndic = new int[strArrInd.Length];
						for (int k = 0; k < strArrInd.Length; k++)
						{
							iIndic[k] = Globals.XmlConvertSavely<int>(strArrInd[k], iIndic[k]);
						}
						changedMatSubs.Add(iIndic);
						ISceneNode findSub = FindSub(iIndic);
						//Load texture
						if (!ChangeMaterial(findSub, child.SelectSingleNode("FullPath").InnerText))
							if (!ChangeMaterial(findSub, child.SelectSingleNode("Path").InnerText))
								if (Globals.IsDebug)
									MessageBox.Show("Could not find texture: " + child.SelectSingleNode("FullPath").InnerText);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Each SUBTEX record adds a sub path. With a scene node the texture is applied at once;
		/// without one, the name is kept in both slots for later use.
		/// </summary>
		public void ReadTextures(string textureData)
		{
			if (textureData == "")
				return;
			var dataSetOfTextures = Globals.Split(textureData, "SUBTEX");

			changedTextures = new List<string[]>(dataSetOfTextures.Count);
			for (int i = 0; i < dataSetOfTextures.Count; i++)
			{
				changedTextures.Add(new string[2]);
				// load the subindicies for texturing
				try
				{
					var texInfo = Globals.Split(dataSetOfTextures[i], "SUB");
					string[] indices = texInfo[0].Split(';');
					// An empty index part ends parsing, as with the last piece after the final
					// separator.
					if (indices[0] == "")
						break;
					int[] iIndic = new int[indices.Length];
					for (int k = 0; k < indices.Length; k++)
						iIndic[k] = Convert.ToInt32(indices[k]);
					changedTextSubs.Add(iIndic);
					textureData = texInfo[1].Replace(";", "");
					if (sceneObj != null) // scene is already build
					{
						ISceneNode findSub;
						findSub = FindSub(iIndic);
						if (!ChangeTexture(findSub, textureData))
							if (Globals.IsDebug) MessageBox.Show("Could not find texture");
					}
					else // if scene still needs to be build, set global to call ChangeTexture in ReadXML
					{
						changedTextures[i] = new[] {textureData, textureData};
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads the changed materials of an object from project data
		/// </summary>
		/// <param name="materialData">The project data with the material changes</param>
		public void ReadMaterials(string materialData)
		{
			if (materialData == "")
				return;
			var dataSetOfMaterials = Globals.Split(materialData, "SUBMAT");
			for (int i = 0; i < dataSetOfMaterials.Count; i++)
			{
				// load the subindicies for texturing
				try
				{
					var matInfo = Globals.Split(dataSetOfMaterials[i], "SUB");
					// the child node indicies
					string[] indices = matInfo[0].Split(';');
					if (indices[0] == "")
						break;
					int[] iIndic = new int[indices.Length]; // set the indices
					for (int k = 0; k < indices.Length; k++)
						iIndic[k] = Convert.ToInt32(indices[k]);
					changedMatSubs.Add(iIndic);
					ISceneNode findSub = FindSub(iIndic);
					string curFile = matInfo[1].Replace(";", ""); ;
					// If there is no part to apply the material to, the file name is kept in both
					// slots for later use.
					if (findSub != null)
					{
						if (!ChangeMaterial(findSub, curFile))
							if (Globals.IsDebug) MessageBox.Show("Unable to load material!");
					}
					else // if scene still needs to be build, set global to call ChangeTexture in ReadXML
					{
						changedMaterials.Add(new[] { curFile, curFile });
					}
				}
				catch
				{
				}
			}
		}

		#region private functions

		/// <summary>
		/// Calculates the z displacement of an object
		/// </summary>
		/// <returns>The z displacement</returns>
		private double GetVertPos()
		{
			double sceneZ = sceneObj.DefaultZ;
			sceneZ -= size[2] / 2;
			return sceneZ;
		}

		/// <summary>
		/// Get the position of the object (calculates from its center)
		/// </summary>
		/// <param name="x">x-value</param>
		/// <param name="y">y-value</param>
		/// <param name="z">z-value</param>
		public void GetCenter(out double x, out double y, out double z)
		{
			x = pos.x - size[0] / 2;
			y = pos.y - size[1] / 2;
			z = pos.z - size[2] / 2;
		}

		/// <summary>
		/// Defines the scale factors of an object
		/// </summary>
		/// <param name="x">Scalefactor for x axis</param>
		public void SetScaleFactor(double x, double y, double z)
		{
			scaleFactor.x = x;
			scaleFactor.y = y;
			scaleFactor.z = z;
		}

		/// <summary>
		/// Scales an object by the given factors
		/// </summary>
		/// <param name="newX">Scale factor for the x axis</param>
		public void ScaleObject(double newX, double newY, double newZ)
		{
			// Scaling is done in unrotated space so the factors act along the object's own axes.
			// The rotation is reapplied after the move.
			Rotate(-rotation, false, Axis.z);
			double old = Size.z;
			double amountX = newX;
			double amountY = newY;
			double amountZ = newZ;
			sceneObj.TransformControl.ScaleBy(amountX, amountY, amountZ);
            // realExtent is taken from the scaled, unrotated world extents.
            realExtent = new Vector3(sceneObj.GetWorldExtends());
			sceneObj.TextureTransform.Scale(new Vector3(amountX, amountY, amountZ));
			// The object is lifted by half the height change so its bottom stays in place. For
			// example, height 2 scaled to 3 gives addZ = 0.5, which moves the center up 0.5 and
			// leaves the bottom where it was.
			double addZ = (sceneObj.GetWorldExtends().z - old) / 2;
			MoveAbsolute(pos.x, pos.y, pos.z+addZ, true);
			Rotate(rotation, false, Axis.z);
			SetExtend();
		}

		/// <summary>
		/// Scales an object by the given factors
		/// </summary>
		/// <param name="scaleFactor">Scale factors for the x, y and z axis</param>
		public void ScaleObject(Vector3 scaleFactor)
		{
			ScaleObject(scaleFactor.x, scaleFactor.y, scaleFactor.z);
		}

		/// <summary>
		/// Moves an object relative to its actual position
		/// </summary>
		/// <param name="x">Add x value</param>
		/// <param name="y">Add y value</param>
		/// <param name="z">Add z value</param>
		/// <param name="save">If it should call SetPosition(-> not necessary, uses a lot of time)</param>
		/// <returns>If the movement was succesful</returns>
		public bool Move(double x, double y, double z, bool save)
		{
			if (!sceneObj.Moveable || lockedAxis == Axis.All) return false;

			if (lockedAxis == Axis.x || lockedAxis == Axis.xy || lockedAxis == Axis.xz)
				x = pos.x - sceneObj.GetWorldPosition().x;
			if (lockedAxis == Axis.y || lockedAxis == Axis.yz || lockedAxis == Axis.xy)
				y = pos.y - sceneObj.GetWorldPosition().y;
			if (lockedAxis == Axis.z || lockedAxis == Axis.yz || lockedAxis == Axis.xz)
				z = pos.z - WorldPosition.z;

			sceneObj.TransformControl.MoveBy(x, y, z);
			if (save) SetPosition();
			return true;
		}

		/// <summary>
		/// Moves an object to an absolute position
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <param name="z">z position</param>
		/// <param name="savePos">If it should call SetPosition(-> not necessary, uses a lot of time)</param>
		public void MoveAbsolute(double x, double y, double z, bool savePos)
		{
			double relz = z - WorldPosition.z;
			Move(x - WorldPosition.x, y - WorldPosition.y, relz, savePos);
			if (savePos) SetPosition(); // gives back the z offset back, but uses a lot of performance
		}
		
		/// <summary>
		/// Moves an object to an absolute position
		/// </summary>
		/// <param name="xyz">The position</param>
		/// <param name="savePos">If it should call SetPosition(-> not necessary, uses a lot of time)</param>
		public virtual void MoveAbsolute(Vector3 xyz, bool savePos)
		{
			MoveAbsolute(xyz.x, xyz.y, xyz.z, savePos);
		}
		
		/// <summary>
		/// Relative movement by a offset using a vector
		/// </summary>
		/// <param name="xyz">Vector where x, y and z coords mean offset to move</param>
		/// <param name="save">Save Position or not; makes function slower</param>
		/// <returns>Always true</returns>
		public bool Move(Vector3 xyz, bool save)
		{
			sceneObj.TransformControl.MoveBy(xyz);
			if (save) SetPosition();
			return true;
		}

		/// <summary>
		/// Removes the object from the scene
		/// </summary>
		public void DeleteMe()
		{
			preview.DeleteObject(sceneObj);
		}

		/// <summary>
		/// Makes object visible or not
		/// </summary>
		/// <param name="visible"> True == visible; False == not visible</param>
		public void Show(bool visible)
		{
			if (!deleted)
			{
				SceneObj.Visible = visible;
			}
		}

		/// <summary>
		/// blocks moving on a given axis for an object
		/// </summary>
		/// <param name="blockAxis">The axis to block</param>
		public void BlockMoving(Axis blockAxis)
		{
			switch (blockAxis)
			{
				case Axis.x:
					lockedAxis = Axis.y;
					break;
				case Axis.y:
					lockedAxis = Axis.x;
					break;
				case Axis.xy:
					lockedAxis = Axis.No;
					break;
				case Axis.No:
					lockedAxis = Axis.No;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Moves an object so that it is set on a position in z axis above a reference
		/// </summary>
		/// <param name="refHeight">The reference height above the floor, where the object should be set</param>
		/// <param name="animation">Specified, if should move with animation</param>
		public void PlaceVertical(double refHeight, bool animation)
		{
			double posToSet = WorldPosition.z * -1;
			double szToSet = sceneObj.GetWorldExtends().z / 2;
			posToSet += szToSet + vertPos + refHeight;
			float movementtF;
			float step = Util.Abs((float)posToSet / 10);

			// When posToSet is 0 the step is 0 as well, and neither loop runs, since each one
			// needs movement left to cover.
			if (!animation)
			{
				Move(0, 0, posToSet, false);
				return;
			}

			if (posToSet < 0)
			{
				for (movementtF = 0; movementtF > posToSet; movementtF -= step)
				{
					if (movementtF - step > posToSet)
						Move(0, 0, -step, false);
					else
						Move(0, 0, posToSet - movementtF, false);
				}
			}
			else
			{
				for (movementtF = 0; movementtF < posToSet; movementtF += step)
				{
					if (movementtF + step < posToSet)
						Move(0, 0, step, false);
					else
						Move(0, 0, posToSet - movementtF, false);
				}
			}
		}

		/// <summary>
		/// Changes all materials for an scene object
		/// </summary>
		/// <param name="material">Material used to paint the object</param>
		public void ChangeMaterial(IMaterial[] material)
		{
			for (int i = 0; i < material.Length; i++)
			{
				if (savedMaterials.Length <= i)
					break;
				if (material.Length <= i)
					return;
				if (savedMaterials[i] != null)
				{
					sceneObj.GetChild(i).Material = material[i];
				}
				savedMaterials = material;
			}
		}

		/// <summary>
		/// Changes one material
		/// </summary>
		/// <param name="node">Child part of the object so that it changes this mat</param>
		/// <param name="material">Material used to paint the object</param>
		/// <param name="matFileName"> </param>
		public void ChangeMaterial(ISceneNode node, IMaterial material, string matFileName)
		{
			// change the material
			node.Material = material;

			// store the change for the data file (so it is kept on load / save
			int index = GetChangedIndex(GetSubIndicies(node), changedMatSubs);

			// the changed material is already added in <c>GetChangedIndex</c>
			string[] changedFiles = new string[2];
			changedFiles[0] = index.ToString();
			changedFiles[1] = matFileName;
			if (changedMaterials.Count <= index)
			{
				changedMaterials.Add(changedFiles);
			}
			else
			{
				changedMaterials[index] = changedFiles;
			}

			// reset the changes to textures
			for (int i = 0; i < changedTextSubs.Count; i++)
			{
				int[] curS = changedTextSubs[i];
				// transfer to string
				string toChange = Globals.IntArrayToString(curS);
				for (int j = 0; j < changedMatSubs.Count; j++)
				{
					int[] curT = changedMatSubs[j];
					string toCheck = Globals.IntArrayToString(curT);
					if (toChange == toCheck) // matching the texture change -> remove
					{
						changedTextSubs.RemoveAt(i);
						if (changedTextures.Count > i)
							changedTextures.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Changes the Bmp-Material of an child object at a given index
		/// </summary>
		/// <param name="child">The child to change</param>
		/// <param name="matFileName">New Material file</param>
		public virtual bool ChangeMaterial(ISceneNode child, string matFileName)
		{
			if (matFileName != null)
			{
				// set the absolute path of the texture for easier handling
				try
				{
					if (!File.Exists(matFileName))
					{
						if (matFileName.Substring(1, 2) != ":\\")
						{
							matFileName = Path.Combine(rootPath, matFileName);
						}
						else
							matFileName = curMatDir + Path.DirectorySeparatorChar + Path.GetFileName(matFileName);
					}
				}
				catch
				{
					matFileName = curMatDir + Path.DirectorySeparatorChar + Path.GetFileName(matFileName);
				}
				if (!File.Exists(matFileName))
					return false;
			}

			//Look at first, perhaps the material wasn't completely loaded or was not saved entirely
			IMaterial material = SceneManager.FindMaterial(matFileName) ?? SceneManager.LoadMaterial(matFileName);
			ChangeMaterial(child, material, matFileName);
			return true;
		}

		/// <summary>
		/// Find the the object or child part of it
		/// </summary>
		/// <param name="index">Index in the scene graph</param>
		/// <returns>The specified object</returns>
		public ISceneNode FindSub(int index)
		{
			if (index == -1) // itself contains the material
			{
				return sceneObj; // therefore return itself as changed object
			}
			return sceneObj.GetChild(index); // traverse the scene_graph and return the sub object

		}

		/// <summary>
		/// Find the the object by using its path, consisting of multiple indicies
		/// </summary>
		/// <param name="index">Array of indicies</param>
		/// <returns>The specified object</returns>
		public ISceneNode FindSub(int[] index)
		{
			if (index[0] == -1 || sceneObj == null)
			{
				return sceneObj;
			}
			// traverse the tree and find the material sub
			ISceneNode beamName = sceneObj.GetChild(index[index.Length - 1]);
			for (int i = index.Length - 2; i >= 0; i--)
			{
				beamName = beamName.GetChild(index[i]);
			}
			return beamName;
		}

		/// <summary>
		/// Search for the sub indicies to build up an indices path
		/// </summary>
		/// <param name="sub">The object</param>
		/// <returns>The indicies path for the object</returns>
		public int[] GetSubIndicies(ISceneNode sub)
		{
			if (sub == sceneObj)
				return new[] { -1 };
			ArrayList pList = new ArrayList();
			ISceneNode next = sub.Parent;
			if (next != null)
				pList.Add(next.FindChild(sub));
			else
				return new[] { -1 };
			while (next != sceneObj && next != null)
			{
				pList.Add(next.Parent.FindChild(next));
				next = next.Parent;
			}
			int[] aInd = new int[pList.Count];
			for (int i = 0; i < pList.Count; i++)
			{
				aInd[i] = (int)pList[i];
			}
			return aInd;
		}

		/// <summary>
		/// Searches for the index of an child path and returns the index of the custom material array; if the child path is not in the list
		/// it is added and changes will be set in the future
		/// </summary>
		/// <param name="aInd">Specific sub indicies </param>
		/// <param name="aToTest">The array to search on</param>
		/// <returns>The index of the child path in the custom array</returns>
		private int GetChangedIndex(int[] aInd, List<int[]> aToTest)
		{
			bool isIn = false;
			for (int i = 0; i < aToTest.Count; i++)
			{
				int[] cur = aToTest[i];
				if (aInd.Length == cur.Length)
				{
					for (int j = 0; j < cur.Length; j++)
					{
						if (cur[j] != aInd[j])
						{
							isIn = false;
							break;
						}
						isIn = true;
					}
				}
				if (isIn)
					return i;
			}
			// An empty list or no matching path ends here, so the new path becomes the last entry.
			if (!isIn)
			{
				aToTest.Add(aInd);
			}
			return aToTest.Count - 1;
		}

		/// <summary>
		/// Returns the file name of the material changed on the given sub indicies
		/// </summary>
		/// <param name="indicies">The sub indicies of the child</param>
		/// <returns>The material file name; an empty string if the material was not changed</returns>
		public string GetChangedMaterialName(int[] indicies)
		{
			for (int i = 0; i < changedMatSubs.Count; i++)
			{
				int[] cur = changedMatSubs[i];
				if (indicies.Length == cur.Length)
				{
					for (int j = 0; j < cur.Length; j++)
					{
						if (cur[j] != indicies[j])
						{
							break;
						}
						if (j == cur.Length - 1)
							return changedMaterials[i][1];
					}
				}
			}
			return string.Empty;
		}

		#endregion

		/// <summary>
		/// Returns and offset of this object, when the "source"-object lies outside. 
		/// </summary>
		/// <param name="source">SceneWall which is too long for inserting it</param>
		/// <returns>The offset, that this object fits into the source one</returns>
		public virtual Vector3 ProofPosition(SceneObject source)
        {
            Vector3 size2 = new Vector3(source.Size);
            Vector3 newpos = new Vector3(source.GetPosition());
            //Confirm the borders:
            double maxX = sceneObj.GetWorldPosition().x + size.x / 2;
            double minX = sceneObj.GetWorldPosition().x - size.x / 2;

            double newposb = newpos.x + size2.x / 2;
            double newposa = newpos.x - size2.x / 2;

            double newx = GetBorderOffset(minX, maxX, newposa, newposb);

            //For y similar:
            double maxY = sceneObj.GetWorldPosition().y + Size[1] / 2;
            double minY = sceneObj.GetWorldPosition().y - Size[1] / 2;

            double newposd = newpos.y + size2.y / 2;
            double newposc = newpos.y - size2.y / 2;

            double newy = GetBorderOffset(minY, maxY, newposc, newposd);

            Vector3 offset = new Vector3(newx, newy, 0);
            return offset;
        }


        /// <summary>
        /// Returns the difference between this object and a given space, if any
        /// </summary>
        /// <param name="innerMin">Lower border of this object</param>
        /// <param name="innerMax">Upper border of this object</param>
        /// <param name="outerMin">Lower border of the space</param>
        /// <param name="outerMax">Upper border of the space</param>
        /// <returns>The offset to move the object into the space</returns>
        private double GetBorderOffset(double innerMin, double innerMax, double outerMin, double outerMax)
        {
            // Returns the shift that brings an inner range inside an outer one. For example, inner
            // 4..9 with outer 0..8 gives -1. The upper border is checked first.
            if (innerMax > outerMax) return -(innerMax - outerMax);
            else if (innerMin < outerMin) return -(innerMin - outerMin);
            return 0;
        }

		/// <summary>
		/// Compares an GUID to the objects GUID
		/// </summary>
		/// <param name="guid">GUID to compare</param>
		/// <returns>True, if it is equal; False, if it is not</returns>
		public bool IsGuid(Guid guid)
		{
			return (guid == sceneObj.GUID);
		}

		/// <summary>
		/// Finds a child in the QObject tree
		/// </summary>
		/// <param name="childNode">Node to search for</param>
		/// <returns>Pos[0] - Depth in tree, Pos[1] - Index in sub-children</returns>
		public int[] GetChildIndex(ISceneNode childNode)
		{
			int[] pos = new int[2];
			pos[0] = 0;
			pos[1] = 0;
			if (childNode != sceneObj)
			{
				pos[1] = sceneObj.FindChild(childNode);
				while
					(childNode.Parent != null)
				{
					pos[0]++;
					if (childNode.Parent == sceneObj) break;
					childNode = childNode.Parent;
				}
			}
			return pos;
		}

		/// <summary>
		/// Adds node to existing node
		/// </summary>
		/// <param name="root">Section where to add (no scene!!)</param>
		/// <param name="nodeName">New node name</param>
		/// <param name="xmlValue">New node value</param>
		/// <param name="replace">If it should replace an existing one or just make new child</param>
		/// <returns>The found/new xml child node</returns>
		public XmlElement AddNode(XmlNode root, string nodeName, object xmlValue, bool replace)
		{
			return Globals.AddNode(root, nodeName, xmlValue, replace);
		}

		/// <summary>
		/// Set the object's world extends
		/// </summary>
		private void SetWorldExtent()
		{
			worldSize = sceneObj.GetWorldExtends();
		}

		/// <summary>
		/// The folder paths depend on rootPath and are rebuilt whenever it changes.
		/// </summary>
		private void SetDirs()
		{
			curObjDir = Path.Combine(rootPath, "Objects");
			curTexDir = Path.Combine(rootPath, "Textures");
			curMatDir = Path.Combine(rootPath, xMaterial);
		}

		#region Material handling

		/// <summary>
		/// Saves a pointer to the material of an object
		/// </summary>
		private void SaveMaterial()
		{
			GetMat();
			savedTextures = new List<ITexture>();
			if (sceneObj.ChildCount == 0)
			{
				if (sceneObj.Material != null)
				{
					savedTextures.Add(sceneObj.Material.BaseTexture);
				}
				return;
			}
			for (int i = 0; i < sceneObj.ChildCount; i++)
			{
				try
				{
					if (sceneObj.GetChild(i).Material != null && sceneObj.GetChild(i).Material.BaseTexture != null)
					{
						savedTextures.Add(sceneObj.GetChild(i).Material.BaseTexture);
					}
					else
						savedTextures.Add(null);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Recalls a pointer to the material of an object
		/// </summary>
		private void RestoreMat()
		{
			for (int i = 0; i < sceneObj.ChildCount; i++)
			{
				if (sceneObj.GetChild(i).Material != null)
				{
					sceneObj.GetChild(i).Material = savedMaterials[i];
					sceneObj.GetChild(i).Material.BaseTexture = savedTextures[i];
				}
			}
		}

		#endregion

		#region Properties

		public bool Moveable
		{
			get
			{
				return moveable;
			}
			set
			{
				moveable = value;
				sceneObj.Moveable = moveable;
			}
		}

		public int ObjId
		{
			get { return objId; }
			set { objId = value; }
		}

		public string CurTexDir
		{
			get
			{
				return curTexDir;
			}
			set
			{
				curTexDir = value;
			}
		}

		public Vector3 RealSize
		{
			get { return realExtent; }
		}

		public Vector3 Size
		{
			get { return size; }
			set { size = value; }
		}

		public virtual bool Deleted
		{
			get
			{
				return deleted;
			}
			set
			{
				deleted = value;
				sceneObj.Visible = !deleted;
				if (deleted && sceneObj.Selected)
					sceneObj.Selected = false;
			}
		}

		public bool FixHeight
		{
			get
			{
				return fixHeight;
			}
			set
			{
				fixHeight = value;
			}
		}

		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				// relativeUrl is derived by removing the rootPath prefix and its separator. An url
				// outside rootPath stays absolute.
				url = value;
				relativeUrl = url.Replace(rootPath + Path.DirectorySeparatorChar, "");
			}
		}

		public string RelativeUrl
		{
			get
			{
				return relativeUrl;
			}
			set
			{
				relativeUrl = value;
			}
		}

		public ISceneNode SceneObj
		{
			get
			{
				return sceneObj;
			}
			set
			{
				sceneObj = value;
			}
		}

		public float Rotation
		{
			get
			{
				return rotation;
			}
			// Only values above 360 are wrapped here, and only once.
			set
			{
				rotation = value;
				if (rotation > 360)
					rotation -= 360;
			}
		}

		public double VertPos
		{
			get
			{
				return vertPos;
			}
			set
			{
				vertPos = value;
			}
		}

		public string RootPath
		{
			get { return rootPath; }
			set
			{
				rootPath = value;
				SetDirs();
			}
		}

		public Vector3 WorldPosition
		{
			get { return sceneObj !=null ? sceneObj.GetWorldPosition() : pos; }
		}

		public Vector3 Position
		{
			get { return pos; }
			set { pos = value; }
		}

		#endregion

		#region internal variables

		internal int CurrentObj
		{
			get { return currentObj; }
		}

		internal ObjType Type
		{
			get { return type; }
			set { type = value; }
		}

		internal int GroupObjId
		{
			get { return groupObjId; }
			set { groupObjId = value; }
		}

		internal int OldId
		{
			get { return oldId; }
			set { oldId = value; }
		}

		internal bool Selectable
		{
			get { return selectable; }
			set
			{
				selectable = value;
				if (sceneObj != null)
				    sceneObj.Selectable = selectable;
			}
		}

		/// <summary>
		/// The index stored is within the direct parent only, or -1 when the part has no parent.
		/// </summary>
		internal ISceneNode CurSub
		{
			get { return curSub; }
			set
			{
				curSub = value;
				if (curSub.Parent != null)
					curSubIndex = curSub.Parent.FindChild(curSub);
				else
					curSubIndex = -1;
			}
		}

		internal int CurSubIndex
		{
			get { return curSubIndex; }
			set { curSubIndex = value; }
		}

		internal Vector3 WorldExt
		{
			get { return worldSize; }
			set { worldSize = value; }
		}

		internal BrivelinPreview Preview
		{
			get { return preview; }
			set { preview = value; }
		}

		internal IMaterial[] Mat
		{
			get { return savedMaterials; }
			set { savedMaterials = value; }
		}

		internal string CurMatDir
		{
			get { return curMatDir; }
			set { curMatDir = value; }
		}

		#endregion

		/// <summary>
		/// The guid of the object, that identifies this object
		/// </summary>
		public Guid Guid
		{
			get { return objGuid; }
		}

		/// <summary>
		/// Builds new lists on each call. Entry i combines changedMaterials[i] with
		/// changedMatSubs[i], so both must have the same length.
		/// </summary>
		public List<ChangedSubFiles> ChangedMaterials
		{
			get
			{
				var o = new List<ChangedSubFiles>();
				for (int i = 0; i < changedMaterials.Count; i++)
				{
					var changedInfo = changedMaterials[i];
					var d = new ChangedSubFiles(changedInfo[0], changedInfo[1], new List<int>(changedMatSubs[i]));
					o.Add(d);
				}
				return o;
			}
		}

		public List<ChangedSubFiles> ChangedTextures
		{
			get
			{
				var o = new List<ChangedSubFiles>();
				for (int i = 0; i < changedTextures.Count; i++)
				{
					var changedInfo = changedTextures[i];
					var d = new ChangedSubFiles(changedInfo[0], changedInfo[1], new List<int>(changedTextSubs[i]));
					o.Add(d);
				}
				return o;
			}
		}
		#endregion

		#region Standard Equal/Hash

		/// <summary>
		/// ReferenceEquals is used so that this operator does not call itself when checking for
		/// null.
		/// </summary>
		public static bool operator ==(SceneObject obj1, object obj2)
		{
			// Check for obj1.Equals(null) istead of obj1 == null to prevent
			// infinite recursion!
			if (ReferenceEquals(obj1, obj2))
			{
				return true;
			}
			if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
			{
				return false;
			}
			return obj1.Equals(obj2);
		}
		public static bool operator !=(SceneObject obj1, object obj2)
		{
			return !(obj1 == obj2);
		}

		/// <summary>
		/// Two objects count as equal when their ObjId matches. The argument must be a SceneObject,
		/// or the cast throws.
		/// </summary>
		public override bool Equals(object obj)
		{
			// do check whether or not objects are equal in ProjectData
			if (obj == null) return false;
			var other = (SceneObject) obj;
			return other.ObjId == ObjId;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

		/// <summary>
		/// Writes the object as one "OBJ" section followed by ";TEX" and ";MAT" sections. The field
		/// order here must match the order ReadData consumes: url, rotation, position x/y/z,
		/// moveable, size x/y/z, selected, id, type, selectable, guid, fixHeight, relative url,
		/// then unrotated extents x/y/z.
		/// </summary>
		public virtual void WriteData(ProjectData projectData)
		{
			if (url == null) url = "";
			projectData.AddData(url);
			projectData.AddData(rotation);
			projectData.AddData(pos[0]);
			projectData.AddData(pos[1]);
			projectData.AddData(pos[2]);
			projectData.AddData(moveable);
			
			projectData.AddData(size[0]);
			projectData.AddData(size[1]);
			projectData.AddData(size[2]);
			projectData.AddData(sceneObj?.IsSelected==true);

			projectData.AddData(ObjId);
			projectData.AddData((int)Type);

			projectData.AddData(sceneObj?.Selectable ?? selectable);
			
			projectData.AddData(objGuid);

			projectData.AddData(fixHeight);//fix height
			
			projectData.AddData(relativeUrl ?? string.Empty);
			
			// The object is turned back to zero rotation so that the extents written next are the
			// unrotated ones. Rotated extents would change with the angle. Rotate(rotation) below
			// restores the turn, so the two calls must stay paired.
			Rotate(-rotation, false, Axis.z);
			projectData.AddData(sceneObj?.GetWorldExtends().x ?? size[0]);
			projectData.AddData(sceneObj?.GetWorldExtends().y ?? size[1]);
			projectData.AddData(sceneObj?.GetWorldExtends().z ?? size[2]);
			projectData.FinishDataSection("OBJ");
			
			Rotate(rotation, false, Axis.z);
			// Walls end after the OBJ section and write no texture or material sections. WriteXml
			// skips those lists for SceneWall in the same way.
			if (type == ObjType.Wall) return;

			// Textures
			WriteChangedTextures(projectData);
			projectData.FinishDataSection(";TEX");

			// Materials
			WriteChangedMaterials(projectData);
			projectData.FinishDataSection(";MAT");
		}
	}
}
