/*
 * Holds the application settings, which come from an XML file named after the executable and kept
 * beside it, together with directories derived from the executable location and the factor for
 * converting units. The constructor derives the paths first. It then reads the configuration node,
 * with a default for each setting, and ends by calling SetFactor so that Factor and DecimalPlaces
 * match the measure unit. WriteOptions and SetLastFiles each reload the file, overwrite only their
 * own nodes and save it, so nodes written by the other method are kept. ReadVideos builds a tree
 * of tutorial videos from a separate videos.xml, choosing the texts for the current culture.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;


using Brivelin.Preview;


namespace CyroLor
{
    public class Configuration
    {
        #region Constructor

        public Configuration()
        {
            // PrepareVariables must run before ReadData because it sets mFileConfig, the path
            // ReadData loads from.
            PrepareVariables();
            ReadData();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns false when the file cannot be parsed, when it has no configuration node (a
        /// missing file leaves the document empty, so this case applies too), or when any step
        /// throws. In each of these cases SetFactor is skipped, and fields not yet assigned keep
        /// their initial values.
        /// </summary>
        private bool ReadData()
        {
            // Both values are reset first, so reading again neither adds to the old recent-files
            // list nor keeps old snap bits.
            mLastFiles.Clear();
            _SnapFlag = SnapFlags.PlaceHolder;

            try
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(mFileConfig))
                {
                    // Setting the attributes to Normal removes read-only and similar flags before
                    // the file is loaded.
                    File.SetAttributes(mFileConfig, FileAttributes.Normal);
                    try
                    {
                        doc.Load(mFileConfig);
                    }
                    catch
                    {
                        return false;
                    }
                }
                XmlNode xn = doc.SelectSingleNode(NODE_CONFIGURATION);
                if (xn == null)
                    return false;
                // The second argument of each conversion supplies the default for that setting.
                mObjectPath = Globals.ConvertSavely<string>(xn.SelectSingleNode(NODE_OBJECTPATH), string.Empty);
                mLastFiles = Globals.ConvertSavely<List<string>>(xn.SelectSingleNode("Files"), mLastFiles);
                this.mInterfaceLanguage = Globals.ConvertSavely<string>(xn.SelectSingleNode("Language"), "de-DE");
                // Recent files that no longer exist are dropped. The i-- after each removal
                // re-checks the element that moved into the freed slot. For example, with
                // ["a","b"] and "a" missing, "a" is removed, i drops to -1, and the next pass
                // checks "b" at index 0.
                for (int i = 0; i < mLastFiles.Count; i++)
                {
                    if (!File.Exists(mLastFiles[i]))
                        mLastFiles.Remove(mLastFiles[i--]);
                }

                // The snap bits are rebuilt on top of the PlaceHolder value set above.
                // SnapFlagPoint maps to ConnectionPoint and SnapFlagCorner to ConnectionLine, the
                // same mapping that WriteOptions writes back.
                bool snapFlagPoint = Globals.ConvertSavely<bool> (xn.SelectSingleNode("SnapFlagPoint"), false);
                if (snapFlagPoint)
                    _SnapFlag |= SnapFlags.ConnectionPoint;

               bool snapFlagCorner = Globals.ConvertSavely<bool>(xn.SelectSingleNode("SnapFlagCorner"), false);
               if (snapFlagCorner)
                   _SnapFlag |= SnapFlags.ConnectionLine;

                this.mSnapRadius = Globals.ConvertSavely(xn.SelectSingleNode("SnapRadius"), 0.1d);

                this._SnapState = Globals.ConvertSavely<bool>(xn.SelectSingleNode("Snap"), true);
                this.mAppName = Globals.ConvertSavely<string>(xn.SelectSingleNode("ProductName"), ResourceHelper.GetString("strRoomDesigner"));
                this.mVideoPath = Globals.ConvertSavely<string>(xn.SelectSingleNode("Tutorial"), "Tutorial");
                mMeasureUnit = Globals.ConvertSavely<string>(xn.SelectSingleNode(NODE_MEASURE), "mm");
                mDialogTitle = Globals.ConvertSavely<string>(xn.SelectSingleNode("Title"), ResourceHelper.GetString("strMainTitle"));

                this.mFlgCrossVisible = Globals.ConvertSavely<bool>(xn.SelectSingleNode(NODE_CROSSVISIBLE), false);
                // The quality is stored as an int. A stored or defaulted None is replaced by High,
                // so after a successful read RtQuality is never None.
                mRtQuality = (Brivelin.Preview.AntialiasMode)Globals.ConvertSavely<int>(xn.SelectSingleNode(NODE_RAYTRACE), (int)AntialiasMode.None);
                if (mRtQuality == AntialiasMode.None)
                    mRtQuality = AntialiasMode.High;

                // A missing BaseX node yields 6, but a stored value of zero or less is replaced by
                // 4. For example, BaseX = -2 becomes 4. BaseY below follows the same rule.
                this.mDefaultBaseX = Globals.ConvertSavely(xn.SelectSingleNode("BaseX"), 6.0);
                if (mDefaultBaseX <= 0)
                    mDefaultBaseX = 4;

                this.mDefaultBaseY = Globals.ConvertSavely(xn.SelectSingleNode("BaseY"), 6.0);
                if (mDefaultBaseY <= 0)
                    mDefaultBaseY = 4;
                this.mHelpFile = Globals.ConvertSavely<string>(xn.SelectSingleNode("HelpFile"), ResourceHelper.GetString("strHelpFile"));
            }
            catch (Exception ex)
            {
				// The message is shown only when Globals.IsDebug is set. Otherwise the failure
				// shows up only in the return value.
				if (Globals.IsDebug)
		            MessageBox.Show(ex.Message);
                return false;
            }
            SetFactor();
            return true;
        }

        /// <summary>
        /// Derives the configuration path from the executable name: for "App.exe", the settings
        /// file is "App.xml" in the same folder.
        /// </summary>
        private void PrepareVariables()
        {
            mFileConfig = Path.Combine
                (Path.GetDirectoryName(Application.ExecutablePath),
                 Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".xml");
            mVideoFile = Path.Combine
                (Path.GetDirectoryName(Application.ExecutablePath), "videos.xml");
            mAppDir = Path.GetDirectoryName(Application.ExecutablePath);
            FileInfo fi = new FileInfo(Application.ExecutablePath);
            // When the executable path does not exist on disk and debug mode is on, AppDir is
            // replaced with a fixed directory, which is then displayed.
            if (!fi.Exists)
            {
                if (Globals.IsDebug)
                {
                    mAppDir = @"F:\cSharp\Vellalin\Bin\Debug\Programm";
                    MessageBox.Show(mAppDir);
                }
            }
            // InstallDir is the parent of AppDir. ProjectDir is a subfolder of it whose name comes
            // from a resource string.
            mInstallDir = Directory.GetParent(mAppDir).FullName;
            mProjectDir = Path.Combine(mInstallDir,ResourceHelper.GetString("strDirProjects")) ;
            }

        /// <summary>
        /// Starts from the existing file, or from an empty configuration element, so nodes this
        /// method does not write, such as Files, survive the save.
        /// </summary>
        public void WriteOptions()
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                if (!File.Exists(mFileConfig))
                    doc.LoadXml("<configuration></configuration>");
                else
                {
                    File.SetAttributes(mFileConfig, FileAttributes.Normal);
                    doc.Load(mFileConfig);
                }

                XmlNode xNode = doc.SelectSingleNode(NODE_CONFIGURATION);
                // flg marks a root element created here. It is appended only after all child nodes
                // have been added.
                bool flg = false;
                if (xNode == null)
                {
                    xNode = doc.CreateElement(NODE_CONFIGURATION);
                    flg =true;
                }
                Globals.AddNode(xNode, NODE_OBJECTPATH, mObjectPath, true);
                Globals.AddNode(xNode, NODE_MEASURE,this.mMeasureUnit, true);
                Globals.AddNode(xNode, "ViewExport", this.mFlgViewExport, true);
                Globals.AddNode(xNode, "SnapRadius", this.mSnapRadius, true);
                // Each snap flag is stored as a separate boolean by masking its bit out of
                // SnapFlag.
                Globals.AddNode(xNode, "SnapFlagPoint", ((this.SnapFlag & SnapFlags.ConnectionPoint) == SnapFlags.ConnectionPoint), true);
                Globals.AddNode(xNode, "SnapFlagCorner", ((this.SnapFlag & SnapFlags.ConnectionLine) == SnapFlags.ConnectionLine), true);
                Globals.AddNode(xNode, "BaseX", mDefaultBaseX, true);
                Globals.AddNode(xNode, "BaseY", mDefaultBaseY, true);
                Globals.AddNode(xNode, NODE_CROSSVISIBLE, mFlgCrossVisible, true);
                Globals.AddNode(xNode, "Language", this.mInterfaceLanguage, true);

                // The quality is written as an int to match the cast in ReadData.
                Globals.AddNode(xNode, NODE_RAYTRACE, (int)mRtQuality, true);
                if (flg)
                    doc.AppendChild(xNode);

                doc.Save(mFileConfig);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Moves currentProject to the front of the recent-files list, keeps at most four entries
        /// and writes them as one semicolon-joined Files node.
        /// </summary>
        public void SetLastFiles(string currentProject)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                if (!File.Exists(mFileConfig))
                    doc.LoadXml("<configuration></configuration>");
                else
                    doc.Load(mFileConfig);

                XmlNode xn = doc.SelectSingleNode(NODE_CONFIGURATION);
                if (xn == null)
                    xn = doc.CreateElement(NODE_CONFIGURATION);

                mLastFiles.Insert(0, currentProject);
                // Starting at 1 skips the entry just inserted. For example, [B, A, C] with current
                // A becomes [A, B, A, C], and the A at index 2 is removed, giving [A, B, C].
                for (int i = 1; i < mLastFiles.Count; i++)
                {
                    if (mLastFiles[i] == currentProject)
                        mLastFiles.RemoveAt(i);
                }
                // Keeps only the first four entries. This matches the list's initial capacity.
                while (mLastFiles.Count > 4)
                    mLastFiles.RemoveRange(4, mLastFiles.Count-4);
                
                string val = string.Empty;
                foreach (string s in mLastFiles)
                {
                    val += s + ";";
                }
                // Removes the trailing separator, for example "A;B;" becomes "A;B". The list
                // always holds at least the inserted entry, so a ';' is always present.
                val = val.Remove(val.LastIndexOf(';'), 1);
                Globals.AddNode(xn, "Files", val, true);

                doc.Save(mFileConfig);
            }
            catch (Exception ex)
            {
				if (Globals.IsDebug)
		            MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The "mm" and "inch" cases compare against localized resource strings, while "m" and "cm"
        /// are literals. A unit that matches no case leaves Factor and DecimalPlaces as they were.
        /// </summary>
        public void SetFactor()
        {
            if (mMeasureUnit == ResourceHelper.GetString("rsMM"))
            {
                mFactor = Mm;
                mDecPoints = 0;
            }
            if (mMeasureUnit == "m")
            {
                mFactor = Meter;
                mDecPoints = 3;
            }
            if (mMeasureUnit == "cm")
            {
                mFactor = Cm;
                mDecPoints = 1;
            }
            if (mMeasureUnit == ResourceHelper.GetString("rsInch"))
            {
                mFactor = Inch;
                mDecPoints = 2;
            }
        }

        /// <summary>
        /// Multiplies by the unit factor, then rounds to the unit's decimal places. For example, in
        /// cm the value 0.123 becomes 12.3, rounded to 1 place.
        /// </summary>
        public decimal ConvertUnit(double value)
        {
            return (decimal)Util.Round((value * mFactor), DecimalPlaces);
        }

        /// <summary>
        /// Returns a root node labelled from resources. The root has no children when videos.xml is
        /// missing or cannot be parsed.
        /// </summary>
        public TreeNode ReadVideos()
        {
            TreeNode res = new TreeNode(ResourceHelper.GetString("strVideos"));
            XmlDocument doc = new XmlDocument();
            if (File.Exists(mVideoFile))
            {
                File.SetAttributes(mVideoFile, FileAttributes.Normal);
                try
                {
                    doc.Load(mVideoFile);
                }
                catch
                {
                    return res;
                }
                XmlNode xn = doc.SelectSingleNode("Videos");
                return HandleXml(res, xn);
            }

            return res;
        }

        /// <summary>
        /// Recursive. The child element named after the current culture (falling back to "en-GB")
        /// gives this node's Name. Each Video adds a node with the description as Name and the file
        /// path or link as Text. Each Sub element becomes a child subtree.
        /// </summary>
        private TreeNode HandleXml(TreeNode inNode, XmlNode xn)
        {
            XmlNode xnn = xn.SelectSingleNode(Application.CurrentCulture.Name) ?? xn.SelectSingleNode("en-GB");

            if (xnn != null)
                inNode.Name = xnn.InnerText;

            XmlNodeList vids = xn.SelectNodes("Video");
            if (vids != null)
            {
                foreach (XmlNode xnVid in vids)
                {
                    xnn = xnVid.SelectSingleNode(Application.CurrentCulture.Name) ?? xnVid.SelectSingleNode("en-GB");
                    if (xnn == null)
                        continue;

                    string descripton = xnn.InnerText;
                    if (xnn.Attributes["Name"] != null)
                    {
                        string fname = xnn.Attributes["Name"].InnerText;
                        // A name not starting with "http" is resolved as parent of AppDir, then
                        // mVideoPath, then culture, then file. For example, AppDir "X\Programm",
                        // culture "de-DE", "Tutorial" and "a.mp4" give "X\Tutorial\de-DE\a.mp4".
                        // Local files that do not exist are skipped.
                        if (!fname.ToLower().StartsWith("http"))
                        {
                            fname = Path.Combine(Application.CurrentCulture.Name, fname);
                            fname = Path.Combine(mVideoPath, fname);
                            fname = Path.Combine(Path.GetDirectoryName(AppDir), fname);
                            if (!File.Exists(fname))
                                continue;
                        }

                        TreeNode tn = new TreeNode();
                        tn.Name = descripton;
                        tn.Text = fname;

                        inNode.Nodes.Add(tn);
                    }
                }
            }
            XmlNodeList subs = xn.SelectNodes("Sub");
            if (subs != null)
            {
                foreach (XmlNode xnSub in subs)
                {
                    TreeNode tn = new TreeNode();
                    tn = HandleXml(tn, xnSub);
                    // A subtree with no localized title keeps an empty Name and is dropped, even
                    // if it holds videos.
                    if (!string.IsNullOrEmpty(tn.Name))
                        inNode.Nodes.Add(tn);
                }
            }

            return inNode;
        }

        #endregion


        #region Properties

        /// <summary>
        /// The setter replaces the list that ReadData and SetLastFiles change in place.
        /// </summary>
        public List<string> LastFiles
        {
            get { return mLastFiles; }
            set { mLastFiles = value; }
        }

        public double DefaultBaseY
        {
            get { return mDefaultBaseY; }
            set { mDefaultBaseY = value; }
        }

        public double DefaultBaseX
        {
            get { return mDefaultBaseX; }
            set { mDefaultBaseX = value; }
        }

        public AntialiasMode RtQuality
        {
            get { return mRtQuality; }
            set { mRtQuality = value; }
        }

        public bool CrossVisible
        {
            get { return mFlgCrossVisible; }
            set { mFlgCrossVisible = value; }
        }

        /// <summary>
        /// Setting the unit immediately recalculates Factor and DecimalPlaces.
        /// </summary>
        public string MeasureUnit
        {
            get { return mMeasureUnit; }
            set
            {
                mMeasureUnit = value;
                SetFactor();
            }
        }

        public bool SnapState
        {
            get { return _SnapState; }
            set { _SnapState = value; }
        }

        public double SnapRadius
        {
            get { return mSnapRadius; }
            set { mSnapRadius = value; }
        }

        public SnapFlags SnapFlag
        {
            get { return _SnapFlag; }
            set { _SnapFlag = value; }
        }

        public string Language
        {
            get { return mInterfaceLanguage; }
            set { mInterfaceLanguage = value; }
        }


        public string ProjectDir
        {
            get { return mProjectDir; }
            set { mProjectDir = value; }
        }


        public string InstallDir
        {
            get { return mInstallDir; }
            set { mInstallDir = value; }
        }

        public string AppDir
        {
            get { return mAppDir; }
            set { mAppDir = value; }
        }


        public string CatalogPath
        {
            get { return mObjectPath; }
            set { mObjectPath = value; }
        }

        public bool ViewExport
        {
            get { return mFlgViewExport; }
            set { mFlgViewExport = value; }
        }

        public string Title
        {
            get { return mDialogTitle; }
            set { mDialogTitle = value; }
        }

        /// <summary>
        /// The setter changes the factor without changing the unit. The next SetFactor call
        /// overwrites it.
        /// </summary>
        public double Factor
        {
            get { return mFactor; }
            set { mFactor = value; }
        }

        public string AppName
        {
            get { return mAppName; }
            set { mAppName = value; }
        }

        public string HelpFile { get { return mHelpFile; } }
        public int DecimalPlaces { get { return mDecPoints; } }

        #endregion


        #region Variables

        /// <summary>
        /// Conversion factors relative to Meter, which is 1. ConvertUnit multiplies by the chosen
        /// one.
        /// </summary>
        private const double Inch = 39.369998931884766;
        private const double Meter = 1;
        private const double Cm = 100d;
        private const double Mm = 1000d;

        private const string NODE_CONFIGURATION = "configuration";
        private const string NODE_OBJECTPATH = "ObjectPath";
        private const string NODE_MEASURE = "Measure";
        private const string NODE_RAYTRACE = "Raytrace";

        private const string NODE_CROSSVISIBLE = "CrossVisible";
        private string mAppDir;
        private string mObjectPath;
        private bool mFlgViewExport;
        private double mDefaultBaseX;
        private double mDefaultBaseY;
        private string mInstallDir;
        private string mProjectDir;
        /// <summary>
        /// The initial factor is Mm, and the initial mDecPoints is 0, which matches the millimetre
        /// case in SetFactor.
        /// </summary>
        private double mFactor= Mm;
        private string mInterfaceLanguage;
        private bool _SnapState;
        private double mSnapRadius;
        private SnapFlags _SnapFlag = SnapFlags.PlaceHolder;
        private string mAppName = string.Empty;
        private string mFileConfig = string.Empty;
        private string mDialogTitle;
        private AntialiasMode mRtQuality = AntialiasMode.High;
        private string mMeasureUnit;
        private bool mFlgCrossVisible;
        /// <summary>
        /// A capacity of 4 matches the limit that SetLastFiles enforces.
        /// </summary>
        private List<string> mLastFiles = new List<string>(4);
        private string mVideoFile;
        private string mVideoPath = "Tutorial";
        private string mHelpFile;
        private int mDecPoints;
        #endregion
    }
}
