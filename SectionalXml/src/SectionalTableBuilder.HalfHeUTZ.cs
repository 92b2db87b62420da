/*
 * Six methods each build one "Table" element on the shared document field. Each tags it with a
 * fixed series literal and a title looked up by resource key, gives it a fixed number of rows
 * through AddRow, and then attaches it to the shared parentNode field. AppendChild adds at the end
 * of the child list, so the order in which these methods are called sets the order of the tables
 * under parentNode.
 */
using System.Text; 
using System.Xml; 
namespace SectionalXml 
{ 
internal partial class SectionalTableBuilder 
{
// HALF HEA
// -----------------------------------------------
private void AppendHalfHeaTable()
{
// CreateElement returns a node outside the tree, so the attribute and row calls below fill it
// before it joins parentNode.
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "1/2 HEA");
// Only the title comes from the resource lookup; the series value above is a literal and never
// changes.
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEA"));
// Twenty identical AddRow calls follow, and the HEB and HEM tables use the same count.
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
// Appending last hands parentNode a table whose attributes and rows are already in place.
parentNode.AppendChild(tabla1);
}


// HALF HEB
// -----------------------------------------------
private void AppendHalfHebTable()
{
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "1/2 HEB");
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEB"));
// The layout matches the HEA table and differs only in the series literal and the resource key.
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
parentNode.AppendChild(tabla1);
}


// HALF HEM
// -----------------------------------------------
private void AppendHalfHemTable()
{
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "1/2 HEM");
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEM"));
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
parentNode.AppendChild(tabla1);
}


// CHANNELS U
// -----------------------------------------------
private void AppendUTable()
{
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "U");
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_U"));
// There are twenty-four rows here, the most of any table built in these methods.
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
parentNode.AppendChild(tabla1);
}


// T SECTIONS
// -----------------------------------------------
private void AppendTTable()
{
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "T");
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_T"));
// There are ten rows here.
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
parentNode.AppendChild(tabla1);
}

  
// Z SECTIONS
// -----------------------------------------------
private void AppendZTable()
{
XmlNode tabla1 = document.CreateElement("Table");
AddAttribute(tabla1, "series", "Z");
AddAttribute(tabla1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_Z"));
// There are nine rows here, the fewest of the six tables.
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
AddRow(tabla1, "");
// Nothing checks whether parentNode already holds a table with this series, so calling the method
// twice appends two Z tables.
parentNode.AppendChild(tabla1);
}
}
}
