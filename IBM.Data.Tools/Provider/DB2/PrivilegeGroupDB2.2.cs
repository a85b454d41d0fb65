/*
 * Passes the connection to PrivilegeGroup and adds no behavior of its own.
 */
using IBM.Data.Tools.Provider.Common;
namespace IBM.Data.Tools.Provider.DB2
{
	public class PrivilegeGroupDB2	: PrivilegeGroup
	{
		public PrivilegeGroupDB2(VSConnection vsConnection) : base(vsConnection)
		{
		}
	}
}
