using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using System.Collections;
using System.Windows.Forms;
using EnvDTE;


namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSForeignKeyDB2.
	/// </summary>
	public class VSForeignKeyDB2 : VSForeignKey
	{
		/// <summary>
		/// Always read from Core.StatementSeparator when the instance is created; the drop-source
		/// methods below take their separator from user settings instead.
		/// </summary>
		string StatementSeparator = Core.StatementSeparator;
		protected VSConnection vsConn;
		/// <summary>
		/// Only set to true while a changed key is dropped, so the DROP names the constraint as it
		/// still exists on the server.
		/// </summary>
		protected bool useOriginalNameForDrop = false;
		
		public VSForeignKeyDB2(VSConnection vsConnection) : base(vsConnection)
		{
			vsConn = vsConnection;
		}

		#region Overrides
		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new ForeignKeyPropertiesDB2();
		}
		/// <summary>
		/// Returns an empty string for anything that is not a ForeignKey, so callers get no
		/// statement rather than an exception.
		/// </summary>
		public override string GetDropDDL(IForeignKey dbObject)
		{			
			string strRetVal = "";			
			if(dbObject as ForeignKey != null)
			{
				if (useOriginalNameForDrop)
				{
					strRetVal = "DROP FOREIGN KEY " + ((ForeignKey)dbObject).OriginalName;
				}
				else
				{
					strRetVal = "DROP FOREIGN KEY " + ((ForeignKey)dbObject).Name;
				}
			}
			return strRetVal;
		}

		/// <summary>
		/// Emits the drop statement as a SQL comment line followed by the separator line; when no
		/// separator is set in user settings, "@" is used.
		/// </summary>
		public override string GetDropSource(IForeignKey dbObject)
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
		/// Builds the CONSTRAINT clause for use after ADD. Validation problems are collected rather
		/// than thrown at once, so the exception still carries the partly built text. The ON UPDATE
		/// clause is added only when the connection reports support for it.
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
				VsaiDB2Trace.FncEntry(41);

				if(fk == null)
					return null;

				if (StringUtil.bIsStringValid(fk.Name) == false)
				{
					strError += CNLS.loadString("USER_ERROR_FKEY_NO_NAME") + "\r\n";		
					// Blanked so the concatenation below still yields text for the exception to
					// carry.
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
				// For name FK1, columns "(A)", schema S, table T and one referenced key column ID
				// this gives "CONSTRAINT FK1 FOREIGN KEY (A) REFERENCES S.T (ID)".
				strFKCodeGen = "\r\n\tCONSTRAINT " + tmpConstName + " FOREIGN KEY " + strFKCols +
					"\r\n\t\tREFERENCES " + fk.ForeignKeyTableSchema + "." + fk.ForeignKeyTableName + " " +
					ListPKCols(fk);
				if(fk.ActionOnDelete != null && fk.ActionOnDelete.Length != 0)
					strFKCodeGen += "\r\n\t\tON DELETE " + fk.ActionOnDelete;
				bool f_onupdate = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.ON_UPDATE_CLAUSE);
				if(f_onupdate && fk.ActionOnUpdate != null && fk.ActionOnUpdate.Length != 0)
					strFKCodeGen += "\r\n\t\tON UPDATE " + fk.ActionOnUpdate;

			}
			catch(Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(41, 1, sourceException.Message);
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, strFKCodeGen);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			VsaiDB2Trace.FncData(41, 2, strFKCodeGen);
			VsaiDB2Trace.FncRetcode(41, 0);
			
			// Thrown only after the tracing, so a failed generation is still logged with its text.
			if(strError != null && strError.Length != 0)
				throw new VSCreateDDLException(strError, strFKCodeGen);

			return strFKCodeGen;
		}

		/// <summary>
		/// Joins the referenced key columns in the order the key enumeration gives; with no keys
		/// the result is "()".
		/// </summary>
		public string ListPKCols(ForeignKey fk)
		{
			string pkcols = "(";
			IEnumerator lstcons = fk.ExternalPrimaryKeys.Keys.GetEnumerator();
			while (lstcons.MoveNext())
			{
				string pkcol = (string)fk.ExternalPrimaryKeys[lstcons.Current];
				pkcols = pkcols + pkcol +", " ;
			}
			if (fk.ExternalPrimaryKeys.Count != 0 && pkcols != null)
				pkcols = pkcols.Substring(0,pkcols.Length - 2);
			pkcols = pkcols + ")" ;
			return pkcols;
		}

		public override string GetAlterDDL(IForeignKey oldObj, IForeignKey newObj)
		{			
			string strRetVal = "";			
			ForeignKey oldFKObject = oldObj as ForeignKey;
			ForeignKey newFKObject = newObj as ForeignKey;

			// With no action flag matched the helper returns null, and the result is then an empty
			// string.
			string retSql = constructAlterFKeySql(oldFKObject, newFKObject);
			if (retSql != null && retSql.Length > 0)
				strRetVal = retSql;

			if (strRetVal != null && strRetVal.Length > 0)
				strRetVal += "\r\n";			// add a blank line following the entire SQL - WI 114054

			return strRetVal;
		}

		
		/// <summary>
		/// Null plus a string in C# is that string, so the += chain works from a null start. A
		/// changed key is written as a DROP of its old name followed by an ADD, because the
		/// constraint is replaced, not altered in place.
		/// </summary>
		private string constructAlterFKeySql(ForeignKey oldFK, ForeignKey newFK)
		{
			string retSql = null;

			try
			{
				if (newFK.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
				{
					retSql += GetDropDDL(newFK);
					retSql += "\r\n";
				}
				else if (newFK.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
				{
					retSql += " ADD " + GetCreateDDL(newFK);					
					retSql += "\r\n";
				}
				else if ((newFK.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString()) && isFKeyAltered(oldFK, newFK))
				{
					// Reset straight after the drop so later plain drops use the current name
					// again.
					useOriginalNameForDrop = true;
					retSql += GetDropDDL(newFK);
					useOriginalNameForDrop = false;
					retSql += "\r\n";
					retSql += " ADD " + GetCreateDDL(newFK);
					retSql += "\r\n";
				}
			}
			catch(Exception sourceException)
			{						
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(42, 1, sourceException.Message);
				throw;
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			VsaiDB2Trace.FncRetcode(42, 0);
			return retSql;
		}


		/// <summary>
		/// Any difference in name, referenced table, schema, rules or columns counts as a change.
		/// The comparisons are case-sensitive, and two nulls compare equal.
		/// </summary>
		private bool isFKeyAltered(ForeignKey oldFK, ForeignKey newFK)
		{
			bool f_flag = false;

			try
			{
				if (oldFK == null && newFK == null)
					return false;

				if (oldFK == null || newFK == null)
					return true;
								
				
				if (String.Compare(oldFK.Name, newFK.Name, false) != 0)
				{
					return true;
				}

				if (String.Compare(oldFK.ForeignKeyTableName, newFK.ForeignKeyTableName, false) != 0)
				{
					return true;
				}

				if (String.Compare(oldFK.ForeignKeyTableSchema, newFK.ForeignKeyTableSchema, false) != 0)
				{
					return true;
				}

				if (String.Compare(oldFK.ActionOnDelete, newFK.ActionOnDelete, false) != 0)
				{
					return true;
				}

				if (String.Compare(oldFK.ActionOnUpdate, newFK.ActionOnUpdate, false) != 0)
				{
					return true;
				}


				// The count check comes first, so the lookups by key below only need to walk the
				// new key's entries.
				if ((oldFK.ListOfColumns.Count != newFK.ListOfColumns.Count) ||
					(oldFK.ExternalPrimaryKeys.Count != newFK.ExternalPrimaryKeys.Count))
				{
					return true;
				}

				IEnumerator fkeys = newFK.ListOfColumns.Keys.GetEnumerator();

				while (fkeys.MoveNext())
				{
					string oldStr = null;
					string newStr = null;
					newStr = newFK.ListOfColumns[fkeys.Current] as String;
					if ((oldFK.ListOfColumns[fkeys.Current]) != null)
					{
						oldStr = oldFK.ListOfColumns[fkeys.Current] as String;
					}

					if (String.Compare(newStr, oldStr, false) != 0)
					{
						return true;
					}
				}

				IEnumerator fkeyPk = newFK.ExternalPrimaryKeys.Keys.GetEnumerator();

				while (fkeyPk.MoveNext())
				{
					string newValue = (string)newFK.ExternalPrimaryKeys[fkeyPk.Current];
					// A missing old entry is compared as "", so a new empty value matches it.
					string oldValue = "";
					if (oldFK.ExternalPrimaryKeys[fkeyPk.Current] != null)
					{
						oldValue = (string)oldFK.ExternalPrimaryKeys[fkeyPk.Current];
					}
					if (String.Compare(newValue, oldValue, false) != 0)
					{
						return true;
					}
				}
			
			}
			catch (Exception sourceException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, sourceException.Message);
				VsaiDB2Trace.FncData(43, 1, sourceException.Message);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceInfo);
			VsaiDB2Trace.FncRetcode(43, 0);
			return f_flag;
		}


		#endregion
	}
}
