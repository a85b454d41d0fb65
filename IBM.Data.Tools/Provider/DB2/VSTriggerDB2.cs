using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.UI.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    public class VSTriggerDB2 : VSTrigger
    {
        private const string USER = "USER";
        
        IBM.Data.Tools.Provider.Common.VSConnection vsConn;
        private bool setCurrentSchema = false;
        /// <summary>
        /// setCurrentSchema is shared state across calls: an alter or source-change step sets it
        /// after switching the current schema to a trigger's qualifier, and the next create step or
        /// the end of a batch generation emits a switch back to USER and clears it.
        /// </summary>
        public VSTriggerDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            vsConn = vsConnection;
        }


        /// <summary>
        /// This command is called to create the provider specific object
        /// UIParamPropertiesInst, which is used to show the properties in provider
        /// specific property page.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {    
            UIParamPropertiesInst = new TriggerPropertiesDB2(VsConnectionInst.DataConn);
        }

        /// <summary>
        /// This command generates a comment DDL for the indicated trigger.
        /// </summary>
        /// <param name="iTrig">Packaged trigger and user updated properties.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GetComments(ITrigger iTrig)
        {
            String str = null;

            try
            {
                Trigger trigger = iTrig as Trigger;
                if (trigger.Comment != null)
                {
                    bool commentDefined = false;
                    // For a source-change trigger the COMMENT statement is emitted even when the
                    // comment is blank, so clearing a comment in the editor also clears it on the
                    // server. For other actions, a blank comment produces no statement.
                    if (trigger.ActionFlag.Equals(ServerCore.ACTION_FLAG.ALTER.ToString()))
                    {
                        commentDefined = true;
                    }
                    else if (trigger.Comment.Trim() != "")
                    {
                        commentDefined = true;
                    }
                    if (commentDefined == true)
                    {
                        // Starting from null, C# string concatenation treats null as empty, so the
                        // result begins with the separator and not with the text "null".
                        str = str + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                        str += "COMMENT ON TRIGGER ";
                        str += Utilities.CombineTheNames(trigger.SchemaName, trigger.Name, null);

                        // FormatUserComment is applied so the text is valid inside the quoted
                        // literal of COMMENT ON.
                        str += " IS '" + SQLIdentifierFormatter.FormatUserComment(trigger.Comment) + "'";
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(70, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }
            return str;
        }

        /// <summary>
        /// This command generates an alter DDL for the trigger specified. 
        /// </summary>
        /// <param name="iTrig">Data structure containing the updated attributes supplied by the user.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GetAlterDDL(ITrigger iTrig)
        {
            String returnValue = null;

            try
            {
                Trigger trigger = iTrig as Trigger;
                if (trigger.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
                {
                    //drop trigger
                    returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    returnValue += GetDropDDL(trigger);
                }
                else if (trigger.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
                {
                    // Switches the session back to USER before a generated CREATE when an earlier
                    // alter in the same batch moved it to a trigger's qualifier.
                    if (setCurrentSchema)
                    {
                        returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                        returnValue = returnValue + vsConn.SetCurrentSchemaSQL + " " + USER;
                        setCurrentSchema = false;
                    }
                    returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    //create the trigger
                    string createPartStmt = GetCreateDDL(trigger);
                    if (createPartStmt != null)
                    {
                        returnValue += createPartStmt;
                        // The exact text sent to the server is stored back on the trigger as
                        // TriggerCode.
                        trigger.TriggerCode = createPartStmt;

                        string commentStmt = GetComments(trigger);    
                        if (commentStmt != null)
                        {
                            returnValue += commentStmt;
                        }
                    }
                }
                else if (trigger.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                {
                    // An alter is emitted as a DROP followed by the full CREATE text, because the
                    // trigger is recreated rather than altered in place.
                    returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    //drop trigger
                    returnValue += GetDropDDL(trigger);

                    returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    //add set current schema, use the trigger's qualifier
                    if (vsConn != null && vsConn.SetCurrentSchemaSQL != null && trigger.Qualifier != null)
                    {
                        returnValue += setCurrentSchemaSQL(trigger.Qualifier);
                        returnValue = returnValue + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                        setCurrentSchema = true;
                    }

                    //Source code sent from client side should already be a valid create trigger statement.
                    //For the case of alter single trigger, we need to add comments
                    returnValue += trigger.TriggerText;
                    string commentStmt = GetComments(trigger);
                    if (commentStmt != null)
                    {
                        // GetComments is called a second time here; it has no side effects, so the
                        // result equals commentStmt.
                        returnValue += GetComments(trigger);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(71, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }


            return returnValue;
        }

        public virtual string setCurrentSchemaSQL(string schemaName)
        {
            return vsConn.SetCurrentSchemaSQL + " " + schemaName;
        }

        /// <summary>
        /// This command generates a create DDL for the trigger specified. 
        /// </summary>
        /// <param name="iTrig">DataBase Object Trigger.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GetCreateDDL(ITrigger iTrig)
        {
            String str = null;

            try
            {
                Trigger trigger = iTrig as Trigger;
                // A non-Trigger input returns null, and callers skip null create text.
                if (trigger == null)
                {
                    return str;
                }

                str = "CREATE TRIGGER ";
                str = str + Utilities.CombineTheNames(trigger.SchemaName, trigger.Name, null) + "\r\n";

                //Trigger time
                if (trigger.TriggerTime != null)
                {
                    // TriggerTime holds the localized display text, so it is compared with the
                    // loaded resource strings and not with SQL keywords. Any value that matches
                    // neither BEFORE nor AFTER is treated as INSTEAD OF.
                    if (trigger.TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE").Trim()))
                    {
                        // DB2 requires NO CASCADE with BEFORE triggers.
                        str += "NO CASCADE BEFORE";
                    }
                    else if (trigger.TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER").Trim()))
                    {
                        str += "AFTER";
                    }
                    else
                    {
                        //if TriggerTime == CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF")
                        str += "INSTEAD OF";
                    }

                    str += " ";
                }

                // Trigger Event and associated columns
                if (trigger.TriggerEvent != null)
                {
                    if (trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
                        str += Trigger.TRIGGER_EVENTLIST.INSERT.ToString();
                    else if (trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
                    {
                        str += Trigger.TRIGGER_EVENTLIST.UPDATE.ToString();
                        // INSTEAD OF UPDATE triggers take no column list, so OF columns is emitted
                        // only for BEFORE and AFTER, or when no time is set.
                        if (trigger.TriggerTime == null || !trigger.TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF").Trim()))
                        {
                            //if TriggerTime == CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF"), we don't need the column
                            SortedList columns = trigger.TriggerColumns;
                            if (columns != null && columns.Count > 0)
                            {
                                str += " OF ";
                                // SortedList enumerates in key order, so the column list follows
                                // key order and not the order in which the columns were chosen.
                                IEnumerator numer = columns.Keys.GetEnumerator();
                                while (numer.MoveNext())
                                {
                                    Core column = columns[numer.Current] as Core;
                                    str += column.Name + ", ";
                                }
                                // Removes the trailing ", " left by the loop; with columns A and B
                                // the text "OF A, B, " becomes "OF A, B".
                                str = str.Substring(0, str.Length - 2);
                            }
                        }
                    }
                    else
                        str += Trigger.TRIGGER_EVENTLIST.DELETE.ToString();
                }

                //trigger action
                str += " ON ";

                //this is actually the associated object
                str += Utilities.CombineTheNames(trigger.ParentSchemaName, trigger.ParentName, null);

                //referencing clause 
                if ((trigger.OldRowRef != null && trigger.OldRowRef.Trim() != "") ||
                    (trigger.NewRowRef != null && trigger.NewRowRef.Trim() != "") ||
                    (trigger.OldTableRef != null && trigger.OldTableRef.Trim() != "") ||
                    (trigger.NewTableRef != null && trigger.NewTableRef.Trim() != ""))
                {
                    // The REFERENCING clause is written only when at least one of the four
                    // correlation names is non-blank, since DB2 rejects an empty REFERENCING.
                    str += "\r\nREFERENCING ";
                    if (trigger.OldRowRef != null && trigger.OldRowRef.Trim() != "")
                    {
                        str = str + "OLD AS " + trigger.OldRowRef + " ";
                    }

                    if (trigger.NewRowRef != null && trigger.NewRowRef.Trim() != "")
                    {
                        str = str + "NEW AS " + trigger.NewRowRef + " ";
                    }

                    if (trigger.OldTableRef != null && trigger.OldTableRef.Trim() != "")
                    {
                        str = str + "OLD_TABLE AS " + trigger.OldTableRef + " ";
                    }

                    if (trigger.NewTableRef != null && trigger.NewTableRef.Trim() != "")
                    {
                        str = str + "NEW_TABLE AS " + trigger.NewTableRef + " ";
                    }
                }

                //Frequency and mode
                if (trigger.TriggerFrequency != null)
                {
                    // Any frequency other than the localized FOR EACH ROW text becomes FOR EACH
                    // STATEMENT.
                    if (trigger.TriggerFrequency.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim()))
                        str += "\r\nFOR EACH ROW  ";
                    else
                        str += "\r\nFOR EACH STATEMENT  ";
                }

                if (trigger.TriggerMode != null)
                {
                    str = str + "MODE " + trigger.TriggerMode + "\r\n";
                }


                if (trigger.TriggerText != null)
                {
                    //The actual trigger code.
                    str += trigger.TriggerText;
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(72, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }


            return str;
        }

        /// <summary>
        /// This command generates a drop DDL for the indicated trigger.
        /// </summary>
        /// <param name="iTrig">Trigger to drop.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GetDropDDL(ITrigger iTrig)
        {
            if (iTrig == null)
                return null;
            string str = null;

            try
            {
                Trigger trigger = iTrig as Trigger;
                str = "DROP TRIGGER " + Utilities.CombineTheNames(trigger.SchemaName, trigger.Name, null);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(73, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }

            return str;
        }


        public override string GetDropSource(ITrigger dbObject)
        {
            if (dbObject == null)
                return null;
            String stmt = null;
            string stmtSeparator;

            try
            {
                if (!UserSettingsUtil.getStatementSeparator(out stmtSeparator))
                {
                    // "@" is the fallback separator used when no user setting is available.
                    stmtSeparator = "@";
                }
                // The DROP is written as a SQL comment, so this source text documents the drop
                // without running it.
                stmt = "-- " + GetDropDDL(dbObject) + "\r\n" + stmtSeparator + "\r\n";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(74, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }

            return stmt;
        }

        /// <summary>
        /// This command generates the statement to drop one or more triggers.
        /// </summary>
        /// <param name="listOfTrigObjects">List of Triggers.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GenerateDropStatement(List<ITrigger> listOfTrigObjects)
        {
            IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncEntry(75);

            String stmt = null;

            try
            {
                foreach (ITrigger iTrig in listOfTrigObjects)
                {
                    // Every drop statement is followed by a separator, including the last one, so
                    // an empty list yields null.
                    stmt += GetDropDDL(iTrig);
                    stmt = stmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(75, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, stmt);
            IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncData(75, (int)VsaiDB2return_codes.vsaiDB2Exit1, "TriggersAlterStatement: " + stmt);
            VsaiDB2Trace.FncRetcode(75, (int)VsaiDB2return_codes.vsaiDB2Rc0);

            return stmt;
        }

        /// <summary>
        /// This command generates the statement to create one or more triggers.
        /// </summary>
        /// <param name="listOfTrigObjects">List of Triggers.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GenerateCreateStatement(List<ITrigger> listOfTrigObjects)
        {
            IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncEntry(76);

            String stmt = null;
            bool userDefinedTrigger = false;

            try
            {
                foreach (Trigger trigger in listOfTrigObjects)
                {
                    stmt = stmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    string createPartStmt = "";
                    // A trigger with no name or no body is still processed so the full script can
                    // be returned, but it marks the whole batch for the exception thrown after
                    // tracing.
                    if ((trigger.Name == null) || (trigger.Name.Length == 0) ||
                        (trigger.TriggerText == null) || (trigger.TriggerText.Length == 0))
                        userDefinedTrigger = true;

                    if (trigger.ActionFlag.Equals(ServerCore.ACTION_FLAG.ALTER.ToString()))
                    {
                        //Add source code is a special case, which has two part
                        //one is set current schema, other one is the sources code
                        if (vsConn != null && vsConn.SetCurrentSchemaSQL != null && trigger.Qualifier != null)
                        {
                            createPartStmt += setCurrentSchemaSQL(trigger.Qualifier);
                            createPartStmt = createPartStmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                            setCurrentSchema = true;
                        }

                        createPartStmt += trigger.TriggerText;
                    }
                    else
                    {
                        // A previous source-change trigger left the session on its qualifier;
                        // resetting to USER before a generated CREATE stops that qualifier from
                        // carrying over to the next trigger.
                        if (setCurrentSchema)
                        {
                            createPartStmt = createPartStmt + vsConn.SetCurrentSchemaSQL + " " + USER;
                            createPartStmt = createPartStmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                            setCurrentSchema = false;
                        }

                        //for other cases
                        createPartStmt += GetCreateDDL(trigger);
                    }

                    if (createPartStmt != null)
                    {
                        stmt += createPartStmt;
                        // The exact text sent to the server is stored back on the trigger as
                        // TriggerCode.
                        trigger.TriggerCode = createPartStmt;

                        string commentStmt = GetComments(trigger);
                        if (commentStmt != null)
                        {
                            stmt += commentStmt;
                        }
                    }


                }

                //after the statements are sent to the server, change the current schema back to USER
                if (setCurrentSchema)
                {
                    stmt = stmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    stmt = stmt + vsConn.SetCurrentSchemaSQL + " " + USER;
                    // Clearing the flag here keeps a later batch on the same instance from
                    // emitting a second, stray reset to USER.
                    setCurrentSchema = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(76, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
                throw;
            }


            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, stmt);
            IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncData(76, (int)VsaiDB2return_codes.vsaiDB2Exit1, stmt);
            VsaiDB2Trace.FncRetcode(76, (int)VsaiDB2return_codes.vsaiDB2Rc0);

            // The exception carries the generated script, so the caller receives both the
            // user-facing message and the DDL built so far, including parts for valid triggers.
            if (userDefinedTrigger)
            {
                string strMessage = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                strMessage = strMessage + CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                throw new VSCreateDDLException(strMessage, stmt);
            }
            return stmt;
        }

        /// <summary>
        /// This command generates the statement to alter one or more triggers.
        /// Triggers whose source changed only get their comment updated when it
        /// differs from the existing one; all other triggers get their alter DDL.
        /// </summary>
        /// <param name="listOfOldTrigObjects">Existing List of Triggers.</param>
        /// <param name="listOfNewTrigObjects">New List of Triggers.</param>
        /// <returns>String containing the ddl.</returns>
        public override string GenerateAlterStatement(List<ITrigger> listOfOldTrigObjects, List<ITrigger> listOfNewTrigObjects)
        {
            IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncEntry(77);

            String stmt = null;
            bool userDefinedTrigger = false;

            if ((listOfNewTrigObjects == null) ||
                (listOfNewTrigObjects.Count == 0))
            {
                return null;
            }

            try
            {
                foreach (ITrigger newTrigger in listOfNewTrigObjects)
                {
                    Trigger newVSTrig = newTrigger as Trigger;

                    if ((newVSTrig.Name == null) || (newVSTrig.Name.Length == 0) ||
                        (newVSTrig.TriggerText == null) || (newVSTrig.TriggerText.Length == 0))
                        userDefinedTrigger = true;

                    if (newVSTrig.ActionFlag.Equals(ServerCore.ACTION_FLAG.ALTER.ToString()))
                    {
                        // For a source-change trigger, the matching old trigger is found by schema
                        // and trimmed name; only a changed comment emits DDL, because the new
                        // source itself is sent through another path. If no old trigger matches,
                        // nothing is emitted for it.
                        foreach (ITrigger oldTrigger in listOfOldTrigObjects)
                        {
                            Trigger oldVSTrig = oldTrigger as Trigger;

                            // SchemaName is compared with ==, which is ordinal and case-sensitive,
                            // while Name is trimmed first; a schema that differs only in padding
                            // will not match.
                            if (newVSTrig.SchemaName == oldVSTrig.SchemaName && newVSTrig.Name.Trim().Equals(oldVSTrig.Name.Trim()))
                            {
                                if (!UIUtilities.IsPropertyChanged(oldVSTrig.Comment, newVSTrig.Comment))
                                    break;

                                stmt += GetComments(newTrigger);

                                break;
                            }
                        }
                    }
                    else
                    {
                        stmt += GetAlterDDL(newTrigger);
                    }
                }

                //after the statements are sent to the server, change the current schema back to USER
                if (setCurrentSchema)
                {
                    stmt = stmt + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
                    stmt = stmt + vsConn.SetCurrentSchemaSQL + " " + USER;
                    // Clearing the flag here keeps a later batch on the same instance from
                    // emitting a second, stray reset to USER.
                    setCurrentSchema = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(77, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
                // Unlike the create path, a failure here returns null and throws away the partial
                // script instead of returning it.
                return null;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, stmt);
            IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceInfo);
            VsaiDB2Trace.FncData(77, (int)VsaiDB2return_codes.vsaiDB2Exit1, stmt);
            VsaiDB2Trace.FncRetcode(77, (int)VsaiDB2return_codes.vsaiDB2Rc0);

            if (userDefinedTrigger)
            {
                string strMessage = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                strMessage = strMessage + CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                throw new VSCreateDDLException(strMessage, stmt);
            }
            return stmt;
        }


        /// <summary>
        /// This command returns the command to drop the trigger
        /// identified by its schema and unique name.
        /// </summary>
        /// <param name="schemaName">Schema of the trigger.</param>
        /// <param name="uniqueName">Unique name of the trigger.</param>
        /// <returns>Command containing the drop statement.</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            try
            {
                if (schemaName == null ||
                    schemaName.Length == 0 ||
                    uniqueName == null ||
                    uniqueName.Length == 0)
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2).TraceError, "ArgumentException: GetDbObjectDrop");
                    // Thrown inside the try block, so it is caught below and the caller receives
                    // null instead of the exception.
                    throw new System.ArgumentException("GetDbObjectDrop");
                }

                // Unlike the other drop builders, this joins the raw names with a dot and does not
                // go through CombineTheNames.
                string dropSQLText = "drop trigger " + schemaName + "." + uniqueName;

                return GetSQLCommand(dropSQLText);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDERDB2CTL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(78, (int)VsaiDB2return_codes.vsaiDB2Error, e.StackTrace);
            }
            return null;
        }
    }
}
