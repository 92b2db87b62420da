/*
 * Builds the first five Table elements of the sectional tables document for the HEA, HEB, HEM, 1/2
 * IPE and 1/2 IPEo series. Each method creates a detached Table element, sets its series attribute
 * to a fixed key and its title attribute to a resource string, and appends Row elements through
 * AddRow. Only then is the table appended under parentNode. Build must have set document and
 * parentNode beforehand, and it calls these methods in the order their tables appear under the
 * root.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using FenviVan.MelvaTix;

namespace SectionalXml
{
    internal partial class SectionalTableBuilder
    {
        /// <summary>
        /// Build calls this first, so the HEA table becomes the first child of the SectionalTables
        /// root; it gets 24 rows.
        /// </summary>
        private void AddSectionalTableHEA()
        {
            // The table is filled while still detached and joins the tree only at the final
            // AppendChild, so parentNode never holds a half-built table.
            XmlNode tableNode = document.CreateElement("Table");
            AddAttribute(tableNode, "series", "HEA");
            // The title is read from resources each time Build runs, so it follows the current
            // language; the series value stays the same in every language and is the key to match
            // tables by.
            AddAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_HEA"));
            // AddRow appends each row after the previous one, so the order of these calls is the
            // row order inside the table.
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            // Appending here instead of at creation means the table's position under the root is
            // set by when Build calls this method.
            parentNode.AppendChild(tableNode);
        }

        /// <summary>
        /// Same layout as the HEA table: series "HEB", its own title key and 24 rows, appended
        /// second.
        /// </summary>
        private void AddSectionalTableHEB()
        {
            XmlNode tableNode = document.CreateElement("Table");
            AddAttribute(tableNode, "series", "HEB");
            AddAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_HEB"));
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        /// <summary>
        /// Same layout again for "HEM", with 24 rows, appended third.
        /// </summary>
        private void AddSectionalTableHEM()
        {
            XmlNode tableNode = document.CreateElement("Table");
            AddAttribute(tableNode, "series", "HEM");
            AddAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_HEM"));
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        /// <summary>
        /// The series "1/2 IPE" contains a slash and a space, which is allowed because it is an
        /// attribute value, not an element name; this table has 15 rows.
        /// </summary>
        private void AddSectionalTableHalfIPE()
        {
            XmlNode tableNode = document.CreateElement("Table");
            AddAttribute(tableNode, "series", "1/2 IPE");
            AddAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_halfIPE"));
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            parentNode.AppendChild(tableNode);
        }

        /// <summary>
        /// The "1/2 IPEo" table has 14 rows, one fewer than the 1/2 IPE table, and is the last
        /// table this file adds.
        /// </summary>
        private void AddSectionalTableHalfIPEo()
        {
            XmlNode tableNode = document.CreateElement("Table");
            AddAttribute(tableNode, "series", "1/2 IPEo");
            AddAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_halfIPEo"));
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            AddRow(tableNode, "");
            parentNode.AppendChild(tableNode);
        }
    }
}
