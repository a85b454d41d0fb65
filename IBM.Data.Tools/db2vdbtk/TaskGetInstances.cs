using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbtk
{
    public class TaskGetInstances : db2vtask.Task
    {
        /// <summary>
        /// Filled only by the SERVERS branch of Run or RunSync; it stays null before a run and when
        /// databases are requested.
        /// </summary>
        public List<DB2Enumerator.DB2EnumInstance> servers;
        /// <summary>
        /// Filled only by the DATABASES branch; stays null otherwise.
        /// </summary>
        public List<DB2Enumerator.DB2EnumDatabase> databases;        
        private string serverName;
        /// <summary>
        /// Compared against InstanceTypes.SERVERS and InstanceTypes.DATABASES; any other value
        /// makes a run do no lookup, add no result set and still report success.
        /// </summary>
        private int retObjectType;
        public List<DB2Enumerator.DB2EnumInstance> Servers { get { return servers; } }
        public List<DB2Enumerator.DB2EnumDatabase> Databases { get { return databases; } }
        public int RetObjectType { get { return retObjectType; } }
        public string ServerName { get { return serverName; } }


        public TaskGetInstances(int retObjectType,
                                   string serverName,                                    
                                   TaskServer taskServer,
                                   TaskRequestorBase taskRequestorBase,
                                   TaskManager taskManager,
                                   int taskType) : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.retObjectType = retObjectType;
            // An empty name is not stored, so serverName stays null rather than empty.
            if (serverName!=null && serverName.Length!=0)            
              	this.serverName = serverName;                                   

            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// A listener whose immediate base type is exactly TaskRequestor gets only completion and
        /// result-set events; every other listener also gets MessageEvent, and null is ignored.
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
            try
            {
                DataSet ds = null;
                List<DB2Enumerator.DB2EnumInstance> tmpServers = null;
                List<DB2Enumerator.DB2EnumDatabase> tmpDatabases= null;
                if (retObjectType == (int)InstanceTypes.SERVERS)
                {
                    tmpServers = DB2Enumerator.InternalOperation3(0);
                    servers = tmpServers;
                    ds = DiscoveryUtil.convertInstancesToDataSet(tmpServers);                    
                }
                else if (retObjectType == (int)InstanceTypes.DATABASES)
                {
                    string port_number = null;
                    string tmpServerName = ServerName;
                    // A name of the form host:port is split on colons: "hostA:50000" gives host
                    // "hostA" and port "50000", "hostA" alone leaves the port null, and anything
                    // after a second colon is dropped. A null or blank name is passed on
                    // unchanged.
                    if (tmpServerName != null && tmpServerName.Trim().Length > 0)
                    {
                        String[] sName = tmpServerName.Split(':');
                        if (sName.Length > 1) { tmpServerName = sName[0]; port_number = sName[1]; }
                    }

                    DB2Enumerator.DB2EnumInstance inst = new DB2Enumerator.DB2EnumInstance(tmpServerName, port_number);
                    tmpDatabases = DB2Enumerator.InternalOperation2(inst, "", "");
                    databases = tmpDatabases;
                    ds = DiscoveryUtil.convertDatabasesToDataSet(tmpDatabases);  
                }
                if (ds != null)
                {
                    AddResultSet(ds);
                }
                // Only an empty server list marks failure; an empty database list, a null server
                // list, or no lookup at all still counts as success.
                if (tmpServers != null && tmpServers.Count == 0)
                    completionCode = (int)TaskCompletionCode.FAIL;                
                else
                    completionCode = (int)TaskCompletionCode.SUCCESS;
            }
            catch (IBM.Data.DB2.DB2Exception db2Ex)
            {
                for (int i = 0; i < db2Ex.Errors.Count; i++)
                {
                    // Each DB2 error becomes its own message, numbered from 0: general-error text,
                    // message, native code, source and SQLSTATE.
                    AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState);
                }
                completionCode = (int)TaskCompletionCode.FAIL;
            }
            catch (Exception e)
            {
                String[] errorMsgArgs = new String[1] { e.Message };
                AddMessage(CNLS.loadString("GeneralErrorWindow", errorMsgArgs));
                completionCode = (int)TaskCompletionCode.FAIL;
            }                
        }   
       
        /// <summary>
        /// Unlike Run, success is reported whenever no exception occurs, even for an empty server
        /// list, and the DataSet is both added to the returned list and raised as a result set.
        /// </summary>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList datasets = new ArrayList();                       
            errorMessage = null;
            try
            {
                System.Data.DataSet ds = null;
                List<DB2Enumerator.DB2EnumInstance> tmpServers = null;
                List<DB2Enumerator.DB2EnumDatabase> tmpDatabases = null;
                if (retObjectType == (int)InstanceTypes.SERVERS)
                {
                    tmpServers = DB2Enumerator.InternalOperation3(0);
                    servers = tmpServers;
                    ds = DiscoveryUtil.convertInstancesToDataSet(tmpServers);
                }
                else if (retObjectType == (int)InstanceTypes.DATABASES)
                {
                    string port_number = null;
                    string tmpServerName = ServerName;
                    if (tmpServerName != null && tmpServerName.Trim().Length > 0)
                    {
                        String[] sName = tmpServerName.Split(':');
                        if (sName.Length > 1) { tmpServerName = sName[0]; port_number = sName[1]; }
                    }
                    DB2Enumerator.DB2EnumInstance inst = new DB2Enumerator.DB2EnumInstance(tmpServerName, port_number);
                    tmpDatabases = DB2Enumerator.InternalOperation2(inst, "", "");                    
                    databases = tmpDatabases;
                    ds = DiscoveryUtil.convertDatabasesToDataSet(tmpDatabases);
                }
                if (ds != null)
                {
                    datasets.Add(ds);
                    AddResultSet(ds);
                }                
                completionCode = (int)TaskCompletionCode.SUCCESS;
                NotifyCompleted((int)TaskCompletionCode.SUCCESS);
            }
            catch (IBM.Data.DB2.DB2Exception db2Ex)
            {
                errorMessage = "";
                for (int i = 0; i < db2Ex.Errors.Count; i++)
                {
                    // Entries are concatenated with no separator between them.
                    errorMessage = errorMessage + i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState;
                }
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);

            }
            catch (Exception exc)
            {                
                // errorMessage gets the raw text, while the added message wraps it in the
                // localized GeneralErrorWindow string; the completion notification is raised
                // before that message is added.
                errorMessage = exc.Message;
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
                String[] errorMsgArgs = new String[1]{exc.Message};
                AddMessage(CNLS.loadString("GeneralErrorWindow", errorMsgArgs));
            }   
            return datasets;
        }
        
    }
}
