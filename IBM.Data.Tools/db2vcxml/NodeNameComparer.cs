/*
 * Orders NamedXmlNode objects by name with culture-sensitive string.CompareTo; any other argument
 * type throws InvalidCastException.
 */
using System;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Orders named XML nodes by their names
	/// </summary>
	public class NodeNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((NamedXmlNode)x).getName().CompareTo(((NamedXmlNode)y).getName());
		}
	}
}
