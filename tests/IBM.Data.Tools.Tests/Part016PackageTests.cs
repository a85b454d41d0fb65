// The debugger package as the shell sites it and its two menu commands: with no
// project selected, the command that enables DB2 SQL debugging is hidden; the task status
// command opens the task status window, which tells that no task is running, and its Cancel
// cancels the running task and not the one queued behind it; the debug launches (unified and DB2 v8)
// hand Visual Studio's debugger a VsDebugTargetInfo laid out for the process's pointers; a package
// closed takes no more debug output; the debugger's virtual project walks its documents on after
// one is added; the value visualizer fills its form on the thread that shows the form; the debugger's
// property page, applied on the default connection, saves no host.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Visualizers;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	[Collection("DebuggerPackage")]
	public class Part016PackageTests
	{
		private static readonly Guid CommandSet = new Guid("eac6ae28-890e-4906-9ca0-cbb1bcce50c0");

		/// <summary>
		/// A shell service or another of Visual Studio's objects (the other parts' tests use it too): each
		/// member answers S_OK, its out values empty, unless given here.
		/// </summary>
		internal class Service : RealProxy
		{
			private readonly Dictionary<string, Func<object[], object>> members = new Dictionary<string, Func<object[], object>>();

			public static T Of<T>(params (string, Func<object[], object>)[] members)
			{
				Service service = new Service(typeof(T));
				foreach ((string, Func<object[], object>) member in members)
				{
					service.members[member.Item1] = member.Item2;
				}
				return (T)service.GetTransparentProxy();
			}

			private Service(Type type) : base(type) { }

			public override IMessage Invoke(IMessage message)
			{
				IMethodCallMessage call = (IMethodCallMessage)message;
				System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)call.MethodBase;
				object[] args = (object[])call.Args.Clone();
				System.Reflection.ParameterInfo[] parameters = method.GetParameters();
				for (int i = 0; i < args.Length; i++)
				{
					Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : null;
					if (args[i] == null && type != null && (type.IsValueType || type.IsArray))
					{
						args[i] = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
					}
				}
				Func<object[], object> member;
				object result = this.members.TryGetValue(call.MethodName, out member) ? member(args)
					: method.ReturnType == typeof(int) ? (object)VSConstants.S_OK : null;
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// The shell's service provider: the services the package asks for on its way up and for
		/// its two commands; the local registry makes the native engine's project factory.
		/// </summary>
		private class Shell : Microsoft.VisualStudio.OLE.Interop.IServiceProvider
		{
			private readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

			public Shell()
			{
				Offer(Service.Of<IVsShell>(), typeof(SVsShell), typeof(IVsShell));
				Offer(Service.Of<IProfferService>(), typeof(SProfferService), typeof(IProfferService));
				Offer(Service.Of<IVsRegisterProjectTypes>(), typeof(SVsRegisterProjectTypes), typeof(IVsRegisterProjectTypes));
				Offer(Service.Of<IVsMonitorSelection>(), typeof(IVsMonitorSelection));
				// The output window, without its debug pane.
				Offer(Service.Of<IVsOutputWindow>(), typeof(SVsOutputWindow), typeof(IVsOutputWindow));
				// No data provider in Server Explorer: a debug session's connection keeps its own string.
				Offer(new Microsoft.VisualStudio.Data.DataProviderManager(), typeof(Microsoft.VisualStudio.Data.DataProviderManager));
				// A tool window's frame, when shown, has the pane make its window.
				Offer(Service.Of<IVsUIShell>(("CreateToolWindow", a =>
				{
					IVsWindowPane pane = (IVsWindowPane)a[2];
					a[9] = Service.Of<IVsWindowFrame>(("Show", b => { IntPtr window; return pane.CreatePaneWindow(IntPtr.Zero, 0, 0, 400, 300, out window); }));
					return VSConstants.S_OK;
				})), typeof(SVsUIShell), typeof(IVsUIShell));
				// No solution is open; the debugger keeps what a launch hands it, read as a VsDebugTargetInfo.
				Offer(Service.Of<IVsSolution>(("GetProperty", a => { a[1] = false; return VSConstants.S_OK; })), typeof(SVsSolution), typeof(IVsSolution));
				Offer(Service.Of<IVsDebugger>(("LaunchDebugTargets", a =>
				{
					Func<string, IntPtr> field = name => new IntPtr(((IntPtr)a[1]).ToInt64() + Marshal.OffsetOf(typeof(VsDebugTargetInfo), name).ToInt64());
					Launched = new object[] { Marshal.ReadInt32((IntPtr)a[1]), Marshal.PtrToStructure(field("clsidCustom"), typeof(Guid)), Marshal.ReadInt32(field("grfLaunch")),
						Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(field("bstrExe"))), Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(field("bstrArg"))) };
					return VSConstants.S_OK;
				})), typeof(SVsShellDebugger), typeof(IVsDebugger));
				Offer(Service.Of<ILocalRegistry>(("CreateInstance", a => { a[4] = Marshal.GetIUnknownForObject(new db2vdbg91.DebugProjectFactory()); return VSConstants.S_OK; })), typeof(SLocalRegistry), typeof(ILocalRegistry));
			}

			private void Offer(object service, params Type[] types)
			{
				foreach (Type type in types)
				{
					this.services[type.GUID] = service;
				}
			}

			public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
			{
				object service;
				ppvObject = this.services.TryGetValue(guidService, out service) ? Marshal.GetIUnknownForObject(service) : IntPtr.Zero;
				return service == null ? VSConstants.E_NOINTERFACE : VSConstants.S_OK;
			}
		}

		internal static readonly DebuggerPackage Package = Site();
		private static object[] Launched;

		private static DebuggerPackage Site()
		{
			DebuggerPackage package = new DebuggerPackage();
			ErrorHandler.ThrowOnFailure(((IVsPackage)package).SetSite(new Shell()));
			return package;
		}

		private static OLECMDF Status(uint command)
		{
			Guid set = CommandSet;
			OLECMD[] commands = { new OLECMD { cmdID = command } };
			Assert.Equal(VSConstants.S_OK, ((IOleCommandTarget)Package).QueryStatus(ref set, 1, commands, IntPtr.Zero));
			return (OLECMDF)commands[0].cmdf;
		}

		[Fact]
		public void WithNoProjectSelectedSqlDebuggingIsHidden()
		{
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_INVISIBLE, Status(356));
		}

		[Fact]
		public void TaskStatusOpensItsWindowWithNoTaskRunning()
		{
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Status(354));
			Guid set = CommandSet;
			Assert.Equal(VSConstants.S_OK, ((IOleCommandTarget)Package).Exec(ref set, 354, 0, IntPtr.Zero, IntPtr.Zero));
			DebuggerTaskStatusWindowPane pane = (DebuggerTaskStatusWindowPane)Package.FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, false);
			Assert.Equal("No task is running.", ((DebuggerTaskStatusWindowControl)pane.Window).TaskDescription);
		}

		/// <summary>
		/// A task that runs until it is ended, and counts the cancels it is asked for.
		/// </summary>
		private class Waiting : IBM.Data.Tools.Debugger.Task
		{
			public int Cancels;

			public Waiting() : base("Waiting") { }
			public override bool canCancel() { return status == TaskStatus.Running; }
			public override bool cancel() { Cancels++; m_status = TaskStatus.Cancelled; OnCancelled(this, EventArgs.Empty); return true; }
			protected override void run() { }
			public void End() { m_status = TaskStatus.Completed; OnCompleted(this, EventArgs.Empty); }
		}

		[Fact]
		public void TaskStatusCancelCancelsTheRunningTaskAndNotTheNext()
		{
			Guid set = CommandSet;
			Assert.Equal(VSConstants.S_OK, ((IOleCommandTarget)Package).Exec(ref set, 354, 0, IntPtr.Zero, IntPtr.Zero));
			DebuggerTaskStatusWindowPane pane = (DebuggerTaskStatusWindowPane)Package.FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, false);
			Waiting running = new Waiting(), next = new Waiting();
			pane.AddTask(running);
			pane.AddTask(next);
			try
			{
				// The user presses Cancel once: the running task ends and the next one starts.
				typeof(DebuggerTaskStatusWindowControl).GetMethod("cancelButton_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(pane.Window, new object[] { null, EventArgs.Empty });

				Assert.Equal(new object[] { 1, TaskStatus.Cancelled, 0, TaskStatus.Running }, new object[] { running.Cancels, running.status, next.Cancels, next.status });
			}
			finally
			{
				next.End();
			}
		}

		[Fact]
		public void TheVirtualProjectWalksItsDocumentsOnAfterOneIsAdded()
		{
			object project = Activator.CreateInstance(typeof(DebuggerPackage).Assembly.GetType("IBM.Data.Tools.Debugger.DebugProject"), true);
			Func<string, uint> add = moniker =>
			{
				int found;
				uint item;
				ErrorHandler.ThrowOnFailure(((IVsProject)project).IsDocumentInProject(moniker, out found, new VSDOCUMENTPRIORITY[1], out item));
				return item;
			};
			uint first = add("db2sql:P1"), second = add("db2sql:P2");
			object child;
			ErrorHandler.ThrowOnFailure(((IVsHierarchy)project).GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_FirstChild, out child));
			// The debugger opens another routine while the shell walks the project's documents.
			add("db2sql:P3");
			ErrorHandler.ThrowOnFailure(((IVsHierarchy)project).GetProperty(first, (int)__VSHPROPID.VSHPROPID_NextSibling, out child));

			Assert.Equal(second, child);
		}

		[Fact]
		public void AClosedPackageNoLongerTakesTheDebugOutput()
		{
			DebuggerPackage closed = Site();
			// Its constructor made it the package the debugger's helpers ask: the sited one stays that.
			DebuggerPackage.s_Instance = Package;
			((IVsPackage)closed).Close();
			// Told to a closed package, the message would have it ask its site, gone, for the output window.
			DebugOutput.OutputDebugString("after the close\n");
		}

		[Fact]
		public void TheDebugLaunchesHandTheDebuggerATargetInfoLaidOutForThisProcess()
		{
			Installation.Register();
			IBM.Data.Tools.db2vcxml.DebuggingSettings settings = new IBM.Data.Tools.db2vcxml.DebuggingSettings();
			settings.setRoutineSchema("DB2INST1");
			settings.setRoutineName("P016");
			object launch = Activator.CreateInstance(typeof(IBM.Data.Tools.Debugger.Unified.UnifiedDebugLaunch), true);
			launch.GetType().GetMethod("StartDebugger", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(launch, new object[] { settings });
			Assert.Equal(new object[] { Marshal.SizeOf(typeof(VsDebugTargetInfo)), new Guid("6eaefbd5-888f-44d9-9197-8ba86a3a9482"), 512, settings.asXML(), "DB2INST1.P016" }, Launched);

			// The DB2 v8 launch: the routine is the program and the settings its arguments.
			launch = Activator.CreateInstance(typeof(IBM.Data.Tools.Debugger.DB2v8.DB2DebugLaunch), true);
			object events = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(launch.GetType().GetNestedType("DebugEventsHandler", System.Reflection.BindingFlags.NonPublic));
			launch.GetType().GetMethod("StartDebugger", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(launch, new object[] { settings, events });
			Assert.Equal(new object[] { Marshal.SizeOf(typeof(VsDebugTargetInfo)), new Guid("6eaefbd5-888f-44d9-9197-8ba86a3a9482"), 512, "DB2INST1.P016", settings.asXML() }, Launched);
		}

		[Fact]
		public void TheDebuggerPageAppliedOnTheDefaultConnectionKeepsNoHost()
		{
			// A project whose debugger settings name a remote host, shown on the debugger's property page.
			Microsoft.VisualStudio.Shell.Interop.IVsCfg cfg = Service.Of<Microsoft.VisualStudio.Shell.Interop.IVsCfg>();
			DebuggerLauncherCfg settings = new DebuggerLauncherCfg(cfg, null);
			settings.SessionManagerHost = "remotehost";
			object page = Activator.CreateInstance(typeof(DebuggerPackage).Assembly.GetType("IBM.Data.Tools.Debugger.DB2SQLDebuggerPropertyPage"), true);
			Func<string, object> field = name => page.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
			page.GetType().GetField("m_userSettings", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(page, settings);
			((System.Windows.Forms.TextBox)field("txt_HostName")).Text = "remotehost";
			((System.Windows.Forms.RadioButton)field("rbUserDefined")).Checked = true;
			// The user picks the default connection and applies.
			((System.Windows.Forms.RadioButton)field("rbDefault")).Checked = true;
			((IPropertyPage)page).Apply();

			Assert.Equal("", settings.SessionManagerHost);
		}

		[Fact]
		public void TheTextVisualizerFillsItsFormOnTheFormsThread()
		{
			// As the debug engine hands a variable's value over: in the file the viewer reads.
			Microsoft.VisualStudio.Debugger.Interop.IDebugProperty3 property = Service.Of<Microsoft.VisualStudio.Debugger.Interop.IDebugProperty3>(("GetStringCharLength", a =>
			{
				System.IO.File.WriteAllText(DB2DebugCustomViewer.getVarValueSource(), "<staff/>");
				a[0] = 8u;
				return VSConstants.S_OK;
			}));
			bool check = System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls;
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				DB2DebugCustomViewer viewer = new DB2DebugCustomViewer();
				viewer.DisplayValue(IntPtr.Zero, 2, null, property);
				frmTextVisualizer form = viewer.getTextVisualizer();
				System.Windows.Forms.Control value = form.Controls.Find("txtValue", true)[0];
				string text = null;
				for (int i = 0; i < 100 && text != "<staff/>"; i++)
				{
					System.Threading.Thread.Sleep(100);
					if (form.IsHandleCreated)
					{
						form.Invoke((System.Windows.Forms.MethodInvoker)delegate { text = value.Text; });
					}
				}
				form.Invoke((System.Windows.Forms.MethodInvoker)form.Close);
				Assert.Equal("<staff/>", text);
			}
			finally
			{
				System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = check;
			}
		}
	}
}
