// The helpers the native DB2 add-in calls through their COM interfaces (strings, identifiers
// and providers, the shared catalog, server tasks) and the item wizard of the DB2 script templates.
// The wizard helpers' wizards are tested in Part021Tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using EnvDTE;
using IBM.Data.Tools.db2vc2cs;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part018Tests
	{
		static Part018Tests()
		{
			Installation.Register();
		}

		/// <summary>
		/// As in the program, where the provider's package has started when the native add-in calls:
		/// its tracing is set up (its file in the temporary folder), and the messages are read from
		/// msg two folders above the add-in's own folder (not the test runner's copy of it).
		/// </summary>
		public Part018Tests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", Path.GetTempPath());
			VSTrace.InitializeTrace();
			string tools = Path.GetDirectoryName(new Uri(typeof(CNLS).Assembly.CodeBase).LocalPath);
			CNLS.SetLocaleFileLocation(Path.GetDirectoryName(Path.GetDirectoryName(tools)));
		}

		[Fact]
		public void LoadStringHelperTellsAKnownKeyFromAMissingOne()
		{
			ILoadStringHelper helper = new LoadStringHelper();
			string text;

			Assert.True(helper.DoLoadString("GeneralError", out text));
			Assert.Equal("Error", text);
			Assert.False(helper.DoLoadString("NO_SUCH_KEY_IN_THE_MESSAGES", out text));
		}

		[Fact]
		public void CommandHelperFormatsIdentifiersAndKnowsTheInstalledProviders()
		{
			ICommandHelper2 helper = new CommandHelper();
			string name;

			// A model name is always quoted; a name the user types is folded to upper case
			// unless quoted, and then kept as written.
			helper.FormatModelIdentifier("My Table", out name);
			Assert.Equal("\"My Table\"", name);
			helper.ParseUserIdentifier("staff", out name);
			Assert.Equal("STAFF", name);
			helper.ParseUserIdentifier("\"My Table\"", out name);
			Assert.Equal("My Table", name);
			Assert.True(helper.IsProviderInstalled("IBM.Data.DB2"));
			Assert.False(helper.IsProviderInstalled("No.Such.Provider"));
		}

		[Fact]
		public void EveryAccessorHandsOutTheOneCatalogAndItsListenersHearOfChanges()
		{
			ICatalog catalog = new ServerCatalogAccessor().getCatalogInstance();
			Listener listener = new Listener();

			Assert.Same(catalog, new ServerCatalogAccessor().getCatalogInstance());
			Assert.StartsWith("<DATACONNECTIONS", catalog.getCatalog());
			catalog.addCatalogListener(listener);
			catalog.catalogChanged("<VSCACHES />");
			catalog.removeCatalogListener(listener);
			catalog.catalogChanged("<VSCACHES></VSCACHES>");

			Assert.Equal("<VSCACHES />", listener.Heard);
		}

		[Fact]
		public void ListenersGetTheCatalogWithoutTheControlCharactersXmlForbids()
		{
			ICatalog catalog = new ServerCatalogAccessor().getCatalogInstance();
			Listener listener = new Listener();
			catalog.addCatalogListener(listener);
			try
			{
				// Control characters below 0x20 become a space; tab, line feed, carriage return,
				// 0x20 and references that are not hexadecimal stay as they are.
				catalog.catalogChanged("<C a=\"1&#x1;2&#x1f;3&#x9;4&#xA;5&#xd;6&#x20;7&#xZ;8&#x\"/>");
			}
			finally
			{
				catalog.removeCatalogListener(listener);
			}

			Assert.Equal("<C a=\"1 2 3&#x9;4&#xA;5&#xd;6&#x20;7&#xZ;8&#x\"/>", listener.Heard);
		}

		[Fact]
		public void TaskHelperHasNoConnectionXmlForAnUnknownNameAndRunsNoTaskWithoutOne()
		{
			ITaskHelper3 helper = new TaskHelper();
			string connXml, messages;
			int code;

			Assert.True(helper.GetConnXML("NO SUCH CONNECTION", out connXml));
			Assert.Equal("", connXml);
			Assert.Throws<ArgumentException>(() => helper.ExecuteTask(connXml, "SELECT 1 FROM SYSIBM.SYSDUMMY1", "", "", "Test", out code, out messages));
			// No task has started: nothing is pending.
			Assert.True(helper.HasTaskCompleted());
		}

		[Fact]
		public void TheTaskClientJoinsTheMessagesAndKeepsTheCompletionCode()
		{
			TaskHelper.VSTaskHelperClient client = new TaskHelper.VSTaskHelperClient();

			client.TaskMessageAdded(null, new MessageEventArgs("first"));
			client.TaskMessageAdded(null, new MessageEventArgs(""));
			client.TaskMessageAdded(null, new MessageEventArgs("second"));
			Assert.False(client.HasTaskCompleted());
			client.TaskCompleted(null, new TaskCompletedEventArgs((int)TaskCompletionCode.FAIL));

			Assert.Equal("first\r\nsecond", client.GetMessages());
			Assert.True(client.HasTaskCompleted());
			Assert.Equal(TaskCompletionCode.FAIL, client.GetCompletionCode());
		}

		[Fact]
		public void TheBlockingRunIsWokenWithTheTasksCompletionCode()
		{
			using (EventWaitHandle done = new EventWaitHandle(false, EventResetMode.ManualReset))
			{
				TaskHelper.SignallingTaskExecutionListener listener = new TaskHelper.SignallingTaskExecutionListener(done);

				listener.taskMessageAdded("guid", "a message");
				Assert.False(done.WaitOne(0));
				listener.taskCompleted("guid", 2);

				Assert.True(done.WaitOne(0));
				Assert.Equal(2, listener.GetCompletionCode());
			}
		}

		[Fact]
		public void ATaskRunInTheBackgroundTellsItsListenerEachMessageAndItsCompletionOnce()
		{
			VSConnection connection = new VSProviderFactory().CreateConnection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1", "IBM.Data.DB2");
			TaskHelper.VSTaskHelperClient client = new TaskHelper.VSTaskHelperClient();
			TaskListener listener = new TaskListener();
			client.setTaskExecutionListener(listener);
			TaskExecuteScript task = new TaskServerDataAccess().createTaskExecuteScript("VALUES 1", "", client, TaskManager.createTaskManager(), connection);

			// As ExecuteTaskAsync starts it. The task's last message comes after its completion;
			// RunAsync's callback follows it.
			task.RunAsync();
			Assert.True(listener.LastMessage.WaitOne(30000));
			System.Threading.Thread.Sleep(1000);

			Assert.Equal(new[] { task.GetGuid() + " 1" }, listener.Completions);
			Assert.Equal(listener.Messages.Distinct(), listener.Messages);
		}

		[Fact]
		public void NewScriptWizardWritesTheDefaultScriptOfTheFirstScriptType()
		{
			string folder = Path.Combine(Path.GetTempPath(), "AddInHelper" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				IDTWizard wizard = new NewScriptWizard();
				object[] context = { Constants.vsWizardAddItem, Guid.Empty, null, folder, "Script1.db2", null, null };
				object[] custom = { "OTHER=1", "SCRIPTTYPE=NEWVIEW", "SCRIPTTYPE=NEWTABLE" };
				wizardResult result = wizardResult.wizardResultFailure;

				wizard.Execute(Answering.Of(typeof(DTE)), IntPtr.Zero, ref context, ref custom, ref result);

				Assert.Equal(wizardResult.wizardResultSuccess, result);
				Assert.StartsWith("CREATE VIEW", File.ReadAllText(Path.Combine(folder, "Script1.db2")));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void NewScriptWizardRejectsAnIncompleteContext()
		{
			IDTWizard wizard = new NewScriptWizard();
			object[] custom = { "SCRIPTTYPE=NEWTABLE" };
			object[] noCustom = null;
			object[] shortContext = { null, null, null, Path.GetTempPath(), "Script1.db2" };
			object[] context = { null, null, null, Path.GetTempPath(), "Script1.db2", null, null };
			object[] unnamedConnection = { null, null, null, Path.GetTempPath(), "Script1.db2", null, "<DATACONNECTION />" };
			wizardResult result = wizardResult.wizardResultFailure;
			object dte = Answering.Of(typeof(DTE));

			Assert.Throws<ArgumentException>(() => wizard.Execute(dte, IntPtr.Zero, ref shortContext, ref custom, ref result));
			Assert.Throws<ArgumentException>(() => wizard.Execute(dte, IntPtr.Zero, ref context, ref noCustom, ref result));
			Assert.Throws<ArgumentException>(() => wizard.Execute(dte, IntPtr.Zero, ref unnamedConnection, ref custom, ref result));
			Assert.Equal(wizardResult.wizardResultFailure, result);
		}

		private sealed class TaskListener : ITaskExecutionListener
		{
			public readonly List<string> Messages = new List<string>();
			public readonly List<string> Completions = new List<string>();
			public readonly ManualResetEvent LastMessage = new ManualResetEvent(false);

			public void taskMessageAdded(string taskGuid, string message)
			{
				Messages.Add(message);
				if (message == CNLS.loadString("executedSuccessfully"))
					LastMessage.Set();
			}

			public void taskCompleted(string taskGuid, int completionCode)
			{
				Completions.Add(taskGuid + " " + completionCode);
			}
		}

		private sealed class Listener : ICatalogListener
		{
			public string Heard;

			public void catalogChanged(string newCatalog)
			{
				Heard = newCatalog;
			}
		}

		/// <summary>
		/// The host's side for the wizard: Visual Studio's DTE, a service provider too, whose services
		/// (the shell's UI) answer every call with success.
		/// </summary>
		private sealed class Answering : RealProxy, IRemotingTypeInfo
		{
			private Answering(Type type)
				: base(type)
			{
			}

			public static object Of(Type type)
			{
				return new Answering(type).GetTransparentProxy();
			}

			public string TypeName { get; set; }

			public bool CanCastTo(Type fromType, object o)
			{
				return fromType.IsInterface;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object[] args = (object[])call.Args.Clone();
				if (call.MethodName == "QueryService")
				{
					args[2] = Marshal.GetIUnknownForObject(Of(typeof(Microsoft.VisualStudio.Shell.Interop.IVsUIShell)));
				}
				return new ReturnMessage(0, args, args.Length, call.LogicalCallContext, call);
			}
		}
	}
}
