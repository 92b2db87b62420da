/*
 * Builds one "Table" XML element for the kHQ series, gives it a title fetched by resource key,
 * fills it with 89 AddRow calls that each pass an empty string, and only then appends it under
 * parentNode. Every node comes from the shared document field, so document must be the owner of
 * parentNode, and both fields must be set before AddKhqTable runs.
 */
using System.Xml;
using FenviVan.MelvaTix;

namespace SectionalXml
{
	internal partial class SectionalTableBuilder
	{
		/// <summary>
		/// Creates every node this method builds; AppendChild throws ArgumentException if
		/// parentNode belongs to a different XmlDocument.
		/// </summary>
		private XmlDocument document;
		/// <summary>
		/// Receives the finished table as its last child; a null value makes the final append throw
		/// NullReferenceException.
		/// </summary>
		private XmlNode parentNode;
		
		private void AddKhqTable()
		{
			// CreateElement returns a detached node, so nothing appears in the tree until the
			// final AppendChild.
			XmlNode xmlNode = this.document.CreateElement("Table");
			this.AddAttribute(xmlNode, "series", "kHQ");
			this.AddAttribute(xmlNode, "title", ResourceHelper.GetString("strSectional_kHQ"));
			// All 89 calls pass "", so rows differ only by position; adding or removing a call
			// shifts the index of every later row.
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			this.AddRow(xmlNode, "");
			// Appending last means parentNode never holds a half-built table if an earlier call
			// throws.
			this.parentNode.AppendChild(xmlNode);
		}
	}
}
