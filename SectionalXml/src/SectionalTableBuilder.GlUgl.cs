/*
 * Builds the two sectional tables, series GL and series UGL, as XML "Table" elements. Each method
 * works through the same steps: create the element from the shared document field, set its series
 * and title attributes, call AddRow forty-four times, then append the finished element to the
 * shared parentNode field. Both fields must be set before either method runs.
 */
using System.Data;
using System.Xml;
using System.Windows.Forms;
using FenviVan.MelvaTix;

namespace SectionalXml
{
	/// <summary>
	/// Tablas Seccionales
	/// </summary>
	internal partial class SectionalTableBuilder
	{
		//-------------------------------------------------------------------------
		//	1.0		Series GL
		//-------------------------------------------------------------------------
		private void BuildGlTable()
		{
			// The element must come from the same document that owns parentNode, because
			// XmlNode.AppendChild throws on a node created by a different document.
			System.Xml.XmlNode dTable = document.CreateElement("Table");

			AddAttribute(dTable, "series"	, "GL");
			// The title text is looked up by resource key, while the series value "GL" is a fixed
			// literal.
			AddAttribute(dTable, "title"	, ResourceHelper.GetString("strSectional_GL"));					// Tablas Seccionales de la Serie GL

			// Forty-four AddRow calls follow, each with the same argument.
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			// Appending comes last, so parentNode receives the table only once its attributes and
			// rows are in place.
			parentNode.AppendChild(dTable);
		}
		//-------------------------------------------------------------------------
		//	2.0		Series UGL
		//-------------------------------------------------------------------------
		private void BuildUglTable()
		{
			// The steps match BuildGlTable; only the series value and the title resource key
			// differ.
			System.Xml.XmlNode dTable = document.CreateElement("Table");

			AddAttribute(dTable, "series"	, "UGL");
			AddAttribute(dTable, "title"	, ResourceHelper.GetString("strSectional_UGL"));	// Tablas Seccionales de la Serie UGL
			// Forty-four AddRow calls again, the same count as the GL table.
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			AddRow(dTable, "");
			// As with GL, the table is attached to parentNode only after it is complete.
			parentNode.AppendChild(dTable);
		}
	}
}
