using System;
using System.Collections;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2
{
	
	public class VSUniqueKeyDB2 : VSUniqueKey
	{
		private string StatementSeparator=IBM.Data.Tools.BravoZa.Core.StatementSeparator;
		protected bool useOriginalNameForDrop=false;
		
		public VSUniqueKeyDB2(VSConnection vsConnection) : base(vsConnection)
		{
		}
		
		public override void CreateUIParamPropertyInst()
		{
			this.UIParamPropertiesInst = new UniqueKeyPropertiesDB2();
		}
		public override string GetDropDDL(IUniqueKey dbObject)
		{
			string vsTraceStr = "";
			IBM.Data.Tools.BravoZa.UniqueKey uk=dbObject as IBM.Data.Tools.BravoZa.UniqueKey;
			if(uk!=null){
				// When useOriginalNameForDrop is set, the drop names the key as it was loaded, so
				// a key renamed in the designer is still dropped under the name the server knows.
				if(useOriginalNameForDrop) vsTraceStr ="DROP UNIQUE " + uk.OriginalName;
				else vsTraceStr = "DROP UNIQUE " + uk.Name;
			}
			return vsTraceStr;
		}
        
		/// <summary>
		/// Builds the drop text for a script view as a commented line and a separator, not as an
		/// executable statement.
		/// </summary>
		public override string GetDropSource(IBM.Data.Tools.BravoZa.IUniqueKey dbObject)
		{
			String stmtSeparator;
			// When no separator is configured by the user, "@" is used so the script still has a
			// terminator.
			if(!UserSettingsUtil.getStatementSeparator(out stmtSeparator)){
				stmtSeparator="@";
			}

			// The drop statement is emitted commented out with "-- ", followed by the separator on
			// its own line.
			return  "-- " + GetDropDDL(dbObject) + "\r\n" + stmtSeparator + "\r\n";
		}

		public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IUniqueKey dbObject)
		{
			string vsTraceStr = "";
			IBM.Data.Tools.BravoZa.UniqueKey uk=dbObject as IBM.Data.Tools.BravoZa.UniqueKey;
			if(uk!=null){
				vsTraceStr =  this.GetUKCodeGen(uk);
			}
			return vsTraceStr;
		}

		/// <summary>
		/// Return Create UniqueKey DDL String
		/// </summary>
		public string GetUKCodeGen(IBM.Data.Tools.BravoZa.UniqueKey uk)
		{
			string vsTraceStr = null;
			
			String errList="";
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
			VsaiDB2Trace.FncEntry((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL);

			try
			{
				// A null key returns null before the errors are collected, so no exception is
				// thrown for it.
				if(uk==null) return null;
				if(!StringUtil.bIsStringValid(uk.Name))
				{
					errList=errList + CNLS.loadString("USER_ERROR_UKEY_NO_NAME")+"\r\n";
					// A missing name is blanked, not rejected, so the text can still be built and
					// returned with the error.
					uk.Name="";
				}

				if(uk.ListOfColumns==null || uk.ListOfColumns.Count <=0)
				{
					errList=errList+ CNLS.loadString("USER_ERROR_UKEY_NO_COLUMNS")+"\r\n";
				}
				string cols= uk.GetString();
				
				string ukeyName=uk.Name;
                				
				// A null column list yields null and skips the text, but the collected errors are
				// still thrown below.
				if (cols == null) return null;
				// Produces a fragment, not a full statement; for key K1 on columns A, B it gives a
				// new line, a tab and "CONSTRAINT K1 UNIQUE (A, B)".
				vsTraceStr = "\r\n\tCONSTRAINT "+ukeyName+" UNIQUE (" + cols + ")";
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.Message);
				VsaiDB2Trace.FncData((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL, (int)TraceType.trcTYPE_STR, ex.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, vsTraceStr);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);

			if ((errList != null)&&(errList.Length != 0))
			{
				VsaiDB2Trace.FncData((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL, 2, errList);
				VsaiDB2Trace.FncData((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL, 3, vsTraceStr);
				// All validation errors are reported together, with whatever partial text was
				// built, so callers can show both.
				throw new VSCreateDDLException(errList, vsTraceStr);
			}
			
			VsaiDB2Trace.FncData((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL, 4, vsTraceStr);
			VsaiDB2Trace.FncRetcode((int)DB2ProviderFunc.GET_UNIQUE_KEY_CREATE_DDL, 0);
			
			return vsTraceStr;
		}

        		/// <summary>
		/// getting the alter DDL for unique key
		/// </summary>
		public override string GetAlterDDL(IUniqueKey oldObj, IUniqueKey newObj)
		{
			string sql = ""; 
			IBM.Data.Tools.BravoZa.UniqueKey oldUKey=oldObj as IBM.Data.Tools.BravoZa.UniqueKey;
			IBM.Data.Tools.BravoZa.UniqueKey newUKey=newObj as IBM.Data.Tools.BravoZa.UniqueKey;
			// Only the new key is needed up front; the old key matters only for a modify.
			if(newUKey == null)
			{
				return sql;
			}
            string pk_sql = this.constructAlterUKeySql(oldUKey, newUKey);
			if (pk_sql != null && pk_sql.Length != 0)
			{
				sql = pk_sql;
			}
			if(sql!= null && sql.Length!=0)
			{
                sql += "\r\n";
			}
			return sql;
		}
		
		
		private string constructAlterUKeySql(IBM.Data.Tools.BravoZa.UniqueKey oldUK, IBM.Data.Tools.BravoZa.UniqueKey newUK)
		{
			string retSql = null;

			// The action flag on the new key picks drop, add, or drop-then-add; any other flag
			// yields null.
			if (newUK.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
			{
				// Drop
				retSql += this.GetDropDDL(newUK);
				retSql += "\r\n";

			}	
			else if (newUK.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
			{
				// Create
				retSql = retSql + " ADD " + this.GetCreateDDL(newUK);
				retSql += "\r\n";

			}
			else if (newUK.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString()) 
                    {	
				//the previous unique key need to be dropped and created on alter.
				
				if(isKeyAltered(oldUK,newUK)){
					
					//for TV FP7, we want drop the original definition of unique key, even if name is changed.
					//so the drop() will use use the original name to drop the original definition.
					useOriginalNameForDrop=true;
					// The flag is reset right after the drop, so later drops on this instance use
					// the current name again.
					retSql += this.GetDropDDL(newUK);
					useOriginalNameForDrop=false;
					
					retSql += "\r\n";
					
					// A modify is done as drop then add because the key is rebuilt; the add must
					// follow the drop, or the old constraint would still be there when the new one
					// is added.
					retSql = retSql + " ADD " + this.GetCreateDDL(newUK);
					retSql += "\r\n";
				}
			}
			return retSql;
		}

		private bool isKeyAltered(IBM.Data.Tools.BravoZa.Core oldObj, IBM.Data.Tools.BravoZa.Core newObj){
			bool ret=false;
			try{
			
				IBM.Data.Tools.BravoZa.ColumnsCore oldUKeyCol=oldObj as IBM.Data.Tools.BravoZa.ColumnsCore;
				IBM.Data.Tools.BravoZa.ColumnsCore newUKeyCol=newObj as IBM.Data.Tools.BravoZa.ColumnsCore;
				// Returns true when only one side holds a column list, false when neither does.
				if(oldUKeyCol==null && newUKeyCol==null) return false;
				if(oldUKeyCol==null && newUKeyCol!=null) return true;
				if(oldUKeyCol!=null && newUKeyCol==null) return true;

				if(string.Compare(oldObj.Name,newObj.Name)!=0) return true;
				
				// Compares names first, then column counts, then each column by its key in the new
				// list; column order is not compared.
				if(oldUKeyCol.ListOfColumns.Count !=newUKeyCol.ListOfColumns.Count) return true;

				System.Collections.IEnumerator enumUK = newUKeyCol.ListOfColumns.Keys.GetEnumerator();

				IBM.Data.Tools.BravoZa.Core newCore, oldCore;				
				while (enumUK.MoveNext())
				{
					oldCore = oldUKeyCol.ListOfColumns[enumUK.Current] as IBM.Data.Tools.BravoZa.Core;
					newCore = newUKeyCol.ListOfColumns[enumUK.Current] as IBM.Data.Tools.BravoZa.Core;
						

					// A column key found only in the new list gives a null old entry and counts as
					// a change.
					if (newCore != null && oldCore == null)
						return true;
					if (newCore != null && oldCore != null && (string.Compare(oldCore.Name, newCore.Name) != 0))
						
					{
						return true;
						
					}
				}
					
			}catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.Message);
				VsaiDB2Trace.FncData(80, (int)TraceType.trcTYPE_STR, ex.Message); 
				ret = true;
			}
			
			return ret;	
		}
	}
}
