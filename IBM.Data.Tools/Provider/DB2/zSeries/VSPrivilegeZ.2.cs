/*
 * Privilege provider for the mainframe variant; it only passes the connection to VSPrivilegeDB2
 * and adds nothing.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Summary description for VSPrivilegeZ.
	/// </summary>
	public class VSPrivilegeZ: VSPrivilegeDB2
	{
		public VSPrivilegeZ(VSConnection vsConnection):base(vsConnection)
		{
		}
	}
}
