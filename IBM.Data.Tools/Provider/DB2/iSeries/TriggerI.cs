using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using System.Collections.Generic;
namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for TriggerI.
	/// </summary>
	public class TriggerI: VSTriggerDB2
	{
		#region Constructor
		/// <summary>
		/// initialize
		/// </summary>
		/// <param name="vsConnection"></param>
		public TriggerI (VSConnection vsConnection ) : base (vsConnection)
		{
			UIMaxLength=128;
		}

		#endregion
		

		#region VSTrigger Implementation
		/// <summary>
		/// create the properties instance for this trigger
		/// </summary>
		public override void CreateUIParamPropertyInst ()
		{
			UIParamPropertiesInst=new TriggerPropertiesI (this.VsConnectionInst.DataConn);

		}
		
		/// <summary>
		/// generate the statement needed to create the Triggers
		/// on DB2 for iSeries
		/// </summary>
		/// <param name="listOfTrigObjects">List that contains the
		/// Trigger objects</param>
		/// <returns>An sql statement with the create statement</returns>
		/// <exception cref="VSCreateDDLException"> if the statement contains any missing information,
		/// DB2 for iSeries will store the statement in a temp table, so it could be important for the user to
		/// correct the errors and resend the statement</exception>
		public override string GenerateCreateStatement(List<ITrigger> listOfTrigObjects)
		{

			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceInfo); 
			VsaiDB2Trace.FncEntry(535);
			string errorMessage=null;
			string createDDL = null;
			
			bool isMissingName=false;
			try
			{					
					// A trigger with no name or no text does not stop the loop: its DDL is still
					// appended, and the error is raised only after every trigger has been
					// processed.
					foreach(Trigger aTrigger in listOfTrigObjects)
					{
						if (aTrigger.Name==null || aTrigger.Name.Length==0 ||  
							aTrigger.TriggerText==null|| aTrigger.TriggerText.Length==0)
						{
							isMissingName=true;
						}
						// The separator goes before each statement, so the script begins with a
						// separator. With an empty list, createDDL stays null and null is
						// returned.
						createDDL += "\r\n" + Core.StatementSeparator + "\r\n";
						string currentDDL = null;
						// A null result adds nothing but the separator before it.
						currentDDL= GetCreateDDL (aTrigger);
						if (currentDDL!=null)
						{
							createDDL += currentDDL;
						}
					}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(535, 1, ex.StackTrace);	
				throw;
			}
			
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, "TriggersAlterStatement");
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, createDDL);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceInfo); 
			VsaiDB2Trace.FncData(535, 1, createDDL);	
			
			// The partial script travels with the exception so the caller can show it and let the
			// user correct and resend it.
			if (isMissingName==true)
			{
				errorMessage = CNLS.loadString ("USER_ERROR_TRIGGER_DEF") + "\r\n" ;
				errorMessage += CNLS.loadString ("TRIG_VIEW_USER_ERRORS") + "\r\n";
				VsaiDB2Trace.FncData(535, 1, errorMessage);	
				throw new VSCreateDDLException(errorMessage, createDDL);
			}
			return createDDL;
		}
		
		
		/// <summary>
		/// Get the string required to drop or delete an instance of TRIGGER, 
		/// also if it has been modified it generates the necessary sql script to
		/// create the new definitions.      
		/// </summary> 
		/// <param name="iTrig">A new instance of TRIGGER, containing the definition specified thru the instance of Create Trigger wizard</param>
		/// <returns>string that contains the SQL necessary to complete the required</returns>  
		public override string GetAlterDDL(ITrigger iTrig)
		{
			string AlterDDL=null;
			try
			{
				// The item must be a Trigger. With any other type, newObj is null and the
				// NullReferenceException is swallowed by the catch below, giving a null result.
				Trigger newObj = iTrig as Trigger;
				if (newObj.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
				{
					AlterDDL += "\r\n" + Core.StatementSeparator + "\r\n";
					AlterDDL +=  GetDropDDL(newObj);
				}
				else if (newObj.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
				{
					AlterDDL += "\r\n" + Core.StatementSeparator + "\r\n";
					AlterDDL +=  GetCreateDDL(newObj);
				}
				else if (newObj.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
				{
					AlterDDL += "\r\n" + Core.StatementSeparator + "\r\n";
					AlterDDL +=  GetDropDDL(newObj);
					AlterDDL += "\r\n" + Core.StatementSeparator + "\r\n";
					AlterDDL +=  GetCreateDDL(newObj);
					//Comments has to come after the Create Statement, it is a separate statement
					string commentsSql = GetComments(newObj);
					if (commentsSql!=null )
					{
						AlterDDL += GetComments(newObj);    
					}
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, ex.StackTrace);
			}
			
			// Null when the action flag matches none of the three actions.
			return AlterDDL;
		}
		
		#endregion

		#region other utilities
		/// <summary>
		/// returns the sql string used to select the objects,
		/// required to load the objects (QSYS2.SYSTRIGGERS catalog view of iSeries)
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// An empty schema or name would produce a filter that matches nothing, so both are
			// required.
			if ((schemaName==null || schemaName.Length==0) ||
				(uniqueName==null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf  (VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(534, 
					1, 
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Both values are embedded as quoted literals, so any single quotes inside them are
			// doubled first.
			string aFilter =" where EVENT_OBJECT_SCHEMA='"+ escapeLiteral(schemaName) 
				+"' and EVENT_OBJECT_TABLE = '"+escapeLiteral(uniqueName)+"'";
			return GetSQLCommand(getSQLDetails(aFilter));
		}
		
		/// <summary>
		/// This function returns the full select statement, required
		/// to retrieve all the information associated with
		/// triggers.
		/// </summary>
		/// <param name="aFilter">server filter used to specify, which sql statement will be created</param>
		/// <returns> A string that will serve to execute 
		/// </returns>
		private string getSQLDetails(string aFilter)
		{
			string catalogSQL = null;
			try
			{
				// The catalog columns are aliased to the names the trigger loader reads, for
				// example TRIGGER_NAME becomes TRIGNAME.
				catalogSQL="SELECT TRIGGER_SCHEMA AS TRIGSCHEMA, " 
					+ "TRIGGER_NAME AS TRIGNAME, " 
					+ "EVENT_OBJECT_SCHEMA AS TABSCHEMA, " 
					+ "EVENT_OBJECT_TABLE AS TABNAME, " 
					+ "ACTION_TIMING AS TRIGTIME, " 
					+ "EVENT_MANIPULATION AS TRIGEVENT, " 
					+ "ACTION_ORIENTATION AS GRANULARITY, " 
					+ "ACTION_CONDITION AS CONDITION, " 
					+ "ACTION_STATEMENT AS TEXT, " 
					+ "LONG_COMMENT AS REMARKS, " 
					+ "CREATED AS CREATE_TIME, " 
					+ "TRIGGER_MODE AS TRIGMODE," 
					+ "ACTION_REFERENCE_OLD_ROW AS OLDROW," 
					+ "ACTION_REFERENCE_NEW_ROW AS NEWROW," 
					+ "ACTION_REFERENCE_OLD_TABLE AS OLDTABLE," 
					+ "ACTION_REFERENCE_NEW_TABLE AS NEWTABLE "
					+ "FROM QSYS2.SYSTRIGGERS "
					+ aFilter 
					+ " ORDER BY CREATED";
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(533, 2, ex.StackTrace);	
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError, "IseriesCatalogQuery");
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB).TraceError,  catalogSQL);
			VsaiDB2Trace.FncData(533, 1, catalogSQL);	
				
			return catalogSQL;
	}

		/// <summary>
		/// doubles the single quotes of a value placed inside an sql string literal
		/// </summary>
		/// <param name="value">value to place in the literal</param>
		/// <returns>the escaped value, or null if value is null</returns>
		private static string escapeLiteral(string value)
		{
			// For example, O'Brien becomes O''Brien, which is read back as the single value
			// O'Brien inside '...'.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion
	}

}
