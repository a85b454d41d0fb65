/*
 * Routes Server Explorer node commands, menu status queries and enumeration requests to the model
 * extensions registered for the node's id. InvokeCommandHandler and SetCommandStatus both ask
 * MExtensionManager first and fall back to MExtensionBaseManager. The two lists receive argument
 * arrays of different layouts, built by getArgumentsObject and getArgumentsObjectDetails. Handlers
 * are found by reflection from the command name ("Click_", "Enable_", "Visible_" plus the name)
 * and cached in static dictionaries shared by every call. Static Enumerate picks the first
 * extension that returns a non-null DataReader. The designer counters are a separate static map
 * that callers drive in the order AddCounter, IncrementCounter, GetDesignerCounter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

using System.Windows.Forms;
using System.IO;

using IBM.Data.Tools.Extension.Common;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.ModelExtension.Common
{
    /// <summary>
    /// All state here is static, so every factory instance and every caller shares the same
    /// callback caches, dirty list and designer counters.
    /// </summary>
    public class MExtensionFactory : ExtensionFactory
    {
        #region Privates
        internal static DataViewHierarchyAccessor hierInst = null;
        /// <summary>
        /// Cache of Click_ handlers keyed by command name (the string from
        /// MExtensionCommon.CommandIDToString). There is only one entry per name, so whichever
        /// extension type was reflected last owns the slot.
        /// </summary>
        static Dictionary<string, MethodInfo> menuCallbacks = new Dictionary<string, MethodInfo>();
        /// <summary>
        /// Cache of Enable_ handlers keyed by command name; it is refreshed whenever matchesTarget
        /// rejects the cached entry.
        /// </summary>
        static Dictionary<string, MethodInfo> menuEnableCallbacks = new Dictionary<string, MethodInfo>();
        /// <summary>
        /// Cache of Visible_ handlers keyed by command name, kept the same way as the Enable_
        /// cache.
        /// </summary>
        static Dictionary<string, MethodInfo> menuVisibleCallbacks = new Dictionary<string, MethodInfo>();
        static Dictionary<string, bool> mExtensionDirtyList = new Dictionary<string, bool>();
        //Keeps track of the number of times Enumerate is called for each designer so that only once 
        //per designer an enumeration takes place
        static Dictionary<string, int> designerCounters = new Dictionary<string, int>();
        #endregion Privates

        public MExtensionFactory()
        {
        }

        /// <summary>
        /// The setter replaces the whole cache; invokeHandler reads it through this property, so a
        /// replacement takes effect on the next command.
        /// </summary>
        public static Dictionary<string, MethodInfo> MenuCallbacks
        {
            get { return menuCallbacks; }
            set { menuCallbacks = value; }
        }

        public static Dictionary<string, MethodInfo> MenuEnableCallbacks
        {
            get { return menuEnableCallbacks; }
            set { menuEnableCallbacks = value; }
        }

        public static Dictionary<string, MethodInfo> MenuVisibleCallbacks
        {
            get { return menuVisibleCallbacks; }
            set { menuVisibleCallbacks = value; }
        }

        public static Dictionary<string, bool> MExtensionDirtyList
        {
            get { return mExtensionDirtyList; }
            set { mExtensionDirtyList = value; }
        }

        /// <summary>
        /// Added as part of the fix for CQ 41526 
        /// Used mainly to determine when Enumerate for EDM Designer (Procedures) 
        /// should be initialized as the concepts differ from the Enumerate for the DE (SC)
        /// The nature of the 'Enumerate' used to be called only once as there used to be
        /// when each hierarchy was expanded
        /// Recent changes in Visual Studio (2010/SP1 and +) cause Enumerate to be called many times
        /// Hence the need to force a once per designer based on these counters
        /// </summary>
        public static Dictionary<string, int> DesignerCounters
        {
            get { return designerCounters; }
            set { designerCounters = value; }
        }

        /// <summary>
        /// Registers a designer with a starting value of -1, so the first IncrementCounter call
        /// returns 0. A second registration of the same name throws ArgumentException inside
        /// Dictionary.Add, which is swallowed, so the existing count is kept rather than reset.
        /// </summary>
        public static void AddCounter(string designer)
        {
            try
            {
                designerCounters.Add(designer, -1);
            }
            catch (Exception)
            {

            } 
        }

        /// <summary>
        /// Advances and returns the designer's count. An unregistered designer makes the indexer
        /// throw KeyNotFoundException; that is caught and 0 is returned, and no entry is created.
        /// Example: AddCounter("X") stores -1, then calls return 0, 1, 2.
        /// </summary>
        public static int IncrementCounter(string designer)
        {
            int designerCounter = -1;
            try
            {                 
                designerCounters[designer] = designerCounters[designer] + 1;
                designerCounter = designerCounters[designer];
            }
            catch (Exception)
            {
                 return 0;
            }
            return designerCounter;
        }

        /// <summary>
        /// Reads the count without changing it. TryGetValue leaves 0 for a designer never added, so
        /// 0 means either "unknown" or "incremented once"; a registered but never incremented
        /// designer reads -1.
        /// </summary>
        public static int GetDesignerCounter(string designer)
        {
            int designerCounter = 0;
            try
            {
              designerCounters.TryGetValue(designer, out designerCounter);
            }
            catch (Exception)
            {

            }
            return designerCounter;
        }

        /// <summary>
        /// Factory to initialize the ListOfExtensionsAvailable and load metadata that overrides
        /// the default metadata for extensibility requirements.
        /// </summary> 
        public override void InitializeMetaData()
        {

            // also make sure not to intitialize for each startup of explorer as it
            // will cause a call to Vsproviders and spin connections, causing a lot of traffic
            // hence we protect with a null condition check here
            if (MExtensionManager.GetManager().ListOfExtensionsAvailable == null || MExtensionManager.GetManager().ListOfExtensionsAvailable.Length == 0)
            {
                // The base initialization runs only while the manager has no extension list. A
                // second explorer startup reuses the loaded list instead of reloading metadata.
                base.InitializeMetaData();
            }

        }

        /// <summary>
        /// Factory method to load metadata that is used to intialize and override default extenisibility metadata
        /// </summary>
        /// <param name="xPathDoc"></param>
        public override void LoadMetaData(XmlDocument xPathDoc)
        {
            //Initialize the ListOfExtensionsAvailable here
            try
            {
                // This throw happens inside the try, so the caller receives it wrapped in the
                // outer InitMetaDataException created by the catch below.
                if (xPathDoc == null) 
                    throw new InitMetaDataException("No IBM Extensions to load!");

                // The top-level ModelExtensions node fills MExtensionManager. Its definitions
                // become the MExtension objects that InvokeCommandHandler, SetCommandStatus and
                // Enumerate consult first.
                XmlNode xn = xPathDoc.SelectSingleNode("IBMExtensions" + "/ModelExtensions" );
                object temp = XmlObjectUtil.CreateObject(xn, "IBM.Data.Tools.Extension.Common.ModelExtensions");
                ModelExtensions me = temp as ModelExtensions;
                if (me != null)
                {
                    // The list is replaced only when the node deserializes to ModelExtensions; any
                    // other result leaves the previous list untouched.
                    MExtensionManager.GetManager().ListOfExtensionsAvailable = me.IBMExtensionDefinition;
                }             

            }
            catch (Exception ex)
            {
                 // Every failure in the first block, including the null-document check, surfaces
                 // as one InitMetaDataException with the original as inner exception, and the
                 // second block is then skipped.
                 throw new InitMetaDataException("VSProvider MetaData Load:", ex);
            }

            // The nested ModelExtensions/ModelExtensions node fills the fallback
            // MExtensionBaseManager list. Failures here are swallowed, so that list can stay empty
            // without stopping the load.
            try
            {
                XmlNode xn = xPathDoc.SelectSingleNode("IBMExtensions" + "/ModelExtensions" + "/ModelExtensions");
                object temp = XmlObjectUtil.CreateObject(xn, "IBM.Data.Tools.Extension.Common.ModelExtensions");
                ModelExtensions me = temp as ModelExtensions;
                if (me != null)
                {
                    MExtensionBaseManager.GetManager().ListOfExtensionsAvailable = me.IBMExtensionDefinition;
                }
            }
            catch (Exception )
            {
            }              

        }
       
        /// <summary>
        /// Fills the four slots shared by both argument layouts: [0] the VSConnection, [1] the node
        /// name, [2] the node id, [3] the IVsUIHierarchy host. The caller must supply an array of
        /// at least four elements, which both callers size before calling.
        /// </summary>
        private static void getArguments(DataViewHierarchyAccessor hier, int itemId, ref object[] args)
        {
            VSConnection vsConnection = null;
            System.Data.Common.DbConnection dbConnection = null;
            // These checks sit outside the try, so a bad hierarchy or short array reaches the
            // caller as InvokeExtensionCommandException, not as a connection error.
            if (hier == null || args == null || args.Length < 4 || hier.GetNodeName(itemId) == null
                    || hier.GetNodeName(itemId).Length == 0 || hier.GetNodeId(itemId) == null ||
                    hier.GetNodeId(itemId) == null || hier.GetNodeId(itemId).Length == 0 ||
                    hier.Connection == null)
            {
                throw new InvokeExtensionCommandException("DataViewHierarchyAccessor is null");
            }

            try
            {
               
                // The provider connection is locked for the duration of the VSConnection creation.
                // The finally block unlocks only when a DbConnection was actually obtained, so a
                // failed cast does not trigger an unlock.
                dbConnection = hier.Connection.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;
                string providerInvariant = ((VSConnectionSupport)hier.Connection.ConnectionSupport).InvariantName;

                VSProvider vsProvider = ProviderManager.GetManager().GetProvider(providerInvariant);
                // The VSConnection wraps the DbConnection taken while the lock was held; handlers
                // receive it in args[0].
                vsConnection = vsProvider.CreateConnection(dbConnection);
                if (vsConnection == null)
                    throw new CreateConnectionException("Could not create VSConnection from DataViewHierarchyAccessor");
                //get the host object.. needed to handle various commands

                Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy host = hier.Hierarchy;
                if (host == null)
                    throw new InvokeExtensionCommandException("UIHierarchy is null");
                args[0] = vsConnection;
                args[1] = hier.GetNodeName(itemId);  //itemName would be instance name...
                args[2] = hier.GetNodeId(itemId);//itemType would be type of instance..
                args[3] = host;
            }
            catch (Exception ex)
            {
                // Any failure in the try, including the two throws above, is rewrapped. A null
                // VSConnection therefore becomes a CreateConnectionException whose inner exception
                // is another CreateConnectionException.
                throw new CreateConnectionException("Could not create VSConnection from DataViewHierarchyAccessor",ex);                
            }
            finally
            {
                if (dbConnection != null)
                    hier.Connection.UnlockProviderObject();
            }
        }

        /// <summary>
        /// Builds the six-slot layout used for MExtension handlers: the four common slots plus [4]
        /// the hierarchy accessor and [5] the item id.
        /// </summary>
        private static void getArgumentsObject(DataViewHierarchyAccessor hier, int itemId, out object[] args)
        {
            args = new object[6];
            try
            {
                getArguments(hier, itemId, ref args);
                args[4] = hier;
                args[5] = itemId;
            }
            catch (Exception ex)
            {
                // The wrap adds one more level. A connection failure arrives as
                // InvokeExtensionCommandException, then CreateConnectionException, then the
                // original exception, which is the depth InvokeCommandHandler inspects.
                throw new InvokeExtensionCommandException("Could not getArguments from DataViewHierarchyAccessor",ex);
            }

        }

        /// <summary>
        /// Builds the layout used for MExtensionBase handlers: the four common slots, [4] the
        /// node's Schema property, [5] the hierarchy accessor, [6] the item id, and [7] the
        /// SpecificName when the node has one.
        /// </summary>
        private static void getArgumentsObjectDetails(DataViewHierarchyAccessor hier, int itemId, out object[] args)
        {

           args = new object[7];
            try
            {
                //For triggers to work (first extension to be 'must supported')
                //We need to provide the additional parameter for 'specific name', when we breakup the 
                //hierarchy, so that the 'common' LUW provider can carry on with its business

                //Additional fix: 33269
                object specificObj = hier.GetObjectProperty(itemId, "SpecificName");
                // When the node has no SpecificName, the array stays at seven slots, so Enable_
                // and Visible_ methods invoked by setStatus with this array must match whichever
                // length the node produced.
                string specificName;
                if (specificObj != null)
                {
                    // The array is enlarged before getArguments runs; a handler that takes 7
                    // parameters gets the first 7 (invokeHandler).
                    args = new object[8];
                    specificName = (string)specificObj;
                    args[7] = specificName;
                }

                getArguments(hier, itemId, ref args);
                // The direct cast makes a non-string Schema property throw, and the throw surfaces
                // as the InvokeExtensionCommandException below; a missing property simply stores
                // null.
                string schema = (string)hier.GetObjectProperty(itemId, "Schema");
                args[4] = schema;
                args[5] = hier;
                args[6] = itemId;
              

            }
            catch (Exception ex)
            {
                throw new InvokeExtensionCommandException("Could not getArgumentsObjectDetails from DataViewHierarchyAccessor", ex);
            }

            
        }

        #region Runtime methods

        /// <summary>
        /// Performs a lookup on the GetManager().ListOfExtensionFound for a call back based on type and itentifier
        /// If found, a method info object is extracted from it which has the method specified for the cmdID here.
        /// This method is then invoked with the appropriate parameters that have been pulled together based on
        /// what the extension is expecting.
        /// </summary>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        /// <param name="cmdID"></param>
        public static bool InvokeCommandHandler(DataViewHierarchyAccessor hier, int itemId, int cmdID)
        {
            // Becomes true when a handler runs or when an error has already been reported to the
            // user in a message box. Only a false value at the end raises the "No action handler"
            // exception.
            bool handled = false;
            object[] args = null;
            try
            {
                if (hier == null || hier.GetNodeId(itemId) == null || hier.GetNodeId(itemId).Length == 0)
                    throw new InvokeExtensionCommandException("DataViewHierarchyAccessor is null or GetNodeID returned  null");



                // The node id is the key into both extension managers, so the same id selects both
                // the MExtension list and the fallback MExtensionBase list.
                string nodeId = hier.GetNodeId(itemId).ToString();
                List<MExtensionBase> mExtensions = new List<MExtensionBase>();
                List<MExtension> mExtensionList = MExtensionManager.GetManager().GetMExtensions(nodeId);
                if (mExtensionList != null && mExtensionList.Count != 0)
                {
                    getArgumentsObject(hier, itemId, out args);
                    // The conversion only upcasts, so invokeHandler can process both extension
                    // kinds through one list type.
                    mExtensions = mExtensionList.ConvertAll<MExtensionBase>(delegate(MExtension mExtension)
                    {
                        return mExtension;
                    });

                    if (mExtensionList != null && mExtensions.Count != 0)
                    {
                        getArgumentsObject(hier, itemId, out args);                        
                        if (invokeHandler(mExtensions, cmdID, args))
                            handled = true;                        
                    }
                }
                // The MExtensionBase fallback runs only when no MExtension handler ran. It then
                // receives the detail layout, with the schema in slot 4 instead of the hierarchy
                // accessor.
                if (!handled)
                {                    

                    mExtensions = MExtensionBaseManager.GetManager().GetMExtensionBases(nodeId);
                    if (mExtensions != null && mExtensions.Count != 0)
                    {
                        getArgumentsObjectDetails(hier, itemId, out args);
                        if (invokeHandler(mExtensions, cmdID, args))
                            handled = true;
                    }                   

                }

            }
            catch (Provider.Common.CreateConnectionException ex)
            {
                // A connection failure that escapes unwrapped is shown with its own message and
                // counts as handled, so no further exception reaches the shell.
                MessageBox.Show(ex.Message);
                handled = true;
            }
            catch (Exception ex)
            {
                // Exceptions from invokeHandler arrive as InvokeExtensionCommandException, then
                // TargetInvocationException, then the handler's own exception, so the second inner
                // level is the one examined. Example: a handler that throws
                // CreateConnectionException shows the ErrorDbStop message.
                if (ex.InnerException != null && ex.InnerException.InnerException != null)
                {
                    CreateConnectionException cex = ex.InnerException.InnerException as CreateConnectionException;
                    if (cex != null)
                    {
                        System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorDbStop"), CNLS.loadString("GeneralError"));
                    }
                    else
                    {
                        FileNotFoundException fex = ex.InnerException.InnerException as FileNotFoundException;
                        // The file name is compared as an exact string, so only that full assembly
                        // identity gets the prerequisite message; any other missing file falls
                        // through to the generic error.
                        if (fex != null && fex.FileName != null && fex.FileName.Equals("vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"))
                        {
                            //This depency was removed, but in case- it leaks through...
                            string prereqNeed = CNLS.loadString("XAML_PREREQ_NEEDED") + "\n\n" + CNLS.loadString("XAML_PREREQ_NEEDED_HELP");
                            System.Windows.Forms.MessageBox.Show(prereqNeed, CNLS.loadString("GeneralError"));
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorInvokeMenu"), CNLS.loadString("GeneralError"));
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorInvokeMenu"), CNLS.loadString("GeneralError"));
                }
                // Every error path ends as handled, so the exception after the try block is raised
                // only when no extension supplied a Click_ method and nothing failed.
                handled = true;
            }
            if (!handled)
                throw new InvokeExtensionCommandException("No action handler found for cmdID:" + cmdID.ToString());
            return handled;
        }

        /// <summary>
        /// Performs a lookup on the GetManager().ListOfExtensionFound for a call back based on type and itentifier
        /// If found, a method info object is extracted from it which has the method specified for the cmdID here.
        /// This method is then invoked with the appropriate parameters that have been pulled together based on
        /// what the extension is expecting.
        /// </summary>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        /// <param name="cmdID"></param>
        /// <param name="status"></param>
        public static bool SetCommandStatus(DataViewHierarchyAccessor hier, int itemId, int cmdID,OleCommandStatus status)
        {
            bool handled = false;
            object[] args = null;
            System.Data.Common.DbConnection dbConnection = null;
            try
            {
                if (hier == null || hier.GetNodeId(itemId) == null || hier.GetNodeId(itemId).Length == 0)
                    throw new SetStatusException("DataViewHierarchyAccessor is null or GetNodeID returned  null");


                // The direct cast means a connection whose ConnectionSupport is not
                // VSConnectionSupport throws InvalidCastException, which surfaces as the
                // SetStatusException below.
                VSConnectionSupport vsConnSupport = (VSConnectionSupport)hier.Connection.ConnectionSupport;

                dbConnection = hier.Connection.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;

                string providerInvariant = vsConnSupport.InvariantName;
                VSProvider vsProvider = ProviderManager.GetManager().GetProvider(providerInvariant);
                bool exposeCommand = false;
                VSConnection vsConn = null;
                if (vsProvider != null)
                {
                    vsConn = vsProvider.CreateConnection(dbConnection);

                    if (vsConn != null)
                    {
                        // Commands with a ModelFeature value are checked by enum. Other ids are
                        // mapped through the string overload and checked as "cmdIBM" plus the
                        // name. An id that neither overload maps leaves exposeCommand false.
                        string cmdStr = MExtensionCommon.CommandIDToString(cmdID);

                        if (cmdStr != null)
                        {
                            // This checks the connection's feature list first; setStatus later
                            // repeats the check per extension, so a command must pass both to
                            // reach an Enable_ or Visible_ call.
                            exposeCommand = vsConn.ListOfModelFeatures.IsFeatureSupported((ModelFeature)cmdID);
                        }
                        else
                        {
                            cmdStr = MExtensionCommon.CommandIDToString(cmdID.ToString());
                            if (cmdStr != null)
                                exposeCommand = vsConn.ListOfModelFeatures.IsFeatureSupported("cmdIBM" + cmdStr);
                        }
                    }
                }

                // When the connection does not expose the command, no extension is asked, handled
                // stays false, and the call ends in the SetStatusException below.
                if (exposeCommand)
                {
                    string nodeId = hier.GetNodeId(itemId).ToString();
                    List<MExtensionBase> mExtensions = new List<MExtensionBase>();
                    List<MExtension> mExtensionList = MExtensionManager.GetManager().GetMExtensions(nodeId);
                    if (mExtensionList != null && mExtensionList.Count != 0)
                    {
                        getArgumentsObject(hier, itemId, out args);
                        mExtensions = mExtensionList.ConvertAll<MExtensionBase>(delegate(MExtension mExtension)
                        {
                            return mExtension;
                        });

                        getArgumentsObject(hier, itemId, out args);
                        if (setStatus(mExtensions, cmdID, status, args))
                            handled = true;
                    }
                    // The MExtensionBase list is tried only when no MExtension exposed the
                    // command. setStatus also returns true when nothing matched, so with a
                    // non-empty MExtension list this branch runs only if setStatus throws before
                    // returning, which surfaces as a SetStatusException instead.
                    if (!handled)
                    {

                        mExtensions = MExtensionBaseManager.GetManager().GetMExtensionBases(nodeId);
                        if (mExtensions != null && mExtensions.Count != 0)
                        {
                            getArgumentsObjectDetails(hier, itemId, out args);
                            if (setStatus(mExtensions, cmdID, status, args))
                                handled = true;
                        }
                    }
                } 
            }
            catch (Provider.Common.CreateConnectionException)
            {
                //This 'tunnels' through all the time before the db connection is setup
                status.Enabled = true;
                // With the connection not yet usable, the command is shown as enabled, visible and
                // supported instead of being hidden.
                status.Visible = true;
                status.Supported = true;
                handled = true;
            }
            
            catch (Exception ex)
            {
                // Everything else, including the null-hierarchy check above, is rethrown as
                // SetStatusException with the original as inner exception; the finally block still
                // unlocks the provider object first.
                throw new SetStatusException("Error in menu SetStatus:", ex);
            }
            finally
            {
                if (dbConnection != null)
                    hier.Connection.UnlockProviderObject();
            }
            if (!handled)
                throw new SetStatusException("Some error in SetStaus: Make sure Click_<commandName>  is available in your extension for cmdIBM<CommandName>:" + cmdID.ToString());
            return handled;
        }

        /// <summary>
        /// This method is invoked from the AdoDotNetTableReader and helps render the UI for the enumerator.
        /// </summary>
        public static DataReader Enumerate(string typeName, VSConnection vsConnection, object[] restrictions, string sort, object[] parameters)
        {
            // The static typeName is passed to MExtension.Enumerate as its hierarchy type name,
            // and parameters[0] as its type name. Example: typeName "Table__SE" with parameters[0]
            // "Table" selects the TablesFolderProvider's GetDataReaderDbObject branch.
            DataReader dataReader = null;
            try
            {
                // Missing parameters or a null connection raise ArgumentException here, which the
                // catch below turns into EnumerateException.
                if (parameters == null || parameters.Length == 0 ||
                    parameters[0] == null || parameters[0].ToString() == null ||
                    parameters[0].ToString().Length == 0 || vsConnection == null)
                    throw new ArgumentException("Invalid arguments to Enumerate");

                string nodeId = parameters[0].ToString();
                List<MExtension> mExtensionList = MExtensionManager.GetManager().GetMExtensions(nodeId);

                if (mExtensionList != null && mExtensionList.Count != 0)
                {

                    // we need to figure out if the type is TABLE__SE for example and the restrictions are passed in..
                    //than we need to do a specific type of 
                    //Model filtering using the = notation instead of like notation.
                    string typeUpper = typeName.Trim().ToUpperInvariant();

                    
                    foreach (MExtension mExtension in mExtensionList)
                    {
                        // For the four "__SE" types, the connection's schema filter is overwritten
                        // with the first restriction. Example: restrictions[0] = "ADMIN" leaves
                        // ConnFilterInfo.SchemaFilter = "ADMIN" for this and every later
                        // enumeration on that connection.
                        if (typeUpper == "TABLE__SE" || typeUpper == "VIEW__SE" || typeUpper == "PROCEDURE__SE" ||
                            typeUpper == "FUNCTION__SE")
                        {
                            if (restrictions != null && restrictions.Length > 0 && restrictions[0] != null)
                            {
                                //clear out the model filter first
                                vsConnection.ConnFilterInfo.SchemaFilter = "";
                                vsConnection.ConnFilterInfo.SchemaFilter = restrictions[0].ToString();
                            }
                        }
                         // The first extension that returns a reader wins; later extensions for
                         // the same node id are not called.
                         dataReader = mExtension.Enumerate(typeName, vsConnection, parameters[0].ToString(), sort);
                        if (dataReader != null)
                            break;
                    }
                }

                // The MExtensionBase list is used only when no MExtension produced a reader. It
                // receives the restrictions directly instead of a rewritten schema filter.
                if (dataReader == null)
                {
                    List<MExtensionBase> list = MExtensionBaseManager.GetManager().GetMExtensionBases(parameters[0].ToString());
                    if (list != null && list.Count != 0)
                    {
                        foreach (MExtensionBase ext in list)
                        {
                            dataReader = ext.Enumerate(typeName, vsConnection, parameters[0].ToString(), restrictions, sort);
                            if (dataReader != null)
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including the argument check, reaches the caller as
                // EnumerateException, so callers never receive a null reader caused by an
                // exception.
                throw new EnumerateException("Enumerate error:", ex);
            }

            return dataReader;

        }

        /// <summary>
        /// Walks the extensions in list order and invokes the first Click_ method found on an
        /// extension that allows the command. It returns false when no extension has one; any
        /// reflection or handler failure becomes InvokeExtensionCommandException.
        /// </summary>
        private static bool invokeHandler(List<MExtensionBase> mExtensionList, int cmdID, object[] args)
        {
            bool handled = false;

            try
            {
                foreach (MExtensionBase ext in mExtensionList)
                {
                    bool allowed = false;
                    string cmdStr = null;

                    cmdStr = MExtensionCommon.CommandIDToString(cmdID);
                    if (cmdStr != null)
                    {
                        // The three New Xaml commands are allowed without consulting the
                        // extension's feature list; every other mapped command must be a supported
                        // ModelFeature.
                        if (cmdStr=="TableNewXaml"||cmdStr=="ViewNewXaml"||cmdStr=="ProcNewXaml")
                        {
                            allowed=true;
                        }
                        else
                        {
                            allowed = ext.IsFeatureSupported((ModelFeature)cmdID);
                        }
                        
                    }
                    else
                    {
                        // Ids with no ModelFeature mapping use the string overload and are checked
                        // against the feature list by the "cmdIBM" plus name key.
                        cmdStr = MExtensionCommon.CommandIDToString(cmdID.ToString());
                        if (cmdStr != null)
                            allowed = ext.ListOfFeatures.IsFeatureSupported("cmdIBM" + cmdStr);
                    }
                    if (allowed)
                    {
                        MethodInfo method = null;
                       
                        //try to retrieve from a local collection for initial call for each cmd...
                        //MethodInfo objects for cmds that have already been called..
                        if (MenuCallbacks != null && MenuCallbacks.Count != 0)
                        {
                            MenuCallbacks.TryGetValue(cmdStr, out method);
                        }
                        // A cached method is reused only when it was reflected from this
                        // extension's exact type and its parameter count equals the current array
                        // length. Otherwise it is looked up again and overwrites the shared cache
                        // entry.
                        if (!matchesTarget(method, ext, args))
                        {
                            method = ext.GetType().GetMethod("Click_" + cmdStr);                            
                            if (method != null)
                                MenuCallbacks[cmdStr] = method;

                        }

                        if (method != null)
                        {
                             // The local array is truncated or padded with nulls to the handler's
                             // parameter count. Example: an eight-slot detail array and a
                             // seven-parameter Click_ method lose the specific name in slot 7.
                             Array.Resize(ref args, method.GetParameters().Length);
                             method.Invoke(ext, args);
                             handled = true;
                             break;
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvokeExtensionCommandException("Error invoking action handler:" + cmdID.ToString(), ex);
            }
            return handled;
        }

        /// <summary>
        /// Sets Supported, Enabled and Visible on status from the first extension that exposes the
        /// command, and returns true unless an exception occurs. An extension with no Enable_ or
        /// Visible_ method leaves that flag true.
        /// </summary>
        private static bool setStatus(List<MExtensionBase> mExtensionList, int cmdID, OleCommandStatus status, object[] args)
        {
            bool handled = false;
            // Supported is set before the loop, so it stays true even when no extension exposes
            // the command and the item ends up hidden.
            status.Supported = true;
            try
            {
                foreach (MExtensionBase ext in mExtensionList)
                {
                    bool exposeCommand = false;
                    string cmdStr = MExtensionCommon.CommandIDToString(cmdID);                    
                    if (cmdStr != null)
                    {
                        exposeCommand = ext.IsFeatureSupported((ModelFeature)cmdID);
                    }
                    else
                    {
                        cmdStr = MExtensionCommon.CommandIDToString(cmdID.ToString());
                        if (cmdStr != null)
                            exposeCommand = ext.ListOfFeatures.IsFeatureSupported("cmdIBM" + cmdStr);
                    }
                    if (exposeCommand)
                    {
                        bool returnvalue = false;
                        MethodInfo method = null;
                        //first try the enabled.
                        if (!MenuEnableCallbacks.TryGetValue(cmdStr, out method) || !matchesTarget(method, ext, args))
                        {	
                            // Unlike Click_ handlers, Enable_ methods are invoked with the array
                            // unchanged, so their parameter count must equal args.Length or Invoke
                            // throws, which surfaces as SetStatusException.
                            method = ext.GetType().GetMethod("Enable_" + cmdStr);
                            if (method != null)
                            {
                                // The result is cast to bool, so an Enable_ method must return
                                // bool; its result is cached only after a successful call.
                                returnvalue = (bool)method.Invoke(ext, args);
                                MenuEnableCallbacks[cmdStr] = method;
                            }
                            else
                            {
                                returnvalue = true;
                            }
                        }
                        else
                        {
                            returnvalue = (bool)method.Invoke(ext, args);
                        }
                        if (returnvalue)
                            status.Enabled = true;
                        else
                            status.Enabled = false;
                        // Visible is cleared before the Visible_ lookup, so an exception from that
                        // call leaves the item hidden when the error propagates.
                        status.Visible = false;
                        method = null;
                        if (!MenuVisibleCallbacks.TryGetValue(cmdStr, out method) || !matchesTarget(method, ext, args))
                        {
                            method = ext.GetType().GetMethod("Visible_" + cmdStr);
                            
                            if (method != null)
                            {
                                returnvalue = (bool)method.Invoke(ext, args);
                                MenuVisibleCallbacks[cmdStr] = method;
                                
                            }
                            else
                            {
                                returnvalue = true;
                            }
                        }
                        else 
                        {
                            returnvalue = (bool)method.Invoke(ext, args);
                        }
                        if (returnvalue)
                            status.Visible = true;
                        else
                            status.Visible = false;
                        handled = true;
                        // Only the first exposing extension decides the status; later extensions
                        // in the list are not consulted.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SetStatusException("SetStatus error:" + cmdID.ToString(), ex);
            }
            if (!handled)
            {
                // When no extension exposes the command, it is hidden but still reported as
                // handled, so SetCommandStatus does not throw for this case.
                status.Visible = false;
                handled = true;
            }

            return handled;
        }

        #endregion

        /// <summary>
        /// A null args array counts as zero parameters. Comparing ReflectedType to the exact
        /// runtime type keeps a method cached from one extension class from being invoked on
        /// another.
        /// </summary>
        private static bool matchesTarget(MethodInfo method, object target, object[] args)
        {
            return method != null && method.ReflectedType == target.GetType()
                && method.GetParameters().Length == (args == null ? 0 : args.Length);
        }

        public static bool GetExtensionFromList(string extensionName, out List<MExtension> mExtensionList)
        {
            bool found = false;
            mExtensionList = null;
            // Returns true only for a non-empty list. A registered but empty list still comes back
            // through the out parameter while the method returns false.
            if (MExtensionManager.GetManager().ExtensionList.TryGetValue(extensionName, out mExtensionList) && mExtensionList != null && mExtensionList.Count != 0)
            {
                found = true;
            }
            return found;
        }

    }
}
