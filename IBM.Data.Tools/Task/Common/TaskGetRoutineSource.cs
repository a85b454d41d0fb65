/*
 * Base task for retrieving routine source text from the database. Each instance records the object
 * type, owner, unique name and friendly name, where the friendly name defaults to the unique name,
 * and may subscribe a requestor through AddListener. Run and RunSync both go through
 * getRoutineSource. It posts a progress message, calls the virtual getSource that subclasses
 * override per routine type, and then reports SUCCESS or FAIL through completionCode,
 * NotifyCompleted and a message. RunSync returns the DataSet in a one-element ArrayList; the
 * element is null when the failure came before getSource returned.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Task.Common
{
    public partial class TaskGetRoutineSource : TaskDbAccess
    {
        #region Member varaibles
        /// <summary>
        /// Set only in the constructors; the properties below expose them read-only.
        /// </summary>
        ObjectType objectType;
        string owner;
        string uniqueName;
        string friendlyName;
        #endregion Member varaibles

        #region Public property
        public  ObjectType ObjectType
        {
            get { return objectType; }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        public string Owner
        {
            get { return owner; }
        }

        public string UniqueName
        {
            get { return uniqueName; }
        }
        #endregion Public property

        #region Public methods

        #region Constructors
        /// <summary>
        /// Full overload: explicit friendly name, with the requestor subscribed through
        /// AddListener.
        /// </summary>
        public TaskGetRoutineSource(
            ObjectType objectType, 
            string owner,
            string uniqueName, 
            string friendlyName,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.friendlyName = friendlyName;
            AddListener(taskRequestorBase);
        }

        public TaskGetRoutineSource(
            ObjectType objectType,
            string owner, 
            string uniqueName, 
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            // Without a friendly name, the unique name is used in its place.
            this.friendlyName = uniqueName;
            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Listener-free overload: the base receives a null requestor and AddListener is not
        /// called.
        /// </summary>
        public TaskGetRoutineSource(ObjectType objectType,
            string owner,
            string uniqueName, 
            string friendlyName,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.friendlyName = friendlyName;
        }

        public TaskGetRoutineSource(ObjectType objectType,
            string owner, 
            string uniqueName, 
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.friendlyName = uniqueName;
        }
        #endregion Constructors

        #region Base class override

        /// <summary>add a listener
        /// </summary>
        /// <param name="listener">listener to add</param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the immediate base type name is compared, case-sensitively; a match means
                // no MessageEvent subscription.
                string strChildType = listener.GetType().BaseType.ToString();
                if (String.Compare(strChildType,
                    "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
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

        /// <summary>Retrieves the routine source from the database
        /// </summary>
        public override void Run()
        {
            string errorMessage = null;
            // The DataSet and error text are discarded; Run callers learn the outcome from the
            // events.
            getRoutineSource(out errorMessage);
        }

        /// <summary>Synchronous way to start a task
        /// </summary>
        /// <param name="errorMessage">error message if returned arraylist is null</param>
        /// <returns>ArrayList of DataSet objects that represents the task result</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList resultsList = new ArrayList();
            errorMessage = null;
            // Always exactly one element; errorMessage is null on success.
            resultsList.Add(getRoutineSource(out errorMessage));
            return resultsList;
        }
        #endregion Base class override

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Shared worker for Run and RunSync. It wraps the subclass's getSource in progress
        /// messages and completion reporting, and turns any exception into a FAIL completion
        /// instead of propagating it.
        /// </summary>
        private DataSet getRoutineSource(out string errorMessage)
        {
            DataSet returnDS = null;
            errorMessage = null;
            try
            {
                // The progress message uses the raw owner and uniqueName joined by a dot, not the
                // formatted identifiers, plus the connection name.
                string[] param = { this.owner + "." + this.uniqueName, this.VsConnInst.DataConn.ConnectionName };
                AddMessage(CNLS.loadString("TaskGettingSourceFromDatabase", param));
                // getSource is virtual; the subclass override builds and runs the query for its
                // own routine type.
                returnDS = getSource();
                completionCode = (int)TaskCompletionCode.SUCCESS;
                // Unlike TaskExecuteTable, completion is signalled before the success message is
                // posted.
                NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                // The success message names only uniqueName, without the owner.
                string[] success_param = { this.uniqueName, this.VsConnInst.DataConn.ConnectionName };
                AddMessage(CNLS.loadString("TaskRetrievedSourceFromDatabase", success_param));
            }
            // DB errors
            catch (DbException dbException)
            {
                errorMessage = "";
                // Format: GeneralError, Message, ErrorCode and Source, separated by ": ".
                errorMessage += CNLS.loadString("GeneralError") + ": " + dbException.Message + ": "
                    + dbException.ErrorCode + ": " + dbException.Source;
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (VSCommandException commandException)
            {
                errorMessage = "";
                bool isDbException = false;
                // Only a direct DbException inner cause is unpacked; its details are ordered
                // Message, Source, ErrorCode.
                if (commandException.InnerException != null)
                {
                    DbException innerDbException = commandException.InnerException as DbException;
                    if (innerDbException != null)
                    {
                        errorMessage += CNLS.loadString("GeneralError") + ": " + innerDbException.Message + ": "
                            + innerDbException.Source + ": " + innerDbException.ErrorCode;
                        isDbException = true;
                    }
                }
                if (!isDbException)
                {
                    string[] param = { commandException.Message };
                    // Assigned, not appended, so errorMessage is just the wrapped command message.
                    errorMessage = CNLS.loadString("GeneralErrorWindow",
                        param);
                }
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (Exception e)
            {
                // RunSync callers receive the raw exception text; the posted message wraps it in
                // GeneralErrorWindow.
                errorMessage = e.Message;
                string[] param = { errorMessage };
                AddMessage(
                    CNLS.loadString("GeneralErrorWindow",
                        param));
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            // Null unless getSource returned before any exception occurred.
            return returnDS;
        }
        #endregion Private methods
    } // end of class
}
