using System.Data;
using System.Windows.Forms;
using System.Xml;
using FenviVan.MelvaTix;

namespace SectionalXml
{
    internal partial class SectionalTableBuilder
    {
        private void AddSectionalTableHEA()
        {
            XmlNode tableNode = document.CreateElement("Table");
            asu(tableNode, "series", "HEA");
            asu(tableNode, "title", ResourceHelper.GetString("strSectional_HEA"));
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        private void AddSectionalTableHEB()
        {
            XmlNode tableNode = document.CreateElement("Table");
            asu(tableNode, "series", "HEB");
            asu(tableNode, "title", ResourceHelper.GetString("strSectional_HEB"));
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        private void AddSectionalTableHEM()
        {
            XmlNode tableNode = document.CreateElement("Table");
            asu(tableNode, "series", "HEM");
            asu(tableNode, "title", ResourceHelper.GetString("strSectional_HEM"));
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        private void AddSectionalTableHalfIPE()
        {
            XmlNode tableNode = document.CreateElement("Table");
            asu(tableNode, "series", "1/2 IPE");
            asu(tableNode, "title", ResourceHelper.GetString("strSectional_halfIPE"));
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        private void AddSectionalTableHalfIPEo()
        {
            XmlNode tableNode = document.CreateElement("Table");
            asu(tableNode, "series", "1/2 IPEo");
            asu(tableNode, "title", ResourceHelper.GetString("strSectional_halfIPEo"));
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            ast(tableNode, "");
            parentNode.AppendChild(tableNode);
        }
    }
}
