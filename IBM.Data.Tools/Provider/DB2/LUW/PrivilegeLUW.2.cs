/*
 * Binds the privilege behaviour inherited from VSPrivilegeDB2 to a connection, adding nothing of
 * its own.
 */
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.db2vcxml;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class PrivilegeLUW : VSPrivilegeDB2
	{
		public PrivilegeLUW(VSConnection vsConnection):base(vsConnection){}
	}
}
