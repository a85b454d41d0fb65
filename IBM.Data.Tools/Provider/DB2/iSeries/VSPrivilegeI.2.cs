/*
 * Adapts the DB2 privilege user and group classes for iSeries connections: each subclass passes
 * its VSConnection to the DB2 base constructor and overrides GetDbObject to return null.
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

	#region PrivilegeUser
	public class PrivilegeUserI : PrivilegeUserDB2
	{
		#region Constructor
		public PrivilegeUserI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetDbObject
		/// <summary>
		/// No VSCommand is built for an iSeries user, so callers receive null here.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			return null;
		}
		#endregion GetDbObject
	}
	#endregion PrivilegeUser

	#region PrivilegeGroup
	public class PrivilegeGroupI : PrivilegeGroupDB2
	{
		#region Constructor
		public PrivilegeGroupI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor
		#region GetDbObject
		/// <summary>
		/// As with users, no VSCommand is built for an iSeries group.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			return null;
		}
		#endregion GetDbObject
	}
	#endregion PrivilegeGroup


}
