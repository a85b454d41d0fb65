/*
 * Gives the server its own privilege type, built from a VSConnection that the constructor passes
 * straight to VSPrivilegeDB2.
 */
using System;
using System.Collections;
using System.Data.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.UI.Common;
using IBM.Data.Tools.Provider.Common.UI;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	#region VSPrivilege
	/// <summary>
	/// Declares no fields or overrides, so every call on an instance runs the VSPrivilegeDB2
	/// members.
	/// </summary>
	public class VSPrivilegeI : VSPrivilegeDB2
	{
		#region Constructor
		/// <summary>
		/// No iSeries-specific behaviour; all logic comes from VSPrivilegeDB2.
		/// </summary>
		public VSPrivilegeI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor
	}
	#endregion
}
