using System;
using System.Collections.Generic;
using System.Data;
using System.Workflow.Runtime;
using IBMDatabaseActivity;

// Runs one IBMDatabase activity as a workflow: the SQL text (first argument, a query by default)
// against the server of DB2_CONNECTION_STRING, and prints the rows it returned; exit code 0 when
// the workflow completed, 1 when it was terminated.
class Program
{
   static int Main(string[] args)
   {
      string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING");
      if (connectionString == null || connectionString.Length == 0)
         connectionString = "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
      string sql = args.Length > 0 ? args[0] : "SELECT TABSCHEMA, TABNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = 'SYSCAT' ORDER BY TABNAME";

      Dictionary<string, object> arguments = new Dictionary<string, object>();
      arguments["ConnectionString"] = connectionString;
      arguments["CommandType"] = CommandType.Text;
      arguments["CommandText"] = sql;

      int exitCode = 1;
      using (WorkflowRuntime runtime = new WorkflowRuntime())
      {
         runtime.WorkflowCompleted += delegate(object sender, WorkflowCompletedEventArgs e)
         {
            DataSet data = (DataSet)e.OutputParameters["DataSet"];
            Console.WriteLine("Rows: " + e.OutputParameters["RowsAffected"]);
            foreach (DataTable table in data.Tables)
               foreach (DataRow row in table.Rows)
                  Console.WriteLine(string.Join(" | ", Array.ConvertAll(row.ItemArray, Convert.ToString)));
            exitCode = 0;
         };
         runtime.WorkflowTerminated += delegate(object sender, WorkflowTerminatedEventArgs e)
         {
            Console.WriteLine("Terminated: " + e.Exception.Message);
         };
         runtime.CreateWorkflow(typeof(IBMDatabase), arguments).Start();
      }
      return exitCode;
   }
}
