/*
 * Main builds a TestClient and calls its Start method. TestClient writes one console line for each
 * DbObjectInfo passed to OnMessage, and TaskTestClient writes the XML of each result set passed to
 * TaskResultSetAdded.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.Tools.CacheExport;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;

namespace modelTest
{
	internal class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			TestClient mt = new TestClient();
			mt.Start();
		}
	}

	public class TestClient: ClientBase
	{
		public override void OnMessage(object Client, DbObjectInfo msg) {
		// Fields are joined with " : " separators, except that schema and path are joined by a
		// dot.
		Console.WriteLine("In Client: " + msg.Name + " : " + msg.Schema + "." + msg.Path + " : " + msg.Alias + " : " + msg.Kind + " : " + msg.Platform.ToString());
		}

		public Model InputEndpoint;
		public Model OutputEndpoint;
		public Model LogEndpoint;

		/// <summary>
		/// The model on the connection that DB2_CONNECTION_STRING names (InputEndpoint, the master
		/// that holds it), the tables listed through OutputEndpoint to OnMessage, and a query run
		/// through LogEndpoint whose result TaskTestClient prints.
		/// </summary>
		public void Start() {
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			ModelConn conn = new ModelConn("modelTest", cs.Database, cs.UserID, cs.Password, cs.UserID.ToUpperInvariant());
			conn.ServerName = cs.Server;
			conn.PlatformName = DbPlatformName.UW;
			InputEndpoint = Model.createMaster(null);
			// The model appends a connection on each add: an earlier run's (kept without its
			// user and password) goes first.
			InputEndpoint.removeConnection(conn.ConnName);
			InputEndpoint.addConnection(conn, new Filter());
			OutputEndpoint = InputEndpoint.getInstance(conn.ConnName);
			LogEndpoint = InputEndpoint.getInstance(conn.ConnName);

			// The model answers in the background: each result comes to OnMessage as the object it
			// is about, and the task manager drops the task once its results are in.
			ManualResetEvent listed = new ManualResetEvent(false);
			OutputEndpoint.modelResultEvent += delegate(object sender, ModelResultEventArgs e) {
				if (e != null)
					OnMessage(sender, new DbObjectInfo(e.XmlResult, e.Owner, e.UniqueName, e.ObjectType, e.ConnName, e.PlatformName));
			};
			TaskManager.createTaskManager().RemoveTaskEvent += delegate(object sender, AddRemoveTaskEventArgs e) {
				if (e.NewTask.Requestor == OutputEndpoint)
					listed.Set();
				return true;
			};
			OutputEndpoint.refreshServerObjects(ObjectType.TABLE, new Filter());
			listed.WaitOne();

			string error;
			LogEndpoint.createNewObjectSync("SELECT CURRENT SERVER, CURRENT SCHEMA FROM SYSIBM.SYSDUMMY1", "", new TaskTestClient(), out error);
			if (!string.IsNullOrEmpty(error))
				Console.WriteLine(error);
		}
	}

	public class TaskTestClient: TaskRequestor
	{
	    public override bool TaskResultSetAdded( object sender, ResultsetEventArgs result )
	    {
			System.Console.WriteLine ("TaskTester client received result");
			// A null Result is skipped, so GetXml is only called when there is a result to
			// serialize.
			if ( result.Result != null)System.Console.WriteLine (result.Result.GetXml());
	       return true;
	    }
	}

}
