/*
 * Builds trigger scripts for the database server: create, drop and alter text for single triggers
 * and for lists of them, plus commands that drop a trigger or read trigger details from the system
 * catalog. GetAlterDDL and GenerateCreateStatement call GetCreateDDL and write its result back
 * into the trigger's db_statement. GetCreateDDL reads that same field as the trigger body, so
 * after generation the field holds the full statement instead of the body. Batch methods join
 * statements with Core.StatementSeparator between CR-LF pairs. Whether INSTEAD OF is emitted
 * depends on the static TriggerPropertiesIfx.typeOfDesigner, which all instances share.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.DataType;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class TriggerIfx : VSTrigger
    {
        private VSConnection cp;

        public TriggerIfx(VSConnection vsConnection) : base(vsConnection)
        {
            cp = vsConnection;
        }

        public override void CreateUIParamPropertyInst()
        {
            // Creates the property object shown for the trigger, bound to the data connection held
            // by the base class.
            UIParamPropertiesInst = new TriggerPropertiesIfx(base.VsConnectionInst.DataConn);
        }

        public override string GetComments(ITrigger iTrig)
        {
            // Always null: no trigger comment text is generated.
            return null;
        }

        public override string GetAlterDDL(ITrigger iTrig)
        {
            String ddl = null;
            try
            {
                Trigger t = iTrig as Trigger;
                // Only drop and create actions produce text; for any other action the method
                // returns null.
                if (t.getdb_action() == Trigger.ACTION_FLAG.ACTION_DROP.ToString())
                {
                    // ddl starts null, and concatenating null with a string in C# yields just the
                    // string, so the result begins with a separator line.
                    ddl = ddl + "\r\n" + Core.StatementSeparator + "\r\n";
                    ddl = ddl + GetDropDDL(t);
                }
                else
                    if (t.getdb_action() == Trigger.ACTION_FLAG.ACTION_CREATE.ToString())
                    {
                        ddl = ddl + "\r\n" + Core.StatementSeparator + "\r\n";

                        string createDDL = GetCreateDDL(t);
                        if (createDDL != null)
                        {
                            ddl = ddl + createDDL;
                            t.setdb_statement(createDDL);
                        }

                    }
            }
            catch (Exception e)
            {

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
            }

            return ddl;
        }

        public override string GetCreateDDL(ITrigger iTrig)
        {
            String ddl = null;
            Trigger trigger = iTrig as Trigger;

            if (trigger != null)
            {
                try
                {
                    // Assembles the statement piece by piece. For an update trigger on columns A
                    // and B, with old alias O and body X, the result reads: CREATE TRIGGER, the
                    // name, CR-LF, UPDATE OF A, B ON, the table, REFERENCING OLD AS O, CR-LF, X,
                    // CR-LF, and then the action text and CR-LF when an action is present.
                    ddl = "CREATE TRIGGER ";
                    ddl += utils.genSQLObjectName(trigger.getschema(), trigger.Name, null) + "\r\n";

                    // Read from a static field on the properties class, so the last designer type
                    // set applies to every trigger built here; only the exact value "VIEW" adds
                    // INSTEAD OF.
                    if (TriggerPropertiesIfx.typeOfDesigner.Equals("VIEW"))
                        ddl += " INSTEAD OF ";

                    // With no event set, no event keyword is written and ON follows the name line
                    // directly.
                    if (trigger.gettrigger_event() != null)
                    {
                        // Events are matched against localized display strings, with both sides
                        // trimmed; any text that is not insert, update or select falls through to
                        // DELETE.
                        if (trigger.gettrigger_event().Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
                        {
                            ddl += Trigger.TRIGGER_EVENTLIST.INSERT.ToString();
                        }
                        else if (trigger.gettrigger_event().Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()) ||
                                 trigger.gettrigger_event().Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()))
                        {
                            if (trigger.gettrigger_event().Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
                                ddl += Trigger.TRIGGER_EVENTLIST.UPDATE.ToString();
                            else
                                ddl += Trigger.TRIGGER_EVENTLIST.SELECT.ToString();

                            // The column list applies to UPDATE and SELECT only; SortedList
                            // enumerates in key order, so the columns appear sorted by key, not in
                            // the order they were added.
                            SortedList columns = trigger.getcolumns();
                            if (columns != null && columns.Count > 0)
                            {
                                ddl += " OF ";
                                foreach (object key in columns.Keys)
                                {
                                    Core column = columns[key] as Core;
                                    ddl = ddl + column.Name + ", ";
                                }
                                // Removes the trailing comma and space left by the loop, e.g. "A,
                                // B, " becomes "A, B".
                                ddl = ddl.Substring(0, ddl.Length - 2);
                            }
                        }
                        else
                        {
                            ddl += Trigger.TRIGGER_EVENTLIST.DELETE.ToString();
                        }
                    }

                    ddl += " ON ";
                    ddl += utils.genSQLObjectName(trigger.gettable_schema(), trigger.gettable_name(), null);

                    // REFERENCING is written only when at least one alias is non-blank; each alias
                    // part ends with a space, e.g. REFERENCING OLD AS O NEW AS N followed by a
                    // space.
                    if ((trigger.getold_refer_name() != null && trigger.getold_refer_name().Trim() != "") ||
                        (trigger.getnew_refer_name() != null && trigger.getnew_refer_name().Trim() != ""))
                    {
                        ddl += " REFERENCING ";
                        if (trigger.getold_refer_name() != null && trigger.getold_refer_name().Trim() != "")
                            ddl = ddl + "OLD AS " + trigger.getold_refer_name() + " ";
                        if (trigger.getnew_refer_name() != null && trigger.getnew_refer_name().Trim() != "")
                            ddl = ddl + "NEW AS " + trigger.getnew_refer_name() + " ";
                    }

                    ddl += "\r\n";
                    // db_statement holds the trigger body at this point; it goes on its own line,
                    // before the optional action text.
                    if (trigger.getdb_statement() != null)
                        ddl += trigger.getdb_statement();

                    ddl += "\r\n";
                    if (trigger.getaction() != null)
                        ddl += trigger.getaction() + "\r\n";
                }
                catch (System.Exception e)
                {
                    // Errors are only traced; the method then returns the text built up to the
                    // failing step.
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
                }
            }
            else
            {
                // A null or non-Trigger argument yields null instead of an exception.
                return null;
            }

            return ddl;
        }

        public override string GetDropDDL(ITrigger iTrig)
        {
            if (iTrig != null)
            {
                try
                {
                    Trigger trigger = iTrig as Trigger;
                    // Gives the bare DROP TRIGGER statement with the name from
                    // utils.genSQLObjectName and no terminator or separator; the callers add
                    // those.
                    return "DROP TRIGGER " + utils.genSQLObjectName(trigger.getschema(), trigger.Name, null);
                }
                catch (System.Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
                }
            }
            else
            {
                return null;
            }

            return null;
        }

        public override string GetDropSource(ITrigger dbObject)
        {
            String terminator = null;

            if (dbObject != null)
            {
                try
                {
                    // Uses the statement terminator from the XML settings when getTerminator
                    // succeeds, otherwise "@".
                    if (!XmlHandlingLib.getTerminator(ref terminator))
                        terminator = "@";
                    // The drop statement is emitted as a SQL line comment, with the terminator on
                    // its own line after it, so running this text does not execute the drop.
                    return "-- " + GetDropDDL(dbObject) + "\r\n" + terminator + "\r\n";
                }
                catch (System.Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
                }
            }
            else
            {
                return null;
            }

            return null;
        }

        public override string GenerateDropStatement(List<ITrigger> listOfTrigObjects)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceInfo);
            String strDropDDL = null;

            try
            {
                // strDropDDL starts null, so an empty list returns null; otherwise each drop
                // statement is followed by a separator line, e.g. DROP TRIGGER a, CR-LF,
                // separator, CR-LF, DROP TRIGGER b, CR-LF, separator, CR-LF.
                foreach (ITrigger trigger in listOfTrigObjects)
                {
                    strDropDDL += GetDropDDL(trigger);
                    strDropDDL = strDropDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, strDropDDL);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceInfo);

            return strDropDDL;
        }

        public override string GenerateCreateStatement(List<ITrigger> listOfTrigObjects)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceInfo);
            String strCreateDDL = null, ddl;
            bool contain = false;

            try
            {
                foreach (ITrigger iTrig in listOfTrigObjects)
                {
                    // Unlike in the drop script, the separator goes before each statement, so the
                    // script starts with a separator line.
                    strCreateDDL = strCreateDDL + "\r\n" + Core.StatementSeparator + "\r\n";

                    ddl = "";

                    Trigger t = iTrig as Trigger;
                    // A trigger without a name or without db_statement marks the batch as invalid,
                    // but generation continues so the whole script can still be passed with the
                    // exception.
                    if (t.Name == null || t.Name.Length == 0 ||
                        t.getdb_statement() == null ||
                        t.getdb_statement().Length == 0)
                    {
                        contain = true;
                    }

                    // For ALTER actions the stored statement is used as it stands; every other
                    // action rebuilds it through GetCreateDDL.
                    if (t.getdb_action().Equals(Trigger.ACTION_FLAG.ACTION_ALTER.ToString()))
                    {
                        ddl += t.getdb_statement();
                    }
                    else
                    {
                        ddl = GetCreateDDL(t);
                    }
                    if (ddl != null)
                    {
                        strCreateDDL += ddl;
                        t.setdb_statement(ddl);
                    }
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
                throw;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, strCreateDDL);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceInfo);

            // Thrown after tracing, so the script is both logged and carried by the exception
            // along with the localized error text.
            if (contain)
            {
                string errDescription = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                errDescription = errDescription + CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";

                throw new VSCreateDDLException(errDescription, strCreateDDL);
            }

            return strCreateDDL;
        }

        public override string GenerateAlterStatement(List<ITrigger> listOfOldTrigObjects, List<ITrigger> listOfNewTrigObjects)
        {
            // Always null: no alter script is produced from the old and new lists.
            return null;
        }

        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            try
            {
                // Both names must be non-empty; they are joined with a dot as given, e.g. S and T1
                // give drop trigger S.T1.
                if (schemaName != null && schemaName.Length != 0 &&
                    uniqueName != null && uniqueName.Length != 0)
                {
                    String strSQL = "drop trigger ";
                    {
                        strSQL += schemaName;
                        strSQL += ".";
                        strSQL += uniqueName;
                    }

                    return base.GetSQLCommand(strSQL);
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_EXCEPTIONS).TraceError, "ArgumentException: GetDbObjectDrop");
                    // This exception is caught by the catch below, so callers of this method
                    // receive null rather than an ArgumentException.
                    throw new System.ArgumentException("GetDbObjectDrop");
                }
            }
            catch (Exception e)
            {

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// Gets a VSCommand object with the settings required to get the trigger details. 
        /// </summary>
        /// <param name="schemaName">Schema to which the trigger object belongs to.</param>
        /// <param name="uniqueName">Unique identifier of the object.</param>
        /// <exception cref="T:System.ArgumentException">
        /// Schema name 'schemaName' should not be null and empty string.
        /// Trigger object 'uniqueName' should not be null and empty string.
        /// </exception>
        /// <returns>VSCommand object to get the trigger details.</returns>        
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Unlike in GetDbObjectDrop, this check is outside any try block, so the
            // ArgumentException reaches the caller.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_EXCEPTIONS).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            else
            {
                // Single quotes are doubled so each value stays inside its SQL string literal,
                // e.g. a'b becomes a''b; the filter matches uniqueName against the table name, so
                // the query returns every trigger on that table.
                string argumentString =
                    " and tab.owner =  '" + schemaName.Replace("'", "''") +
                    "' and tab.tabname = '" + uniqueName.Replace("'", "''") + "'";

                return base.GetSQLCommand(GetZSeriesCatalogQuery(argumentString));
            }
        }

        string GetZSeriesCatalogQuery(string argumentString)
        {
            String query = null;
            try
            {
                // Joins each trigger to its table and to two body rows, matched on trigid: the
                // outer systrigbody row with datakey 'D' and the derived table's row with datakey
                // 'A'. TEXT is the trimmed 'D' data, a space and the trimmed 'A' data. The
                // caller's filter is appended after the last condition, which is why it starts
                // with "and".
                query =
                    "Select trig.owner as \"TRIGSCHEMA\", trig.trigname as \"TRIGNAME\", tab.owner as  \"TABSCHEMA\",Tab.tabname as \"TABNAME\", trig.event as \"TRIGEVENT\", TRIM(TRIM(trigbody.data) || ' ' || TRIM(trigbody1.data)) as \"TEXT\"" +
                    " from systriggers trig, systables tab, systrigbody trigbody, (select data, b.trigid as trigid from systrigbody a ,systriggers b where b.trigid = a.trigid and a.datakey  in ('A')) as trigbody1 " +
                    " where trig.tabid = tab.tabid" +
                    " and trig.trigid = trigbody.trigid " +
                    " and trigbody.datakey in('D') and trigbody1.trigid = trig.trigid " +
                    argumentString;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, e.StackTrace);
            }

            // The finished query is logged before it is returned; if building it failed, null is
            // traced and returned.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, "ZSeriesCatalogQuery");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_UTILITY).TraceError, query);

            return query;
        }
    }
}
