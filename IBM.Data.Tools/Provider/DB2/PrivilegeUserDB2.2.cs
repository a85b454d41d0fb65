/*
 * Passes the connection to PrivilegeUser and adds no behavior of its own.
 */
using IBM.Data.Tools.Provider.Common;
namespace IBM.Data.Tools.Provider.DB2
{
	public class PrivilegeUserDB2	: PrivilegeUser
	{
		public PrivilegeUserDB2(VSConnection vsConnection) : base(vsConnection)
		{
		}
	}
}
