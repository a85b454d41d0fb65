/*
 * Fetches a stored procedure's source text, optionally for one named version, as a
 * TaskGetRoutineSource with object type SP. The constructors mirror the base overloads, with or
 * without a requestor and with or without a friendly name, plus variants that also record a
 * version. getSource, called from the base task's run path, chooses the provider query with or
 * without the version, merges source split across several rows into one row, and returns it in a
 * new DataSet named after the procedures folder provider's cache element.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskGetProcedureSource : TaskGetRoutineSource
    {
        /// <summary>
        /// The version is read only when getSource runs, so setting it after construction but
        /// before Run still changes the query.
        /// </summary>
        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public TaskGetProcedureSource(            
            string owner,
            string uniqueName,
            string friendlyName,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner,uniqueName,friendlyName,taskServer,
                taskRequestorBase,taskManager,vsConn,taskType)
        { }

        public TaskGetProcedureSource(
            string owner,
            string uniqueName, 
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner,uniqueName,taskServer,
                taskRequestorBase,taskManager,vsConn,taskType)
        { }

        public TaskGetProcedureSource(
            string owner, 
            string uniqueName, 
            string friendlyName,
            TaskServer taskServer, 
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner,uniqueName,friendlyName, taskServer,
                taskManager,vsConn,taskType)
        { }

        public TaskGetProcedureSource(
            string owner, 
            string uniqueName, 
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner,uniqueName,taskServer, 
                taskManager,vsConn,taskType)
        { }

        /// <summary>
        /// Stores the version along with an explicit friendly name and subscribes the requestor
        /// through the base constructor.
        /// </summary>
        public TaskGetProcedureSource(
            string owner, 
            string uniqueName, 
            string friendlyName,
            string version,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner, uniqueName, friendlyName, taskServer,
                taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.version = version;
        }

        /// <summary>
        /// Here the version is the third argument and the friendly name defaults to the unique
        /// name. The bool after it keeps this signature distinct from the overload whose third
        /// string is friendlyName.
        /// </summary>
        public TaskGetProcedureSource(
            string owner, 
            string uniqueName,
            string version,
            bool bVersion,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.SP, owner, uniqueName, taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.version = version;
        }

        public TaskGetProcedureSource(
            string owner, 
            string uniqueName, 
            string friendlyName,
            string version,
            TaskServer taskServer, 
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base(ObjectType.SP, owner, uniqueName, friendlyName, taskServer,
                taskManager, vsConn, taskType)
        { 
            this.version = version;
        }

        /// <summary>
        /// Listener-free counterpart of the overload above; the bool plays the same role in telling
        /// the two apart.
        /// </summary>
        public TaskGetProcedureSource(
            string owner, 
            string uniqueName,
            string version,
            bool bVersion,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base(ObjectType.SP, owner, uniqueName, taskServer,
                taskManager, vsConn, taskType)
        {
            this.version = version;
        }

        protected override DataSet getSource()
        {
            VSCommand cmd = null;
            // A null or empty version selects the versionless query; any other value is passed to
            // the three-argument GetSourceSQL.
            if (version == null || version.Length == 0)
            {
                cmd = VsConnInst.ProceduresFolderProvider.GetSourceSQL(SQLIdentifierFormatter.ParseUserIdentifier(Owner), 
                    SQLIdentifierFormatter.ParseUserIdentifier(UniqueName));
            }
            else
            {
                cmd = VsConnInst.ProceduresFolderProvider.GetSourceSQL(
                    SQLIdentifierFormatter.ParseUserIdentifier(Owner),
                    SQLIdentifierFormatter.ParseUserIdentifier(UniqueName),version);
            }
            DataTable result = cmd.GetDataTable();
            // Multi-row source is joined as in the function task: the first column of each row, in
            // order, into one cell.
            if (result != null && result.Rows.Count > 1)
            {
                string dbGeneratedSrc = "";
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    dbGeneratedSrc += result.Rows[i][0].ToString();
                }
                result.Rows.Clear();
                object[] value = { dbGeneratedSrc };
                // MaxLength -1 lets the joined text exceed the original column length.
                result.Columns[0].MaxLength = -1;
                result.Rows.Add(value);
            }
            // Named after the procedures folder provider's VSCacheElementStr before being wrapped
            // in a new DataSet.
            result.TableName = VsConnInst.ProceduresFolderProvider.VSCacheElementStr;
            DataSet retDS = new DataSet();
            retDS.Tables.Add(result);
            return retDS;
        }
    }
}
