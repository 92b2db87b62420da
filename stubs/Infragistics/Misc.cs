// Working replacement for Infragistics.Win.Misc (UltraGroupBox), written on plain WinForms for this
// project; not the vendor's code.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle
    {
        Default,
        Rounded4
    }

    /// <summary>A plain GroupBox; the border style is kept only.</summary>
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public GroupBoxBorderStyle BorderStyle { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
