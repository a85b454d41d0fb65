using System;
using System.Text;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSPrimaryKeyDB2.
	/// </summary>
	public class VSPrimaryKeyDB2 : VSPrimaryKey
	{
		string StatementSeparator = Core.StatementSeparator;
		public VSPrimaryKeyDB2(VSConnection vsConnection) : base(vsConnection)
		{
			
		}

		#region Overrides
		
		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new PrimaryKeyPropertiesDB2();
		}
		
		/// <summary>
		/// The table's primary key is dropped without a name, so the key object is not read.
		/// </summary>
		public override string GetDropDDL(IPrimaryKey obj)
		{			
			string strRetVal = "";			

			strRetVal = "DROP PRIMARY KEY";
			
			return strRetVal;
		}

		public override string GetDropSource(IPrimaryKey dbObject)
		{
			// DB2 400 needs '@' as delimeter.
			string statementSeparator;
			if (! UserSettingsUtil.getStatementSeparator(out statementSeparator))
				{
				statementSeparator = "@";
			}
			return "-- " + GetDropDDL(dbObject) + "\r\n" +
				statementSeparator + "\r\n";
		}

		public override string GetCreateDDL(IPrimaryKey dbObject)
		{			
			string strRetVal = "";			
			if(dbObject as PrimaryKey != null)
			{
				strRetVal	=	GetPKCodeGen((PrimaryKey)dbObject);
			}
			return strRetVal;
		}

		/// <summary>
		/// Builds "CONSTRAINT name PRIMARY KEY (cols)" for use after ADD. Validation errors are
		/// thrown only after tracing, together with the generated text.
		/// </summary>
		private string GetPKCodeGen(PrimaryKey pk)
		{
			string strPKCodeGen		= "";
			string strPKCols		= "";
			string strError			= "";
			string tmpConstName;

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
				VsaiDB2Trace.FncEntry(59);

				if(pk == null)
					return null;

				if (StringUtil.bIsStringValid(pk.Name) == false)
				{
					strError += CNLS.loadString("USER_ERROR_PKEY_NO_NAME") + "\r\n";		
					pk.Name = "";
				}

				if(pk.ListOfColumns == null || pk.ListOfColumns.Count <= 0)
				{
					strError += CNLS.loadString("USER_ERROR_PKEY_NO_COLUMNS") + "\r\n";
				}

				strPKCols = pk.GetString();
				
				tmpConstName = pk.Name;
			
				strPKCodeGen  = "\r\n\tCONSTRAINT " + tmpConstName + " PRIMARY KEY (" + strPKCols + ")";

			}
			catch(Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(59, 1, sourceException.Message);
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, strPKCodeGen);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			VsaiDB2Trace.FncData(59, 2, strPKCodeGen);
			VsaiDB2Trace.FncRetcode(59, 0);
			
			if(strError != null && strError.Length != 0)
				throw new VSCreateDDLException(strError, strPKCodeGen);

			return strPKCodeGen;
		}

		public override string GetAlterDDL(IPrimaryKey oldObj, IPrimaryKey newObj)
		{
			string strRetVal = "";			

			PrimaryKey oldPKObject = oldObj as PrimaryKey;
			PrimaryKey newPKObject = newObj as PrimaryKey;

			// Two nulls mean there is nothing to generate. When only one side exists, only the
			// drop or only the add is emitted.
			if (oldPKObject == null && newPKObject == null)
				return strRetVal;

			string retSql = constructAlterPKeySql(oldPKObject, newPKObject);
			if (retSql != null && retSql.Length > 0)
				strRetVal = retSql;

			if (strRetVal != null && strRetVal.Length > 0)
				strRetVal += "\r\n";			// add a blank line following the entire SQL - WI 114054

			return strRetVal;

		}

		/// <summary>
		/// No comparison is made: whenever both keys exist, the old key is dropped and the new one
		/// is added, even if nothing changed.
		/// </summary>
		private string constructAlterPKeySql(PrimaryKey oldPK, PrimaryKey newPK)
		{
			string retSql = null;
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			VsaiDB2Trace.FncEntry(60);

			if( oldPK != null )
			{
				retSql += GetDropDDL(oldPK);
				retSql += "\r\n";
			}
			if( newPK != null )
			{
				retSql += " ADD " + GetCreateDDL(newPK);					
				retSql += "\r\n";
			}
			
			VsaiDB2Trace.FncData(60, 1, retSql);
			VsaiDB2Trace.FncRetcode(60, 0);
			return retSql;
		}	
		
		#endregion
	}
}
