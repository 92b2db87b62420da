// Plain stand-in for the Brivelin.CyCatalog catalog control (not rebuilt): keeps the catalog's
// folders and lists them. Written for this project from the callers in Brivelin.CyApp.
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyCatalog
{
    /// <summary>
    /// The catalog of objects, textures, materials, 2D graphics and AEC content: a list of its
    /// folders.
    /// </summary>
    public class Catalog : UserControl, ISupportInitialize
    {
        private readonly ListBox folders = new ListBox();
        private string rootDirectory;
        private string objectsDirectory;
        private string texturesDirectory;
        private string materialsDirectory;
        private string graphics2DDirectory;
        private string aecDirectory;

        public Catalog()
        {
            folders.Dock = DockStyle.Fill;
            folders.IntegralHeight = false;
            Controls.Add(folders);
        }

        public string RootDirectory
        {
            get { return rootDirectory; }
            set { rootDirectory = value; ShowFolders(); }
        }

        public string ObjectsDirectory
        {
            get { return objectsDirectory; }
            set { objectsDirectory = value; ShowFolders(); }
        }

        public string TexturesDirectory
        {
            get { return texturesDirectory; }
            set { texturesDirectory = value; ShowFolders(); }
        }

        public string MaterialsDirectory
        {
            get { return materialsDirectory; }
            set { materialsDirectory = value; ShowFolders(); }
        }

        public string Graphics2DDirectory
        {
            get { return graphics2DDirectory; }
            set { graphics2DDirectory = value; ShowFolders(); }
        }

        public string AECDirectory
        {
            get { return aecDirectory; }
            set { aecDirectory = value; ShowFolders(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void ShowFolders()
        {
            folders.Items.Clear();
            folders.Items.Add("Catalog: " + rootDirectory);
            folders.Items.Add("Objects: " + objectsDirectory);
            folders.Items.Add("Textures: " + texturesDirectory);
            folders.Items.Add("Materials: " + materialsDirectory);
            folders.Items.Add("2D graphics: " + graphics2DDirectory);
            folders.Items.Add("AEC: " + aecDirectory);
        }
    }
}
