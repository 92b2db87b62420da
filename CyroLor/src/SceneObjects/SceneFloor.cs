using System;
using System.Xml;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Project;
using System.Collections.Generic;
namespace CyroLor.SceneObjects
{
	/// <summary> summary description for SceneFloor. </summary>		
	public class SceneFloor : SceneWall, IStoreable
	{
		Poly3 floorPoly;												/// array of points for floor
		readonly ISceneNode groundHole;						/// node of groundHole
		readonly ISceneNode ground;						/// node of ground
		bool textureChanged;											/// texture is changed
		bool materialChanged;											/// material is changed
		string materialPath = String.Empty;							/// holds new material path

		/// <summary> Initializes a new instance of the SceneFloor class. </summary>		
		/// <param name="obj"> object containing matching floor. </param>		
		/// <param name="floorPoints"> array of point for floor. </param>		
		/// <param name="preview"> object containing information of the current preview. </param>		
		/// <param name="rootPath">Root path of calling application.</param>
		public SceneFloor(ISceneNode obj, Poly3 floorPoints, BrivelinPreview preview, string rootPath)
			: base(preview, obj, rootPath)
		{
			// The base constructor bound the preview's current object; this replaces it with the
			// given floor node, which needs at least three children: ground, hole and a third
			// sharing their material.
			sceneObj = obj;
			ground = sceneObj.GetChild(0);
			groundHole = sceneObj.GetChild(1);
			// A new floor starts showing the ground, not the hole.
			groundHole.Visible = false;

			floorPoly = floorPoints;

			Type = ObjType.Floor;
		}

		/// <summary> Initializes a new instance of the SceneFloor class. </summary>		
		/// <param name="floorPoints"> array of point for floor. </param>		
		public SceneFloor(Poly3 floorPoints)
		{
			floorPoly = floorPoints;
			InitMatTexArray();
		}

		/// <summary> Initializes a new instance of the SceneFloor class. </summary>		
		/// <param name="data"> floor data. </param>		
		public SceneFloor(string data)
		{
			InitMatTexArray();
			ReadData(data);
		}

		/// <summary> Writes XML node. </summary>		
		/// <param name="doc"> XML doc. </param>		
		/// <param name="nNodeIndex"> node index. </param>		
		/// <returns> new XML element. </returns>		
		public XmlElement WriteXml(XmlDocument doc, int nNodeIndex)
		{
			XmlElement floorNode = doc.CreateElement("Floor");
			XmlElement extend = doc.CreateElement("Extend");

			for (int i = 0; i < floorPoly.Length; ++i)
			{
				XmlNode pp = doc.CreateElement("floorPoints" + i);
				AddNode(pp, "X", floorPoly[i][0], true);
				AddNode(pp, "Y", floorPoly[i][1], true);
				AddNode(pp, "Z", floorPoly[i][2], true);
				extend.AppendChild(pp);
			}
			floorNode.AppendChild(extend);

			AddNode(floorNode, "Name", name, true);

			if (textureChanged)
			{
				XmlElement texNode = doc.CreateElement("Texture");
				// The short path assumes the texture name starts with rootPath and strips that
				// many characters, so a shorter name throws.
				AddNode(texNode, "File", ground.Material.BaseTexture.Name.Remove(0, rootPath.Length), true);
				AddNode(texNode, XFULLFILE, ground.Material.BaseTexture.Name, true);
				floorNode.AppendChild(texNode); // Texture
			}
			if (materialChanged)
			{
				XmlElement matNode = doc.CreateElement("Material");
				AddNode(matNode, "File", materialPath.Remove(0, rootPath.Length), true);
				AddNode(matNode, XFULLFILE, materialPath, true);
				floorNode.AppendChild(matNode);
			}
			AddNode(floorNode, "Id", ObjId, true);
			return floorNode;
		}

		#region visibility
		/// <summary> Changes the visibility of floor and floor hole. </summary>		
		/// <param name="alpha"> transparency value to be set. </param>		
		public void ChangeVisibility(double alpha)
		{
			groundHole.Material.Transparency = alpha;
			ground.Material.Transparency = alpha;
			// At 0 only one of ground and hole becomes visible, chosen by HoleVisible; values
			// between 0 and 1 change transparency alone.
			if (alpha == 0)
			{
				if (HoleVisible)
					groundHole.Visible = true;
				else
					ground.Visible = true;
			}
			if (alpha == 1)
			{
				groundHole.Visible = false;
				ground.Visible = false;
			}
		}
		#endregion

		/// <summary> Changes the texture. </summary>		
		/// <param name="textureName"> texture path. </param>		
		/// <returns> returns true, if texture is changed, otherwise false. </returns>		
		public bool ChangeTexture(string textureName)
		{
			if (string.IsNullOrEmpty(textureName) || !System.IO.File.Exists(textureName))
				return false;

			ground.Material.BaseTexture = Preview.LoadTexture(textureName);
			groundHole.Material.BaseTexture = Preview.LoadTexture(textureName);
			// Each node loads the texture on its own call, so no single texture object is shared
			// between them.
			sceneObj.GetChild(2).Material.BaseTexture = Preview.LoadTexture(textureName);
			textureChanged = true;
			Preview.Redraw();
			TexturePaths[0][0] = textureName.Replace(curTexDir + "\\", "");
			TexturePaths[0][1] = textureName;
			return true;
		}

		/// <summary> Changes the material. </summary>		
		/// <param name="materialFile"> material path. </param>		
		/// <returns> returns true, if material is changed, otherwise false. </returns>		
		public bool ChangeMaterial(string materialFile)
		{
			if (!string.IsNullOrEmpty(materialFile) && System.IO.File.Exists(materialFile))
			{
				materialPath = materialFile;
			}
			else
			{
				return false;
			}

			// A material already loaded in the scene manager is reused before the file is loaded
			// again.
			ground.Material = SceneManager.FindMaterial(materialPath) ?? SceneManager.LoadMaterial(materialPath);
			groundHole.Material = ground.Material;
			sceneObj.GetChild(2).Material = ground.Material;
			// The shared material is made two-sided, so the floor can be seen from below as well.
			ground.Material.TwoSided = true;
			// Material and texture exclude each other in the saved XML; the last change wins.
			textureChanged = false;
			materialChanged = true;
			Preview.Redraw();

			MaterialPaths[0][0] = materialFile.Replace(curMatDir + "\\", "");
			MaterialPaths[0][1] = materialFile;

			TexturePaths[0][0] = ""; TexturePaths[0][1] = "";
			return true;
		}

		/// <summary> Change the material of the floor. </summary>		
		/// <param name="material"> IMaterial to be applied to scene node. </param>		
		/// <returns> returns true, if material is changed, otherwise false. </returns>		
		public bool ChangeMaterial(IMaterial material)
		{
			ground.Material = material;
			groundHole.Material = ground.Material;
			sceneObj.GetChild(2).Material = ground.Material;
			ground.Material.TwoSided = true;
			textureChanged = false;
			materialChanged = true;
			Preview.Redraw();
			return true;
		}

		/// <summary> Write the data of a floor into a ProjectData object. </summary>		
		/// <param name="projectData"> carrier of the data. </param>		
		public override void WriteData(ProjectData projectData)
		{
			for (int i = 0; i < floorPoly.PointCount; i++)
			{
				projectData.AddData(floorPoly.Points[i][0], true);
				projectData.AddData(floorPoly[i][1], true);
				projectData.AddData(floorPoly[i][2], true);
				projectData.FinishDataSection("POINT");
			}
			// Unlike the wall, no section closes after the fields, so the caller has to end the
			// floor section.
			projectData.FinishDataSection(";POINTS");

			projectData.AddData(Name, true);
			projectData.AddData(TexturePaths[0][0], true);
			projectData.AddData(MaterialPaths[0][0], true);
			// The id sits before the two full paths so that data missing those paths can still be
			// read; ReadData treats them as optional.
			projectData.AddData(ObjId, true);
			projectData.AddData(TexturePaths[0][1], true);
			projectData.AddData(MaterialPaths[0][1], true);
		}

		/// <summary> read data for floor from a string. </summary>		
		/// <param name="floorData"> string containing data of floor. </param>		
		/// <returns> always empty string. </returns>		
		public override string ReadData(string floorData)
		{
			List<string> points = Globals.Split(floorData, "POINTS");
			List<string> singlePoints = Globals.Split(points[0], "POINT");
			string[] values = points[1].Split(new Char[] { ';' });

			List<String> values2 = new List<string>(values);
			// Trailing fragments made of just a separator are dropped so they do not turn into
			// empty points.
			while (singlePoints[singlePoints.Count - 1] == ";")
				singlePoints.RemoveAt(singlePoints.Count - 1);

			floorPoly = new Poly3();
			for (int i = 0; i < singlePoints.Count; i++)
			{
				string[] val = singlePoints[i].Split(new Char[] { ';' });
				Vector3 p = new Vector3();
				p.x = Globals.ConvertSavely<Double>(val[0], 0.0);
				p.y = Globals.ConvertSavely<Double>(val[1], 0.0);
				p.z = Globals.ConvertSavely<Double>(val[2], 0.0);
				floorPoly.Points.Add(p);
			}
			name = values2[0];
			TexturePaths[0] = new[] { values2[1], "" };
			MaterialPaths[0] = new[] { values2[2], "" };
			if (values2.Count > 4)
				TexturePaths[0][1] = values2[4];
			if (values2.Count > 5)
				MaterialPaths[0][1] = values2[5];
			// The stored id goes to oldId, not ObjId, and falls back to -1 when unreadable.
			oldId = Globals.ConvertSavely<Int32>(values2[3], -1);

			return string.Empty;
		}

		/// <summary> Gets Points of floor. </summary>		
		/// <value> Array of points. </value>		
		public Poly3 FloorPoints
		{
			get { return floorPoly; }
		}

		/// <summary> Gets or sets a value indicating whether hole or ground is visible. </summary>		
		/// <value> true, if hole is visible, otherwise false. </value>		
		public bool HoleVisible
		{
			// The hole and the ground are shown as opposites; setting one always hides the other.
			get { return sceneObj.GetChild(1).Visible; }
			set
			{
				// set hole visible
				sceneObj.GetChild(1).Visible = value;
				// set ground invisible
				sceneObj.GetChild(0).Visible = !value;
			}
		}
	}
}
