using System.Runtime.CompilerServices;
using System.Xml;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Example")]

namespace SectionalXml
{
    internal partial class SectionalTableBuilder
    {
        /// <summary>
        /// Builds the whole sectional tables document: its root element holds one Table element per
        /// series.
        /// </summary>
        internal XmlDocument Build()
        {
            document = new XmlDocument();
            parentNode = document.AppendChild(document.CreateElement("SectionalTables"));

            AddSectionalTableHEA();
            AddSectionalTableHEB();
            AddSectionalTableHEM();
            AddSectionalTableHalfIPE();
            AddSectionalTableHalfIPEo();
            AppendHalfHeaTable();
            AppendHalfHebTable();
            AppendHalfHemTable();
            AppendUTable();
            AppendTTable();
            AppendZTable();
            BuildGlTable();
            BuildUglTable();
            AddHkTable();
            AddWhqTable();
            AddKhqTable();
            AddWhrTable();

            return document;
        }

        // Sets an attribute of a table element.
        private void AddAttribute(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }

        // Appends one row of section data to a table element.
        private void AddRow(XmlNode node, string data)
        {
            XmlElement row = document.CreateElement("Row");
            row.InnerText = data;
            node.AppendChild(row);
        }
    }
}
