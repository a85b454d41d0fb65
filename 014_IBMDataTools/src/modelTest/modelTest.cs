/*
 * Main builds a TestClient and calls its Start method. TestClient writes one console line for each
 * DbObjectInfo passed to OnMessage, and TaskTestClient writes the XML of each result set passed to
 * TaskResultSetAdded.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IBM.Data.Tools.CacheExport;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vmdlx;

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

		public void Start() {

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
