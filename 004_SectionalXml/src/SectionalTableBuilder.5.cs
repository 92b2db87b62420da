using System.Xml;
using FenviVan.MelvaTix;

namespace SectionalXml
{
	internal partial class SectionalTableBuilder
	{
		private XmlDocument document;
		private XmlNode parentNode;
		
		private void BuildTableElement()
		{
			XmlNode xmlNode = this.document.CreateElement("Table");
			this.AppendAttribute(xmlNode, "series", "kHQ");
			this.AppendAttribute(xmlNode, "title", ResourceHelper.GetString("strSectional_kHQ"));
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.AppendColumn(xmlNode, "");
			this.parentNode.AppendChild(xmlNode);
		}
	}
}
