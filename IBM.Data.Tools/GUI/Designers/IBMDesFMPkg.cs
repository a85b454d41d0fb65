/*
 * A Visual Studio package that sets up a family of database designers once the shell sites it. It
 * puts the DTE automation object into the designer framework and registers an editor factory and
 * two services that are created on demand. It finds and caches each designer's toolbar and
 * menu-bar popup, and adds menu commands whose handlers open dialogs for creating and dropping
 * databases, checking query SQL and launching an XML schema designer. A virtual project is added
 * to the solution through IVsSolution, adjusted on solution events and removed on Dispose. A
 * second group of helpers edits a project's app.config, Settings.settings and Settings.Designer.cs
 * as plain text, splicing semicolon-separated key=value pairs such as executionMode= and
 * captureMode= into appSettings values. These helpers read the shared project, prj, pitems,
 * connection-string arrays and dtConCapture fields, so those must be filled before any of them
 * runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using System.Collections;
using IBM.Data.Tools.Designer.Common;
using IBM.Data.Tools.Designer.Core;
using System.Data.OleDb;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcnui;
using System.IO;
using System.Xml;
using System.Data;
using System.Reflection;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.GUI.Designers.QBuilderHandle;
using Trace = System.Diagnostics.Trace;

namespace IBM.Data.Tools.GUI.Designers
{
	/// <summary>
	/// The registration attributes tell the shell which registry root to write under and which
	/// editor factory, menu resource, tool window, service and two editor logical views this
	/// package supplies. The Guid attribute is the package identity; GetResourceString and
	/// LoadRequiredPackages read it back through typeof(IBMDesFMPkg).GUID.
	/// </summary>
	[ProvideLoadKey("Standard", "9.1", "DB2 Application Development Client", "IBM", 1), Guid("0cc37773-ad7a-4031-8b53-185dfb3289e5"),
	 DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\8.0"),
	 ProvideEditorFactoryAttribute(typeof(EditorFactory), 101),
	 ProvideMenuResourceAttribute(1000, 1), ProvideToolWindowAttribute(typeof(ComplexToolWindow)), ProvideService(typeof(IDesignerManagerLoader)), ProvideEditorLogicalViewAttribute(typeof(EditorFactory), "{6132E17E-ACA0-4c70-B5C1-6C75DC7A27CD}"), ProvideEditorLogicalViewAttribute(typeof(EditorFactory), "{3A09F97D-BEDD-4cb1-9AC0-FB9102942DEF}")]
	public class IBMDesFMPkg : Package, IVsSolutionEvents
	{
		internal DebuggerEvents	prjEvents		= null;
		internal IVsHierarchy	ppHierarchy		= null;


		/// <summary>
		/// prjEvents_OnEnterDesignMode does nothing unless this is non-null.
		/// </summary>
		private object automationObject = null;
		private EnvDTE.SolutionClass sc = null;
		private EnvDTE.Projects projects = null;
		/// <summary>
		/// Project whose FullName and Name locate app.config and the Properties files.
		/// loadAppConfig and the settings helpers dereference it, so it must be set before they are
		/// called.
		/// </summary>
		private EnvDTE.Project project = null;
		private EnvDTE.Configuration config = null;
		/// <summary>
		/// Item collection of the target project; the captured-SQL helpers add a folder and files
		/// to it.
		/// </summary>
		private EnvDTE.ProjectItems pitems = null;
		/// <summary>
		/// Both pureQueryLicenseSearch overloads set this to true once a matching file is seen, and
		/// nothing here sets it back to false. After a match, the one-argument overload returns
		/// true as soon as it is entered.
		/// </summary>
		private bool findlic = false;

		/// <summary>
		/// Project whose FullName gives the folder for captured SQL files in
		/// prjEvents_OnEnterDesignMode and getProjectPath.
		/// </summary>
		private EnvDTE.Project prj					= null;

		private IVsSolution solution				= null;

		private EnvDTE.Events events = null;

		/// <summary>
		/// The constructor sets this, so static members such as ServiceProvider and the DTE
		/// fallback in the menu lookups can reach the package object. It holds the package
		/// constructed last.
		/// </summary>
		public static IBMDesFMPkg Instance = null;
		public static bool ShowQueryBuilderMessage = true;

		/// <summary>
		/// Set by Initialize after the factory is registered with the shell.
		/// </summary>
		internal EditorFactory m_editorFactory;

		/// <summary>
		/// DTE obtained in Initialize. The menu and toolbar lookups fall back to it when
		/// IBMVSDesignerImp.m_applicationObject is null.
		/// </summary>
		internal EnvDTE._DTE	m_dteObject;

		/// <summary>
		/// Connection rows with capture settings. Columns are addressed by the localized names CNLS
		/// returns for keys: PROFILER6 is the connection name, PROFILER7 the capture file and
		/// PROFILER31 the capture mode.
		/// </summary>
		private DataTable dtConCapture = null;

		private Microsoft.VisualStudio.CommandBars.CommandBarButton btn;
		private _CommandBarButtonEvents_ClickEventHandler clickCallBack;

		/// <summary>
		/// getConnStrings fills this and the next two arrays in parallel from the connectionStrings
		/// element of app.config. Index j in each array refers to the same child node, and an entry
		/// stays null when that node lacks the attribute.
		/// </summary>
		private string[] connStringNameArr;
		private string[] connStringArr;
		private string[] providerNameArr;

		private EnvDTE.Document xd;

		/// <summary>
		/// Because the seed is fixed at 0, the suffixes OnXSRDB2 puts on saved schema file names
		/// come out in the same order every session.
		/// </summary>
		private System.Random rnd = new System.Random(0);
		/// <summary>
		/// Folder where OnXSRDB2 saves an unsaved active document before opening the schema
		/// designer.
		/// </summary>
		private string XSDDIR = "C:\\VSNETTEMPDIR";
		/**
		 * This is the default constructor of the package. Inside this method you can place any
		 * initialization code that does not require any Visual Studio service because at this point
		 * the package object is created but not sited yet inside Visual Studio environment. The
		 * place to do all the other initialization is the Initialize method.
		 * */
		public IBMDesFMPkg()
		{
			// Instance is published before the package is sited, so code reading it this early
			// gets a package whose GetService calls find no services yet.
			Instance = this;
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
		}


		/// <summary>
		/// This function reads the vs version from the DTE object
		/// </summary>
		/// <returns></returns>
		public static string GetVisualStudioVersion()
		{
			// Returns the DTE version string. If reading it throws, for example with a
			// NullReferenceException while m_applicationObject is still null, the fallback 8.0 is
			// returned.
			string vsVer="";
			try
			{
				_DTE dte = IBMVSDesignerImp.m_applicationObject;
				vsVer = dte.Version;
			}
			catch
			{
				vsVer="8.0";
			}
			return vsVer;
		}

		public static void CloseXMLWindow()
		{
			// Closes the window stored by ShowToolWindow, discarding unsaved changes, and clears
			// the static so a second call does nothing. COM failures are swallowed.
			try
			{
				if (XMLWindow != null)
				{
					XMLWindow.Close(EnvDTE.vsSaveChanges.vsSaveChangesNo);
					XMLWindow=null;
				}
			}
			catch{}
		}


		/// <summary>
		/// Counter for the node names OnXSRDB2 builds. The first call produces XML Schema1, the
		/// second XML Schema2, and so on for the life of the process.
		/// </summary>
		private static int m_int = 0;
		/// <summary>
		/// Set by ShowToolWindow to the DTE's active window after the tool window has been shown
		/// and resized; CloseXMLWindow closes it.
		/// </summary>
		public static Window XMLWindow = null;
		public static ToolWindowPane XMLToolwindow = null;

		/// <summary>
		/// Callback signature that EnumHierarchyItems invokes once per reported item, passing the
		/// item's depth.
		/// </summary>
		public delegate void ProcessHierarchyNode(IVsHierarchy hierarchy, uint itemid, int recursionLevel);
		public ProcessHierarchyNode _processNode = new ProcessHierarchyNode(DisplayHierarchyNode);

		/// <summary>
		/// Builds a caption line for the item, indented with one tab per recursion level. For
		/// example, level 2 with caption Foo gives two tabs followed by Foo.
		/// </summary>
		private static void DisplayHierarchyNode(IVsHierarchy hierarchy, uint itemid, int recursionLevel)
		{
			object objName;
			string DisplayLine = "";            
			for (int iNesting = 0; iNesting < recursionLevel; iNesting++)
				DisplayLine += "\t";

			hierarchy.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_Caption, out objName);
			DisplayLine += (string)objName;
		}


		#region Package Members
		private string GetDB2Path()
		{
			// If the first static call returns null, a DB2ConnPool instance is constructed and the
			// call is repeated. A MissingMethodException, raised when the loaded assembly lacks
			// the member, is shown in a message box and null is returned.
			string path = null;
			try
			{

				path = DB2ConnPool.InternalOperation7();
				if (path == null)
				{
					DB2ConnPool conppool = new DB2ConnPool();
					path = DB2ConnPool.InternalOperation7();
				}
			}
			catch (MissingMethodException ex)
			{
				MessageBox.Show(ex.Message, "Error missing method");
				return null;
			}
			return path;
		}

		private bool pureQueryLicenseSearch(string sDir, bool sriver)
		{
			// Scans the files named nodelock directly inside sDir and sets findlic when one of
			// them contains the phrase. Any exception, such as a missing directory, closes the
			// current reader and returns the flag's current value.
			System.IO.TextReader sr = null;
			try
			{
				string[] files;
				files = System.IO.Directory.GetFiles(sDir, "nodelock");
				foreach (string file in files)   
				{

					sr = new System.IO.StreamReader(file);
					string line = sr.ReadToEnd();
					// The whole file is lowercased, so the phrase is matched in any case. IndexOf
					// returns -1 when the phrase is absent, and the test > 0 also rejects index 0,
					// so the phrase must be preceded by at least one character.
					int endOfFirstLine = line.ToLowerInvariant().IndexOf("purequery runtime");
					if(endOfFirstLine > 0 )
					{
						sr.Close();
						findlic = true;
						break;
					}
				};
			}
#pragma warning disable 168
			catch (System.Exception ex)
#pragma warning restore 168
			{
				if (sr != null)
				{
					sr.Close();
				}
				return findlic;
			}
			if (sr != null)
			{
				sr.Close();
			}
			return findlic;
		}

		/// <summary>
		/// This function copies the database activity control into the Visual Studio controls folder
		/// </summary>
		private void installWorkflowControl()
		{
			// Copies the activity DLL from the tools install folder into Documents\Visual Studio
			// 2008\Controls\IBM, creating Controls and IBM as needed, and then runs
			// Tools.InstallCommunityControls. Any exception is discarded.
			try
			{

				_DTE dte = IBMVSDesignerImp.m_applicationObject;
				string currentVersion = dte.Version;
				// The version string is compared as a number: 8.0 returns here, while 9.0 and
				// later versions go on.
				if(Decimal.Parse(currentVersion) < Decimal.Parse("9.0"))
				{
					return;
				}

				// Personal is the user's Documents folder. If the Visual Studio 2008 folder is not
				// there, no folders are created and no file is copied.
				string vs71Dir = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
				vs71Dir += "\\Visual Studio 2008";
				bool vsFolder = System.IO.Directory.Exists(vs71Dir);
				if(vsFolder)
				{
					vs71Dir += "\\Controls";
					bool vs71Ctrl = System.IO.Directory.Exists(vs71Dir);
					// The three branches cover what already exists: no Controls folder, Controls
					// without IBM, or both folders without the DLL. File.Copy is called without
					// overwrite, and only when the DLL is absent.
					if(!vs71Ctrl)
					{
						System.IO.Directory.CreateDirectory(vs71Dir);
						System.IO.Directory.CreateDirectory(vs71Dir+"\\IBM");
						string toolsInstallPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();
						string source = toolsInstallPath + "\\IBMDatatabaseActivity.dll";
						System.IO.File.Copy(source,vs71Dir+"\\IBM\\IBMDatatabaseActivity.dll");
					}
					else
					{
						bool ibmFolder = System.IO.Directory.Exists(vs71Dir+"\\IBM");
						if(!ibmFolder)
						{
							System.IO.Directory.CreateDirectory(vs71Dir+ "\\IBM");
							string toolsInstallPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();
							string source = toolsInstallPath + "\\IBMDatatabaseActivity.dll";
							System.IO.File.Copy(source,vs71Dir+"\\IBM\\IBMDatatabaseActivity.dll");
						}
						else
						{
							bool eidxdll = System.IO.File.Exists(vs71Dir+"\\IBM\\IBMDatatabaseActivity.dll");
							if(!eidxdll)
							{
								string toolsInstallPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();
								string source = toolsInstallPath + "\\IBMDatatabaseActivity.dll";
								System.IO.File.Copy(source,vs71Dir+"\\IBM\\IBMDatatabaseActivity.dll");
							}
						}
					}
				}
				// Runs even when nothing was copied, including when the Visual Studio 2008 folder
				// is missing.
				dte.ExecuteCommand("Tools.InstallCommunityControls","");
			}
			catch(Exception e)
			{
				string id = e.Message;
			}
		}

		public static Microsoft.VisualStudio.OLE.Interop.IServiceProvider ServiceProvider
		{
			get
			{
				// Returns the OLE service provider exposed by the package, or null when no package
				// has been constructed yet.
				Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = null;
				if (Instance != null)
				{
					serviceProvider = Instance.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)) as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
				}
				return serviceProvider;
			}
		}

		public object GetService(Type serviceType)
		{
			// Public wrapper over Package.GetService, so static code and other classes can query
			// services through Instance.
			return base.GetService(serviceType);
		}

		/// <summary>
		/// Generic service retrieval helper method.
		/// </summary>
		internal T GetService<T>() where T : class
		{
			// Uses a direct cast: it throws InvalidCastException if the service exists but is not
			// a T. A missing service gives null, because casting null to a reference type
			// succeeds.
			return (T)GetService(typeof(T));
		}

		/// <summary>
		/// Generic service retrieval helper method.  Will not throw if the service is not
		/// found or if the service does not derive from T.
		/// </summary>
		internal T TryGetService<T>() where T : class
		{
			return GetService(typeof(T)) as T;
		}

		public System.Drawing.Bitmap GetPackageBitmap(string resID)
		{
			return null;
		}

		public System.Drawing.Bitmap GetPackageBitmap(string resID, int index)
		{
			return null;
		}

		internal static string GetResourceString(string resourceName)
		{
			// Loads a string from this package's resources through the shell resource manager,
			// keyed by the package GUID. It throws InvalidOperationException if the manager
			// service is unavailable, and ThrowOnFailure turns a failing load HRESULT into an
			// exception.
			string resourceValue;
			IVsResourceManager resourceManager = (IVsResourceManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsResourceManager));
			if (resourceManager == null)
			{
				throw new InvalidOperationException("Could not get SVsResourceManager service. Make sure the package is Sited before calling this method.");
			}
			Guid packageGuid = typeof(IBMDesFMPkg).GUID;
			int hr = resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
			ErrorHandler.ThrowOnFailure(hr);
			return resourceValue;
		}

		public System.Drawing.Bitmap GetIconAtIndex(System.Drawing.Bitmap bmp, int index)
		{
			return null;
		}

		#endregion
		#region XSR

		#endregion

		#region Profiler
		void onClientProfiler(object sender, EventArgs e)
		{
		}
		#endregion

		#region Create and Drop Database
		private void OnNewDB2Database(object sender, EventArgs e)
		{

			// Before showing the dialog, the handler asks the provider whether creating and
			// dropping databases is supported here. An exception during this check is ignored and
			// the dialog is shown anyway.
			try
			{
				VSProvider vsProvider = new VSProviderFactory().CreateProvider( "IBM.Data.DB2" );

				if(!vsProvider.DbCreateDropDbSupport())
				{

					MessageBox.Show("Create database is not supported in a machine with 8.x (Stinger) server + 9.x (Viper) client setup scenario.", "Information");
					MenuCommand mc = sender as MenuCommand;
					// sender is the MenuCommand that Initialize registered. Once it is disabled,
					// nothing in this class enables it again.
					mc.Enabled = false;
					return;
				}
			}
#pragma warning disable 168
			catch(Exception ex)
#pragma warning restore 168
			{
			}

			try
			{
				CreateDbDlg dlg = new CreateDbDlg();
				// The user's font is applied before ShowDialog, so the dialog opens with it.
				setFont(dlg);
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					VSProvider vs = new VSProviderFactory().CreateProvider("IBM.Data.DB2");
					string dbName = dlg.DbName;
					string serverName = dlg.ServerName;
					string userID = dlg.UserName ;
					string pw = dlg.Password;
					string logmode = dlg.LoggingMode;
					// An empty name ends quietly: the dialog returned OK, but no task is created.
					if(dbName == null || dbName.Length == 0)
					{
						return;
					}
					TaskServerDataAccess tsda = new TaskServerDataAccess();
					TaskCreateDb tcd = tsda.createTaskCreateDb(dbName,serverName,userID,pw, logmode, vs , VSServiceProvider.TaskManagerInst);
					if(tcd != null)
					{
						// RunAsync lets the handler return while the create task is still running.
						tcd.RunAsync();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Error");
			}
		}

		internal void LoadRequiredPackages()
		{
			// Asks the shell to load two packages by GUID: another package first, then this one,
			// whose GUID comes from the class attribute. Initialize calls this inside a try, so a
			// failed load does not stop initialization.
			Guid pkgGuidVsipDataProject = new Guid("{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
			Guid pkgGuidRenbeVio = typeof(IBMDesFMPkg).GUID;
			IVsShell vsShell = this.GetService<IVsShell>();
			IVsPackage pkg = null;
			vsShell.LoadPackage(ref pkgGuidVsipDataProject, out pkg);
			vsShell.LoadPackage(ref pkgGuidRenbeVio, out pkg);
		}

		private void setFont(System.Windows.Forms.Form dlg)
		{
			// Applies the user's font name and size, keeping the dialog's current style, to the
			// form and to each of its direct child controls.
			string font;
			UserSettingsUtil.getFontName(out font);
			float size;
			UserSettingsUtil.getFontSize(out size);

			System.Drawing.Font newFont = new System.Drawing.Font(font, size, dlg.Font.Style);
			dlg.Font = newFont;

			for(int i=0; i < dlg.Controls.Count; i++)
			{
				dlg.Controls[i].Font = newFont;
			}
		}
		private void OnDropDB2Database(object sender, EventArgs e)
		{
			// Same structure as OnNewDB2Database, with DropDbDlg, no logging mode, and a drop task
			// run asynchronously.
			try
			{
				VSProvider vsProvider = new VSProviderFactory().CreateProvider( "IBM.Data.DB2" );

				if(!vsProvider.DbCreateDropDbSupport())
				{

					MessageBox.Show("Drop database is not supported in a machine with 8.x (Stinger) server + 9.x (Viper) client setup scenario.", "Information");
					MenuCommand mc = sender as MenuCommand;
					mc.Enabled = false;
					return;
				}
			}
#pragma warning disable 168
			catch(Exception ex)
#pragma warning restore 168
			{
			}
			try
			{
				DropDbDlg dlg = new DropDbDlg();
				setFont(dlg);
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					VSProvider vs = new VSProviderFactory().CreateProvider("IBM.Data.DB2");
					string dbName = dlg.DbName;
					string serverName = dlg.ServerName;
					string userID = dlg.UserName ;
					string pw = dlg.Password;
					if(dbName == null || dbName.Length == 0)
					{
						return;
					}

					TaskServerDataAccess tsda = new TaskServerDataAccess();
					TaskDropDb tdd = tsda.createTaskDropDb(dbName,serverName,userID,pw, vs , VSServiceProvider.TaskManagerInst);
					if(tdd != null)
					{
						tdd.RunAsync();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Error");
			}
		}

		#endregion
		/////////////////////////////////////////////////////////////////////////////
		// Overriden Package Implementation

		#region Package Members
		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		protected override void Initialize()
		{
			// Runs once after siting, and the order matters. The DTE is stored in IBMVSDesignerImp
			// first and tracing is started. base.Initialize runs before the editor factory and the
			// two service callbacks are registered. Designer factories are then loaded and the
			// existing toolbars and menus looked up. Helper folders and files are prepared, and
			// menu commands are added last. Several of these steps swallow their own exceptions,
			// so one failure does not abort loading.
			try
			{
				// The shared DTE slot is filled only when nothing else has set it. If GetService
				// returns null, it stays null and later lookups fall back to m_dteObject.
				if( IBMVSDesignerImp.m_applicationObject == null)
				{
					IBMVSDesignerImp.m_applicationObject = GetService(typeof(EnvDTE._DTE)) as EnvDTE._DTE;

				}
			}
#pragma warning disable 168
			catch(Exception ex)
#pragma warning restore 168
			{
			}
			IBM.Data.Tools.Utilities.Common.VSTrace.InitializeTrace();
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));

			// base.Initialize must run before AddService and RegisterEditorFactory.
			base.Initialize();

			EditorFactory editorFactory = new EditorFactory(this);
			m_editorFactory = editorFactory;
			RegisterEditorFactory(editorFactory);

			// One callback serves both services. With promote set to true they are offered beyond
			// this package, and OnCreateService builds the object when it is first requested.
			ServiceCreatorCallback callback = new ServiceCreatorCallback(this.OnCreateService);
			((IServiceContainer)this).AddService(typeof(IDesignerManagerLoader), callback, true);

			((IServiceContainer)this).AddService(typeof(IBMVSVirtualProject), callback, true);

			m_dteObject = GetService(typeof(EnvDTE._DTE)) as EnvDTE._DTE;

			IBMVSDesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

			// The DTE is passed to the designer implementation before the designer factories are
			// loaded.
			IBMVSDesignerImp.SetTheDTEObject(m_dteObject);
			IBMVSDesignerManager.LoadTheDesignerFactories(null);

			// Fills the toolbar and menu caches for each designer now, while the DTE is available.
			handleToolBars();

			_CNLS.SetHelpParentNamespace("ms.vscc.v80/MS.VSIPCC.v80");
			_CNLS.SetHelpNamespace("IBM.VSDEV.2005");

			
			#region workaround for TIVDE27164842
			// Makes sure C:\temp exists; the settings helpers copy project files to fixed paths
			// under c:\temp before rewriting them.
			try
			{
				if( !Directory.Exists( "C:\\temp" ) )
				{
					Directory.CreateDirectory( "C:\\temp" );
				}

			}
			#pragma warning disable 168
			catch(Exception e)
			#pragma warning restore 168
			{
			}
			#endregion workaround for TIVDE27164842
			#region workaround for TIVDE27164845
			try
			{
				// If the system directory lacks vjsnativ.dll, the copy shipped with the tools is
				// installed into the GAC and also copied into the system directory. Failures, such
				// as missing write access, are ignored.
				string sysDir = System.Environment.SystemDirectory;
				if( !File.Exists( sysDir + @"\vjsnativ.dll" ) )
				{
					string toolsInstallPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();
					string source = toolsInstallPath + "\\vjsnativ.dll";

					System.EnterpriseServices.Internal.Publish publish = new System.EnterpriseServices.Internal.Publish();
					publish.GacInstall(source);

					System.IO.File.Copy(source,sysDir + @"\vjsnativ.dll");
				}
			}
			#pragma warning disable 168
			catch(Exception e)
			#pragma warning restore 168
			{

			}
			#endregion workaround for TIVDE27164845

			try
			{
				LoadRequiredPackages();
			}
			#pragma warning disable 168
			catch(Exception ex)
			#pragma warning restore 168
			{

			}
			// installWorkflowControl catches its own exceptions, so it cannot stop the command
			// setup below.
			installWorkflowControl();
			//Add our command handlers for menu (commands must exist in the .vsct file)
			OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
			// Commands are added only when the menu command service is available; otherwise the
			// package loads without them.
			if ( null != mcs )
			{
				// Create the command for the menu item.
				CommandID menuCommandID = new CommandID(GuidList.guidXSRSchemaCmdSet, 2304);
				// The second handler is an empty change handler. The third runs before the shell
				// shows the command and sets its state; here that is OnXSRDB2Status.
				OleMenuCommand menuItem = new OleMenuCommand( new EventHandler(OnXSRDB2), new EventHandler(delegate{;}), new EventHandler(OnXSRDB2Status), menuCommandID );
				mcs.AddCommand( menuItem );
				// OnXSRDB2Status sets Supported to false whenever the shell queries this command's
				// status.
				menuItem.Enabled = true;

				//This is for the profiler
				menuCommandID = new CommandID(GuidList.guidRenbeVioPkg, 361);
				// OnProfileStatus hides and disables this command each time its status is queried.
				menuItem = new OleMenuCommand( new EventHandler(OnProfile), new EventHandler(delegate{;}), new EventHandler(OnProfileStatus), menuCommandID );
				mcs.AddCommand( menuItem );

				menuCommandID = new CommandID(GuidList.guidRenbeVioPkg, 377);
				// OnxLinqStatus keeps this command supported, enabled and visible.
				menuItem = new OleMenuCommand( new EventHandler(OnxLinq), new EventHandler(delegate{;}), new EventHandler(OnxLinqStatus), menuCommandID );
				mcs.AddCommand( menuItem );

				//Database Create and Drop
				menuCommandID = new CommandID( GuidList.guidSEDB2CmdSet, 4137);
				// A plain MenuCommand with no status handler, so it stays in its default enabled
				// state until OnNewDB2Database disables it.
				MenuCommand oMenuItem = new MenuCommand( new EventHandler(this.OnNewDB2Database), menuCommandID );
				mcs.AddCommand( oMenuItem );

				menuCommandID = new CommandID( GuidList.guidSEDB2CmdSet, 4144);
				oMenuItem = new MenuCommand( new EventHandler(this.OnDropDB2Database), menuCommandID );
				mcs.AddCommand( oMenuItem );
				#region Designer Toolbar
				// Table Designer Toolbar Begin
				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 513);
				// Every designer toolbar command routes to ToolbarCallback and starts hidden and
				// disabled. ParametersDescription holds the localized text that ToolbarCallback
				// compares with the active designer's toolbar items. That text must therefore
				// match the tooltip a designer gives its button, or the click does nothing.
				OleMenuCommand ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_COLUMNS_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 514);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_KEYS_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 515);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_INDEX_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 516);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("XML_INDEXS");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 517);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_CHECK_CONSTRAINTS_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 518);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_TRIGGERS_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 519);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				// Several commands share texts, such as AUTHORIZATIONVIEW_TITLE and
				// BUTTON_CHECKSYNTAX_TOOLTIP. ToolbarCallback searches only the active designer's
				// items, so a shared text reaches whichever designer is active.
				ball.ParametersDescription = CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidTableToolbarCommandSet, 520);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				// ToolbarCallback sends commands with the DES_GENERATED_SCRIPT text to the shared
				// show-script item, not to the active designer's list.
				ball.ParametersDescription = CNLS.loadString("DES_GENERATED_SCRIPT");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// Table Designer Toolbar End

				// View Designer Toolbar Begin
				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 521);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("SQLVIEW_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 528);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("TABLE_TRIGGERS_VIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 529);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 530);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_EXECUTE_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 531);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidViewToolbarCommandSet, 532);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("DES_GENERATED_SCRIPT");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );


				// View Designer Toolbar End

				// Procedure Designer Toolbar Begin
				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 533);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("SP_MAIN_VIW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 534);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 535);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("SP_TB_RUN");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 536);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("SP_TB_STEP_INTO");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 537);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidProcedureToolbarCommandSet, 544);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("DES_GENERATED_SCRIPT");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// Procedure Designer TOolbar End

				// OLEDB Designer Toolbar Begin
				menuCommandID = new CommandID(GuidList.guidOLEDBUDFToolbarCommandSet, 550);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("OLEDB_FN_VIEW");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidOLEDBUDFToolbarCommandSet, 551);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("OLEDB_FN_DATA_VIEW");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidOLEDBUDFToolbarCommandSet, 552);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidOLEDBUDFToolbarCommandSet, 553);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("DES_GENERATED_SCRIPT");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// OLEDB Designer Toolbar End

				// UDF Designer Toolbar Begin
				menuCommandID = new CommandID(GuidList.guidFunctionToolbarCommandSet, 563);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidFnView");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidFunctionToolbarCommandSet, 564);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidFnPrivileges");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidFunctionToolbarCommandSet, 565);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidFunctionRun");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidFunctionToolbarCommandSet, 566);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidFunctionToolbarCommandSet, 567);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidFnShowScript");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// UDF Designer Toolbar End

				// Data View Designer Toolbar Begin
				menuCommandID = new CommandID(GuidList.guidDataViewToolbarCommandSet, 546);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("IMPORT_DATA_TOOLBAR_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidDataViewToolbarCommandSet, 547);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("EXPORT_DATA_TOOLBAR_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidDataViewToolbarCommandSet, 548);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_REFRESH");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// Data View Designer Toolbar End

				// Script View Designer Toolbar Begin

				menuCommandID = new CommandID(GuidList.guidScriptViewToolbarCommandSet, 549);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_EXECUTE_SCRIPT_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID(GuidList.guidScriptViewToolbarCommandSet, 578);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				// Script View Designer TOolbar End

				// CmdConsole Designer Toolbar Begin

				menuCommandID = new CommandID( GuidList.guidCmdConsoleToolbarCommandSet, 577);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("BUTTON_EXECUTE_TOOLTIP");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				// WebService Function Designer ToolBar Begin
				menuCommandID = new CommandID( GuidList.guidWSFuncToolbarCommandSet, 560);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("WSFunctionIdentificationView");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidWSFuncToolbarCommandSet, 561);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidWSFuncToolbarCommandSet, 562);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("DES_GENERATED_SCRIPT");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				// WebService Function Designer ToolBar End
				//Data Web Service Function Designer Toolbar
				menuCommandID = new CommandID( GuidList.guidDWSToolbarCommandSet, 568);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidDataWebSvceInfoView");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidDWSToolbarCommandSet, 569);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidWebServiceRun");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );

				menuCommandID = new CommandID( GuidList.guidDWSToolbarCommandSet, 576);
				ball = new OleMenuCommand (new EventHandler(ToolbarCallback),menuCommandID);
				ball.ParametersDescription = CNLS.loadString("cmdidWebSvceShowScript");
				ball.Visible = false;
				ball.Enabled = false;
				mcs.AddCommand( ball );
				#endregion Designer Toolbar

			}
		}

		private void ToolbarCallback(object sender, EventArgs e)
		{

			// Maps a toolbar command back to a designer button by its text. Ampersands, the menu
			// accelerator markers, are removed from both sides, so &Run and Run match. The
			// generated-script text goes to the shared show-script item. Any other text is
			// compared with the tooltip of each toolbar item of the active designer, and the first
			// match is clicked; with no match nothing happens.
			OleMenuCommand mc = sender as OleMenuCommand;
			if (mc.ParametersDescription.Replace("&","") == CNLS.loadString("DES_GENERATED_SCRIPT") )
			{
					IBMVSDesignerToolBarImp.m_showScript.toolBarItem_Click();
			}
			else
			{
				foreach(IBMVSDesignerToolBarItem item in IBMVSDesignerManager.CurrentActiveDesigner.ListOfToolBarItems)
				{
					if (mc.ParametersDescription.Replace("&","") == item.ToolBarItemToolTip.Replace("&",""))
					{
						item.toolBarItem_Click();
						return;
					}
				}
			}
		}

		public static void toolBarItem_Click(Microsoft.VisualStudio.CommandBars.CommandBarButton barButton, ref bool someBool)
		{
			// Static click handler for command-bar buttons. Buttons whose parent bar has this
			// exact name are ignored; the comparison is case-sensitive.
			if(barButton.Parent.NameLocal == "Single objet")
			{
				return;
			}

			foreach(IBMVSDesignerToolBarItem item in IBMVSDesignerManager.CurrentActiveDesigner.ListOfToolBarItems)
			{
				// This test does not depend on item. So whenever the active designer has at least
				// one item, the show-script case is settled on the first pass. A designer with no
				// items leads to no action, even for the show-script button.
				if((barButton.Tag == "showscript") || (barButton.Caption.Replace("&","")== CNLS.loadString("TOOLBAR_SHOW_TOOL_TIP")))
				{
						IBMVSDesignerToolBarImp.m_showScript.toolBarItem_Click();
						return;
				}
				else
				{
					// If the button is not show-script, the tooltip is tried first and then the
					// label against the caption, ignoring ampersands; the first item that matches
					// either way is clicked.
					if(item.ToolBarItemToolTip.Replace("&","") == (barButton.TooltipText.Replace("&","")))
					{
						item.toolBarItem_Click();
						return;
					}
					else
					{
						if((item.ToolBarItemLabel != null) && (item.ToolBarItemLabel.Replace("&","") == barButton.Caption.Replace("&","")))
						{
							item.toolBarItem_Click();
							return;
						}
					}
				}
			}
		}

		internal void checkqbuilderSQL(string sql)
		{
			// Checks SQL against a connection the user picks. Cancel, an empty connection name or
			// any missing connection layer returns without a message.
			DB2ConnSelectionForm cf = new DB2ConnSelectionForm();
			DialogResult result;
			result = cf.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			if (cf.ConnectionName == null || cf.ConnectionName.Length == 0)
			{
				return;
			}
			IBM.Data.Tools.Provider.Common.VSConnection vsconn = null;
			// The stored connection string is looked up by connection name, and a provider
			// connection is built from it.
			string constr = VSCache.Model.createMaster().GetVSConnStrFromConnName(cf.ConnectionName);
			vsconn = new IBM.Data.Tools.Provider.Common.VSProviderFactory().CreateConnection(constr, "IBM.Data.DB2");
			if (vsconn == null)
			{
				return;
			}
			if(vsconn.DataConn == null)
			{
				return;
			}
			if (vsconn.DataConn.VsConnInst == null)
			{
				return;
			}
			try
			{

				IBM.Data.Tools.Provider.Common.VSCommand cmd = vsconn.CreateCommand(sql,System.Data.CommandType.Text);
				// Prepare needs an open connection, so a closed or broken one is opened; an
				// already open connection is used as it is.
				if(cmd.DbCommandInst.Connection.State == ConnectionState.Closed ||cmd.DbCommandInst.Connection.State == ConnectionState.Broken)
				{
					cmd.DbCommandInst.Connection.Open();
				}
				// Prepare creates a prepared version of the command on the data source without
				// running it, so errors in the statement surface here as exceptions.
				cmd.DbCommandInst.Prepare();
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("SQL_VALIDATION_SUCCESS"), CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			catch(IBM.Data.Tools.Provider.Common.VSCommandException ex)
			{
				// The provider's detail goes to the output window, while the message box shows
				// only a generic failure text.
				IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex.Message);
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("MSG_PASS_SYNTAX"), CNLS.loadString("DATA_VIEW_ERROR"));
			}
			catch(Exception ex)
			{
				IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex.Message);
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("MSG_PASS_SYNTAX"), CNLS.loadString("DATA_VIEW_ERROR"));
			}
		}

		internal void createQueryDesignermenu()
		{
		}

		private void QueryDesignerBarItem_Click(Microsoft.VisualStudio.CommandBars.CommandBarButton barButton, ref bool someBool)
		{
			try
			{
				// Click handler that takes the SQL text of the active query window and hands it to
				// checkqbuilderSQL. Any exception ends the handler without a message.
				int hwndEdit = 0;
				_DTE dte = IBMVSDesignerImp.m_applicationObject;
				if(dte == null)
				{
					dte = IBMDesFMPkg.Instance.m_dteObject;
				}
				if(dte == null)
				{
					return;
				}

				// ActiveDocument is null when no document is open; the exception that follows is
				// caught below.
				Window query = dte.ActiveDocument.ActiveWindow;
				xd = dte.ActiveDocument;
				System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
				System.Diagnostics.Process[] proces = System.Diagnostics.Process.GetProcessesByName(proc.ProcessName);
				ProcessThreadCollection threadCollection = proc.Threads;
				string xx = "";
				// The window handle goes through its decimal string into an int. Int32.Parse
				// throws OverflowException for a value beyond the int range, and that exception is
				// caught below.
				string hWnd = proc.MainWindowHandle.ToString();
				int myHwnd2 = Int32.Parse(hWnd);
				// The text HwndGet returns for the query window's caption under the main window is
				// treated as the SQL; a null or blank result stops with a message.
				string mySQL = Win32Window.HwndGet(query.Caption,myHwnd2,out hwndEdit,xx);
				if(mySQL == null || mySQL.Trim().Length == 0)
				{
					System.Windows.Forms.MessageBox.Show("There is no SQL to verify."+
						"Either Query Designer window is not an active window or SQL has not been defined. "+
						"Please check your SQL and try again");
					return;
				}

				this.checkqbuilderSQL(mySQL);
			}
			#pragma warning disable 168
			catch(Exception ex)
			#pragma warning restore 168
			{
				return;
			}
		}

		private void handlePureQueryMenu(bool checkIfBinaryExist)
		{
		}

		private void handleToolBars()
		{
			// Looks up the toolbar and the menu-bar popup of each of ten designers in turn,
			// filling the two IBMVSDesignerCore caches. The return values are not used here.
			getDesignerToolBar(GuidList.guidTableDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidTableDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidViewDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidViewDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidScriptViewDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidScriptViewDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidDataViewDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidDataViewDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidProcedureDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidProcedureDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidOEDBUDFDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidOEDBUDFDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidWSUDFDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidWSUDFDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidFunctionDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidFunctionDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidDWSDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidDWSDesignerFactory.ToString());
			getDesignerToolBar(GuidList.guidCmdConsoleDesignerFactory.ToString());
			getDesignerMenus(GuidList.guidCmdConsoleDesignerFactory.ToString());
		}

		#endregion



		public ComplexToolWindow ShowToolWindow(string text, int left, int top, string xmlcolName, string tableName, string schemaName, int rowNum, System.Data.DataTable xsrObjects, VSConnection vsConn)
		{



			// handle the tool window through the Visual Studio collection maintained for the package

			// ask the environment to return our tool window
			Type toolWindowType = typeof(ComplexToolWindow);

			// create set to true makes the shell create the pane if it does not exist yet.
			// Instance id 0 means repeated calls reuse the same window.
			ToolWindowPane toolWindow = FindToolWindow(toolWindowType, 0, true);

			if ((null == toolWindow) || (null == toolWindow.Frame))
			{
				throw new COMException("CanNotCreateWindow");
			}
			XMLToolwindow = toolWindow;

			ComplexToolWindow complexToolWindow = (ComplexToolWindow)toolWindow;
			// A non-empty column set needs at least seven columns, or the indexer throws; a table
			// with no columns skips these flags.
			if(xsrObjects.Columns.Count > 0)
			{
				xsrObjects.Columns[0].ReadOnly = true;
				xsrObjects.Columns[1].ReadOnly = true;
				xsrObjects.Columns[2].ReadOnly = true;
				xsrObjects.Columns[3].ReadOnly = true;
				xsrObjects.Columns[4].ReadOnly = false;
				xsrObjects.Columns[5].ReadOnly = false;
				xsrObjects.Columns[6].ReadOnly = false;
			}
			// The choice table has a bool selection column and a string namespace column. Both,
			// and the table itself, are named by localized strings, so the names follow the UI
			// language.
			DataTable nempsps = new DataTable();
			nempsps.TableName = CNLS.loadString("CHOICE");
			nempsps.Columns.Add(CNLS.loadString("SELECTED_NAME_SPACE"),typeof(bool));
			nempsps.Columns.Add(CNLS.loadString("NAMESPACE"),typeof(string));
			try
			{
				// The choice table is stored under the key DataTable in the column's
				// ExtendedProperties. If the NAMESPACES column is missing, or already carries that
				// key from an earlier call with the same table, Add throws and GEN_SAMPLE is not
				// added.
				xsrObjects.Columns[CNLS.loadString("NAMESPACES")].ExtendedProperties.Add("DataTable",nempsps);

				xsrObjects.Columns.Add(CNLS.loadString("GEN_SAMPLE"),typeof(string));
			}
			#pragma warning disable 168
			catch(Exception e){;}
			#pragma warning restore 168
			#region Set input
			if(complexToolWindow != null)
			{
				complexToolWindow.SourceDocument = text;
				complexToolWindow.Init(xmlcolName,
					tableName, schemaName, rowNum, xsrObjects, vsConn);
			}
			#endregion Set input

			// Show a non-modal window

			IVsWindowFrame windowFrame = (IVsWindowFrame)toolWindow.Frame;
			// ThrowOnFailure turns a failed Show into an exception before any sizing happens; the
			// sizing below then works on the DTE's ActiveWindow.
			ErrorHandler.ThrowOnFailure(windowFrame.Show());
			try
			{
				// The expression reduces to (2 × Left) / 2, that is, the main window's Left. With
				// Width 1200 and Left 100 it gives (1200 + 100 − 1100) / 2 = 100, so the window's
				// Left becomes 100 − 250 = −150.
				int center = (IBMVSDesignerImp.m_applicationObject.MainWindow.Width + IBMVSDesignerImp.m_applicationObject.MainWindow.Left -
					(IBMVSDesignerImp.m_applicationObject.MainWindow.Width - IBMVSDesignerImp.m_applicationObject.MainWindow.Left))/2;
				// Reduces the same way to the main window's Top; the window's Top becomes that
				// value plus 50.
				int middle = (IBMVSDesignerImp.m_applicationObject.MainWindow.Height + IBMVSDesignerImp.m_applicationObject.MainWindow.Top -
					(IBMVSDesignerImp.m_applicationObject.MainWindow.Height - IBMVSDesignerImp.m_applicationObject.MainWindow.Top))/2;
				// The size is fixed at 600 wide by 610 high, and the window is made floating
				// before it is stored and positioned.
				IBMVSDesignerImp.m_applicationObject.ActiveWindow.Height = 610;
				IBMVSDesignerImp.m_applicationObject.ActiveWindow.Width = 600;
				IBMVSDesignerImp.m_applicationObject.ActiveWindow.IsFloating = true;
				XMLWindow =  IBMVSDesignerImp.m_applicationObject.ActiveWindow;

				IBMVSDesignerImp.m_applicationObject.ActiveWindow.Left = center - 250;
				IBMVSDesignerImp.m_applicationObject.ActiveWindow.Top = middle + 50;
			}
			#pragma warning disable 168
			catch(Exception ex)
			{
				// If sizing fails, the shown window is still returned and XMLWindow keeps whatever
				// it held before.
				return complexToolWindow;
			}
			#pragma warning restore 168
			return complexToolWindow;
		}

		public static CommandBar getDesignerMenus(string guid)
		{
			// Finds a designer's popup on the main menu bar and returns its command bar, caching
			// it by GUID string in IBMVSDesignerCore.m_listOfDesignerMenus. sName is the fixed
			// English caption and sName2 the localized one. Null is returned when there is no DTE,
			// when no popup matches or when the search throws.
			string sName = "";
			string sName2 = ""; // this is for backward compatibility so that the "IBM" uses first.
			// A string that is not a valid GUID throws FormatException here, before any try block.
			Guid id = new Guid(guid);
			if(GuidList.guidTableDesignerFactory == id)
			{
				sName = "IBM Table Designer";
				sName2 = CNLS.loadString("cmdidTableDesigner");
			}
			if(GuidList.guidViewDesignerFactory == id)
			{
				sName = "IBM View Designer";
				sName2 = CNLS.loadString("cmdidViewDesigner");
			}
			if(GuidList.guidProcedureDesignerFactory == id)
			{
				sName = "IBM Procedure Designer";
				sName2 = CNLS.loadString("cmdidProcedureDesigner");
			}
			if(GuidList.guidDataViewDesignerFactory == id)
			{
				sName = "IBM Data Designer";
				sName2 = CNLS.loadString("cmdidDataViewDesigner");
			}
			if(GuidList.guidScriptViewDesignerFactory == id)
			{
				sName = "IBM Script Designer";
				sName2 = CNLS.loadString("cmdidScriptDesigner");
			}
			if(GuidList.guidOEDBUDFDesignerFactory == id)
			{
				sName = "IBM OLE DB Table Function Designer";
				sName2 = CNLS.loadString("cmdidOLEDBTableFnDesigner");
			}
			if(GuidList.guidWSUDFDesignerFactory == id)
			{
				// The web service function designer uses the same localized text for both names.
				sName = CNLS.loadString("WSFunctionMenuBar");
				sName2 = CNLS.loadString("WSFunctionMenuBar");
			}
			if(GuidList.guidFunctionDesignerFactory == id)
			{
				sName = "IBM Function Designer";
				sName2 = CNLS.loadString("cmdidFnDesigner");
			}
			if(GuidList.guidDWSDesignerFactory == id)
			{
				sName =  "IBM Data Web Service Designer";
				sName2 = CNLS.loadString("cmdidDWSDesigner");
			}
			if(GuidList.guidCmdConsoleDesignerFactory == id)
			{
				sName = "IBM CmdConsole Designer";
				sName2 = CNLS.loadString("cmdidCmdConsoleDesigner");
			}


			#region Get Base Command
			CommandBar commandBar;
			// The cache table is created on first use. A cached entry that is not a CommandBar, or
			// whose lookup throws, is ignored and a fresh search follows.
			if(IBMVSDesignerCore.m_listOfDesignerMenus != null)
			{
				if(IBMVSDesignerCore.m_listOfDesignerMenus.Contains(id.ToString()))
				{
					try
					{
						commandBar = IBMVSDesignerCore.m_listOfDesignerMenus[id.ToString()] as CommandBar;
						if(commandBar != null)
						{
							return commandBar;
						}
					}
					#pragma warning disable 168
					catch(Exception ex)
					#pragma warning restore 168
					{}
				}
			}
			else
			{
				IBMVSDesignerCore.m_listOfDesignerMenus = new Hashtable();
			}

			_DTE dte = IBMVSDesignerImp.m_applicationObject;
			if(dte == null)
			{
				dte = IBMDesFMPkg.Instance.m_dteObject;
			}
			if(dte == null)
			{
				return null;
			}

			CommandBars cbs;
			object objectNull = Missing.Value;

			#endregion Get base command

			try
			{
				objectNull = dte.CommandBars;
				objectNull = dte.Globals;

				// For each non-null bar in the collection the same search of the Menubar controls
				// is run; a match returns at once, so in practice the first pass decides the
				// result.
				cbs =  (CommandBars)dte.CommandBars;
				// add a new toolbar
				foreach(Microsoft.VisualStudio.CommandBars.CommandBar bar in cbs)
				{
					if(bar == null)
					{
						continue;
					}

					CommandBar cb = (CommandBar)cbs["Menubar"];
					foreach (CommandBarControl cbc in cb.Controls)
					{
						// The cast expects every Menubar control to be a popup; any other kind
						// throws InvalidCastException, and the outer catch returns null.
						CommandBarPopup popup = (CommandBarPopup)cbc;
						// A popup matches on the English caption with ampersands removed, on the
						// exact localized caption, or on any caption containing the localized
						// text. If sName2 is empty, as for a GUID not listed above, IndexOf("")
						// returns 0 and the first control matches.
						if((cbc.Caption.Replace("&", "").Equals(sName)) || (cbc.Caption.Equals(sName2)) || (cbc.Caption.IndexOf(sName2) > -1))
						{
							CommandBar retValue = popup.CommandBar;
							// The popup is renamed to the localized caption, so later searches
							// match it exactly.
							cbc.Caption = sName2;
							try
							{
								// Add throws when the key is already present; that exception is
								// ignored and the found bar is still returned.
								IBMVSDesignerCore.m_listOfDesignerMenus.Add(id.ToString(),retValue);
							}
							#pragma warning disable 168
							catch(Exception ex)
							#pragma warning restore 168
							{}
							return retValue;
						}
					}

				}
			}
			#pragma warning disable 168
			catch(Exception ex)
			#pragma warning restore 168
			{
				return null;
			}

			return null;
		}

		private static CommandBar getQueryDesignerMenu()
		{
			// Searches the Menubar controls for a popup whose command bar is named QUERY DESIGNER,
			// in any letter case. There is no caching. Null is returned without a DTE, when
			// nothing matches or when the inner search throws; an exception outside the inner
			// search is shown in a message box.
			Microsoft.VisualStudio.CommandBars.CommandBar retValue = null;
			EnvDTE._DTE dte = IBMVSDesignerImp.m_applicationObject;
			if(dte == null)
			{
				dte = IBMDesFMPkg.Instance.m_dteObject;
			}
			if(dte == null)
			{
				return null;
			}

			try
			{
				object objectNull = Missing.Value;
				objectNull = dte.CommandBars;
				CommandBars cbs;
				try
				{
					cbs =  (CommandBars)dte.CommandBars;


					foreach(Microsoft.VisualStudio.CommandBars.CommandBar bar in cbs)
					{
						if(bar == null)
						{
							continue;
						}

						CommandBar cb = (CommandBar)cbs["Menubar"];
						foreach (CommandBarControl cbc in cb.Controls)
						{
							// InvokeMember reads the CommandBar property by late binding, so the
							// control does not have to be typed as a popup. A control without the
							// property throws, and the inner catch returns null.
							CommandBar popupBar = (CommandBar)cbc.GetType().InvokeMember("CommandBar", BindingFlags.Instance | BindingFlags.GetProperty, null, cbc, null);
							if(popupBar.Name.ToUpperInvariant() == "QUERY DESIGNER")
							{
								return popupBar;
							}
						}

					}
				}
				catch
				{
					return null;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show("Error creating IBM Designer Tool Bar: " + e.Message);
			}

			return retValue;
		}
		private Microsoft.VisualStudio.CommandBars.CommandBar getDesignerToolBar(string guid)
		{
			// Returns the command bar whose Name equals a designer's fixed English toolbar name,
			// caching it by GUID string in m_listOfDesignerToolbars. Unlike getDesignerMenus, it
			// also knows the XML schema repository designer and renames nothing. Null is returned
			// when no bar matches, when there is no DTE or when the enumeration throws.
			Microsoft.VisualStudio.CommandBars.CommandBar retValue = null;
			string sName = "";
			Guid id = new Guid(guid);
			if(GuidList.guidTableDesignerFactory == id)
			{
				sName = "IBM Table Designer";
			}
			if(GuidList.guidViewDesignerFactory == id)
			{
				sName = "IBM View Designer";
			}
			if(GuidList.guidProcedureDesignerFactory == id)
			{
				sName = "IBM Procedure Designer";
			}
			if(GuidList.guidDataViewDesignerFactory == id)
			{
				sName = "IBM Data Designer";
			}
			if(GuidList.guidScriptViewDesignerFactory == id)
			{
				// The script designer's toolbar name here differs from the menu caption, IBM
				// Script Designer, that getDesignerMenus uses.
				sName = "IBM Script View Designer";
			}
			if(GuidList.guidXSRDesignerFactory == id)
			{
				sName = "IBM XML Schema Repository";
			}
			if(GuidList.guidOEDBUDFDesignerFactory == id)
			{
				sName = "IBM OLE DB Table Function Designer";
			}
			if(GuidList.guidWSUDFDesignerFactory == id)
			{
				sName = "IBM Web Service Function Designer";
			}
			if(GuidList.guidFunctionDesignerFactory == id)
			{
				sName = "IBM Function Designer";
			}
			if(GuidList.guidDWSDesignerFactory == id)
			{
				sName =  "IBM Data Web Service Designer";
			}
			if(GuidList.guidCmdConsoleDesignerFactory == id)
			{
				sName = "IBM CmdConsole Designer";
			}


			#region Get Base Command
			CommandBar commandBar;
			if(IBMVSDesignerCore.m_listOfDesignerToolbars != null)
			{
				if(IBMVSDesignerCore.m_listOfDesignerToolbars.Contains(id.ToString()))
				{
					try
					{
						commandBar = IBMVSDesignerCore.m_listOfDesignerToolbars[id.ToString()] as CommandBar;
						if(commandBar != null)
						{
							return commandBar;
						}
					}
					#pragma warning disable 168
					catch(Exception ex)
					#pragma warning restore 168
					{}
				}
			}
			else
			{
				IBMVSDesignerCore.m_listOfDesignerToolbars = new Hashtable();
			}

			_DTE dte = IBMVSDesignerImp.m_applicationObject;
			if(dte == null)
			{
				dte = IBMDesFMPkg.Instance.m_dteObject;
			}
			if(dte == null)
			{
				return null;
			}

			CommandBars cbs;
			object objectNull = Missing.Value;

			#endregion Get base command

			try
			{
				objectNull = dte.CommandBars;
				try
				{
					cbs =  (CommandBars)dte.CommandBars;
					foreach(Microsoft.VisualStudio.CommandBars.CommandBar bar in cbs)
					{
						if(bar == null)
						{
							continue;
						}
						// An exact, case-sensitive comparison against Name rather than the
						// localized NameLocal.
						if(bar.Name == sName)
						{

							try
							{
								IBMVSDesignerCore.m_listOfDesignerToolbars.Add(id.ToString(),bar);
							}
							#pragma warning disable 168
							catch(Exception ex)
							#pragma warning restore 168
							{}
							return bar;
						}
					}
				}
				catch
				{
					return null;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error creating IBM Designer Tool Bar:" + ex.Message);
			}

			return retValue;
		}
		#region XSR handling code

		#endregion
		#region Native Designer
		private object OnCreateService(IServiceContainer container, Type serviceType)
		{
			// Factory for the two services Initialize registered. Each request for the designer
			// manager loader builds a new IBMVSDesignerManager. The virtual project is created and
			// added to the solution on the first request and returned from m_hierarchy afterwards.
			// Any other type gives null.
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			if (serviceType == null)
			{
				throw new ArgumentNullException("serviceType");
			}
			// Designer Manager Loader needed to load the IBMVSDesigner / IDE Integration code
			if (serviceType == typeof(IDesignerManagerLoader))
			{
				return new IBMVSDesignerManager(this);
			}
			if (serviceType == typeof(IBMVSVirtualProject))
			{
				if (this.m_hierarchy == null)
				{
					// CreateVirtualProject also subscribes this package to solution events;
					// OnAfterOpenSolution and OnBeforeCloseSolution work on the same m_hierarchy.
					this.CreateVirtualProject();
				}

				return this.m_hierarchy;
			}

			return null;
		}
		#endregion Native Designer

		/// <param name="disposing">false when called from finalizer</param>
		protected override void Dispose(bool disposing)
		{
			// The virtual project and the solution-events subscription are removed only on an
			// explicit Dispose. When called from a finalizer, only the base runs, following the
			// usual rule of not touching other objects from a finalizer.
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Dispose() of: {0}", this.ToString()));
			if (disposing)
			{
				RemoveVirtualProject();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This property returns the object which can be accessed from the DTE automation using Package.ExtenderObject
		/// </summary>
		protected override object GetAutomationObject(string propName)
		{
			// Returns null for every property name, so no automation object is exposed.
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering GetAutomationObject() of: {0}", this.ToString()));
			return null;
		}

		private Microsoft.VisualStudio.Shell.Interop.IVsSolution GetIVsSolution()
		{
			return GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsSolution)) as Microsoft.VisualStudio.Shell.Interop.IVsSolution;
		}


		/// <summary>
		/// The single virtual project shared by OnCreateService and the solution-event handlers. It
		/// is null until first requested and again after RemoveVirtualProject.
		/// </summary>
		internal IBMVSVirtualProject	m_hierarchy;
		/// <summary>
		/// Cookie from AdviseSolutionEvents; 0 means not subscribed, which RemoveVirtualProject
		/// checks.
		/// </summary>
		uint				m_solutionEventsCookie;

		internal void CreateVirtualProject()
		{
			try
			{
				// Adds the virtual project, excluded from deployment and source control, and then
				// subscribes to solution events. It does nothing when m_hierarchy is already set.
				// A failing HRESULT other than already-exists is turned into an exception and
				// passed to the caller.
				if (this.m_hierarchy == null)
				{
					this.m_hierarchy = new IBMVSVirtualProject();
					int hr = this.GetService<IVsSolution>().AddVirtualProject(m_hierarchy, (uint)(__VSADDVPFLAGS.ADDVP_ExcludeFromDeploy | __VSADDVPFLAGS.ADDVP_ExcludeFromSCC));
					// VS_E_PROJECTALREADYEXISTS counts as success, so adding a hierarchy the
					// solution already holds does not fail.
					if (ErrorHandler.Failed(hr) && hr != VSConstants.VS_E_PROJECTALREADYEXISTS)
						throw Marshal.GetExceptionForHR(hr);
					// Register for solution events
					hr = this.GetService<IVsSolution>().AdviseSolutionEvents(this, out m_solutionEventsCookie);
					if (ErrorHandler.Failed(hr))
						throw Marshal.GetExceptionForHR(hr);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		internal void RemoveVirtualProject()
		{
			try
			{
				// Removes the project if one is present and ends the event subscription if the
				// cookie is set. Both fields are cleared, so a second call does nothing. Errors
				// are swallowed.
				if (this.m_hierarchy != null)
				{
					this.GetService<IVsSolution>().RemoveVirtualProject(this.m_hierarchy, 0);
					this.m_hierarchy = null;
				}

				if (m_solutionEventsCookie != 0)
				{
					this.GetService<IVsSolution>().UnadviseSolutionEvents(m_solutionEventsCookie);
					m_solutionEventsCookie = 0;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The IVsSolutionEvents members that only return S_OK accept the notification without
		/// acting on it; the query methods leave pfCancel untouched, so they never veto a close or
		/// unload.
		/// </summary>
		public int OnAfterCloseSolution(object pUnkReserved)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
		{
			// The returned HRESULT is that of the last call made. A failed remove skips the add
			// and is reported to the shell; without a virtual project, S_OK is returned.
			int hr = VSConstants.S_OK;

			try
			{
				// Adding and removing the virtual project to make sure that the Open Project file context menu is disabled.
				// We don't have a specific command to do it but this performs the required actions for us.
				if (this.m_hierarchy != null)
				{
					IVsSolution solution = this.GetService<IVsSolution>();
					hr = solution.RemoveVirtualProject(this.m_hierarchy, (uint)__VSREMOVEVPFLAGS.REMOVEVP_DontCloseHierarchy);
					if (ErrorHandler.Succeeded(hr))
					{
						hr = solution.AddVirtualProject(this.m_hierarchy, (uint)__VSADDVPFLAGS.ADDVP_AddToProjectWindow);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}

			return hr;
		}

		public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
		{
			return VSConstants.S_OK;
		}

		public int OnBeforeCloseSolution(object pUnkReserved)
		{
			// The project is removed without closing its hierarchy, and m_hierarchy keeps its
			// value. The HRESULT of the removal is not checked.
			IVsSolution solution = this.GetService<IVsSolution>();

			// Remove the virtual project as we don't need it now.
			solution.RemoveVirtualProject(this.m_hierarchy, (uint)__VSREMOVEVPFLAGS.REMOVEVP_DontCloseHierarchy);

			return VSConstants.S_OK;
		}

		public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
		{
			return VSConstants.S_OK;
		}

		public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}

		public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}

		public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
		{
			return VSConstants.S_OK;
		}
		private void TraverseAllItemsCommand()
		{
			// Walks the whole solution tree from the root, nested projects included, and calls
			// _processNode for each reported item. It does so only when the solution service also
			// implements IVsHierarchy.
			IVsSolution solution = (IVsSolution)GetService(typeof (SVsSolution));

			if (solution != null)
			{
				IVsHierarchy hier = solution as IVsHierarchy;

				if (hier != null) 
					this.EnumHierarchyItems(hier, VSConstants.VSITEMID_ROOT, 0, true, false, this._processNode);
			}
		}

		private uint GetItemId(Object pvar)
		{
			// Converts a boxed item id of any integer type to uint; null or any other type gives
			// VSITEMID_NIL, which ends a child walk. Signed values wrap: an int -1 becomes
			// 0xFFFFFFFF, the same value as VSITEMID_NIL, so it ends the walk too. A long keeps
			// only its low 32 bits.
			if (pvar == null) return VSConstants.VSITEMID_NIL;
			if (pvar is int) return (uint)(int)pvar;
			if (pvar is uint) return (uint)pvar;
			if (pvar is short) return (uint)(short)pvar;
			if (pvar is ushort) return (uint)(ushort)pvar;
			if (pvar is long) return (uint)(long)pvar;
			return VSConstants.VSITEMID_NIL;
		}

		private void EnumHierarchyItems(IVsHierarchy hierarchy, uint itemid, int recursionLevel, bool hierIsSolution, bool visibleNodesOnly,
		                                ProcessHierarchyNode processNodeFunc)
		{
			IntPtr nestedHierarchyObj;
			uint nestedItemId;
			// A depth-first walk. A node that is a nested project is not reported itself; the walk
			// continues at the nested hierarchy's item at the same level, so each project is
			// reported once through its own root. Other nodes are reported, and then their
			// children are visited in sibling order one level deeper.
			Guid hierGuid = typeof (IVsHierarchy).GUID;
			int hr;

			// Check first if this node is a nested project.
			hr = hierarchy.GetNestedHierarchy(itemid, ref hierGuid, out nestedHierarchyObj, out nestedItemId);
			if (hr == VSConstants.S_OK && IntPtr.Zero != nestedHierarchyObj)
			{
				IVsHierarchy nestedHierarchy = Marshal.GetObjectForIUnknown(nestedHierarchyObj) as IVsHierarchy;
				Marshal.Release(nestedHierarchyObj);	// we are responsible to release this COM reference
				if (nestedHierarchy != null)
				{
					EnumHierarchyItems(nestedHierarchy, nestedItemId, recursionLevel, false, visibleNodesOnly, processNodeFunc);
					return;
				}
			}
			else
			{
				processNodeFunc(hierarchy, itemid, recursionLevel);
				// The level is raised before the child property is chosen. The solution's direct
				// children are therefore read at level 1, where the visible-child and
				// visible-sibling properties apply. The same properties are used at every level
				// when visibleNodesOnly is set.
				recursionLevel++;
				Object pvar;

				hr = hierarchy.GetProperty(itemid,
				                           visibleNodesOnly || (hierIsSolution && recursionLevel == 1) ? (int)__VSHPROPID.VSHPROPID_FirstVisibleChild : (int)__VSHPROPID.VSHPROPID_FirstChild,
				                           out pvar);
				// ThrowOnFailure throws on a failing HRESULT. The check that follows only
				// separates S_OK from other success codes such as S_FALSE, and for those no
				// children are walked.
				Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(hr);

				if (hr == VSConstants.S_OK)
				{
					uint currentChild = GetItemId(pvar);
					while (currentChild != VSConstants.VSITEMID_NIL)
					{
						EnumHierarchyItems(hierarchy, currentChild, recursionLevel, false, visibleNodesOnly, processNodeFunc);
						hr = hierarchy.GetProperty(currentChild,
						                           visibleNodesOnly || (hierIsSolution && recursionLevel == 1) ? (int)__VSHPROPID.VSHPROPID_NextVisibleSibling : (int)__VSHPROPID.VSHPROPID_NextSibling,
						                           out pvar);
						if (hr == VSConstants.S_OK)
						{
							currentChild = GetItemId(pvar);
						}
						else
						{
							// A failing sibling lookup throws. A success code other than S_OK
							// returns instead, which ends this level.
							Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(hr);
							return;
						}
					}
				}
			}
		}

		private void OnxLinq(object sender, EventArgs e)
		{
			// Opens the form modally at the centre of the screen with the DTE attached; the
			// reference is dropped once the form closes.
			RenbeVio.XML.OpenSourceForm frmOpenSource = new RenbeVio.XML.OpenSourceForm();
			frmOpenSource.DesignTimeEnvironment = IBMVSDesignerImp.m_applicationObject;
			frmOpenSource.StartPosition = FormStartPosition.CenterScreen;

			frmOpenSource.ShowDialog();
			frmOpenSource = null;
		}

		private void OnProfile(object sender, System.EventArgs e)
		{

		}

		private void updateCaptureSQLDlgFromAppConfig(XmlDocument xdoc, capturefrmConnection dlg, DataExplorerConnectionManager connectionManager, DataConnectionFactory connectionFactory)
		{
			// Rebuilds the dialog's connection table from the appSettings entries of app.config.
			// getConnStrings must have filled the parallel arrays first. Clone copies the columns
			// but no rows.
			DataTable retTabConns = dlg.Connections.Clone();
			XmlNode n = xdoc.DocumentElement.SelectSingleNode("appSettings");
			if(n != null)
			{
				if(n.ChildNodes != null)
				{
					if(n.ChildNodes.Count > 0)
					{
						string  appStr = null;
						int stIndex =-1;
						int endIndex=-1;
						for(int i=0; i< dlg.Connections.Rows.Count;i++)
						{
							// Each dialog row is matched through the connection string of the
							// Server Explorer connection with the same name.
							string conStrName = dlg.Connections.Rows[i][CNLS.loadString("PROFILER6")].ToString();
							bool found = false;
							DataViewHierarchyAccessor accessor = default(DataViewHierarchyAccessor);

							string nc = null;
							{
								try
								{
									// If the lookup fails or finds nothing, nc stays null. That
									// skips matching for this row, and the row is copied
									// unchanged.
									DataExplorerConnection connection = connectionManager.FindConnection(conStrName);
									if (connection != null && MVSDataHelpers.HierarchyAccessorFromConnection(connection ,out accessor ))
									{
										nc = accessor.Connection.ConnectionSupport.ConnectionString;
									}
								}
							catch
							{}
							}
							for(int j = 0; nc != null && connStringNameArr != null && j < connStringNameArr.Length; j ++)
							{
								// Each app.config connection string equal to nc, ignoring case,
								// supplies a name to look for among the appSettings keys.
								if (connStringArr[j] != null && connStringArr[j].ToUpperInvariant().Equals(nc.ToUpperInvariant()))
								{
									#region matching
									XmlNode xn = null;
									// found ends the key scan at the first matching entry. It also
									// stops later j values from adding a second row for the same
									// dialog row.
									for( int k = 0; k < n.ChildNodes.Count && !found; k++)
									{
										xn = n.ChildNodes[k];
										// The key is compared ignoring case. The provider check
										// looks at entry j of the connectionStrings arrays, not at
										// the appSettings node itself.
										if(xn.Attributes != null && xn.Attributes["key"] != null && xn.Attributes["key"].Value.ToString().ToUpperInvariant().Equals(connStringNameArr[j].ToUpperInvariant()) && providerNameArr[j] != null && providerNameArr[j].ToUpperInvariant().Equals("IBM.Data.DB2".ToUpperInvariant()))
										{
											#region set dlg value
											DataRow r = retTabConns.NewRow();
											r[CNLS.loadString("PROFILER6")] = conStrName;
											// The keys are found in a lowercased copy, so their
											// letter case does not matter, while the values are
											// cut from the original text and keep their case.
											appStr = xn.Attributes["value"].Value.ToString().ToLowerInvariant();
											stIndex = appStr.IndexOf("purequeryxml=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 13 is the length of purequeryxml=. For
												// server=x;pureQueryXML=a.xml;b=1, stIndex is 9,
												// endIndex is 27 and the length is 27 − 9 − 13 = 5,
												// giving a.xml; without a ';' the value runs to the
												// end.
												r[CNLS.loadString("PROFILER7")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+13, endIndex - stIndex - 13);
											}
											stIndex = appStr.IndexOf("rootpkgname=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 12 is the length of rootpkgname=. Without the key,
												// the package name defaults to PKG plus the 1-based
												// row number, for example PKG3 for the third dialog
												// row.
												r[CNLS.loadString("PROFILER9")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+12, endIndex - stIndex - 12);
											}
											else
											{
												r[CNLS.loadString("PROFILER9")] = "PKG"+(i+1).ToString();
											}

											stIndex = appStr.IndexOf("tracefile=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 10 is the length of tracefile=; without the key
												// this column stays empty in the new row.
												r[CNLS.loadString("PROFILER34")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+10, endIndex - stIndex - 10);
											}

											stIndex = appStr.IndexOf("capturemode=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 12 is the length of capturemode=.
												r[CNLS.loadString("PROFILER31")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+12, endIndex - stIndex - 12);
											}

											stIndex = appStr.IndexOf("executionmode=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 14 is the length of executionmode=.
												r[CNLS.loadString("PROFILER26")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+14, endIndex - stIndex - 14);
											}

											stIndex = appStr.IndexOf("collection=");
											if(stIndex > -1)
											{
												endIndex = appStr.IndexOf(";",stIndex);
												if(endIndex == -1)
												{
													endIndex = appStr.Length;
												}
												// 11 is the length of collection=.
												r[CNLS.loadString("PROFILER8")] = xn.Attributes["value"].Value.ToString().Substring(stIndex+11, endIndex - stIndex - 11);
											}
											else
											{
												// The default collection is the connection name up
												// to '@'. A name without '@' is used whole.
												r[CNLS.loadString("PROFILER8")] = conStrName.IndexOf("@") > -1 ? conStrName.Substring(0, conStrName.IndexOf("@")) : conStrName;
											}

											retTabConns.Rows.Add(r);
											found = true;
											#endregion set dlg value
										}
									}
									#endregion matching
								}
							}
							if(!found)
							{
								// ItemArray copies the values into a new row of the clone; a
								// DataRow cannot be added to a second table.
								retTabConns.Rows.Add(dlg.Connections.Rows[i].ItemArray);
							}
						}
						dlg.Connections = retTabConns;
					}
				}
			}
			// When app.config has no appSettings entries, the dialog table is left as it is and
			// still stored here.
			dtConCapture = dlg.Connections;
		}
		private DataTable updateConCapture(DataTable dlgConns, DataTable dtConCapture)
		{
			// Merges a fresh dialog table with the stored capture rows, keeping the dialog's row
			// order. A connection name already present in the stored table, compared ignoring
			// case, takes the stored row's values. For example, dialog rows A and B with a stored
			// row b give A from the dialog and the stored b.
			if(dtConCapture == null)
			{
				dtConCapture = dlgConns;
			}
			else
			{
				bool found =false;
				string cname = "";
				DataTable retTabConns = dtConCapture.Clone();
				for(int i=0; i < dlgConns.Rows.Count;i++)
				{
					found = false;
					cname = dlgConns.Rows[i][CNLS.loadString("PROFILER6")].ToString();
					// The scan does not stop at a match, so a name stored twice adds two rows.
					for(int j=0; j < dtConCapture.Rows.Count; j++)
					{
						if(cname.ToUpperInvariant().Equals(dtConCapture.Rows[j][CNLS.loadString("PROFILER6")].ToString().ToUpperInvariant()))
						{
							retTabConns.Rows.Add(dtConCapture.Rows[j].ItemArray);
							found = true;
						}
					}
					if(!found)
					{
						retTabConns.Rows.Add(dlgConns.Rows[i].ItemArray);
					}
				}
				// The parameter hides the field of the same name, so the field is not changed
				// here; callers must store the result themselves.
				dtConCapture = retTabConns;
			}
			return dtConCapture;
		}

		private void appendToSettingsFile(string cName, string connStr)
		{
			// Removing \Name.csproj from the project path yields the project folder:
			// C:\a\P\P.csproj becomes C:\a\P\Properties\Settings.settings. Nothing happens when
			// the file is missing.
			string path = project.FullName + @"\Properties\Settings.settings";
			path = path.Replace(@"\" + project.Name +".csproj","");
			if(File.Exists(path))
			{
				string tmpPath = @"c:\temp\Settings.settings.cs";
				try{System.IO.File.Delete(tmpPath);}
				catch{}
				// The file is edited as text in a fixed copy under c:\temp and copied back over
				// the original. If copying back fails, the temp file stays and the project file is
				// unchanged.
				File.Copy(path,tmpPath,true);
				StreamReader sr = new StreamReader(tmpPath);
				string sl=sr.ReadToEnd();
				sr.Close();

				string tmpstrall="<Settings>\n" ;
				tmpstrall += "<Setting Name=\"" + cName + "\" Type=\"(Connection string)\" Scope=\"Application\">\n";
				tmpstrall += "<DesignTimeValue Profile=\"(Default)\">";
				// The DesignTimeValue content is itself XML, so it is written with &lt; and &gt;
				// escaping. connStr is escaped once for Value and twice inside DesignTimeValue.
				string xmlConnStr = System.Security.SecurityElement.Escape(connStr);
				string dtConnStr = System.Security.SecurityElement.Escape(xmlConnStr);
				tmpstrall += "&lt;?xml version=\"1.0\" encoding=\"utf-16\"?&gt;\n&lt;SerializableConnectionString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"&gt;\n";
				tmpstrall += "&lt;ConnectionString&gt;" + dtConnStr + "&lt;/ConnectionString&gt;\n&lt;ProviderName&gt;IBM.Data.DB2&lt;/ProviderName&gt;\n&lt;/SerializableConnectionString&gt;</DesignTimeValue>\n";
				tmpstrall += "<Value Profile=\"(Default)\">" + xmlConnStr + "</Value>\n";
				tmpstrall += "</Setting>\n";
				tmpstrall += "</Settings>";
				// An empty element, written as <Settings /> or <Settings/>, is replaced by a full
				// Settings element holding the new setting.
				int idx = sl.IndexOf(@"<Settings />");
				if(idx == -1)
				{
					idx =sl.IndexOf(@"<Settings/>");
					if(idx == -1)
					{
						// Otherwise the setting is inserted just before </Settings>. If that tag
						// is missing as well, idx is -1 and Insert throws
						// ArgumentOutOfRangeException to the caller.
						idx =sl.IndexOf(@"</Settings>");
						// tmpstrall is rebuilt here without the surrounding Settings tags, because
						// the existing element supplies them.
						tmpstrall = "<Setting Name=\"" + cName + "\" Type=\"(Connection string)\" Scope=\"Application\">\n";
						tmpstrall += "<DesignTimeValue Profile=\"(Default)\">";
						tmpstrall += "&lt;?xml version=\"1.0\" encoding=\"utf-16\"?&gt;\n&lt;SerializableConnectionString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"&gt;\n";
						tmpstrall += "&lt;ConnectionString&gt;" + dtConnStr + "&lt;/ConnectionString&gt;\n&lt;ProviderName&gt;IBM.Data.DB2&lt;/ProviderName&gt;\n&lt;/SerializableConnectionString&gt;</DesignTimeValue>\n";
						tmpstrall += "<Value Profile=\"(Default)\">" + xmlConnStr + "</Value>\n";
						tmpstrall += "</Setting>\n";
						sl = sl.Insert(idx,tmpstrall);
					}
					else
					{
						// This branch handles "<Settings/>" and replaces it with a full element.
						sl = sl.Replace(@"<Settings/>",tmpstrall);
					}
				}
				else
				{
					sl = sl.Replace(@"<Settings />",tmpstrall);
				}
				StreamWriter sw = new StreamWriter(tmpPath);
				sw.Write(sl);
				sw.Close();
				try
				{
					System.IO.File.Copy(tmpPath,path,true);
					System.IO.File.Delete(tmpPath);
				}
				catch{}

			}
		}

		private void appendToSettingsDesignerFile(string connStr, string cName)
		{
			// Adds a read-only property named cName to Settings.Designer.cs. Its getter reads
			// AppSettings under ProjectName.Properties.Settings.cName, and its default value
			// attribute carries connStr. The parameters come in the order connStr, cName, the
			// reverse of appendToSettingsFile.
			string path = project.FullName + @"\Properties\Settings.Designer.cs";
			path = path.Replace(@"\" + project.Name +".csproj","");
			if(File.Exists(path))
			{
				string tmpPath = @"c:\temp\Settings.Designer.cs";
				try{System.IO.File.Delete(tmpPath);}
				catch{}
				File.Copy(path,tmpPath,true);
				StreamReader sr = new StreamReader(tmpPath);
				string sl=sr.ReadToEnd();
				string rsl=sl;
				sr.Close();
				string tmpstrall =  "\n\t\t[global::System.Configuration.ApplicationScopedSettingAttribute()]" +
 "\n [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]" +
 "\n [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]" +
 "\n [global::System.Configuration.DefaultSettingValueAttribute(\"" + connStr + "\")]\npublic string " +
 cName + "  {\n\tget {\n" +
"return global::System.Configuration.ConfigurationSettings.AppSettings[\"" + project.Name +
".Properties.Settings." + cName + "\"];" +
 "\n\t}" +
 "\n\t}\n" ;
				// The property is inserted before the second-to-last '}'. For a file ending in
				// class and namespace braces, the first LastIndexOf finds the namespace brace and
				// the second, in the text before it, finds the class brace. The property therefore
				// lands inside the class, and a file with fewer than two braces is left unchanged.
				int idx = sl.LastIndexOf("}");
				if(idx != -1)
				{
					rsl = sl.Substring(0, idx);
					idx =rsl.LastIndexOf("}");
					if(idx != -1)
					{
						sl = sl.Insert(idx,tmpstrall);
						StreamWriter sw = new StreamWriter(tmpPath);
						sw.Write(sl);
						sw.Close();
						try
						{
							System.IO.File.Copy(tmpPath,path,true);
							System.IO.File.Delete(tmpPath);
						}
						catch{}
					}
				}

			}
		}
		private void updateSettingsFileForCaptExecModeOff(string cName)
		{


			// Switches a setting's getter in Settings.Designer.cs from the AppSettings lookup to
			// the indexer form. cName is the full AppSettings key. The change is a plain text
			// replacement, so nothing happens if the exact getter line is absent.
			string path = project.FullName + @"\Properties\Settings.Designer.cs";
			path = path.Replace(@"\" + project.Name +".csproj","");
			if(File.Exists(path))
			{
				string tmpPath = @"c:\temp\Settings.Designer.cs";
				try{System.IO.File.Delete(tmpPath);}
				catch{}
				File.Copy(path,tmpPath,true);
				string passThrouCname= cName;
				// The indexer name is the text after the first '.' following Settings, found
				// ignoring case: MyApp.Properties.Settings.ConnStr gives ConnStr. Without
				// Settings, or without a dot after it (dotIdx is -1, so Substring(0) is taken),
				// the whole name is used.
				int potIdx = cName.IndexOf("Settings",0,StringComparison.CurrentCultureIgnoreCase);
				int dotIdx = -1;
				if(potIdx != -1)
				{
					dotIdx = cName.IndexOf(@".",potIdx,StringComparison.CurrentCultureIgnoreCase);
					passThrouCname = cName.Substring(dotIdx+1);
				}

				StreamReader sr = new StreamReader(tmpPath);
				string sl=sr.ReadToEnd();
				sr.Close();
				string cStr = @"return global::System.Configuration.ConfigurationSettings.AppSettings[""" + cName + @"""];";
				string pStr = @"return ((string)(this[""" + passThrouCname + @"""]));";
				sl = sl.Replace(cStr,pStr);
				StreamWriter sw = new StreamWriter(tmpPath);
				sw.Write(sl);
				sw.Close();
				try
				{
					System.IO.File.Copy(tmpPath,path,true);
					System.IO.File.Delete(tmpPath);
				}
				catch{}
			}

		}

		private void updateSettingsFile(string cName)
		{
			// The reverse of updateSettingsFileForCaptExecModeOff: the indexer getter is replaced
			// by the AppSettings lookup, with the short name derived the same way.
			string path = project.FullName + @"\Properties\Settings.Designer.cs";
			path = path.Replace(@"\" + project.Name +".csproj","");
			if(File.Exists(path))
			{
				string tmpPath = @"c:\temp\Settings.Designer.cs";
				try{System.IO.File.Delete(tmpPath);}
				catch{}
				File.Copy(path,tmpPath,true);

				string passThrouCname= cName;
				int potIdx = cName.IndexOf("Settings",0,StringComparison.CurrentCultureIgnoreCase);
				int dotIdx = -1;
				if(potIdx != -1)
				{
					dotIdx = cName.IndexOf(@".",potIdx,StringComparison.CurrentCultureIgnoreCase);
					passThrouCname = cName.Substring(dotIdx+1);
				}

				StreamReader sr = new StreamReader(tmpPath);
				string sl=sr.ReadToEnd();
				sr.Close();
				string pStr = @"return ((string)(this[""" + passThrouCname + @"""]));";
				string cStr = @"return global::System.Configuration.ConfigurationSettings.AppSettings[""" + cName + @"""];";
				sl = sl.Replace(pStr, cStr);
				StreamWriter sw = new StreamWriter(tmpPath);
				sw.Write(sl);
				sw.Close();
				try
				{
					System.IO.File.Copy(tmpPath,path,true);
					System.IO.File.Delete(tmpPath);
				}
				catch{}
			}

		}
		private string getConnNameFromConnStr(string conn)
		{
			// Returns the app.config name whose connection string equals conn ignoring case,
			// taking the first if several match. Null is returned when none matches, when conn is
			// null or when getConnStrings has not run.
			for(int j = 0;  connStringArr != null && j < connStringArr.Length; j ++)
			{
				if (connStringArr[j] != null && conn != null && connStringArr[j].ToUpperInvariant().Equals(conn.ToUpperInvariant()))
				{
					return connStringNameArr[j];
				}
			}
			return null;
		}
		private void loadAppConfig(out XmlDocument xdoc, out bool appconfigexist)
		{
			// Builds a skeleton configuration with empty configSections, connectionStrings and
			// appSettings elements, used when the project has no app.config.
			string rootStr =  @"<?xml version=" + System.Convert.ToChar(34).ToString() + "1.0"
				+  System.Convert.ToChar(34).ToString() + " encoding=" + System.Convert.ToChar(34).ToString() + "UTF-8" + System.Convert.ToChar(34).ToString()	+ @"?>" + "\r\n";
			rootStr += "<configuration>" + "\r\n";
			rootStr += "<configSections>" + "\r\n";
			rootStr += "</configSections>" + "\r\n";
			rootStr += "<connectionStrings>" + "\r\n";
			rootStr += "</connectionStrings>" + "\r\n";
			rootStr += "<appSettings>" + "\r\n";
			rootStr += "</appSettings>" + "\r\n";
			rootStr += "</configuration>" + "\r\n";
			// app.config is located in the project folder by the same rule as in the settings
			// helpers.
			string path = project.FullName + @"\app.config";
			path = path.Replace(@"\" + project.Name +".csproj","");
			xdoc = new XmlDocument();
			appconfigexist = false;
			if(File.Exists(path))
			{
				// A malformed file makes Load throw to the caller. appconfigexist reports whether
				// an existing file was loaded or the skeleton was used.
				xdoc.Load(path);
				appconfigexist = true;
			}
			else
			{
				xdoc.LoadXml(rootStr);
				appconfigexist = false;
			}
		}
		private void getConnStrings(XmlDocument xdoc)
		{
			// With no connectionStrings element, or an empty one, the three arrays keep their
			// previous contents.
			XmlNode n = xdoc.DocumentElement.SelectSingleNode("connectionStrings");
			if(n != null)
			{
				if(n.ChildNodes != null)
				{
					if(n.ChildNodes.Count > 0)
					{
						// The arrays are sized by the child count, so a comment node takes a slot
						// and leaves all three entries null, because a comment has no attributes.
						connStringNameArr = new string[n.ChildNodes.Count];
						connStringArr = new string[n.ChildNodes.Count];
						providerNameArr = new string[n.ChildNodes.Count];
						int i = 0;
						foreach (XmlNode xn in n)
						{
							if(xn.Attributes != null && xn.Attributes["name"] != null)
							{
								connStringNameArr[i] = xn.Attributes["name"].Value;
							}
							if(xn.Attributes != null && xn.Attributes["connectionString"] != null)
							{
								connStringArr[i] = xn.Attributes["connectionString"].Value;
							}
							if(xn.Attributes != null && xn.Attributes["providerName"] != null)
							{
								providerNameArr[i] = xn.Attributes["providerName"].Value;
							}
							i++;
						}
					}
				}
			}
		}

		/// <summary>
		/// DatabaseActionSetting Stuff
		/// </summary>
		private void updateTraceFile(XmlNode n, string execModeCur, string arrVarTraceFile, string execModeStatic)
		{
			// Keeps the traceFile= pair of an appSettings value in step with the execution mode.
			// When the current mode equals the static mode and a trace file is given, the pair is
			// updated or appended; otherwise an existing pair is removed. The key is matched
			// case-sensitively here, unlike the lowercased search in
			// updateCaptureSQLDlgFromAppConfig.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("traceFile=") ;
			if(stIndex != -1)
			{
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()) && arrVarTraceFile.Trim().Length > 0)
				{
					// 10 is the length of traceFile=. For a=1;traceFile=x.log, stIndex moves from
					// 4 to 14, endIndex is 19 and the current value is x.log; it is replaced only
					// if it differs ignoring case.
					stIndex +=10;
					if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(arrVarTraceFile.ToUpperInvariant()))
					{
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, arrVarTraceFile);
					}
				}
				else
				{
					// Stepping back one character removes the preceding ';' too. In
					// a=1;traceFile=x.log;b=2, stIndex 3 and endIndex 19 remove ;traceFile=x.log,
					// leaving a=1;b=2.
					stIndex--;
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
				}
			}
			else
			{
				//insert
				if(arrVarTraceFile.Trim().Length > 0  && execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
				{
					int l = n.Attributes.GetNamedItem("value").InnerText.Length;
					// An appended pair gets a leading ';', so a=1 becomes a=1;traceFile=t.log.
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";traceFile=" + arrVarTraceFile);
				}
			}
		}

		private void updateRootPkgName(XmlNode n, string arrVartRootPkgName, string execModeStatic, string execModeCur)
		{
			// Edits the rootPkgName= pair. An existing pair is removed when the given name equals
			// the static-mode string; otherwise its value is replaced if it differs ignoring case.
			// A missing pair is appended only when the current mode is not the static mode.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("rootPkgName=") ;
			if(stIndex != -1)
			{
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(arrVartRootPkgName.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
				{
					// Only the key and value are removed, not the separators:
					// a=1;rootPkgName=P;b=2 becomes a=1;;b=2.
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
					return;
				}
				// 12 is the length of "rootPkgName=". The method returns after the optional
				// removal above, so the bounds here still point at the value.
				stIndex+=12;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(arrVartRootPkgName.ToUpperInvariant()))
				{
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, arrVartRootPkgName);
				}
			}
			else
			{
				if(!execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
				{
					int l = n.Attributes.GetNamedItem("value").InnerText.Length;
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";rootPkgName=" + arrVartRootPkgName);
				}
			}
		}

		private void updateCollection(XmlNode n, string arrVarcollection, string execModeStatic, string execModeCur)
		{
			// Same scheme as updateRootPkgName, applied to the collection= pair.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("collection=") ;
			if(stIndex != -1)
			{
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(arrVarcollection.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
				{
					// As in updateRootPkgName, the separators stay: a=1;collection=C;b=2 becomes
					// a=1;;b=2.
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
					return;
				}
				// 11 is the length of "collection=". As in updateRootPkgName, the method returns
				// after the optional removal.
				stIndex+=11;
				if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(arrVarcollection.ToUpperInvariant()))
				{
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, arrVarcollection);
				}
			}
			else
			{
				if(!execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
				{
					int l = n.Attributes.GetNamedItem("value").InnerText.Length;
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";collection=" + arrVarcollection);
				}
			}
		}
		private void updateFileName(XmlNode n, string arrVarcapturefilename)
		{
			// Sets pureQueryXML= to the given file name. An existing value is replaced when it
			// differs ignoring case; when the key is absent, the pair is appended with a leading
			// ';', so a=1 becomes a=1;pureQueryXML=f.xml.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("pureQueryXML=") ;
			if(stIndex != -1)
			{

				stIndex+=13;
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(arrVarcapturefilename.ToUpperInvariant()))
				{
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, arrVarcapturefilename);
				}
			}
			else
			{
				int l = n.Attributes.GetNamedItem("value").InnerText.Length;
				n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";pureQueryXML=" + arrVarcapturefilename);
			}
		}
		private void updateExecMode(XmlNode n, string captureMode, string execModeCur, string captExecModeOff, string execModeStatic, string arrVarTraceFile)
		{
			// Applies the current execution mode to the executionMode= pair. Without the pair, it
			// is appended unless the mode is the capture/execution off value, followed by a
			// traceFile= pair when the mode is static. With the pair present, a different mode is
			// written in place; the off mode removes the pair and the first traceFile= pair
			// instead.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("executionMode=") ;
			if(stIndex == -1)
			{
				if(!execModeCur.ToUpperInvariant().Equals(captExecModeOff.ToUpperInvariant()))
				{
					int l = n.Attributes.GetNamedItem("value").InnerText.Length;
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";executionMode=" + execModeCur);
					if(execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
					{
						l = n.Attributes.GetNamedItem("value").InnerText.Length;
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";traceFile=" + arrVarTraceFile);
					}
				}
			}
			else
			{
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex =  n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(!execModeCur.ToUpperInvariant().Equals(captExecModeOff.ToUpperInvariant()))
				{
					// 14 is the length of executionMode=; when the stored value already equals the
					// mode ignoring case, nothing changes.
					stIndex+=14;
					if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(execModeCur.ToUpperInvariant()))
					{
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, execModeCur);
						if(execModeCur.ToUpperInvariant().Equals(execModeStatic.ToUpperInvariant()))
						{
							// endIndex is recomputed because the new value may be shorter or
							// longer than the old one; the traceFile= pair is inserted right after
							// the mode value.
							endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
							if(endIndex == -1)
							{
								endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
							}
							n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(endIndex, ";traceFile=" + arrVarTraceFile);
						}
					}
				}
				else
				{
					//remove .. and reset the unnecessary props.
					removeAttributesForExecModeNotStatic(n, stIndex, endIndex);
				}
			}
		}
		private void removeAttributesForExecModeNotStatic(XmlNode n, int stIndex, int endIndex)
		{
			// Removes the executionMode= pair marked by stIndex and endIndex together with one
			// ';': the following one, or the preceding one when the pair ends the string. For
			// a=1;executionMode=STATIC;b=2, stIndex 4 and endIndex 24 become a removal of 21
			// characters, leaving a=1;b=2.
			if(endIndex < n.Attributes.GetNamedItem("value").InnerText.Length)
			{
				endIndex=endIndex+1;
			}
			else
			{
				stIndex--;
			}
			n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
			stIndex = 0;
			stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("traceFile=");
			if(stIndex != -1)
			{
				endIndex = 0;
				endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex);
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				else
				{
					// For traceFile=, the preceding ';' is removed when a ';' follows the pair.
					// When the pair ends the string, only the pair goes and the ';' before it
					// stays.
					stIndex--;
				}
				n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
			}
		}
		private void updateCaptureMode(XmlNode n, string captureMode, string execModeCur, string captureModeOn, string captExecModeOff, string execModeStatic, string execModeDynamic)
		{
			// Applies captureMode to the captureMode= pair. A missing pair is appended when
			// capture is on or the current execution mode is dynamic. An existing pair with a
			// different value is rewritten when capture turns on, or turns off while execution is
			// dynamic. In the other cases removeAttributesForExecModeStaticOff drops the pair
			// along with the collection= and rootPkgName= pairs.
			int stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("captureMode=") ;
			if(stIndex == -1)
			{
				if(captureMode.ToUpperInvariant().Equals(captureModeOn.ToUpperInvariant()) || execModeCur.ToUpperInvariant().Equals(execModeDynamic.ToUpperInvariant()))
				{
					int l = n.Attributes.GetNamedItem("value").InnerText.Length;
					n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(l, ";captureMode=" + captureMode);
				}

			}
			else
			{
				// 12 is the length of captureMode=; stIndex now points at the value.
				stIndex+=12;
				int endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex) ;
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				}
				if(!n.Attributes.GetNamedItem("value").InnerText.Substring(stIndex,endIndex-stIndex).ToUpperInvariant().Equals(captureMode.ToUpperInvariant()))
				{
					if( captureMode.ToUpperInvariant().Equals(captureModeOn.ToUpperInvariant())
						|| (captureMode.ToUpperInvariant().Equals(captExecModeOff.ToUpperInvariant())
						&& execModeCur.ToUpperInvariant().Equals(execModeDynamic.ToUpperInvariant())))
					{
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
						n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Insert(stIndex, captureMode);
					}
					else
					{
						// Steps back to the start of the key, so the whole pair is removed.
						stIndex-=12;
						removeAttributesForExecModeStaticOff(n, stIndex, endIndex);
					}
				}
				else
				{
					// An unchanged value is still removed when capture is off outside dynamic
					// mode.
					if( captureMode.ToUpperInvariant().Equals(captExecModeOff.ToUpperInvariant()) && !execModeCur.ToUpperInvariant().Equals(execModeDynamic.ToUpperInvariant()))
					{
						stIndex-=12;
						removeAttributesForExecModeStaticOff(n, stIndex, endIndex);
					}
				}
			}
		}
		private void removeAttributesForExecModeStaticOff(XmlNode n, int stIndex, int endIndex)
		{
			// A pair is removed with one separator: the ';' after it, or the one before it when
			// the pair ends the string. The rootPkgName removal that follows assumes its key is
			// present.
			if(endIndex < n.Attributes.GetNamedItem("value").InnerText.Length)
			{
				endIndex=endIndex+1;
			}
			else if(stIndex > 0)
			{
				stIndex--;
			}
			n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
			stIndex = 0;
			// The collection= pair is optional. It is removed with its following ';', or with the
			// preceding one when it ends the string and does not start it.
			stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("collection=");
			if(stIndex != -1)
			{
				endIndex = 0;
				endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex);
				if(endIndex == -1)
				{
					endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
					if(stIndex > 0)
					{
						stIndex--;
					}
				}
				else
				{
					endIndex=endIndex+1;
				}
				n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
			}
			stIndex = 0;
			stIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf("rootPkgName=");
			endIndex = 0;
			endIndex = n.Attributes.GetNamedItem("value").InnerText.IndexOf(";",stIndex);
			if(endIndex == -1)
			{
				endIndex = n.Attributes.GetNamedItem("value").InnerText.Length;
				stIndex--;
			}
			else
			{
				endIndex=endIndex+1;
			}
			n.Attributes.GetNamedItem("value").InnerText = n.Attributes.GetNamedItem("value").InnerText.Remove(stIndex,endIndex-stIndex);
		}

		private void prjEvents_OnEnterDesignMode(dbgEventReason Reason)
		{
			// Blocks the calling thread for 4000 ms before touching the project.
			System.Threading.Thread.Sleep(4000);
			if(automationObject!=null && automationObject != null)
			{
				try
				{
					// Adds a Captured SQL Files folder to the project. A failure, such as the
					// folder already existing, is ignored.
					pitems.AddFolder("Captured SQL Files","");
				}
				#pragma warning disable 168
				catch{}
				#pragma warning restore 168
				char[] arr = new char[]{'\\'};
				// Rebuilds the project folder with a trailing backslash by dropping the last path
				// part: C:\a\P\P.csproj gives C:\a\P\.
				string[] safilenamepart = prj.FullName.Split(arr);
				string fpath = "";
				int i;
				for(i=0 ; i < safilenamepart.Length - 1 ; i++)
				{
					fpath = fpath + safilenamepart[i] + @"\";
				}
				foreach(DataRow r in dtConCapture.Rows)
				{
					string cpatureModeSep = CNLS.loadString("PROFILER31");
					string captExecModeOffSep = CNLS.loadString("PROFILER33");
					string cmode =r[cpatureModeSep].ToString();
					// An empty capture mode counts as the off value; only rows in that mode have
					// their capture file added.
					if(cmode.Trim().Length ==0)
					{
						cmode = captExecModeOffSep;
					}
					if(cmode.ToUpperInvariant().Equals(CNLS.loadString("PROFILER33").ToUpperInvariant()))
					{
						#region Add File
						string fname1 = r[CNLS.loadString("PROFILER7")].ToString();
						if(System.IO.File.Exists(fname1)==false)
						{
							// An empty capture file is created when none exists, so the copy below
							// has a source.
							FileStream fs=new FileStream(fname1,FileMode.CreateNew,FileAccess.Write,FileShare.None);
							fs.Close();
						}
						FileInfo fi = new FileInfo(fname1);
						// An older copy in the project folder is deleted first, because File.Copy
						// without overwrite would fail on it.
						if(System.IO.File.Exists(fpath + @"Captured SQL Files\" + fi.Name))
						{
							System.IO.File.Delete(fpath + @"Captured SQL Files\" + fi.Name);
						}
						try
						{
							System.IO.File.Copy(fname1,fpath + @"Captured SQL Files\" + fi.Name);
						}
						#pragma warning disable 168
						catch(Exception me1)
						#pragma warning restore 168
						{}
						try
						{
							pitems.AddFromFile(fpath + @"Captured SQL Files\" + fi.Name);
						}
						#pragma warning disable 168
						catch{}
						#pragma warning restore 168
						#endregion Add File
					}
				}
				// DoEvents lets the UI process pending messages before the handler returns.
				System.Windows.Forms.Application.DoEvents();
			}
		}

		private void createCapturedSQlFilesFolder(string pth)
		{
			// Same row selection as prjEvents_OnEnterDesignMode. The difference is that files are
			// added from pth\Captured SQL Files\ as they are, without being copied there first, so
			// pth needs the trailing backslash that getProjectPath returns.
			string cpatureModeSep = CNLS.loadString("PROFILER31");
			string captExecModeOffSep = CNLS.loadString("PROFILER33");

			foreach(DataRow r in dtConCapture.Rows)
			{
				string cmode =r[cpatureModeSep].ToString();
				if(cmode.Trim().Length ==0)
				{
					cmode = captExecModeOffSep;
				}
				if(cmode.ToUpperInvariant().Equals(CNLS.loadString("PROFILER33").ToUpperInvariant()))
				{
					try
					{
						pitems.AddFolder("Captured SQL Files","");
					}
					#pragma warning disable 168
					catch{}
					#pragma warning restore 168
					#region Add File
					string fname1 = r[CNLS.loadString("PROFILER7")].ToString();
					if(System.IO.File.Exists(fname1)==false)
					{
						FileStream fs=new FileStream(fname1,FileMode.CreateNew,FileAccess.Write,FileShare.None);
						fs.Close();
					}
					FileInfo fi = new FileInfo(fname1);
					try
					{
						pitems.AddFromFile(pth + @"Captured SQL Files\" + fi.Name);
					}
					#pragma warning disable 168
					catch{}
					#pragma warning restore 168
					#endregion Add File
				}
			}
		}

		private string getProjectPath()
		{
			// Returns the directory of prj with a trailing backslash, for example C:\a\P\ for
			// C:\a\P\P.csproj. A FullName without backslashes gives an empty string.
			char[] arr = new char[]{'\\'};
			string[] safilenamepart = prj.FullName.Split(arr);
			string fpath = "";
			int i;
			for(i=0 ; i < safilenamepart.Length - 1 ; i++)
			{
				fpath = fpath + safilenamepart[i] + @"\";
			}
			return fpath;
		}
		private void OnxLinqStatus(object sender, EventArgs e)
		{
			// Keeps the OnxLinq command supported, enabled and visible on each status query.
			MenuCommand menuCommand = sender as MenuCommand;
			menuCommand.Supported = true;
			menuCommand.Enabled = true;
			menuCommand.Visible = true;
		}
		private void OnProfileStatus(object sender, EventArgs e)
		{
			// Keeps the profiler command supported but hidden and disabled on each status query.
			MenuCommand menuCommand = sender as MenuCommand;
			menuCommand.Supported = true;
			menuCommand.Enabled = false;
			menuCommand.Visible = false;
		}
		private void OnXSRDB2(object sender, EventArgs e)
		{
			// Opens the XML schema designer for a connection the user picks. Each layer of the
			// connection chain is checked in turn, with a message for each one that is missing.
			DB2ConnSelectionForm cf = new DB2ConnSelectionForm();
			DialogResult result;
			result = cf.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			if (cf.ConnectionName == null || cf.ConnectionName.Length == 0)
			{
				return;
			}
			IBM.Data.Tools.Provider.Common.VSConnection vsconn = null;
			string constr = VSCache.Model.createMaster().GetVSConnStrFromConnName(cf.ConnectionName);
			vsconn = new IBM.Data.Tools.Provider.Common.VSProviderFactory().CreateConnection(constr, "IBM.Data.DB2");
			if (vsconn == null)
			{
				MessageBox.Show(" vsConn is Null. Please use the server explorer Schema Repository node to register the XML schema","XML Schema Repository");
				return;
			}
			if(vsconn.DataConn == null)
			{
				MessageBox.Show(" vsConn.DataConn is Null. Please use the server explorer Schema Repository node to register the XML schema","XML Schema Repository");
				return;
			}
			if (vsconn.DataConn.VsConnInst == null)
			{
				MessageBox.Show(" vsConn.DataConn.VsConnInst is Null. Please use the server explorer Schema Repository node to register the XML schema","XML Schema Repository");
				return;
			}
			IBM.Data.Tools.BravoZa.XmlSchema parent = new IBM.Data.Tools.BravoZa.XmlSchema();
			parent.Parent = vsconn.DataConn;
			// The counter is raised before use, so names start at XML Schema1 and count up for the
			// whole process.
			m_int = m_int + 1;
			string nodeName = "XML Schema" + m_int.ToString();
			string resourceid ="";
			// With connection C1, database SAMPLE and user U1, the path is //C1/SAMPLE/Xml Schema
			// Repository/U1/XML Schema1.
			resourceid = "//" + vsconn.DataConn.ConnectionName + "/" + vsconn.DbConnectionInst.Database +"/Xml Schema Repository/" + vsconn.DefaultUserID + "/" + nodeName;
			string xmlSchema = "";
			xmlSchema = vsconn.GetXml();

			EnvDTE._DTE dte = m_dteObject;
			EnvDTE.Window activeWin = dte.ActiveWindow;

			// Only a document with unsaved changes is saved, under XSDDIR with the name Samplexsd
			// plus a number plus .xsd. A failure to create the folder is ignored, and a failed
			// save is shown in a message box.
			if(activeWin != null && activeWin.Document != null && !activeWin.Document.Saved)
			{
				try
				{
					if (!Directory.Exists(XSDDIR))
					{
						Directory.CreateDirectory(XSDDIR);
					}
				}
				catch
				{
				}
				try
				{
					// Random.Next returns a non-negative int; with the fixed seed, the names
					// follow the same sequence in every session.
					int r = rnd.Next();
					activeWin.Document.Save(XSDDIR + @"\" + "Samplexsd" + r.ToString() + ".xsd");
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message,"Error");
				}
			}
			// LaunchDesigner receives the node name, connection, DTE and active window in this
			// order in objs.
			object[] objs = new object[4];
			objs[0] = nodeName;
			objs[1] = vsconn;
			objs[2] = dte;
			objs[3] = activeWin;

			IBMVSDesignerManager.LaunchDesigner("B555C92E-3889-4182-AFA3-C41821E8E356", resourceid, parent/*actually XMLSchema object*/, xmlSchema, objs, nodeName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
		}

		private void OnXSRDB2Status(object sender, EventArgs e)
		{
			// Reports the command as unsupported on every status query.
			MenuCommand menuCommand = sender as MenuCommand;
			menuCommand.Supported = false;
		}
		/// <summary>
		/// This function checks if
		/// pureQuery package is installed
		/// </summary>
		private bool checkforPureQueryLic()
		{
			// Passes the file name dspq_rt.lic to DB2ConnPool; any exception counts as not found
			// and gives false.
			bool result = false;
			try
			{
				DB2ConnPool dbc = new DB2ConnPool();
				result = dbc.InternalOperation23("dspq_rt.lic");
			}
			#pragma warning disable 168
			catch(Exception e)
			#pragma warning restore 168
			{
			}
			return result;
		}

		private bool pureQueryLicenseSearch(string sDir)
		{
			// Returns true at once when an earlier search has already set the flag.
			if(findlic)
				return true;
			System.IO.TextReader sr = null;
			try
			{
				// Scans the nodelock files of each subdirectory of sDir, not those directly in
				// sDir, which the two-argument overload handles. It then descends into that
				// subdirectory while nothing has been found.
				string[] directories = System.IO.Directory.GetDirectories(sDir);
				foreach (string directory in directories)
				{
					string[] files = System.IO.Directory.GetFiles(directory, "nodelock");
					foreach (string file in files)
					{
						sr = new System.IO.StreamReader(file);
						string line = sr.ReadToEnd();
						int endOfFirstLine = line.ToLowerInvariant().IndexOf("purequery runtime");
						if(endOfFirstLine > 0 )
						{
							sr.Close();
							findlic = true;
							// break leaves only the file loop. The flag then skips the recursion,
							// and each deeper call returns on entry.
							break;
						}

					}
					if(!findlic)
					{
						// The return value is not used, because findlic carries the result. An
						// exception in a deeper call ends only that call, and this loop continues
						// with the next subdirectory.
						pureQueryLicenseSearch(directory);
					}
				};
			}
			#pragma warning disable 168
			catch (System.Exception ex)
			#pragma warning restore 168
			{
				if (sr != null)
				{
					sr.Close();
				}
				// An exception at this level, such as a folder that cannot be listed, closes the
				// current reader and returns the flag as it stands.
				return findlic;
			}
			if (sr != null)
			{
				sr.Close();
			}
			return findlic;
		}
	}
}
