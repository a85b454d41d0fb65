/*
 * Helpers for running and debugging stored procedures from a Visual Studio data tools package,
 * plus a shared channel for debugger messages. RunProcedure and ShowRunOptionsDialog show a
 * procedure parameter dialog in debug or run mode. RunProcedure and OpenDesignerForDataSet then
 * open, or reuse and refresh, a data-view designer keyed by schema and specific name, handing it a
 * nine-slot userData array. StartDaemon and StopDaemon create and release a ClientSession through
 * the caller's ref variable, and CreateDebuggingSettings builds the settings a session is created
 * from. DebugOutput keeps a static listener list, guarded by a lock on its own type, and forwards
 * each written string to the registered listeners in turn.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Threading;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers.DataView;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Db2v9;
using IBM.Data.Tools.Db2Visual.ldr;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Debugger.Unified.Client;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Static-only helper: the private constructor below stops instances, so every member is
    /// reached through the type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ProcedureDesignerHelper
    {
        /// <summary>
        /// One trace writer per group of methods, so the groups trace through separate objects.
        /// </summary>
        private static TraceWriter s_UserTrcObj = new TraceWriter();
        private static TraceWriter s_SysTrcObj = new TraceWriter();
        private static TraceWriter s_ErrTrcObj = new TraceWriter();
        private static TraceWriter s_TraceTrcObj = new TraceWriter();
        /// <summary>
        /// Class name string passed to each trace call in this class.
        /// </summary>
        private static string s_ClassName = "DebuggerUtilities";

        private ProcedureDesignerHelper()
        {
        }

        /// <summary>
        /// Runs the procedure and shows its result in a designer.
        /// </summary>
        /// <param name="conn">Connection.</param>
        /// <param name="procedureName">Procedure name.</param>
        /// <param name="schema">Schema.</param>
        /// <param name="specificName">Specific name.</param>
        internal static void RunProcedure(VSConnection conn, string procedureName, string schema, string specificName)
        {
            const string methodName = "GenerateDebugRoutine";
            s_UserTrcObj.a(methodName, TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName, 0);
            try
            {
                // The schema and specific name are checked before the connection, so a null
                // connection with a missing schema is reported as a missing schema; null and empty
                // fail the same way.
                if (schema == null) throw new SchemaNameNotSpecifiedException();
                if (schema == "") throw new SchemaNameNotSpecifiedException();
                if (specificName == null) throw new SpecificNameNotSpecifiedException();
                if (specificName == "") throw new SpecificNameNotSpecifiedException();
                // Each exception thrown here is caught at the bottom of the method and reported
                // there, so callers see a normal return, not an exception.
                if (conn == null)
                {
                    s_UserTrcObj.a(0, global::Module.DecodeString("", 9), 0);
                    throw new ConnectionNotFoundException();
                }

                VSProceduresFolderProvider vsPFP = conn.ProceduresFolderProvider;

                string displayName;
                // Equals is an ordinal, case-sensitive comparison, so "myproc" and "MYPROC" take
                // the else branch. For example, specific name "SQL0815" and procedure "MYPROC"
                // give "SQL0815", a decoded string, "MYPROC" and another decoded string joined
                // together.
                if (specificName.Equals(procedureName))
                    displayName = specificName;
                else
                    displayName = specificName + global::Module.DecodeString("", 9) + procedureName + global::Module.DecodeString("", 9);

                //Show the procedure parameters dialog
                ProcedureRunOptionsDlg prod = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.DEBUG, conn, schema, specificName, procedureName);
                // The widget is fetched before the modal dialog opens; its Result and vsCmd are
                // read only after the dialog closes with OK.
                ProcParamDataView ppdv = prod.ProcedureRuntOptionWidget;
                prod.ShowDialog();

                // Cancel, or any other result, ends the method with no designer opened and nothing
                // reported.
                if (prod.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    object obj = ppdv.Result;
                    // A null result is replaced by an empty DataTable, so the designer always
                    // receives a data object in slot 0.
                    if (obj == null) obj = new DataTable();
                    IBM.Data.Tools.Provider.Common.VSCommand vsCmd1 = ppdv.vsCmd; // user entered parameter values
                    if (obj != null)
                    {
                        DataViewHierarchyAccessor DVHAccessor = null;
                        // When this call returns false, nothing is opened and no error is
                        // reported; when it returns true, the accessor it passes back is attached
                        // to the designer.
                        if (MVSDataHelpers.a(DebuggerPackage.s_Instance.GetService<DataProviderManager>(), DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>(), DebuggerPackage.s_Instance.GetService<DataConnectionFactory>(), conn, out DVHAccessor))
                        {
                            // Slots: 0 result, 1 delimiter, 2 schema, 3 display name, 4 command, 5
                            // connection name, 6 connection, 7 specific name, 8 procedure name.
                            // OpenDesignerForDataSet builds the same layout, so a change to the
                            // order here makes the two differ.
                            object[] userData = new object[] { 
						    obj, 
						    Module.s_delim,  // 1: Delimiter
						    schema,
						    displayName,
						    vsCmd1,      // 4: vscmd
						    conn.DataConn.Name,               // 5: Connection Name
						    conn,                  // 6: VSConnection
						    specificName,
						    procedureName
						    };
                            IBMVSDesigner designerView = null;
                            // The designer key is schema, delimiter and specific name, for example
                            // "ADMIN", delimiter, "SQL0815". A second run of the same routine
                            // finds and reuses this designer, including one opened by
                            // OpenDesignerForDataSet.
                            designerView = IBMVSDesignerManager.FindDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schema + Module.s_delim + specificName);
                            if (designerView == null)
                            {
                                // A new designer receives userData at launch; the hierarchy
                                // accessor is assigned right after, once the designer exists.
                                designerView = IBMVSDesignerManager.LaunchDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schema + Module.s_delim + specificName, null, "", userData, "");
                                designerView.DataViewHierarchy = DVHAccessor;
                            }
                            else
                            {
                                // For an existing designer the userData is swapped first, so that
                                // the refresh below works from the new result and command.
                                designerView.UserData = userData;
                                designerView.DataViewHierarchy = DVHAccessor;
                                IBM.Data.Tools.GUI.Designers.IBMVSDesignerView view = null;
                                // Only the first view in ListOfDesignerViews is refreshed and
                                // activated.
                                view = designerView.ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView;
                                view.RefreshViewData();
                                view.Activate();
                                designerView.Activate();
                                try
                                {
                                    // A focus failure is ignored, so it cannot undo a refresh that
                                    // has already happened.
                                    view.Focus();
                                }
                                catch (Exception) { } //If we can't set the focus, oh well
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is traced and shown to the user under the execute caption; it is not
                // rethrown.
                s_UserTrcObj.a(0, e.ToString(), 0);
                DebuggerPackage.s_Instance.ReportException(e, ResourceIDs.ExecuteExceptionCaption);
            }
            finally
            {
                // Runs on both the success path and the failure path.
                s_UserTrcObj.a(0, 0);
            }
        }

        /// <summary>
        /// is in debug mode
        /// </summary>
        /// <param name="inDebugMode"></param>
        /// <param name="suspended"></param>
        internal static void GetDebuggerRunState(VSConnection conn, string procedureName, string schema, string specificName, out bool inDebugMode, out bool suspended)
        {
            const string methodName = "InDebugMode";
            s_SysTrcObj.a(methodName, TraceWriter.TraceCategory.NTCDebugger, 7, s_ClassName, 0);

            // Out parameters must be assigned on every path, including the exception path, so both
            // start as false before the try.
            inDebugMode = false;
            suspended = false;

            try
            {
                EnvDTE._DTE dte = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();

                // Both flags become true only when the DTE debugger reports design mode; any other
                // mode, or an exception while fetching the service, leaves both false.
                if (dte.Debugger.CurrentMode != EnvDTE.dbgDebugMode.dbgDesignMode)
                {
                    inDebugMode = false;
                    suspended = false;
                }
                else
                {
                    inDebugMode = true;
                    suspended = true;
                }
            }
            catch (Exception e)
            {
                s_SysTrcObj.a(0, e.ToString(), 0);
            }
            finally
            {
                s_SysTrcObj.a(0, 0);
            }
        }



        /// <summary>
        /// is in debug mode
        /// </summary>
        /// <param name="inDebugMode"></param>
        /// <param name="suspended"></param>
        internal static void GetDebuggerRunStateForSession(string specificName, string schema, string type, out bool inDebugMode, out bool suspended)
        {
            const string methodName = "InDebugMode";
            s_SysTrcObj.a(methodName, TraceWriter.TraceCategory.NTCDebugger, 7, s_ClassName, 0);

            inDebugMode = false;
            suspended = false;

            try
            {
                EnvDTE._DTE dte = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();

                // Same decision as in GetDebuggerRunState: only design mode sets both flags to
                // true.
                if (dte.Debugger.CurrentMode != EnvDTE.dbgDebugMode.dbgDesignMode)
                {
                    inDebugMode = false;
                    suspended = false;
                }
                else
                {
                    inDebugMode = true;
                    suspended = true;
                }
             
            }
            catch (Exception e)
            {
                s_SysTrcObj.a(0, e.ToString(), 0);
            }
            finally
            {
                s_SysTrcObj.a(0, 0);
            }
        }



		/// <summary>
		/// Shows the run options dialog for the procedure
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="procedureName"></param>
		/// <param name="schema"></param>
		/// <param name="specificName"></param>
		/// <param name="paramString"></param>
		/// <param name="runOptions"></param>
		/// <returns></returns>
		internal static bool ShowRunOptionsDialog(VSConnection conn, string procedureName, string schema, string specificName, string paramString, out RunOptions runOptions)
		{
            s_ErrTrcObj.a(global::Module.DecodeString("", 18), TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName, 0);
            bool ret = false;
            runOptions = null;
            try
            {
                // runOptions is created before the dialog opens, so it is non-null even after a
                // cancel; success depends on Command alone.
                runOptions = new RunOptions();
                // Opens in RUN mode and passes paramString through to the dialog.
                ProcedureRunOptionsDlg prod = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.RUN, conn, schema, specificName, procedureName, paramString);
                prod.ShowDialog();
                // The values are copied whatever the dialog returned; the caller's only success
                // signal is the returned bool.
                ProcParamDataView ppdv = prod.ProcedureRuntOptionWidget;
                runOptions.Command = ppdv.vsCmd;
                runOptions.PreRunScript = ppdv.PreRunScriptSQL;
                runOptions.PostRunScript = ppdv.PostRunScriptSQL;
                runOptions.CommitAfterRun = ppdv.CommitAfterExecution;
            }
            finally
            {
                // Computed in finally, so the trace gets a result even when an exception escapes;
                // with no catch, that exception still reaches the caller, and the return below is
                // skipped.
                ret = runOptions != null && runOptions.Command != null;
                s_ErrTrcObj.a(0, ret ? 1 : 0);
            }
            return ret;
		}

        /// <summary>
        /// Shows a result data set in a designer
        /// </summary>
        internal static void OpenDesignerForDataSet(IBM.Data.Tools.Provider.Common.VSCommand vsCmd, DataSet dataSet, string schema, string procedureName, string unused, VSConnection conn, string specificName)
        {
            // One key is used for every decoded trace string in this method.
            const int key = 8;
            s_TraceTrcObj.a(global::Module.DecodeString("", key), TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName, 0);
            // A null data set, or one with no tables, is only traced; no designer is opened.
            if (dataSet == null)
            {
                s_TraceTrcObj.c(0, global::Module.DecodeString("", key));
            }
            else if (dataSet.Tables.Count <= 0)
            {
                s_TraceTrcObj.c(0, global::Module.DecodeString("", key));
            }
            else
            {
                // Same nine-slot layout as in RunProcedure, except that slot 3 holds the procedure
                // name rather than a display name, so slots 3 and 8 match.
                object[] userData = new object[] {
                    dataSet,
                    Module.s_delim,  // 1: Delimiter
                    schema,
                    procedureName,
                    vsCmd,      // 4: vscmd
                    conn.DataConn.Name,               // 5: Connection Name
                    conn,                  // 6: VSConnection
                    specificName,
                    procedureName
                };
                IBMVSDesigner designerView = null;
                DataViewHierarchyAccessor DVHAccessor = null;
                // When this call returns false, the method only traces and returns without a
                // designer.
                if (!MVSDataHelpers.a(DebuggerPackage.s_Instance.GetService<DataProviderManager>(), DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>(), DebuggerPackage.s_Instance.GetService<DataConnectionFactory>(), conn, out DVHAccessor))
                {
                    s_TraceTrcObj.a(0, global::Module.DecodeString("", key), 0);
                }
                else
                {
                    // Uses the same key as RunProcedure, so results from either method land in the
                    // same designer.
                    designerView = IBMVSDesignerManager.FindDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schema + Module.s_delim + specificName);
                    if (designerView == null)
                    {
                        designerView = IBMVSDesignerManager.LaunchDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schema + Module.s_delim + specificName, null, "", userData, "");
                    }
                    else
                    {
                        designerView.UserData = userData;
                        designerView.DataViewHierarchy = DVHAccessor;
                        IBM.Data.Tools.GUI.Designers.IBMVSDesignerView view = designerView.ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView;
                        view.RefreshViewData();
                        view.Activate();
                        designerView.Activate();
                        try
                        {
                            // A focus failure is ignored so that the refreshed view stays in
                            // place.
                            view.Focus();
                        }
                        catch (Exception) { }
                    }
                    // Reached with null only when LaunchDesigner returned no designer; that case
                    // is traced, not raised.
                    if (designerView == null)
                    {
                        s_TraceTrcObj.a(0, global::Module.DecodeString("", key), 0);
                    }
                }
            }
            // No try/finally here, so an exception from the steps above skips this call and
            // reaches the caller.
            s_TraceTrcObj.a(0, 0);
        }

        /// <summary>
        /// Runs the tools helper process and waits for it to end
        /// </summary>
        /// <param name="debugManager"></param>
        internal static void RunToolsHelperProcess(ref ClientSession debugManager)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            string dbgPath = VSHelperFncs.GetToolsInstallPath();
            // The file name is appended to the install path with no separator added, so the path
            // returned must already end with one.
            startInfo.FileName = dbgPath + "db2diag.exe";

            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            Process process = new Process();
            process.StartInfo = startInfo;
            process.EnableRaisingEvents = true;
            process.Start();
            // Polls once a second and blocks the calling thread until the process exits; there is
            // no timeout.
            for (; ; )
            {
                if (process.HasExited) break;
                Thread.Sleep(1000);
            }  
            
            // The exit code can be read only after exit, which the loop above guarantees.
            int exitcode = process.ExitCode;
        }

        
        /// <summary>
        /// Launches the debug daemon
        /// </summary>
        /// <param name="debugManager"></param>
        /// <param name="debuggingSettings"></param>
        internal static void StartDaemon(ref ClientSession debugManager, ref DebuggingSettings debuggingSettings)
        {
            TraceScope trace = new TraceScope("DebuggerUtilities::LaunchDebugInterface()", TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName);
            try
            {
                // A session is created only when the caller passes none. Because the parameter is
                // ref, the caller's variable receives it, and settings go to the factory by ref as
                // well.
                if (debugManager == null)
                {
                    debugManager = DaemonManagerFactory.Create(ref debuggingSettings);
                }

                try
                {
                    DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStartingDaemon);
                    string host = null;
                    host = DebuggingSettings.DefaultDaemonHost;
                    // The host comes from the static default, not from debuggingSettings. The call
                    // runs for null, blank or "localhost" in any case; " localhost" with a leading
                    // space is not blank and does not equal "localhost" after ToLower, so it skips
                    // the call.
                    if (host == null || host.Trim().Length <= 0 || host.ToLower() == "localhost")
                        debugManager.a();
                }
                catch (Exception e)
                {
                    trace.a(0, e.ToString(), 0);
                    // The caller's reference is cleared, so the next StartDaemon creates a fresh
                    // session; the bare throw keeps the original stack trace.
                    debugManager = null;
                    throw;
                }
            }
            finally
            {
                trace.a(0, 0);
            }
        }

        /// <summary>
        /// When the caller's reference is already null, this only traces. Otherwise it sets the
        /// status text, calls b on the session, and clears the reference so a later StartDaemon
        /// creates a new session.
        /// </summary>
        internal static void StopDaemon(ref ClientSession debugManager)
        {
            TraceScope trace = new TraceScope("DebuggerUtilities::EndDebugInterface()", TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName);
            if (debugManager != null)
            {
                DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingDaemon);
                debugManager.b();
                debugManager = null;
            }
            trace.a(0, 0);
        }


        /// <summary>
        /// Creates DebuggingSettings based on the ConnectionXML, debug port# and source possibilities 
        /// </summary>
        /// <param name="connXMLStr">the connection xml string</param>
        /// <param name="implementationName">the source possibility</param>
        /// <param name="connString">the session manager connection string</param>
        /// <param name="port">the debugger daemon port</param>
        /// <param name="mode">the mode in which the routine is run, i.e., DEBUG or RUN</param>
        /// <returns>the DebuggingSettings object</returns>
        internal static DebuggingSettings CreateDebuggingSettings(String connXMLStr, String implementationName, String connString, ushort port, string mode)
        {
            DebuggingSettings ret = null;

            const string methodName = "LaunchDebugInterface";
            TraceScope trace = new TraceScope(methodName, TraceWriter.TraceCategory.NTCDebugger, 3, s_ClassName, 0);

            try
            {
                ret = new DebuggingSettings();

                // connXMLStr must not be null, since Trim is called on it. A blank or
                // whitespace-only string skips setConnectionXml, leaving the settings object's
                // default connection XML in place.
                if (connXMLStr.Trim().Length != 0)
                {
                    ret.setConnectionXml(connXMLStr);
                }

                Int32 sessionTimeout = 0;
                long timeout;
                // When the call returns true, the value it passed back through the ref argument is
                // used; otherwise the default is used. The Int32 is widened to long for the
                // setter.
                if (p.a(ref sessionTimeout)) { timeout = sessionTimeout; }
                else { timeout = DebuggingSettings.DefaultSessionTimeout; }
                ret.setSessionTimeout(timeout);

                Int32 maxVariableLength = 0;
                long maxLength;
                // Same pattern as the timeout: a true return selects the value passed back, false
                // selects the default.
                if (p.b(ref maxVariableLength)) { maxLength = maxVariableLength; }
                else { maxLength = DebuggingSettings.DefaultMaxVariableLength; }
                ret.setMaxVariableLength(maxLength);

                bool logXML = false;
                // Here the bool overload is used; on false, logXML is overwritten with the
                // default.
                if (!p.a(ref logXML)) { logXML = DebuggingSettings.DefaultLogXML; }
                ret.setLogXML(logXML);

                DateTime dt = DateTime.Now;
                // Keeps the low 31 bits of the tick count, so the ID is never negative. For
                // example, ticks ending in 0x87654321 give 0x07654321, which is 124076833.
                Int32 shortessions = (int)(dt.Ticks & 0x7fffffffL);
                Guid g = Guid.NewGuid();
                // The "N" format gives 32 hex digits with no hyphens, so each call gets a fresh
                // event name.
                string stopEvent = g.ToString("N");
                ret.setSessionID(shortessions);
                ret.setStopEventName(stopEvent);

                // The provider name is read from the settings built so far, after the connection
                // XML step; when it is null or empty, connString is passed on unchanged.
                string providerName = ret.getProviderName();                
                if (!String.IsNullOrEmpty(providerName))
                    DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(providerName, ref connString);

                ret.setSessionManagerConnectionString(connString);

                // A port of 0 removes the port entry instead of storing zero.
                if (port != 0)
                {
                    ret.setDebuggerDaemonPort(port);
                }
                else
                {
                    ret.removeDebuggerDaemonPort();
                }
                // The host entry is removed on every call, whatever the port.
                ret.removeDebuggerDaemonHost();

                UInt16 traceLevel = 0;
                // On false, the ushort default replaces whatever the call left in traceLevel.
                if (!p.c(ref traceLevel)) { traceLevel = DebuggingSettings.DefaultTraceLevel; }

                ret.setTraceLevel(traceLevel);
                ret.setImplementationName(implementationName);
                ret.setMode(mode);
            }
            catch (Exception e)
            {
                trace.a(0, e.ToString(), 0);
                throw e;
            }
            finally
            {
                trace.a(0, 0);
            }

            return ret;
        }

        /// <summary>
        /// Gets the schema for a connection string
        /// </summary>
        /// <param name="connString"></param>
        internal static string ResolveConnectionString(string connString)
        {
            String user = null;
            String schema = null;

            DataConnectionFactory connFactory = DebuggerPackage.s_Instance.GetService<DataConnectionFactory>();
            DataExplorerConnectionManager expConnMgr = DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>();
            DataProviderManager dataProviderMgr = DebuggerPackage.s_Instance.GetService<DataProviderManager>();
            // Only the schema passed back is returned; the user value is dropped.
            MVSDataHelpers.a(connFactory, expConnMgr, dataProviderMgr, connString, out user, out schema);

            return schema;
        }
    }

    /// <summary>
    /// Plain holder filled by ShowRunOptionsDialog: the command with the user's parameter values,
    /// the pre-run and post-run SQL scripts, and the commit flag.
    /// </summary>
    internal class RunOptions
    {
        public IBM.Data.Tools.Provider.Common.VSCommand Command;
        public string PreRunScript;
        public string PostRunScript;
        public bool CommitAfterRun;
    }
    
    public partial class DebugOutput
    {
        /// <summary>
        /// Category and file name used by every trace call in this class.
        /// </summary>
        private const TraceWriter.TraceCategory m_ntc = TraceWriter.TraceCategory.NTCDebugger;
        private const string scFilename = "DebugOutput.cs";

        private static TraceWriter s_WriteTrcObj = new TraceWriter();
        private static TraceWriter s_RegisterTrcObj = new TraceWriter();
        private static TraceWriter s_UnregisterTrcObj = new TraceWriter();
        /// <summary>
        /// Shared by all callers. Every read and write happens inside a lock on
        /// typeof(DebugOutput), so other threads cannot change the list while it is being iterated.
        /// </summary>
        private static IList s_OutputList = new ArrayList();
        
        //////////////////////////////////////////////////////////////////////
        //
        // a string sends to the output window
        //
        //////////////////////////////////////////////////////////////////////		
        public static void WriteDebugOutput(string in_outstr)
        {
            const string methodName = "outputDebugString(string, bool)";
            s_WriteTrcObj.a(methodName, m_ntc, 2, scFilename, 1);
            s_WriteTrcObj.c(7, in_outstr);
            System.Type type;
            // Held while each listener runs, so add and remove calls from other threads wait until
            // the whole write finishes.
            lock (type = typeof(DebugOutput))
            {
                s_WriteTrcObj.a(s_OutputList.Count > 0, 8, methodName);
                // foreach casts each element to IDebugOutput as it goes.
                foreach (IDebugOutput output in s_OutputList)
                {
                    // A COMException from one listener is swallowed so the rest still get the
                    // string; any other exception leaves the loop and the method.
                    try
                    {
                        output.outputDebugString(in_outstr);
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        // okay, that window doesn't exist.
                    }
                }
            }
            s_WriteTrcObj.a(2, 0);
        }

        /// <summary>
        /// Output debug string and carriage return
        /// </summary>
        /// <param name="resourceId"></param>
        public static void WriteResourceOutput(ResourceID resourceId)
        {
            // The resource text is sent with a trailing newline.
            WriteDebugOutput(resourceId.LoadString() + "\n");
        }

        /// <summary>
        /// Output debug string and carriage return
        /// </summary>
        /// <param name="resourceId"></param>
        /// <param name="args"></param>
		public static void WriteFormattedResourceOutput(ResourceID resourceId, object[] args)
		{
			// If the resource text has a placeholder beyond args, for example {2} with two
			// arguments, String.Format throws before anything is written.
			WriteDebugOutput(String.Format(resourceId.LoadString(), args) + "\n");
		}

        //////////////////////////////////////////////////////////////////////
        //
        // registering and unregistering object that need to get notified
        // when debug information becomes available
        //
        //////////////////////////////////////////////////////////////////////
        public static void AddOutputListener(IDebugOutput in_objDebugOutput)
        {
            const string methodName = "registerForNotification(IDebugOutput object)";
            s_RegisterTrcObj.a(methodName, m_ntc, 2, scFilename, 3);
            // A null listener is ignored.
            if (in_objDebugOutput != null)
            {
                System.Type type;
                lock (type = typeof(DebugOutput))
                {
                    // Contains uses Equals, so a listener already present is not added again and
                    // gets each string only once per write.
                    if (!s_OutputList.Contains(in_objDebugOutput))
                    {
                        s_OutputList.Add(in_objDebugOutput);
                    }
                }
            }
            s_RegisterTrcObj.a(4, 0);
        }

        public static void RemoveOutputListener(IDebugOutput in_objDebugOutput)
        {
            const string methodName = "unregisterForNotification(IDebugOutput object)";
            s_UnregisterTrcObj.a(methodName, m_ntc, 2, scFilename, 5);
            if (in_objDebugOutput != null)
            {
                System.Type type;
                lock (type = typeof(DebugOutput))
                {
                    // ArrayList.Remove deletes only the first match, so the loop repeats until no
                    // copy of the listener is left.
                    while (s_OutputList.Contains(in_objDebugOutput))
                    {
                        s_OutputList.Remove(in_objDebugOutput);
                    }
                }
            }
            s_UnregisterTrcObj.a(6, 0);
        }
        private struct OutputLevel
        {
            public const int Level1 = 1;
            public const int Level2 = 2;
            public const int Level3 = 3;
            public const int Level4 = 4;
            public const int Level5 = 5;
            public const int Level6 = 6;
            public const int Level7 = 7;
            public const int Level8 = 8;
        }
    }
}
