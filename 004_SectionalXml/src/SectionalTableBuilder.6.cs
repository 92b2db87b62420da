using System.Windows.Forms;
using System.Text;
using FenviVan.MelvaTix;
using System.Xml;

namespace SectionalXml
{
    internal partial class SectionalTableBuilder
    {
        private void BuildTable()
        {
            XmlNode table = document.CreateElement("Table");
            asu(table, "series", "wHR");
            asu(table, "title", ResourceHelper.GetString("strSectional_wHR"));

            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");
            ast(table, "");

            parentNode.AppendChild(table);
        }
    }
}
