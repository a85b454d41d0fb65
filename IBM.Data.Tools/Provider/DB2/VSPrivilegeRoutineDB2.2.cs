/*
 * Routine privilege class that only passes the connection on to VSPrivilegeDB2.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	public class VSPrivilegeRoutineDB2	: VSPrivilegeDB2
	{
		public VSPrivilegeRoutineDB2(VSConnection vsConnection) : base(vsConnection)
		{
		}
	}
}
