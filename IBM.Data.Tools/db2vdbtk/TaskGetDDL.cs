/*
 * Produces a DDL script for one database object by running the db2look program from the DB2
 * installation's bin folder with caller-supplied arguments, then wraps that program's standard
 * output in a DataSet. Both Run and RunSync delegate to getDDL, which returns either a DataSet or
 * a localized error string through its out parameter. They then set completionCode and publish
 * messages, and either raise the result-set event (Run) or return the DataSet in a list (RunSync).
 * The constructors store the request and subscribe the requestor through AddListener, which
 * decides whether message events reach it. Owner and uniqueName are used only to build the object
 * label shown in messages.
 */
using System;
using System.Data;
using System.Collections;
using System.Diagnostics;

using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.db2vdbtk
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// Holds one DDL request: every field is set in a constructor and exposed only through
    /// read-only properties, so a task's inputs stay fixed after creation.
    /// </summary>
    public class TaskGetDDL : db2vtask.Task
    {
        private ObjectType objectType;
        private String owner;
        private String uniqueName;
        private String connName;
        private String databaseAliasName;
        /// <summary>
        /// Null when the twelve-argument constructor is used; it is exposed through XmlFromWizard
        /// but getDDL does not read it.
        /// </summary>
        private string xmlFromWizard;
        private string cmdName;
        /// <summary>
        /// Passed unchanged as the db2look command line; when it or cmdName is not a valid string,
        /// no process is started and getDDL returns null with errorMessage still null.
        /// </summary>
        private string cmdArgs;
        /// <summary>
        /// Names both the single DataTable and its only column that carry the script; if it is not
        /// a valid string, db2look still runs but its output is discarded.
        /// </summary>
        private string datasetName;

        public ObjectType ObjectType { get { return objectType; } }
        public String Owner { get { return owner; } }
        public String UniqueName { get { return uniqueName; } }
        public String ConnName { get { return connName; } }
        public String DatabaseAliasName { get { return databaseAliasName; } }
        public String XmlFromWizard { get { return xmlFromWizard; } }
        public String CmdName { get { return cmdName; } }
        public String CmdArgs { get { return cmdArgs; } }
        public String DatasetName { get { return datasetName; } }

        /// <summary>
        /// The base constructor runs first, then the request fields are stored and the requestor is
        /// subscribed; xmlFromWizard stays null with this overload.
        /// </summary>
        public TaskGetDDL(ObjectType objectType,
                                   String owner,
                                   String uniqueName,
                                   TaskServer taskServer,
                                   TaskRequestorBase taskRequestorBase,
                                   TaskManager taskManager,
                                   int taskType,
                                   String connName,
                                   String databaseAliasName,
                                   String cmdName,
                                   String cmdArgs,
                                   String datasetName) : base(taskServer, taskRequestorBase, taskManager, taskType)
        {

            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;            
            this.connName = connName;
            this.databaseAliasName = databaseAliasName;
            this.cmdName = cmdName;
            this.cmdArgs = cmdArgs;
            this.datasetName = datasetName;            

            AddListener(taskRequestorBase);
        }
        public TaskGetDDL(ObjectType objectType,
                                   String owner,
                                   String uniqueName,
                                   TaskServer taskServer,
                                   TaskRequestorBase taskRequestorBase,
                                   TaskManager taskManager,
                                   int taskType,
                                   String connName,
                                   String databaseAliasName,
                                   String cmdName,
                                   String cmdArgs,
                                   String datasetName,
                                   string xmlFromWizard
                                   ) : base(taskServer, taskRequestorBase, taskManager, taskType)
        {

            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.connName = connName;
            this.databaseAliasName = databaseAliasName;
            this.cmdName = cmdName;
            this.cmdArgs = cmdArgs;
            this.datasetName = datasetName;
            this.xmlFromWizard = xmlFromWizard;

            AddListener(taskRequestorBase);
        }      

        /// <summary>
        /// The full name of the listener's immediate base type picks the events, compared
        /// case-sensitively: a class deriving directly from TaskRequestor gets completion and
        /// result-set events only. Any other listener, including one further down a TaskRequestor
        /// hierarchy, also receives MessageEvent. A null listener is ignored.
        /// </summary>
        public override void AddListener(TaskListener listener)      
        {
            if (listener != null)
            {
                String requestorType = listener.GetType().BaseType.ToString();
                if (0 == string.Compare(requestorType, "IBM.Data.Tools.db2vtask.TaskRequestor", false))
                {

                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }

            }
        }
        
        public override void Run()
        {                       
            // Object label for the localized success and failure messages: the formatted owner and
            // the formatted object name joined by a dot, built before the try so both catch blocks
            // can use it.
            String[] msgArgs = new String[1] { Utilities.FormatModelIdentifier(owner) + "." + Utilities.FormatModelIdentifier(uniqueName) };
            string errMsg = "";
                        
            try
            {                
                System.Data.DataSet ds = getDDL(out errMsg);

                // A null DataSet counts as failure even without error text, which happens when
                // cmdName, cmdArgs or DatasetName is not valid; the message added is then whatever
                // errMsg holds.
                if (StringUtil.bIsStringValid(errMsg) || ds == null)
                {                    
                    completionCode = (int)TaskCompletionCode.FAIL;
                    AddMessage(errMsg);
                }
                else
                {                    
                    if (ds != null)
                    {
                        AddResultSet(ds);
                    }
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    AddMessage(CNLS.loadString("CreateScriptSucceeded", msgArgs));
                }
            }
            catch (IBM.Data.DB2.DB2Exception db2Ex)
            {
                AddMessage(CNLS.loadString("CreateScriptFailed", msgArgs));

                // Each entry in the DB2 error collection becomes its own message, numbered from 0,
                // of the form index: general-error text: message: native code: source: SQLSTATE.
                for (int i = 0; i < db2Ex.Errors.Count; i++)
                {
                    AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState);
                }
                completionCode = (int)TaskCompletionCode.FAIL;
            }
            catch (Exception e)
            {
                // Any other exception gives the failure message followed by the exception text
                // wrapped in the localized GeneralErrorWindow string.
                AddMessage(CNLS.loadString("CreateScriptFailed", msgArgs));

                String[] errorMsgArgs = new String[1] { e.Message };
                AddMessage(CNLS.loadString("GeneralErrorWindow", errorMsgArgs));
                completionCode = (int)TaskCompletionCode.FAIL;
            }

        }
      
        /// <summary>
        /// Returns a list holding the DataSet on success or an empty list on failure, reports
        /// failure text through errorMessage, and raises the completion notification itself instead
        /// of the result-set event.
        /// </summary>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList datasets = new ArrayList();            
            errorMessage = null;
            String[] msgArgs = new String[1] { Utilities.FormatModelIdentifier(owner) + "." + Utilities.FormatModelIdentifier(uniqueName) };
           
          
            try
            {
                System.Data.DataSet ds = null;                         
                ds = getDDL(out errorMessage);

                if (StringUtil.bIsStringValid(errorMessage) || ds==null)
                {
                    completionCode = (int)TaskCompletionCode.FAIL;
                    NotifyCompleted((int)TaskCompletionCode.FAIL);
                    AddMessage(errorMessage);
                }
                else
                {                    
                    if (ds != null)
                    {
                        datasets.Add(ds);
                    }
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                    AddMessage(CNLS.loadString("CreateScriptSucceeded", msgArgs));
                }
            }
            catch (IBM.Data.DB2.DB2Exception db2Ex)
            {
                AddMessage(CNLS.loadString("CreateScriptFailed", msgArgs));
                // Reset from anything getDDL set, so the entries are built up from empty; they
                // follow one another with no separator.
                errorMessage = "";
                for (int i = 0; i < db2Ex.Errors.Count; i++)
                {
                    errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState;
                }
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);

            }
            catch (Exception e)
            {
                AddMessage(CNLS.loadString("CreateScriptFailed", msgArgs));                
                // The raw exception message is returned here, not the localized GeneralErrorWindow
                // text that Run adds.
                errorMessage = e.Message;                         
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            return datasets;
        }




        /// <summary>
        /// Errors do not propagate from here: a DB2Exception or any other exception, such as a
        /// failure to start the process, is turned into errorMessage and the method returns null.
        /// On success errorMessage stays null.
        /// </summary>
        public System.Data.DataSet getDDL(out string errorMessage)
        {
            System.Data.DataSet ds = null;            
            errorMessage = null;
            String[] msgArgs = new String[1] { Utilities.FormatModelIdentifier(owner) + "." + Utilities.FormatModelIdentifier(uniqueName) };


            try
            {                
                // The executable path comes from the installation directory plus "bin" and the
                // db2look name; cmdName only gates the call and is not used as the file name.
                string pathName = CSystem.getDB2Path() + "\\bin\\" + DB2Utils.db2look.ToString();                                
                                
                ProcessStartInfo startInfo = new ProcessStartInfo();                
                if (StringUtil.bIsStringValid(cmdName) && StringUtil.bIsStringValid(cmdArgs))
                {
                    startInfo.FileName = pathName;
                    startInfo.Arguments = cmdArgs;
                    // UseShellExecute must be false for RedirectStandardOutput to be allowed;
                    // standard error is not redirected, so only stdout text is captured.
                    startInfo.UseShellExecute = false;
                    startInfo.ErrorDialog = false;
                    startInfo.RedirectStandardOutput = true;                    
                    startInfo.CreateNoWindow = true;                                                            
                    String output;
                    int exitCode;
                    using (Process proc = Process.Start(startInfo))
                    {
                        // The whole output is read before WaitForExit so the child cannot block on
                        // a full output pipe; the exit code is taken before the using block
                        // disposes the process.
                        output = proc.StandardOutput.ReadToEnd();
                        proc.WaitForExit();
                        exitCode = proc.ExitCode;
                    }
                    // Without a valid DatasetName, the output and exit code are ignored, leaving
                    // ds null and errorMessage null.
                    if (StringUtil.bIsStringValid(DatasetName))
                    {
                        // A nonzero exit code is a failure: the output is then the tool's error text.
                        if (exitCode == 0 && StringUtil.bIsStringValid(output))
                        {
                            // Example: DatasetName "DDL" gives a table "DDL" with one column "DDL"
                            // and a single row whose cell holds the entire script text.
                            DataTable tbl = new DataTable(DatasetName);
                            tbl.Columns.Add(DatasetName);
                            
                            DataRow dataRow = tbl.NewRow();
                            dataRow[DatasetName] = output;
                            tbl.Rows.Add(dataRow);

                            ds = new DataSet();
                            ds.Tables.Add(tbl);
                        }
                        else
                            errorMessage = CNLS.loadString("CreateScriptFailed", msgArgs);
                    }                    
                }

            }
            catch (IBM.Data.DB2.DB2Exception db2Ex)
            {        
                // Same per-error format as Run, but all entries are concatenated into one string
                // for the caller.
                errorMessage = "";
                for (int i = 0; i < db2Ex.Errors.Count; i++)
                {
                    errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState;
                }
            }
            catch (Exception e)
            {
                String[] errorMsgArgs = new String[1] { e.Message };
                errorMessage = CNLS.loadString("GeneralErrorWindow", errorMsgArgs);
            }
            return ds;
        }        
      
    }
}
