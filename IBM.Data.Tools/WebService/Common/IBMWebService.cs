/*
 * Holds a VSConnection and exposes three virtual web-service operations that each return false in
 * this class, so any real result comes from an override.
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
	public class IBMWebService
	{
		private VSConnection vsConnInst;

		public VSConnection VsConnInst
		{ 
			get{ return vsConnInst; }
			set{ vsConnInst = value; }
		}

		//instantiate our VSConnection instances
		public IBMWebService(VSConnection vsConn)
		{
			vsConnInst = vsConn;
		}

		/// <summary>
		/// Being private, this constructor keeps outside code from building an instance without
		/// passing a connection argument.
		/// </summary>
		private IBMWebService()
		{
		}

		public virtual bool DeployIBMWebService(string schemaName, string objectName, DbCommand cmd)
		{
			return false;
		}

		public virtual bool ReplaceIBMWebService(string wsName)
		{
			return false;
		}

		public virtual bool DeleteIBMWebService(string wsName)
		{
			return false;
		}
	}
}
