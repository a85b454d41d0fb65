// The IBMDatabase workflow activity run as the root of a workflow against the DB2
// stand-in server: a query fills the DataSet (also in a workflow that subclasses the activity), a
// statement without rows reports the rows it changed, a procedure run so gives back its output value,
// a failing statement terminates the workflow, and no connection string skips the command; at design
// time the source-table list offers the database's tables, with or without views, the designer shows
// the text's parameters and hides the DataSet when none is filled, and lists no parameters of a
// procedure whose server it can't reach, and the validator wants a connection string of an activity in
// a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using IBM.Data.DB2;
using IBMDatabaseActivity;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part010Tests
	{
		private static string ConnectionString
		{
			get
			{
				string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING");
				// An empty variable is treated like a missing one and falls back to the local
				// server.
				return string.IsNullOrEmpty(cs) ? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1" : cs;
			}
		}

		/// <summary>
		/// Runs the activity with the given properties; the outputs when it completed, else the
		/// exception that terminated it.
		/// </summary>
		private static Dictionary<string, object> Run(Dictionary<string, object> arguments, out Exception terminated, Type workflowType = null)
		{
			// Both stay null unless an event handler sets them, so a workflow that neither
			// completes nor terminates within a minute returns null with no exception.
			Dictionary<string, object> outputs = null;
			Exception error = null;
			// Disposing the runtime after the wait stops it, so no workflow outlives the test that
			// started it.
			using (WorkflowRuntime runtime = new WorkflowRuntime())
			{
				System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
				runtime.WorkflowCompleted += delegate(object s, WorkflowCompletedEventArgs e) { outputs = e.OutputParameters; done.Set(); };
				runtime.WorkflowTerminated += delegate(object s, WorkflowTerminatedEventArgs e) { error = e.Exception; done.Set(); };
				// The activity's public properties are set from the arguments by name; a subclass
				// can be run in its place through workflowType.
				runtime.CreateWorkflow(workflowType ?? typeof(IBMDatabase), arguments).Start();
				done.WaitOne(60000);
			}
			terminated = error;
			return outputs;
		}

		/// <summary>
		/// The dictionary keys are the activity's property names, so Run applies them directly to
		/// the activity.
		/// </summary>
		private static Dictionary<string, object> TextCommand(string sql, bool executeDataset)
		{
			Dictionary<string, object> arguments = new Dictionary<string, object>();
			arguments["ConnectionString"] = ConnectionString;
			arguments["CommandType"] = CommandType.Text;
			arguments["CommandText"] = sql;
			arguments["ExecuteDataset"] = executeDataset;
			return arguments;
		}

		/// <summary>
		/// A workflow of its user's that subclasses the activity.
		/// </summary>
		public class UserQuery : IBMDatabase
		{
		}

		[Fact]
		public void AQueryFillsTheDataSetAndCountsItsRowsAlsoInAWorkflowThatSubclassesTheActivity()
		{
			Exception terminated;
			Dictionary<string, object> outputs = Run(TextCommand(
				"SELECT TABNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = 'SYSCAT' AND TABNAME IN ('TABLES', 'VIEWS') ORDER BY TABNAME", true), out terminated, typeof(UserQuery));

			Assert.Null(terminated);
			DataSet data = (DataSet)outputs["DataSet"];
			// RowsAffected is the number of rows the query filled, 2 for TABLES and VIEWS.
			Assert.Equal(2, outputs["RowsAffected"]);
			Assert.Equal("TABLES", data.Tables[0].Rows[0][0]);
			Assert.Equal("VIEWS", data.Tables[0].Rows[1][0]);
		}

		[Fact]
		public void WithoutADataSetTheRowsChangedAreReported()
		{
			// Unquoted, so the server stores the name upper case while the test keeps using the
			// name as generated.
			string table = "P010_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Exception terminated;
			Run(TextCommand("CREATE TABLE " + table + " (ID INTEGER)", false), out terminated);
			Assert.Null(terminated);
			try
			{
				Dictionary<string, object> outputs = Run(TextCommand("INSERT INTO " + table + " VALUES (1), (2), (3)", false), out terminated);

				Assert.Null(terminated);
				Assert.Equal(3, outputs["RowsAffected"]);
				// Without ExecuteDataset the DataSet is still given back, but empty.
				Assert.Empty(((DataSet)outputs["DataSet"]).Tables);
			}
			finally
			{
				Run(TextCommand("DROP TABLE " + table, false), out terminated);
			}
		}

		/// <summary>
		/// A workflow of its user's that binds a procedure's output parameter TOTAL.
		/// </summary>
		public class UserProcedure : IBMDatabase
		{
			public UserProcedure()
			{
				// Binding TOTAL in the constructor makes the procedure's output of the same name
				// come back through ParameterBindings.
				ParameterBindings.Add(new WorkflowParameterBinding("TOTAL"));
			}
		}

		[Fact]
		public void AProcedureRunWithoutADataSetGivesBackItsOutputValue()
		{
			string name = "P010_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
			Exception terminated;
			Run(TextCommand("CREATE PROCEDURE " + name + " (OUT TOTAL INTEGER) LANGUAGE SQL BEGIN SET TOTAL = 3; END", false), out terminated);
			Assert.Null(terminated);
			try
			{
				Dictionary<string, object> arguments = new Dictionary<string, object>();
				arguments["ConnectionString"] = ConnectionString;
				// No CommandType is given; the bound TOTAL of 3 below shows the name was run as
				// the procedure.
				arguments["CommandText"] = name;
				arguments["ExecuteDataset"] = false;
				Dictionary<string, object> outputs = Run(arguments, out terminated, typeof(UserProcedure));

				Assert.Null(terminated);
				Assert.Equal(3, ((WorkflowParameterBindingCollection)outputs["ParameterBindings"])["TOTAL"].Value);
			}
			finally
			{
				Run(TextCommand("DROP PROCEDURE " + name, false), out terminated);
			}
		}

		[Fact]
		public void AFailingStatementTerminatesTheWorkflowAndNoConnectionStringSkipsIt()
		{
			Exception terminated;
			Dictionary<string, object> outputs = Run(TextCommand("SELECT * FROM NO_SUCH_TABLE_P010", true), out terminated);
			// A terminated workflow has no outputs; the DB2Exception from the missing table is
			// what ended it.
			Assert.Null(outputs);
			Assert.IsType<DB2Exception>(terminated);

			Dictionary<string, object> arguments = TextCommand("SELECT * FROM NO_SUCH_TABLE_P010", true);
			arguments.Remove("ConnectionString");
			// With no connection string the command is not run, even with ExecuteDataset on: no
			// termination, 0 rows and no DataSet.
			outputs = Run(arguments, out terminated);
			Assert.Null(terminated);
			Assert.Equal(0, outputs["RowsAffected"]);
			Assert.Null(outputs["DataSet"]);
		}

		/// <summary>
		/// The designer's context for a property of the given activity.
		/// </summary>
		private sealed class Context : ITypeDescriptorContext
		{
			/// <summary>
			/// The only member with a value is Instance, the activity; every other member returns
			/// null or does nothing.
			/// </summary>
			private object instance;
			public Context(object instance) { this.instance = instance; }
			public object Instance { get { return instance; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type serviceType) { return null; }
		}

		/// <summary>
		/// Copies the values into an array so Assert.Equal compares them element by element, in
		/// order.
		/// </summary>
		private static object[] Names(ICollection values)
		{
			List<object> names = new List<object>();
			foreach (object value in values)
				names.Add(value);
			return names.ToArray();
		}

		[Fact]
		public void TheSourceTableListOffersTheTablesAndTheViewsOnlyWhenAsked()
		{
			string name = "P010_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
			Exception terminated;
			Run(TextCommand("CREATE TABLE " + name + " (ID INTEGER)", false), out terminated);
			Run(TextCommand("CREATE VIEW " + name + "V AS SELECT ID FROM " + name, false), out terminated);
			try
			{
				IBMDatabase activity = new IBMDatabase();
				activity.ConnectionString = ConnectionString;
				// A LIKE pattern on the object name, so only the table and view made here are
				// offered, each as SCHEMA.NAME.
				activity.ObjectNameFilter = name + "%";
				IBMSourceTableConverter converter = new IBMSourceTableConverter();

				activity.IncludeViews = false;
				Assert.Equal(new object[] { "DB2INST1." + name }, Names(converter.GetStandardValues(new Context(activity))));

				activity.IncludeViews = true;
				Assert.Equal(new object[] { "DB2INST1." + name, "DB2INST1." + name + "V" }, Names(converter.GetStandardValues(new Context(activity))));
			}
			finally
			{
				Run(TextCommand("DROP VIEW " + name + "V", false), out terminated);
				Run(TextCommand("DROP TABLE " + name, false), out terminated);
			}
		}

		[Fact]
		public void TheDesignerListsNoParametersOfAProcedureWhoseServerItCannotReach()
		{
			IBMDatabase activity = new IBMDatabase();
			// Port 1 has no server to answer, so the designer cannot fetch the procedure's
			// parameters.
			activity.ConnectionString = "Server=127.0.0.1:1;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			activity.CommandText = "P010_PROCEDURE";
			IDesigner designer = TypeDescriptor.CreateDesigner(activity, typeof(IDesigner));
			designer.Initialize(activity);
			Hashtable properties = new Hashtable();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(activity))
				properties[property.Name] = property;
			// The count before filtering; an equal count after it shows the filter added no
			// parameter properties.
			int count = properties.Count;

			((IDesignerFilter)designer).PreFilterProperties(properties);

			Assert.Equal(count, properties.Count);
		}

		[Fact]
		public void AtDesignTimeTheDesignerListsTheTextsParametersAndHidesTheDataSetAndTheValidatorWantsAConnectionStringInATree()
		{
			IBMDatabase activity = new IBMDatabase();
			activity.ConnectionString = ConnectionString;
			activity.CommandType = CommandType.Text;
			// The @NAME marker in the text is what the designer turns into a property of that
			// name.
			activity.CommandText = "SELECT * FROM SYSCAT.TABLES WHERE TABNAME = @NAME";
			activity.ExecuteDataset = false;
			IDesigner designer = TypeDescriptor.CreateDesigner(activity, typeof(IDesigner));
			designer.Initialize(activity);
			Hashtable properties = new Hashtable();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(activity))
				properties[property.Name] = property;
			((IDesignerFilter)designer).PreFilterProperties(properties);

			Assert.IsType<IBMDatabaseDesigner>(designer);
			Assert.True(properties.Contains("@NAME"));
			Assert.True(properties.Contains("CommandText"));
			// With ExecuteDataset false the filtered properties no longer include DataSet.
			Assert.False(properties.Contains("DataSet"));
			Assert.False(properties.Contains("SourceTable"));

			IBMDatabaseValidator validator = new IBMDatabaseValidator();
			IBMDatabase child = new IBMDatabase();
			// An activity on its own, with no parent, gives no validation errors.
			Assert.Empty(validator.Validate(new ValidationManager(null), child));
			new CompositeActivity().Activities.Add(child);
			// Once inside a composite activity, the missing connection string gives exactly one
			// error, on ConnectionString.
			Assert.Equal("ConnectionString", Assert.Single(validator.Validate(new ValidationManager(null), child)).PropertyName);
			child.SetBinding(IBMDatabase.ConnectionStringProperty, new ActivityBind("Workflow", "ConnectionString"));
			// A binding to the workflow's ConnectionString satisfies the validator in place of a
			// value.
			Assert.Empty(validator.Validate(new ValidationManager(null), child));
		}
	}
}
