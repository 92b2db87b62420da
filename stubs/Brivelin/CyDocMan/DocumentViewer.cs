// Plain stand-in for the Brivelin.CyDocMan document viewer control (not rebuilt): an empty pane.
// Written for this project from the callers in Brivelin.CyApp.
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyDocMan
{
    /// <summary>
    /// The document manager's viewer pane; it shows nothing.
    /// </summary>
    public class DocumentViewer : UserControl, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
