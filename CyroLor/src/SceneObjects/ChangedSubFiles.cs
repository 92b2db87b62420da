using System.Collections.Generic;
using CyroLor;
using CyroLor.SceneObjects;

namespace CyroLor.SceneObjects
{
    /// <summary>
    /// Datum zum Speichern der "Teil" Dateien eines Gerätes die ausgetauscht wurden.
    /// </summary>
    public class ChangedSubFiles
    {
        #region Member
        /// <summary>
        /// Vollständiger Pfad der Datei.
        /// </summary>
        private readonly string m_fullPath;

        /// <summary>
        /// Relativer Pfad der Datei.
        /// </summary>
        private readonly string m_relativePath;

        /// <summary>
        /// Liste der Indexe (vgl SceneObject.SubSceneNodeNames) der geänderten Teile eines Gerätes.
        /// </summary>
        private readonly System.Collections.Generic.List<int> m_sub;
        #endregion Member

        #region Constructors ################################################
        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        /// <param name="fullPath">Vollständiger Pfad der Datei</param>
        /// <param name="relativePath">Relativer Pfad der Datei</param>
        /// <param name="sub">Indexe der geänderten Teile</param>
        public ChangedSubFiles(string fullPath, string relativePath, System.Collections.Generic.List<int> sub)
        {
            m_fullPath = fullPath;
            m_sub = sub;
            m_relativePath = relativePath;
        }

        #endregion Constructors #############################################

        #region Properties
        /// <summary>
        /// Liste der Indexe (vgl SceneObject.SubSceneNodeNames) der geänderten Teile eines Gerätes.
        /// </summary>
        public System.Collections.Generic.List<int> Sub
        {
            get
            {
                // The indexes point into SceneObject.SubSceneNodeNames of the device whose part
                // files were exchanged.
                return m_sub;
            }
        }

        public string RelativePath
        {
            get
            {
                return m_relativePath;
            }
        }

        public string FullPath
        {
            get
            {
                return m_fullPath;
            }
        }
        #endregion Properties
    }
}
