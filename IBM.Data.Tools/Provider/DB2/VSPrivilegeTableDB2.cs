using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSPrivilegeTableDB2.
	/// </summary>
	public class VSPrivilegeTableDB2 : VSPrivilegeDB2
	{
		/// <summary>
		/// Constructor for VSPrivilegeTableDB2.
		/// </summary>
		public VSPrivilegeTableDB2(VSConnection vsConnection) : base(vsConnection)
		{
		}
	}
}
