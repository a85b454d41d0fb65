/*
 * Fetches a user-defined function's source text. The constructors fix the object type to UDF and
 * forward everything else to TaskGetRoutineSource, whose run path calls getSource. getSource runs
 * the functions folder provider's source query, merges source split across several rows into one
 * row, and returns the table in a new DataSet named after the provider's cache element.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskGetFuncSource : TaskGetRoutineSource
    {
        public TaskGetFuncSource(
            string owner, 
            string uniqueName, 
            string friendlyName,
            TaskServer taskServer, 
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.UDF, owner, uniqueName, friendlyName, taskServer,
                taskRequestorBase, taskManager, vsConn, taskType)
        { }

        public TaskGetFuncSource(
            string owner, 
            string uniqueName, 
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.UDF, owner, uniqueName, taskServer, 
                taskRequestorBase, taskManager, vsConn, taskType)
        { }

        public TaskGetFuncSource(
            string owner, 
            string uniqueName,
            string friendlyName,
            TaskServer taskServer, 
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.UDF, owner,uniqueName,friendlyName,taskServer, 
                taskManager,vsConn,taskType)
        { }

        public TaskGetFuncSource(
            string owner, 
            string uniqueName,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn, int taskType)
            : base (ObjectType.UDF, owner,uniqueName,taskServer,
                taskManager,vsConn,taskType)
        { }

        protected override DataSet getSource()
        {
            // Owner and name go through ParseUserIdentifier before the provider builds the query.
            VSCommand cmd = VsConnInst.FuncFolderProvider.GetSourceSQL(
                SQLIdentifierFormatter.ParseUserIdentifier(Owner),
                SQLIdentifierFormatter.ParseUserIdentifier(UniqueName));
            DataTable result = cmd.GetDataTable();
            // Source stored across several rows is joined in row order from the first column into
            // one cell; a result with a single row is left as returned.
            if (result != null && result.Rows.Count > 1)
            {
                string dbGeneratedSrc = "";
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    // A DBNull cell contributes an empty string, since DBNull.ToString returns "".
                    dbGeneratedSrc += result.Rows[i][0].ToString();
                }
                result.Rows.Clear();
                object[] value = { dbGeneratedSrc };
                // MaxLength -1 removes the column's length limit; without it, adding the joined
                // text could throw when it exceeds the length of the original column.
                result.Columns[0].MaxLength = -1;
                result.Rows.Add(value);
            }
            // The table is named after the functions folder provider's VSCacheElementStr before
            // being wrapped in a fresh DataSet.
            result.TableName = VsConnInst.FuncFolderProvider.VSCacheElementStr;
            DataSet retDS = new DataSet();
            retDS.Tables.Add(result);
            return retDS;
        }
    }
}
