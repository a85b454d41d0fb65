/*
 * Static helpers that run a database procedure without the debugger, decide whether the Execute
 * command is shown, collect run options before a debug launch, show result sets in a data view
 * designer, drive the debug daemon manager, and build DebuggingSettings. ExecuteWithoutDebugging
 * and ShowResultsInDataGrid both key result designers by "schema.uniqueName", so a second run of
 * the same procedure refreshes the open window instead of opening a new one. The daemon manager is
 * passed by ref: starting creates it when null and clears it on failure, and stopping clears it.
 * CreateDebuggingSettings fills a new settings object from user settings, using DebuggingSettings
 * defaults for any value the user has not set.
 */
using System;
using System.Data;

using System.Windows.Forms;

using System.Runtime.InteropServices;
using EnvDTE;

using Microsoft.Win32;
using System.Diagnostics;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Debugger.Unified.Client;
using IBM.Data.Tools.Debugger.Unified;


using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.DataView;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;

namespace IBM.Data.Tools.Debugger
{
	/// <summary>
	/// Helpers for running procedures and starting debugging.
	/// </summary>
	[ComVisible( false )]
	public class DebugLaunchHelpers
	{
		/// <summary>
		/// Constructor
		/// </summary>
		private DebugLaunchHelpers()
		{
		} // constructor

		/// <summary>
		/// handle Execute w/o Debugging
		/// </summary>
		/// <param name="vsConn">connection the procedure belongs to</param>
		/// <param name="procedureName">procedure's name</param>
		/// <param name="schemaName">procedure's schema name</param>
		/// <param name="uniqueName">procedure's unique name</param>
		internal static void ExecuteWithoutDebugging(VSConnection vsConn, string procedureName, string schemaName, string uniqueName)
		{
			// The enter here is paired with the exit at the end of the method; every failure
			// inside the try is caught, so that exit is always reached.
			ExecuteWithoutDebuggingTrace.enter("DebugLaunchHelpers.ExecuteWithoutDebugging", CTrace.traceComponents.Debugger, 0x0003, fileName, 0);

			try
			{
				// Schema and unique name are both required. A null or empty value throws, and the
				// catch below reports it to the user instead of letting it reach the caller.
				if (schemaName == null || schemaName == "")
				{
					throw new SchemaNameNotSpecifiedException();
				}

				if (uniqueName == null || uniqueName == "")
				{
					throw new SpecificNameNotSpecifiedException();
				}

				if (vsConn != null )
				{
					object provBag = vsConn.ProceduresFolderProvider;

					// Display name for the result designer: unique "SQL123" with procedure
					// "MYPROC" gives "SQL123(MYPROC)", while equal names give just the unique
					// name.
					string getUniqueName = uniqueName.Equals(procedureName) ? uniqueName : uniqueName + "(" + procedureName + ")";

					// The dialog runs in Execute mode; after it closes, its embedded widget holds
					// the result object and the command that was run.
					ProcedureRunOptionsDlg procOpt = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.Execute, vsConn, schemaName, uniqueName, procedureName);
					ProcParamDataView widget = procOpt.ProcedureRuntOptionWidget;
					
					// Modal, so DialogResult is final when it is checked below.
					procOpt.ShowDialog();

					if (procOpt.DialogResult == DialogResult.OK)
					{
						object oResult = widget.Result;
						// A null result becomes an empty DataTable, so the designer always
						// receives an object and the check below always passes.
						if (oResult == null)
							oResult = new DataTable();
						VSCommand vsCmd = widget.vsCmd;
						

						if (oResult != null)
						{
							DataViewHierarchyAccessor dva = null;

							// Results are shown only when a Data Explorer hierarchy accessor can
							// be resolved for this connection; otherwise nothing is displayed and
							// no error is raised.
							if (MVSDataHelpers.HierarchyAccessorFromVSConnection(
								DebuggerPackage.s_Instance.GetService<DataProviderManager>(),
								DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>(),
								DebuggerPackage.s_Instance.GetService<DataConnectionFactory>(),
								vsConn, out dva))
							{

								// Positional layout the result designer receives: result, kind
								// "PROC", schema, display name, command, connection name,
								// connection, unique name, procedure name. ShowResultsInDataGrid
								// uses the same order.
								object[] userData = new object[] { oResult, "PROC", schemaName, getUniqueName, vsCmd, vsConn.DataConn.Name, vsConn, uniqueName, procedureName };

								IBMVSDesigner designer = null;

								// The lookup key is schema plus unique name, for example
								// "ADMIN.SQL123". This lets a rerun of the same procedure find its
								// existing result window.
								designer = IBMVSDesignerManager.FindDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schemaName + "." + uniqueName);

								if (designer != null)
								{
									// Update results in existing designer

									designer.UserData = userData;
									// The new userData and hierarchy are assigned before the
									// refresh, so the view refreshes with this run's data.
									designer.DataViewHierarchy = dva;
									IBMVSDesignerView view = null;
									// Only the first designer view is refreshed and activated.
									view = designer.ListOfDesignerViews[0] as IBMVSDesignerView;
									view.RefreshViewData();
									view.Activate();
									designer.Activate();

									try
									{
										// A failure to take focus is ignored because the refreshed
										// designer is already activated.
										view.Focus();
									}
									catch (Exception)
									{ }
								}
								else
								{
									// Show a new result designer
									designer = IBMVSDesignerManager.LaunchDesigner(
										DataViewDesignerFactory.DataViewDesignerFactoryID,
										schemaName + "." + uniqueName,
										/* coreDesignedObject */ null,
										/* documentLocation */ "",
										/* userData */  userData,
										/* restoreData */ "");

									// LaunchDesigner receives userData but not the accessor, so
									// the hierarchy is attached right after launch.
									designer.DataViewHierarchy = dva;
								}
							}
						}
					}
					// The dialog is disposed after its widget has been read, whether the user
					// pressed OK or not.
					procOpt.Dispose();
				} 
				else
				{
					ExecuteWithoutDebuggingTrace.error(0, "connection == null", 0);
					// This exception is caught by the handler below and reported like any other
					// execute failure.
					throw new ConnectionNotFoundException();
				}

			} // try
			catch (Exception e)
			{
				ExecuteWithoutDebuggingTrace.error(0, e.ToString(), 0);
				// Every failure in this method ends here and is shown to the user with the execute
				// caption.
				DebuggerPackage.s_Instance.ReportException(e, ResourceIDs.ExecuteExceptionCaption);
			} // catch

			ExecuteWithoutDebuggingTrace.exit(0, 0);
		} // ExecuteWithoutDebugging

		/// <summary>
		/// Set visible and enabled flags for Execute button
		/// </summary>
		/// <param name="connection">connection the procedure belongs to</param>
		/// <param name="procedureName">procedure's name</param>
		/// <param name="procedureSchema">procedure's schema name</param>
		/// <param name="specificName">procedure's specific name</param>
		/// <param name="visible">true if visible</param>
		/// <param name="enabled">true if enabled</param>
		internal static void QueryStatusExecute(VSConnection connection, string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
		{
			// Both flags are true only when the IDE debugger is in design mode. While a debug
			// session is running or in break mode, Execute stays hidden and disabled.
			QueryStatusExecuteTrace.enter("DebugLaunchHelpers.QueryStatusExecute", CTrace.traceComponents.Debugger, 0x0007, fileName, 0);

			// Defaults apply if getting the DTE service or reading its mode throws, which leaves
			// the command hidden and disabled.
			visible = false;
			enabled = false;

			try
			{
				EnvDTE._DTE dte = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();
				if (!(dte.Debugger.CurrentMode == EnvDTE.dbgDebugMode.dbgDesignMode))
				{
					visible = false;
					enabled = false;
				}
				else
				{
					visible = true;
					enabled = true;
				}
			} // try
			catch ( Exception e )
			{
				QueryStatusExecuteTrace.error(0, e.ToString(), 0);
			} // catch
			finally
			{
				QueryStatusExecuteTrace.exit(0, 0);
			} // finally
		} // QueryStatusExecute

		/// <summary>
		/// Set visible and enabled flags for Execute button
		/// </summary>
		/// <param name="visible">true if visible</param>
		/// <param name="enabled">true if enabled</param>
		internal static void QueryStatusExecute(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
		{
			// Same design-mode test as the overload above, for callers that have no connection
			// object.
			QueryStatusExecuteTrace.enter("DebugLaunchHelpers.QueryStatusExecute", CTrace.traceComponents.Debugger, 0x0007, fileName, 0);

			visible = false;
			enabled = false;

			try
			{
				EnvDTE._DTE dte = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();
				if (!(dte.Debugger.CurrentMode == EnvDTE.dbgDebugMode.dbgDesignMode))
				{
					visible = false;
					enabled = false;
				}
				else
				{
					visible = true;
					enabled = true;
				}
				
				
			} // try
			catch ( Exception e )
			{
				QueryStatusExecuteTrace.error(0, e.ToString(), 0);
			} // catch
			finally
			{
				QueryStatusExecuteTrace.exit(0, 0);
			} // finally
		} // QueryStatusExecute

		/// <summary>
		/// Use the same helper that Query uses.
		/// Common back-end for RdbProject and MSDebugEventsHandler to handle Executes
		/// </summary>
		/// <param name="vsConn">VSConnection to use with ProcedureRunOptionsDlg</param>
		/// <param name="schemaName">procedure/function schema name</param>
		/// <param name="uniqueName">procedure/function specific name</param>
		/// <param name="procedureOptions">procedure options found in the dialog</param>
		/// <returns>bool - true if ok, false if cancel</returns>
		internal static bool RunProcedureOptionsDialog(VSConnection vsConn, string procedureName, string schemaName, string uniqueName, string version, out ProcedureOptions procedureOptions)
		{
			RunProcedureOptionsDialogTrace.enter("DebugLaunchHelpers.RunProcedureOptionsDialog", CTrace.traceComponents.Debugger, 0x0003, fileName, 0);

			bool bValidProcedureRunOptionsData = false;

			procedureOptions = null;

			try
			{
				// Created before the dialog so the finally block can test it even if the dialog
				// throws.
				procedureOptions = new ProcedureOptions();

				ProcedureRunOptionsDlg procedureRunOptionsDlg = null;

				// ExecuteForDebug mode, with the version passed through to the dialog.
				procedureRunOptionsDlg = new ProcedureRunOptionsDlg(IBM.Data.Tools.Widgets.ProcParamDataView.MODE.ExecuteForDebug, vsConn, schemaName, uniqueName, procedureName, version);
				// DialogResult is never checked here. The return value depends only on whether the
				// widget produced a command.
				procedureRunOptionsDlg.ShowDialog();
				
				ProcParamDataView widget = procedureRunOptionsDlg.ProcedureRuntOptionWidget;
				
				procedureOptions.command = widget.vsCmd;
				procedureOptions.prescript = widget.PreRunScriptSQL;
				procedureOptions.postscript = widget.PostRunScriptSQL;
				procedureOptions.commitAfterExecute = widget.CommitAfterExecution;
				procedureRunOptionsDlg.Dispose();
			} // try
			finally
			{
				// True exactly when a command was captured. Exceptions are not caught, so they
				// still reach the caller after this trace exit.
				bValidProcedureRunOptionsData = procedureOptions != null && procedureOptions.command != null;
				RunProcedureOptionsDialogTrace.exit(0, bValidProcedureRunOptionsData ? 1 : 0);
			} // finally

			return bValidProcedureRunOptionsData;
		} // RunProcedureOptionsDialog

		#region ShowResultsinDataGrid

		/// <summary>
		/// show the resultset in the results window
		/// </summary>
		/// <param name="cmd">executed command</param>
		/// <param name="ds">DataSet to show</param>
		/// <param name="schemaName">procedure's schema</param>
		/// <param name="procedureName">procedure's name</param>
		/// <param name="dataConnectionName">connection's name</param>
		/// <param name="vsConn">connection the procedure belongs to</param>
		/// <param name="uniqueName">procedure's unique name</param>
		internal static void ShowResultsInDataGrid(VSCommand cmd, DataSet ds, string schemaName, string procedureName, string dataConnectionName, VSConnection vsConn, string uniqueName)
		{
			// Nothing is shown and only a trace line is written when ds is null or has no tables.
			ShowResultsInDataGridTrace.enter("DebugLaunchHelpers.DebugEventsHandler.ShowResultsInDataGrid", CTrace.traceComponents.Debugger, 0x0003, fileName, 0);

			if (ds != null)
			{
				if (ds.Tables.Count > 0)
				{
					object[] userData = null;

					// Same slot order as in ExecuteWithoutDebugging, except that the fourth slot
					// holds the plain procedure name rather than the combined display name.
					userData = 	new object[] 
								{	
									ds, "PROC", schemaName, procedureName, cmd,	vsConn.DataConn.Name,  
									vsConn, uniqueName, procedureName
								};
								
						IBMVSDesigner des = null;
						
						DataViewHierarchyAccessor dva = null;

						if (MVSDataHelpers.HierarchyAccessorFromVSConnection(
							DebuggerPackage.s_Instance.GetService<DataProviderManager>(),
							DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>(),
							DebuggerPackage.s_Instance.GetService<DataConnectionFactory>(),
							vsConn, out dva))
						{
							IVsUIHierarchy hier = dva.Hierarchy;

							// Uses the same "schema.uniqueName" key as ExecuteWithoutDebugging, so
							// both paths update the same window for a given procedure.
							des = IBMVSDesignerManager.FindDesigner(DataViewDesignerFactory.DataViewDesignerFactoryID, schemaName + "." + uniqueName);
							if (des != null)
							{
								// Update results in existing designer
								des.UserData = userData;
								des.DataViewHierarchy = dva;
								IBMVSDesignerView view = null;
								view = des.ListOfDesignerViews[0] as IBMVSDesignerView;
								view.RefreshViewData();
								view.Activate();
								des.Activate();

								try
								{
									view.Focus();
								}
								catch (Exception)
								{ }
							}
							else
							{
								// Show a new result designer
								des = IBMVSDesignerManager.LaunchDesigner(
									DataViewDesignerFactory.DataViewDesignerFactoryID,
									schemaName + "." + uniqueName,
									/* coreDesignedObject */ null,
									/* documentLocation */ "",
									/* userData */ userData,
									/* restoreData */ "");
								des.DataViewHierarchy = dva;
							}
							
							if (des == null)
							{
								ShowResultsInDataGridTrace.error(0, "des == null", 0);
							}
						}
						else
						{
							// Without an accessor no designer is opened or updated; the failure is
							// only traced.
							ShowResultsInDataGridTrace.error(0, "HierarchyAccessorFromVSConnection failed", 0);
						}
					

				} // if
				else
				{
					ShowResultsInDataGridTrace.text(0, "ds.Tables.Count == 0)");
				} // else
			} // if
			else
			{
				ShowResultsInDataGridTrace.text(0, "ds == null");
			} // else
			
			ShowResultsInDataGridTrace.exit(0, 0);
		} // ShowResultsInDataGrid 
		#endregion ShowResultsinDataGrid

		/// <summary>
		/// start the Daemon Manager
		/// </summary>
		/// <param name="daemonManager">current DaemonManager for this user</param>
		internal static void startDaemonManager(ref IDaemonManager daemonManager)
		{
			// Runs a batch file from the tools install directory in a hidden window and blocks
			// until it exits. The ref argument is not read or assigned.
			System.Diagnostics.ProcessStartInfo dbgmStartInfo = new System.Diagnostics.ProcessStartInfo();
			String dbgmInstallPath = IBM.Data.Tools.Provider.Package.Common.VSHelperFncs.GetToolsInstallPath();

			// An install path of "C:\Tools" gives "C:\Tools\db2dbgm.bat".
			dbgmStartInfo.FileName = dbgmInstallPath + @"\db2dbgm.bat";

			dbgmStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			System.Diagnostics.Process dbgm = new System.Diagnostics.Process();

			dbgm.StartInfo = dbgmStartInfo;
			dbgm.EnableRaisingEvents = true;
			dbgm.Start();

			// Polls once per second, so the call returns up to about one second after the batch
			// file exits and blocks the calling thread until then.
			while (!dbgm.HasExited)
			{
				System.Threading.Thread.Sleep(1000);
			}

			int exitCode = dbgm.ExitCode;
			dbgm.Dispose();
		} // startDaemonManager

		/// <summary>
		/// start the Daemon Manager
		/// </summary>
		/// <param name="daemonManager">current DaemonManager for this user</param>
		/// <param name="settings">debugging settings used to create the DaemonManager</param>
		internal static void startDaemonManager(ref IDaemonManager daemonManager, ref DebuggingSettings settings)
		{
			IBM.Data.Tools.db2vutlx.Trace trace = new IBM.Data.Tools.db2vutlx.Trace("DebugLaunchHelpers.startDaemonManager()", CTrace.traceComponents.Debugger, 0x0003, fileName);

			try
			{
				// An existing manager is reused; a new one is created from the settings only when
				// the ref is null.
				if (daemonManager == null)
				{
					daemonManager = DaemonManagerFactoryUD.CreateDaemonManager(ref settings);
				}
                try
                {
                    DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStartingDaemon);
                    // The status bar text is set before start so the user sees progress while the
                    // daemon starts.
                    daemonManager.start();
                }
                catch (Exception e)
                {
                    trace.error(0, e.ToString(), 0);
                    // On failure the caller's ref is cleared, so it never keeps a manager that did
                    // not start. The rethrow keeps the original exception.
                    daemonManager = null;
                    throw;
                }
 			}
			finally
			{
				trace.exit(0, 0);
			}
		} // startDaemonManager
		
		/// <summary>
		/// stop the Daemon Manager
		/// </summary>
		/// <param name="daemonManager">current DaemonManager for this user</param>
		internal static void stopDaemonManager(ref IDaemonManager daemonManager)
		{
			IBM.Data.Tools.db2vutlx.Trace trace = new IBM.Data.Tools.db2vutlx.Trace("DebugLaunchHelpers.stopDaemonManager()", CTrace.traceComponents.Debugger, 0x0003, fileName);

			// Does nothing when no manager exists. Clearing the ref after stop makes a repeated
			// call a no-op.
			if (daemonManager != null)
			{
                DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingDaemon);
				daemonManager.stop();
				daemonManager = null;
			}

			trace.exit(0, 0);
		} // stopDaemonManager

		/// <summary>
		/// Create the Debugging Settings
		/// </summary>
		internal static DebuggingSettings CreateDebuggingSettings(
			string connectionXML,
			string implementationName,
			string sessionManagerConnectionString,
			UInt16 port,
			string mode)
		{
			IBM.Data.Tools.db2vutlx.Trace trace = new IBM.Data.Tools.db2vutlx.Trace("DebugLaunchHelpers.CreateDebuggingSettings(string, string, string, ushort, string)", CTrace.traceComponents.Debugger, 0x0003, fileName);

			DebuggingSettings settings = null;

			try
			{
				// A null connectionXML makes the Trim call below throw; the catch logs that
				// exception and rethrows it.
				settings = new DebuggingSettings();
				
				//
				// only set connection XML, if it's not missing or whitespace
				//

				if ( connectionXML.Trim().Length != 0 )

					settings.setConnectionXml(connectionXML);

				//
				// session timeout
				// 

				long lSessionTimeout = 0;
				int tmp_SessionTimeout = 0;

				// Each user setting is read through a getter that returns false when no value is
				// available; in that case the DebuggingSettings default is used instead.
				bool proceed = UserSettingsUtil.getDebugSessionTimeout(out tmp_SessionTimeout);

	            // The int from user settings is widened to long for the setter.
	            lSessionTimeout = (proceed)
	            				? tmp_SessionTimeout
	            				: DebuggingSettings.DefaultSessionTimeout;

				settings.setSessionTimeout( lSessionTimeout );

				//
				// max variable length
				//

				long lMaxVariableLength = 0;
				int tempMaxVariableLength = 0;

				// Same pattern as the timeout: use the user value when the getter succeeds,
				// otherwise the default.
				proceed = UserSettingsUtil.getDebugMaxVariableLength(out tempMaxVariableLength);
				lMaxVariableLength = (proceed) 
								   ? tempMaxVariableLength
								   : DebuggingSettings.DefaultMaxVariableLength;

				settings.setMaxVariableLength( lMaxVariableLength );

				//
				// log XML option
				//

				bool bLogXML = false;

				// Log XML follows the same rule, falling back to DefaultLogXML.
				proceed = UserSettingsUtil.getDebugLogXML(out bLogXML);
				if ( ! proceed )
	            {
					bLogXML = DebuggingSettings.DefaultLogXML;
	            }
                settings.setLogXML( bLogXML );

				//
				// session ID
				//

				int sessionID = (int)(DateTime.Now.Ticks & 0x7fffffff);
				// A new GUID in "B" format (with braces) gives each session its own stop event
				// name.
				string stopEventName = System.Guid.NewGuid().ToString("B");

				// The session ID above keeps the low 31 bits of the current tick count, so the int
				// cast is never negative.
				settings.setSessionID(sessionID);
				settings.setStopEventName(stopEventName);

				// Read back from the settings built so far. The password lookup runs only when a
				// provider name is present.
				string provName = settings.getProviderName();
				//
				// Get "password" from cached/captured connection
				//

				if (!String.IsNullOrEmpty(provName))
				{
					try
					{
						// On success the connection string is replaced in place with one that
						// includes the password. On failure it is left unchanged and the problem
						// is only traced.
						DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(provName, 
                                               ref sessionManagerConnectionString);
					}
					catch (Exception e)
					{
						trace.text(0, e.ToString() + ".  Connection string missing connection " +
						   "information.  Connection is probably closed.");
					}
				}

                // This stores whatever string results from the lookup above, with or without the
                // password.
                settings.setSessionManagerConnectionString(sessionManagerConnectionString);
				// A port of 0 removes the port setting instead of storing 0.
				if (port == 0)
				{
					settings.removeDebuggerDaemonPort();
				}
				else
				{
					settings.setDebuggerDaemonPort(port);
				}

				// The daemon host setting is always removed, whatever the input.
				settings.removeDebuggerDaemonHost();
				
				// 
				// trace level
				//					

				UInt16 traceLevel;
				// Trace level falls back to DefaultTraceLevel when the user has no setting.
				if ( ! UserSettingsUtil.getDebugTraceLevel(out traceLevel) )
				{
					traceLevel = DebuggingSettings.DefaultTraceLevel;
				}
				
				settings.setTraceLevel(traceLevel);

				//
				// implementation name & mode
				//

				settings.setImplementationName(implementationName);
				settings.setMode(mode);
				// The finished settings are written to the trace as XML before they are returned.
				trace.xml(0, settings.asXML());
			}
			catch (System.Exception e)
			{
				trace.error(0, e.ToString(), 0);
				// Any failure while building is logged and rethrown, so the caller never receives
				// partly filled settings.
				throw e;
			}
			finally
			{
				trace.exit(0, 0);
			}

			return settings;
		} // CreateDebuggingSettings

		/// <summary>
		/// Return the connection string for the given connection
		/// </summary>
		/// <param name="sessionManagerConnectionName">name of the connection</param>
		/// <returns>the connectionstring</returns>
		internal static string ConnectionStringFromConnectionName(string sessionManagerConnectionName)
		{
			DataConnectionFactory dataConnFactory       = DebuggerPackage.s_Instance.GetService<DataConnectionFactory>();
			DataExplorerConnectionManager connectionMgr = DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>();
			DataProviderManager providerMgr             = DebuggerPackage.s_Instance.GetService<DataProviderManager>();

			string sessionManagerConnectionString;
			string sessionManagerConnectionInvariantName;
			// Resolves the named connection through the three Data Explorer services. The provider
			// invariant name is also returned but not used.
			MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(
				dataConnFactory,
				connectionMgr,
				providerMgr,
				sessionManagerConnectionName,
				out sessionManagerConnectionInvariantName,
				out sessionManagerConnectionString);

			return sessionManagerConnectionString;
		} // ConnectionStringFromConnectionName

		/// <summary>
		/// One static trace object per instrumented method, shared by all calls to that method.
		/// </summary>
		private static CTrace ExecuteWithoutDebuggingTrace = new CTrace();
		private static CTrace QueryStatusExecuteTrace = new CTrace();
		private static CTrace RunProcedureOptionsDialogTrace = new CTrace();
		private static CTrace ShowResultsInDataGridTrace = new CTrace();
		/// <summary>
		/// Passed as the source file name to every trace entry from this class.
		/// </summary>
		private static string fileName = "DebugLaunchHelpers.cs";
	} // class DebugLaunchHelpers

	/// <summary>
	/// holds the options chosen in the procedure run options dialog
	/// </summary>
	class ProcedureOptions
	{
		/// <summary>
		/// A null command means the options dialog produced nothing; RunProcedureOptionsDialog
		/// returns false in that case.
		/// </summary>
		public VSCommand command;
		/// <summary>
		/// SQL text from the dialog widget to run before and after the procedure.
		/// </summary>
		public string prescript;
		public string postscript;
		public bool commitAfterExecute;
	} // class ProcedureOptions

} // namespace IBM.Data.Tools.Debugger
