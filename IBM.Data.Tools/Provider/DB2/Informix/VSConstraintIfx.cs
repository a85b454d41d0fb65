/*
 * Generates DDL text for check constraints and the query that reads them from the server's
 * catalog. GetCreateDDL and GetDropDDL act only on CheckConstraint objects and return an empty
 * string for anything else. The alter path combines the two according to the new constraint's
 * ActionFlag. The protected useOriginalNameForDrop field is shared state that switches GetDropDDL
 * to OriginalName, and it is set only around the drop inside an alter. GetDbObjectDetails builds a
 * catalog query filtered by schema and table name and passes it to GetSQLCommand.
 */
using System;
using System.Data;
using System.Data.Common;

using IBM.Data.DB2;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.BravoZa.ModelDevelopment.DatabaseDevExpress;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class VSConstraintIfx : VSConstraint
    {
        private string StatementSeparator;
        protected bool useOriginalNameForDrop;

        public VSConstraintIfx(VSConnection vsConnection)
            : base(vsConnection)
        {
            StatementSeparator =  BravoZa.Core.StatementSeparator;
        }

        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new CheckConstraintPropertiesIfx();
        }

        public override string GetDropDDL(IConstraint dbObject)
        {
            string sReturn = "";
            CheckConstraint ck = dbObject as CheckConstraint;

            if (ck != null)
            {
                // The flag is true only while an alter rebuilds a constraint, so that drop uses
                // OriginalName instead of the edited Name.
                if (useOriginalNameForDrop == true)
                    sReturn = "DROP CHECK " + ck.OriginalName;
                else
                    sReturn = "DROP CHECK " + ck.Name;
            }

            return sReturn;
        }

        public override string GetDropSource(IConstraint dbObject)
        {
            string statementSeparator;
            if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                // Falls back to "@" when no separator is read from the user settings. For
                // constraint c1 the output is "-- DROP CHECK c1", NewLine, "@", NewLine, so the
                // drop line is emitted as an SQL comment.
                statementSeparator = "@";
            }
            return "-- " + this.GetDropDDL(dbObject) + StatementSeparatorChar.NewLine + statementSeparator + StatementSeparatorChar.NewLine;
        }

        public override string GetCreateDDL(IConstraint dbObject)
        {
            string sReturn = "";
            CheckConstraint ck = dbObject as CheckConstraint;

            if (ck != null)
            {
                sReturn = GetConstraintCode(ck);
            }
            return sReturn;
        }

        /// <summary>
        /// Gets Alter SQL string of a Check Constraint
        /// </summary>
        public override string GetAlterDDL(IConstraint oldDbObject, IConstraint newDbObject)
        {
            string DDLString = "";
            CheckConstraint oldCC = oldDbObject as CheckConstraint;
            CheckConstraint newCC = newDbObject as CheckConstraint;
            string s = constructAlterCheckConstraintSql(oldCC, newCC);
            if ((null != s) && (s.Length > 0))
            {
                DDLString = s;
            }

            // Any non-empty result gets one more NewLine, so it ends with two: one from the alter
            // builder and this one. When nothing changed, an empty string is returned.
            if ((null != DDLString) && (DDLString.Length > 0))
            {
                DDLString += StatementSeparatorChar.NewLine;
            }

            return DDLString;
        }

        public string GetConstraintCode(CheckConstraint ck)
        {
            string sDDLInfo = "";
            string sErrorInfo = "";

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.GetDDL).TraceInfo);

                if (ck == null)
                    return null;
                // A missing expression is recorded as an error and replaced by an empty string.
                // The text is still built and then thrown together with the message.
                if (!StringUtil.bIsStringValid(ck.Expression))
                {
                    sErrorInfo += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
                    ck.Expression = "";
                }

                string sName = ck.Name;
                // An unnamed constraint gives "CHECK (x > 0)". A named one puts the name after the
                // check, e.g. " \r\n\tCHECK (x > 0) CONSTRAINT c1".
                if (!StringUtil.bIsStringValid(sName))
                    sDDLInfo = "CHECK (" + ck.Expression + ")";
                else
                    sDDLInfo = " \r\n\tCHECK (" + ck.Expression + ") CONSTRAINT " + sName;
            }
            catch (Exception exc)
            {
                // An exception while building is only traced, and the method returns whatever text
                // was built so far.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GetDDL).TraceError, exc.Message);
                VsaiDB2Trace.FncData((int)VSTrace.TraceCodeArea.Provider_Check, (int)VSTrace.TraceCodeData.ExceptionMessage, exc.Message);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GetDDL).TraceError, sDDLInfo);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.GetDDL).TraceInfo);

            // Thrown after tracing, carrying both the message and the partial DDL.
            if ((null != sErrorInfo) && (sErrorInfo.Length > 0))
            {
                VsaiDB2Trace.FncData((int)VSTrace.TraceCodeArea.Provider_Check, (int)VSTrace.TraceCodeData.FunctionName, sErrorInfo);
                VsaiDB2Trace.FncData((int)VSTrace.TraceCodeArea.Provider_Check, (int)VSTrace.TraceCodeData.Details, sDDLInfo);
                throw new VSCreateDDLException(sErrorInfo, sDDLInfo);
            }

            return sDDLInfo;
        }


        /// <summary>
        /// Generates alter SQL string for Check constraint
        /// </summary>
        private string constructAlterCheckConstraintSql(CheckConstraint oldCC, CheckConstraint newCC)
        {
            string alterSql = null;
            // ActionFlag is compared with the enum names as strings. A flag other than DROP,
            // CREATE or ALTER, or an ALTER with no change, returns null.
            if (newCC.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
            {
                // alterSql starts null; appending to null gives the plain text.
                alterSql += GetDropDDL(newCC);
                if ((alterSql != null) && (alterSql.Length > 0))
                    alterSql += StatementSeparatorChar.NewLine;
            }
            else if (newCC.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
            {
                alterSql += " ADD " + GetCreateDDL(newCC);
                if ((alterSql != null) && (alterSql.Length > 0))
                    alterSql += StatementSeparatorChar.NewLine;
            }
            else if (newCC.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString() && isCheckConstraintAltered(oldCC, newCC))
            {
                ////To Drop the Check constraint with original name
                useOriginalNameForDrop = true;
                // The flag is cleared right after, so later drops use the current name again.
                // Example: old c1 and new c2 with x > 0 give "DROP CHECK c1", NewLine, " ADD "
                // plus the create text, NewLine.
                alterSql += GetDropDDL(newCC);
                useOriginalNameForDrop = false;

                if ((alterSql != null) && (alterSql.Length > 0))
                    alterSql += StatementSeparatorChar.NewLine;

                alterSql += " ADD " + GetCreateDDL(newCC);

                if ((alterSql != null) && (alterSql.Length > 0))
                    alterSql += StatementSeparatorChar.NewLine;
            }

            return alterSql;
        }

        private bool isCheckConstraintAltered(CheckConstraint oldCC, CheckConstraint newCC)
        {
            bool bChange = false;
            try
            {
                // Name and expression are compared case-sensitively, and any difference, or
                // exactly one side null, counts as a change. Exceptions are traced and report no
                // change.
                if (oldCC == null && newCC == null)
                    return false;
                if (oldCC == null || newCC == null)
                    return true;

                if (String.Compare(oldCC.Name, newCC.Name, false) != 0)
                    return true;

                if (String.Compare(oldCC.Expression, newCC.Expression, false) != 0)
                    return true;

            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GetDDL).TraceError, exc.Message);
                VsaiDB2Trace.FncData((int)VSTrace.TraceCodeArea.Provider_CheckConstr, (int)VSTrace.TraceCodeData.ExceptionMessage, exc.Message);
            }
            return bChange;
        }

        public override string GetComments(IConstraint dbObject)
        {
            return null;
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((null == schemaName) || (schemaName.Length == 0) || (null == uniqueName) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ASI).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData((int)VSTrace.TraceCodeArea.Provider_Constraint, (int)VSTrace.TraceCodeData.ExceptionMessage, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // Single quotes are doubled so the names fit inside SQL string literals, e.g. a'b
            // becomes a''b.
            string filter = " and b.owner='" + schemaName.Replace("'", "''") + "' and b.tabname = '" + uniqueName.Replace("'", "''") + "'";
            return GetSQLCommand(getSQLDetails(filter));
        }


        private string getSQLDetails(string aFilter)
        {
            // Selects check constraints (constrtype 'C') with their text rows (type 'T') by
            // joining the constraint, table and check catalog tables. The aliases give the result
            // fixed column names.
            string query = "select a.constrname as \"CONSTNAME\", b.owner as \"TABSCHEMA\", "
						+ " b.tabname as \"TABNAME\", TRIM(c.checktext) as \"TEXT\" "
						+ "from informix.sysconstraints a, "
						+ " informix.systables b, informix.syschecks c where a.tabid = b.tabid and "
						+ "a.constrtype = 'C' and a.constrid = c.constrid and c.type = 'T' ";

            // The filter must start with " and" because the base query ends in a condition.
            query += aFilter;
            query += "ORDER BY b.owner, b.tabname, a.constrname";
            return query;
        }
        
    }
}
