/*
 * Holds a ceiling's corner polygon and its surface material and texture names. It writes them to
 * the project's sectioned text data and reads them back from it. It also applies a new material or
 * texture to the first child of the scene object and redraws the preview. Each name array keeps
 * two forms: index 0 is the name as passed in, and index 1 is the same name with the root path and
 * backslash removed. WriteData and ReadData share one field order, so the two must change
 * together.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Project;

namespace CyroLor.SceneObjects
{
    public class SceneCeiling : SceneObject, IStoreable
  {
    #region members
    /// <summary>
    /// Corner points of the ceiling. The constructors set them, and ReadData replaces them with a
    /// new polygon when the data holds at least three points.
    /// </summary>
    Poly3               mPoint3;
    String[]            materialName       = new String[2] {"",""};            // Name of the surface wall design (current)!
    // Name of the surface wall design in the root directory (name to save, immutable)
    String[]            textureName        = new String[2] {"",""};
    #endregion

    #region constructors and destructors

    /// <summary>
    /// Builds a ceiling that is tied to the scene and preview. Its scene object can be neither
    /// moved nor selected.
    /// </summary>
    internal  SceneCeiling (ISceneNode sceneNode, Poly3 data, BrivelinPreview preview, String name)
            :base(sceneNode, -1, ObjType.Ceiling, -1, name)
    {
      Preview         = preview;

      mPoint3         = data;

      sceneObj.Moveable = false;
      sceneObj.Selectable = false;
    }

    public SceneCeiling(Poly3 points )
    {
         mPoint3         = points;
    }

    #region wall io, serialization

    public SceneCeiling(string ceilingData)
    {
         ReadData(ceilingData);
    }

    // write "my" data into the DataString in form of a XML-Structure
    public override void WriteData(ProjectData projectData)

    {
         // Each point is written as x, y and z and closed as a "POINT" section, and the whole list
         // is then closed as ";POINTS". ReadData splits on these markers.
         for (int i = 0; i < mPoint3.PointCount; i++)
         {
              projectData.AddData(mPoint3.Points[i].x, true);
              projectData.AddData(mPoint3[i][1], true);
              projectData.AddData(mPoint3[i][2], true);
              projectData.FinishDataSection("POINT");
         }
         projectData.FinishDataSection(";POINTS");

         // The field order is material 0, texture 0, object id, material 1, texture 1. ReadData
         // takes fields 0, 1, 3 and 4 and skips the id at index 2.
         projectData.AddData(materialName[0], true);
         projectData.AddData(textureName[0], true);
         projectData.AddData(ObjId, true);
         projectData.AddData(materialName[1], true);
         projectData.AddData(textureName[1], true);
         projectData.FinishDataSection("STORYCEILING");
    }

    public string ReadData(string ceilingData)
    {
         // The text before "POINTS" holds the point sections, and the text after it holds the name
         // fields.
         List<string> vAreaToken = Globals.Split(ceilingData, "POINTS");
         List<string> vPointToken1 = Globals.Split(vAreaToken[0], "POINT");

         // With fewer than three point tokens, the polygon and names stay unchanged. The method
         // returns an empty string on every path.
         if (vPointToken1.Count > 2) // wenn die Raumbeschreibung min. 3 Eckpunkte hat ...
         {
              List<string> vMainToken = new List<string>(vAreaToken[1].Split(new[] { ';' }));
              // Trailing ";" tokens are removed so they are not parsed as points.
              while (vPointToken1[vPointToken1.Count - 1] == ";") //Letztes ";" entfernen
              {
                   vPointToken1.RemoveAt(vPointToken1.Count - 1);
              }

              mPoint3 = new Poly3();
              for (int i = 0; i < vPointToken1.Count; i++)
              {
                   string[] vPointToken2 = vPointToken1[i].Split(new[] { ';' });
                   Vector3 v = new Vector3();
                   v.x = Globals.ConvertSavely<double>(vPointToken2[0]);
                   v.y = Globals.ConvertSavely<double>(vPointToken2[1]);
                   v.z = Globals.ConvertSavely<double>(vPointToken2[2]);
                   // Each point is appended, so the loaded polygon keeps the stored order and a
                   // save and reload keeps the winding.
                   mPoint3.Points.Add(v);
              }

              string[] vPointToken3 = vAreaToken[1].Split(new[] { ';' });  //"ENDPOINTS", mögliche alternativen ";ENDFLOORS", ";ENDFLOOR"

              materialName[0] = vMainToken[0];
              textureName[0] = vMainToken[1];

              // Data with fewer than five fields after the points sets only the index 0 names and
              // leaves the index 1 names as they were.
              if (vPointToken3.Length < 5)
                   return string.Empty;
              materialName[1] = vMainToken[3];
              textureName[1] = vMainToken[4];
         }
         return string.Empty;
    }

    #endregion

    #endregion

    #region functions

    internal  void  SetHoleHeight(double holeHeight)
    {
    }

    /// <summary>
    /// Returns false for an empty name, a null texture or any exception. The names are stored only
    /// after the texture has been applied to child 0.
    /// </summary>
    internal  bool  SetTexture(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
          return false;

       try
       {
          ITexture tex = Preview.LoadTexture(fileName);
          if (tex == null)
            return false;

          // "0" ist das weisse, leere Ceiling -> Externe Texturdatei laden
          sceneObj.GetChild(0).Material.BaseTexture = Preview.LoadTexture(fileName);
          Preview.Redraw();
          textureName[0] = fileName;
          // For example, with rootPath "C:\P" and fileName "C:\P\tex\wood.jpg", index 1 becomes
          // "tex\wood.jpg".
          textureName[1] = fileName.Replace(rootPath + "\\", String.Empty);
       }
       catch
       {
         return false;
       }

      return true;
    }

    /// <summary>
    /// Both texture names are cleared here, so after a material is chosen WriteData stores no
    /// texture name.
    /// </summary>
    internal  bool  SetMaterial(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
          return false;

       sceneObj.GetChild(0).Material = Preview.LoadMaterial(fileName);
       textureName[0] = string.Empty;
       textureName[1] = string.Empty;
       materialName[0] = fileName;
       materialName[1] = fileName.Replace(rootPath + "\\", String.Empty);

       Preview.Redraw();
       return true;
    }

    internal  Poly3  GetPoints()
    {
      return mPoint3;
    }

    #endregion

    #region properties

    /// <summary>
    /// Child 1 and child 0 are shown alternately: setting true shows child 1 and hides child 0. The
    /// getter reads only child 1.
    /// </summary>
    public bool HoleVisible
    {
       get { return sceneObj.GetChild(1).Visible; }
       set
       {
          sceneObj.GetChild(1).Visible = value;
          sceneObj.GetChild(0).Visible = !value;
       }
    }

    /// <summary>
    /// Returns the array itself, so a caller that changes its entries changes the stored names.
    /// </summary>
    public string[] MaterialName
    {
        get { return materialName; }
    }

    public string[] TextureName
    {
      get { return textureName; }
    }

    #endregion

  }
}
