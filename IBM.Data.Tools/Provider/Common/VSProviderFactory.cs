/*
 * Loads IBM extension metadata into the provider and connection managers, then builds providers,
 * connections and schema-filter text on top of them. Each public Create method validates its
 * arguments, runs InitializeExtensions, looks the provider up by invariant name and falls back to
 * VSProviderDefault when none is found. Failures are traced and wrapped in a typed exception.
 * Installed DB2 provider versions are checked against an assembly minimum, a minimum in the
 * .dll.config appSettings, and this assembly's own file version. Static helpers turn stored filter
 * settings into quoted schema and object lists and SQL LIKE clauses.
 */
using System;
using System.Xml;
using System.Data;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using System.Data.Common;
namespace IBM.Data.Tools.Provider.Common
{
    using DB2 = IBM.Data.DB2;
    /// <summary>
    /// This class is the factory that is used to create objects that are 
    /// needed for the VS provider.
    /// </summary>
    public class VSProviderFactory : ExtensionFactory
    {
        #region constructor

        public VSProviderFactory()
        {
            // Every new factory sets the VSProviderCommon trace level to Info, so tracing for that
            // component is at Info from the moment a factory exists.
            VSTrace.SetTraceLevel(VSComponent.VSProviderCommon, System.Diagnostics.TraceLevel.Info);
        }

        #endregion

        #region VSProviderFactory override
        /// <summary>
        /// This method will load all IBM Extensions into the ShellUtil Extension Manager 
        /// singleton that have registered themselves in IBMExtensions.xml.  
        /// The xml document with their metadata previously has previously been created 
        /// and passed to this method in xpathDoc.
        /// </summary>
        /// <param name="xPathDoc">The IBMExtensions.xml document</param>
        public override void LoadMetaData(XmlDocument xPathDoc)
        {
            // Phase one fills ProviderManager from the top-level VSProviders node. Any failure
            // here, including a null document, is rethrown as InitMetaDataException with the cause
            // attached, so phase two never runs.
            try
            {
                // The null case throws inside the try, so the caller receives it wrapped a second
                // time by the catch below, with this exception as the inner one.
                if (xPathDoc == null)
                {
                    VsaiDB2Trace.FncData(836, 1, "No IBM Extensions to load!");
                    throw new InitMetaDataException("No IBM Extensions to load!");
                }

                // These trace writes are gated on the SEIntegrationCommon error switch, so they
                // appear whenever error tracing is on for that component, not only at Info level.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Load meta data:xPathDoc.SelectSingleNode");
                VsaiDB2Trace.FncData(836, 2, "Load meta data:xPathDoc.SelectSingleNode");

                // The path is evaluated from the document node, so it matches a VSProviders
                // element directly under an IBMExtensions root. Phase two reads a nested
                // VSProviders element one level below this one.
                XmlNode node = xPathDoc.SelectSingleNode("IBMExtensions/VSProviders");

                //Create object that is defined in IBMExtensions.xml
                object obj = XmlObjectUtil.CreateObject(node, "IBM.Data.Tools.Extension.Common.VSProviders");

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Load meta data:XmlObjectUtil.CreateObject");
                VsaiDB2Trace.FncData(836, 3, "Load meta data:XmlObjectUtil.CreateObject");

                //cast Object to proper type
                VSProviders vsProviders = obj as VSProviders;

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Load meta data:VSProviders vsProviders = obj as VSProviders");
                VsaiDB2Trace.FncData(836, 4, "Load meta data:VSProviders vsProviders = obj as VSProviders");

                // If the created object is not a VSProviders, the cast yields null and the
                // manager's existing list is left as it was, without any error.
                if (null != vsProviders)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "vsProviders.IBMExtensionDefinition.Length : " + vsProviders.IBMExtensionDefinition.Length.ToString());
                    VsaiDB2Trace.FncData(836, 5, "vsProviders.IBMExtensionDefinition.Length : " + vsProviders.IBMExtensionDefinition.Length.ToString());

                    //put all extensions into VSProvider manager
                    ProviderManager.GetManager().ListOfExtensionsAvailable = vsProviders.IBMExtensionDefinition;
                }
            }
            catch (Exception ex)
            {
                VsaiDB2Trace.FncData(836, 6, ex.Message);
                throw new InitMetaDataException("VSProvider MetaData Load:", ex);
            }

            // Phase two deserializes the nested IBMExtensions/VSProviders/VSProviders node with
            // the same type and hands its definitions to VSConnectionManager. Provider extensions
            // and connection extensions therefore end up in separate lists.
            try
            {
                //VSProvider is a list of VSConnection extensions
                XmlNode node = xPathDoc.SelectSingleNode("IBMExtensions/VSProviders/VSProviders");

                //Create object that is defined in IBMExtensions.xml
                object obj = XmlObjectUtil.CreateObject(node, "IBM.Data.Tools.Extension.Common.VSProviders");

                //cast Object to proper type
                VSProviders vsProviders = obj as VSProviders;

                // As in phase one, a node that does not yield a VSProviders object leaves
                // VSConnectionManager's list unchanged.
                if (null != vsProviders)
                {
                    //put all extensions into VSConnection manager
                    VSConnectionManager.GetManager().ListOfExtensionsAvailable = vsProviders.IBMExtensionDefinition;
                }
            }
            catch (Exception ex)
            {
                VsaiDB2Trace.FncData(836, 7, ex.Message);
                throw new InitMetaDataException("VSConnection MetaData Load:", ex);
            }
        }

        /// <summary>
        /// This method will load all IBM Extensions into providers, connections the 
        /// ProviderManager, ConnectionManager if either list is empty or null.
        /// </summary>
        public override void InitializeMetaData()
        {
            // A null or empty ProviderManager list is taken to mean metadata has not been loaded
            // yet, so only then does the base load run. Once the list is populated, later calls
            // skip this whole block, including the version check.
            ProviderManager pManager = ProviderManager.GetManager();
            //assumption: if either of these lists is null or 0 length assume ProviderFactory.LoadIBMExtensions() was not called
            if (pManager.ListOfExtensionsAvailable == null || pManager.ListOfExtensionsAvailable.Length == 0)
            {
                // The base load is expected to fill the list that the loop on the next line reads;
                // the loop iterates whatever the base load leaves there.
                base.InitializeMetaData();
                foreach (ExtensionDefinition extDef in pManager.ListOfExtensionsAvailable)
                {
                    // Each definition's name and configured version are checked. The loop breaks
                    // at the first incompatible definition, so at most one warning box appears per
                    // load.
                    if (!IsVersionCompatible(extDef.name, extDef.version))
                    {
                        VSServiceProvider.ShowMessageBox(CNLS.loadString("INCOMPATIBLE_DB2_PROVIDER_VERSION"), CNLS.loadString("WARNING"),
                         System.Windows.Forms.MessageBoxButtons.OK,
                          System.Windows.Forms.MessageBoxIcon.Warning,
                           System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        break;
                    }
                }              
            }
        }

        /// <summary>
        /// The order matters. Provider metadata loads first, then the model-extension factory loads
        /// its metadata, and registration with MExtensionManager comes last. Every CreateProvider
        /// call runs this sequence. Provider metadata is reloaded only while its list is empty, but
        /// the model-extension steps run on every call.
        /// </summary>
        private void InitializeExtensions()
        {
            InitializeMetaData();
            IBM.Data.Tools.ModelExtension.Common.MExtensionFactory mExtensionFactory = new IBM.Data.Tools.ModelExtension.Common.MExtensionFactory();
            mExtensionFactory.InitializeMetaData();
            IBM.Data.Tools.ModelExtension.Common.MExtensionManager.GetManager().RegisterExtensions();
        }

        #endregion

        /// <summary>
        /// Get the VSProvider according to the invariant name defined
        /// the VSProviders
        /// </summary>
        /// <param name="invariantName">invariantName must be defined in IBMExtensions.xml</param>
        /// <returns>VSProvider</returns>
        public VSProvider CreateProvider(System.String invariantName)
        {
            VSProvider vsProvider = null;
            // Null and empty names are rejected before any initialization. The method name is used
            // as the exception message.
            if (null == invariantName || invariantName.Length == 0)
            {
                throw new System.ArgumentException("CreateProvider");
            }
            try
            {
                // Extensions are initialized before the lookup on every call. A provider listed in
                // IBMExtensions.xml is therefore found even if nobody called InitializeMetaData
                // first.
                InitializeExtensions();
                ProviderManager pManager = ProviderManager.GetManager();
                vsProvider = pManager.GetProvider(invariantName);

                // An unknown invariant name is not an error: the caller gets a VSProviderDefault
                // and the model dirty list is still initialized. A null return therefore cannot
                // signal that a name is unregistered.
                if (null == vsProvider)
                {
                    //return default VSProvider
                    vsProvider = new VSProviderDefault();
                }

                //Initialize the model to ensure we have the dirty lists
                VSCache.Model.createMaster().initializeMEDirtyList();

            }
            catch (System.Exception ex)
            {
                // Any failure from initialization, lookup or model setup becomes a
                // CreateProviderException. It names the invariant name and keeps the original
                // exception as the inner one.
                throw new CreateProviderException("Could not create provider:" + invariantName + " Ensure you have entered a proper entry in IBMExtensions.xml", ex);
            }
            if (null == vsProvider)
            {
                throw new CreateProviderException("Could not create provider:" + invariantName + " Ensure you have entered a proper entry in IBMExtensions.xml");
            }
            return vsProvider;
        }

        /// <summary>
        /// Returns true unless a check can show the provider is too old. Missing version data, a
        /// missing assembly, and FileLoad or BadImageFormat errors all keep the default of true.
        /// </summary>
        private bool IsVersionCompatible(string invariantName, string version)
        {
            bool isSupported = true;
            ProviderManager pManager = ProviderManager.GetManager();
            // The check continues only when the extension's assembly version is non-empty and
            // either no version is configured for it or the two strings compare equal. Any
            // mismatch between them skips the whole check and returns true.
            string assemblyVersion = ExtensionManager<VSProvider>.GetAssemblyVersionForExtension(invariantName);
            //if the assembly version is empty, or if the reg-key version (ie. the version key in the ibm.extensions.xml) is different than the assemblyversion. If so, do not check for compatibility.
            if (assemblyVersion != null && assemblyVersion != "" && (version == null || version == "" || assemblyVersion.CompareTo(version) == 0))
            {
                // The minimum assembly file version for this invariant name comes from
                // ProviderManager. Without one, nothing further is checked.
                string minAssemblyFileVersion = pManager.GetMinAssemblyFileVersion(invariantName);
                if (invariantName != null && invariantName != "" && minAssemblyFileVersion != null && minAssemblyFileVersion != "")
                {
                    try
                    {
                        string qualifiedName = ExtensionManager<VSProvider>.GetAssemblyQualifiedNameForExtension(invariantName);
                        if (qualifiedName != null && qualifiedName != "")
                        {
                            // The provider assembly is loaded by its qualified name so its
                            // AssemblyFileVersionAttribute can be read. Only the first such
                            // attribute is used.
                            System.Reflection.Assembly asm = System.Reflection.Assembly.Load(qualifiedName);
                            object[] assemblyAttributes = asm.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false);
                            if (assemblyAttributes != null && assemblyAttributes.Length > 0)
                            {
                                System.Reflection.AssemblyFileVersionAttribute attribute = assemblyAttributes[0] as System.Reflection.AssemblyFileVersionAttribute;
                                if (attribute != null)
                                {
                                    System.Version currVersion = new System.Version(attribute.Version);
                                    System.Version minVersion = new System.Version(minAssemblyFileVersion);
                                    if (currVersion < minVersion)
                                    {
                                        isSupported = false;
                                    }

                                    // If Invariant name is IBM.Data.DB2, then compare Installed Provider version with MIN Supported provider version = 'minimumSupportedProviderVersion'
                                    if (invariantName.Equals("IBM.Data.DB2"))
                                    {
                                        // For IBM.Data.DB2 the config-based comparison assigns
                                        // isSupported outright. Its result replaces the
                                        // minimum-version result computed just above.
                                        string minSupportedProviderVersion = getMinSupportedProviderVersion();
                                        isSupported = compareProviderVersionWithConfigVersion(attribute.Version, minSupportedProviderVersion);
                                    }
                                }
                            }
                        }
                    }
                    catch (System.IO.FileNotFoundException) //assembly could not be found
                    {
                    }
                    catch (System.IO.FileLoadException)
                    {
                    }
                    catch (System.BadImageFormatException)
                    {
                    } 

                }
            }
            return isSupported;
        }
        /// <summary>
        /// Compares the first three dot-separated parts of the installed version, first against a
        /// fixed floor of 10.5.4 and then against the configured minimum. A null installed version
        /// returns false. A missing or malformed configured minimum falls back to matching this
        /// assembly's own version.
        /// </summary>
        private static bool compareProviderVersionWithConfigVersion(string installedProviderVersion, string minSupportedProviderVersion)
        {
            bool isProviderSupported = false;
            
            if (installedProviderVersion != null)
            {
                // The configured value must be longer than one character after trimming. Shorter
                // values, including empty, go to the fallback branch at the end.
                if (minSupportedProviderVersion != null && minSupportedProviderVersion.Trim().Length > 1)
                {
                    string[] mSPV = minSupportedProviderVersion.Split(new char[] { '.' });
                    VSTrace.WriteLine("Minimum supported provider version in IBM.Data.Tools.Extension.Common.dll.config is: " + minSupportedProviderVersion);
                    string[] installedVersionParts = installedProviderVersion.Split(new char[] { '.' });
                    

                    // Both versions need at least three parts; any fourth or later part is
                    // ignored. Convert.ToInt32 requires each of the first three parts to be
                    // numeric.
                    if(mSPV!=null && mSPV.Length>=3 && installedVersionParts!=null && installedVersionParts.Length>=3)
                    {
                        //installedAssemblyVersion
                        int iv = Convert.ToInt32(installedVersionParts[0]);
                        int fp = Convert.ToInt32(installedVersionParts[1]);
                        int del = Convert.ToInt32(installedVersionParts[2]);

                        //versionInConfigFile
                        int ivVSATest = Convert.ToInt32(mSPV[0]);
                        int fpVSATest = Convert.ToInt32(mSPV[1]);
                        int delVSATest = Convert.ToInt32(mSPV[2]);

                        VSTrace.WriteLine("\nComparing Installed Provider version with min supported Provider version");

                        // Floor check on major, minor and build. 11.1.0 passes because 11 > 10,
                        // and 10.5.4 passes on the last clause. 10.5.3 and 10.4.9 fail, whatever
                        // the configured minimum says.
                        if (iv > 10
                         || (iv == 10 && fp > 5) || (iv == 10 && fp == 5 && del >= 4))
                        {
                            VSTrace.WriteLine("Installed Provider version is greater than V10.5.4");

                            // The same ordered comparison is made against the configured minimum.
                            // Installed 11.5.4 against configured 11.5.0 passes, because major and
                            // minor are equal and 4 >= 0. Installed 11.1.0 against 11.5.0 fails,
                            // because 1 < 5.
                            if ((iv > ivVSATest)
                             || (iv == ivVSATest && fp > fpVSATest) || (iv == ivVSATest && fp == fpVSATest && del >= delVSATest))
                            {
                                VSTrace.WriteLine("\nInstalled Provider version is supported ");
                                VSTrace.WriteLine("\nExit compareProviderVersion(.. , .. , ..)");
                                isProviderSupported = true;
                            }
                            else
                            {
                                VSTrace.WriteLine("\nProvider version is less than supported version");
                                VSTrace.WriteLine("\nExit compareProviderVersion(.. , .. , ..)");
                                isProviderSupported = false;
                            }
                        }
                        else
                        {
                            VSTrace.WriteLine("Installed Provider version must be greater than v10.5FP4");
                            VSTrace.WriteLine("\nExit compareProviderVersion(.. , .. , ..)");
                            isProviderSupported = false;
                        }

                    }
                    else
                    {
                        // Reached when either version has fewer than three dot-separated parts.
                        VSTrace.WriteLine("Minimum supported provider version is not in correct format in IBM.Data.Tools.Extension.Common.dll.config, hence installed provider version will be checked");
                        //if above condition fails, control comes here, check if DB2Driver installed version is more than or equal to VSAi version
                        isProviderSupported = compareProviderVersionWithVSAIVersion(installedProviderVersion);

                    }
                    


                }
                else
                {
                    VSTrace.WriteLine("Minimum supported provider version is null or empty in IBM.Data.Tools.Extension.Common.dll.config, hence installed provider version will be checked");
                    //if above condition fails, control comes here, check if DB2Driver installed version is more than or equal to VSAi version
                    isProviderSupported = compareProviderVersionWithVSAIVersion(installedProviderVersion);
                }

               
               
            }

            return isProviderSupported;
        }

        private static bool compareProviderVersionWithVSAIVersion(string installedProviderVersion)
        {
            bool isProviderSupported = false;

            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            object[] assemblyAttributes = asm.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false);
            if (assemblyAttributes != null && assemblyAttributes.Length > 0)
            {
                System.Reflection.AssemblyFileVersionAttribute attribute = assemblyAttributes[0] as System.Reflection.AssemblyFileVersionAttribute;
                if (attribute != null)
                {
                    if (installedProviderVersion != null)
                    {
                        // Cutting at the last dot drops only the final part, so a three-part
                        // version keeps just two: 11.5.8 becomes 11.5.
                        installedProviderVersion = installedProviderVersion.Substring(0, installedProviderVersion.LastIndexOf("."));
                    }


                    string strVersion = attribute.Version;
                    if (strVersion != null)
                    {
                        strVersion = strVersion.Substring(0, strVersion.LastIndexOf("."));
                    }

                    // The comparison is an exact, case-sensitive string match of the shortened
                    // versions, not a numeric one. 11.5.8 and 11.05.8 therefore do not match.
                    if (installedProviderVersion.Equals(strVersion))
                    {
                        isProviderSupported = true;
                    }

                }
            }

            return isProviderSupported;
            
        }

        /// <summary>
        /// Get minimum supported location from IBM.Data.Tools.Extension.Common.dll.config
        /// </summary>
        /// <returns></returns>

        private static string getMinSupportedProviderVersion()
        {
            // Reads the minimumSupportedProviderVersion appSetting from the configuration that
            // OpenExeConfiguration opens for this assembly's path, which is that path with .config
            // appended. A missing entry returns empty. Any exception is traced and also returns
            // empty, which the caller handles through its fallback branch.
            string minSupportedProviderVersion = string.Empty;
            try
            {
                VSTrace.WriteLine("\nEntry getMinSupportedProviderVersion()");

                minSupportedProviderVersion = string.Empty;

                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();

                 if (asm != null && asm.Location != null)
                {
                    VSTrace.WriteLine("current assembly location: " + asm.Location);
                    // Open App.Config of executable
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(asm.Location);

                    // Get the AppSettings section.
                    System.Configuration.AppSettingsSection appSettingsSection = (System.Configuration.AppSettingsSection)config.GetSection("appSettings");

                    // Get value of AppSettings
                    if (appSettingsSection.Settings["minimumSupportedProviderVersion"] != null)
                    {
                        minSupportedProviderVersion = appSettingsSection.Settings["minimumSupportedProviderVersion"].Value;
                    }
                    else
                    {
                        VSTrace.WriteLine("Entry for minimumSupportedProviderVersion Or IBM.Data.Tools.Extension.Common.dll.config file does not exist");
                    }
                }
                 VSTrace.WriteLine("Provider version from IBM.Data.Tools.Extension.Common.dll.config : " + minSupportedProviderVersion);
                VSTrace.WriteLine("\nExit getMinSupportedProviderVersion()\n");

              
            }
            catch (Exception ex)
            {
                // Exceptions from opening or reading the configuration end here, so this method
                // never throws to its caller.
                VSTrace.WriteLine(ex.Message); 
            }
            return minSupportedProviderVersion;
        }


        /// <summary>
        /// Runs the same sequence as CreateProvider, with three differences. It first reinitializes
        /// tracing, it calls VSCache.Model.InitializeModelTestMode before the dirty list is set up,
        /// and it writes trace records on failure.
        /// </summary>
        public VSProvider CreateProviderTestMode(System.String invariantName)
        {
            VSTrace.InitializeTrace();
            VSTrace.SetTraceLevel(VSComponent.VSProviderCommon, System.Diagnostics.TraceLevel.Info);

            VSProvider vsProvider = null;
            if (null == invariantName || invariantName.Length == 0)
            {
                throw new System.ArgumentException("CreateProvider");
            }
            try
            {
                InitializeExtensions();
                
                if (null != invariantName && invariantName.Length != 0)
                {
                    vsProvider = ProviderManager.GetManager().GetProvider(invariantName);
                }


                if (null == vsProvider)
                {
                    //return default VSProvider
                    vsProvider = new VSProviderDefault();
                }

                // Test-mode model initialization runs before
                // createMaster().initializeMEDirtyList().
                VSCache.Model.InitializeModelTestMode();

                //Initialize the model to ensure we have the dirty lists
                VSCache.Model.createMaster().initializeMEDirtyList();
                
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(835, 1, ex.Message);
                throw new CreateProviderException("Could not create provider:" + invariantName + " Ensure you have entered a proper entry in IBMExtensions.xml", ex);
            }
            if (null == vsProvider)
            {
                VsaiDB2Trace.FncData(835, 2, "Could not create provider:" + invariantName + " Ensure you have entered a proper entry in IBMExtensions.xml");
                throw new CreateProviderException("Could not create provider:" + invariantName + " Ensure you have entered a proper entry in IBMExtensions.xml");
            }
            return vsProvider;
        }

        /// <summary>
        /// Asks the registered provider to describe the command's result columns. It then rebuilds
        /// that description as a new DataSet holding one empty, unnamed DataTable whose columns
        /// carry the reported names and mapped CLR types.
        /// </summary>
        public System.Data.DataSet DeriveResultSets(string invariantName, System.Data.Common.DbCommand dbCommand)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(835);
            // The command must have a connection and command text. The text is traced at error
            // level before the provider is called.
            if (null == invariantName || invariantName.Length == 0 || dbCommand == null || dbCommand.Connection == null || dbCommand.CommandText == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: DeriveResultSets");
                VsaiDB2Trace.FncData(835, 1, "DeriveResultSets");
                throw new System.ArgumentException("DeriveResultSets");
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, dbCommand.CommandText);
            System.Data.DataSet ds = null;
            try
            {
                // Unlike CreateProvider, this lookup neither initializes extensions nor falls back
                // to VSProviderDefault. If no provider is registered, ds stays null, the Tables
                // access below throws, and the outer catch wraps that in VSProviderException.
                VSProvider vsProvider = ProviderManager.GetManager().GetProvider(invariantName);

                if (null != vsProvider)
                {
                    ds = vsProvider.DeriveResultSets(dbCommand);
                }

                System.Data.DataTable dt = new System.Data.DataTable("");
                DataColumnCollection dcs = dt.Columns;
                string myColName;
                string myColValue;
                System.Type myType;


                // Only the first table is read. Each of its rows is expected to carry ColumnName
                // and DataType values, as in a schema table.
                if (ds.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow drow in ds.Tables[0].Rows)
                    {
                        // Errors are handled per row. A missing column, or a repeated ColumnName
                        // that makes DataColumnCollection.Add throw DuplicateNameException, is
                        // traced and skipped; the other columns are still added.
                        try
                        {
                            myColName = drow["ColumnName"].ToString();
                            myColValue = drow["DataType"].ToString();

                            myType = typeof(System.String);


                            // Type names are matched case-sensitively, with or without the System
                            // prefix; lowercase aliases are accepted only for string, double and
                            // float. System.Int64 gives an Int64 column and float gives Single. An
                            // unlisted name such as Guid falls to the default and becomes String.
                            switch (myColValue)
                            {
                                case "Int32":
                                case "System.Int32":
                                    myType = typeof(System.Int32);
                                    break;
                                case "Int64":
                                case "System.Int64":
                                    myType = typeof(System.Int64);
                                    break;
                                case "Int16":
                                case "System.Int16":
                                    myType = typeof(System.Int16);
                                    break;
                                case "Decimal":
                                case "System.Decimal":
                                    myType = typeof(System.Decimal);
                                    break;
                                case "Byte[]":
                                case "System.Byte[]":
                                    myType = typeof(System.Byte[]);
                                    break;
                                case "string":
                                case "String":
                                case "System.string":
                                case "System.String":
                                    myType = typeof(System.String);
                                    break;
                                case "DateTime":
                                case "System.DateTime":
                                    myType = typeof(System.DateTime);
                                    break;
                                case "TimeSpan":
                                case "System.TimeSpan":
                                    myType = typeof(System.TimeSpan);
                                    break;
                                case "Single":
                                case "System.Single":
                                    myType = typeof(System.Single);
                                    break;
                                case "Double":
                                case "double":
                                case "System.Double":
                                case "System.double":
                                    myType = typeof(System.Double);
                                    break;
                                case "Boolean":
                                case "System.Boolean":
                                    myType = typeof(System.Boolean);
                                    break;
                                case "DateTimeOffset":
                                case "System.DateTimeOffset":
                                    myType = typeof(System.DateTimeOffset);
                                    break;
                                case "float":
                                case "System.float":
                                    myType = typeof(System.Single);
                                    break;
                                default:
                                    myType = typeof(System.String);
                                    break;

                            }

                            //Now add the DataColumns one.by.one
                            dcs.Add(new System.Data.DataColumn(myColName, myType));
                        }
                        catch (System.Exception e)
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ServerExplorer).TraceInfo, "Could not DeriveResultSet" + e.Message);
                            VsaiDB2Trace.FncData(835, 2, "Could not DeriveResultSet" + e.Message);
                        }
                    }
                }
                // The provider's DataSet is replaced, so the caller only ever sees the rebuilt
                // table. If the first table had no rows, or there was no table, that table has no
                // columns.
                ds = new DataSet();
                ds.Tables.Add(dt);

            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "DeriveResultSets failed:" + e.Message);
                VsaiDB2Trace.FncData(835, 3, e.StackTrace);
                throw new VSProviderException("DeriveResultSets failed:", e);
            }

            if (null == ds)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2VSProvider).TraceError, "DeriveResultSets returned null");
                VsaiDB2Trace.FncData(835, 4, "DeriveResultSets returned null");
                throw new VSProviderException("DeriveResultSets returned null");
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return ds;
        }

        /// <summary>
        /// This method will create a VSConnection based on inputting a DataConn object 
        /// that has both invariantName and the ConnectionString properties set
        /// </summary>
        /// <param name="dataConn">DataConn object has both invariantName and ConnectionString properties set</param>
        /// <returns>VSConnection</returns>
        public VSConnection CreateConnection(DataConn dataConn)
        {
            // Resolves the provider through CreateProvider, so extensions are initialized and an
            // unknown name yields the default provider. It then lets the provider build the
            // VSConnection from the whole DataConn.
            VSConnection vsConnection = null;

            if (null == dataConn)
            {
                VsaiDB2Trace.FncData(834, 1, "CreateConnection(DataConn dataConn)");
                throw new System.ArgumentException("CreateConnection(DataConn dataConn)");
            }
            try
            {
                //Get VSProvider from ProviderManager by using dataConn.InvariantName
                VSProvider vsProvider = CreateProvider(dataConn.InvariantName);

                vsConnection = vsProvider.CreateConnection(dataConn);
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(834, 2, ex.Message);
                // Every failure, including CreateProviderException and a null InvariantName
                // rejected by CreateProvider, is rewrapped as VSConnectionException with the cause
                // as the inner exception.
                throw new VSConnectionException("Could not get VSConnection from xml", ex);
            }

            if (null == vsConnection)
            {
                VsaiDB2Trace.FncData(834, 3, "Could not get VSConnection from xml");
                throw new VSConnectionException("Could not get VSConnection from xml");
            }
            return vsConnection;
        }

        /// <summary>
        /// This method will create a VSConnection based on inputting a conXml string 
        /// which deserializes into a proper IBM.Data.Tools.BravoZa.DataConn object.
        /// </summary>
        /// <param name="connXml">
        /// connXml must deserialize into a IBM.Data.Tools.BravoZa.DataConn object.
        /// </param>
        /// <returns>VSConnection</returns>
        public VSConnection CreateConnection(string connXml)
        {
            // Parses the XML and deserializes its DATACONNECTION root into a DataConn. It fills in
            // the DB2 invariant name when none is given, requires a non-empty connection string,
            // and delegates to CreateConnection(string, string).
            VSConnection vsConnection = null;

            if (null == connXml || connXml.Length == 0)
            {
                VsaiDB2Trace.FncData(834, 4, "CreateConnection(string connXml)");
                throw new System.ArgumentException("CreateConnection(string connXml)");
            }
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // LoadXml throws XmlException on malformed text. Like every exception in this
                // block, it is caught and rethrown as VSConnectionException.
                doc.LoadXml(connXml);

                // Evaluated from the document node, a bare element name matches only a root
                // element named DATACONNECTION.
                XmlNode dynamicProviderNode = doc.SelectSingleNode("DATACONNECTION");
                object obj = XmlObjectUtil.CreateObject(dynamicProviderNode, "IBM.Data.Tools.BravoZa.DataConn");
                IBM.Data.Tools.BravoZa.DataConn _dataConn = obj as DataConn;

                if (null == _dataConn)
                {
                    throw new VSConnectionException("Could not get VSConnection from xml");
                }
                else if (_dataConn.InvariantName == null || _dataConn.InvariantName.Length == 0)
                {
                    // A missing invariant name defaults to DMVSCommon.InvariantName_DB2, set on
                    // the deserialized object before it is used below.
                    _dataConn.InvariantName = DMVSCommon.InvariantName_DB2;
                }
                
                // The returned provider is not kept. This call validates the name and initializes
                // extensions before the connection string is checked; CreateConnection(string,
                // string) resolves the provider again.
                CreateProvider(_dataConn.InvariantName);

                if (_dataConn.ConnString == null || _dataConn.ConnString.Length == 0)
                {
                    throw new VSConnectionException("ConnString is null");
                }

                vsConnection = CreateConnection(_dataConn.ConnString, _dataConn.InvariantName);
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(834, 5, ex.Message);
                // Exceptions already thrown above as VSConnectionException are wrapped a second
                // time, so the specific message ends up in the inner exception.
                throw new VSConnectionException("Could not get VSConnection from xml", ex);
                
            }

            if (null == vsConnection)
            {
                VsaiDB2Trace.FncData(834, 6, "Could not get VSConnection from connStr");
                throw new VSConnectionException("Could not get VSConnection from xml");
            }
            return vsConnection;
        }

        /// <summary>
        /// This method will create a VSConnection by using the ConnectionString 
        /// and invariantName values within a DataConn IBMObject
        /// </summary>
        /// <param name="connStr">connStr is a valid connectionstring for the VSProvider.</param>
        /// <param name="invariantName">
        /// invariantName must be a valid name for a VSProvider as defined
        /// on IBMExtensions.xml
        /// </param>
        /// <returns>VSConnection</returns>
        public VSConnection CreateConnection(string connStr, string invariantName)
        {
            // Builds the connection in steps: resolve the provider, ask it for a new DbConnection,
            // assign the connection string, then wrap that DbConnection in the provider's
            // VSConnection.
            VSConnection vsConnection = null;
            if (null == connStr || connStr.Length == 0 || null == invariantName || invariantName.Length == 0)
            {
                VsaiDB2Trace.FncData(834, 7, "Could not get VSConnection from connStr");
                throw new System.ArgumentException("Could not get VSConnection from connStr");
            }
            try
            {
                VSProvider vsProvider = CreateProvider(invariantName);
                DbConnection newConn = vsProvider.CreateDbConnection();
                // If the provider returns no DbConnection, vsConnection stays null and the check
                // after the catch throws VSConnectionException.
                if (null != newConn)
                {
                    // Assigning ConnectionString does not open the connection.
                    newConn.ConnectionString = connStr;

                    vsConnection = vsProvider.CreateConnection(newConn);
                }
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(834, 8, ex.Message);
                throw new VSConnectionException("Could not get VSConnection from connStr", ex);
            }
            if (null == vsConnection)
            {
                VsaiDB2Trace.FncData(834, 9, "Could not get VSConnection from connStr");
                throw new VSConnectionException("Could not get VSConnection from connStr");
            }
            return vsConnection;
        }

        /// <summary>
        /// Provide backward compatibilty until no longer needed
        /// </summary>
        /// <param name="connStr">
        /// connStr is a valid connectionstring for the VSProvider.
        /// </param>
        /// <param name="invariantName">
        /// invariantName must be a valid name for a VSProvider as defined.
        /// on IBMExtensions.xml
        /// </param>
        /// <returns></returns>
        [Obsolete("Use CreateConnection(string, string)")]
        public VSConnection CreateConnectionFromConnStr(string connStr, string invariantName)
        {
            // Follows CreateConnection(string, string) step for step. It differs only in the trace
            // identifiers and exception message written for empty arguments.
            VSConnection vsConnection = null;
            if (null == connStr || connStr.Length == 0 || null == invariantName || invariantName.Length == 0)
            {
                VsaiDB2Trace.FncData(833, 1, "CreateConnectionFromConnStr");
                throw new System.ArgumentException("CreateConnectionFromConnStr");
            }
            try
            {
                VSProvider vsProvider = CreateProvider(invariantName);
                DbConnection newConn = vsProvider.CreateDbConnection();
                if (null != newConn)
                {
                    newConn.ConnectionString = connStr;

                    vsConnection = vsProvider.CreateConnection(newConn);
                }
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(833, 2, ex.Message);
                throw new VSConnectionException("Could not get VSConnection from connStr", ex);
            }
            if (null == vsConnection)
            {
                VsaiDB2Trace.FncData(833, 3, "Could not get VSConnection from connStr");
                throw new VSConnectionException("Could not get VSConnection from connStr");
            }
            return vsConnection;
        }

        /// <summary>
        /// Get the serialized version of the connection from the cache
        /// then create the VSConnection from regenerated the connection
        /// string
        /// </summary>
        /// <param name="connGuid">connGuid must be a valid GUID</param>
        /// <param name="invariantName">
        /// invariantName must be a valid name for a VSProvider as defined
        /// on IBMExtensions.xml
        /// </param>
        /// <returns></returns>
        public VSConnection CreateConnectionFromConnGuid(string connGuid, string invariantName)
        {
            // Same flow as CreateConnection(string, string), except that the connection string is
            // fetched from the cached model by connection GUID instead of being passed in.
            VSConnection vsConnection = null;
            if (null == connGuid || connGuid.Length == 0 || null == invariantName || invariantName.Length == 0)
            {
                VsaiDB2Trace.FncData(832, 1, "CreateConnectionFromConnGuid");
                throw new System.ArgumentException("CreateConnectionFromConnGuid");
            }
            try
            {
                VSProvider vsProvider = CreateProvider(invariantName);
                System.Data.Common.DbConnection newConn = vsProvider.CreateDbConnection();
                if (null != newConn)
                {
                    // The cached lookup happens only after the provider has produced a
                    // DbConnection. An empty or missing string throws here, and the catch below
                    // wraps that exception again.
                    string connStr = VSCache.Model.createMaster().GetVSConnStr(connGuid);
                    if (null == connStr || connStr.Length == 0)
                    {
                        VsaiDB2Trace.FncData(832, 2, "Could not GetVSConnStr from connGuid");
                        throw new VSConnectionException("Could not GetVSConnStr from connGuid");
                    }
                    newConn.ConnectionString = connStr;
                    vsConnection = vsProvider.CreateConnection(newConn);
                }
            }
            catch (System.Exception ex)
            {
                VsaiDB2Trace.FncData(832, 3, ex.Message);
                throw new VSConnectionException("Could not get VSConnection from connStr", ex);
            }
            if (null == vsConnection)
            {
                VsaiDB2Trace.FncData(832, 4, "Could not get VSConnection from connStr");
                throw new VSConnectionException("Could not get VSConnection from connStr");
            }
            return vsConnection;
        }

        /// <summary>
        /// Builds filter settings from the filter string stored in the cached model under this
        /// connection string. Every exception inside the try is swallowed, so callers get the
        /// struct from GetNew filled only as far as the work got. Initialized is set to true and
        /// Version to 1.1 only when the stored string parsed to a FilterInfo.
        /// </summary>
        public static DB2.InternalStruct6 InternalOperation26(string ConnectionString)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(863);

            DB2.InternalStruct6 filterSettings = DB2.InternalStruct6.GetNew();
            try
            {
                VSCache.Model model = VSCache.Model.createMaster();
                string filterStr = model.GetVSFilterInfoStr(ConnectionString);
                // A connection with no stored filter string returns the untouched struct from
                // GetNew.
                if (null != filterStr && filterStr.Length != 0)
                {
                    FilterInfo finfo = VSProviderUtil.GetVSFilterInfoFromStr(filterStr);

                    if (null != finfo)
                    {

                        // The schema filter merges the connection string's own schema list with
                        // the stored schemas; see getSchemaFilter.
                        string schemafilter = getSchemaFilter(ConnectionString, finfo);

                        filterSettings.SchemaFilter = schemafilter;
                        // The database name is quoted as it is. The object filters below first get
                        // a trailing % when they contain none and are then quoted, so EMP becomes
                        // 'EMP%' and E%P becomes 'E%P'.
                        filterSettings.DbNameFilter = getQuotedString(finfo.DbNameFilter);
                        filterSettings.ExcludeSystemSchemas = finfo.ExcludeSystemSchemas;
                        filterSettings.TableTypesFilter = finfo.TableTypesFilter;

                        // An empty or whitespace-only table types filter is replaced by a fixed
                        // default list.
                        if (filterSettings.TableTypesFilter == null || filterSettings.TableTypesFilter.ToString().Trim().Length == 0)
                        {
                            filterSettings.TableTypesFilter = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
                        }

                        filterSettings.TablesFilter = getQuotedString(formatObjectFilter(finfo.TablesFilter));
                        filterSettings.ViewsFilter = getQuotedString(formatObjectFilter(finfo.ViewsFilter));
                        filterSettings.ProceduresFilter = getQuotedString(formatObjectFilter(finfo.ProceduresFilter));
                        filterSettings.FunctionsFilter = getQuotedString(formatObjectFilter(finfo.FunctionsFilter));

                        filterSettings.Initialized = true;
                        filterSettings.Version = "1.1";

                        VsaiDB2Trace.pdFncData5(Convert.ToUInt32(863),
                               Convert.ToUInt32(1),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Schema filter " + filterSettings.SchemaFilter),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                "Exclude system schemas " + Convert.ToString(filterSettings.ExcludeSystemSchemas.ToString()),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Table types filter " + filterSettings.TableTypesFilter),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Tables filter " + filterSettings.TablesFilter),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Views filter " + filterSettings.ViewsFilter));

                        VsaiDB2Trace.pdFncData2(Convert.ToUInt32(863),
                               Convert.ToUInt32(1),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Procedures filter " + filterSettings.ProceduresFilter),
                                VsaiDB2Trace.PD_TYPE_STRING,
                                0,
                                Convert.ToString("Functions filter " + filterSettings.FunctionsFilter));
                    }
                }
            }
            catch
            {

            }

            return filterSettings;
        }

        /// <summary>
        /// Builds one comma-separated schema list from two sources. The schema list of a
        /// DB2Connection built from the connection string is added unquoted, after double quotes
        /// are removed. The stored filter's schemas are each wrapped in single quotes, except
        /// *USRLIBL and *ALL. Keyword list A,B and stored filter S1 S2 give A,B,'S1','S2'. On any
        /// exception, whatever was built so far is returned.
        /// </summary>
        public static string getSchemaFilter(string ConnectionString, FilterInfo finfo)
        {
            string schemafilter = "";
            try
            {
                DB2.DB2Connection myConn = new DB2.DB2Connection(ConnectionString);
                // The connection is only constructed to read _kwSchemaList from its settings; it
                // is not opened here.
                string kwSchemaFilter = myConn._connSettings._kwSchemaList;
                if (null != kwSchemaFilter && kwSchemaFilter.Trim().Length > 0)
                {
                    kwSchemaFilter = kwSchemaFilter.Replace("\"", "");
                    schemafilter = schemafilter + kwSchemaFilter + ",";

                }
                if (finfo.SchemaFilter != null && finfo.SchemaFilter.Length > 0)
                {
                    string[] schemas;
                    string tmpsplitFilter = finfo.SchemaFilter;
                    // Double and single quotes are both stripped from the stored filter, so the
                    // quoting applied below is not doubled.
                    tmpsplitFilter = tmpsplitFilter.Replace("\"", "");

                    tmpsplitFilter = tmpsplitFilter.Replace("'", "");

                    // The separator is chosen from the unmodified filter: any comma means
                    // comma-separated, otherwise spaces separate the names. Empty entries are
                    // dropped either way, so S1,,S2 yields two names.
                    if (finfo.SchemaFilter.Contains(","))
                    {
                        char[] splitPattern = { ',' };
                        schemas = tmpsplitFilter.Split(splitPattern, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        char[] splitPattern = { ' ' };
                        schemas = tmpsplitFilter.Split(splitPattern, StringSplitOptions.RemoveEmptyEntries);
                    }

                    for (int odx = 0; odx < schemas.Length; odx++)
                    {
                        // If condition added : In case of iSeries, do not quote *USRLIBL and *ALL
                        if (schemas[odx].Equals("*USRLIBL") || schemas[odx].Equals("*ALL"))
                        {
                            schemafilter = schemafilter + schemas[odx].Trim() + ",";
                        }
                        else
                        {
                            // Names are trimmed before quoting. This matters for comma lists such
                            // as A, B, where the second entry starts with a space.
                            schemafilter = schemafilter + "'" + schemas[odx].Trim() + "'" + ",";
                        }
                    }

                }

                // Every appended item ends with a comma, so removing the last character drops
                // exactly that trailing separator.
                if ((schemafilter.Trim().Length > 0))
                {
                    schemafilter = schemafilter.Substring(0, schemafilter.Length - 1);
                }

            }
            catch (Exception)
            {
            }
            return schemafilter.Trim();
        }

        /// <summary>
        /// Runs the SYSIBM.SQLTABLES procedure with *USRLIBL and GETSCHEMAS=1 and joins the
        /// returned TABLE_SCHEM values with single spaces; rows LIB1 and LIB2 give LIB1 LIB2. A
        /// closed connection is opened and left open afterwards. A null connection or any failure
        /// returns the names gathered so far, possibly empty.
        /// </summary>
        public static string processUSERLIBLSchemaFilter(DB2.DB2Connection conn)
        {
            string username = "";

            System.Data.DataTable dtableOut = new DataTable();
            try
            {
                if (null != conn)
                {
                    DB2.DB2Command command1 = conn.CreateCommand();
                    command1.CommandText = "call sysibm.sqltables('','*USRLIBL','','','GETSCHEMAS=1;DATATYPE=''JDBC''')";
                    command1.CommandType = CommandType.Text;
                    command1.Connection = conn;

                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    DB2.DB2DataReader reader = command1.ExecuteReader();
                    if (null == reader)
                    {
                        throw new VSCommandException("GetDataTable returned null DbReader");
                    }
                    // DataTable.Load consumes the whole reader, so all returned rows are available
                    // for the loop below.
                    dtableOut.Load(reader);

                    if (null != dtableOut)
                    {
                        for (int idx = 0; idx < dtableOut.Rows.Count; idx++)
                        {
                            if (dtableOut.Rows[idx]["TABLE_SCHEM"] != DBNull.Value)
                            {
                                if (idx == 0)
                                {
                                    username = username + dtableOut.Rows[idx]["TABLE_SCHEM"]; // Do not put Space for first instance
                                }
                                else
                                {
                                    username = username + " " + dtableOut.Rows[idx]["TABLE_SCHEM"];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return username;
        }
        /// <summary>
        /// Appends a parenthesized OR list of RTRIM(column) LIKE 'name%' terms to myFilter. The
        /// list starts with where when myFilter is empty and with and otherwise, and a SYS% term is
        /// added unless system schemas are excluded. On an iSeries connection, a *USRLIBL entry
        /// expands to the libraries returned by processUSERLIBLSchemaFilter. Null or empty schemas
        /// return an empty string, discarding myFilter.
        /// </summary>
        public static string addMultipleSchFiltering(string schemaFilterColumnName, string myFilter, string[] schemas, bool iseriesConn, bool excludeSystemSchemas, DbConnection conn)
        {
            if (schemas == null || schemas.Length == 0)
                return "";

            if (schemas.Length == 1)
            {
                string myQusersSchemas = "";
                // A lone *USRLIBL becomes one LIKE term per library. An empty library list splits
                // into a single empty entry and gives like '%', which matches every schema.
                if (iseriesConn && schemas[0] == "*USRLIBL")
                {
                    myQusersSchemas = "";
                    myQusersSchemas = processUSERLIBLSchemaFilter(conn as DB2.DB2Connection);


                    char[] splitPattern1 = { ' ' };
                    string[] splitFilter1 = null;
                    splitFilter1 = myQusersSchemas.Split(splitPattern1);

                    String whereOrAnd = " where (";
                    if (myFilter != null && myFilter.Length != 0)
                        whereOrAnd = " and (";

                    myFilter = myFilter + whereOrAnd;

                    for (int idx = 0; idx < splitFilter1.Length; idx++)
                    {
                        if (idx != 0)
                        {
                            myFilter = myFilter + " or ";
                        }
                        myFilter = myFilter + " RTRIM(" + schemaFilterColumnName + ") like '" + escapeSqlLiteral(splitFilter1[idx]) + "%'";
                    }
                    if (!excludeSystemSchemas && (null != myFilter && myFilter.Length != 0))
                    {
                        myFilter = myFilter + " or  RTRIM(" + schemaFilterColumnName + ") like 'SYS%'";
                    }

                    myFilter = myFilter + ")";
                }
                else
                {
                    // A single ordinary name C column ABC with empty myFilter gives where (
                    // RTRIM(C) like 'ABC%' or RTRIM(C) like 'SYS%') when system schemas are
                    // included.
                    String whereOrAnd = " where (";
                    if (myFilter != null && myFilter.Length != 0)
                        whereOrAnd = " and (";

                    myFilter = myFilter + whereOrAnd;

                    myFilter = myFilter + " RTRIM(" + schemaFilterColumnName + ") like '" + escapeSqlLiteral(schemas[0].Trim()) + "%'";

                    if (!excludeSystemSchemas)
                    {
                        myFilter = myFilter + " or RTRIM(" + schemaFilterColumnName + ") like 'SYS%'";
                    }
                    myFilter = myFilter + ")";
                }
            }
            else
            {
                // Several names share one parenthesized group joined by or. For A and B after an
                // existing filter F, with system schemas excluded, the result is F and ( RTRIM(C)
                // like 'A%' or  RTRIM(C) like 'B%').
                String whereOrAnd = " where (";
                if (myFilter != null && myFilter.Length != 0)
                    whereOrAnd = " and (";

                myFilter = myFilter + whereOrAnd;
                for (int idx = 0; idx < schemas.Length; idx++)
                {
                    // The *USRLIBL test is exact and case-sensitive and applies only to iSeries
                    // connections. Anywhere else, the entry is treated as an ordinary prefix.
                    if (iseriesConn && schemas[idx] == "*USRLIBL")
                    {
                        string myQusersSchemas1 = "";
                        myQusersSchemas1 = processUSERLIBLSchemaFilter(conn as DB2.DB2Connection);


                        char[] splitPattern3 = { ' ' };
                        string[] splitfilter3 = null;
                        splitfilter3 = myQusersSchemas1.Split(splitPattern3);

                        if (idx != 0)
                        {
                            myFilter = myFilter + " or ";
                        }
                        for (int index = 0; index < splitfilter3.Length; index++)
                        {
                            if (index != 0)
                            {
                                myFilter = myFilter + " or ";
                            }
                            myFilter = myFilter + " RTRIM(" + schemaFilterColumnName + ") like '" + escapeSqlLiteral(splitfilter3[index]) + "%'";
                        }
                    }
                    else
                    {
                        if (idx != 0)
                        {
                            myFilter = myFilter + " or ";
                        }
                        // Schema names pass through escapeSqlLiteral so an embedded quote is
                        // doubled inside the literal. The column name is inserted unchanged.
                        myFilter = myFilter + " RTRIM(" + schemaFilterColumnName + ") like '" + escapeSqlLiteral(schemas[idx].Trim()) + "%'";
                    }
                }

                if (!excludeSystemSchemas)
                {
                    myFilter = myFilter + " or RTRIM(" + schemaFilterColumnName + ") like 'SYS%'";
                }
                myFilter = myFilter + ")";
            }

            return myFilter;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal: O'NEIL
        /// becomes O''NEIL. Null is returned as null.
        /// </summary>
        private static string escapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a name into a prefix pattern by appending % only when the filter contains no % of
        /// its own. Null and empty values are returned unchanged, so no filter stays no filter.
        /// </summary>
        private static string formatObjectFilter(string objFilter)
        {

            //append a % only if a filter exists;

            if (!string.IsNullOrEmpty(objFilter))
            {
                if (!objFilter.Contains("%"))
                {
                    objFilter = objFilter + "%";
                }
            }

            return objFilter;

        }

        /// <summary>
        /// Returns true when the connection is null, treating an absent connection as supporting
        /// the feature. Otherwise the server is asked through ServerSupports about the mapped
        /// feature; an unrecognized name is passed as DB2ServerFeatures.None.
        /// </summary>
        public static bool isZOSFeatureSupported(DB2.DB2Connection conn, string feature)
        {
            bool isSupported = false;

            DB2.DB2ServerFeatures zOSFeature = getMappedFeature(feature);

            if ((conn == null) || (conn.ServerSupports(zOSFeature)))
            {
                isSupported = true;
            }

            return isSupported;
        }

        /// <summary>
        /// Same logic as isZOSFeatureSupported; both rely on getMappedFeature for the name lookup.
        /// </summary>
        public static bool isISeriesFeatureSupported(DB2.DB2Connection conn, string feature)
        {

            bool isSupported = false;
            DB2.DB2ServerFeatures iSeriesFeature = getMappedFeature(feature);

            if ((conn == null) || (conn.ServerSupports(iSeriesFeature)))
            {
                isSupported = true;
            }
            return isSupported;
        }

        /// <summary>
        /// Maps a feature name to DB2ServerFeatures case-insensitively, so decfloat and DECFLOAT
        /// both give DecFloat. Unrecognized names give None. A null name throws
        /// NullReferenceException at ToUpperInvariant.
        /// </summary>
        private static DB2.DB2ServerFeatures getMappedFeature(string feature)
        {
            if (feature.ToUpperInvariant().Equals("TIMESTAMP_WITH_TIMEZONE"))
            {
                return DB2.DB2ServerFeatures.TimestampWithTimeZone;
            }

            if (feature.ToUpperInvariant().Equals("DECFLOAT"))
            {
                return DB2.DB2ServerFeatures.DecFloat;
            }

            if (feature.ToUpperInvariant().Equals("BIGSERIAL_AND_BIGINT"))
            {
                return DB2.DB2ServerFeatures.BigSerialAndBigInt;
            }

            if (feature.ToUpperInvariant().Equals("BINARY"))
            {
                return DB2.DB2ServerFeatures.Binary;
            }

            if (feature.ToUpperInvariant().Equals("XML"))
            {
                return DB2.DB2ServerFeatures.XML;
            }

            if (feature.ToUpperInvariant().Equals("DEBUGGER_SESSION_MGR"))
            {
                return DB2.DB2ServerFeatures.DebuggerSessionMgr;
            }

            if (feature.ToUpperInvariant().Equals("PROC_DEBUGMODE_DISABLE"))
            {
                return DB2.DB2ServerFeatures.ProcDebugModeDisable;
            }
            return DB2.DB2ServerFeatures.None;

        }

        /// <summary>
        /// Wraps a non-blank string in single quotes without escaping quotes inside it, so EMP%
        /// becomes 'EMP%'. Null, empty and whitespace-only strings come back unchanged, so an
        /// absent filter stays null.
        /// </summary>
        private static string getQuotedString(string str)
        {
            if (null != str && str.Trim().Length > 0)
            {
                str = "'" + str + "'";
            }
            return str;
        }
    }
}
