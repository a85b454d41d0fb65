/*
 * Table privilege type for this provider that adds nothing to its base, only handing it the
 * connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class PrivilegeLUW : VSPrivilegeDB2
	{
		#region Constructors
		public PrivilegeLUW(VSConnection vsConnection) : base(vsConnection)
		{			
		}
		#endregion	//constructors
	}
}
