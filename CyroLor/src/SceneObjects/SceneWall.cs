using System;
using System.Xml;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Geo;
using CyroLor.Project;
using System.Collections.Generic;
namespace CyroLor.SceneObjects
{
	/// <summary> summary description for SceneWall. </summary>		
	public class SceneWall : SceneObject, IStoreable
	{

		protected String name;													/// name of the wall

		/// <summary> cached depth of wall. </summary>		
		double depth;

		/// <summary> cached alpha value. </summary>		
		double currentAlpha;

		/// <summary> cached material info. </summary>		
		/// 0: texture path, 1: full path
		string[][] texturePaths;

		/// <summary> cached material paths. </summary>		
		/// 0: path of material 0, 1: path of material 1
		string[][] materialPaths;

		/// <summary> length of wall. </summary>		
		double length;

		/// <summary> cached type of wall. </summary>		
		int wallType;

		/// <summary> cached mirror state of wall. </summary>		
		bool mirrored;

		/// <summary> local rotation. </summary>		
		double angle;

		/// <summary> points of outer contour. </summary>		
		ContourPoly outerPoly = new ContourPoly();

		/// <summary> outer and inner polys of the wall. </summary>		
		WallPoly wallPoly;

		/// <summary> surface of wall. </summary>		
		int surfaces;

		/// <summary> axis of wall. </summary>		
		public Axis WallAxis = Axis.x;

		/// <summary> current direction of wall. </summary>		
		Direction direction;

		/// <summary> cached values of window lengths. </summary>		
		double[] windowLengths = new double[1];

		/// <summary> cached values of window ys. </summary>		
		double[] windowYs = new double[1];

		/// <summary> cached mirrored lengths for windows. </summary>		
		double[] mirroredWindowLengths = new double[1];

		/// <summary> cached mirrored ys for windows. </summary>		
		double[] mirroredWindowYs = new double[1];

		/// <summary> array of SceneWindows mounted on the wall. </summary>		
		readonly List<SceneWindow> sceneWindows = new List<SceneWindow>();

		/// <summary> mirror multiplicator. </summary>		
		int mirrorFactor = 1;

		/// <summary> Initializes a new instance of the <see cref="SceneWall"></see> class from an XML Object. </summary>		
		/// <param name="preview"> object containing information about the current preview. </param>		
		/// <param name="obj"> object containing wall data. </param>		
		/// <param name="rootPath">Root path of calling application.</param>
		public SceneWall(BrivelinPreview preview, ISceneNode obj, string rootPath)
			: base(obj, 0, ObjType.Wall, -1, rootPath)
		{
			// The preview has to be assigned first because InitSceneObject reads
			// Preview.CurrentObject to pick up the node that was just created.
			Preview = preview;
			InitSceneObject();
			name = sceneObj.Name;
			SetPosition();
			SetExtend();
			InitMatTexArray();
		}

		/// <summary> Initializes a new instance of the SceneWall class from a string. </summary>		
		/// <param name="dataArray"> array of data for the wall. </param>		
		public SceneWall(string dataArray)
		{
			// Only the string is parsed here; no preview node is bound, so calls that touch
			// sceneObj need a node assigned afterwards.
			ReadData(dataArray);
		}

		/// <summary> Initializes a new instance of the <see cref="SceneWall"></see> class. </summary>		
		public SceneWall()
		{
			type = ObjType.Wall;
			InitMatTexArray();
		}

		/// <summary> Gets the outer poly of the wall. </summary>		
		/// <value> reference to outer poly. </value>		
		public Poly3 OuterPoly
		{
			get { return outerPoly; }
		}

		/// <summary> Initializes the texture and material arrays. </summary>		
		protected void InitMatTexArray()
		{
			// Two slots each: index 0 is the outer side (child 0) and index 1 the inner side
			// (child 2); inside a slot, 0 holds the short path and 1 the full path.
			texturePaths = new string[2][];
			materialPaths = new string[2][];

			for (int i = 0; i < texturePaths.Length; i++)
			{
				texturePaths[i] = new string[2];
				materialPaths[i] = new string[2];
				materialPaths[i][0] = String.Empty;
				materialPaths[i][1] = String.Empty;
				if (sceneObj == null)
				{
					texturePaths[i][0] = String.Empty;
					texturePaths[i][1] = String.Empty;
				}
				else
				{
					// Children 0 and 2 must exist on the node, because GetChild(i * 2) is
					// dereferenced with no null check.
					ISceneNode currentChild = sceneObj.GetChild(i * 2);
					// The short path strips the texture directory plus a backslash, so a texture
					// stored outside that directory keeps its full name in both slots.
					texturePaths[i][0] = currentChild.Material.BaseTexture != null ? currentChild.Material.BaseTexture.Name.Replace(curTexDir + "\\", "") : String.Empty;
					texturePaths[i][1] = currentChild.Material.BaseTexture != null ? currentChild.Material.BaseTexture.Name : String.Empty;
				}
			}
		}

		/// <summary> Set additional information to scene object. </summary>		
		void InitSceneObject()
		{
			sceneObj = Preview.CurrentObject;
			sceneObj.Moveable = false;
			sceneObj.Selectable = false;
		}

		#region visibility

		/// <summary> Changes the visibility of wall and its windows. </summary>		
		/// <param name="alpha"> transparency value to be set. </param>		
		public void ChangeVisibility(double alpha)
		{
			currentAlpha = alpha;
			// An alpha of 0 draws the wall opaque, 1 hides it, and only values strictly in between
			// turn transparency on.
			sceneObj.Transparent = alpha != 1 && alpha != 0;
			sceneObj.Visible = (alpha != 1);
			foreach (SceneWindow win in sceneWindows)
			{
				// Windows follow only the wall's visibility and never its transparency, so at 0.5
				// they stay visible and opaque.
				win.SceneObj.Visible = (alpha != 1);
			}
			Preview.Redraw();
		}

		#endregion

		/// <summary> Set the position of the wall. </summary>		
		/// <param name="x"> new x value. </param>		
		/// <param name="y"> new y value. </param>		
		/// <param name="z"> new z value. </param>		
		public void SetPosition(double x, double y, double z)
		{
			this.pos.x = x;
			this.pos.y = y;
			this.pos.z = z;
		}

		/// <summary> Writes XML node. </summary>		
		/// <param name="doc"> XML doc. </param>		
		/// <param name="nNodeIndex"> node index. </param>		
		/// <returns> new XML element. </returns>		
		public XmlElement WriteXml(XmlDocument doc, int nNodeIndex)
		{
			XmlElement wallNode = WriteXml(doc, "Wall" + nNodeIndex.ToString(), "");
			AddNode(wallNode, "Name", name, true);
			AddNode(wallNode, "Mirrored", mirrored, true);
			AddNode(wallNode, "WallDepth", depth, true);

			//write textures		
			XmlElement textureNode = doc.CreateElement("Texture");
			// Only non-empty slots are written, so a reader has to accept a Texture element that
			// lacks T0, T1 or both.
			if (texturePaths[0] != null && texturePaths[0][0] != String.Empty)
			{
				XmlNode texture = doc.CreateElement("T0");
				AddNode(texture, "Indicies", "0", true);
				AddNode(texture, "Name", TexturePaths[0][0], true);
				AddNode(texture, "FullPath", TexturePaths[0][1], true);
				textureNode.AppendChild(texture);
			}
			if (texturePaths[1] != null && texturePaths[1][0] != String.Empty)
			{
				XmlNode texture = doc.CreateElement("T1");
				AddNode(texture, "Indicies", "1", true);
				AddNode(texture, "Name", TexturePaths[1][0], true);
				AddNode(texture, "FullPath", texturePaths[1][1], true);
				textureNode.AppendChild(texture);
			}
			wallNode.AppendChild(textureNode);

			//write materials
			XmlElement materialNode = doc.CreateElement("Material");
			if (materialPaths[0][0] != String.Empty)
			{
				XmlNode material = doc.CreateElement("M0");
				AddNode(material, "Indicies", "0", true);
				AddNode(material, "Name", materialPaths[0][0], true);
				AddNode(material, "FullPath", materialPaths[0][1], true);
				materialNode.AppendChild(material);
			}
			if (materialPaths[1][0] != String.Empty)
			{
				XmlNode material = doc.CreateElement("M1");
				AddNode(material, "Indicies", "1", true);
				AddNode(material, "Name", materialPaths[1][0], true);
				AddNode(material, "FullPath", materialPaths[1][1], true);
				materialNode.AppendChild(material);
			}
			wallNode.AppendChild(materialNode);

			int axis;
			// Wall type 1000 writes the axis as 1, or as -1 when mirrored, in place of the
			// WallAxis enum value.
			if (wallType == 1000)
			{
				axis = 1;
				if (mirrored) { axis = -1; }
				AddNode(wallNode, "Axis", axis, true);
			} else {
				axis = (int)WallAxis;
				AddNode(wallNode, "Axis", axis, true);
			}
			AddNode(wallNode, "WallType", wallType, true);

			//write windows
			XmlElement windows = doc.CreateElement("Windows");
			for (int i = 0; i < sceneWindows.Count; i++)
				windows.AppendChild(sceneWindows[i].WriteXml(doc, i));

			if (windows != null)
				wallNode.AppendChild(windows);

			return wallNode;
		}

		/// <summary> Write the data of a wall into a ProjectData object. </summary>		
		/// <param name="projectData"> carrier of the data. </param>		
		public override void WriteData(ProjectData projectData)
		{
			// WriteData needs a wall poly; GetContourPolys(false) is expected to give the outer
			// contour at index 0 and the inner one at index 1.
			ContourPoly cp = wallPoly.GetContourPolys(false)[0];
			for (int i = 0; i < cp.PointCount; i++)
			{
				Vector3 v = cp.Points[i];
				projectData.AddData(v[0], true);
				projectData.AddData(v[1], true);
				projectData.AddData(v[2], true);
				projectData.FinishDataSection("POINT");
			}
			// The leading semicolon in the section name lets ReadData split on "POINTS" and still
			// keep the text after it.
			projectData.FinishDataSection(";POINTS");

			ContourPoly cpInner = wallPoly.GetContourPolys(false)[1];
			for (int i = 0; i < cpInner.PointCount; i++)
			{
				Vector3 v = cpInner.Points[i];
				projectData.AddData(v[0], true);
				projectData.AddData(v[1], true);
				projectData.AddData(v[2], true);
				projectData.FinishDataSection("INNERPOINT");
			}
			projectData.FinishDataSection("INNERPOINTS");

			// The order of these fields has to match ReadData: base object data, then name, depth,
			// four texture strings and four material strings.
			base.WriteData(projectData);
			projectData.AddData(Name);
			projectData.AddData(depth);
			projectData.AddData(texturePaths[0][0]);
			projectData.AddData(texturePaths[0][1]);
			projectData.AddData(texturePaths[1][0]);
			projectData.AddData(texturePaths[1][1]);
			projectData.AddData(materialPaths[0][0]);
			projectData.AddData(materialPaths[0][1]);
			projectData.AddData(materialPaths[1][0]);
			projectData.AddData(materialPaths[1][1]);
			projectData.FinishDataSection("WALLDEF");

			for (int i = 0; i < Windows.Count; i++)
			{
				Windows[i].WriteData(projectData);
				projectData.FinishDataSection("WINDOW");
			}
			projectData.FinishDataSection("WALL");
		}

		/// <summary> Read data for wall from a string. </summary>		
		/// <param name="dataArray"> string with the data for the wall. </param>		
		/// <returns> returns "" when everything went fine, else error message. </returns>		
		public override string ReadData(string dataArray)
		{
			// Data written before inner points existed has no INNERPOINTS marker, so every later
			// step checks for both layouts.
			List<string> strarr = Globals.Split(dataArray, "POINTS");

			List<string> points = Globals.Split(strarr[0], "POINT");
			outerPoly = new ContourPoly();

			for (int i = 0; i < points.Count; i++)
			{
				string[] val = points[i].Split(new Char[] { ';' });
				Vector3 p = new Vector3();
				// A missing or unreadable coordinate becomes 0 instead of failing, but a line with
				// fewer than three fields still throws on the index.
				p.x = Globals.ConvertSavely<Double>(val[0], 0.0);
				p.y = Globals.ConvertSavely<Double>(val[1], 0.0);
				p.z = Globals.ConvertSavely<Double>(val[2], 0.0);
				outerPoly.Points.Add(p);
			}
			outerPoly.Closed = true;

			///////////////////////
			// inner points
			/////////////////////
			List<string> newStrings = Globals.Split(strarr[1], "INNERPOINTS");
			List<string> innerPoints = Globals.Split(newStrings[0], "INNERPOINT");
			ContourPoly innerPoly = new ContourPoly();

			if (newStrings.Count > 1)
			{
				for (int i = 0; i < innerPoints.Count; i++)
				{
					string[] val = innerPoints[i].Split(new Char[] { ';' });
					Vector3 p = new Vector3();
					p.x = Globals.ConvertSavely<Double>(val[0], 0.0);
					p.y = Globals.ConvertSavely<Double>(val[1], 0.0);
					p.z = Globals.ConvertSavely<Double>(val[2], 0.0);
					innerPoly.Points.Add(p);
					innerPoly.Closed = true;
				}
			}

			// When there is no INNERPOINTS marker, the wall definition comes straight after the
			// outer points.
			string listToDisect = newStrings.Count > 1 ? newStrings[1] : strarr[1];

			List<string> allRest = Globals.Split(listToDisect, "WALLDEF"); //rest
			List<string> wall = Globals.Split(allRest[0], "OBJ"); //list with wallValues
			base.ReadData(wall[0]);
			string[] val0 = wall[1].Split(new char[] { ';' });

			int k = 0;
			name = val0[k++];
			// Depth falls back to 0.2 when it cannot be parsed.
			depth = Globals.ConvertSavely<Double>(val0[k++], 0.2);

			// The wall poly is built only when inner points were read, so data in the older layout
			// leaves wallPoly null and WallAxis at x.
			if (innerPoly.PointCount > 0)
				WallPoly = new WallPoly(outerPoly, innerPoly, depth, this.rotation);

			texturePaths = new string[2][];
			texturePaths[0] = new string[2];
			texturePaths[0][0] = val0[k++];
			texturePaths[0][1] = val0[k++];
			texturePaths[1] = new string[2];
			texturePaths[1][0] = val0[k++];
			texturePaths[1][1] = val0[k++];

			materialPaths = new string[2][];
			materialPaths[0] = new string[2];
			materialPaths[0][0] = val0[k++];
			materialPaths[0][1] = val0[k++];
			materialPaths[1] = new string[2];
			materialPaths[1][0] = val0[k++];
			// The last field is read without incrementing k, since nothing follows it.
			materialPaths[1][1] = val0[k];

			if (allRest.Count > 1)
			{
				List<string> winsdefs = Globals.Split(allRest[1], "WINDOW");
				for (int j = 0; j < winsdefs.Count; j++)
				{
					SceneWindow win = new SceneWindow();

					win.ReadData(winsdefs[j]);
					sceneWindows.Add(win);
				}
			}
			if (wallPoly != null)
			{
				// Equal x on both ends means the line runs along y; if neither x nor y matches,
				// the wall is diagonal (xy); otherwise the default of x stays.
				if (wallPoly.OuterLine.p1.x == wallPoly.OuterLine.p2.x)
					WallAxis = Axis.y;
				else if (wallPoly.OuterLine.p1.y != wallPoly.OuterLine.p2.y)
					WallAxis = Axis.xy;
			}

			return "";
		}

		/// <summary> add a window to the wall. </summary>		
		/// <param name="wallCreator"> object to create walls. </param>		
		/// <param name="newWin"> window to be placed on the wall. </param>		
		/// <param name="makeHole"> should a hole be made for the window. </param>		
		/// <param name="isNewWin"> is the window newly created. </param>		
		public void AddWindow(RoomCreator wallCreator, SceneWindow newWin, bool makeHole, bool isNewWin)
		{
			sceneWindows.Add(newWin);
			// ReplaceWallWithHoles may change the preview's current object, so it is saved here
			// and restored afterwards.
			ISceneNode oldPreview = Preview.CurrentObject;
			if (makeHole)
			{
				wallCreator.ReplaceWallWithHoles(this);
				// Rebuilding the wall with holes creates new geometry, so the cached alpha is
				// applied again.
				ChangeVisibility(currentAlpha);
			}
			Preview.CurrentObject = oldPreview;
		}

		/// <summary> delete a window from the wall. </summary>		
		/// <param name="nWinId"> objId of the window to be removed. </param>		
		public void DeleteWindow(int nWinId)
		{
			for (int i = 0; i < sceneWindows.Count; i++)
			{
				if (sceneWindows[i].ObjId == nWinId)
				{
					// Only the first window with a matching id is removed; if no id matches,
					// nothing is removed but visibility is still refreshed.
					sceneWindows.Remove(sceneWindows[i]);
					break;
				}
			}

			ChangeVisibility(GetAlpha());
		}

		/// <summary> set points for angled wall. </summary>		
		/// <param name="x"> length of the wall. </param>		
		/// <param name="y"> height of the wall. </param>		
		/// <param name="xMir"> mirror length of the wall. </param>		
		/// <param name="yMir"> mirror height of the wall. </param>		
		public void SetAngledWallPoints(double[] x, double[] y, double[] xMir, double[] yMir)
		{
			windowLengths = x;
			windowYs = y;
			mirroredWindowLengths = xMir;
			mirroredWindowYs = yMir;
		}

		#region IStoreable Members

		/// <summary> Not implemented. </summary>		
		/// <param name="x"> new x value. </param>		
		/// <param name="y"> new y value. </param>		
		/// <param name="z"> new z value. </param>		
		/// <param name="bSavePos"> curren position will be saved. </param>		
		/// <returns> false is always returned. </returns>		
		public bool MoveObject(double x, double y, double z, bool bSavePos)
		{
			return false;
		}

		/// <summary> Not implemented. </summary>		
		/// <param name="x"> new x value. </param>		
		/// <param name="y"> new y value. </param>		
		/// <param name="z"> new z value. </param>		
		/// <param name="bSavePos"> curren position will be saved. </param>		
		/// <returns> false is always returned. </returns>		
		public bool Move(double x, double y, double z, bool bSavePos)
		{
			return false;
		}

		/// <summary> Not implemented. </summary>		
		/// <param name="x"> new x value. </param>		
		/// <param name="y"> new y value. </param>		
		/// <param name="z"> new z value. </param>		
		/// <param name="bSavePos"> curren position will be saved. </param>		
		/// <returns> false is always returned. </returns>		
		public bool MoveAbsolute(double x, double y, double z, bool bSavePos)
		{
			return false;
		}

		#endregion

		#region getter

		/// <summary> Get points of the angled wall. </summary>		
		/// <param name="x"> length of the points. </param>		
		/// <param name="y"> height of the points. </param>		
		/// <param name="xMir"> mirroered length of the points. </param>		
		/// <param name="yMir"> mirrored height of the points. </param>		
		public void GetAngledWallPoints(out double[] x, out double[] y, out double[] xMir, out double[] yMir)
		{
			x = windowLengths;
			y = windowYs;
			xMir = mirroredWindowLengths;
			yMir = mirroredWindowYs;
		}

		/// <summary> Get alpha value of the wall. </summary>		
		/// <returns> returns the alpha value. </returns>		
		public double GetAlpha()
		{
			return currentAlpha;
		}

		/// <summary> Set (local) rotation of the wall. </summary>		
		/// <param name="rot"> rotation in degree. </param>		
		public void SetRotation(float rot)
		{
			// Angle keeps only the magnitude, while rotation keeps the sign, e.g. -90 gives an
			// angle of 90 and a rotation of -90.
			angle = Util.Abs(rot);
			rotation = rot;
		}

		/// <summary> Changes the texture of a child node. </summary>		
		/// <param name="child"> child where texture should be applied. </param>		
		/// <param name="textureName">Full path of the texture to apply.</param>
		public void ChangeTexture(ISceneNode child, string textureName)
		{
			// Children 2 and 3 form the second surface; any other child, including one that is not
			// a child of this wall, changes the first surface (0, 1, 4 to 7 and the children of
			// 0).
			if (child != sceneObj.GetChild(2) && child != sceneObj.GetChild(3))
			{
				base.ChangeTexture(sceneObj.GetChild(0), textureName);
				base.ChangeTexture(sceneObj.GetChild(1), textureName);
				base.ChangeTexture(sceneObj.GetChild(4), textureName);
				base.ChangeTexture(sceneObj.GetChild(5), textureName);
				base.ChangeTexture(sceneObj.GetChild(6), textureName);
				base.ChangeTexture(sceneObj.GetChild(7), textureName);
				for (int i = 0; i < sceneObj.GetChild(0).ChildCount; i++)
				{
					base.ChangeTexture(sceneObj.GetChild(0).GetChild(i), textureName);
				}
				TexturePaths[0][1] = textureName;
				// The short path strips rootPath without a backslash and is lowercased, unlike the
				// second surface, which strips curTexDir.
				TexturePaths[0][0] = textureName.ToLower().Replace(rootPath.ToLower(), "");
			}
			else
			{
				base.ChangeTexture(sceneObj.GetChild(2), textureName);
				base.ChangeTexture(sceneObj.GetChild(3), textureName);
				TexturePaths[1][1] = textureName;
				// The second surface lowercases and strips curTexDir with no backslash, so the
				// stored short path can keep a leading separator.
				TexturePaths[1][0] = textureName.ToLower().Replace(curTexDir.ToLower(), "");
			}
		}

		/// <summary> Set textures for the wall. </summary>		
		/// <param name="textures"> array with texture paths in the form texture ; full path. </param>		
		public void SetTextures(string[][] textures)
		{
			TexturePaths = textures;

			string file = textures[0][1];
			if (!System.IO.File.Exists(file) && !string.IsNullOrEmpty(textures[0][0]))
				file = System.IO.Path.Combine(rootPath, textures[0][0].Remove(0, 1));

			if (System.IO.File.Exists(file))
			{
				base.ChangeTexture(sceneObj.GetChild(0), file);
				base.ChangeTexture(sceneObj.GetChild(1), file);
				// The first surface's extra children 4 to 7 exist only when the node has more than
				// two children.
				if (sceneObj.ChildCount > 2) //the default wall has no child to be changed
				{
					base.ChangeTexture(sceneObj.GetChild(4), file);
					base.ChangeTexture(sceneObj.GetChild(5), file);
					base.ChangeTexture(sceneObj.GetChild(6), file);
					base.ChangeTexture(sceneObj.GetChild(7), file);
				}
				for (int i = 0; i < sceneObj.GetChild(0).ChildCount; i++)
				{
					base.ChangeTexture(sceneObj.GetChild(0).GetChild(i), file);
				}
			}

			file = textures[1][1];
			if (!System.IO.File.Exists(textures[1][1]))
				file = System.IO.Path.Combine(rootPath, textures[1][0]);

			if (!System.IO.File.Exists(file)) return;

			base.ChangeTexture(sceneObj.GetChild(2), file);
			base.ChangeTexture(sceneObj.GetChild(3), file);

			for (int i = 0; i < sceneObj.GetChild(1).ChildCount; i++)
				base.ChangeTexture(sceneObj.GetChild(1).GetChild(i), file);
		}

		/// <summary> Change (cached) material of all child nodes. </summary>		
		internal void ApplyCachedMaterials()
		{
			string file = materialPaths[0][1];
			if (!string.IsNullOrEmpty(file))
			{
				file = materialPaths[0][1];
				if (!System.IO.File.Exists(file))
				{
					// The cached full path wins; the short path relative to rootPath is tried only
					// when that file is missing.
					file = System.IO.Path.Combine(rootPath, materialPaths[0][0].Remove(0, 1));
				}

				if (System.IO.File.Exists(file))
				{
					base.ChangeMaterial(sceneObj.GetChild(0), file);
					base.ChangeMaterial(sceneObj.GetChild(1), file);
					if (sceneObj.ChildCount > 2) //the default wall has no child to be changed
					{
						base.ChangeMaterial(sceneObj.GetChild(4), file);
						base.ChangeMaterial(sceneObj.GetChild(5), file);
						base.ChangeMaterial(sceneObj.GetChild(6), file);
						base.ChangeMaterial(sceneObj.GetChild(7), file);
					}
				}
				// This loop also runs when the file was not found, passing a path that does not
				// exist to the children of child 0.
				for (int i = 0; i < sceneObj.GetChild(0).ChildCount; i++)
				{
					base.ChangeMaterial(sceneObj.GetChild(0).GetChild(i), file);
				}
			}

			file = materialPaths[1][1];

			if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
			{
				if (materialPaths[1][0].Length > 0) file = System.IO.Path.Combine(rootPath, materialPaths[1][0].Remove(0, 1));
			}
			if (System.IO.File.Exists(file))
			{
				base.ChangeMaterial(sceneObj.GetChild(2), file);
				base.ChangeMaterial(sceneObj.GetChild(3), file);
				for (int i = 0; i < sceneObj.GetChild(2).ChildCount; i++)
				{
					base.ChangeMaterial(sceneObj.GetChild(2).GetChild(i), file);
				}
			}


			// Textures are applied again after the materials, so cached textures sit on top of the
			// newly loaded materials.
			SetTextures(texturePaths);
		}
		public void Delete()
		{
			Preview.DeleteObject(sceneObj);
			sceneObj = null;
		}

		/// <summary> Changes the material of a child node. </summary>		
		/// <param name="child"> child node, where texture should be applied. </param>		
		/// <param name="materialName">Full path of the material to apply.</param>
		/// <returns> true if material was changed, otherwise false. </returns>		
		public override bool ChangeMaterial(ISceneNode child, string materialName)
		{
			if (child != sceneObj.GetChild(2) && child != sceneObj.GetChild(3))
			{
				base.ChangeMaterial(sceneObj.GetChild(0), materialName);
				base.ChangeMaterial(sceneObj.GetChild(1), materialName);
				// Children 4 to 7 share child 0's material instance instead of loading a copy, so
				// later edits to it reach all of them.
				sceneObj.GetChild(4).Material = sceneObj.GetChild(0).Material;
				sceneObj.GetChild(5).Material = sceneObj.GetChild(0).Material;
				sceneObj.GetChild(6).Material = sceneObj.GetChild(0).Material;
				sceneObj.GetChild(7).Material = sceneObj.GetChild(0).Material;
				ISceneNode ch = sceneObj.GetChild(0);
				for (int i = 0; i < ch.ChildCount; i++)
				{
					base.ChangeMaterial(ch.GetChild(i), materialName);
				}
				MaterialPaths[0][1] = materialName;
				MaterialPaths[0][0] = materialName.ToLower().Replace(curMatDir.ToLower() + "\\", "");

				// A material replaces the texture of the same surface, so that texture cache is
				// cleared and no longer written out.
				texturePaths[0] = new string[] { String.Empty, String.Empty };
			}
			else
			{
				base.ChangeMaterial(sceneObj.GetChild(2), materialName);
				sceneObj.GetChild(3).Material = sceneObj.GetChild(2).Material;
				MaterialPaths[1][1] = materialName;
				MaterialPaths[1][0] = materialName.ToLower().Replace(curMatDir.ToLower() + "\\", "");
				texturePaths[1] = new String[] { String.Empty, String.Empty };
			}

			return true;
		}
		#endregion

		#region getter and setter properties

		/// <summary> Gets or sets a value indicating whether wall is moveable. </summary>		
		/// <value> it is always false. </value>		

		public bool Moveable
		{
			get
			{
				moveable = false;
				sceneObj.Moveable = false;
				return false;
			}
			set
			{
				moveable = false;
				sceneObj.Moveable = false;
			}
		}

		/// <summary> Gets a value indicating whether wall is selectable. </summary>		
		/// <value> it is always false. </value>		
		public bool Selectable
		{
			get
			{
				return false;
			}
		}

		/// <summary> Gets or sets the depth of the wall. </summary>		
		/// <value> current depth of wall. </value>		
		public double Depth
		{
			get { return depth; }
			set { depth = value; }
		}

		/// <summary> Gets or sets the name of the wall. </summary>		
		/// <value> current name of wall. </value>		
		public String Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary> Gets the windows mounted on the wall. </summary>		
		/// <value> list containing the windows of the wall. </value>		
		public List<SceneWindow> Windows
		{
			get { return sceneWindows; }
		}

		/// <summary> Gets or sets the length of the wall. </summary>		
		/// <value> current length of the wall. </value>		
		public double Length
		{
			get { return length; }
			set { length = value; }
		}

		/// <summary> Gets or sets a value indicating whether wall is mirrored. </summary>		
		/// <value> true if wall is mirrored, otherwise false. </value>		
		public bool IsMirrored
		{
			get { return mirrored; }
			set
			{
				mirrored = value;
				// Setting false never resets mirrorFactor, so it stays -1 once the wall has been
				// mirrored.
				if (mirrored)
					mirrorFactor = -1;
			}
		}

		/// <summary> Gets or sets the texture paths. </summary>		
		/// <value> List of the current texture paths. </value>		
		public String[][] TexturePaths
		{
			get { return texturePaths; }
			set
			{
				// A slot with an empty short path is skipped, and its existing value is kept
				// instead of being cleared.
				if (value[0][0] != String.Empty)
				{
					texturePaths[0][0] = value[0][0];
					texturePaths[0][1] = value[0][1];
					// The cached slot array itself is recorded, so later writes to it change the
					// recorded entry as well.
					changedTextures.Add(texturePaths[0]);
					changedTextSubs.Add(new int[] { 0 });
				}

				if (value[1][0] != String.Empty)
				{
					texturePaths[1][0] = value[1][0];
					texturePaths[1][1] = value[1][1];
					changedTextures.Add(texturePaths[1]);
					changedTextSubs.Add(new int[] { 1 });
				}
			}
		}

		/// <summary> Gets the material paths. </summary>		
		/// <value> List with current material paths of wall. </value>		
		public String[][] MaterialPaths
		{
			get { return materialPaths; }
		}

		/// <summary> Gets or sets the wall type. </summary>		
		/// <value> current wall type. </value>		
		public int WallType
		{
			get { return wallType; }
			set { wallType = value; }
		}

		/// <summary> Gets or sets the mirrored state. </summary>		
		/// <value> -1 if wall is mirrored, otherwise 1. </value>		
		public int Mirrored
		{
			get { return mirrorFactor; }
			set { mirrorFactor = value; }
		}

		/// <summary> Gets or sets the wall poly. </summary>		
		/// <value> current wall poly of wall. </value>		
		public WallPoly WallPoly
		{
			get
			{
				return wallPoly;
			}
			set
			{
				wallPoly = value;
				// SetPolys also recomputes size, depth, length, axis and rotation from the new
				// poly.
				SetPolys(wallPoly);
			}
		}

		/// <summary> Gets or sets the surfaces of wall. </summary>		
		/// <value> current surfaces of wall. </value>		
		internal int Surfaces
		{
			get { return surfaces; }
			set { surfaces = value; }
		}
		public double Angle { get { return angle; } }

		/// <summary> Gets the slope of wall. </summary>		
		/// <value> current slope of center line. </value>		
		public double Rise
		{
			get
			{
				if (WallAxis == Axis.x)
				{
					return 0;
				}

				if (WallAxis == Axis.y)
				{
					return 1;
				}

				if (wallPoly == null)
				{
					return 0;
				}

				// Diagonal walls take the slope of the centre line; a wall with no poly reports 0.
				return wallPoly.GetCenterLine().Slope;
			}
		}

		/// <summary> Gets the direction of wall. </summary>		
		/// <value> current direction of wall. </value>		
		public Direction Direction
		{
			get { return wallPoly == null ? Direction.Right : wallPoly.Direction; }
		}

		#endregion
		/// <summary> Sets the wall polys. </summary>		
		/// <param name="wallpolys"> new wall poly to use for wall. </param>		
		public void SetPolys(WallPoly wallpolys)
		{
			size = wallpolys.GetSize();
			wallPoly = wallpolys;
			// Depth is stored as a magnitude even when the poly carries a negative depth.
			depth = Util.Abs(wallpolys.Depth);
			length = wallpolys.InnerLine.Length;
			WallAxis = wallPoly.Axis;
			float ang = 0.0f;
			// Axis-aligned walls get 0 or 180 degrees along x and 90 or 270 along y; diagonal
			// walls get 0.
			if (wallPoly.Axis == Axis.x)
				ang = wallPoly.Direction == Direction.Right ? 0 : 180;
			else if (wallPoly.Axis == Axis.y)
				ang = wallPoly.Direction == Direction.Right ? 90 : 270;

			SetRotation(ang);
		}
	}
}
