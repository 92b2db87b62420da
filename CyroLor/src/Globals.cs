using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using System.Collections.Generic;



namespace CyroLor
{
    /// <summary>
    /// Static helpers for XML value conversion, file dialogs, CSV loading, scene lookup and
    /// launching external files.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// if true, all log messages are shown by MessageBox
        /// and Catches throws the Exception again
        /// </summary>
        public static bool IsDebug
        {
            get {
                return false;
            }
        }        

        /// <summary>
        /// Callback for LoadFile(), 
        /// split a string into a string array with ';' as seperator
        /// </summary>
        /// <param name="line">the whole line read from the file</param>
        /// <param name="st">the list, where the string array must be added to</param>
        /// <returns>true, if line != null</returns>
        private static bool AddToList(string line, IList st)
        {
            if (line == null)
                return false;

            string[] sa = line.Split(';');
            st.Add(sa);
            return true;
        }

        /// <summary>
        /// Adds a node to a given root and sets the inner value
        /// </summary>
        /// <param name="root">The root node.</param>
        /// <param name="nodeName">The Name of the new inner node which is appended to the root.</param>
        /// <param name="xmlValue">The Inner of the new inner node which is appended to the root.</param>
        /// <param name="replace">Set to true, if an existing child node should be replaced.</param>
        /// <returns>The  new inner node, that appended to the root node.</returns>
        public static XmlElement AddNode(XmlNode root, string nodeName, object xmlValue, bool replace)
        {
            try
            {
                XmlElement node = root.OwnerDocument.CreateElement(nodeName);
                // A value type not listed here leaves InnerText empty. A null xmlValue throws and
                // the method returns null.
                if (xmlValue.GetType() == typeof(bool))
                    node.InnerText = XmlConvert.ToString((bool)xmlValue);

                if (xmlValue.GetType() == typeof(string))
                    node.InnerText = (string)xmlValue;

                if (xmlValue.GetType() == typeof(float))
                    node.InnerText = XmlConvert.ToString((float)xmlValue);

                if (xmlValue.GetType() == typeof(int))
                    node.InnerText = XmlConvert.ToString((int)xmlValue);

                if (xmlValue.GetType() == typeof(decimal))
                    node.InnerText = XmlConvert.ToString((decimal)xmlValue);

                if (xmlValue.GetType() == typeof(double))
                    node.InnerText = XmlConvert.ToString((double)xmlValue);

                if (xmlValue.GetType() == typeof(byte))
                    node.InnerText = XmlConvert.ToString((byte)xmlValue);

                if (replace)
                {
                    // Only the first child with this name is removed before the new node is
                    // appended.
                    XmlNode n = root.SelectSingleNode(nodeName);
                    if (n != null)
                        root.RemoveChild(n);
                }

                root.AppendChild(node);
                return node;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Converts an InnerTest of an XmlNode 
        /// to the Type of default-value without throwing a exception.
        /// </summary>
        /// <typeparam name="TValue">The specified value type the InnerText should be converted to.</typeparam>
        /// <param name="node">The XmlNode, the InnerText should be converted.</param>
        /// <param name="defValue">Value, which should be returned on Exception because of invalid converting.</param>
        /// <returns>node.InnerText converted to TValue, if conversion was successful, or defValue if not.</returns>
        public static TValue ConvertSavely<TValue>(XmlNode node, TValue defValue)
        {
            if (node != null)
                return XmlConvertSavely<TValue>(node.InnerText, defValue);
            else
                return defValue;
        }


        /// <summary>
        /// Converts a string to the Type of default-value without throwing a exception.
        /// </summary>
        /// <typeparam name="TValue">The specified value type the string-value should be converted to.</typeparam>
        /// <param name="text">The string-value, which should be parsed.</param>
        /// <param name="defValue">Value, which should be returned on Exception because of invalid converting.</param>
        /// <returns>node.InnerText converted to TValue, if conversion was successful, or defValue if not.</returns>
        public static TValue ConvertSavely<TValue>(string text, TValue defValue = default(TValue))
        {
            object retValue = null;

            // The decimal and double parsing below uses the de-DE culture, so "1,5" reads as 1.5.
            // If TryParse fails, defValue is returned.
            System.Globalization.CultureInfo enDK = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // defValue.GetType() throws for a null defValue. The catch then returns that null.
                if (defValue.GetType() == typeof(bool))
                    retValue = Convert.ToBoolean(text);

                else if (defValue.GetType() == typeof(string))
                    retValue = text;

                else if (defValue.GetType() == typeof(float))
                    retValue = Convert.ToSingle(text);

                else if (defValue.GetType() == typeof(int))
                    retValue = Convert.ToInt32(text.Replace(',','.'));

                else if (defValue.GetType() == typeof(decimal))
                {
                    decimal d;
                    if (decimal.TryParse(text, System.Globalization.NumberStyles.Number, enDK, out d))
                        retValue = d;
                    else
                        retValue = defValue;
                }
                else if (defValue.GetType() == typeof(double))
                {
                    double d;
                    if (double.TryParse(text, System.Globalization.NumberStyles.Number, enDK, out d))
                        retValue = d;
                    else
                        retValue = defValue;
                }
                else if (defValue.GetType() == typeof(byte))
                    retValue = Convert.ToByte(text);

                else if (defValue.GetType() == typeof(Color))
                    retValue = Color.FromArgb(Convert.ToInt32(text));

                else if (defValue.GetType() == typeof(long))
                    retValue = Convert.ToInt64(text);

                else if (defValue is List<string>)
                {
                    List<string> s;
                    if (!text.Contains(";"))
                        s = new List<string>(new string[] { text });
                    else
                        s = new List<string>(text.Split(';'));
                    retValue = s;

                    // The branches above already yield a single-item list for empty text, so this
                    // adds a second empty item: "" becomes ["", ""].
                    if (string.IsNullOrEmpty(text)) (retValue as List<string>).Add(text);
                }
            }
            catch
            {
                return defValue;
            }

            return ConvertCommon<TValue>(retValue, defValue);
         }

        public static TValue XmlConvertSavely<TValue>(string text, TValue defValue)
        {
            object retValue = null;

            try
            {
                if (defValue.GetType() == typeof(bool))
                {
                    retValue = XmlConvert.ToBoolean(text);
                }
                else if (defValue.GetType() == typeof(string))
                {
                    retValue = text;
                }
                else if (defValue.GetType() == typeof(float))
                {
                    retValue = XmlConvert.ToSingle(text);
                }
                else if (defValue.GetType() == typeof(int))
                {
                    retValue = XmlConvert.ToInt32(text);
                }
                else if (defValue.GetType() == typeof(decimal))
                {
                    retValue = XmlConvert.ToDecimal(text);
                }
                else if (defValue.GetType() == typeof(double))
                {
                    retValue = XmlConvert.ToDouble(text);
                }
                else if (defValue.GetType() == typeof(byte))
                {
                    retValue = XmlConvert.ToByte(text);
                }
                else if (defValue.GetType() == typeof(Color))
                {
                    retValue = Color.FromArgb(XmlConvert.ToInt32(text));
                }
                else if (defValue.GetType() == typeof(long))
                {
                    retValue = XmlConvert.ToInt64(text);
                }
                else if (defValue is List<string>)
                {
                    List<string> s;
                    if (!text.Contains(";"))
                        s = new List<string>(new string[] { text });
                    else
                        s = new List<string>(text.Split(';'));
                    retValue = s;

                    if (string.IsNullOrEmpty(text)) (retValue as List<string>).Add(text);
                }
            }
            catch
            {
                return defValue;
            }

            return ConvertCommon<TValue>(retValue, defValue);
        }

        public static TValue ConvertCommon<TValue>(object sourceValue, TValue defaultValue)
        {
            try
            {
                // A plain unbox or cast with no conversion. If retValue is null for a value type,
                // or no branch matched, defaultValue is returned.
                TValue t = (TValue)sourceValue;
                return t;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// create one int representing a RGB color for the WIN-API
        /// </summary>
        public static int RGB(int r, int g, int b)
        {
            // Packs the colour as 0x00BBGGRR, red in the low byte. Example: RGB(255,0,0) = 255.
            int res = r | (g<<8) | (b<<16);

            return res;
        }

        /// <summary>
        /// Shows a FileDialog (Save)
        /// </summary>
        /// <param name="sPath">The current directory</param>
        /// <param name="sFileType">The type(s) of files which can be selected</param>
        /// <param name="sTitle">The title of the dialog</param>
        /// <param name="parent">The Form which invokes this dialog</param>
        /// <returns>The filename, which should be saved (with absolute path)</returns>
        public static string ShowSaveFileDlg(string sPath, string sFileType, string sTitle, Form parent)
        {

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = sFileType;
            dlg.InitialDirectory = sPath;
            dlg.RestoreDirectory = true;
            // FileName is still empty at this point, so the dialog opens with no name set in
            // advance.
            dlg.FileName = Path.GetFileNameWithoutExtension(dlg.FileName);
            dlg.Title = sTitle;
            if (dlg.ShowDialog(parent) == DialogResult.Cancel)
            {
                // Cancel gives an empty string, while ShowOpenFileDlg returns null on cancel.
                return string.Empty;
            }

            return dlg.FileName;

        }

        /// <summary>
        /// Shows a FileDialog (Open)
        /// </summary>
        /// <param name="sTitle">The Title of the Dialog</param>
        /// <param name="fileType">The type(s) of files which can be opened</param>
        /// <param name="path">The last directory</param>
        /// <param name="parent">The Form which invokes this dialog</param>
        /// <returns>The filename of the selected file (with absolute path)</returns>
        public static string ShowOpenFileDlg(string sTitle, string fileType, string path, Form parent)
        {

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = fileType;

            string oldPath = path;

            dlg.InitialDirectory = oldPath;
            dlg.RestoreDirectory = true;
            // The title always comes from the "rsProject" resource, and sTitle is not used.
            dlg.Title = ResourceHelper.GetString("rsProject"); 
            if (dlg.ShowDialog(parent) != DialogResult.Cancel)
            {
                return dlg.FileName;
            }
            else
                return null;
        }

        /// <summary>
        /// Checks, if the given file exists. If not, a YesNo-Dialog pops up which asks
        /// if it should search the specified file. If "no", then the method returns false
        /// if "yes", then a FileDialog pops up, to select the desired file. If the selected
        /// file is still not found, the check is repeated with it.
        /// </summary>
        /// <param name="fileName">The filename, that should be checked.</param>
        /// <param name="parent">The Form, that invokes this method.</param>
        /// <returns>True, if the found file should be used, otherwise false.</returns>
        public static bool CheckFile(string fileName, Form parent)
        {
            if (File.Exists(fileName))
                return true;

            if (MessageBox.Show(ResourceHelper.GetString("rsFileNotFound") + "\n\n" + fileName + "\n\n" + ResourceHelper.GetString("strAskFileSearch"), ResourceHelper.GetString("rsLoadObj"), MessageBoxButtons.YesNo) == DialogResult.No)
                return false;

            fileName = Globals.ShowOpenFileDlg(ResourceHelper.GetString("strTitleFindObj"), ResourceHelper.GetString("strObjectFileType"), fileName, parent);
            if (fileName == null)
                return false;

            if (File.Exists(fileName))
                return true;
            else
                return CheckFile(fileName, parent);
            
        }

        /// <summary>
        /// Load the file and add one row to the ArrayList
        /// </summary>
        /// <param name="path">Filepath</param>
        /// <param name="content">ArrayList</param>
        /// <returns>Count of added Rows</returns>
        public static int LoadFile(string path, ArrayList content)
        {
            if (!File.Exists(path))
            {
                // Falls back to the template CSV two folder levels above the executable.
                path = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
                if (File.Exists(Path.Combine(path, "Templates", "en-GB", "Data.csv")))
                    path = Path.Combine(path, "Templates", "en-GB", "Data.csv");
            }

            //If no file was found, return 0
            if (!File.Exists(path))
                return 0;

            //Counter initialisieren
            int iCount = 0;

            //Encoding initialisieren
            Encoding ean = Encoding.UTF8;

            try
            {
                using (StreamReader sr = new StreamReader(path, ean))
                {
                    //Das File so lange einlesen, wie dort Werte vorhanden sind
                    while (AddToList(sr.ReadLine(), content))
                    {
                        iCount++;
                    }
                }
            }
            catch (Exception e)
            {
                // The rows read before the error stay in content, and their count is returned.
                Logging.Log(null, "LoadFile", e.Message, LoggingType.Error);
            }

            return iCount;
        }

        /// <summary>
        /// Tries to find the parent of the Node THIS on
        /// </summary>
        /// <param name="sourceNode">The Scenenode, you start on (use g.GraphicsCore.GetSelectedNodes()[0])</param>
        /// <param name="identifier">Identifier of the Scenenode</param>
        /// <returns>The Scenenode if found, else null</returns>
        public static ISceneNode FindParent(ISceneNode sourceNode, Guid identifier)
        {
            // The node itself can match. If no ancestor matches, the search climbs to the root and
            // returns null.
            if (sourceNode.GUID == identifier)
            {
                return sourceNode;
            }

            //if there is no parent ThisNode does not exist in the current ProjectTree!
            if (sourceNode.Parent == null)
            {
                return null;
            }

            //if Parent's GUID equals IdV --> search is over
            if (sourceNode.Parent.GUID == identifier)
            {
                return sourceNode.Parent;
            }
            else
            {
                return FindParent(sourceNode.Parent, identifier);
            }
        }

        /// <summary>
        /// Launch the external App and open the file
        /// </summary>
        /// <param name="arguments">Launch arguments</param>
        /// <param name="file">The Filename</param>
        public static void LaunchExtApp(string arguments, string file)
        {
            // URLs and mailto links are allowed through without a check that a file exists.
            if (string.IsNullOrEmpty(file) ||
                (!File.Exists(file) && !file.ToLower().StartsWith("http")
                && !file.ToLower().StartsWith("mailto")))
            {
                MessageBox.Show(string.Format(ResourceHelper.GetString("strNoValidFile"), file));
                return; 
            }
            
            Process proc = new Process();

            proc.StartInfo.Arguments = arguments;
            proc.StartInfo.FileName = file;

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

            
        /// <summary>
        /// Convert an int-array to a splittable string
        /// </summary>
        /// <param name="array">The sourcearry</param>
        /// <returns>the splitted array as string</returns>
        public static string IntArrayToString(int[] array)
        {
            string retValue = string.Empty;
            foreach(int number in array)
            {
                retValue += number+";";
            }

            // Removes the trailing ';'. An empty array gives an empty string.
            int index = retValue.LastIndexOf(';');
            if (index > -1)
                retValue = retValue.Remove(retValue.Length - 1, 1);

            return retValue;
        }

        /// <summary>
        /// Interprets a Vector3-Node as xyz
        /// </summary>
        /// <param name="root">The topnode</param>
        /// <param name="sChildName">The Vector3-Name</param>
        /// <returns>The xyz-Value as array</returns>
        public static double[] GetXYZ(XmlNode root, string sChildName)
        {
            //Arrayausgabe
            double[] retValue = {
                                    ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("X").InnerText,0),
                                    ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("Y").InnerText,0),
                                    ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("Z").InnerText,0)
                                };

            return retValue;
        }


        /// <summary>
        /// Interprets a Vector3-Node as vector
        /// </summary>
        /// <param name="root">The topnode</param>
        /// <param name="sChildName">The Vector3-Name</param>
        /// <returns>The vector-Object</returns>
        public static Vector3 GetVector(XmlNode root, string sChildName)
        {
            Vector3 vector = new Vector3();

            vector[0] = ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("X"), 0);
            vector[1] = ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("Y"), 0);
            vector[2] = ConvertSavely<double>(root.SelectSingleNode(sChildName).SelectSingleNode("Z"), 0);

            return vector;
        }

        internal static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        public static void ErrorHandling(Exception exception, string createwallsolid)
        {
        }
        /// <summary>
        /// Spliting a string with the specified seperator, this function use ';;' for exception ';' in strings
        /// </summary>
        /// <param name="value">The whole String</param>
        /// <param name="seperator">The character to split the sting</param>
        /// <returns>A generic List of strings</returns>
        public static List<string> Split(string value, string seperator)
        {
            if (value == null)
                return new List<string>();

            // Only the sequence ";;" + seperator + ";" splits the text. Example: with "x",
            // "a;;x;b" becomes ["a", "b"]. A trailing empty item is dropped.
            value = value.Replace(";;" + seperator + ";", "@");
            List<string> splittedValues = new List<string>(value.Split('@'));

            if (splittedValues[splittedValues.Count - 1] == "")
                splittedValues.RemoveAt(splittedValues.Count - 1);

            return splittedValues;
        }
        public static double Round4(double d)
        {
            // Despite the name, this rounds to 5 decimals.
            return Util.Round(d, 5);
        }

        public static void Round4(Poly3 poly)
        {
            for (int i = 0; i < poly.Points.Count; i++)
            {
                Round4(poly.Points[i]);
            }
        }
        public static void Round4(Vector3 point)
        {
            point.x = Round4(point.x);
            point.y = Round4(point.y);
            point.z = Round4(point.z);
        }
    }
}
