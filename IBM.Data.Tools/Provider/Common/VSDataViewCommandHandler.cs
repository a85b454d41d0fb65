/*
 * Decides how Data Explorer commands look and behave for a database connection, and cleans up when
 * the handler is detached. ExecuteCommand passes every command, with its item id, to
 * MExtensionFactory and leaves the work to it. GetCommandStatus locks the provider connection and
 * reads the platform name, version, server type and invariant name from the connection support,
 * along with node properties such as LANGUAGE, ORIGIN, TYPE, Module and DEBUG_MODE. It then runs
 * three passes over the pre-filled status: a visibility and enablement switch, an Informix
 * override, and a localized text switch. The lock is released in a finally block.
 */
using System;
using System.Data.Common;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// Command handler for Data Explorer, this command handler handles all command for all DBs.
	/// </summary>
	public sealed class VSDataViewCommandHandler : DataViewCommandHandler
	{
		/// <summary>
		/// The default constructor for the VSDataViewCommandHandler.
		/// </summary>
		public VSDataViewCommandHandler() : base()
		{
		}

		/// <summary>
		/// This function is called when the VSDataViewCommandHandler is sited.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSiteChanged(EventArgs e)
		{
			// The cleanup below runs only when the site is cleared, which means the handler is
			// being detached. When a site is assigned, only the base handler runs here.
			base.OnSiteChanged(e);
			if (Site == null)
			{
				// The accessor is needed to reach the connection. Throwing here leaves the cache
				// entry in place.
				DataViewHierarchyAccessor hier = DataViewHierarchyAccessor;
				if(hier == null)
				{
					throw new VSProviderException("DataViewHierarchyAccessor is null");
				}
				VSConnectionSupport connSupport = hier.Connection.ConnectionSupport as VSConnectionSupport;

				// The connection string is the key used to find this connection's entry in the
				// shared model cache.
				string localConnStr = connSupport.ConnectionString;
				try
				{
					// Cache removal is skipped while the IDE is closing. The second argument of
					// each FncData call tells the three outcomes apart: 1 removed, 2 skipped, 3
					// failed.
					if(!VSServiceProvider.HackToChkIfIDEClosing())
					{
						VSCache.Model.createMaster().RemoveVSConnectionUsingConnStr(localConnStr);

						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, 
							"Connection REMOVED from cache");
						VsaiDB2Trace.FncData(776, 1, "Connection removed from cache");
					}
					else
					{
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, 
							"Connection not removed from cache");
						VsaiDB2Trace.FncData(776, 2, "Connection not removed from cache");
					}
				}
				catch (Exception exc)
				{
					// A failure during cache removal is traced and swallowed, so clearing the site
					// never throws from this block.
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, 
						"Connection not removed from cache");
					VsaiDB2Trace.FncData(776, 3, "Connection not removed from cache: "+exc.Message);
				}
			}
		}

		/// <summary>
		/// Executes the given command on the given item. 
		/// </summary>
		/// <param name="itemId">The identifier of the item this command affects.</param>
		/// <param name="command">The identifier of the command to execute.</param>
		/// <param name="executionOption">The option that describes how to execute the command.</param>
		/// <param name="arguments">Optional arguments to be passed to the command.</param>
		/// <returns>Null if there is no return value.</returns>
		public override object ExecuteCommand(int itemId, OleCommand command, OleCommandExecutionOption executionOption, object arguments)
		{
			Guid groupGuid = command.GroupGuid;
			int cmdId = command.CommandId;

			try
			{
				// The null check is inside the try, so even a missing accessor reaches the caller
				// as an InvokeExtensionCommandException wrapping the first error.
				DataViewHierarchyAccessor hier = DataViewHierarchyAccessor;
				if(hier == null)
				{
					throw new InvokeExtensionCommandException("DataViewHierarchyAccessor is null");
				}

				// Only the item id and the command id are forwarded. The command group is not
				// checked here, and the method always returns null on success.
				MExtensionFactory.InvokeCommandHandler(hier, itemId, cmdId);
				// The accessor is stored only after the handler returns normally. If the call
				// throws, the previously stored accessor stays.
				MExtensionFactory.hierInst = hier;

				return null;
			}
			catch(Exception e)
			{
				// The message carries the command id, and the first exception is kept as the inner
				// exception.
				throw new InvokeExtensionCommandException("Could not invoke command:" + cmdId.ToString(), e);
			}
		}

		/// <summary>
		/// Gets the status of the given command for the given item. 
		/// </summary>
		/// <param name="itemIds">The identifiers of the items this command affects.</param>
		/// <param name="command">The identifier of the command.</param>
		/// <param name="textType">Indicates what kind of command status text is being requested.</param>
		/// <param name="status">The prepopulated status values for the command.</param>
		/// <returns>The modified status values for the command.</returns>
		public override OleCommandStatus GetCommandStatus(int[] itemIds, OleCommand command, OleCommandTextType textType, OleCommandStatus status)
		{
			Guid groupGuid = command.GroupGuid;
			int cmdId = command.CommandId;
			DataViewHierarchyAccessor hier = DataViewHierarchyAccessor;

			// Only these two command groups are handled. Any other group skips all status work and
			// throws from the else branch below.
			if (groupGuid.Equals(DMVSCommon.guidDB2VSPackageCmdSet) ||
				groupGuid.Equals(new Guid("{501822e5-b5af-11d0-b4dc-00a0c91506ef}")))
			{
				// Declared outside the try so the finally block can tell whether a lock was
				// obtained and must be released.
				DbConnection dbConn = null;

				try
				{
					// This exception is caught by the empty catch below. The caller then gets the
					// status back unchanged, and no unlock is attempted because dbConn is still
					// null.
					if(hier == null)
					{
						throw new SetStatusException("DataViewHierarchyAccessor is null");
					}

					VSConnectionSupport connSupport = hier.Connection.ConnectionSupport	as VSConnectionSupport;
					string invariantName = connSupport.InvariantName;

					// Get the lock for the DBConnection
					dbConn = hier.Connection.GetLockedProviderObject(-1) as DbConnection;
					string assemblyName = connSupport.AssemblyName;
					// A copy of invariantName used by the Informix checks. Both hold the same
					// value throughout the method.
					string tempInvariantName = invariantName;
					string localDbPlatformName = connSupport.DbPlatformName;
					string localDbPlatformVersion = connSupport.DbPlatformVersion;
					string localServerType = connSupport.ServerType;

					// Initial all command to be invisible, admin-service will update them later
					status.Visible  = false;
					// These defaults are what remains if anything below throws before a case
					// finishes. The outer catch is empty, so a failed lookup leaves the command
					// supported but hidden and disabled.
					status.Supported = true;
					status.Enabled = false;

					// This switch sets only Visible, Enabled and Supported. Ids with no case fall
					// to the default and become fully visible and enabled; text is set by the
					// second switch.
					switch(cmdId)
					{
						// These ids are always hidden and disabled, whatever the connection is.
						case 517:
						case 544:
						case 549:
						case 609:
						case 640:
						case 773:
						case 800:
						case 865:
						case 896:
						case 1029:
						case 1031:
						case 1153:
						case 1175:
						case 1318:
						case 1541:
						case 1633:
							status.Visible = false;
							status.Enabled = false;
							break;

						case 530:
						case 560:
						case 576:
						case 592:
							// Only the first selected item is checked. A nickname (TYPE "N") hides
							// the command, but the command stays enabled either way.
							status.Visible = removeForNickName(hier, itemIds[0]);
							status.Enabled = true;
							break;

						// Always shown and enabled, without consulting the connection.
						case 608:
						case 864:
						case 1152:
						case 1632:
							status.Visible = true;
							status.Enabled = true;
							break;

						case 624:
						case 880:
						case 1168:
						case 1648:
						{
							// If no connection object was obtained, Visible keeps the false
							// default while Enabled still becomes true.
							if (dbConn != null)
							{
								// The builder parses the locked connection's string. Reading a
								// "server" key that is absent throws, and the inner catch then
								// hides the command.
								DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
								builder.ConnectionString = dbConn.ConnectionString;
								string server = null;
								try
								{
									// Three tests must all pass to reach the version test: a
									// non-empty server value, removeForInformix returning true
									// (not an Informix platform), and then disableworf. For
									// example, platform "UW" at 9.1 is shown, while 9.5 is hidden.
									server = builder["server"].ToString();
									if (server != null && server.Length != 0 && 
										removeForInformix(localDbPlatformName, tempInvariantName, assemblyName))
									{
										status.Visible = disableworf(dbConn, localDbPlatformName);
									}
									else
									{
										status.Visible = false;
									}
								}
								catch
								{
									status.Visible = false;
								}
							}
							status.Enabled = true;
						}
							break;

						case 1040:
						{
							// Enabled only when a DTE instance exists and the debugger is in
							// design mode. Without DTE the command stays visible but disabled.
							bool designMode = false;
							if (VSServiceProvider.DteInst != null)
							{
								designMode = VSServiceProvider.DteInst.Debugger.CurrentMode == EnvDTE.dbgDebugMode.dbgDesignMode;
							}
							status.Enabled = designMode;
							status.Visible = true;
						}
							break;

						case 1042:
						case 1088:
						{
							// Without DTE the command is hidden. With DTE, a routine whose
							// LANGUAGE is blank, SQL or SPL is shown.
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
							}
							else
							{
								status.Visible = false;
							}
							status.Enabled = true;
						}
							break;

						case 1169:
						case 1174:
						{
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
							}
							else
							{
								status.Visible = false;
							}

							// removeForNativez9 returns false only when ORIGIN is "N". After the
							// negation, these commands stay visible only for routines whose ORIGIN
							// is "N".
							if(status.Visible)
							{
								status.Visible = !removeForNativez9(hier, itemIds[0]);
							}
							status.Enabled = true;
						}
							break;

						case 1105:
						{
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
							}
							else
							{
								status.Visible = false;
							}
							
							// Same ORIGIN test as above: only routines with ORIGIN "N" can show
							// the enable command.
							if(status.Visible)
							{
								status.Visible = !removeForNativez9(hier, itemIds[0]);
							}

							if(status.Visible)
							{
								// This shows "enable" only while the DEBUG_MODE property is "0".
								// Case 1106 is the mirror and shows "disable" only for "1", so at
								// most one of the pair is visible at a time.
								if(enableDiableDebuggingForNativez9(hier, itemIds[0], "DEBUG_MODE").Equals("0"))
								{
									status.Visible = true;
								}
								else
								{
									status.Visible = false;
								}
							}
							status.Enabled = true;
						}
							break;

						case 1106:
						{
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
							}
							else
							{
								status.Visible = false;
							}

							if(status.Visible)
							{
								// Same ORIGIN "N" requirement as case 1105, so the enable/disable
								// pair applies to the same routines.
								status.Visible = !removeForNativez9(hier, itemIds[0]);
							}

							if(status.Visible)
							{
								if(enableDiableDebuggingForNativez9(hier, itemIds[0], "DEBUG_MODE").Equals("1"))
								{
									status.Visible = true;
								}
								else
								{
									status.Visible = false;
								}
							}
							status.Enabled = true;
						}
							break;

						case 1170:
						{
							if (VSServiceProvider.DteInst != null)
							{
								// The platform name must equal "OS390" or "DB2" exactly
								// (case-sensitive), and version 6 is excluded both as
								// "DB_VERSION_6" and by any version string starting "06". For
								// example, "DB2" with "09..." passes on to the language check.
								if (localDbPlatformName == "OS390" || localDbPlatformName == "DB2")
								{
									if (localDbPlatformVersion.Equals("DB_VERSION_6") || localDbPlatformVersion.StartsWith("06"))
									{
										status.Visible = false;
									}
									else
									{
										status.Visible = true;
									}
								}
								else
								{
									status.Visible = false;
								}

								if (status.Visible)
								{
									status.Visible = isLanguageSQL(hier, itemIds[0]);
								}
							}
							else
							{
								status.Visible = false;
							}
							status.Enabled = true;
						}
							break;

						case 1408:
						{
							// Unlike 1105/1106, this pair has no DTE, language or ORIGIN test.
							// Enabled is set only on the visible branch and otherwise keeps the
							// false default.
							if (enableDiableDebuggingForNativez9(hier, itemIds[0], "DEBUG_MODE").Equals("0"))
							{
								status.Visible = true;
								status.Enabled = true;
							}
							else
							{
								status.Visible = false;
							}
						}
							break;

						case 1410:
						{
							if (enableDiableDebuggingForNativez9(hier, itemIds[0], "DEBUG_MODE").Equals("1"))
							{
								status.Visible = true;
								status.Enabled = true;
							}
							else
							{
								status.Visible = false;
							}
						}
							break;

						case 1104:
						{
							// This case has its own empty catch. A failure here leaves Visible as
							// the language check set it and Enabled false, and still lets the
							// Informix override and the text switch run.
							try
							{
								if(VSServiceProvider.DteInst != null)
								{
									status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
								}
								else
								{
									status.Visible = false;
								}

								if (status.Visible)
								{
									bool fVisible, fEnabled;

									fVisible = fEnabled = false;

									// Schema and SpecificName are read from the node's object
									// properties. They are passed on to the debugger status
									// queries below.
									string sSchema = (string)hier.GetObjectProperty(itemIds[0], "Schema");
									string sSpecificName = (string)hier.GetObjectProperty(itemIds[0], "SpecificName");
									int iMajorVersion = 0;
									int iMinorVersion = 0;
									// The version comes from the locked connection's
									// ServerVersion. For example, a server reporting 9.7 gives
									// major 9 and minor 7.
									UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);
									// The server type picks the debugger path, and "DB2" is tested
									// first. Major 8 uses QueryStatusDebug, 9 or above uses the
									// unified debugger with the module appended to the schema, and
									// any other major leaves both flags false.
									if (localServerType.IndexOf("DB2") > -1)
									{
										if (iMajorVersion == 8)
										{
											QueryStatusDebug(connSupport,
												dbConn,
												sSchema,
												sSpecificName,
												dbConn.ConnectionString,
												out fVisible,
												out fEnabled);
										}
										else if (iMajorVersion >= 9)
										{                   
											sSchema = processSchemaModuleName(sSchema, hier, itemIds[0]);
                                            
											// The node name is passed as the procedure name. The
											// schema may now be "SCHEMA.MODULE" from
											// processSchemaModuleName.
											QueryStatusLaunchUnifiedDebugger(connSupport, dbConn, hier.GetNodeName(itemIds[0]), sSchema, sSpecificName, out fVisible, out fEnabled);
										}
									}
									else if (localServerType.IndexOf("IDS") > -1
										&& (iMajorVersion > 11 || (iMajorVersion == 11 && iMinorVersion >= 70)))
									{
										// For "IDS" servers from 11.70 up, the SIGNATURE property
										// is used as the procedure name. For example, 11.50 falls
										// through to later branches, while 11.70 and 12.10 reach
										// this call.
										QueryStatusLaunchUnifiedDebugger(connSupport,
											dbConn,
											(string)hier.GetObjectProperty(itemIds[0], "SIGNATURE"),
											sSchema,
											sSpecificName,
											out fVisible,
											out fEnabled);
									}
									else if ((localServerType.Trim().Length == 0) 
										&& (tempInvariantName.Equals("IBM.Data.Informix"))
										&& (iMajorVersion > 11 || (iMajorVersion == 11 && iMinorVersion >= 70)))
									{
										// An empty server type with the "IBM.Data.Informix"
										// invariant name follows the same 11.70 rule and uses the
										// same SIGNATURE-based call.
										QueryStatusLaunchUnifiedDebugger(connSupport,
											dbConn,
											(string)hier.GetObjectProperty(itemIds[0], "SIGNATURE"),
											sSchema,
											sSpecificName,
											out fVisible,
											out fEnabled);
									}
									else if (localServerType.IndexOf("AS") > -1
										&& ((iMajorVersion == 5 && iMinorVersion == 4)
											|| (iMajorVersion >= 6)))
									{
										// For server types containing "AS", only exactly 5.4 or
										// any major of 6 or more qualifies. For example, 5.3 is
										// hidden and 6.1 is queried.
										QueryStatusLaunchUnifiedDebugger(connSupport,
											dbConn,
											hier.GetNodeName(itemIds[0]),
											sSchema,
											sSpecificName,
											out fVisible,
											out fEnabled);
									}
									else
									{
										fVisible = false;
										fEnabled = false;
									}

									// Visibility comes straight from the debugger query.
									// Enablement also requires isModuleSupported, so a routine
									// inside a module can be shown but disabled.
									status.Visible = fVisible;
									if (fEnabled)
									{
										status.Enabled = isModuleSupported(hier, itemIds[0]);
									}
								}
							}
							catch
							{
							}
						}
							break;

						case 1136:
						{
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enfored!
							}
							else
							{
								status.Visible = false;
							}
							// Enablement ignores the language test and depends only on whether the
							// routine sits in a module.
							status.Enabled = isModuleSupported(hier, itemIds[0]);
						}
							break;

						case 1554:
						{
							if(VSServiceProvider.DteInst != null)
							{
								// Like isLanguageSQL, but OLEDB functions also count, so their
								// script command stays visible.
								status.Visible = isLanguageSQLOrOLEDB(hier, itemIds[0]); // Issue 1546 - z/OS Procedural language has to be enforced!
							}
							else
							{
								status.Visible = false;
							}
							status.Enabled = true;
						}
							break;

						case 1600:
						{
							if (VSServiceProvider.DteInst != null)
							{
								// Both tests must pass: the language is blank, SQL or SPL, and the
								// "Contains SQL" property is not "C".
								status.Visible = isLanguageSQL(hier, itemIds[0]) &&  // Issue 1546 - z/OS Procedural language has to be enfored!
									isNotWebSrvcFunction(hier, itemIds[0]);
							}
							else
							{
								status.Visible = false;
							}
							status.Enabled = true;
						}
							break;

						case 1616:
						{
							if(VSServiceProvider.DteInst != null)
							{
								status.Visible = isLanguageSQL(hier, itemIds[0]) && // Issue 1546 - z/OS Procedural language has to be enfored!
									isNotWebSrvcFunction(hier, itemIds[0]); 
							}
							else
							{
								status.Visible = false;
							}

							status.Enabled = isModuleSupported(hier, itemIds[0]);
						}
							break;

						case 1120:
						{
							// A result set's node only: its extension (ProcedureRSet) handles it.
							if (removeForInformix(localDbPlatformName, tempInvariantName, assemblyName) && hier.GetNodeId(itemIds[0]) == "ProcedureRSet")
							{
								// removeForInformix returns true only for non-Informix
								// connections, so this case needs such a connection and a node id
								// of exactly "ProcedureRSet".
								status.Visible = true;
								status.Enabled = true;
							}
							else
							{
								status.Visible = false;
								status.Enabled = false;
							}
						}
							break;

						case 2048:
						case 2304:
						{
							try
							{
								// stand alone checkbox
								VSProvider vsProvider = new VSProviderFactory().CreateProvider(invariantName);
								// The provider is created from the invariant name. If it reports
								// no create/drop support, the command is hidden and Enabled keeps
								// its false default.
								if (vsProvider.DbCreateDropDbSupport())
								{
									status.Visible = true;
									status.Supported = true;
									status.Enabled = true;
								}
								else
								{
									status.Visible = false;
								}
							}
							catch
							{
								// If creating or querying the provider throws, the command is
								// shown and enabled rather than hidden.
								status.Visible = true;
								status.Supported = true;
								status.Enabled = true;
							}
						}
							break;

						case 1542: // general node
						{
							if (VSServiceProvider.DteInst != null)
							{
								int iMajorVersion = 0;
								int iMinorVersion = 0;
								UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);
								// Requires platform "UW" (ignoring case) or a name containing
								// "DB2/", with major version 8 or 9. For example, 9.7 is shown and
								// 10.1 is hidden.
								if (string.Compare(localDbPlatformName, "UW", true) == 0 || 
									localDbPlatformName.IndexOf("DB2/") > -1)
								{
									if (iMajorVersion == 8 || iMajorVersion == 9)
									{
										status.Visible = true;
										status.Enabled = true;
									}
									else
									{
										status.Visible = false;
										status.Enabled = false;										
									}
								}
								else
								{
									status.Visible = false;
									status.Enabled = false;
								}
							}
							else
							{
								status.Visible = false;
								status.Enabled = false;
							}
						}
							break;

						case 1543: // nickname node
						{
							if (VSServiceProvider.DteInst != null)
							{
								int iMajorVersion = 0;
								int iMinorVersion = 0;
								UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);
								if (string.Compare(localDbPlatformName, "UW", true) == 0 || 
									localDbPlatformName.IndexOf("DB2/") > -1)
								{
									// Same platform test as case 1542 but with no upper bound: any
									// major version of 8 or more, such as 10.1, shows the command.
									if (iMajorVersion >= 8)
									{
										status.Visible = true;
										status.Enabled = true;
									}
									else
									{
										status.Visible = false;
										status.Enabled = false;										
									}
								}
								else
								{
									status.Visible = false;
									status.Enabled = false;
								}
							}
							else
							{
								status.Visible = false;
								status.Enabled = false;
							}
						}
							break;

						case 1377:
						{
							if (VSServiceProvider.DteInst != null)
							{
								// Also requires a non-empty "Id" property on the node. A null Id
								// makes the Equals call throw, and the outer catch then keeps the
								// hidden defaults.
								if ((string.Compare(localDbPlatformName, "UW", true) == 0 || 
									localDbPlatformName.IndexOf("DB2/") > -1) &&
									!((string)hier.GetObjectProperty(itemIds[0], "Id")).Equals(""))
								{
									status.Visible = true;
									status.Enabled = true;
								}
								else
								{
									status.Visible = false;
									status.Enabled = false;
								}
							}
							else
							{
								status.Visible = false;
								status.Enabled = false;
							}
						}
							break;

						case 1280:
						case 1317:
						{
							if (VSServiceProvider.DteInst != null)
							{
								int iMajorVersion = 0;
								int iMinorVersion = 0;
								UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);

								// DB2 9.5 and above
								if ((string.Compare(localDbPlatformName, "UW", true) == 0 || 
									localDbPlatformName.IndexOf("DB2/") > -1) &&
									(iMajorVersion > 9 || (iMajorVersion == 9 && iMinorVersion >= 5)))
								{
									// The same test as disableArrow: "UW" or "DB2/" at 9.5 or
									// later hides these commands. For example, 9.1 is shown, 9.5
									// and 10.1 are hidden, and other platforms are shown.
									status.Visible = false;
									status.Enabled = false;
								}
								else
								{
									status.Visible = true;
									status.Enabled = true;
								}
							}
							else
							{
								status.Visible = true;
								status.Enabled = true;
							}
						}
							break;

						case 1344:
						{
							if (VSServiceProvider.DteInst != null)
							{
								int iMajorVersion = 0;
								int iMinorVersion = 0;
								UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);

								// DB2 9.5 and above
								if (((string.Compare(localDbPlatformName, "UW", true) == 0 || 
									localDbPlatformName.IndexOf("DB2/") > -1) &&
										(iMajorVersion > 9 || (iMajorVersion == 9 && iMinorVersion >= 5))) ||
                                        !((string)hier.GetObjectProperty(itemIds[0], "Id")).Equals(""))
								{
									// Hidden for DB2 at 9.5 or later, or whenever the node has a
									// non-empty Id. This mirrors case 1377, which needs a
									// non-empty Id.
									status.Visible = false;
									status.Enabled = false;
								}
								else
								{
									status.Visible = true;
									status.Enabled = true;
								}
							}
							else
							{
								status.Visible = true;
								status.Enabled = true;
							}
						}
							break;

						case 2320:
							// Only disabled here; the second switch also hides it.
							status.Enabled = false;
							break;

						default:
						{
							// Set each command to be visible, inConnectionExplorer,
							// inEditor, direct==1 to make button appears on Toolbar
							// and no disabledebug
							status.Visible = true;
							status.Supported = true;
							status.Enabled = true;
						}
						break;
					}

					// Change commands that apply for Informix DB that we want to be visible / enabled depending on 
					// whether the active connection is connected to an Informix database					
					if (invariantName == "IBM.Data.Informix" && assemblyName.Trim().Equals("IfxProvider"))
                    {
                        // For the "IfxProvider" Informix assembly, every command in both groups
                        // ends up hidden, unsupported and disabled, whatever the first switch
                        // decided. The text switch still runs afterwards.
                        GetStatusIfmx(cmdId, command, textType, status, dbConn);
                    }						

					// Update the name of command
					switch(cmdId)
					{
						// This switch mostly sets the display text from a resource key through
						// CNLS.loadString. Ids not listed keep their current text, and a few cases
						// hide commands instead.
						case 6:
							status.Text = CNLS.loadString("Versions");
							break;

						case 256:
							status.Text = CNLS.loadString("cmdIBMzOSOptions");
							break;

						case 512:
							status.Text = CNLS.loadString("cmdIBMNewTable");
							break;

						case 517:
							status.Text = CNLS.loadString("cmdIBMNewTableWiz");
							break;

						case 528:
							status.Text = CNLS.loadString("cmdIBMTableShowData");
							break;

						case 530:
							status.Text = CNLS.loadString("cmdIBMTableShowScript");
							break;

						case 544:
							status.Text = CNLS.loadString("cmdIBMTableNewTrigger");
							break;

						case 549:
							status.Text = CNLS.loadString("cmdIBMTableNewIdx");
							break;

						case 560:
							status.Text = CNLS.loadString("cmdIBMTableDelete");
							break;

						case 576:
							status.Text = CNLS.loadString("cmdIBMTableOpenDefn");
							break;

						case 592:
							status.Text = CNLS.loadString("cmdIBMTableClone");
							break;

						case 608:
						case 864:
						case 1152:
						case 1632:
							status.Text = CNLS.loadString("cmdIBMTableMSWS");
							break;

						case 609:
							status.Text = CNLS.loadString("cmdIBMTableDWS");
							break;

						case 624:
						case 880:
						case 1168:
						case 1280:
						case 1648:
							status.Text = CNLS.loadString("cmdIBMTableIBMWS");
							break;

						case 640:
						case 896:
						case 1175:
							// These ids get no text. They are hidden and disabled again, matching
							// the first switch.
							status.Visible = false;
							status.Enabled = false;
							break;

						case 768:
							status.Text = CNLS.loadString("cmdIBMNewView");
							break;

						case 773:
							status.Text = CNLS.loadString("cmdIBMNewViewWiz");
							break;

						case 784:
							status.Text = CNLS.loadString("cmdIBMShowViewData");
							break;

						case 786:
							status.Text = CNLS.loadString("cmdIBMShowViewScript");
							break;

						case 800:
							status.Text = CNLS.loadString("cmdIBMViewNewTrigger");
							break;

						case 816:
							status.Text = CNLS.loadString("cmdIBMViewDelete");
							break;

						case 832:
							status.Text = CNLS.loadString("cmdIBMViewOpenDefn");
							break;

						case 848:
							status.Text = CNLS.loadString("cmdIBMViewClone");
							break;

						case 865:
							status.Text = CNLS.loadString("cmdIBMViewDWS");
							break;

						case 1024:
							status.Text = CNLS.loadString("cmdIBMNewProc");
							break;

						case 1029:
							status.Text = CNLS.loadString("cmdIBMNewProcWiz");
							break;

						case 1031:
							status.Text = CNLS.loadString("cmdIBMNewProcCLRWiz"); 
							break;

						case 1040:
							status.Text = CNLS.loadString("cmdIBMShowProcData");
							break;

						case 1042:
							status.Text = CNLS.loadString("cmdIBMShowProcScript");
							break;

						case 1072:
							status.Text = CNLS.loadString("cmdIBMProcDelete");
							break;

						case 1088:
							status.Text = CNLS.loadString("cmdIBMProcOpenDefn");
							break;

						case 1104:
							status.Text = CNLS.loadString("cmdIBMProcStartDebug");
							break;

						case 1105:
							status.Text = CNLS.loadString("cmdIBMNativeProcEnableDebugging");
							break;

						case 1106:
							status.Text = CNLS.loadString("cmdIBMNativeProcDisableDebugging");
							break;

						case 1120:
							status.Text = CNLS.loadString("cmdIBMOpenRSDefn");
							break;

						case 1136:
							status.Text = CNLS.loadString("cmdIBMProcClone");
							break;

						case 1153:
							status.Text = CNLS.loadString("cmdIBMProcDWS");
							break;

						case 1169:
							status.Text = CNLS.loadString("cmdIBMNativeProcDeploy");
							break;

						case 1170:
							status.Text = CNLS.loadString("cmdIBMNativeProcDefinePackages");
							break;

						case 1174:
							status.Text = CNLS.loadString("cmdIBMNativeProcAddVersion");
							break;

						case 1296:
							status.Text = CNLS.loadString("cmdIBMNewCLRWS");
							break;

						case 1312:
							status.Text = CNLS.loadString("cmdIBMDeleteAll");
							break;

						case 1317:
							status.Text = CNLS.loadString("EnableDbMenu");
							break;

						case 1318:
							status.Text = CNLS.loadString("cmdIBMCreateDeployDWS");
							break;

						case 1377:
							status.Text = CNLS.loadString("cmdIBMWSOpenDefn");
							break;

						case 1392:
							status.Text = CNLS.loadString("cmdIBMProcVerActivateVersion");
							break;

						case 1394:
							status.Text = CNLS.loadString("cmdIBMProcVerOpenDef");
							break;

						case 1396:
							status.Text = CNLS.loadString("cmdIBMProcVerShowScript");
							break;

						case 1398:
							status.Text = CNLS.loadString("cmdIBMProcVerRun");
							break;

						case 1400:
							status.Text = CNLS.loadString("cmdIBMProcVerStepInto");
							break;

						case 1408:
							status.Text = CNLS.loadString("cmdIBMProcVerEnableDebugging");
							break;

						case 1410:
							status.Text = CNLS.loadString("cmdIBMProcVerDisableDebugging");
							break;

						case 1412:
							status.Text = CNLS.loadString("cmdIBMProcVerDelete");
							break;

						case 1414:
							status.Text = CNLS.loadString("cmdIBMProcVerDeploy");
							break;

						case 1416:
							status.Text = CNLS.loadString("cmdIBMProcVerDefinePackages");
							break;

						case 1536:
							status.Text = CNLS.loadString("cmdIBMNewFuncDgnr");
							break;

						case 1541:
							status.Text = CNLS.loadString("cmdIBMNewFuncWiz");
							break;

						case 1542:
							status.Text = CNLS.loadString("cmdIBMNewOLEDBTBLFN");
							break;

						case 1543:
							status.Text = CNLS.loadString("cmdIBMNewWSFunc");
							break;

						case 1552:
							status.Text = CNLS.loadString("cmdIBMShowFuncData");
							break;

						case 1554:
							status.Text = CNLS.loadString("cmdIBMShowFuncScript");
							break;	

						case 1584:
							status.Text = CNLS.loadString("cmdIBMFuncDelete");
							break;

						case 1600:
							status.Text = CNLS.loadString("cmdIBMFunctionOpenDefn");
							break;

						case 1616:
							status.Text = CNLS.loadString("cmdIBMFunctionClone");
							break;

						case 1633:
							status.Text = CNLS.loadString("cmdIBMFuncDWS");
							break;

						case 1792:
                            status.Text = CNLS.loadString("cmdIBMRegisterXSR");
							break;

						case 1793:
							status.Text = CNLS.loadString("AXMS_MNU_SE");
							break;

						case 1796:
							status.Text = CNLS.loadString("cmdGenerateXMLHelperCode");
							break;

						case 1808:
                            status.Text = CNLS.loadString("cmdIBMUnRegisterXSR");
							break;

						case 1824:
							status.Text = CNLS.loadString("cmdIBMOpenXSRDefn");
							break;

						case 1840:
							status.Text = CNLS.loadString("cmdIBMViewXMLSchema");
							break;

						case 1845:
							status.Text = CNLS.loadString("cmdIBMGenSample");
							break;

						case 1846:
							status.Text = CNLS.loadString("cmdIBMCompareXMLSchemas");
							break;

						case 1847:
							status.Text = CNLS.loadString("cmdIBMGenerateWebMethod");
							break;

						case 1856:
							status.Text = CNLS.loadString("cmdIBMXSRClone");
							break;

						case 2048:
							status.Text = CNLS.loadString("cmdIBMCreateDb");
							break;

						case 2304:
							status.Text = CNLS.loadString("cmdIBMDropDb");
							break;

						case 2320:
							// Hides 2320, which the first switch had only disabled.
							status.Visible = false;
							break;

						case 2336:
							status.Text = CNLS.loadString("cmdIBMNewXQuery");
							break;

						case 2352:
							status.Text = CNLS.loadString("cmdIBMCmdConsole");
							break;

						default:
							break;
					}
				}
				catch( Exception e)
				{
				}
				finally
				{
					// A non-null dbConn means GetLockedProviderObject returned a connection, so
					// the lock is released on every path, including after an exception.
					if (dbConn != null)
					{					
						hier.Connection.UnlockProviderObject();
					}
				}
			}
			else
			{
				// Thrown for a command group not handled above. No lock is taken on this path.
				throw new SetStatusException("cmdGroup unsupported? - " + cmdId.ToString());
			}

			// The same status instance passed in is returned, after being changed in place.
			return status;
		}

		/// <summary>
		/// Appends the node's Module property to the schema when it has one. For example, "S1" with
		/// module " M1 " gives "S1.M1", and a blank module gives the trimmed schema. A failed
		/// property read is ignored.
		/// </summary>
		private string processSchemaModuleName(string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			string cmpPart = null;
			try
			{
				cmpPart = (string)hier.GetObjectProperty(itemId, "Module");
			}
			catch
			{                                        
			}

			if (cmpPart != null && cmpPart.Trim().Length > 0)
			{
				schemaName = schemaName + "." + cmpPart.Trim();
			}
			return schemaName.Trim();
		}

		/// <summary>
		/// Returns false only when the connection support reports a platform name containing
		/// "DB2/", a version of 9.7 or later, and a non-empty string Module on the node. For
		/// example, 9.7 with Module "PKG" gives false, while 9.5 always gives true. This uses
		/// DbPlatformVersion, not the server version.
		/// </summary>
		private bool isModuleSupported(DataViewHierarchyAccessor hier, int itemId)
		{
			VSConnectionSupport connSupport = hier.Connection.ConnectionSupport as VSConnectionSupport;
			string localDbPlatformName = connSupport.DbPlatformName;
			string localDbPlatformVersion = connSupport.DbPlatformVersion; 
			int majorVersion = 0;
			int minorVersion = 0;
			UIUtilities.getDBMajorMinorVersion(localDbPlatformVersion, out majorVersion, out minorVersion);

			if ((localDbPlatformName.IndexOf("DB2/") > -1))
			{                     
				if (majorVersion > 9 || (majorVersion == 9 && minorVersion>=7))
				{
					object pprop = hier.GetObjectProperty(itemId, "Module");
					if (pprop is string)
					{
						string sCmp = (string)pprop;
						if (sCmp != null && sCmp.Trim().Length > 0)
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true for "UW" (ignoring case) or a platform containing "DB2/" at version 9.5 or
		/// later. For example, 9.5 and 10.1 give true, and 9.1 gives false.
		/// </summary>
		private bool disableArrow(DbConnection dbConn, string pDbPlatformName) 
		{ 
			bool pDisableDBQuery = false;
			int iMajorVersion = 0;
			int iMinorVersion = 0;
			UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);

			// DB2 9.5 and above
			if (string.Compare(pDbPlatformName, "UW", true) == 0 || 
				pDbPlatformName.IndexOf("DB2/") > -1)
			{
				if (iMajorVersion > 9 || (iMajorVersion == 9 && iMinorVersion >= 5))
				{
					pDisableDBQuery = true;
				}
			}
			return pDisableDBQuery;
		}

        /// <summary>
        /// Returns true for "UW" or "DB2/" platforms below major 9, or at exactly 9.1. For example,
        /// 8.2 and 9.1 give true, while 9.5 or any other platform gives false.
        /// </summary>
        private bool disableworf(DbConnection dbConn, string pDbPlatformName) 
        {
            bool pDisableDB = false;
            int iMajorVersion = 0;
            int iMinorVersion = 0;
            UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out iMajorVersion, out iMinorVersion);

            // DB2 9.1
            if (string.Compare(pDbPlatformName, "UW", true) == 0 || 
                pDbPlatformName.IndexOf("DB2/") > -1)
            {
                if (iMajorVersion < 9 || (iMajorVersion == 9 && iMinorVersion == 1))
                {
                    return true;
                }
            }
            return pDisableDB;
        }

		/// <summary>
		/// Ignores every argument except status and clears all three flags. This runs before the
		/// text switch, so the text is still set.
		/// </summary>
		private void GetStatusIfmx(int cmdId, 
			Microsoft.VisualStudio.Data.OleCommand command, 
			Microsoft.VisualStudio.Data.OleCommandTextType textType, 
			Microsoft.VisualStudio.Data.OleCommandStatus status,
			System.Data.Common.DbConnection dbConn
			)
		{
			status.Visible = false;
			status.Supported = false;
			status.Enabled = false;
		}

		public void QueryStatusDebug(VSConnectionSupport connSupport,
			DbConnection connection,
			string procedureName, 
			string procedureSchema,
			string specificName, 
			out bool visible, 
			out bool enabled)
		{
			// Both outputs are cleared before the call, so they remain false if DebugLaunch leaves
			// them untouched. The existing DbConnection is wrapped in a VSConnection from the
			// provider for the connection's invariant name.
			visible = enabled = false;

			//recreate the connection against which the procedure resides
			VSProviderFactory dvsp =  new VSProviderFactory();
			VSConnection vsConnection = dvsp.CreateProvider(connSupport.InvariantName).CreateConnection(connection);

			DebugLaunch.QueryStatusDebug(vsConnection,procedureSchema,procedureName,specificName,out visible,out enabled);
		}
       
        public void QueryStatusLaunchUnifiedDebugger(VSConnectionSupport connSupport,
            DbConnection connection,
            string procedureName,
            string procedureSchema, 
            string specificName,
            out bool visible, 
            out bool enabled)
        {
            // Same wrapping as QueryStatusDebug. The query is then handed the wrapped connection's
            // procedures folder provider instead of the connection itself.
            visible = enabled = false;
            //recreate the connection against which the procedure resides
            VSProviderFactory dvsp = new VSProviderFactory();
            VSConnection vsConnection = dvsp.CreateProvider(connSupport.InvariantName).CreateConnection(connection);

            DebugLaunch.QueryStatusLaunchUnifiedDebugger(vsConnection.ProceduresFolderProvider,procedureName,procedureSchema, specificName, out visible,out enabled);
        }

        /// <summary>
        /// Determines whether this object should stay on the context menu.
        /// It is hidden if its TYPE value is "N" (Nickname).
        /// </summary>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
		private bool removeForNickName(DataViewHierarchyAccessor hier, int itemId)
        {
			// TYPE is compared after trimming, ignoring case. For example, " n " gives false,
			// while "T", an empty string or a missing property gives true. A non-string value
			// makes the cast throw into the caller's catch.
			bool fdisplay = true;

            object pType = hier.GetObjectProperty(itemId, "TYPE");

			if (pType==null)
				return fdisplay;

			string type = (string)pType;

            if ((type != null ) && (type.Length != 0) && string.Compare(type.Trim(), "N", true) == 0)
            {
				fdisplay = false;
            }

			return fdisplay;
        }

		private bool removeForNativez9(DataViewHierarchyAccessor hier, int itemId)
		{
			// Same test on ORIGIN: returns false only for "N" (trimmed, ignoring case) and true
			// otherwise, including when the property is missing.
			bool fdisplay = true;

			object pOrigin = hier.GetObjectProperty(itemId, "ORIGIN");

			if (pOrigin==null)
				return fdisplay;

			string sOrigin = (string)pOrigin;

			if ((sOrigin != null ) && (sOrigin.Length != 0) && string.Compare(sOrigin.Trim(), "N", true) == 0)
			{
				fdisplay = false;
			}

			return fdisplay;
		}

		// Even Informix 11.50 FC5 contains db2 packages PSQL & NPSQL and does not 
		// support native z9 commands, so my default condition is false.
		// Informix database supports nativez9 will rely on the connection information 
		// to make the distinction.
		// This is applicable for Trigger, IDS Version nodes and SP/UDF version nodes
		private bool removeForInformix(string pDbPlatformName, string pInvariantName, string pAssemblyName)
		{
			// Despite the variable name, this returns false for Informix connections. That covers
			// the five listed platform names (ignoring case) and the "IBM.Data.Informix" invariant
			// with assembly "IfxCommonProvider". For example, "ids/nt" gives false and "DB2/NT"
			// gives true.
			bool fIsInformix = true;
			if (string.Compare(pDbPlatformName, "IDS/UNIX64", true) == 0 || string.Compare(pDbPlatformName, "Informix", true) == 0 
				|| string.Compare(pDbPlatformName, "IDS", true) == 0 || string.Compare(pDbPlatformName, "IDS/NT", true) == 0 
				|| string.Compare(pDbPlatformName, "IDS/NT32", true) == 0
				|| (string.Compare(pInvariantName, "IBM.Data.Informix", true) == 0 && pAssemblyName.Trim().Equals("IfxCommonProvider")))
				fIsInformix = false;

				return fIsInformix;
		}

		public bool nativez9Supported(DataViewHierarchyAccessor hier, int itemId)
		{
			// Gives the opposite of removeForNativez9 for every input: true only when ORIGIN is
			// "N", and false when it is missing or anything else.
			bool fSupported = false;

			object pOrigin = hier.GetObjectProperty(itemId, "ORIGIN");

			if (pOrigin==null)
				return false;

			string sOrigin = (string)pOrigin;

			if ((sOrigin != null ) && (sOrigin.Length != 0) && string.Compare(sOrigin.Trim(), "N", true) == 0)
			{
				fSupported = true;
			}

			return fSupported;
		}


		private string enableDiableDebuggingForNativez9(DataViewHierarchyAccessor hier, int itemId, string itemName)
		{
			// Returns the named property as a string, or null if it is absent. A non-string value
			// makes the cast throw. Callers call Equals on the result, so a null also throws
			// there.
			object pOrigin = hier.GetObjectProperty(itemId, itemName);
			return (string)pOrigin;
		}

		private string GetInvariantName()
		{
			string invariantName;
			// Resolves the invariant name through the registered DataProviderManager service,
			// using the connection's provider GUID.
			Guid providerGuid = DataViewHierarchyAccessor.Connection.Provider;
			DataProviderManager manager = (DataProviderManager) VSServiceProvider.GetService(typeof(DataProviderManager).GUID);
			DataProvider provider = manager.GetDataProvider(providerGuid);
			invariantName = (string)provider.GetProperty("InvariantName");

			return invariantName;
		}

		private bool isLanguageSQL(DataViewHierarchyAccessor hier, int itemId)
		{
			// Issue 1546 - z/OS Procedural language has to be enforced!
			bool fdisplay = true;
			
			// Returns true when LANGUAGE is missing or blank, or is SQL or SPL ignoring case. For
			// example, " sql " gives true, while "C" or "JAVA" gives false.
			object pLanguage = hier.GetObjectProperty(itemId, "LANGUAGE");
			if (pLanguage==null || pLanguage.ToString().Trim().Length==0)
			return fdisplay;
			
			string sLanguage = pLanguage.ToString().Trim();

			if ((sLanguage != null ) && (sLanguage.Length != 0) && 
				!sLanguage.Trim().Equals("SQL", StringComparison.InvariantCultureIgnoreCase) && !sLanguage.Trim().Equals("SPL", StringComparison.InvariantCultureIgnoreCase))
			{
				fdisplay = false;
			}

			return fdisplay;
		}

		private bool isLanguageSQLOrOLEDB(DataViewHierarchyAccessor hier, int itemId)
		{
			// Issue 1546 - z/OS Procedural language has to be enforced!
			bool fdisplay = true;
			
			// Same as isLanguageSQL, but OLEDB is also accepted.
			object pLanguage = hier.GetObjectProperty(itemId, "LANGUAGE");
			if (pLanguage==null || pLanguage.ToString().Trim().Length==0)
				return fdisplay;
			
			string sLanguage = pLanguage.ToString().Trim();

			if ((sLanguage != null ) && (sLanguage.Length != 0) && !sLanguage.Trim().Equals("SQL",StringComparison.InvariantCultureIgnoreCase)
				&& !sLanguage.Trim().Equals("SPL", StringComparison.InvariantCultureIgnoreCase) && !sLanguage.Trim().Equals("OLEDB",StringComparison.InvariantCultureIgnoreCase))
			{
				fdisplay = false;
			}

			return fdisplay;
		}

		private bool isNotWebSrvcFunction(DataViewHierarchyAccessor hier, int itemId)
		{
			bool fdisplay = true;
			
			// Reads the "Contains SQL" property and returns false only when it is "C" (ignoring
			// case). A missing or blank value gives true.
			object pLanguage = hier.GetObjectProperty(itemId, "Contains SQL");
			if (pLanguage==null || pLanguage.ToString().Trim().Length==0)
				return fdisplay;
			
			string sLanguage = pLanguage.ToString().Trim();

			if ((sLanguage != null ) && (sLanguage.Length != 0) && sLanguage.Trim().Equals("C", StringComparison.InvariantCultureIgnoreCase))
			{
				fdisplay = false;
			}

			return fdisplay;
		}
	}
}
