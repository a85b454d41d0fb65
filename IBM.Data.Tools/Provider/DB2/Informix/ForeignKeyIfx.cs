using System;
using System.Collections.Generic;
using System.Data.Common; //For command
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class ForeignKeyIfx : VSForeignKey
    {
        private string StatementSeparator = Core.StatementSeparator;

        protected VSConnection vsConn;
        /// <summary>
        /// When this is true, GetDropDDL names the constraint by its OriginalName. This lets a
        /// renamed key still be dropped under the name the server knows.
        /// </summary>
        protected bool useOriginalNameForDrop = false;

        public ForeignKeyIfx(VSConnection vsConnection) : base(vsConnection)
        {
            vsConn = vsConnection;
        }

        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new ForeignKeyPropertiesIfx();
        }

        public override string GetDropDDL(IForeignKey dbObject)
        {
            string dropDdl = "";

            ForeignKey fKey = dbObject as ForeignKey;
            if (null != fKey)
            {
                if (useOriginalNameForDrop)
                {
                    dropDdl = "DROP FOREIGN KEY " + fKey.OriginalName;
                }
                else
                {
                    dropDdl = "DROP FOREIGN KEY " + fKey.Name;
                }
            }
            return dropDdl;
        }

        public override string GetDropSource(IForeignKey dbObject)
        {
            string statementSeparator = null;
            if (!db2vcxml.UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                statementSeparator = "@"; // safe default
            }
            // The output is a commented-out DROP followed by the separator on a line of its own.
            // For example: "-- DROP FOREIGN KEY fk1", then "@".
            return "-- " + GetDropDDL(dbObject) + "\r\n" + statementSeparator + "\r\n";
        }

        public override string GetCreateDDL(IForeignKey dbObject)
        {
            string createDdl = "";

            ForeignKey fKey = dbObject as ForeignKey;
            if (null != fKey)
            {
                createDdl = GetFKCodeGen(fKey);
            }
            return createDdl;
        }

        public string GetFKCodeGen(ForeignKey fk)
        {
            string fkColumns = null;
            string referencesString = null;
            string errorDescr = "";
            string constrName;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceInfo);
                VsaiDB2Trace.FncEntry(445);
                if (null == fk)
                    return null;

                // DEFINITION IS INVALID IF THERE ARE NO INTERNAL FOREIGN KEYS
                if ((null == fk.ListOfColumns) || (fk.ListOfColumns.Count <= 0))
                    errorDescr = errorDescr + CNLS.loadString("USER_ERROR_FKEY_NO_COLUMNS") + "\r\n";

                // GET THE INTERNAL KEYS STRING
                fkColumns = fk.GetColumnsString();
                // A missing column list becomes "", so the text is still built. The error is
                // reported through errorDescr instead.
                if (null == fkColumns || fkColumns.Length == 0)
                    fkColumns = "";

                // SOMETHING GROSSLY WRONG - NO TABLE IDENTIFIED
                if (null == fk.ForeignKeyTableName || fk.ForeignKeyTableName.Length == 0)
                {
                    errorDescr = errorDescr + CNLS.loadString("USER_ERROR_FKEY_NO_TABLENAME") + "\r\n";
                    fk.ForeignKeyTableName = "";
                }
                constrName = fk.Name;
                // Example result: "FOREIGN KEY (A, B)", then "REFERENCES S.T (X, Y)".
                referencesString = " " +
                    "\r\n\t FOREIGN KEY " + fkColumns + "\r\n" +
                    "\t\tREFERENCES " + fk.ForeignKeyTableSchema + "." + fk.ForeignKeyTableName + " " + ListPKCols(fk);

                // add action on delete (if any)
                // Only upper layer will control atomic vs non atomic. Here we provide the option always.
                // Assuming value is blank if none. Might be "SET DEFAULT", "SET NULL", "NO ACTION", "RESTRICT"
                if (null != fk.ActionOnDelete && fk.ActionOnDelete.Length != 0)
                    referencesString = referencesString + "\r\n\t\tON DELETE " + fk.ActionOnDelete;
                // ON UPDATE is emitted only when the connection reports that feature. ON DELETE is
                // emitted whenever an action is set.
                bool result = vsConn.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.FK_WITH_ON_UPDATE);
                if (result)
                {
                    if (null != fk.ActionOnUpdate && fk.ActionOnUpdate.Length != 0)
                        referencesString = referencesString + "\r\n\t\tON UPDATE " + fk.ActionOnUpdate;
                }
                // The CONSTRAINT name clause is appended after the REFERENCES and action clauses.
                if (StringUtil.bIsStringValid(constrName))
                    referencesString = referencesString + "\t\t CONSTRAINT " + constrName;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError, ex.Message);
                VsaiDB2Trace.FncData(445, 1,
                    ex.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError, referencesString);
            VsaiDB2Trace.FncData(445, 2,
                referencesString);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceInfo);
            // Validation problems are collected rather than thrown early. The exception carries
            // both the messages and the partially built text.
            if (null != errorDescr && errorDescr.Length != 0) // Should never exist at this point
                throw new VSCreateDDLException(errorDescr, referencesString);
            else
                return referencesString;
        }

        #region List External Column names

        public string ListPKCols(ForeignKey fk)
        {
            // Columns are listed in the enumeration order of ExternalPrimaryKeys. An empty map
            // gives "()".
            string pkColumns = "(";
            System.Collections.IEnumerator keyNames = fk.ExternalPrimaryKeys.Keys.GetEnumerator();
            while (keyNames.MoveNext())
            {
                string pkColName = (string)fk.ExternalPrimaryKeys[keyNames.Current];
                pkColumns = pkColumns + pkColName + ", ";
            }
            if (fk.ExternalPrimaryKeys.Count != 0 && pkColumns != null)
                pkColumns = pkColumns.Substring(0, pkColumns.Length - 2);
            pkColumns = pkColumns + ")";
            return pkColumns;
        }
        #endregion


        public override string GetAlterDDL(IForeignKey oldObj, IForeignKey newObj)
        {
            string alterDdl = "";

            ForeignKey oldFKey = oldObj as ForeignKey;
            ForeignKey newFKey = newObj as ForeignKey;
            
            // Special case required for this type of object
            string alterFKeyDDL = constructAlterFKeySql(oldFKey, newFKey);
            if (null != alterFKeyDDL && alterFKeyDDL.Length != 0)
                alterDdl = alterFKeyDDL;

            // Ensure that last statement is terminated like others
            if (null != alterDdl && alterDdl.Length != 0)
                alterDdl += "\r\n";

            return alterDdl;
        }

        private string constructAlterFKeySql(ForeignKey oldFK, ForeignKey newFK)
        {
            string alterFKeyDDL = null;
            try
            {
                // Delete emits only a DROP, New only an ADD, and Modified a DROP followed by an
                // ADD. Any other flag yields null.
                if (newFK.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
                {
                    alterFKeyDDL = alterFKeyDDL + GetDropDDL(newFK);
                    alterFKeyDDL += "\r\n";
                }
                else if (newFK.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
                {
                    alterFKeyDDL = alterFKeyDDL + " ADD " + GetCreateDDL(newFK);
                    alterFKeyDDL += "\r\n";
                }
                else if (newFK.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                {
                    // A modified key with no relevant difference produces no DDL at all.
                    if (isFKeyAltered(oldFK, newFK))
                    {
                        // Name does not get altered, however we _will_ pick up the original name here
                        // for the DROP. We let the contribute handle the ALTER name in the legal object,
                        // don't attempt a DROP RENAME here.
                        useOriginalNameForDrop = true;
                        alterFKeyDDL = alterFKeyDDL + GetDropDDL(newFK);
                        useOriginalNameForDrop = false;
                        alterFKeyDDL += "\r\n";

                        alterFKeyDDL = alterFKeyDDL + " ADD " + GetCreateDDL(newFK);
                        alterFKeyDDL += "\r\n";
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError,
                    ex.Message);
                VsaiDB2Trace.FncData(444, 1,
                    ex.Message);
                throw;
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceInfo);
            return alterFKeyDDL;
        }

        /// <summary>
        /// The first difference found returns true. An exception leaves altered false, so the key
        /// is then treated as unchanged.
        /// </summary>
        private bool isFKeyAltered(ForeignKey oldFK, ForeignKey newFK)
        {
            bool altered = false;
            try
            {
                // Check Name
                if (null == oldFK && null == newFK)
                    return false;
                else if (null == oldFK || null == newFK)
                    return true;
                else if (String.Compare(oldFK.Name, newFK.Name, false) != 0)
                    return true;

                // Check ForeignKeyTableName
                if (String.Compare(oldFK.ForeignKeyTableName, newFK.ForeignKeyTableName, false) !=
                    0)
                    return true;

                // Check ForeignKeyTableSchema
                if (String.Compare(oldFK.ForeignKeyTableSchema, newFK.ForeignKeyTableSchema, false) !=
                    0)
                    return true;

                // Check ActionOnDelete
                if (String.Compare(oldFK.ActionOnDelete, newFK.ActionOnDelete, false) !=
                    0)
                    return true;
                // Check ActionOnUpdate
                if (String.Compare(oldFK.ActionOnUpdate, newFK.ActionOnUpdate, false) !=
                    0)
                    return true;

                // Check the Columns
                // If the size is different return change.
                if (oldFK.ListOfColumns.Count != newFK.ListOfColumns.Count ||
                    oldFK.ExternalPrimaryKeys.Count != newFK.ExternalPrimaryKeys.Count)
                    return true;

                System.Collections.IEnumerator keyNames = newFK.ListOfColumns.Keys.GetEnumerator();
                while (keyNames.MoveNext())
                {
                    string columnName = null;
                    string oldColumnName = null;
                    columnName = newFK.ListOfColumns[keyNames.Current] as string;
                    // A key missing from the old column list compares as null against the new
                    // column name and counts as a change.
                    if (oldFK.ListOfColumns[keyNames.Current] != null)
                        oldColumnName = oldFK.ListOfColumns[keyNames.Current] as string;
                    if (String.Compare(columnName, oldColumnName, false) != 0)
                        return true;
                }
                System.Collections.IEnumerator eKeyName = newFK.ExternalPrimaryKeys.Keys.GetEnumerator();
                while (eKeyName.MoveNext())
                {
                    string pkColName = (string)newFK.ExternalPrimaryKeys[eKeyName.Current];
                    string oldPkColName = "";
                    // A missing old primary key column compares as "" against the new name.
                    if (oldFK.ExternalPrimaryKeys[eKeyName.Current] != null)
                        oldPkColName = (string)oldFK.ExternalPrimaryKeys[eKeyName.Current];
                    if (String.Compare(pkColName, oldPkColName, false) != 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError,
                    ex.Message);
                VsaiDB2Trace.FncData(443, 1,
                    ex.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceInfo);
            return altered;
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (null == schemaName || schemaName.Length == 0 || null == uniqueName || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_COLLECTQUERYDEF_ALTERDIALOG).TraceError,
                   "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(442, 1,
                   "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // Single quotes are doubled so the names can sit inside the SQL string literals.
            string aFilter = " and fktab.owner ='" + schemaName.Replace("'", "''") + "' and fktab.tabname = '" + uniqueName.Replace("'", "''") + "'";
            string statement = getSQLDetails(aFilter);
            return base.GetSQLCommand(statement);
        }

        private string getSQLDetails(string aFilter)
        {
            // Build the statement
            string statement =
 "select fkcons.constrname as \"CONSTNAME\", t1.tabschema as \"TABSCHEMA\", t1.tabname as \"TABNAME\"," +
 "t1.reftabschema as \"REFTABSCHEMA\", t1.reftabname as \"REFTABNAME\",   t1.refkeyname as \"REFKEYNAME\", " +
 "t1.delete_rule as \"DELETE_RULE\",t1.update_rule as \"UPDATE_RULE\", fkcols.colname as   \"FKCOLUMN_NAME\", fkcols.colno as \"FLCOLSEQ\",t1.pkcolumn_name as \"PKCOLUMN_NAME\", t1.pkcolseq as \"PKCOLSEQ\" " +
 "from informix.sysconstraints fkcons, informix.syscolumns fkcols,   informix.sysindexes i, " +

 "(Select c.constrid as fkkeyid, fktab.tabid as fktabid, " +
 "fktab.owner as tabschema,  fktab.tabname as tabname,b.owner as reftabschema," +
 "b.tabname as reftabname, a.constrname as refkeyname  ,e.colno as pkcolseq, e.colname as pkcolumn_name , c.updrule as update_rule,c.delrule as delete_rule " + " from informix.sysreferences c, informix.systables b, informix.sysconstraints a, informix.syscolumns e, informix.sysindexes I , informix.systables fktab   where" +
 " c.primary = a.constrid and c.ptabid = b.tabid and e.tabid = a.tabid " + aFilter + " and  i.idxname = a.idxname and e.colno IN (I.part1, I.part2, I.part3,I.part4, I.part5,I.part6, I.part7, I.part8, I.part9, I.part10, I.part11,I.part12, I.part13, I.part14,I.part15, I.part16)) as t1 where" +

 " fkcons.constrid = t1.fkkeyid and fkcols.tabid = fktabid and fkcons.tabid = fktabid and fkcons.idxname = i.idxname and  fkcols.colno IN(I.part1, I.part2, I.part3,I.part4, I.part5,I.part6, I.part7, I.part8, I.part9, I.part10, I.part11,  I.part12, I.part13, I.part14,I.part15, I.part16) ";

 // Rows are ordered by table, then constraint, then column number. This keeps each key's columns
 // together and in sequence.
 string selectCols = " ORDER BY  t1.tabschema , t1.tabname ,fkcons.constrname,fkcols.colno";
 return statement + selectCols;

    }

        public override string ConvertOnDeleteRuleToString(string catalogStr)
        {
            string actionOnDelete = "";
            try
            {
                // A null or blank rule yields "", which means no ON DELETE clause is generated.
                if (null == catalogStr || catalogStr.Trim().Length == 0)
                    return actionOnDelete;
                char[] cArray = catalogStr.ToCharArray();
                switch (cArray[0])
                {
                    // Only a leading 'C' maps to CASCADE. Every other code gives "", so no ON
                    // DELETE clause is emitted for it.
                    case 'C': actionOnDelete = "CASCADE"; break;
                    default: actionOnDelete = ""; break;
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError,
                    "Error converting onDelete to string");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMPONENT_ALTERDIALOG_PROVIDER).TraceError,
                    ex.Message);
                VsaiDB2Trace.FncData(441, 1,
                    "Error converting onDelete to string");
                VsaiDB2Trace.FncData(441, 1,
                    ex.Message);
            }
            return actionOnDelete;
        }

    }
}
