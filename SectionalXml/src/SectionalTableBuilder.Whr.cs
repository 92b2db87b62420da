/*
 * Builds the "wHR" series table as an XML element and attaches it to the shared output tree. The
 * method draws on the partial class's shared document and parentNode fields and on its
 * AddAttribute and AddRow helpers. The table is fully built before it is attached, so it enters
 * parentNode already complete.
 */
using System.Windows.Forms;
using System.Text;
using FenviVan.MelvaTix;
using System.Xml;

namespace SectionalXml
{
    internal partial class SectionalTableBuilder
    {
        /// <summary>
        /// Each call creates and appends a new Table element, so calling it twice leaves two wHR
        /// tables under parentNode.
        /// </summary>
        private void AddWhrTable()
        {
            // The element is created through the shared document field, which ties it to that
            // document; XmlNode.AppendChild throws ArgumentException if parentNode belongs to a
            // different XmlDocument.
            XmlNode table = document.CreateElement("Table");
            AddAttribute(table, "series", "wHR");
            // The title text comes from the localized resource key "strSectional_wHR" instead of a
            // fixed literal, so it follows the resource lookup.
            AddAttribute(table, "title", ResourceHelper.GetString("strSectional_wHR"));

            // These 94 calls, from here through the last AddRow, each pass the table and an empty
            // string. Whatever AddRow builds follows this call order, so inserting or removing a
            // call shifts every later row by one.
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");

            // Attaching comes last, so the table appears under parentNode only after its
            // attributes and all 94 rows have been added.
            parentNode.AppendChild(table);
        }
    }
}
