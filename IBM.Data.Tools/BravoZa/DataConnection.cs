/*
 * Connection-level Core node whose DataConnectionXMLNode holds the connection's XML; ColumnsCore
 * reads the DBPLATFORMNAME attribute from it to detect the AS400 and OS390 platforms.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.Provider.Common;
[assembly: CLSCompliant(true)]

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// DataConnection Object
	/// </summary>
	[Guid("BEF2CDB7-F0DD-4064-BDFD-42A54F3C5515")]
	public class DataConnection : Core
	{
		public XmlNode DataConnectionXMLNode;
		public DataConnection()
			: base()
		{ 
		}
	}
}
