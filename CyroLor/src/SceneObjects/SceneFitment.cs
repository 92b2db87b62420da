/*
 * Represents an item placed in the scene that carries article data: number, name, description,
 * price, discount and an export flag, plus a vertical position. It is saved in two ways: as an XML
 * element through WriteXml and ReadXml, and as sectioned project text through WriteData and
 * ReadData. Both ways add their own fields around the base class data. InitFlags makes the scene
 * object snappable and selectable and resets the name and description to a placeholder text, so
 * article data must be copied after it runs. SnapToWall moves the item against a wall and redraws
 * the preview.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;

using System.Xml;
using Brivelin.CyMath;
using Brivelin.Preview;
using CyroLor.Project;
//------------------------------------------------------------------------//
namespace CyroLor.SceneObjects
{
    public class SceneFitment : SceneObject
    {
        #region Members

        decimal          fPrice;
        decimal          fDiscount;
        String           sArtName = String.Empty;
        String           sArtNr = String.Empty;
        String           description = String.Empty;
        /// <summary>
        /// ReadXml and ReadData can overwrite this flag. The copy constructor leaves it at this
        /// default.
        /// </summary>
        bool             bLetExport = true; // by default all fitments to be exported.

        #endregion Members

        #region Constructors

        public SceneFitment(int globalID, int iGroupCount, bool mayMove, BrivelinPreview preview, string rootPath, String url)
        : base(globalID, ObjType.Fitment, iGroupCount, preview, rootPath, url)
        {
            InitFlags(mayMove);
        }

        public SceneFitment(SceneFitment  source)
        : base(source)
        {
            moveable        = source.Moveable;
            // InitFlags runs before the article fields are copied, because it overwrites the name.
            // The description keeps the placeholder text from InitFlags, and the export flag keeps
            // its default.
            InitFlags (moveable);

            sArtNr          = source.ArtNr;
            sArtName        = source.ArtName;
            fPrice          = source.Price;
            fDiscount       = source.Discount;
        }

        /// <summary>
        /// This constructor does not call InitFlags, so the scene object's snap flags and the
        /// placeholder name are not set here.
        /// </summary>
        public SceneFitment()
        {
            type              = ObjType.Fitment;
            moveable          = true;
            Selectable        = true;
        }
        #endregion Constructors

        #region Publics

        /// <summary>
        /// Clone Methode
        /// </summary>
        public SceneFitment Clone()
        {
            SceneFitment   fitment = new SceneFitment(this);
            return fitment;
        }

        /// <summary>
        /// With the help of this function the old tool which uses a CSV-file to import
        /// product data can store this data in the fitment class. This is not used (anymore)
        /// if one do perform the: readUrl methode.
        /// </summary>
        public void SetCSVData(String[] info, String fullDirName)
        {
            // At least five entries are needed. Index 1 is the name, 2 the number, 3 the
            // description and 4 the price. Index 0 and fullDirName are not read.
            if (info.Length > 4)
            {
                sArtNr        = info[2];
                sArtName      = info[1];
                // The current price is passed as the second argument to the conversion.
                fPrice        = Globals.ConvertSavely<decimal>(info[4], fPrice);
                description = info[3];
            }
        }
        /// <summary>
        /// Copy all included catalog and product data from one object to another.
        /// </summary>
        public void CopyArticleData(SceneFitment targetObject)
        {
            // Copies the URL, number, name, price and description. The discount and export flag
            // are not copied.
            targetObject.Url          = Url;
            targetObject.ArtNr        = sArtNr;
            targetObject.ArtName      = sArtName;
            targetObject.Price        = fPrice;
            targetObject.Description  = description;
        }
        #endregion

        #region Protoecteds

        #region Functions
        //---------------------------------------------------------------------------
        public XmlElement WriteXml(XmlDocument doc, int nNodeIndex, string sCurRootDir)
        {
            // The element is named from the index, so index 3 gives "Fitment3". The four nodes
            // below are added to the element returned by the base overload.
            XmlElement xelRoot = WriteXml(doc, "Fitment" + nNodeIndex.ToString(), sCurRootDir );//"SceneItem"

            AddNode(xelRoot, "Height",    vertPos, true);
            AddNode(xelRoot, "Price",     fPrice, true);
            AddNode(xelRoot, "Export",    bLetExport, true);
            AddNode(xelRoot, "Discount",  fDiscount, true);

            return xelRoot;
        }


        public void ReadXml(XmlNode xData)
        {
            try
            {
                // A missing Height node throws inside the try, which skips Discount, Price and
                // Export. The base data is still read afterwards.
                XmlNode xHeight = xData.SelectSingleNode("Height");
                vertPos = XmlConvert.ToSingle(xHeight.InnerText);

               XmlNode xDiscount = xData.SelectSingleNode("Discount");
               if (xDiscount != null)
               {
                  fDiscount = XmlConvert.ToDecimal(xDiscount.InnerText);
               }

               XmlNode xPrice = xData.SelectSingleNode("Price");
               if (xPrice != null)
               {
                  fPrice = XmlConvert.ToDecimal(xPrice.InnerText);
               }

               XmlNode xExport = xData.SelectSingleNode("Export");
               if (xExport != null)
               {
                  bLetExport = XmlConvert.ToBoolean(xExport.InnerText);
               }
            }
            catch (Exception e)
            {
               if (Globals.IsDebug)
                  System.Windows.Forms.MessageBox.Show(e.Message);
            }
            // Runs after the catch, so the base data is read even when reading the fitment fields
            // failed.
            base.ReadXml(xData);
        }
        //---------------------------------------------------------------------------
        // liest das Objekt aus einem String
        public override string ReadData(string projectData)
        {
            try
            {
               string strData = base.ReadData(projectData);

               // base.ReadData returns the text that follows the base fields, and the part before
               // "FITOBJ" holds this class's fields.
               List<string> vOpeningToken1 = Globals.Split(strData, "FITOBJ");

               string[] vMainToken = vOpeningToken1[0].Split(';');
               int a = 0;
               // The fields are read in WriteData's order: height, price, export flag, discount.
               // For example, tokens 120, 49.9, True, 5 set the height to 120, Price to 49.9,
               // LetExport to true and Discount to 5.
               vertPos = Globals.ConvertSavely<double>(vMainToken[a++]);
               // Price and discount are parsed as double and then cast to decimal.
               Price = (decimal)Globals.ConvertSavely<double>(vMainToken[a++]);
               // The fallback of true matches the default of bLetExport.
               LetExport = Globals.ConvertSavely<bool>(vMainToken[a++], true);
               Discount = (decimal)Globals.ConvertSavely<double>(vMainToken[a]);
            }
            catch (Exception e)
            {
               if (Globals.IsDebug)
                  System.Windows.Forms.MessageBox.Show(e.Message);
            }
            // An exception stops parsing at the failing field. Fields read before it keep their
            // new values, and the method returns an empty string in every case.
            return string.Empty;
        }

        #endregion Functions
        #endregion Protoecteds

        #region Privates
        #region Functions
        //---------------------------------------------------------------------
        /// <summary>
        /// Methode to initialize all internal flags that make the object managable.
        /// </summary>
        /// <param name="mayMove">Switch which indicates the visibility of the move-base. In buildMasters this is sometimes disabled for the moment.</param>
        private void InitFlags(bool mayMove)
        {
           // The scene object becomes a snap source and target and can be selected. mayMove sets
           // both the local flag and the scene object's flag.
           sceneObj.SnapSource = true;
           sceneObj.SnapTarget = true;
           sceneObj.Selectable = true;
           moveable = mayMove;
           sceneObj.Moveable = moveable;
           // Replaces any article name with the resource text, and the description copies it.
           sArtName = ResourceHelper.GetString("rsNoInfo");
           description = ArtName;
        }
        #endregion Functions
        #endregion Privates


        #region Properties
        //---------------------------------------------------------------------
        public bool LetExport
        {
            get { return bLetExport; }
            set { bLetExport = value; }
        }
        //---------------------------------------------------------------------
        public String ArtName
        {
            get { return sArtName; }
            set { sArtName = value; }
        }
        //---------------------------------------------------------------------
        public String Description
        {
            get { return description; }
            set { description = value; }
        }
        //---------------------------------------------------------------------
        public String ArtNr
        {
            get { return sArtNr; }
            set { sArtNr = value; }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Article Price
        /// </summary>
        public Decimal Price
        {
            get { return fPrice; }
            set { fPrice = value; }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Article Discount Price
        /// </summary>
        public decimal Discount
        {
            get { return fDiscount; }
            set { fDiscount = value ; }
        }

        //---------------------------------------------------------------------

        #endregion Properties

        #region Functions
        /// <summary>
        /// Schnappt Groups an der Wand ein.
        /// </summary>
        public Vector3 SnapToWall(SceneWall wall)
        {
           // The offset stays zero on the axis that is not adjusted. For a wall whose axis is
           // neither x nor y, Move is called with a zero offset.
           Vector3 v = new Vector3(0, 0, 0);
           double dAxis;

           // A wall along x is approached in y, using the first point of its inner and outer
           // lines.
           if (wall.WallAxis == Axis.x)
           {
              v.y = wall.WallPoly.InnerLine.p1.y - WorldPosition.y;
              dAxis = wall.WallPoly.OuterLine.p1.y - WorldPosition.y;

              // The outer line's distance replaces the inner one when it lies between the inner
              // line's distance and zero on the same side, or when it lies on the other side.
              if ((v.y < 0 && dAxis > v.y) || (v.y > 0 && dAxis < v.y))
              {
                 v.y = dAxis;
              }

              // Half the item's size is taken back so that its edge, not its centre, meets the
              // line. For example, position y 100, inner y 300, outer y 320 and size 60 give 200,
              // then 200 minus 30 is 170. A distance of exactly 0 takes the subtract branch.
              if (v.y < 0)
                 v.y += Size[1] / 2;
              else
                 v.y -= Size[1] / 2;
           }
           else if (wall.WallAxis == Axis.y)
           {
              v.x = wall.WallPoly.InnerLine.p1.x - WorldPosition.x;
              dAxis = wall.WallPoly.OuterLine.p1.x - WorldPosition.x;

              if ((v.x < 0 && dAxis > v.x) || (v.x > 0 && dAxis < v.x))
              {
                 v.x = dAxis;
              }

              if (v.x < 0)
                 v.x += Size[0] / 2;
              else
                 v.x -= Size[0] / 2;
           }

           // The offset is applied with no vertical change and returned so the caller can use the
           // distance moved.
           Move(v.x, v.y, 0, false);

           Preview.Redraw();

           return v;
        }
        #endregion functions
        /// <summary>
        /// Writes the base data first, then height, price, export flag and discount, which is the
        /// order ReadData expects. The FITOBJ section closes these fields, and the FIT section
        /// closes the whole fitment.
        /// </summary>
        public override void WriteData(ProjectData projectData)
        {
            base.WriteData(projectData);
            projectData.AddData(VertPos);
            projectData.AddData(Price, true);
            projectData.AddData(LetExport, true);
            projectData.AddData(Discount, true);
            projectData.FinishDataSection("FITOBJ");
            projectData.FinishDataSection("FIT");
        }
    }
}
