using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for ForeignKeysI.
	/// </summary>
	public class ForeignKeyI : VSForeignKeyDB2
	{
		public ForeignKeyI(VSConnection vsConnection) : base(vsConnection)
		{
			// Names for this server may be at most 128 characters.
			UIMaxLength = 128;
		}

		#region Overrides
		
		/// <summary>
		/// Get constraints details for the specified table
		/// </summary>
		/// <returns>Returns the sql command to get the details</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if(schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSISERIES).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(507, 1, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}

			string aFilter;

			// Single quotes are doubled so the names fit inside SQL string literals.
			aFilter = " where FKTABLE_SCHEM='" + schemaName.Replace("'", "''") + "' and FKTABLE_NAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return base.GetSQLCommand(getSQLDetails(aFilter));
		}

		private string getSQLDetails(string aFilter)
		{
			string selectFrom = "SELECT FK_NAME AS CONSTNAME, "
				+ "FKTABLE_SCHEM AS TABSCHEMA, "
				+ "FKTABLE_NAME AS TABNAME, "
				+ " PKTABLE_SCHEM AS REFTABSCHEMA, "
				+ "PKTABLE_NAME AS REFTABNAME, "
				+ " DELETE_RULE, UPDATE_RULE, "
				+ " FKCOLUMN_NAME, PKCOLUMN_NAME, "
				+ " KEY_SEQ AS FKCOLSEQ, KEY_SEQ AS PKCOLSEQ "
				+ "FROM SYSIBM.SQLFOREIGNKEYS ";

			// Sorting by KEY_SEQ keeps the columns of each constraint in key order. KEY_SEQ is
			// selected twice because the foreign-key and referenced-key positions are the same.
			string orderBy = " ORDER BY FKTABLE_SCHEM, FKTABLE_NAME, FK_NAME, KEY_SEQ";

			return selectFrom + aFilter + orderBy;
		}

		/// <summary>
		/// Maps the numeric catalog rule to its keyword. Empty, unknown or non-numeric input yields
		/// "", and in that case no ON DELETE clause is generated.
		/// </summary>
		public override string ConvertOnDeleteRuleToString(string catalogStr)
		{
			string toStr = "";
			int	   onDelete;

			try
			{
				if (catalogStr == null || catalogStr.Trim().Length == 0)
					return toStr;

				onDelete = Convert.ToInt32(catalogStr);
				switch (onDelete)
				{
					case 0 :
						toStr = "CASCADE";
						break;
					case 1 :
						toStr = "RESTRICT";
						break;
					case 2 :
						toStr = "SET NULL";
						break;
					case 3 :
						toStr = "NO ACTION";
						break;
					case 4 :
						toStr = "SET DEFAULT";
						break;
					default :
						toStr = "";
						break;
				}
			}
			catch (Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, "Error converting onDelete to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(506, 1, sourceException.Message);
			}

			return toStr;
		}

		public override string ConvertOnUpdateRuleToString(string catalogStr)
		{
			string toStr = "";
			int	   onUpdate;

			try
			{
				if (catalogStr == null || catalogStr.Trim().Length == 0)
					return toStr;

				// Only 3 and 1 map to keywords; all other codes give "" and suppress the ON UPDATE
				// clause.
				onUpdate = Convert.ToInt32(catalogStr);
				switch (onUpdate)
				{
					// SQLNOACTION
					case 3 :
						toStr = "NO ACTION";
						break;
					case 1 :
						toStr = "RESTRICT";
						break;
					default :
						toStr = "";
						break;
				}
			}
			catch (Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, "Error converting onUpdate to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(505, 1, sourceException.Message);
			}

			return toStr;
		}

		public override string GetCreateDDL(IForeignKey dbObject)
		{			
			string strRetVal = "";			
			if(dbObject as ForeignKey != null)
			{
				strRetVal	=	GetFKCodeGen((ForeignKey)dbObject);
			}
			return strRetVal;
		}

		/// <summary>
		/// Same as the base generator except that the constraint name is qualified with the parent
		/// table's schema when there is one. This method hides the base method rather than
		/// overriding it, so it is reached through the GetCreateDDL override above.
		/// </summary>
		public string GetFKCodeGen(ForeignKey fk)
		{
			string strFKCols		= null;
			string strFKCodeGen		= null;
			string strError			= "";
			string tmpConstName;

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
				VsaiDB2Trace.FncEntry(504);

				if(fk == null)
					return null;

				if (StringUtil.bIsStringValid(fk.Name) == false)
				{
					strError += IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_FKEY_NO_NAME") + "\r\n";		
					fk.Name = "";
				}

				if(fk.ListOfColumns == null || fk.ListOfColumns.Count <= 0)
				{
					strError += CNLS.loadString("USER_ERROR_FKEY_NO_COLUMNS") + "\r\n";
				}

				strFKCols = fk.GetColumnsString();
				if(strFKCols == null || strFKCols.Length == 0)
					strFKCols = "";

				if(fk.ForeignKeyTableName == null || fk.ForeignKeyTableName.Length == 0)
				{
					strError += CNLS.loadString("USER_ERROR_FKEY_NO_TABLENAME") + "\r\n";
					fk.ForeignKeyTableName = "";
				}

				tmpConstName = fk.Name;
			
				Table pTbl = fk.Parent as Table;
				if(pTbl != null)
				{
					if(pTbl.SchemaName != null && pTbl.SchemaName.Length != 0)
						tmpConstName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(pTbl.SchemaName, fk.Name, null);
				}
			
				strFKCodeGen  = "\r\n\tCONSTRAINT " + tmpConstName + " FOREIGN KEY " + strFKCols;
				strFKCodeGen += "\r\n\t\tREFERENCES " + fk.ForeignKeyTableSchema + "." + fk.ForeignKeyTableName + " " ;
				strFKCodeGen += ListPKCols(fk);
				if(fk.ActionOnDelete != null && fk.ActionOnDelete.Length != 0)
					strFKCodeGen += "\r\n\t\tON DELETE " + fk.ActionOnDelete;
				bool f_onupdate = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.ON_UPDATE_CLAUSE);
				if(f_onupdate && fk.ActionOnUpdate != null && fk.ActionOnUpdate.Length != 0)
					strFKCodeGen += "\r\n\t\tON UPDATE " + fk.ActionOnUpdate;

			}
			catch(Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(504, 1, sourceException.Message);
				strError += sourceException.Message + "\r\n";
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, strFKCodeGen);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			
			// The trace here records the errors and the text only when validation or building failed.
			if(strError != null && strError.Length != 0)
			{
				VsaiDB2Trace.FncData(504, 2, strError);
				VsaiDB2Trace.FncData(504, 3, strFKCodeGen);
				throw new VSCreateDDLException(strError, strFKCodeGen);
			}

			return strFKCodeGen;
		}

		#endregion
	}
}
