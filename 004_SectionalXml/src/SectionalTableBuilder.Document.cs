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
            BuildTableElement();
            BuildTable();

            return document;
        }

        private XmlDocument aso
        {
            get { return document; }
        }

        private XmlNode asp
        {
            get { return parentNode; }
        }

        // Sets an attribute of a table element.
        private void asu(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }

        private void AddAttribute(XmlNode node, string name, string value)
        {
            asu(node, name, value);
        }

        private void SetAttrTable(XmlNode node, string name, string value)
        {
            asu(node, name, value);
        }

        private void AppendAttribute(XmlNode node, string name, string value)
        {
            asu(node, name, value);
        }

        // Appends one row of section data to a table element.
        private void ast(XmlNode node, string data)
        {
            XmlElement row = document.CreateElement("Row");
            row.InnerText = data;
            node.AppendChild(row);
        }

        private void AddRow(XmlNode node, string data)
        {
            ast(node, data);
        }

        private void SetAttr(XmlNode node, string data)
        {
            ast(node, data);
        }

        private void AppendColumn(XmlNode node, string data)
        {
            ast(node, data);
        }
    }
}
