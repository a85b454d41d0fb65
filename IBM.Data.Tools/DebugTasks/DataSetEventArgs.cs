/*
 * Carries one DataSet, stored read-only as given, to a session's data set handlers.
 */
namespace IBM.Data.Tools.DebugTasks
{
    using System;

    public class DataSetEventArgs : EventArgs
    {
        public readonly System.Data.DataSet DataSet;

        public DataSetEventArgs(System.Data.DataSet dataSet)
        {
            DataSet = dataSet;
        }
    }
}
