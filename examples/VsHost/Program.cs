// VsHost: does Visual Studio's part for the add-in, and no more. It loads the add-in's assembly,
// creates its packages by type name as Visual Studio does from their registration, sites them with
// stand-ins of the shell's services (Shell.cs), which calls their initialisation, and starts the job
// named on the command line: a menu command routed through the package's command service, or an
// operation of the data provider. A part that is not in the build yet is reported as not there yet.
//
//   mono VsHost.exe          the packages, then the list of jobs
//   mono VsHost.exe JOB      the packages, then the job
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.db2vc2cs;

namespace VsHost
{
    static class Program
    {
        private const string Designers = "IBM.Data.Tools.GUI.Designers.IBMDesFMPkg";
        private const string Debugger = "IBM.Data.Tools.Debugger.DebuggerPackage";
        // The data provider's package, and the service by which it hands out its object factory.
        private const string Provider = "IBM.Data.Tools.Provider.Package.Common.VSServiceProvider";
        private static readonly Guid ProviderFactoryService = new Guid("8E1E490F-8E14-4C78-A207-994344B7C84D");
        // The provider's handler of the commands on Server Explorer's nodes, and their command set.
        private const string CommandHandler = "IBM.Data.Tools.Provider.Common.VSDataViewCommandHandler";
        private const string NodeCommandSet = "1A44F6EB-4368-4D38-A05B-2C328420EDE2";
        // The DB2 data provider as Visual Studio registers it, and the DB2 server (see README).
        private static readonly Guid DB2Provider = new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB");
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
            ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
        // The Informix data provider: its package, the service of its object factory, its
        // registration, and the Informix server (see README).
        private const string InformixProvider = "IBM.Data.Tools.Provider.Package.Common.VSServiceProviderIfmx";
        private static readonly Source Informix = new Source(InformixProvider, "E00A1EBA-6A65-4cb6-AC35-802C2A6BF1FE",
            "D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05", "IBM.Data.Informix",
            Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1");
        private static readonly Source DB2 = new Source(Provider, ProviderFactoryService.ToString(), DB2Provider.ToString(), "IBM.Data.DB2", ConnectionString);

        private static readonly string[] Packages = { Provider, InformixProvider, Designers, Debugger };

        // The jobs, one line each: a menu command (its package, command set and id, as the package adds
        // it in Initialize) or a provider operation (the DDEX type the provider's factory makes).
        private static readonly Job[] Jobs =
        {
            Job.Command("create-database", Designers, "5da716bb-3626-4c3c-a7ad-d53005fdc6a7", 4137),
            Job.Command("drop-database", Designers, "5da716bb-3626-4c3c-a7ad-d53005fdc6a7", 4144),
            Job.Command("xsr-register", Designers, "755fbd54-184e-4372-839e-ca1118f8693f", 2304),
            Job.Command("xlinq", Designers, "0cc37773-ad7a-4031-8b53-185dfb3289e5", 377),
            Job.Command("debugger-task-status", Debugger, "eac6ae28-890e-4906-9ca0-cbb1bcce50c0", 354),
            Job.Command("sql-debugging", Debugger, "eac6ae28-890e-4906-9ca0-cbb1bcce50c0", 356),
            Job.Make("connection-support", "Microsoft.VisualStudio.Data.DataConnectionSupport"),
            Job.Make("connection-properties", "Microsoft.VisualStudio.Data.DataConnectionProperties"),
            Job.Make("connection-dialog", "Microsoft.VisualStudio.Data.DataConnectionUIControl"),
            Job.List("provider-objects", "IBM.Data.Tools.Provider.Common.VSEnumerator", "Schema:Schemas", "Table__SE:Tables", "View__SE:Views", "Procedure__SE:Procedures", "Function__SE:Functions"),
            Job.Node("procedure-show-script", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1042),
            Job.Node("xsr-designer", null, "/Connection/XmlSchemas", 1792),
            Job.Node("oledb-function-designer", null, "/Connection/Functions", 1542),
            Job.Node("ws-function-designer", null, "/Connection/Functions", 1543),
            Job.Node("annotated-xsr-designer", null, "/Connection/XmlSchemas", 1793),
            Job.Node("table-dws-designer", "Table__SE:Tables", "/Connection/Tables/Table", 609),
            Job.Node("view-designer", null, "/Connection/Views", 768),
            Job.Node("function-designer", null, "/Connection/Functions", 1536),
            Job.Node("table-show-script", "Table__SE:Tables", "/Connection/Tables/Table", 530),
            Job.Node("table-show-data", "Table__SE:Tables", "/Connection/Tables/Table", 528),
            Job.Node("procedure-show-data", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1040),
            Job.Node("function-show-data", "Function__SE:Functions", "/Connection/Functions/Function", 1552),
            Job.Node("function-show-script", "Function__SE:Functions", "/Connection/Functions/Function", 1554),
            Job.Node("procedure-debug", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1104),
            Job.Node("table-designer", "Table__SE:Tables", "/Connection/Tables/Table", 576),
            Job.Node("procedure-designer", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1088),
            // The other commands the provider's command handler offers on each node (the word after
            // the job's name picks the object, SCHEMA.NAME; without it, the first listed).
            Job.Node("connection-create-database", null, "/Connection", 2048),
            Job.Node("connection-drop-database", null, "/Connection", 2304),
            Job.Node("new-query", null, "/Connection", 2336),
            Job.Node("command-console", null, "/Connection", 2352),
            Job.Node("new-table", null, "/Connection/Tables", 512),
            Job.Node("table-delete", "Table__SE:Tables", "/Connection/Tables/Table", 560),
            Job.Node("table-clone", "Table__SE:Tables", "/Connection/Tables/Table", 592),
            Job.Node("table-ms-web-service", "Table__SE:Tables", "/Connection/Tables/Table", 608),
            Job.Node("table-ibm-web-service", "Table__SE:Tables", "/Connection/Tables/Table", 624),
            Job.Node("view-show-data", "View__SE:Views", "/Connection/Views/View", 784),
            Job.Node("view-show-script", "View__SE:Views", "/Connection/Views/View", 786),
            Job.Node("view-delete", "View__SE:Views", "/Connection/Views/View", 816),
            Job.Node("view-open-definition", "View__SE:Views", "/Connection/Views/View", 832),
            Job.Node("view-clone", "View__SE:Views", "/Connection/Views/View", 848),
            Job.Node("view-ms-web-service", "View__SE:Views", "/Connection/Views/View", 864),
            Job.Node("view-ibm-web-service", "View__SE:Views", "/Connection/Views/View", 880),
            Job.Node("zos-options", null, "/Connection/Procedures", 256),
            Job.Node("new-procedure", null, "/Connection/Procedures", 1024),
            Job.Node("procedure-delete", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1072),
            Job.Node("procedure-enable-debugging", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1105),
            Job.Node("procedure-disable-debugging", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1106),
            Job.Node("procedure-clone", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1136),
            Job.Node("procedure-ms-web-service", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1152),
            Job.Node("procedure-ibm-web-service", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1168),
            Job.Node("procedure-deploy", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1169),
            Job.Node("procedure-define-packages", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1170),
            Job.Node("procedure-unified-debug", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1173),
            Job.Node("procedure-add-version", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1174),
            Job.Node("result-set-open-definition", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ResultSets/ProcedureRSet", 1120),
            Job.Node("procedure-version-activate", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1392),
            Job.Node("procedure-version-open-definition", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1394),
            Job.Node("procedure-version-show-script", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1396),
            Job.Node("procedure-version-run", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1398),
            Job.Node("procedure-version-step-into", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1400),
            Job.Node("procedure-version-enable-debugging", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1408),
            Job.Node("procedure-version-disable-debugging", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1410),
            Job.Node("procedure-version-delete", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1412),
            Job.Node("procedure-version-deploy", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1414),
            Job.Node("procedure-version-define-packages", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion", 1416),
            Job.Node("function-delete", "Function__SE:Functions", "/Connection/Functions/Function", 1584),
            Job.Node("function-open-definition", "Function__SE:Functions", "/Connection/Functions/Function", 1600),
            Job.Node("function-clone", "Function__SE:Functions", "/Connection/Functions/Function", 1616),
            Job.Node("function-ms-web-service", "Function__SE:Functions", "/Connection/Functions/Function", 1632),
            Job.Node("function-ibm-web-service", "Function__SE:Functions", "/Connection/Functions/Function", 1648),
            Job.Node("xsr-helper-code", null, "/Connection/XmlSchemas", 1796),
            Job.Node("xsr-unregister", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1808),
            Job.Node("xsr-open-definition", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1824),
            Job.Node("xsr-view", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1840),
            Job.Node("xsr-generate-sample", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1845),
            Job.Node("xsr-compare", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1846),
            Job.Node("xsr-generate-web-method", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1847),
            Job.Node("xsr-clone", "XmlSchema:XmlSchemas", "/Connection/XmlSchemas/XmlSchema", 1856),
            Job.Node("new-web-service", null, "/Connection/WebServices", 1280),
            Job.Node("new-clr-web-service", null, "/Connection/WebServices", 1296),
            Job.Node("enable-web-services", null, "/Connection/WebServices", 1317),
            Job.Node("web-service-run", "WebService:WebServices", "/Connection/WebServices/WebService", 1328),
            Job.Node("web-service-redeploy", "WebService:WebServices", "/Connection/WebServices/WebService", 1344),
            Job.Node("web-service-delete", "WebService:WebServices", "/Connection/WebServices/WebService", 1376),
            Job.Node("web-service-open-definition", "WebService:WebServices", "/Connection/WebServices/WebService", 1377),
            // A designer's toolbar button pressed in the window the command opened (the script
            // typed first: the word after the job's name, else the one given here).
            Job.Node("new-script-run", null, "/Connection", 2336).Pressing("31368678-08C9-44f4-8F04-E3F658AED765", 549, "SELECT NAME, SALARY FROM STAFF"),
            Job.Node("table-designer-script", "Table__SE:Tables", "/Connection/Tables/Table", 576).Pressing("570C069D-48A4-4192-BADE-901F0145CAA6", 520, null),
            Job.Node("procedure-designer-execute", "Procedure__SE:Procedures", "/Connection/Procedures/Procedure", 1088).Pressing("A592F9EB-D22F-4441-8B7B-D12E6AF8A183", 535, null),
            Job.Node("command-console-run", null, "/Connection", 2352).Pressing("06047FE3-F02B-4283-B84B-097C4FA2AAE3", 577, "SELECT TABNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = 'DB2INST1'"),
            Job.List("informix-objects", "IBM.Data.Tools.Provider.Common.VSEnumerator", "Schema:Schemas", "Table__SE:Tables", "View__SE:Views", "Procedure__SE:Procedures", "Function__SE:Functions").From(Informix),
            // The helpers the native DB2 add-in creates (by ProgId or class id) and calls through their
            // COM interfaces, most with the DB2 connection in Server Explorer; the word after the
            // job's name is the input, else the one given here.
            Job.Helper("load-string", "IBM.db2vc2cs.LoadStringHelper.2", "GeneralError", (h, a) => { string text; return ((ILoadStringHelper)h).DoLoadString(a, out text) + ": " + text; }),
            Job.Helper("server-catalog", "{38e5e0a3-80bf-4523-b5aa-14a26e045aa1}", "", (h, a) => Catalog(((IServerCatalogAccessor)h).getCatalogInstance())).Connected(),
            Job.Helper("task-execute", "IBM.db2vc2cs.TaskHelper.3", "SELECT TABNAME FROM SYSCAT.TABLES WHERE TABSCHEMA = 'DB2INST1'", (h, a) => ExecuteTask((ITaskHelper3)h, a)).Connected(),
            Job.Helper("new-script", "{50b52fd7-d1ac-4d3a-835e-d73779cbbc72}", "NEWTABLE", (h, a) => NewScript((EnvDTE.IDTWizard)h, a)).Connected(),
            Job.Helper("model-xml", "IBM.db2vc2cs.CommandHelper.3", "", (h, a) => { string xml; ((ICommandHelper2)h).GetModelXML(a, out xml); return xml; }).Connected(),
            Job.Helper("script-type-support", "IBM.db2vc2cs.CommandHelper.3", "NEWTABLE", (h, a) => { bool open, supported; ((ICommandHelper2)h).ConnectionIsOpenAndSupportsThisScriptType((IBM.Data.Tools.db2vstrt.IServiceProvider)Dte(), ConnectionName(), a, out open, out supported); return "open " + open + ", supported " + supported; }).Connected(),
            Job.Helper("table-script-wizard", "IBM.db2vc2cs.GeneralWizHelper.2", "", (h, a) => { string script, xml; int rc; ((IGeneralWizHelper)h).RunNewTableScriptWizard(ConnectionXml(), out script, out xml, out rc); return rc + ": " + script; }).Connected(),
            Job.Helper("view-script-wizard", "IBM.db2vc2cs.GeneralWizHelper.2", "", (h, a) => { string script, xml; int rc; ((IGeneralWizHelper)h).RunNewViewScriptWizard(ConnectionXml(), out script, out xml, out rc); return rc + ": " + script; }).Connected(),
            Job.Helper("index-script-wizard", "IBM.db2vc2cs.GeneralWizHelper.2", "", (h, a) => { string script, xml; int rc; ((IGeneralWizHelper)h).RunNewIndexScriptWizard(ConnectionXml(), out script, out xml, out rc); return rc + ": " + script; }).Connected(),
            Job.Helper("trigger-script-wizard", "IBM.db2vc2cs.GeneralWizHelper.2", "", (h, a) => { string script, xml; int rc; ((IGeneralWizHelper)h).RunNewTriggerScriptWizard(ConnectionXml(), out script, out xml, out rc); return rc + ": " + script; }).Connected(),
            Job.Helper("procedure-wizard", "IBM.db2vc2cs.SPWizHelper.2", "", (h, a) => { string xml, code; int rc; ((ISPWizHelper)h).RunWizard2(ConnectionXml(), out xml, out code, out rc); return rc + ": " + code; }).Connected(),
            Job.Helper("clr-procedure-wizard", "IBM.db2vc2cs.SPClassWizHelper.2", "", (h, a) => ClrProcedure((ISPClassWizHelper)h)).Connected(),
            Job.Helper("function-wizard", "IBM.db2vc2cs.UDFWizHelper.2", "", (h, a) => { string xml, code; int rc; ((IUDFWizHelper)h).RunWizard2(ConnectionXml(), out xml, out code, out rc); return rc + ": " + code; }).Connected(),
            // The debug engine's helpers (a routine's moniker and back; the file and lines of a
            // routine's source), and the value visualizer shown on a debug property made from the input.
            Job.Helper("debug-moniker", "IBM.db2vdbgc.MonikerFactory", "DB2INST1.P016SESSION", (h, a) => Moniker((IBM.Data.Tools.db2vdbg.IMonikerFactory)h, a)),
            Job.Helper("rid-table", "IBM.db2vdbgc.RIDTableHelper.2", "DB2INST1.P016SESSION", (h, a) => RoutineSource((IBM.Data.Tools.db2vdbg.IRIDTableHelper2)h, a)).Connected(),
            Job.Helper("value-visualizer", "{fc8d1df9-4229-4128-a695-44e6bae47870}", "<staff><name>Sanders</name></staff>", (h, a) => Visualize((Microsoft.VisualStudio.Debugger.Interop.IDebugCustomViewer)h, a)),
            // The PSMD router the DB2 v8/9 debug engine makes for a routine's session (it tells each
            // callback); TaskHelper.3 installing an assembly on the server (the file named, else the
            // add-in's); the native add-in's VSIP helper as the add-in's utilities call it (its DTE,
            // its DB2 projects, a project's catalog, a script added to the project named).
            Job.Helper("psmd-router", "IBM.db2vpsmd.RouterFactory", "DB2INST1.P34", (h, a) => Router((IBM.Data.Tools.db2psmd.IRouterFactory)h, a)).Connected(),
            Job.Helper("install-clr-assembly", "IBM.db2vc2cs.TaskHelper.3", "", (h, a) => InstallAssembly((TaskHelper)h, a.Length == 0 ? typeof(TaskHelper).Assembly.Location : a)).Connected(),
            Job.Helper("vsip-helper", "IBM.Data.Tools.db2vutlx.CUtilAPIs", "VsHost", (h, a) => VsipHelper(a)),
            Job.Helper("xml-column-editor", "{0cc37773-ad7a-4031-8b53-185dfb3289e5}", "<staff><name>Sanders</name></staff>", (h, a) => ((IBM.Data.Tools.GUI.Designers.IBMDesFMPkg)h).ShowToolWindow(a, 0, 0, "DOC", "STAFF", "DB2INST1", 0, new DataTable(), null).Caption),
            Job.Verb("data-adapter-wizard", "IBM.Data.Tools.db2vcmui.gui.DB2DataAdapterDesigner", "IBM.Data.DB2.DB2DataAdapter, IBM.Data.DB2", 0).Connected(),
            // As a user does: the adapter configured by its wizard, then a DataSet generated from it.
            Job.Verb("generate-dataset", "IBM.Data.Tools.db2vcmui.gui.DB2DataAdapterDesigner", "IBM.Data.DB2.DB2DataAdapter, IBM.Data.DB2", 0, 1).Connected(),
        };

        private static Shell host;
        private static readonly PendingTasks tasks = new PendingTasks();

        [STAThread]
        static int Main(string[] args)
        {
            Job job = null;
            if (args.Length > 0 && (job = Jobs.FirstOrDefault(j => j.Name == args[0])) == null)
            {
                Console.Error.WriteLine("VsHost: no job " + args[0]);
                return 2;
            }
            Assembly addIn = Assembly.Load("IBM.Data.Tools");
            Shell shell = host = new Shell(addIn);
            foreach (string name in Packages)
            {
                Type type = addIn.GetType(name);
                if (type == null)
                {
                    Console.WriteLine("{0}: not there yet (its class is not in the build)", name);
                    continue;
                }
                try
                {
                    shell.LoadPackage(type);
                    Console.WriteLine("{0}: sited and initialised", name);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}: its initialisation failed: {1}", name, e.GetBaseException().Message);
                }
            }
            OfferDataServices(shell, addIn);
            // The provider's package hands its native caller the designers' manager loader (nothing
            // managed calls GetDesignerManagerLoader): the designers' package then makes its manager.
            ((IBM.Data.Tools.Provider.Package.Common.VSServiceProvider)shell.LoadPackage(addIn.GetType(Provider))).GetDesignerManagerLoader(shell);
            tasks.Join(addIn);
            if (job == null)
            {
                Console.WriteLine("jobs: " + string.Join(", ", Jobs.Select(j => j.Name)));
                shell.ClosePackages();
                return 0;
            }
            int result = job.Component != null ? RunVerb(addIn, job) : job.Call != null ? CallHelper(shell, addIn, job, args.Length > 1 ? args[1] : job.Input) : job.NodePath != null ? RunNodeCommand(shell, addIn, job, args.Length > 1 ? args[1] : null) : job.Types != null ? ListObjects(shell, addIn, job) : job.Package == null ? MakeObject(shell, addIn, job.Target) : RunCommand(shell, addIn, job);
            if (result == 0 && job.Button != null)
            {
                // The word after a folder job's name is the text typed; an object job's names its object.
                Press(shell, addIn, job, job.Types[0] == null && args.Length > 1 ? args[1] : job.Input);
            }
            if (result == 0 && Application.OpenForms.Count > 0)
            {
                Application.Run(Application.OpenForms[0]);
            }
            tasks.Wait();
            shell.ClosePackages();
            return result;
        }

        /// <summary>
        /// Presses the job's toolbar button in the designer's window, as a user does, the text typed
        /// into the window first (when the job gives one).
        /// </summary>
        private static void Press(Shell shell, Assembly addIn, Job job, string text)
        {
            if (text != null)
            {
                Frame.Type(text);
            }
            Console.WriteLine("{0}: button {1} {2}", job.Name, job.Button.Item2, Frame.Press(job.Button.Item1, job.Button.Item2, shell.LoadPackage(addIn.GetType(Designers)) as IOleCommandTarget));
        }

        /// <summary>
        /// Puts the designer on a new component, as the forms designer does when the component is
        /// dropped on a form, and runs the designer's verbs in turn (its entries on the component's menu).
        /// </summary>
        private static int RunVerb(Assembly addIn, Job job)
        {
            Type designerType = addIn.GetType(job.Target);
            Type componentType = Type.GetType(job.Component);
            if (designerType == null || componentType == null)
            {
                Console.WriteLine("{0}: not there yet ({1} is not in the build)", job.Name, designerType == null ? job.Target : job.Component);
                return 1;
            }
            if (job.Connect && !ShowConnection(Factory(host, addIn)))
            {
                return 1;
            }
            // The component is dropped on a form of the C# project, open in the forms designer.
            host.Solution.Projects[0].Open("Form1.cs", "namespace Library\n{\n    public class Form1 : System.Windows.Forms.Form\n    {\n    }\n}\n");
            System.ComponentModel.Design.IDesigner designer = (System.ComponentModel.Design.IDesigner)Activator.CreateInstance(designerType);
            designer.Initialize((System.ComponentModel.IComponent)Activator.CreateInstance(componentType));
            foreach (uint index in job.Verbs)
            {
                System.ComponentModel.Design.DesignerVerb verb = designer.Verbs[(int)index];
                Console.WriteLine("{0}: {1}", job.Name, verb.Text);
                verb.Invoke();
            }
            return 0;
        }

        /// <summary>
        /// Server Explorer's data services, which the packages ask for: the data providers whose
        /// packages are in the build (DB2, Informix) and a connection to each one's server, named
        /// after its database.
        /// </summary>
        private static void OfferDataServices(Shell shell, Assembly addIn)
        {
            List<DataProvider> providers = new List<DataProvider>();
            List<Tuple<string, Guid, string>> connections = new List<Tuple<string, Guid, string>>();
            foreach (Source source in new[] { DB2, Informix })
            {
                try
                {
                    DataProviderObjectFactory factory = Factory(shell, addIn, source);
                    if (factory != null)
                    {
                        providers.Add(factory.DataProvider);
                        string database = (string)new System.Data.Common.DbConnectionStringBuilder { ConnectionString = source.ConnectionString }["Database"];
                        // As the Add Connection dialog does: the provider's properties give the string kept.
                        DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
                        properties.Parse(source.ConnectionString);
                        connections.Add(Tuple.Create(database, source.Provider, properties.ToFullString()));
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}: no object factory: {1}", source.Package, e.GetBaseException().Message);
                }
            }
            shell.OfferDataServices(providers.ToArray(), connections.ToArray());
        }

        /// <summary>
        /// Asks the package for the command's state, as the shell does for a menu, and runs it when
        /// the package shows and enables it.
        /// </summary>
        private static int RunCommand(Shell shell, Assembly addIn, Job job)
        {
            Type type = addIn.GetType(job.Package);
            IOleCommandTarget package = type == null ? null : shell.LoadPackage(type) as IOleCommandTarget;
            if (package == null)
            {
                Console.WriteLine("{0}: not there yet ({1} is not in the build)", job.Name, job.Package);
                return 1;
            }
            Guid group = job.CommandSet;
            OLECMD[] command = { new OLECMD { cmdID = job.CommandId } };
            int hr = package.QueryStatus(ref group, 1, command, IntPtr.Zero);
            OLECMDF state = (OLECMDF)command[0].cmdf;
            if (ErrorHandler.Failed(hr))
            {
                Console.WriteLine("{0}: the package has no such command (0x{1:X8})", job.Name, hr);
                return 1;
            }
            if ((state & OLECMDF.OLECMDF_SUPPORTED) == 0)
            {
                Console.WriteLine("{0}: the package does not support the command now", job.Name);
                return 1;
            }
            if ((state & OLECMDF.OLECMDF_INVISIBLE) != 0 || (state & OLECMDF.OLECMDF_ENABLED) == 0)
            {
                Console.WriteLine("{0}: the package hides or disables the command now", job.Name);
                return 1;
            }
            try
            {
                hr = package.Exec(ref group, job.CommandId, 0, IntPtr.Zero, IntPtr.Zero);
            }
            catch (System.Runtime.InteropServices.COMException e) when (e.ErrorCode == VSConstants.OLE_E_PROMPTSAVECANCELLED)
            {
                // As Visual Studio does, a command the user cancelled (a prompt answered No) ends silently.
                Console.WriteLine("{0}: cancelled", job.Name);
                return 0;
            }
            Console.WriteLine("{0}: ran (0x{1:X8})", job.Name, hr);
            return ErrorHandler.Succeeded(hr) ? 0 : 1;
        }

        /// <summary>
        /// Has the provider's object factory make an object of the DDEX type, as Server Explorer
        /// does; a control is shown in a window.
        /// </summary>
        private static int MakeObject(Shell shell, Assembly addIn, string typeName)
        {
            Type wanted = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Shell.Types).FirstOrDefault(t => t.FullName == typeName);
            DataProviderObjectFactory factory = Factory(shell, addIn);
            if (factory == null || wanted == null)
            {
                Console.WriteLine("{0}: not there yet", factory == null ? Provider : typeName);
                return 1;
            }
            object made = factory.CreateObject(wanted);
            Console.WriteLine("{0}: the provider made {1}", typeName, made == null ? "nothing" : made.GetType().FullName);
            Control control = made as Control;
            if (control != null)
            {
                Form form = new Form { Text = typeName, Width = 640, Height = 480 };
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                // As the connection dialog does: the page edits the connection's properties.
                Microsoft.Data.ConnectionUI.IDataConnectionUIControl page = made as Microsoft.Data.ConnectionUI.IDataConnectionUIControl;
                if (page != null)
                {
                    DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
                    properties.Parse(ConnectionString);
                    page.Initialize(properties);
                    form.FormClosed += (sender, e) => Console.WriteLine("{0}: {1}", typeName, properties.ToDisplayString());
                }
                form.Show();
            }
            return made == null ? 1 : 0;
        }

        /// <summary>
        /// The object factory the provider's package hands out, registered as the DB2 data
        /// provider's (as Visual Studio does from the provider's registration), or null when the
        /// package is not in the build.
        /// </summary>
        private static DataProviderObjectFactory Factory(Shell shell, Assembly addIn)
        {
            return Factory(shell, addIn, DB2);
        }

        /// <summary>The object factory of a data provider's package, registered as that provider's.</summary>
        private static DataProviderObjectFactory Factory(Shell shell, Assembly addIn, Source source)
        {
            Type type = addIn.GetType(source.Package);
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider provider = type == null ? null : shell.LoadPackage(type) as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
            if (provider == null)
            {
                return null;
            }
            Guid factoryService = source.FactoryService;
            Guid unknown = VSConstants.IID_IUnknown;
            IntPtr pointer;
            ErrorHandler.ThrowOnFailure(provider.QueryService(ref factoryService, ref unknown, out pointer));
            DataProviderObjectFactory factory = (DataProviderObjectFactory)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pointer);
            new DataProvider(source.Provider, new Dictionary<string, object> { { "InvariantName", source.InvariantName } }, factory);
            return factory;
        }

        /// <summary>
        /// As Server Explorer does for a DB2 connection: opens a data connection to the DB2 server
        /// through the provider and lists the objects of each type with the provider's enumerator
        /// (type:parameter, as db2vsdos.xml gives them).
        /// </summary>
        private static int ListObjects(Shell shell, Assembly addIn, Job job)
        {
            DataProviderObjectFactory factory = Factory(shell, addIn, job.Source);
            Type enumeratorType = addIn.GetType(job.Target);
            if (factory == null || enumeratorType == null)
            {
                Console.WriteLine("{0}: not there yet", factory == null ? job.Source.Package : job.Target);
                return 1;
            }
            // As the Add Connection dialog does: the provider's connection properties take the
            // connection string.
            DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
            properties.Parse(job.Source.ConnectionString);
            DataConnectionManager connections = new DataConnectionManager(
                new DataConnectionFactory(new DataProviderManager(factory.DataProvider), null));
            DataConnection connection = connections.GetDataConnection(job.Source.Provider, properties.ToFullString(), false);
            if (!Open(connection))
            {
                return 1;
            }
            AdoDotNetObjectEnumerator enumerator = (AdoDotNetObjectEnumerator)Activator.CreateInstance(enumeratorType);
            enumerator.Connection = connection;
            int result = 0;
            foreach (string type in job.Types)
            {
                string[] parts = type.Split(':');
                AdoDotNetDataTableReader reader = enumerator.EnumerateObjects(parts[0], null, null, null, new object[] { parts[1] }) as AdoDotNetDataTableReader;
                if (reader == null)
                {
                    Console.WriteLine("{0}: the provider listed nothing", parts[1]);
                    result = 1;
                    continue;
                }
                Console.WriteLine("{0}: {1}", parts[1], reader.InnerDataTable.Rows.Count);
                foreach (DataRow row in reader.InnerDataTable.Rows)
                {
                    Console.WriteLine("  " + string.Join(" | ", row.ItemArray.Take(3)));
                }
            }
            return result;
        }

        /// <summary>
        /// As the native add-in does: the DB2 connection is in Server Explorer (which asks the
        /// provider for the connection's data views when it shows it), then the helper is created
        /// as COM creates the class registered under its ProgId or class id, and called.
        /// </summary>
        private static int CallHelper(Shell shell, Assembly addIn, Job job, string input)
        {
            Type type = Shell.Types(addIn).FirstOrDefault(t => t.GetCustomAttributes(typeof(System.Runtime.InteropServices.ProgIdAttribute), false)
                .Cast<System.Runtime.InteropServices.ProgIdAttribute>().Any(p => p.Value == job.Target) || t.GUID.ToString("B") == job.Target || t.FullName == job.Target);
            DataProviderObjectFactory factory = Factory(shell, addIn);
            if (type == null || factory == null)
            {
                Console.WriteLine("{0}: not there yet ({1} is not in the build)", job.Name, type == null ? job.Target : Provider);
                return 1;
            }
            if (job.Connect && !ShowConnection(factory))
            {
                return 1;
            }
            // A package is the one Visual Studio has loaded; any other helper is made anew.
            object helper = typeof(IVsPackage).IsAssignableFrom(type) ? shell.LoadPackage(type.GUID) : Activator.CreateInstance(type);
            Console.WriteLine("{0}: {1}", job.Name, job.Call(helper, input));
            return 0;
        }

        /// <summary>
        /// As Server Explorer does when it shows the DB2 connection: opens it through the shell's
        /// connection manager (so the add-in finds it open there) and asks its support for the
        /// connection's data views (the provider enters the connection in its cache then).
        /// False when the connection does not open.
        /// </summary>
        private static bool ShowConnection(DataProviderObjectFactory factory)
        {
            return ShowConnection(factory, (DataConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DataConnectionManager)));
        }

        /// <summary>The same, with the data connection the connection manager keeps for it.</summary>
        private static bool ShowConnection(DataProviderObjectFactory factory, DataConnectionManager connections)
        {
            DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
            properties.Parse(ConnectionString);
            DataConnection connection = connections.GetDataConnection(DB2Provider, properties.ToFullString(), false);
            if (!Open(connection))
            {
                return false;
            }
            MethodInfo service = typeof(DataConnectionSupport).GetMethod("GetServiceImpl", BindingFlags.Instance | BindingFlags.NonPublic);
            ((DataViewSupport)service.Invoke(connection.ConnectionSupport, new object[] { typeof(DataViewSupport) })).GetDataViews().Dispose();
            return true;
        }

        /// <summary>
        /// Opens the connection as Server Explorer does when it expands it: the provider's error is
        /// shown in a message box, and a prompt for what the connection lacks (e.g. the password)
        /// that the user cancels leaves it closed with nothing shown. False when it is not open.
        /// </summary>
        private static bool Open(DataConnection connection)
        {
            try
            {
                connection.Open();
                return true;
            }
            catch (OperationCanceledException)
            {
                Console.WriteLine("Server Explorer: the connection was not opened (the prompt was cancelled)");
            }
            catch (Exception e)
            {
                ShowError("Server Explorer: the connection was not opened", e);
            }
            return false;
        }

        /// <summary>
        /// As Visual Studio shows an error (a command that failed, a connection that did not open):
        /// the exception's message in a message box. The console has it too, with its causes.
        /// </summary>
        private static void ShowError(string what, Exception e)
        {
            string causes = "";
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
            {
                causes += " <- " + inner.GetType().Name + ": " + inner.Message;
            }
            Console.WriteLine("{0}: {1}: {2}{3}", what, e.GetType().Name, e.Message, causes);
            MessageBox.Show(e.Message, "VsHost", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>A procedure's moniker (SCHEMA.NAME on the DB2 connection), and the routine read back from it.</summary>
        private static string Moniker(IBM.Data.Tools.db2vdbg.IMonikerFactory factory, string routine)
        {
            string[] name = routine.Split('.');
            string moniker = factory.CreateMoniker(IBM.Data.Tools.db2psmd.RoutineType.SP, name[1], name[0], "", name[0], "", ConnectionString, "IBM.Data.DB2").ToString();
            IBM.Data.Tools.db2vdbg.IMoniker2 back = factory.CreateMonikerFromString(moniker);
            return moniker + " -> " + back.RoutineType + " " + back.Schema + "." + back.Name;
        }

        /// <summary>The file and lines of a routine's source (SCHEMA.NAME), on the DB2 connection (cached first).</summary>
        private static string RoutineSource(IBM.Data.Tools.db2vdbg.IRIDTableHelper2 helper, string routine)
        {
            string[] name = routine.Split('.');
            string file, specific;
            uint start, end;
            // The routine's specific name, as the debug engine has it from the routine's moniker.
            using (IBM.Data.DB2.DB2Connection connection = new IBM.Data.DB2.DB2Connection(ConnectionString))
            {
                connection.Open();
                IBM.Data.DB2.DB2Command command = new IBM.Data.DB2.DB2Command("SELECT SPECIFICNAME FROM SYSCAT.ROUTINES WHERE ROUTINESCHEMA = ? AND ROUTINENAME = ?", connection);
                command.Parameters.Add(new IBM.Data.DB2.DB2Parameter { Value = name[0] });
                command.Parameters.Add(new IBM.Data.DB2.DB2Parameter { Value = name[1] });
                // None for a routine the server does not have: the helper answers for it.
                specific = ((string)command.ExecuteScalar())?.Trim();
            }
            helper.GetFileNameAndLineRangeByRoutine(ConnectionString, "IBM.Data.DB2", "", "", "", out file, out start, out end);
            uint rc = helper.GetFileNameAndLineRangeByRoutine(ConnectionString, "IBM.Data.DB2", name[0], name[1], specific, out file, out start, out end);
            return rc + ", lines " + start + "-" + end + ", file: " + file;
        }

        /// <summary>
        /// As the debugger does for a variable's value: the viewer shows a debug property whose
        /// value is the input (as text); the debug engine hands the value over in the file the
        /// viewer reads when it asks the property's length.
        /// </summary>
        private static string Visualize(Microsoft.VisualStudio.Debugger.Interop.IDebugCustomViewer viewer, string value)
        {
            Microsoft.VisualStudio.Debugger.Interop.IDebugProperty3 property = StandIn.Of<Microsoft.VisualStudio.Debugger.Interop.IDebugProperty3>(("GetStringCharLength", a =>
            {
                System.IO.File.WriteAllBytes(IBM.Data.Tools.Debugger.Visualizers.DB2DebugCustomViewer.getVarValueSource(), System.Text.Encoding.UTF8.GetBytes(value));
                a[0] = (uint)value.Length;
                return VSConstants.S_OK;
            }));
            return "0x" + viewer.DisplayValue(IntPtr.Zero, 2, null, property).ToString("X8");
        }

        /// <summary>The catalog, with a listener told of it when it changes (to the same catalog).</summary>
        private static string Catalog(ICatalog catalog)
        {
            catalog.addCatalogListener(new CatalogListener());
            string xml = catalog.getCatalog();
            catalog.catalogChanged(xml);
            return xml;
        }

        private sealed class CatalogListener : ICatalogListener
        {
            public void catalogChanged(string newCatalog)
            {
                Console.WriteLine("catalog changed ({0} characters)", newCatalog.Length);
            }
        }

        /// <summary>
        /// As Add New Item does with the DB2 script template: the item wizard named by the template,
        /// run with the shell's DTE on a new item of a project folder, given the DB2 project's connection.
        /// </summary>
        private static string NewScript(EnvDTE.IDTWizard wizard, string scriptType)
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "VsHost" + Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;
            System.IO.Directory.CreateDirectory(folder);
            object[] context = { EnvDTE.Constants.vsWizardAddItem, Guid.Empty, null, folder, "Script1.db2", null, ConnectionXml() };
            object[] custom = { "SCRIPTTYPE=" + scriptType };
            EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;
            wizard.Execute(Dte(), IntPtr.Zero, ref context, ref custom, ref result);
            return result + ", " + folder + "Script1.db2:\n" + System.IO.File.ReadAllText(folder + "Script1.db2");
        }

        /// <summary>
        /// As the native add-in does when a CLR procedure is added to its DB2 project (VsHost.db2p beside
        /// the open solution): the wizard on the solution's projects, and the script it gives run as
        /// the project runs its scripts, on the connection.
        /// </summary>
        private static string ClrProcedure(ISPClassWizHelper helper)
        {
            string solution = Dte().Solution.FullName, xml, script;
            int rc;
            helper.RunProcedureScriptWizard(solution, "", "", "", solution.Substring(0, solution.LastIndexOf('\\') + 1), "VsHost", ".db2p", ConnectionXml(), out xml, out script, out rc);
            return rc + ": " + script + (rc == 0 ? "\n" + ExecuteTask(new TaskHelper(), script) : "");
        }

        /// <summary>
        /// As the DB2 v8/9 debug engine does with the settings the launch hands it: the router for a
        /// session on the routine (SCHEMA.NAME) on the DB2 connection, its callbacks told; once the
        /// session is up, the routine run as the launch's runner does (on its own connection, which
        /// joins the session; its parameters as the run options dialog reads them, with no values),
        /// each stop stepped over (line by line), until the session ends (or a minute has passed).
        /// </summary>
        private static string Router(IBM.Data.Tools.db2psmd.IRouterFactory routers, string routine)
        {
            string[] name = routine.Split('.');
            // The connection's XML as the launch has it from the provider's connection (with the server's level).
            DataProviderObjectFactory factory = Factory(host, Assembly.Load("IBM.Data.Tools"));
            DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
            properties.Parse(ConnectionString);
            DataConnection connection = new DataConnectionManager(new DataConnectionFactory(new DataProviderManager(factory.DataProvider), null)).GetDataConnection(DB2Provider, properties.ToFullString(), false);
            connection.Open();
            IBM.Data.Tools.Provider.Common.VSConnection vsConnection = IBM.Data.Tools.Provider.Package.Common.VSDataObjectConceptMapper.GetVSConnectionReference(connection, (System.Data.Common.DbConnection)connection.ConnectionSupport.ProviderObject);
            IBM.Data.Tools.db2vcxml.DebuggingSettings settings = new IBM.Data.Tools.db2vcxml.DebuggingSettings();
            // As the launch makes it (DebuggerPackage.CorrectConnectionStringInConnectionXml): the password put back from Server Explorer's connection.
            string connectionXml = vsConnection.GetXml();
            IBM.Data.Tools.db2vcnui.MVSDataHelpers.CorrectConnectionStringInConnectionXML((DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DataExplorerConnectionManager)),
                (DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DataProviderManager)), (DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DataConnectionFactory)), ref connectionXml);
            settings.setConnectionXml(connectionXml);
            settings.setRoutineSchema(name[0]);
            settings.setRoutineName(name[1]);
            settings.setSessionID((int)(DateTime.Now.Ticks & 0x7FFFFFFF));
            PsmdController controller = new PsmdController();
            IBM.Data.Tools.db2psmd.IRouter router;
            try
            {
                router = routers.CreateRouter(settings.asXML(), controller, 0);
            }
            catch (Exception e)
            {
                // The engine gets the failure as the call's HRESULT.
                return string.Format("no router (0x{0:X8}): {1}: {2}", System.Runtime.InteropServices.Marshal.GetHRForException(e), e.GetType().Name, e.Message);
            }
            controller.Router = router;
            string error = null;
            if (System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { controller.Started, controller.Ended }, 60000) == 0)
            {
                System.Collections.ArrayList parameters = new System.Collections.ArrayList();
                using (IBM.Data.DB2.DB2Connection db = new IBM.Data.DB2.DB2Connection(ConnectionString))
                {
                    db.Open();
                    IBM.Data.DB2.DB2Command call = new IBM.Data.DB2.DB2Command(routine, db) { CommandType = CommandType.StoredProcedure };
                    IBM.Data.DB2.DB2CommandBuilder.DeriveParameters(call);
                    foreach (IBM.Data.DB2.DB2Parameter parameter in call.Parameters)
                    {
                        parameters.Add(parameter.Clone());
                    }
                }
                IBM.Data.Tools.db2vdbtk.TaskExecuteRoutineDbg task = new IBM.Data.Tools.db2vdbtk.TaskServerDataAccess().createTaskExecuteRoutineDbg(routine,
                    new IBM.Data.Tools.db2vdbax.RuntimeSettingsRoutineDbg(settings.getSessionID().ToString(), parameters, IBM.Data.Tools.db2vdbax.DbCommitRollback.NONE),
                    0, null, IBM.Data.Tools.db2vtask.TaskManager.createTaskManager(null), settings);
                task.RunSync(out error);
            }
            bool ended = controller.Ended.WaitOne(60000);
            // The engine ends its router.
            router.shutdown(!ended);
            return (error != null ? "the routine's run: " + error + "\n" : "") + (ended ? "the session ended" : "no end of the session in a minute; the router is shut down");
        }

        /// <summary>The debug engine's side of a PSMD session: it tells each callback and its debug output.</summary>
        private sealed class PsmdController : IBM.Data.Tools.db2psmd.IController, IBM.Data.Tools.Debugger.IDebugOutput
        {
            public readonly System.Threading.ManualResetEvent Started = new System.Threading.ManualResetEvent(false);
            public readonly System.Threading.ManualResetEvent Ended = new System.Threading.ManualResetEvent(false);
            public IBM.Data.Tools.db2psmd.IRouter Router;

            private static void Tell(string call, params object[] args) { Console.WriteLine("router: {0}({1})", call, string.Join(", ", args)); }
            /// <summary>A stop told, the routine is run on to its next line (as Step Over does).</summary>
            private void RunOn() { Router.startCommandBatch(); Router.stepOver(); Router.endCommandBatch(); }
            public void outputDebugString(string message) { Console.Write("router: debug output: " + message); }
            public void atSessionStart() { Tell("atSessionStart"); Started.Set(); }
            public void atSessionEnd() { Tell("atSessionEnd"); Ended.Set(); }
            public void addRoutine(string rid, string schema, string name, string specific, IBM.Data.Tools.db2psmd.RoutineType type) { Tell("addRoutine", rid, schema, name, specific, type); }
            public void clearCallStack() { Tell("clearCallStack"); }
            public void addCallStackFrame(int session, string rid, int line) { Tell("addCallStackFrame", session, rid, line); }
            public void atLine(int session, string rid, int line, int code, string state) { Tell("atLine", session, rid, line, code, state); RunOn(); }
            public void atBreak(int session, string rid, int line, int code, string state) { Tell("atBreak", session, rid, line, code, state); RunOn(); }
            public void atBreakpoint(int session, string rid, int bid, int line, int code, string state) { Tell("atBreakpoint", session, rid, bid, line, code, state); RunOn(); }
            public void atException(int session, string rid, int line, int code, string state, string exception) { Tell("atException", session, rid, line, code, state, exception); }
            public void SessionTimeout() { Tell("SessionTimeout"); }
            public void defineTextVariable(int session, string rid, int vid, string name, string scope, int line, IBM.Data.Tools.Debugger.Unified.VariableType type, int size, int scale) { Tell("defineTextVariable", rid, vid, name, type, size, scale); }
            public void defineLargeTextVariable(int session, string rid, int vid, string name, string scope, int line, IBM.Data.Tools.Debugger.Unified.VariableType type, int size) { Tell("defineLargeTextVariable", rid, vid, name, type); }
            public void defineBitVariable(int session, string rid, int vid, string name, string scope, int line, IBM.Data.Tools.Debugger.Unified.VariableType type, int size) { Tell("defineBitVariable", rid, vid, name, type); }
            public void defineLargeBitVariable(int session, string rid, int vid, string name, string scope, int line, IBM.Data.Tools.Debugger.Unified.VariableType type, int size) { Tell("defineLargeBitVariable", rid, vid, name, type); }
            public void updateTextVariable(int ignore, string rid, int vid, string value) { Tell("updateTextVariable", rid, vid, value); }
            public void updateLargeTextVariable(int ignore, string rid, int vid, int offset, int size, string value) { Tell("updateLargeTextVariable", rid, vid, value); }
            public void updateBitVariable(int ignore, string rid, int vid, byte[] value, int size) { Tell("updateBitVariable", rid, vid, size); }
            public void updateLargeBitVariable(int ignore, string rid, int vid, int offset, int size, byte[] value) { Tell("updateLargeBitVariable", rid, vid, size); }
            public void updateVariableToNull(int ignore, string rid, int vid) { Tell("updateVariableToNull", rid, vid); }
            public void updateVariableVisibility(int ignore, string rid, int vid, bool visible) { Tell("updateVariableVisibility", rid, vid, visible); }
        }

        /// <summary>
        /// As the native add-in does before it deploys a CLR procedure: the assembly (a file) installed
        /// on the server of the DB2 connection; the result code and token, the assembly's GUID and
        /// external name.
        /// </summary>
        private static string InstallAssembly(TaskHelper helper, string assembly)
        {
            string connXml, guid, externalName, token;
            int rc;
            helper.GetConnXML(ConnectionName(), out connXml);
            helper.InstallCLRAssembly(connXml, assembly, "", System.IO.Path.GetFileNameWithoutExtension(assembly), out guid, out externalName, out rc, out token);
            return rc + ", " + token + ", guid " + guid + ", external name " + externalName;
        }

        /// <summary>
        /// The native add-in's VSIP helper as the add-in's utilities call it: the shell's DTE (the
        /// registry root the add-in reads from it), the names of the DB2 projects, the catalog of a
        /// project, and a script added to that project (its XML as a designer's Add to Project gives it).
        /// </summary>
        private static string VsipHelper(string project)
        {
            string names, catalog, outXml;
            int code;
            object dte = new IBM.Data.Tools.db2vstrt.VSIPHelperAccessorClass().GetGlobalVSIPHelper().GetDTEInstance();
            IBM.Data.Tools.db2vutlx.CUtilAPIs.getAllDB2ProjectNames(out names);
            IBM.Data.Tools.db2vutlx.CUtilAPIs.getDB2ProjectCatalog(project, out catalog);
            IBM.Data.Tools.db2vutlx.CUtilAPIs.processDB2ProjectXML("<PROJECT_SELECTION_OPTIONS><USERSELECTION>EXISTING_PROJECT</USERSELECTION><USERSELECTION_FILE>"
                + project + "</USERSELECTION_FILE></PROJECT_SELECTION_OPTIONS>", "SELECT NAME FROM STAFF", out code, out outXml);
            return "DTE " + (dte == null ? "none" : "of registry root " + ((EnvDTE80.DTE2)dte).RegistryRoot) + "; DB2 projects: '" + names
                + "'; catalog of " + project + ": '" + catalog + "'; script added to " + project + ": code " + code + ", '" + outXml + "'";
        }

        /// <summary>The shell's DTE.</summary>
        private static EnvDTE.DTE Dte()
        {
            Guid dteService = typeof(EnvDTE.DTE).GUID, unknown = VSConstants.IID_IUnknown;
            IntPtr dte;
            ErrorHandler.ThrowOnFailure(host.QueryService(ref dteService, ref unknown, out dte));
            return (EnvDTE.DTE)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(dte);
        }

        /// <summary>
        /// Runs the script on the connection the DB2 project names (the first in the cache): its
        /// XML as the cache keeps it (no password), run in the background, which puts the
        /// connection string of Server Explorer's connection back in; a listener tells of the task.
        /// </summary>
        private static string ExecuteTask(ITaskHelper3 helper, string script)
        {
            string connXml, guid;
            helper.GetConnXML(ConnectionName(), out connXml);
            helper.setTaskExecutionListener(new TaskListener());
            helper.ExecuteTaskAsync(connXml, script, "", "", "VsHost", out guid);
            return "task " + guid;
        }

        /// <summary>The XML of the first connection in the add-in's cache, as the native add-in has it.</summary>
        private static string ConnectionXml()
        {
            return IBM.Data.Tools.VSCache.Model.createMaster().GetConnectionInfoString(ConnectionName());
        }

        /// <summary>The name of the first connection in the add-in's cache.</summary>
        private static string ConnectionName()
        {
            return IBM.Data.Tools.VSCache.Model.createMaster().GetAllVSConnectionNames().FirstOrDefault();
        }

        private sealed class TaskListener : ITaskExecutionListener
        {
            public void taskMessageAdded(string taskGuid, string message)
            {
                Console.WriteLine(message);
            }

            public void taskCompleted(string taskGuid, int completionCode)
            {
                Console.WriteLine("completion code " + completionCode);
            }
        }

        /// <summary>
        /// The node path of the object the user picked, SCHEMA.NAME (or its name as the folder lists
        /// it), or of the first object the provider lists in the job's folder when none
        /// is named: the job's path with the object's properties on its node's step (the folder's
        /// type without __SE), so that a path may go on below the object. Null when the provider
        /// lists no such object.
        /// </summary>
        private static string ObjectPath(Job job, AdoDotNetObjectEnumerator enumerator, string objectName)
        {
            string[] folder = job.Types[0].Split(':');
            AdoDotNetDataTableReader reader = enumerator.EnumerateObjects(folder[0], null, null, null, new object[] { folder[1] }) as AdoDotNetDataTableReader;
            DataRow row = reader == null ? null : reader.InnerDataTable.Rows.Cast<DataRow>().FirstOrDefault(r => objectName == null
                || new[] { r[0].ToString().Trim() + "." + r[1].ToString().Trim(), r[1].ToString().Trim(), r[0].ToString().Trim() }
                    .Contains(objectName, StringComparer.OrdinalIgnoreCase));
            if (row == null)
            {
                Console.WriteLine("{0}: the provider listed no {1}{2}", job.Name, folder[1], objectName == null ? "" : " named " + objectName);
                return null;
            }
            string[] steps = job.NodePath.Split('/');
            int node = Array.IndexOf(steps, folder[0].Replace("__SE", ""));
            steps[node] += "[" + string.Join(" and ", reader.InnerDataTable.Columns.Cast<DataColumn>()
                .Where(c => row[c] != DBNull.Value && row[c].ToString().IndexOf('\'') < 0)
                .Select(c => "@" + c.ColumnName + "='" + row[c] + "'"))
                // The node's identifier (Schema, Name), as the object support names the first columns.
                + " and @Schema='" + row[0].ToString().Trim() + "' and @Name='" + row[1].ToString().Trim() + "'"
                + ObjectProperties(enumerator.Connection, folder[0], row) + "]";
            int version = Array.IndexOf(steps, "ProcedureVersion");
            if (version > node)
            {
                // A version below the procedure: the first the provider lists for it (restricted by
                // the procedure's schema and name, as the view support's selection is), named by its
                // VERSION as the node shows it.
                AdoDotNetDataTableReader versions = enumerator.EnumerateObjects("ProcedureVersion", null, new object[] { row[0], row[1] }, null,
                    new object[] { "ProcedureVersions" }) as AdoDotNetDataTableReader;
                DataRow first = versions == null ? null : versions.InnerDataTable.Rows.Cast<DataRow>().FirstOrDefault();
                if (first == null)
                {
                    Console.WriteLine("{0}: the provider listed no version of {1}", job.Name, row[1].ToString().Trim());
                    return null;
                }
                steps[version] += "[" + string.Join(" and ", versions.InnerDataTable.Columns.Cast<DataColumn>()
                    .Where(c => first[c] != DBNull.Value && first[c].ToString().IndexOf('\'') < 0)
                    .Select(c => "@" + c.ColumnName + "='" + first[c] + "'")) + " and @Name='" + first["VERSION"].ToString().Trim() + "']";
            }
            return string.Join("/", steps);
        }

        /// <summary>
        /// The properties the object support gives the type's objects (Properties/Property, each
        /// named by the listing's column it holds, itemName), as tests of the node's step.
        /// </summary>
        private static string ObjectProperties(DataConnection connection, string type, DataRow row)
        {
            MethodInfo service = typeof(DataConnectionSupport).GetMethod("GetServiceImpl", BindingFlags.Instance | BindingFlags.NonPublic);
            System.Xml.XmlDocument types = new System.Xml.XmlDocument();
            using (System.IO.Stream stream = ((DataObjectSupport)service.Invoke(connection.ConnectionSupport, new object[] { typeof(DataObjectSupport) })).GetDataObjectTypes())
            {
                types.Load(stream);
            }
            return string.Concat(types.SelectNodes("//Type[@name='" + type + "']/Properties/Property").Cast<System.Xml.XmlElement>()
                .Where(p => row.Table.Columns.Contains(p.GetAttribute("itemName")) && row[p.GetAttribute("itemName")] != DBNull.Value)
                .Select(p => " and @" + p.GetAttribute("name") + "='" + row[p.GetAttribute("itemName")].ToString().Trim() + "'"));
        }

        /// <summary>
        /// As Server Explorer does for a command on a node of a DB2 connection: the connection in the
        /// data explorer, the provider's command handler sited on its node tree, the node the user
        /// picked (its path carries the object's properties), the command's state and, when shown
        /// and enabled, the command. A command that fails is shown as Visual Studio shows it.
        /// </summary>
        private static int RunNodeCommand(Shell shell, Assembly addIn, Job job, string objectName)
        {
            DataProviderObjectFactory factory = Factory(shell, addIn, job.Source);
            Type handlerType = addIn.GetType(CommandHandler);
            Type enumeratorType = addIn.GetType("IBM.Data.Tools.Provider.Common.VSEnumerator");
            if (factory == null || handlerType == null || enumeratorType == null)
            {
                Console.WriteLine("{0}: not there yet", factory == null ? job.Source.Package : handlerType == null ? CommandHandler : "VSEnumerator");
                return 1;
            }
            // As Visual Studio does with a saved connection: the provider's connection properties
            // read its connection string, and Server Explorer keeps the string they give back.
            DataConnectionProperties properties = (DataConnectionProperties)factory.CreateObject(typeof(DataConnectionProperties));
            properties.Parse(job.Source.ConnectionString);
            DataProviderManager providers = new DataProviderManager(factory.DataProvider);
            DataConnectionManager connections = new DataConnectionManager(new DataConnectionFactory(providers, null));
            DataExplorerConnectionManager explorer = new DataExplorerConnectionManager(providers, connections);
            DataExplorerConnection connection = explorer.AddConnection("SAMPLE", job.Source.Provider, properties.ToFullString(), false);
            DataViewCommandHandler handler = (DataViewCommandHandler)Activator.CreateInstance(handlerType);
            handler.Site = connection.Hierarchy;

            // Server Explorer shows the connection (its data views) before the nodes under it.
            if (!ShowConnection(factory, connections))
            {
                return 1;
            }
            AdoDotNetObjectEnumerator enumerator = (AdoDotNetObjectEnumerator)Activator.CreateInstance(enumeratorType);
            enumerator.Connection = handler.DataViewHierarchyAccessor.Connection;
            string path = job.Types[0] == null ? job.NodePath : ObjectPath(job, enumerator, objectName);
            if (path == null)
            {
                return 1;
            }
            int itemId = handler.DataViewHierarchyAccessor.GetItemIdFromNodePath(path);

            OleCommand command = new OleCommand(job.CommandSet, (int)job.CommandId);
            OleCommandStatus status = handler.GetCommandStatus(new[] { itemId }, command, OleCommandTextType.None, new OleCommandStatus());
            if (!status.Supported || !status.Visible || !status.Enabled)
            {
                Console.WriteLine("{0}: the provider hides or disables the command on {1}", job.Name, path);
                return 1;
            }
            try
            {
                handler.ExecuteCommand(itemId, command, OleCommandExecutionOption.DoDefault, null);
            }
            catch (Exception e)
            {
                ShowError(job.Name + ": failed on " + path, e);
                return 1;
            }
            Console.WriteLine("{0}: ran on {1}", job.Name, path);
            return 0;
        }

        /// <summary>
        /// The tasks the add-in runs in the background (its task manager tells of each one added and
        /// removed when it completes): VsHost, like Visual Studio, stays until they have completed.
        /// </summary>
        private sealed class PendingTasks : IBM.Data.Tools.Task.Common.TaskListener
        {
            private int pending;

            public void Join(Assembly addIn)
            {
                if (addIn.GetType(Provider) != null)
                {
                    // Ahead of the add-in's own listeners: its output pane's stops the notice there.
                    IBM.Data.Tools.Task.Common.TaskManager manager = IBM.Data.Tools.Task.Common.TaskManager.createTaskManager();
                    manager.AddTaskEvent = new IBM.Data.Tools.Task.Common.TaskManager.AddTaskHandler(TaskAdded) + manager.AddTaskEvent;
                    manager.RemoveTaskEvent = new IBM.Data.Tools.Task.Common.TaskManager.RemoveTaskHandler(TaskRemoved) + manager.RemoveTaskEvent;
                }
            }

            public void Wait()
            {
                while (System.Threading.Volatile.Read(ref this.pending) > 0)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }

            public override bool TaskAdded(object sender, IBM.Data.Tools.Task.Common.AddRemoveTaskEventArgs eventData)
            {
                System.Threading.Interlocked.Increment(ref this.pending);
                return true;
            }

            public override bool TaskRemoved(object sender, IBM.Data.Tools.Task.Common.AddRemoveTaskEventArgs eventData)
            {
                System.Threading.Interlocked.Decrement(ref this.pending);
                return true;
            }
        }

        private sealed class Job
        {
            public string Name;
            public string Package;
            public Guid CommandSet;
            public uint CommandId;
            public string Target;
            public string[] Types;
            public string Component;
            public string NodePath;
            public Source Source = DB2;
            public string Input;
            public Func<object, string, string> Call;
            public bool Connect;
            public Tuple<Guid, uint> Button;
            public uint[] Verbs;

            public Job From(Source source)
            {
                Source = source;
                return this;
            }

            public Job Pressing(string commandSet, uint commandId, string text)
            {
                Button = Tuple.Create(new Guid(commandSet), commandId);
                Input = text;
                return this;
            }

            public Job Connected()
            {
                Connect = true;
                return this;
            }

            public static Job Command(string name, string package, string commandSet, uint commandId)
            {
                return new Job { Name = name, Package = package, CommandSet = new Guid(commandSet), CommandId = commandId };
            }

            public static Job Make(string name, string ddexType)
            {
                return new Job { Name = name, Target = ddexType };
            }

            public static Job Verb(string name, string designer, string component, params uint[] verbs)
            {
                return new Job { Name = name, Target = designer, Component = component, Verbs = verbs };
            }

            public static Job List(string name, string enumerator, params string[] types)
            {
                return new Job { Name = name, Target = enumerator, Types = types };
            }

            public static Job Helper(string name, string progId, string input, Func<object, string, string> call)
            {
                return new Job { Name = name, Target = progId, Input = input, Call = call };
            }

            public static Job Node(string name, string folder, string nodePath, uint commandId)
            {
                return new Job { Name = name, Types = new[] { folder }, NodePath = nodePath, CommandSet = new Guid(NodeCommandSet), CommandId = commandId };
            }
        }

        /// <summary>A data provider as Visual Studio registers it, and the server its connections go to.</summary>
        private sealed class Source
        {
            public readonly string Package;
            public readonly Guid FactoryService;
            public readonly Guid Provider;
            public readonly string InvariantName;
            public readonly string ConnectionString;

            public Source(string package, string factoryService, string provider, string invariantName, string connectionString)
            {
                Package = package;
                FactoryService = new Guid(factoryService);
                Provider = new Guid(provider);
                InvariantName = invariantName;
                ConnectionString = connectionString;
            }
        }
    }
}
