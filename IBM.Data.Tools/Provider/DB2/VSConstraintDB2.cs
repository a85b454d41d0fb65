using System;
using System.Data;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSConstraintDB2.
	/// </summary>
	public class VSConstraintDB2 : Tools.Provider.Common.VSConstraint
	{
		private string StatementSeparator;
		protected bool useOriginalNameForDrop;

		public VSConstraintDB2(VSConnection vsConnection)
			:base(vsConnection)
		{
			// The separator is read once, when the object is constructed.
			StatementSeparator = Tools.BravoZa.Core.StatementSeparator ;
		}

		//*******************************************************************
		//!
		//! FUNCTION:  CreateUIParamPropertyInst()
		//! PURPOSE:   Base class virtual function that must be overridden
		//!            If not overriden the CheckConst Property Window will
		//!            not work
		//!
		//!
		//!
		//*******************************************************************
		public override void CreateUIParamPropertyInst()
		 {
			UIParamPropertiesInst = new CheckConstraintPropertiesDB2();
		 }

		//*******************************************************************
		//!
		//! FUNCTION:  GetDropDDL(object dbObject)
		//! PURPOSE:   returns the SQL statment for dropping
		//!            a Check Constraint
		//! INPUT:     obj - base class object (core)
		// An example of SQL generated are the following:
		// DROP CHECK ConstraintName
		//*******************************************************************
		public override string GetDropDDL(IConstraint dbObject)
		{
			string ddl = "";
			// Make sure we have a Check Constraint. remember they all
			// inherit from IConstraint, hence the need to specialize.
			CheckConstraint dbObjectAsCheckConstraint = dbObject as CheckConstraint;
			if (dbObjectAsCheckConstraint != null)
			{
				// The ALTER path sets this flag so the drop targets the name the constraint has in
				// the database, not the edited one.
				if (useOriginalNameForDrop)
					ddl = @"DROP CHECK " + dbObjectAsCheckConstraint.OriginalName;
				else
					ddl = @"DROP CHECK " + dbObjectAsCheckConstraint.Name;
			}
			return ddl;
		}

		public override string GetDropSource(IConstraint dbObject)
		{
			string statementSeparator;
			// Falls back to "@" when no separator is configured by the user.
			if(!Tools.db2vcxml.UserSettingsUtil.getStatementSeparator(out statementSeparator))
			{
				statementSeparator = "@";
			}
			// The drop statement is emitted commented out with "-- ", followed by the separator on
			// its own line.
			return "-- " + GetDropDDL( dbObject ) + "\r\n" + statementSeparator + "\r\n";
		}

		//*******************************************************************
		//!
		//! FUNCTION:  getCreateDDL(object obj)
		//! PURPOSE:   returns the SQL for creating a Check Constraint.
		//!            Calls getConstraintCode.
		//! INPUT:     obj - base class object (core)
		//*******************************************************************
		public override string GetCreateDDL(IConstraint dbObject)
		{
			string ddl = "";
			// Make sure we have a Check Constraint. remember they all
			// inherit from IConstraint, hence the need to specialize.
			CheckConstraint dbObjectAsCheckConstraint = dbObject as CheckConstraint;
			if (dbObjectAsCheckConstraint != null)
			{
				ddl = GetConstraintCode(dbObjectAsCheckConstraint); 
			}
			return ddl;
		}

		//*******************************************************************
		//!
		//! FUNCTION:  getConstraintCode(CheckConstraint ck)
		//! PURPOSE:   return the SQL for Constraint creation.
		//! INPUT:     ck - the Check Constraint.
		//! NOTES:     Throws VSCreateDDLException if the name or the
		//!            expression is missing.
		//*******************************************************************
		public string GetConstraintCode(CheckConstraint ck)
		{

			const string PATERNCHECK = "\r\n\tCONSTRAINT {0} CHECK ({1})";

			string ret = "";
			string	sqlErrMsg = "";

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
				VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.Function.Constraint_GetConstraintCode);

				if(ck == null) 
				{ 
					// should not get here so no error message etc.
					return null; 
				}
				// Check for the Name
				if (!Tools.db2vcxml.StringUtil.bIsStringValid(ck.Name))
				{
					// Messages for all missing parts are gathered first, so one exception reports
					// both name and expression.
					sqlErrMsg += CNLS.loadString("USER_ERROR_CCHK_NO_NAME") + "\r\n";
					// Blanking the field lets the DDL below still be built and passed along inside
					// the exception.
					ck.Name = "";
				}
				// Check for the Expression
				if (!Tools.db2vcxml.StringUtil.bIsStringValid(ck.Expression))
				{
					sqlErrMsg += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
					ck.Expression = "";
				}

				string constName = ck.Name;

				// Format up the DDL.
				ret = string.Format(PATERNCHECK,
										constName, ck.Expression);
			}
			catch(Exception gce)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, gce.Message);
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.Constraint_GetConstraintCode, 1, gce.Message);
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, ret);
			VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.Constraint_GetConstraintCode, 2, ret);
			VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.Function.Constraint_GetConstraintCode, 0);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

			// Thrown after tracing, carrying the partial DDL as well as the error text.
			if(sqlErrMsg != null && sqlErrMsg.Length != 0)
				throw new VSCreateDDLException(sqlErrMsg, ret);
			return ret;
		}

		//*******************************************************************
		//!
		//! FUNCTION:  getAlterDDL(object obj)
		//! PURPOSE:   returns the SQL for altering a Check Constraint.
		//! INPUT:     obj - base class object (core)
		//!
		//*******************************************************************
		public override string GetAlterDDL(IConstraint oldDbObject, IConstraint newDbObject)
		{
			string ret = "";

			// Check we have a check constraint.
			CheckConstraint oldCC = oldDbObject as CheckConstraint;
			CheckConstraint newCC = newDbObject as CheckConstraint;
			string alterDDL = constructAlterCheckConstraintSql(oldCC, newCC);

			if(alterDDL != null)
			{
				if(alterDDL.Length != 0)
					ret = alterDDL;
			}

			if(ret != null)
			{
				if(ret.Length != 0)
					ret += "\r\n";
			}
 			
			return ret;
		}

		private string constructAlterCheckConstraintSql(CheckConstraint oldCC, CheckConstraint newCC)
		{
			string sql = null;

			// Only DROP, CREATE and ALTER produce output; any other action flag returns
			// null.
			if(newCC.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
			{
				// sql starts as null; appending to null yields just the appended text.
				sql += (GetDropDDL(newCC));

				if(sql != null)
				{
					if(sql.Length != 0)
						sql += "\r\n";
				}
			}
			else if (newCC.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
			{
				sql += (@" ADD " + GetCreateDDL(newCC));

				if(sql != null)
				{
					if(sql.Length != 0)
						sql += "\r\n";
				}
			}
			else if(newCC.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
			{
				// For ALTER the constraint is rebuilt as a drop followed by an add, and
				// only when the name or expression differs.
				if(isCheckConstraintAltered(oldCC, newCC))
				{
					// Drop the old constraint - use the original name so we can find it in the DB.
					useOriginalNameForDrop = true;
					sql += (GetDropDDL(newCC));
					// Reset at once so later drops use the current name again.
					useOriginalNameForDrop = false;
					if(sql != null)
					{
						if(sql.Length != 0)
							sql += "\r\n";
					}
					// Add the new constraint.
					sql += (@" ADD " + GetCreateDDL(newCC));
					if(sql != null)
					{
						if(sql.Length != 0)
							sql += "\r\n";
					}
				}
			}

			return sql;
		}

		private bool isCheckConstraintAltered(CheckConstraint oldCC, CheckConstraint newCC)
		{
			bool ret = false;

			try
			{
				// Relax the error checking if null objects are passed in.
				if(oldCC == null && newCC == null)
					return false;
					
				// Exactly one missing side counts as a change.
				if(oldCC == null || newCC == null)
					return true;

				// Check the constraint name.
				if(string.Compare(oldCC.Name, newCC.Name, false) != 0)
				{
					return true;
				}

				// Check the expression.
				if(string.Compare(oldCC.Expression, newCC.Expression, false) != 0)
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, ex.Message);
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.Constraint_GetConstraintCode, 1, ex.Message);
			}

			return ret;
		}
		//*******************************************************************
		//!
		//! FUNCTION:  GetComments(IConstraint dbObject)
		//! PURPOSE:   return the COMMENT ON CONSTRAINT statement for the
		//!            Check Constraint. Overrides the base class.
		//! INPUT:     dbObject - the constraint
		//!
		//*******************************************************************
		public override string GetComments(IConstraint dbObject)
  		{
			string ret = null;
			try
			{
				CheckConstraint chkConst = dbObject as CheckConstraint;
				if(chkConst != null)
				{
					Table t = chkConst.Parent as Table;
					if (t == null) 
						return ret;

					bool doComment = false;
					// ALTER always emits a comment statement, even when the comment
					// is empty.
					if(chkConst.ActionFlag.Equals(ServerCore.ACTION_FLAG.ALTER.ToString()))
					{
						// Always generate comments if action flag is Check and Generate#
						// because we may have to "comment out" the generated constraint.
						doComment = true;
					}
					else if(chkConst.Comment.Trim() != "")
						{
						// if not then only generate comments if comment is not
						// ""(empty).
						doComment = true;
					}
					if(doComment)
					{
						// ret starts null, so the first += yields just the new text; the statement
						// is wrapped in separators on both sides.
						ret +=  "\r\n" +  Tools.BravoZa.Core.StatementSeparator + "\r\n";
						ret += "COMMENT ON CONSTRAINT ";
						string combinedTableName = db2vcmui.nongui.utilities.Utilities.CombineTheNames(t.SchemaName, t.Name, null);
						ret += db2vcmui.nongui.utilities.Utilities.CombineTheNames(combinedTableName, chkConst.Name, null);
						// The comment text is passed through FormatUserComment before it is placed
						// inside the quotes.
						ret += " IS '" +SQLIdentifierFormatter.FormatUserComment(chkConst.Comment);
						ret += "'";
						ret += "\r\n" +  Tools.BravoZa.Core.StatementSeparator + "\r\n";
					}
				}

			}
			catch(Exception eeee)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, eeee.StackTrace);
			}
			return ret;
 		}
	}
}
