/*
 * Keeps a small XML settings file whose root element holds named children, some grouped one level
 * deeper. The constructor opens or creates the file and sets the root that every later call uses.
 * Each change saves the whole document back to the same path at once.
 */
using System;
using System.Xml;
using System.IO;
namespace CyroLor
{
	public class SaveSettings
	{
		string m_rootnode;
		string m_settingsfile;
		XmlDocument m_doc;
		XmlNode m_settings;
		/// <summary>
		/// Set when the file cannot be loaded or created, or when its first node is not named
		/// rootNode.
		/// </summary>
		bool m_loadFailed;
		public SaveSettings(string sFile, string rootNode)
		{
			try
			{
				m_settingsfile = sFile;
				m_rootnode = rootNode;
				m_doc = new XmlDocument();
				FileInfo fi = new FileInfo(sFile);
				if ( fi.Exists )
				{
					m_doc.Load(sFile);
					m_settings = m_doc.FirstChild;
					if (rootNode != m_doc.FirstChild.Name )
						m_loadFailed = true;
				}
				else
				{
					// A missing file is written at once, holding only the empty root.
					m_settings = m_doc.CreateElement(rootNode);
					m_doc.AppendChild(m_settings);
					m_doc.Save(sFile);
				}
			}
			catch(System.Exception)
			{
				m_loadFailed = true;
				return;
			}
		}
		/// <summary>
		/// Updates the first direct child with this name, or appends one if none exists, then
		/// saves.
		/// </summary>
		public void AddNode(string nodename, string innerText)
		{
			bool exists = false;
			XmlNode xNode = null;
			for(int i=0; i<m_settings.ChildNodes.Count; ++i)
			{
				if (m_settings.ChildNodes[i].Name == nodename)
				{
					xNode = m_settings.ChildNodes[i];
					exists = true;
					break;
				}
			}
			if( !exists )
			{
				xNode = m_doc.CreateElement(nodename);
				m_settings.AppendChild(xNode);
			}
			xNode.InnerText = innerText;
			m_doc.Save(m_settingsfile);
		}
		/// <summary>
		/// Returns the text of the first direct child named nodename, or null when none matches.
		/// </summary>
		public string GetRootNodeContent(string nodename)
		{
			for(int i=0; i<m_settings.ChildNodes.Count; ++i)
			{
				if (m_settings.ChildNodes[i].Name == nodename)
				{
					return m_settings.ChildNodes[i].InnerText;
				}
			}
			return null;
		}
		public string GetNodeContent(XmlNode node)
		{
			if( node == null )
				return null;
			return node.InnerText;
		}
		public string GetNodeName(XmlNode node)
		{
			if( node == null )
				return null;
			return node.Name;
		}
		/// <summary>
		/// Returns true only when a new entry is added; an overwrite or no change returns false.
		/// For example, ("Recent", "my file", "x", false) with no Recent group saves
		/// &lt;Recent&gt;&lt;my_file&gt;x&lt;/my_file&gt;&lt;/Recent&gt; and returns true.
		/// </summary>
		public bool AddToRoot( string nodename, string name, string innerText, bool overwrite )
		{	 
			name = name.Replace(' ','_');
			// SelectSingleNode takes an XPath relative to the root, so a plain name finds the
			// first child element with that name.
			XmlNode xNode = m_settings.SelectSingleNode(nodename);
			if(xNode == null)
			{
				xNode = m_doc.CreateElement(nodename);
				xNode.AppendChild(CreateNode(name, innerText));
				m_settings.AppendChild(xNode);
				m_doc.Save(m_settingsfile);
				return true;
			}
			else
			{
				XmlNode childNode = xNode.SelectSingleNode(name);
				if( overwrite && childNode != null)
				{
					childNode.InnerText = innerText;
					m_doc.Save(m_settingsfile);
				}
				else if (childNode == null)
				{
					xNode.AppendChild(CreateNode(name, innerText));
					m_doc.Save(m_settingsfile);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns null when either the group or the entry is missing, because the resulting null
		/// dereference is caught.
		/// </summary>
		public string GetSubNode( string nodename, string name )
		{
			XmlNode xNode = m_settings.SelectSingleNode(nodename);
			try
			{
				xNode = xNode.SelectSingleNode(name);
				return xNode.InnerText;
			}
			catch
			{
				return null;
			}
		}
		XmlElement CreateNode(string sNodename, string sInnerText)
		{
			try
			{
				XmlElement el = m_doc.CreateElement(sNodename);
				el.InnerText = sInnerText;
				return el;
			}
			catch
			{
				return null;
			}
		}
		public XmlNode Xroot
		{
			get	{ return m_settings; }
		}
		public bool LoadFailed
		{
			get	{ return m_loadFailed; }
		}
	}
}
