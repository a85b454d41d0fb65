using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSPrivilegeViewDB2.
	/// </summary>
	public class VSPrivilegeViewDB2 : VSPrivilegeDB2
	{
		/// <summary>
		/// Constructor for VSPrivilegeViewDB2
		/// </summary>
		public VSPrivilegeViewDB2(VSConnection vsConnection)
			: base(vsConnection)
		{
		}
	}
}
