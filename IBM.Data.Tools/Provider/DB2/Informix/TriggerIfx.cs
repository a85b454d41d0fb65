using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

using System;
using System.Collections.Generic;
using System.Collections;
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// Builds trigger DDL for Informix. Each step catches its own errors, logs the stack trace and
    /// returns null or partial text.
    /// </summary>
    public class TriggerIfx : VSTrigger
    {
        private const String USER = "USER";
        // A drop script comments out the DROP statement; "@" ends it when no separator is set.
        private const String DropSourceLine = "-- ";
        private const String DropSourceSeparator = "@";
        private VSConnection vsConn;
        /// <summary>
        /// This is never set to true in this class, so the schema reset at the end of
        /// GenerateAlterStatement does not run from here.
        /// </summary>
        private bool setCurrentSchema = false;


        public TriggerIfx(VSConnection vsConnection) : base(vsConnection) 
        {
            vsConn = vsConnection;
        }


        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new TriggerPropertiesIfx(VsConnectionInst.DataConn);
        }


        /// <summary>
        /// Informix triggers get no comment statements, so changed comments add nothing to the
        /// alter script.
        /// </summary>
        public override String GetComments(ITrigger iTrig)
        {
            return null;
        }

        /// <summary>
        /// A deleted trigger yields a separator and then its drop; an edited trigger yields a
        /// separator and then a full create, which is also written back to TriggerCode. Any other
        /// flag returns null.
        /// </summary>
        public override String GetAlterDDL(ITrigger iTrig)
        {
            String ddlCode = null;
            try
            {
                Trigger trigger = iTrig as Trigger;//convert into Trigger

                // If iTrig is not a Trigger, this line throws; the exception is logged and null is
                // returned.
                if (trigger.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
                {
                    ddlCode += "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";//next statement

                    ddlCode += GetDropDDL(trigger);//attach drop DDL
                }
                else if (trigger.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                {
                    ddlCode += "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";//next statement
                    String createCode = GetCreateDDL(trigger);//attach create DDL
                    if (createCode != null)
                    {
                        ddlCode += createCode;
                        //Update this new create statement to the object
                        trigger.TriggerCode = createCode;
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(479, 1, e.StackTrace);
            }

            return ddlCode;
        }

        /// <summary>
        /// Assembles CREATE TRIGGER name [INSTEAD OF] event [OF cols] ON table [REFERENCING ...],
        /// then the text and mode, each on its own line. It returns null for a non-Trigger.
        /// </summary>
        public override String GetCreateDDL(ITrigger iTrig)
        {
            String ddl = null;
            try
            {
                Trigger trigger = iTrig as Trigger;//convert into Trigger
                if (trigger == null)
                {
                    return ddl;
                }
                //obtain interested properties from the generic trigger object
                ddl = "CREATE TRIGGER ";
                ddl += Utilities.CombineTheNames(trigger.SchemaName, trigger.Name, null) + "\r\n";


                // The static designer type is shared by all instances, so a VIEW designer makes
                // every trigger built here an INSTEAD OF trigger.
                if (TriggerPropertiesIfx.typeOfDesigner.Equals("VIEW"))
                {
                    ddl += " INSTEAD OF ";
                }

                //trigger event
                if (trigger.TriggerEvent != null)
                {
                    // The event is matched against localized labels rather than keywords; any
                    // label that is not insert, update or select falls through to DELETE.
                    if (trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
                    {
                        ddl += Trigger.TRIGGER_EVENTLIST.INSERT.ToString();//"INSERT"
                    }
                    else if (trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()) ||
                             trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()))
                    {
                        if (trigger.TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
                        {
                            ddl += Trigger.TRIGGER_EVENTLIST.UPDATE.ToString();//"UPDATE"
                        }
                        else
                        {
                            ddl += Trigger.TRIGGER_EVENTLIST.SELECT.ToString();//"SELECT"
                        }

                        // The column list is used only for UPDATE and SELECT; when it is empty the
                        // OF clause is left out.
                        SortedList tc = trigger.TriggerColumns;
                        if (tc != null && tc.Count > 0)
                        {
                            ddl += " OF ";

                            IEnumerator tce = tc.Keys.GetEnumerator();
                            //Get the columns one by one
                            while (tce.MoveNext())
                            {
                                Core col = tc[tce.Current] as Core;
                                ddl += col.Name + ", ";//get col name from the list
                            }
                            //Get rid of the last comma for a clear statement
                            ddl = ddl.Substring(0, ddl.Length - 2);
                        }//TriggerColumns != null && TriggerColumns.Count > 0

                    }
                    else
                    {
                        ddl += Trigger.TRIGGER_EVENTLIST.DELETE.ToString();//"DELETE"
                    }
                }

                ddl += " ON ";
                ddl += Utilities.CombineTheNames(trigger.ParentSchemaName, trigger.ParentName, null);
                
                //Referencing Condition
                if ((trigger.OldRowRef != null && trigger.OldRowRef.Trim() != "") ||
                    (trigger.NewRowRef != null && trigger.NewRowRef.Trim() != ""))
                {
                    ddl += " REFERENCING ";

                    if (trigger.OldRowRef != null && trigger.OldRowRef.Trim() != "")
                    {
                        ddl += "OLD AS " + trigger.OldRowRef + " ";
                    }

                    if (trigger.NewRowRef != null && trigger.NewRowRef.Trim() != "")
                    {
                        ddl += "NEW AS " + trigger.NewRowRef + " ";
                    }
                }

                //Text
                ddl += "\r\n";
                if (trigger.TriggerText != null)
                {
                    ddl += trigger.TriggerText;
                }

                ddl += "\r\n";
                if (trigger.TriggerMode != null)
                {
                    ddl += trigger.TriggerMode + "\r\n";
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(478, 1, e.StackTrace);
            }


            return ddl;
        }


        /// <summary>
        /// Returns null for null input; a non-Trigger throws inside the try, which is logged, and
        /// null is returned.
        /// </summary>
        public override String GetDropDDL(ITrigger iTrig)
        {
            if (iTrig == null)
            {
                return null;
            }

            String ddl = null;
            try
            {
                Trigger trigger = iTrig as Trigger;//convert into Trigger
                ddl = "DROP TRIGGER " +
                        Utilities.CombineTheNames(trigger.SchemaName, trigger.Name, null);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(477, 1, e.StackTrace);
            }
            return ddl;
        }


        public override String GetDropSource(ITrigger dbObject)
        {
            if (dbObject == null)
            {
                return null;
            }

            String src = null;
            String sep;
            try
            {
                // The user's separator setting wins; the default drop separator is used only when
                // no setting can be read.
                if(!IBM.Data.Tools.db2vcxml.UserSettingsUtil.getStatementSeparator(out sep))
                {
                    sep = DropSourceSeparator;
                }

                src = DropSourceLine + GetDropDDL(dbObject) + "\r\n" + sep + "\r\n";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(476, 1, e.StackTrace);
            }

            return src;
        }


        /// <summary>
        /// Every item is dropped no matter what its action flag is, and each drop is followed by a
        /// separator. An empty list returns null.
        /// </summary>
        public override String GenerateDropStatement(List<ITrigger> listOfTrigObjects)//listOfTrigObjects which need to be drop, actionFlag = DROP flag
        {
            //entering
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);
            VsaiDB2Trace.FncEntry(475);

            String alterStatement = null;

            try
            {
                foreach (ITrigger DBObject in listOfTrigObjects)//loop listOfTrigObjects
                {
                    alterStatement += GetDropDDL(DBObject);
                    alterStatement += "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";//next statement
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(475, 1, e.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, alterStatement);
            VsaiDB2Trace.FncData(475, 2, alterStatement);

            //exiting
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);
            return alterStatement;
        }


        /// <summary>
        /// Deleted triggers are skipped. New triggers use their raw text as it is, while others are
        /// rebuilt by GetCreateDDL; the result is stored in TriggerCode.
        /// </summary>
        public override String GenerateCreateStatement(List<ITrigger> listOfTrigObjects)//listOfTrigobjects which need to be created
        {
            //entering
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);
            VsaiDB2Trace.FncEntry(474);

            String alterStatement = null;
            bool logAllGetTextAttempt = false;
            try
            {
                // The list is cast to Trigger here, so an ITrigger of another type throws, and the
                // rest of the list is not processed.
                foreach (Trigger DBObject in listOfTrigObjects)//loop listOfTrigObjects
                {
                    if (!DBObject.ActionFlag.Equals(ServerCore.ACTION_FLAG.DROP.ToString()))//if NOT DELETED
                    {
                        alterStatement += "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";//next statement
                        String tmp = "";
                        // A blank name or blank text does not stop the loop. Every trigger is
                        // still added, and one error at the end reports the whole script.
                        if (DBObject.Name == null || DBObject.Name.Length == 0 || DBObject.TriggerText == null || DBObject.TriggerText.Length == 0)
                        {
                            //can't be blank as the user changed it, which means user intentionally changed the value (can't be blank)
                            logAllGetTextAttempt = true;
                        }

                        if (DBObject.ActionFlag.Equals(ServerCore.ACTION_FLAG.CREATE.ToString()))
                        {
                            tmp += DBObject.TriggerText;
                        }
                        else
                        {
                            tmp = GetCreateDDL(DBObject);
                        }

                        if (tmp != null)
                        {
                            alterStatement += tmp;

                            //Update this new create statement to the object
                            DBObject.TriggerCode = tmp;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(474, 1, e.StackTrace);
                throw;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, alterStatement);

            //exiting
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);

            if (logAllGetTextAttempt)
            {
                String errMsgTitle = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                errMsgTitle += CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                VsaiDB2Trace.FncData(474, 2, errMsgTitle);
                VsaiDB2Trace.FncData(474, 3, alterStatement);
                // This is thrown after the trace exit, so the caller gets the full statement built
                // so far together with the error.
                throw new VSCreateDDLException(errMsgTitle, alterStatement);
            }
            return alterStatement;
        }


        /// <summary>
        /// Returns null when there are no new triggers or when any error is caught. A blank name or
        /// text still throws after the script is built.
        /// </summary>
        public override String GenerateAlterStatement(List<ITrigger> listOfOldTrigObjects, List<ITrigger> listOfNewTrigObjects)
        {
            //entering
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);
            VsaiDB2Trace.FncEntry(473);

            String alterStatement = null;
            bool logAllGetTextAttempt = false;
            if (listOfNewTrigObjects == null || listOfNewTrigObjects.Count == 0)
            {
                return null;
            }

            try
            {
                foreach (ITrigger DBObject in listOfNewTrigObjects)//loop listOfNewTrigObjects
                {
                    Trigger theWrapper = DBObject as Trigger;
                    if (theWrapper.Name == null || theWrapper.Name.Length == 0 || theWrapper.TriggerText == null || theWrapper.TriggerText.Length == 0)
                    {
                            //can't be blank as the user changed it, which means user intentionally changed the value (can't be blank)
                            logAllGetTextAttempt = true;
                    }
                    if (theWrapper.ActionFlag.Equals(ServerCore.ACTION_FLAG.CREATE.ToString()))//if CREATED
                    {
                        // New triggers add only comment changes, and GetComments returns null
                        // here, so this produces no DDL. Matching requires the same schema and the
                        // same trimmed name.
                        foreach (ITrigger oldObject in listOfOldTrigObjects)
                        {
                            Trigger oldWrapper = oldObject as Trigger;
                            // If the new or old name is null, Trim throws; the exception is caught
                            // below and the method returns null.
                            if (theWrapper.SchemaName == oldWrapper.SchemaName && theWrapper.Name.Trim().Equals(oldWrapper.Name.Trim()))
                            {
                                //if old comments not same as new comments, attach the comments
                                if (UIUtilities.IsPropertyChanged(oldWrapper.Comment, theWrapper.Comment))
                                {
                                    alterStatement += GetComments(DBObject);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {//if NOT CREATED
                        alterStatement += GetAlterDDL(DBObject);
                    }
                }

                if (setCurrentSchema)
                {
                    alterStatement += "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";
                    alterStatement += vsConn.SetCurrentSchemaSQL + " " + USER;
                    setCurrentSchema = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(473, 1, e.StackTrace);
                return null;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, "TriggersAlterStatement");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, alterStatement);

            //exiting
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceInfo);

            if (logAllGetTextAttempt)
            {
                String errMsgTitle = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
                errMsgTitle += CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
                VsaiDB2Trace.FncData(473, 2, errMsgTitle);
                VsaiDB2Trace.FncData(473, 3, alterStatement);
                throw new VSCreateDDLException(errMsgTitle, alterStatement);
            }
            return alterStatement;
        }


        /// <summary>
        /// Both parts must be non-empty. The ArgumentException is caught by the method's own
        /// handler, so the caller gets null instead of the exception.
        /// </summary>
        public override VSCommand GetDbObjectDrop(String schemaName, String uniqueName)
        {
            try
            {
                if (schemaName == null || schemaName.Length == 0 ||
                    uniqueName == null || uniqueName.Length == 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_DB2_PROVIDER).TraceError, "ArgumentException: GetDbObjectDrop");
                    VsaiDB2Trace.FncData(472, 1, "ArgumentException: GetDbObjectDrop");
                    throw new ArgumentException("GetDbObjectDrop");
                }

                // The names are put in without quoting or escaping.
                return GetSQLCommand("drop trigger " + schemaName + "." + uniqueName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(472, 2, e.StackTrace);
                return null;
            }
        }


        /// <summary>
        /// Unlike drop, invalid arguments throw to the caller here. Single quotes are doubled, so
        /// O'Brien becomes O''Brien inside the literal.
        /// </summary>
        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_DB2_PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(471, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            String sqlFilter = " and tab.owner =  '" + schemaName.Replace("'", "''") + "' and tab.tabname = '" + uniqueName.Replace("'", "''") + "'";

            return GetSQLCommand(getSQLDetails(sqlFilter));
        }


        #region Support methods


        private String getSQLDetails(String aFilter)
        {
            String sql = null;

            try
            {

                // This joins each trigger with its table and two body rows: datakey 'D' and
                // datakey 'A', joined as TEXT. A trigger without both rows is not returned.
                sql = "Select trig.owner as \"TRIGSCHEMA\", trig.trigname as \"TRIGNAME\", tab.owner as  \"TABSCHEMA\"," +
                      "Tab.tabname as \"TABNAME\", trig.event as \"TRIGEVENT\", TRIM(TRIM(trigbody.data) || ' ' || TRIM(trigbody1.data)) as \"TEXT\" " +
                      "from informix.systriggers trig, informix.systables tab, informix.systrigbody trigbody, " +
                      "(select data, b.trigid as trigid from informix.systrigbody a , informix.systriggers b where b.trigid = a.trigid and a.datakey  in ('A')) as trigbody1  " +
                      "where trig.tabid = tab.tabid and trig.trigid = trigbody.trigid  and trigbody.datakey in('D') and trigbody1.trigid = trig.trigid " + aFilter;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(470, 1, e.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER_OBJECT).TraceError, sql);

            return sql;
        }


        #endregion

    }

}
