/*
 * Produces a create script by running a database command-line utility from the install's bin
 * directory and returning its standard output as a one-row, one-column table. ExecuteScript does
 * the run and builds the table. CollectResults and TakeMessages both call ExecuteScript and turn
 * its data set or error text into status 1 or 2. CollectResults pushes the data set and messages
 * to listeners, while TakeMessages returns the data set in a list, sends the status through
 * ReportCode and hands error text back through its out value. The constructors store the target
 * names and arguments, then register the passed listener through OnAttached.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Tasks
{
    public class CreateScriptTask : DebugSession
    {
        private ObjectType objectType;
        private string instanceName;
        private string nodeName;
        private string product;
        private string tableName;
        private string resultName;
        private string port;
        /// <summary>
        /// This is passed unchanged as the utility's argument string. The utility only runs when
        /// both this and the port have text.
        /// </summary>
        private string commandArguments;
        /// <summary>
        /// This names both the result table and its single column. When it has no text, the utility
        /// still runs but no data set is built.
        /// </summary>
        private string columnName;

        public ObjectType GetObjectType()
        {
            return this.objectType;
        }

        /// <summary>
        /// Returns the instance name. Like GetChannel, GetState and Close3, it hides a base member
        /// with new, so the value a caller gets depends on the static type it calls through.
        /// </summary>
        public new string BeginAsync()
        {
            return this.instanceName;
        }

        public new string GetChannel()
        {
            return this.nodeName;
        }

        public string GetProduct()
        {
            return this.product;
        }

        public string TableName()
        {
            return this.tableName;
        }

        public string ResultName()
        {
            return this.resultName;
        }

        public new string GetState()
        {
            return this.port;
        }

        public string CommandArguments()
        {
            return this.commandArguments;
        }

        /// <summary>
        /// Returns the column name. ExecuteScript reads it through this getter to name the table,
        /// the column and the cell.
        /// </summary>
        public new string Close3()
        {
            return this.columnName;
        }

        /// <summary>
        /// Leaves resultName null; otherwise it matches the other constructor.
        /// </summary>
        public CreateScriptTask(ObjectType oT, string sInstance, string sNode, SessionFactory tM, NullListener tN, EventBroker tG, int iT, string sProduct, string sTableName, string sPort, string sArguments, string sColumnName)
            : base(tM, tN, tG, iT)
        {
            this.objectType = oT;
            this.instanceName = sInstance;
            this.nodeName = sNode;
            this.product = sProduct;
            this.tableName = sTableName;
            this.port = sPort;
            this.commandArguments = sArguments;
            this.columnName = sColumnName;

            //add listeners
            this.OnAttached((DebugListener)tN);
        }

        public CreateScriptTask(ObjectType oT, string sInstance, string sNode, SessionFactory tM, NullListener tN, EventBroker tG, int iT, string sProduct, string sTableName, string sPort, string sArguments, string sColumnName, string sResultName)
            : base(tM, tN, tG, iT)
        {
            this.objectType = oT;
            this.instanceName = sInstance;
            this.nodeName = sNode;
            this.product = sProduct;
            this.tableName = sTableName;
            this.port = sPort;
            this.commandArguments = sArguments;
            this.columnName = sColumnName;
            this.resultName = sResultName;

            //add listeners
            this.OnAttached((DebugListener)tN);
        }

        /// <summary>
        /// Combines the listener's handlers into the existing multicast delegates, so repeated
        /// calls add listeners instead of replacing them. A null listener is ignored.
        /// </summary>
        public override void OnAttached(DebugListener value)
        {
            if (value != null)
            {
                string sBaseType = value.GetType().BaseType.ToString();
                this.SetIntCallback((DebugSession.IntHandler)Delegate.Combine(this.GetIntCallback(), new DebugSession.IntHandler(value.OnIntEvent)));
                this.SetDataSetCallback((DebugSession.DataSetHandler)Delegate.Combine(this.GetDataSetCallback(), new DebugSession.DataSetHandler(value.OnDataSetEvent)));
                // The comparison is case-sensitive against the full name of the listener's direct
                // base type. A listener deriving straight from TaskRequestor gets int and data set
                // events but no string messages.
                if (string.Compare(sBaseType, "IBM.Data.Tools.DebugTasks.TaskRequestor", false) != 0)
                {
                    this.SetStringCallback((DebugSession.StringHandler)Delegate.Combine(this.GetStringCallback(), new DebugSession.StringHandler(value.OnStringEvent)));
                }
            }
        }

        public override void CollectResults()
        {
            // Label used in messages: the instance and node names, each passed through
            // IdentifierFormatter.Format and joined by a dot.
            string[] vsA = { IdentifierFormatter.Format(this.instanceName) + "." + IdentifierFormatter.Format(this.nodeName) };
            string errorMsg = "";

            try
            {
                DataSet dsResult = null;

                dsResult = ExecuteScript(out errorMsg);
                // Success needs both empty error text and a non-null data set. A null data set
                // with no error text, as when port, arguments or column name lack text, still
                // takes the failure branch.
                if (!StringHelper.HasText(errorMsg) && dsResult != null)
                {
                    // Succeeded
                    this.AddDataSet(dsResult);
                    base.state = 1; //status 1 indicates successful
                    this.AddCommandText(CNLS.loadString("CreateScriptSucceeded", vsA));
                }
                else
                {
                    // Failed
                    base.state = 2; //error
                    this.AddCommandText(errorMsg);
                }
            }
            catch (DB2Exception e)
            {
                this.AddCommandText(CNLS.loadString("CreateScriptFailed", vsA));
                for (int i = 0; i < e.Errors.Count; i++)
                {
                    // Each provider error becomes its own numbered line holding the index,
                    // message, native code, source and SQL state.
                    this.AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                }
                base.state = 2; //error
            }
            catch (Exception e)
            {
                this.AddCommandText(CNLS.loadString("CreateScriptFailed", vsA));
                string[] vsB = { e.Message };
                this.AddCommandText(CNLS.loadString("GeneralErrorWindow", vsB));
                base.state = 2; //error
            }
        }

        /// <summary>
        /// Follows the same flow as CollectResults, but the data set goes into the returned list
        /// instead of to listeners, and the status is also sent through ReportCode. On any failure
        /// the returned list is empty.
        /// </summary>
        public override ArrayList TakeMessages(out string errorMsg)
        {
            ArrayList alDsResult = new ArrayList();
            errorMsg = null;

            string[] vsA = { IdentifierFormatter.Format(this.instanceName) + "." + IdentifierFormatter.Format(this.nodeName) };

            try
            {
                DataSet dsResult = null;

                dsResult = ExecuteScript(out errorMsg);
                if (!StringHelper.HasText(errorMsg) && dsResult != null)
                {
                    alDsResult.Add(dsResult);
                    base.state = 1;
                    this.ReportCode(1);
                    this.AddCommandText(CNLS.loadString("CreateScriptSucceeded", vsA));
                }
                else
                {
                    base.state = 2;
                    this.ReportCode(2);
                    this.AddCommandText(errorMsg);
                }
            }
            catch (DB2Exception e)
            {
                this.AddCommandText(CNLS.loadString("CreateScriptFailed", vsA));
                errorMsg = "";
                for (int i = 0; i < e.Errors.Count; i++)
                {
                    // Entries are concatenated with no separator, so two errors give "0: ...1:
                    // ..." in one string. This text is returned through errorMsg, not sent as
                    // command text.
                    errorMsg = errorMsg + i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState;
                }
                base.state = 2;
                this.ReportCode(2);
            }
            catch (Exception e)
            {
                this.AddCommandText(CNLS.loadString("CreateScriptFailed", vsA));
                errorMsg = e.Message;
                base.state = 2; //error
                this.ReportCode(2);
            }

            return alDsResult;
        }

        /// <summary>
        /// Returns null unless the utility ran, exited with 0, produced output and a column name is
        /// set. errorMsg stays null when the run is skipped, holds a failure text when output is empty
        /// or the exit code is not 0, and holds exception text when starting or reading the process
        /// throws.
        /// </summary>
        public DataSet ExecuteScript(out string errorMsg)
        {
            int i;
            string sOut = null;
            DataSet dsResult = null;
            errorMsg = null;

            string[] vsA = { IdentifierFormatter.Format(this.instanceName) + "." + IdentifierFormatter.Format(this.nodeName) };

            try
            {
                ProcessStartInfo psI = new ProcessStartInfo();

                DB2Utils dBUtils = 0;
                // The executable path is the install path, then bin, then the ToString name of
                // DB2Utils value 0.
                string cmd = Db2PathLocator.GetInstallPath() + "\\bin\\" + dBUtils.ToString();

                // If either the port or the arguments lack text, nothing runs and the method
                // returns null with errorMsg still null.
                if (StringHelper.HasText(this.port) && StringHelper.HasText(this.commandArguments))
                {
                    psI.FileName = cmd;
                    psI.Arguments = this.commandArguments;
                    // Redirecting output requires UseShellExecute to be false. No window is shown,
                    // and standard error is not captured.
                    psI.UseShellExecute = false;
                    psI.ErrorDialog = false;
                    psI.RedirectStandardOutput = true;
                    psI.CreateNoWindow = true;
                    int exitCode;
                    using (Process addProcess = Process.Start(psI))
                    {
                        // Reading to the end before WaitForExit drains the pipe first, so a utility
                        // that fills the output buffer cannot block while this thread waits for it to
                        // exit.
                        sOut = addProcess.StandardOutput.ReadToEnd();
                        addProcess.WaitForExit();
                        exitCode = addProcess.ExitCode;
                    }

                    if (StringHelper.HasText(this.Close3()))
                    {
                        if (exitCode != 0 || !StringHelper.HasText(sOut))
                        {
                            errorMsg = CNLS.loadString("CreateScriptFailed", vsA);
                        }
                        else
                        {
                            // The whole output becomes a single cell, in one row under a table and
                            // column both named by the column name.
                            DataTable dtResult = new DataTable(this.Close3());
                            dtResult.Columns.Add(this.Close3());

                            DataRow dr = null;
                            dr = dtResult.NewRow();
                            dr[this.Close3()] = sOut;
                            dtResult.Rows.Add(dr);

                            dsResult = new DataSet();
                            dsResult.Tables.Add(dtResult);
                        }
                    }
                }
            }
            catch (DB2Exception e)
            {
                errorMsg = "";
                for (i = 0; i < e.Errors.Count; i++)
                {
                    errorMsg = errorMsg + i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState;
                }
            }
            catch (Exception e)
            {
                string[] vsB = { e.Message };
                errorMsg = CNLS.loadString("GeneralErrorWindow", vsB);
            }

            return dsResult;
        }
    }
}
