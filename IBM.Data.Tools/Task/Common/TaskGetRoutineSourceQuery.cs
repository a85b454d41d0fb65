using System.Data;

namespace IBM.Data.Tools.Task.Common
{
    public partial class TaskGetRoutineSource
    {
        /// <summary>
        /// Queries the routine's source; the procedure and function tasks each ask their folder's
        /// provider for the source query. The base has no routine kind and gives no data.
        /// </summary>
        protected virtual DataSet getSource()
        {
            return null;
        }
    }
}
