/*
 * Generates DB2 trigger SQL scripts (CREATE, DROP, COMMENT ON and combined alter scripts) from
 * Trigger objects. Each statement is joined with Core.StatementSeparator. GenerateCreateStatement
 * and GenerateAlterStatement loop over triggers and call GetAlterDDL, GetCreateDDL, GetDropDDL and
 * GetComments for each one. When a stored definition is replayed, the default schema is switched
 * to the trigger's schema, and the instance field currentSchemaChanged records that switch so a
 * later step can switch back to USER. Triggers with a missing name or definition do not stop
 * generation: the whole script is still built and then thrown inside a VSCreateDDLException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.Provider.Common.Catalog;

using System.Diagnostics;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// The DB2 implementation of VSTrigger. Its per-instance schema-switch flag carries state
    /// between the generate methods, so one instance should produce one script at a time.
    /// </summary>
    public class VSTriggerDB2 : VSTrigger
    {
        #region constants

        /// <summary>
        /// Appended to the connection's schema-switch statement to return the default schema to the
        /// current user after a trigger-specific switch.
        /// </summary>
        const string USER = "USER";
        #endregion


        /// <summary>
        /// Kept so the generators can read SetCurrentSchemaSQL, the statement prefix used for every
        /// schema switch and reset.
        /// </summary>
        private VSConnection vsConn;
        /// <summary>
        /// True from the moment a schema switch is emitted until the matching USER reset is
        /// emitted. GetAlterDDL sets it without clearing it, so the batch generators close any open
        /// switch at the end of their scripts.
        /// </summary>
        private bool currentSchemaChanged;

        public VSTriggerDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            this.vsConn = vsConnection;
        }

        #region Parameter properties
        /// <summary>
        /// Creates the DB2 trigger property sheet, bound to the data connection of the base class's
        /// connection wrapper.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new TriggerPropertiesDB2(VsConnectionInst.DataConn);
        }
        #endregion

        #region IVSDbObject Members

        /// <summary>
        /// Returns a separator plus a COMMENT ON TRIGGER statement, or null when nothing is to be
        /// commented. A non-Trigger argument leaves trigObj null, and the resulting exception is
        /// traced and null is returned.
        /// </summary>
        public override string GetComments(ITrigger iTrig)
        {
            string fullSQL = null;

            try
            {
                Trigger trigObj = iTrig as Trigger;
                if (trigObj.Comment != null)
                {
                    // For an unchanged trigger (action NONE), even a blank comment is emitted,
                    // giving IS '' so the stored comment is cleared. For added or changed
                    // triggers, only a non-blank comment is emitted.
                    if (trigObj.DBObjectAction().Equals(Trigger.ACTION_FLAG.NONE.ToString()) || trigObj.Comment.Trim() != "")
                    {
                        // fullSQL starts as null, and C# string concatenation treats null as
                        // empty, so the first += simply starts the text.
                        fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                        fullSQL += "COMMENT ON TRIGGER ";
                        fullSQL += FormatUtilities.SQLName(trigObj.Schema, trigObj.Name);
                        fullSQL += " IS '" + SQLIdentifierFormatter.FormatUserComment(trigObj.Comment) + "'";
                    }
                }
            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
            }

            return fullSQL;
        }

        /// <summary>
        /// Builds the script for one trigger based on its action flag: DROP, ADD or CHANGE. Any
        /// other flag leaves the result null. Exceptions are traced and whatever text was built
        /// before the failure is returned.
        /// </summary>
        public override string GetAlterDDL(ITrigger iTrig)
        {
            string fullSQL = null;
            
            try
            {
                Trigger trigObj = iTrig as Trigger;

                // DROP emits only a separator and the DROP TRIGGER statement.
                if (trigObj.DBObjectAction() == Trigger.ACTION_FLAG.DROP.ToString())
                {
                    fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                    fullSQL += GetDropDDL(trigObj);
                }
                else if (trigObj.DBObjectAction() == Trigger.ACTION_FLAG.ADD.ToString())
                {
                    // A schema switch left open by an earlier CHANGE trigger is reset to USER
                    // before the CREATE, so that statement runs under the user's default schema.
                    if (currentSchemaChanged)
                    {
                        //change it back
                        fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                        fullSQL += vsConn.SetCurrentSchemaSQL + " " + USER;
                        currentSchemaChanged = false;
                    }

                    fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                    string sName;
                    // GetCreateDDL returns null on failure, in which case nothing more is added
                    // for this trigger.
                    sName = GetCreateDDL(trigObj);
                    if (sName != null)
                    {
                        fullSQL += sName;
                        // ProcBody is set to the generated CREATE text so later use of the trigger
                        // object reflects exactly what was emitted.
                        trigObj.ProcBody = sName;
                        string commentSQL = GetComments(trigObj);
                        if (commentSQL != null)
                        {
                            fullSQL += commentSQL;
                        }

                    }                    
                }
                else if (trigObj.DBObjectAction() == Trigger.ACTION_FLAG.CHANGE.ToString())
                {

                    // CHANGE drops the existing trigger, switches to its schema, and then replays
                    // the stored definition text rather than regenerating it from properties.
                    fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                    fullSQL += GetDropDDL(trigObj);
                    fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";

                    // The switch is only emitted when the connection supplies a schema-switch
                    // prefix and the trigger has a schema. The flag stays set, so the caller emits
                    // the reset after the last trigger.
                    if (vsConn != null && vsConn.SetCurrentSchemaSQL != null && trigObj.getSchemaName() != null)
                    {
                        fullSQL += setCurrentSchemaSQL(trigObj.getSchemaName());
                        fullSQL += "\r\n" + Core.StatementSeparator + "\r\n";
                        currentSchemaChanged = true;
                    }

                    fullSQL += trigObj.getODefinition();

                    // The action here is CHANGE, so GetComments adds a COMMENT ON only when the
                    // comment is non-blank.
                    string commentSQLOld = GetComments(trigObj);
                    if (commentSQLOld != null)
                    {
                        fullSQL += commentSQLOld;
                    }
                }

            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
            }
            return fullSQL;

        }
        /// <summary>
        /// Joins the connection's schema-switch prefix and the schema name with one space, without
        /// quoting the name. Example: schema S1 gives the prefix followed by " S1". It is virtual
        /// so subclasses can change the form.
        /// </summary>
        public virtual String setCurrentSchemaSQL(String schemaName)
        {
            return vsConn.SetCurrentSchemaSQL + " " + schemaName;
        }
        /// <summary>
        /// Assembles a CREATE TRIGGER statement from the trigger's properties in this order: name,
        /// timing, event, target, REFERENCING, transition tables, granularity, and finally the When
        /// text. Unrecognized or null property values are skipped, which leaves only the
        /// surrounding spaces. A non-Trigger argument returns null.
        /// </summary>
        public override string GetCreateDDL(ITrigger iTrig)
        {
            string fullSQL = null;
	        try
	        {
		        Trigger trigObj = iTrig as Trigger;
                if (trigObj != null)
                {
                    fullSQL = "CREATE TRIGGER ";
                    fullSQL += FormatUtilities.SQLName(trigObj.Schema, trigObj.Name) + "\r\n";

                    // Time holds a localized UI label, so it is compared, trimmed, against the
                    // trimmed CNLS label strings. The BEFORE label is written as NO CASCADE
                    // BEFORE.
                    if (trigObj.Time != null)
                    {
                        if (trigObj.Time.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_TIME_BEFORE.Trim()))
                        {
                            fullSQL += "NO CASCADE BEFORE";
                        }
                        else if (trigObj.Time.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_TIME_AFTER.Trim()))
                        {
                            fullSQL += "AFTER";
                        }
                        else if (trigObj.Time.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_TIME_INSTEADOF.Trim()))
                        {
                            fullSQL += "INSTEAD OF";
                        }
                    }

                    fullSQL += " ";
                    // Event is matched against its localized labels in the same way, and the enum
                    // name INSERT, DELETE or UPDATE is emitted.
                    if (trigObj.Event != null)
                    {
                        if (trigObj.Event.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_EVENT_INSERT.Trim()))
                        {
                            fullSQL += Trigger.TRIGGER_EVENTLIST.INSERT.ToString();
                        }
                        else if (trigObj.Event.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_EVENT_DELETE.Trim()))
                        {
                            fullSQL += Trigger.TRIGGER_EVENTLIST.DELETE.ToString();
                        }
                        else if (trigObj.Event.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_EVENT_UPDATE.Trim()))
                        {
                            fullSQL += Trigger.TRIGGER_EVENTLIST.UPDATE.ToString();

                            // A column list is added only to UPDATE triggers that are not INSTEAD
                            // OF.
                            if (trigObj.Time == null || !trigObj.Time.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_TIME_INSTEADOF.Trim()))
                            {
                                // Columns is a SortedList, so the column names appear in sorted
                                // key order rather than in the table's column order.
                                SortedList columns = trigObj.Columns;
                                if (columns != null && columns.Count > 0)
                                {
                                    fullSQL += " OF ";
                                    // Each name is followed by ", " and the final two characters
                                    // are cut off afterwards. Example: keys A and B produce " OF
                                    // A, B, ", which is trimmed to " OF A, B".
                                    foreach (string item in columns.Keys)
                                    {
                                        BravoZa.Core cObj = columns[item] as Core;
                                        fullSQL += cObj.Name + ", ";
                                    }
                                    //remove the last 2 chars
                                    fullSQL = fullSQL.Substring(0, fullSQL.Length - 2);
                                }
                            }

                        }
                    }//end of event != null


                    // The target is qualified through FormatUtilities.SQLName, using Target as the
                    // schema part and Targetname as the object name.
                    fullSQL += " ON ";
                    fullSQL += FormatUtilities.SQLName(trigObj.Target, trigObj.Targetname);
                    // The two branches produce the same result: a REFERENCING header appears only
                    // when the old or new row name is non-blank, and it is followed by NEW AS
                    // before OLD AS, each only when non-blank.
                    if (trigObj.COldName != null)
                    {
                        if (trigObj.COldName.Trim() != "")
                        {
                            //Two cases : new row or new table 
                            fullSQL += "\r\nREFERENCING ";
                            if (trigObj.CNewName != null)
                            {
                                if (trigObj.CNewName.Trim() != "")
                                {
                                    fullSQL += "NEW AS " + trigObj.CNewName + " ";
                                }
                            }
                            if (trigObj.COldName != null)
                            {
                                if (trigObj.COldName.Trim() != "")
                                {
                                    fullSQL += "OLD AS " + trigObj.COldName + " ";
                                }
                            }
                        }
                    }
                    else
                    {
                        if (trigObj.CNewName != null)
                        {
                            if (trigObj.CNewName.Trim() != "")
                            {
                                //Two cases : new row or new table 
                                fullSQL += "\r\nREFERENCING ";
                                if (trigObj.CNewName != null)
                                {
                                    if (trigObj.CNewName.Trim() != "")
                                    {
                                        fullSQL += "NEW AS " + trigObj.CNewName + " ";
                                    }
                                }
                                if (trigObj.COldName != null)
                                {
                                    if (trigObj.COldName.Trim() != "")
                                    {
                                        fullSQL += "OLD AS " + trigObj.COldName + " ";
                                    }
                                }
                            }
                        }

                    }
                    // The transition table aliases NEW_TABLE AS and OLD_TABLE AS are appended
                    // after any row aliases, each only when non-blank.
                    bool hasRowAlias = (trigObj.COldName != null && trigObj.COldName.Trim() != "")
                        || (trigObj.CNewName != null && trigObj.CNewName.Trim() != "");
                    bool hasTableAlias = (trigObj.CNewTable != null && trigObj.CNewTable.Trim() != "")
                        || (trigObj.COldTable != null && trigObj.COldTable.Trim() != "");
                    if (!hasRowAlias && hasTableAlias)
                    {
                        fullSQL += "\r\nREFERENCING ";
                    }
                    if (trigObj.CNewTable != null)
                    {
                        if (trigObj.CNewTable.Trim() != "")
                        {
                            fullSQL += "NEW_TABLE AS " + trigObj.CNewTable + " ";
                        }
                    }
                    if (trigObj.COldTable != null)
                    {
                        if (trigObj.COldTable.Trim() != "")
                        {
                            fullSQL += "OLD_TABLE AS " + trigObj.COldTable + " ";
                        }
                    }
                            
                    // INSTEAD OF always gets FOR EACH ROW. Other timings take their granularity
                    // from the localized Frequency label, and nothing is emitted if the label does
                    // not match.
                    if (trigObj.Time != null)
                    {
                        if (trigObj.Time.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_TIME_INSTEADOF.Trim()))
                        {
                            fullSQL += "\r\nFOR EACH ROW  ";
                        }
                        else
                        {
                            if (trigObj.Frequency != null)
                            {
                                if (trigObj.Frequency.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_FREQUENCY_EACHSTATEMENT.Trim()))
                                {
                                    fullSQL += "\r\nFOR EACH STATEMENT  ";
                                }
                                else if (trigObj.Frequency.Trim().Equals(CNLS.TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW.Trim()))
                                {
                                    fullSQL += "\r\nFOR EACH ROW  ";
                                }
                            }
                        }
                    }

                    // The When text is appended exactly as stored, with no separator or keyword
                    // added in front of it.
                    if (trigObj.When != null)
                    {
                        fullSQL += trigObj.When;
                    }
                }
	        }
	        catch (System.Exception e)
	        {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
	        }
            return fullSQL;
        }
       

        /// <summary>
        /// Returns "DROP TRIGGER" followed by the qualified schema and name, or null for a null
        /// argument or when building the statement throws.
        /// </summary>
        public override string GetDropDDL(ITrigger iTrig)
        {
            string fullSQL;
            if (iTrig == null)
            {
                fullSQL = null;
            }
            else
            {
                try
                {
                    Trigger trigObj = iTrig as Trigger;
                    fullSQL = "DROP TRIGGER " + FormatUtilities.SQLName(trigObj.Schema, trigObj.Name);

                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
                    return null;
                }
            }
            return fullSQL;
        }

        /// <summary>
        /// Produces a commented-out DROP statement followed by a terminator line. Example: with
        /// terminator @ the result is "-- DROP TRIGGER &lt;name&gt;", a line break, "@", and a line
        /// break.
        /// </summary>
        public override string GetDropSource(ITrigger dbObject)
        {
            string fullSQL;
            if (dbObject == null)
            {
                fullSQL = null;
            }
            else
            {
                try
                {
                    string DDLTERMINATOR;  
                    // The catalog's configured DDL terminator is used when available, otherwise @
                    // is used.
                    if (!VSCatDDLTerm.GetDDLTerm(out DDLTERMINATOR))
                    {
                        DDLTERMINATOR = "@";
                    }
                    fullSQL = "-- " + GetDropDDL(dbObject) + "\r\n" + DDLTERMINATOR + "\r\n";

                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
                    return null;
                }
            }
            return fullSQL;
        }


        /// <summary>
        /// Concatenates a DROP statement and a separator for each trigger in the list. An empty
        /// list returns null, and a null list causes an exception that is traced, after which null
        /// is returned.
        /// </summary>
        public override string GenerateDropStatement(List<ITrigger> listOfTrigObjects)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);
            string s = null;
            try
            {
                
                foreach (ITrigger d in listOfTrigObjects)
                {
                    s += GetDropDDL(d);
                    s += "\r\n" + Core.StatementSeparator + "\r\n";
                }
                
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
            }

            // The finished script is written to the trace at error level on every call, not only
            // when a failure occurs.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, "TriggersAlterStatement" );
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, s);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);
            return s;
        }

        /// <summary>
        /// Builds a create script for every trigger in the list. A separator is placed before each
        /// one, and any open schema switch is closed at the end.
        /// </summary>
        public override string GenerateCreateStatement(List<ITrigger> listOfTrigObjects)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);
            String sb = null;
            bool isError = false;

            try
            {
                foreach (ITrigger t in listOfTrigObjects)
                {
                    Trigger trigObj = (Trigger)t;
                    sb += "\r\n" + Core.StatementSeparator + "\r\n";
                    string ddl;
                    ddl = "";
                    // A missing name or stored definition is only recorded at this point.
                    // Generation continues so the exception thrown at the end can carry the full
                    // script.
                    if (trigObj.Name == null || trigObj.Name.Length == 0
                        || trigObj.getODefinition() == null || trigObj.getODefinition().Length == 0)
                    {
                        isError = true;
                    }

                    // Action NONE means the trigger already exists, so its stored definition is
                    // replayed under its own schema. The switch is emitted again for every such
                    // trigger, even when the schema is unchanged.
                    if (trigObj.DBObjectAction().Equals(Trigger.ACTION_FLAG.NONE.ToString()))
                    {
                        if (vsConn != null && vsConn.SetCurrentSchemaSQL != null && trigObj.getSchemaName() != null)
                        {
                            ddl += setCurrentSchemaSQL(trigObj.getSchemaName());
                            ddl += "\r\n" + Core.StatementSeparator + "\r\n";
                            currentSchemaChanged = true;
                        }
                        ddl += trigObj.getODefinition();
                    }
                    else
                    {
                        // New or edited triggers are regenerated from their properties, so an open
                        // switch is first reset to USER. The reset follows the separator at the
                        // head of this trigger's entry.
                        if (currentSchemaChanged)
                        {
                            //change it back
                            sb += vsConn.SetCurrentSchemaSQL + " " + USER;
                            sb += "\r\n" + Core.StatementSeparator + "\r\n";
                            currentSchemaChanged = false;
                        }
                        ddl = GetCreateDDL(trigObj);
                    }

                    if (ddl != null)
                    {
                        sb += ddl;
                        // ProcBody receives the text emitted for this trigger before its comment
                        // is generated.
                        trigObj.ProcBody = ddl;
                        string commentSQL = GetComments(trigObj);
                        if (commentSQL != null)
                        {
                            sb += commentSQL;
                        }
                    }
                }

                // Closes a switch left open by the last replayed definition, so the script always
                // ends under the USER schema.
                if (currentSchemaChanged)
                {
                    //change it back
                    sb += "\r\n" + Core.StatementSeparator + "\r\n";
                    sb += vsConn.SetCurrentSchemaSQL + " " + USER;
                    currentSchemaChanged = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
                throw;
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, sb);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);
            // The script has already been traced. The exception carries the localized diagnostic
            // text together with the script in sb.
            if (isError)
            {
                string DiagText = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                DiagText += CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                throw new VSCreateDDLException(DiagText, sb);
            }
            return sb;
        }

        /// <summary>
        /// Builds the alter script from the new trigger list. The old list is used only to detect
        /// comment changes on triggers whose action is NONE. A null or empty new list returns null
        /// before tracing starts, and any exception returns null rather than a partial script.
        /// </summary>
        public override string GenerateAlterStatement(List<ITrigger> listOfOldTrigObjects, List<ITrigger> listOfNewTrigObjects)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);
            string sb = null;
            bool isError = false;

            if (listOfNewTrigObjects == null)
            {
                return null;
            }
            if (listOfNewTrigObjects.Count == 0)
            {
                return null;
            }

            try
            {
                foreach (ITrigger t in listOfNewTrigObjects)
                {

                    Trigger trigObj = t as Trigger;

                    if (trigObj.Name == null || trigObj.Name.Length == 0
                        || trigObj.getODefinition() == null || trigObj.getODefinition().Length == 0)
                    {
                        isError = true;
                    }

                    // Triggers with an action other than NONE are delegated to GetAlterDDL, which
                    // may open a schema switch that is reset after the loop.
                    if (!trigObj.DBObjectAction().Equals(Trigger.ACTION_FLAG.NONE.ToString()))
                    {
                        sb += GetAlterDDL(t);
                    }
                    else
                    {
                        // An unchanged trigger is matched to its old version by Schema and by
                        // trimmed Name. Only the first match is examined, and a COMMENT ON is
                        // emitted only when UIUtilities reports the comment as changed.
                        foreach (ITrigger o in listOfOldTrigObjects)
                        {
                            Trigger oldTrigObj = o as Trigger;
                            if (trigObj.Schema == oldTrigObj.Schema && trigObj.Name.Trim().Equals(oldTrigObj.Name.Trim()))
                            {
                                if (UIUtilities.IsPropertyChanged(oldTrigObj.Comment, trigObj.Comment))
                                    sb += GetComments(t);
                                break;
                            }
                        }
                    }

                }

                // Closes any switch opened by a CHANGE trigger inside GetAlterDDL.
                if (currentSchemaChanged)
                {
                    //change it back
                    sb += "\r\n" + Core.StatementSeparator + "\r\n";
                    sb += vsConn.SetCurrentSchemaSQL + " " + USER;
                    currentSchemaChanged = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
                return null;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, sb);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceInfo);

            if (isError)
            {
                string DiagText = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                DiagText += CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                throw new VSCreateDDLException(DiagText, sb);
            }
            return sb;

        }


        #endregion

        #region IVSLifeCycle Members

        /// <summary>
        /// Builds the drop command for a trigger selected in the database explorer. An empty schema
        /// or name throws ArgumentException, which this method's own catch traces, so the caller
        /// receives null rather than the exception.
        /// </summary>
        public override VSCommand GetDbObjectDrop(String schemaName, String uniqueName)
        {
            try
            {
                if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.EXPLORER).TraceError, "ArgumentException: GetDbObjectDrop");
                    throw new ArgumentException("GetDbObjectDrop");
                }

                // Both parts are quoted separately and joined with a dot, so names containing dots
                // or mixed case are kept exactly as given.
                string sql = "drop trigger " + QuoteIdentifier(schemaName) + "." + QuoteIdentifier(uniqueName);

                return GetSQLCommand(sql);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Wraps the identifier in double quotes and doubles any embedded quote. Example: my"trig
        /// becomes "my""trig". A null identifier throws, which GetDbObjectDrop rules out by
        /// checking first.
        /// </summary>
        private static string QuoteIdentifier(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        #endregion
    }
}
