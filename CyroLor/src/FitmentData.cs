/*
 * Loads the culture-specific Data.csv from the template folder under InstallDir when constructed.
 * FindData then matches a file's bare name against the first CSV column and passes the matched
 * record to a fitment.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CyroLor.SceneObjects;

namespace CyroLor
{
    public class FitmentData
    {
        private readonly Manager mManager;
        private readonly ArrayList mDataList = new ArrayList();
        private int mDataCount;
        public FitmentData(Manager manager)
        {
            mManager = manager;
            string filename = Path.Combine(manager.Config.InstallDir, ResourceHelper.GetString("strTemplateDir"));
            filename = Path.Combine(filename,Application.CurrentCulture.Name);
            filename = Path.Combine(filename, "Data.csv");
            mDataCount = Globals.LoadFile(filename, mDataList);
        }


        /// <summary>
        /// The match ignores case and the first match wins. A copy of the record gets the file
        /// path, minus Paths[0], in its first column, so the loaded list stays unchanged. For
        /// example, "C:\Cat\Chairs\a.obj" with Paths[0] "C:\Cat\" matches "a.obj" and stores
        /// "Chairs\a.obj".
        /// </summary>
        public void FindData(string file, SceneFitment fitment)
        {
            if (file == null)
                return;

            string[] split=file.Split('\\', '/');
            string rpl =file.Replace(mManager.Paths[0], "");
            string PureFilename = split[split.Length - 1];
            for (int i = 0; i < mDataCount; i++)
            {
                string[] sa = (string[]) mDataList[i];
                if (sa[0].ToLower() == PureFilename.ToLower())
                {
                    string[] sb =(string[]) sa.Clone();
                    sb[0] = rpl;
                    fitment.SetCSVData(sb, file);
                    break;
                }
            }
            return;
        }
    }
}
