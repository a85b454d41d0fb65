/*
 * A base Windows form that holds a connection and a data table for running a routine. The
 * two-argument constructor requires both, and the parameterless one leaves them null. Both
 * parameter accessors throw NotImplementedException unless a derived form overrides them.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.Common
{
	public class VSRunRoutineUI : System.Windows.Forms.Form
	{
		
		private VSConnection vsConnectionInst = null;
		private System.Data.DataTable dataTableInst = null;
		
		public VSRunRoutineUI() 
		{
		}
		public VSConnection VsConnectionInst 
		{
			get {return this.vsConnectionInst;}
			set {vsConnectionInst = value;}
		}
		public System.Data.DataTable DataTableInst 
		{
			get {return this.dataTableInst;}
			set {dataTableInst = value;}
		}
		public VSRunRoutineUI(VSConnection vsConn, System.Data.DataTable dt)
		{
			if (vsConn == null || dt == null)
			{
				throw new System.ArgumentException("VSRunRoutineUIDefault");
			}
			this.VsConnectionInst = vsConn;
			this.dataTableInst = dt;
		}
		
		public virtual string GetParamsXml()
		{
			throw new System.NotImplementedException();
		}	

		public virtual rtnParamDataSet GetParamsDataSet()
		{
			throw new System.NotImplementedException();
		}
	}
}
