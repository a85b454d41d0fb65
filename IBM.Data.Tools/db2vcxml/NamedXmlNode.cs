/*
 * Pairs an XmlNode with a separately stored name; both are settable. getName returns the same
 * field as Name, and NodeNameComparer reads it when sorting.
 */
using System.Xml;

using System.Security.Cryptography;
using System.Security.Principal;
using Microsoft.Win32;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// The class that stores name of an XmlNode
	/// </summary>
	public class NamedXmlNode
	{
		XmlNode m_xmlNode;
		string m_name;

		public NamedXmlNode(XmlNode node,string name)
		{
			m_xmlNode= node;
			m_name = name;
		}

		public XmlNode Node
		{
			get
			{
				return m_xmlNode;
			}
			set
			{
				m_xmlNode = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}
		
		public string getName()
		{
			return(m_name);
		}		
	}
}
