/*
 * Holds a project as one semicolon-separated text. AddData and FinishDataSection build the text,
 * and WriteData saves it behind a 16-byte GUID header. LoadData checks that header and hands the
 * text to ExtractProjectData, which splits it into sections. Each section's content comes before
 * its ";NAME;" marker, so splitting on a marker yields the section first and the remaining text
 * second. The parsed pieces are exposed only as raw strings or string lists.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Text;

using System.Windows.Forms;

using CyroLor;

namespace CyroLor.Project
{
   public class ProjectData
   {
      private int  _countChildren;
      private string _catalogPath;
      /// <summary>
      /// Written as the first 16 bytes of every saved file and compared on load; another value
      /// makes files saved with this one fail LoadData.
      /// </summary>
      private readonly Guid _projectGuid = new Guid("{9e3d5cae-b5d6-425b-b93f-950300892b58}");
      private string[] _planData;
      private List< string > _measureData;
      private List< string > _fitmentDataArray;
      private string _floorData;
      private List < string > _wallDataArray;
      private string _ceilingData2;
      private List<string> _roofData;
      private List<string> _bitmapData;
      private string _customerData;
      private string _storyData;
      private string _groupsData;
      private int version;
      private string _dataArray = string.Empty;
      private bool import = false;

      /// <summary>
      /// A null argument leaves the text empty.
      /// </summary>
      public ProjectData(string dataArray)
      {
         if (dataArray != null)
            _dataArray = dataArray;
      }

      public ProjectData()
      {
      }

      public bool Import => import;

      public void AddData(object data)
      {
         AddData(data, true);
      }

      /// <summary>
      /// Floats and decimals become doubles, and doubles are written with a comma, so 1.5 is
      /// appended as "1,5;"; anything else is appended via its ToString.
      /// </summary>
      public void AddData( Object data, bool withSeparator)
      {
         if (data is float)
         {
            float dataFloat = (float)data;
            data = (double) dataFloat;
         }

         if ( data is decimal)
         {
            double v = (double) (decimal) data;
            data = v;
         }

         if (data is double)
         {
            string str = data.ToString();
            data = str.Replace('.', ',');
         }

         if (withSeparator)
            DataArray += data + ";";
         else
            DataArray += data;
      }

      public string DataArray
      {
         get { return _dataArray; }
         set { _dataArray = value; }
      }

      /// <summary>
      /// Marker follows its content: AddData("a") then FinishDataSection("FIT") gives "a;;FIT;",
      /// which ExtractData splits into "a;".
      /// </summary>
      public void FinishDataSection(string sectionName)
      {
         DataArray += ";" + sectionName + ";";
      }

   

      /// <summary>
      /// Peels sections off in a fixed order (PLAN, FITMENTS, WALLS, FLOOR, ROOF, MEASURES,
      /// CEILING, BITMAPS, then CUSTOMER, GROUPS, STORY), each step parsing the remainder left by
      /// the one before, so the order cannot change.
      /// </summary>
      public void ExtractProjectData()
      {
         _bitmapData = new List<string>();
         _storyData = string.Empty;

         List<string> items = ExtractData(_dataArray, "PROJECT");
         string d = items[1];
         // Header fields: child count, catalog path, version (default 1) and import flag (default
         // false); missing trailing fields take the defaults.
         string[] project = d.Split(';');
         _countChildren = Globals.ConvertSavely(project[0], 0);
         _catalogPath = project.Length > 1 ? project[1] : string.Empty;
         version = project.Length > 2 ? Globals.ConvertSavely(project[2], 1) : 1;
         import = project.Length > 3 ? Globals.ConvertSavely(project[3], false) : false;
         items = ExtractData(items[0], "PLAN");
         // The marker text "BrivelinImport;" instead of plan values flags an imported project;
         // PlanData stays null then.
         _planData = items[0] != "BrivelinImport;" ? items[0].Split(';') : null;
         if (!import)
            import = items[0] == "BrivelinImport;" ? true : false;
         items = ExtractData(items[1], "FITMENTS");
         _fitmentDataArray = ExtractData(items[0], "FIT");
         items = ExtractData(items[1], "WALLS");
         _wallDataArray = ExtractData(items[0], "WALL");
         items = ExtractData (items[1], "FLOOR");
         // FLOOR is optional: with no marker the split yields one piece, which is passed on whole.
         if (items.Count > 1)
         {
            _floorData = items[0]; //item[0] = floorData, item[1] = roofData
            items = ExtractData(items[1], "ROOF");
         }
         else
         {
            items = ExtractData(items[0], "ROOF");
         }
         // ROOF is optional too; when present, its content is split into POINTS entries.
         if(items.Count>1)
         {
            _roofData = ExtractData(items[0], "POINTS");
            items = ExtractData(items[1], "MEASURES");
         }
         else
         {
            items = ExtractData(items[0], "MEASURES");
         }
         _measureData = ExtractData(items[0], "MEASURE");
         items = ExtractData(items[1], "CEILING");
         if (items.Count > 1)
         {
            _ceilingData2 = items[0];
         }
         // With no CEILING marker the whole piece is passed on to BITMAPS.
         items = ExtractData(items.Count>1?items[1]:items[0], "BITMAPS");
         _bitmapData = new List<string>( ExtractData(items[0], "BITMAP") );

         #region uralt
         // Texts ending after BITMAPS stop here, as do texts ending after CUSTOMER or GROUPS
         // below.
         if (items.Count < 2) return; //old

         items = ExtractData(items[1], "CUSTOMER");
         _customerData = items[0];

         if (items.Count < 2) return;
         items = new List<string>( ExtractData(items[1], "GROUPS"));
         _groupsData = items[0];

         if (items.Count < 2) return;
         items = new List<string>(ExtractData(items[1], "STORY"));
         _storyData = items.Count > 0 ? items[0] : string.Empty;
         #endregion uralt
      }


      public string CatalogPath
      {
         get { return _catalogPath; }
         set { _catalogPath = value; }
      }


      #region Serializations
      public bool LoadData(string file)
      {
         // Returns false on a header mismatch before any field is changed.
         FileStream fs = File.OpenRead(file);

         byte[] b = new byte[16];
         fs.Read(b, 0, b.Length);
         fs.Close();
         Guid g = new Guid(b);

         if (!g.Equals(_projectGuid))
            return false;

         
         // The text after the 16 GUID bytes is read in the UTF-8 it was written in.
         FileStream text = File.OpenRead(file);
         text.Seek(16, SeekOrigin.Begin);
         StreamReader fir = new StreamReader(text, Encoding.UTF8);
         _dataArray = fir.ReadToEnd();
         fir.Close();

         ExtractProjectData();

         return true;
      }
      #endregion //Serializations

      #region Access Properties

      public string[] PlanData
      {
         get { return _planData; }
      }

      public int Count
      {
         get { return _countChildren; }
         set { _countChildren = value; }
      }

      public List<string> MeasureData
      {
         get { return _measureData; }
      }
      
      public List<string> RoofData
      {
         get { return _roofData; }
      }

      public string CeilingData
      {
         get { return _ceilingData2; }
      }

      public List<string> BitmapData
      {
         get { return _bitmapData; }
      }

      public string FloorData
      {
         get { return _floorData; }
      }

      public List<string> FitmentDataArray
      {
         get { return _fitmentDataArray; }
      }

      public List<string> WallData
      {
         get { return _wallDataArray; }
      }  

      public string CustomerData
      {
         get { return _customerData; }
      }

      public string StoryData
      {
         get { return _storyData; }
      }

      public string GroupsData
      {
         get { return _groupsData; }
      }

      public int Version
      {
         get { return version; }
      }
      #endregion

      //Datenextrahierung
      internal static List<string> ExtractData(string dataArray, string charIdentifier)
      {
         if (dataArray == null)
            return new List<string>();

         // Example: "a;b;FIT;c;FIT;" with "FIT" becomes "a;b@c@", giving "a;b" and "c" once the
         // empty last piece is dropped; text without the marker comes back as one piece.
         dataArray = dataArray.Replace(";" + charIdentifier + ";", "@");
         List<string> data = new List<string>(dataArray.Split('@'));
         if (data[data.Count - 1] == "")
            data.RemoveAt(data.Count - 1);
         return data;
      }

      #region Data Arrays schreiben
      /// <summary>
      /// Writes the 16 GUID bytes, then the text in the writer's default UTF-8.
      /// </summary>
      public void WriteData(string file)
      {
         // FileMode.Create replaces an existing file; ToByteArray gives the bytes that new
         // Guid(byte[]) in LoadData reads back.
         byte[] b = _projectGuid.ToByteArray();

         Stream s = new FileStream(file, FileMode.Create, FileAccess.Write);
         s.Write(_projectGuid.ToByteArray(), 0, b.Length);

         TextWriter fiw = new StreamWriter(s);
         fiw.Write(_dataArray);
         fiw.Close();
      }
      #endregion
   }
}
