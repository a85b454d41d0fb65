/*
 * Holds a VSConnection and two virtual deploy operations, each returning false here; unlike
 * IBMWebService it also has a public parameterless constructor.
 */
using System.Windows.Forms;
using System.Data.Common;

using IBM.Data.Tools.Common;
using IBM.Data.Tools.Common.EventArgs;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.WebService.Common
{
	//Our WebService Methods class
	public class MSWebService
	{
		private VSConnection vsConnInst;

		public VSConnection VsConnInst
		{ 
			get{ return vsConnInst; }
			set{ vsConnInst = value; }
		}

		//instantiate our VSConnection instances
		public MSWebService(VSConnection vsConn)
		{
			vsConnInst = vsConn;
		}

		/// <summary>
		/// Leaves vsConnInst null until VsConnInst is set, so code reading the connection must
		/// allow for null.
		/// </summary>
		public MSWebService()
		{
		}

		public virtual bool DeployMSWebService(string schemaName, string objectName, DbCommand cmd)
		{
			return false;
		}

		public virtual bool DeployXSRWebService(string schemaName, string objectName, DbCommand cmd, string xsrSchema, string xsrName)
		{
			return false;
		}
	}

}
