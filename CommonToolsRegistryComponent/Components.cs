using System;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.IO;
using System.Configuration;
using System.Security.AccessControl;
using System.Resources;
using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Setup.Configuration;
using EnvDTE;
using EnvDTE80;
using EnvDTE90;
using EnvDTE100;

namespace CommonToolsRegistryComponent
{
    enum ProgramMode {NONE, 
                        CT_INSTALL, 
                        REPAIR, 
                        CT_UNINSTALL, 
                        CHECK_PROVIDER,
                        CHECK_VS2010INSTALLED,
                        VSAI2008HELP_INSTALL,
                        VSAI2010HELP_INSTALL,
                        CHECKPROVIDER_ERROR,
                        BACKUP, RESTORE,
                        IVS2017,
                        UVS2017 };
    

    class Registry
    {

        private static RegistryKey getBaseKey(String path)
        {
            // The hive must come first in the path. For any other prefix this returns null, and
            // callers that dereference the result without a check then throw
            // NullReferenceException.
            if (path.StartsWith("HKEY_LOCAL_MACHINE"))
                return Microsoft.Win32.Registry.LocalMachine;
            else if (path.StartsWith("HKEY_CURRENT_USER"))
                return Microsoft.Win32.Registry.CurrentUser;
            else if (path.StartsWith("HKEY_CLASSES_ROOT"))
                return Microsoft.Win32.Registry.ClassesRoot;
            else if (path.StartsWith("HKEY_USERS"))
                return Microsoft.Win32.Registry.Users;
            else if (path.StartsWith("HKEY_CURRENT_CONFIG"))
                return Microsoft.Win32.Registry.CurrentConfig;
            else
                return null;
        }


        public static RegistryKey createKey(String path)
        {       
            RegistryKey baseKey = getBaseKey(path);
            // Everything after the first backslash is the subkey path. Example:
            // "HKEY_LOCAL_MACHINE\SOFTWARE\X" gives "SOFTWARE\X". CreateSubKey opens the key if it
            // already exists.
            return baseKey.CreateSubKey(path.Substring(path.IndexOf('\\') + 1));
        }


        public static RegistryKey openKey(String path)
        {      
            RegistryKey baseKey = getBaseKey(path);
            // This opens the key writable. It returns null when the key does not exist, so callers
            // must check.
            return baseKey.OpenSubKey(path.Substring(path.IndexOf('\\') + 1), true);
        }


        public static void createValuePair(RegistryKey key, String valueName, String valueData)
        {        
            // remove surrounding '\"' characters
            if (valueName.StartsWith("\"")) {
                // This assumes a matching closing quote and strips one character from each end. A
                // lone '"' of length 1 makes Substring throw, because the length would be -1.
                valueName = valueName.Substring(1, valueName.Length - 2);
            }

            if (valueData.StartsWith("\"")) {
                valueData = valueData.Substring(1, valueData.Length - 2);
            }


            // In .reg syntax "@" names the key's default value. A null name makes SetValue write
            // that default value.
            if (valueName.Trim().Equals("@")) {
                valueName = null; 
            }

            // Example: "dword:0000000a" becomes 10. The hex is parsed as UInt32 and then stored as
            // DWord with the same bits. A value above 0xFFFFFFFF does not fit a DWord and fails in the parse.
            if (valueData.ToLowerInvariant().StartsWith("dword:")) {
                key.SetValue(valueName, unchecked((int)UInt32.Parse(valueData.Substring(6), System.Globalization.NumberStyles.HexNumber)), RegistryValueKind.DWord);
            }
            else { 
                key.SetValue(valueName, valueData, RegistryValueKind.String); 
            }
        }


        public static void deleteValuePair(RegistryKey key, String valueName)
        {
            // An empty name addresses the default value here, the same as null does in
            // createValuePair. Passing false means a missing value is not an error.
            if (valueName.Equals("@")) {
                valueName = "";
            }
            key.DeleteValue(valueName, false);
        }


        /// <summary>
        /// This removes only the empty tail of the path. It walks from the deepest key back toward
        /// the hive and stops at the first key that still holds subkeys or values, so shared parent
        /// keys survive. A null path does nothing.
        /// </summary>
        public static void deleteKey(String keyPath)
        {
            if (keyPath != null)
            {
                RegistryKey rKey = getBaseKey(keyPath);
                RegistryKey[] keys = null;
                String[] path = keyPath.Split('\\');

                // Make sure there is an array to work with
                if (path != null)
                {
                    keys = new RegistryKey[path.Length];
                    // keys[0] holds the hive, and path[0] is only the hive name. Because of that,
                    // both loops start at index 1 and the hive itself is never deleted.
                    keys[0] = rKey;

                    try
                    {
                        // Traverse from base key to sub key and store the key in an array
                        for (int i = 1; i < path.Length; i++)
                        {
                            // If the current key is null stop because we can't go any further
                            if (keys[i - 1] == null)
                                return;

                            // Open the subkey also with writing permissions so we can delete it if we need to
                            keys[i] = keys[i - 1].OpenSubKey(path[i], true);
                        }

                        // Traverse from sub key to base key after deleting any empty keys
                        for (int i = path.Length - 1; i > 0; i--)
                        {
                            // If the current key is null stop because we can't go any further
                            if (keys[i] == null)
                                return;

                            // If our key has subkeys or value pairs then we can't delete it
                            if (keys[i].SubKeyCount > 0 || keys[i].ValueCount > 0)
                                return;

                            // Close our connection to the registry because we want to delete our active key
                            keys[i].Close();

                            // Delete our key
                            keys[i - 1].DeleteSubKey(path[i]);
                        }
                    }
                    finally
                    {
                        // Release every subkey handle that is still open
                        for (int i = 1; i < keys.Length; i++)
                        {
                            if (keys[i] != null)
                                keys[i].Close();
                        }
                    }
                }
            }
        }


        // Attempt to recursively delete a base key and its subkeys
        // This function assumes read/write permissions are allowed on all subkeys
        private static bool _deleteKey(string[] path, int idx, RegistryKey curKey)
        {
            // If we reached the end of our path we can delete our key
            if (idx == path.Length)
            {
                // If our key has subkeys or value pairs then we don't want to delete our key
                if (curKey.GetSubKeyNames().Length > 0 || curKey.GetValueNames().Length > 0)
                    return false;

                // Signal to delete the key
                return true;
            }

            // If an intermediate key is missing, subKey is null and the recursive call throws when
            // it reaches the end of the path.
            RegistryKey subKey = curKey.OpenSubKey(path[idx], true);

            // Signal whether or not it is okay to delete a child key of subKey
            bool deleteSub = _deleteKey(path, idx + 1, subKey);

            // If we encountered a node whose children should be deleted
            if (deleteSub)
            {
                // Delete our sub key.
                curKey.DeleteSubKey(path[idx], false);
            }

            // If current key has subkeys or valuepairs don't delete it
            if (curKey.GetSubKeyNames().Length > 0 || curKey.GetValueNames().Length > 0)
                return false;

            // Signal that this key's parent can be deleted
            return true;
        }
    }


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources_10 
    {       
        private static ResourceManager resourceMan;       
        private static System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_10() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("CommonToolsRegistryComponent.Resources_10", typeof(Resources_10).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CommonTools_reg {
            get {
                return ResourceManager.GetString("CommonTools_reg", resourceCulture);
            }
        }
        
        internal static string DB2Provider_reg {
            get {
                return ResourceManager.GetString("DB2Provider_reg", resourceCulture);
            }
        }
        
        internal static string IFXProvider_reg {
            get {
                return ResourceManager.GetString("IFXProvider_reg", resourceCulture);
            }
        }
        
        internal static string RegFileMap {
            get {
                return ResourceManager.GetString("RegFileMap", resourceCulture);
            }
        }
        internal static string CommonTools_reg_10 {
            get {
                return ResourceManager.GetString("CommonTools_reg_10", resourceCulture);
            }
        }

        internal static string DB2Provider_reg_10 {
            get {
                return ResourceManager.GetString("DB2Provider_reg_10", resourceCulture);
            }
        }

        internal static string IFXProvider_reg_10 {
            get {
                return ResourceManager.GetString("IFXProvider_reg_10", resourceCulture);
            }
        }

        internal static string RegFileMap_10 {
            get {
                return ResourceManager.GetString("RegFileMap_10", resourceCulture);
            }
        }
    }


    // Retries COM calls that the callee rejected because it was busy, to prevent RPC errors.
    [ComVisible(true), ClassInterfaceAttribute(ClassInterfaceType.None)]  
    public class MessageFilter : IMessageFilter
    {
        /// <summary>
        /// This is shared by all filters, but the counter it is compared with belongs to each
        /// instance.
        /// </summary>
        private static int maxRetries = 30;
        private int retryCount;
        private uint lastTickCount;

        uint IMessageFilter.HandleInComingCall(uint dwCallType, IntPtr htaskCaller, uint dwTickCount, INTERFACEINFO[] lpInterfaceInfo)
        {
            // 0 is SERVERCALL_ISHANDLED: incoming calls are always accepted.
            return 0;
        }

        uint IMessageFilter.MessagePending(IntPtr htaskCallee, uint dwTickCount, uint dwPendingType)
        {
            // 1 is PENDINGMSG_WAITNOPROCESS: keep waiting for the call without dispatching other
            // messages.
            return 1;
        }

        uint IMessageFilter.RetryRejectedCall(IntPtr htaskCallee, uint dwTickCount, uint dwRejectType)
        {
            // Only SERVERCALL_RETRYLATER (2) is retried. Any other reject type, such as
            // SERVERCALL_REJECTED, cancels at once.
            if (dwRejectType == 2)   // SERVERCALL_RETRYLATER
            {
                // retryCount belongs to the filter instance and is reset when dwTickCount shows
                // that a new call started. That gives a budget of 30 retries at 100 ms each,
                // about 3 seconds, per call. Once the budget is spent, that call is cancelled.
                if (dwTickCount <= lastTickCount)
                    retryCount = 0;
                lastTickCount = dwTickCount;
                if (retryCount < maxRetries)
                {
                    retryCount++;
                    return 100; // Retry after 100 ms
                }
            }
            // Returning (uint)-1 tells COM to stop retrying, and the rejected call then fails in
            // the caller.
            return unchecked((uint)-1); // Too busy; cancel call
        }
    }

    // plain_old_CLR_object class for a component we might register.
    internal sealed class CompInfo
    {
        public string _name;
        public string _className;
        public string _assemblyName;
        public bool _toolboxItem;

        internal CompInfo(string name, string className)
        {
            _name = name;
            _className = className;
            _assemblyName = String.Format("{0}, Version={1}, Culture=neutral, PublicKeyToken={2}", 
                                           DB2Constants.DB2_ASSEMBLY_NAME, DB2Constants.DB2_ASSEMBLY_VERSION40,
                                           DB2Constants.PUBLIC_KEY_TOKEN);
            // This starts false and is set true by ResetToolBoxTab when an item of the same name
            // is already in the tab, so Register does not add it twice.
            _toolboxItem = false;
        }
    }


    internal sealed class DB2Constants
    {
        internal const string DB2_ASSEMBLY_NAME = "IBM.Data.DB2";
        internal const string PUBLIC_KEY_TOKEN = "7c307b91aa13d208";
        internal const string DB2_ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string DB2_ASSEMBLY_VERSION20 = "9.0.0.2";
        internal const string DB2_ASSEMBLY_VERSION40 = "9.7.4.4";
        internal const string DB2_TOOLTAB_NAME  = "Data";
    }


    public class ToolboxRegistration
    {
        [DllImport("ole32.dll")]
        private static extern int CoRegisterMessageFilter(IMessageFilter newFilter, out IMessageFilter oldFilter);

        EnvDTE._DTE _dte;
        EnvDTE.ToolBox _tbx;
        CompInfo[] _comps;
        string tempSolutionDirectory;
        EnvDTE100.Solution4 solution;

        // Prevents RPC errors for "call rejected by callee"
        private IMessageFilter oldFilter;
        private IMessageFilter newFilter;

        private bool templateFound;
        private bool initialToolboxVisibility;
        private EnvDTE.Window toolboxWindow;

        /// <summary>
        /// This must run before Register or Unregister; it sets _dte, _tbx and templateFound. It
        /// returns false when the ProgID is unknown, when the DTE cannot be created, or when the
        /// toolbox object is unavailable. It returns true without a toolbox when no template
        /// exists, and Register and Unregister then do nothing. Any other exception is logged and
        /// rethrown. Close must follow, even after a failure, to quit the IDE and restore the
        /// message filter.
        /// </summary>
        public bool Initialize(string DTEProgID)
        {
            try
            {
                Program.writeLineLog("");
                Program.writeLineLog("initializing toolbox registration for " + DTEProgID);

                // Prevent call rejected by callee RPC errors
                newFilter = new CommonToolsRegistryComponent.MessageFilter();
                oldFilter = null;
                // The filter is registered before the DTE is created, so busy rejections from the
                // out-of-process IDE are retried instead of failing. The previous filter is kept
                // so Close can restore it.
                int hr2 = CoRegisterMessageFilter(newFilter, out oldFilter);
                if (hr2 >= 0)
                {
                    Program.writeLineLog("Registered MessageFilter");
                }
                else
                {
                    Program.writeLineLog("CoRegisterMessageFilter failed: 0x" + hr2.ToString("x"));
                }

                Type type = Type.GetTypeFromProgID(DTEProgID);
                if (type == null) {
                    return false;
                }
                // The second argument allows a non-public constructor.
                _dte = Activator.CreateInstance(type, true) as EnvDTE._DTE;
                if (_dte == null) {
                    return false;
                }

                Program.writeLineLog("created _dte");
                Program.writeLineLog(_dte.Version);

                // This keeps the automated IDE from showing dialogs that would block the
                // unattended run.
                _dte.SuppressUI = true;

                // Open a solution into which the template project will be loaded.
                solution = _dte.Solution as Solution4;
                Program.writeLineLog("Created solution");
 
                // Load 'WindowsControl.zip'.
                string winControlTemplate = "";
                try
                {
                    winControlTemplate = solution.GetProjectTemplate("WindowsControlLibrary.zip", "CSharp");
                    Program.writeLineLog("Found C# template");
                }
                catch (System.IO.FileNotFoundException)
                {
                    Program.writeLineLog("CSharp template not found");
                }

                // The C# template is tried first and the VB template is the fallback. Only when
                // both are missing is the toolbox work skipped, and even then Initialize still
                // succeeds.
                if (winControlTemplate.Length == 0) 
                {
                    try 
                    {
                        winControlTemplate = solution.GetProjectTemplate("WindowsControl.zip", "VisualBasic");
                        Program.writeLineLog("Found VB template");
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        Program.writeLineLog("Visual Basic template not found");

                        templateFound = false;
                        return true;
                    }
                
                }
                templateFound = true;

                // Create a temporary project from the template in a temp directory.
                tempSolutionDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("B"));
                string tempProjectDirectory = System.IO.Path.Combine(tempSolutionDirectory, "IBMTempProject");
                string tempProjectName = "IBMTempProject";
                solution.AddFromTemplate(winControlTemplate, tempProjectDirectory, tempProjectName, true);
                Program.writeLineLog("Created temp project");


                // Disable use of vshost  to avoid VsHost.exe.config file from dirtied during build
                // of the template project
                EnvDTE.Project tProj = solution.Projects.Item(1);
                EnvDTE.Configuration config = tProj.ConfigurationManager.ActiveConfiguration;
                config.Properties.Item("UseVSHostingProcess").Value = false;

                Program.writeLineLog("Disabled vshost");

                // Ensure Toolbox is displayed, which guarantees that it is initialized.
                String TOOLBOX_GUID = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";
                toolboxWindow = _dte.Windows.Item(TOOLBOX_GUID);
                // The current visibility is saved so that Close can put the toolbox back as it was
                // after Activate forces it open.
                initialToolboxVisibility = toolboxWindow.Visible;
                toolboxWindow.Activate();
                
                // Confirm that we can get an EnvDTE.ToolBox object.
                _tbx = toolboxWindow.Object as EnvDTE.ToolBox;
                if (_tbx == null)
                {
                    Program.writeLineLog("_tbx == null");
                    return false;
                }

                // This is here because the Toolbox interface has difficulty when MessageBoxes 
                // are used and when the properties window is not opened.
                _dte.ExecuteCommand("View.PropertiesWindow", string.Empty);
                Program.writeLineLog("executed View.PropertiesWindow");

                // The list is empty here. ResetToolBoxTab, DeleteToolBoxTab and Register work only
                // on what _comps holds, so with no entries they change nothing.
                _comps = new CompInfo[] {};
            }
            catch (Exception e)
            {
                Program.writeLineLog(e.ToString());
                throw;
            }            
            
            return true;
        }


        public bool Close()
        {
            if (toolboxWindow != null)
            {
                toolboxWindow.Visible = initialToolboxVisibility;
            }

            // Clean up: close solution and cleanup the template project.
            if (solution != null)
            {
                // Passing false closes the solution without saving the temporary project.
                solution.Close(false);
                solution = null;
                Program.writeLineLog("Closed solution");
            }

            if (_dte != null)
            {
                _dte.Quit();
                _dte = null;
                Program.writeLineLog("Closed _dte");
            }

            // Try multiple times in case RPC connection isn't broken immediately when solution.Close() 
            // or _dte.Quit() called above are called
            if ((tempSolutionDirectory != null) && Directory.Exists(tempSolutionDirectory))
            {
                // There are at most 10 attempts, 100 ms apart, and only for
                // UnauthorizedAccessException while the IDE still holds files. Any other error is
                // logged once and the loop ends. Success breaks out as well.
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        Directory.Delete(tempSolutionDirectory, true);
                        Program.writeLineLog("Deleted " + tempSolutionDirectory);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Program.writeLineLog("UnauthorizedAccessException deleting directory " + tempSolutionDirectory);
                        Program.writeLineLog(ex.Message);

                        System.Threading.Thread.Sleep(100);
                        Program.writeLineLog("Retrying");
                        continue;
                    }
                    catch (Exception e)
                    {
                        Program.writeLineLog("Error deleting directory " + tempSolutionDirectory);
                        Program.writeLineLog(e.Message);
                    }
                    break;
                }
            }

            // Collecting and finalizing releases the remaining COM references to the IDE before
            // the filter is swapped back.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            // Unregister message filter handler
            IMessageFilter newFilter = null; 
            // Reinstating the saved filter removes this class's filter. The returned filter is not
            // used.
            int hr2 = CoRegisterMessageFilter(oldFilter, out newFilter);
            if (hr2 >= 0)
            {
                Program.writeLineLog("Unregistered MessageFilter");
            }
            else
            {
                Program.writeLineLog("CoRegisterMessageFilter failed: 0x" + hr2.ToString("x"));
            }

            Program.writeLineLog("finished registering toolbox");
            return true;
        }


        // This method checks to see if each item in the toolBox is one of the items we're 
        // registering, and sets the _toolboxItem member of each matching CompInfo.
        private void ResetToolBoxTab(EnvDTE.ToolBoxTab tab)
        {
            // Matching is by display name only. An item with the same name from another assembly
            // also counts as present.
            foreach(EnvDTE.ToolBoxItem item in tab.ToolBoxItems)
            {
                foreach(CompInfo comp in _comps)
                {
                    if (item.Name.Equals(comp._name))
                    {
                        comp._toolboxItem = true;
                        Program.writeLineLog("found toolbox item " + comp._name);
                    }
                }
            }
        }


        private void DeleteToolBoxTab(EnvDTE.ToolBoxTab tab)
        {
            // Walk the ToolboxItems backwards in order to prevent re-indexing from happening.
            for (int i = (tab.ToolBoxItems.Count - 1); i >= 0; i--)
            {
                EnvDTE.ToolBoxItem item = tab.ToolBoxItems.Item(i + 1);
                for (int j = 0; ((item != null) && (j < _comps.Length)); j++)
                {
                    if (item.Name.Equals(_comps[j]._name))
                    {
                        item.Delete();
                        // Setting item to null ends the inner loop, so each item is deleted at
                        // most once.
                        item = null;
                        Program.writeLineLog("deleted toolbox item " + _comps[j]._name);
                    }
                }
            }
        }


        public bool Register()
        {
            Program.writeLineLog("");
            Program.writeLineLog("registering toolbox");
            bool success = true;

            // If there is no toolbox, the user probably specified /NoVS_registration            
            if (templateFound)
            {
                EnvDTE.ToolBoxTabs toolBoxTabs = _tbx.ToolBoxTabs;
                EnvDTE.ToolBoxTab dataTab = null;
                // A missing "Data" tab shows up as an ArgumentException from Item, and the tab is
                // then created. A new tab has no items, so it does not need to be reset.
                try
                {
                    dataTab = toolBoxTabs.Item(DB2Constants.DB2_TOOLTAB_NAME);
                    Program.writeLineLog("found data tab");
                    ResetToolBoxTab(dataTab);
                    Program.writeLineLog("Reset data tab");
                }
                catch (ArgumentException)
                {
                    dataTab = toolBoxTabs.Add(DB2Constants.DB2_TOOLTAB_NAME);
                    Program.writeLineLog("Added data tab");
                }

                dataTab.Activate();
                Program.writeLineLog("Activated tool tab");

                int numCommonTools = _comps.Length;
                string progId = String.Empty;
                Program.writeLineLog("Before: toolbox contains: ");
                foreach (EnvDTE.ToolBoxItem tbi in dataTab.ToolBoxItems)
                {
                    Program.writeLineLog("\t" + tbi.Name);
                }

                for (int i = 0; i < numCommonTools; i++)
                {
                    if (!_comps[i]._toolboxItem)
                    {
                        progId = String.Format("{0}, {1}", _comps[i]._className,
                                                             _comps[i]._assemblyName);

                        Program.writeLineLog("Adding toolbox item " + _comps[i]._name + " with " + progId);
                        dataTab.ToolBoxItems.Add(_comps[i]._name, progId, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                    }
                }

                Program.writeLineLog("After: toolbox contains: ");
                foreach (EnvDTE.ToolBoxItem tbi in dataTab.ToolBoxItems)
                {
                    Program.writeLineLog("\t" + tbi.Name);
                }
                // success is never set false, so this always logs success. Failures surface only
                // as exceptions.
                Program.writeLineLog("Registration " + (success ? "suceeded" : "failed"));
            }

            return success;
        }
        
        public bool Unregister()
        {
            Program.writeLineLog("");
            Program.writeLineLog("unregistering toolbox");

            if (templateFound)
            {
                EnvDTE.ToolBoxTabs toolBoxTabs = _tbx.ToolBoxTabs;
                EnvDTE.ToolBoxTab dataTab = null;
                try
                {
                    dataTab = toolBoxTabs.Item(DB2Constants.DB2_TOOLTAB_NAME);
                    DeleteToolBoxTab(dataTab);

                    Program.writeLineLog("Deleted toolbox tab");
                }
                catch (ArgumentException)
                {
                    Program.writeLineLog("Nothing to uninstall");
                }
            }

            Program.writeLineLog("finisihed unregistering toolbox");
            return true;
        }
    }
    
    class VS2017
    { 
        // Ref: https://docs.microsoft.com/en-us/dotnet/framework/interop/error-codes-the-com-additions-to-hresult
        const Int32 REGDB_E_CLASSNOTREG = -2147221164;
        private static string defaultVSAIPath = "C:\\Program Files (x86)\\IBM\\IBM Database Add-Ins for Visual Studio";
        private static string actualVSAIPath = string.Empty;
        public static StreamWriter log;

        /// <summary>
        /// this method let us know how many VS 2017 instances are there installed in client's machine
        /// </summary>
        public static int VS2017InstanceCount()
        {
            writeLineLog("\nInside of VS2017InstanceCount "); 
            writeLineLog("\nTrying to find the install count of VS1017");
            Int32 instanceCount = 0;
            try
            {
                var query = new SetupConfiguration(); // CLSID_SetupConfiguration                         
                // The query API is a COM API, which means all arguments are in/out.
                var query2 = (Microsoft.VisualStudio.Setup.Configuration.ISetupConfiguration2)query;
                var enumInstances = query2.EnumAllInstances();
                var helper = (Microsoft.VisualStudio.Setup.Configuration.ISetupHelper)query;
                // Next fills a one-element array, so instances are fetched one at a time until
                // fetched is 0.
                var instances = new ISetupInstance[1];

                int fetched; 
                do {                   
                    enumInstances.Next(1, instances, out fetched);

                    if (fetched > 0)
                        instanceCount++;                   
                }  while (fetched > 0);
            }
            catch (System.Exception exc)
            {
                writeLineLog("\n Some issue in finding VS2017 instance count, may be VS2017 is not installed : " + exc.Message);
            }
            writeLineLog("\nFound " + instanceCount + " instances of VS2017 ");
            writeLineLog("\n Exit of VS2017InstanceCount ");

            return instanceCount;
        }

      
        /// <summary>
        /// this method let us register VS2017 by copying the pkg file into the folder "C:\Program Files (x86)\Microsoft  Visual Studio\2017
        /// \&lt;ProductOffering&gt;\Common7\IDE\Extensions\ProTools\"
        /// and then using devenv by process API we do updateconfiguration 
        /// </summary>
        public static int RegisterVS2017(bool ignoreCfg, string InstalledDir, bool installMode)
        {
            try
            {
                writeLineLog("\n Inside of RegisterVS2017 ");
                // The config file is read unless ignoreCfg is set and a directory is given. An
                // empty InstalledDir always falls back to the config entry.
                if (ignoreCfg == false || (ignoreCfg == true && String.IsNullOrEmpty(InstalledDir)))
                {
                    ProcessConfigFile();
                }
                else
                {
                    actualVSAIPath = InstalledDir;
                }

                var query = new SetupConfiguration(); // CLSID_SetupConfiguration                         
                // The query API is a COM API, which means all arguments are in/out.
                var query2 = (Microsoft.VisualStudio.Setup.Configuration.ISetupConfiguration2)query;
                var enumInstances = query2.EnumAllInstances();
                var helper = (Microsoft.VisualStudio.Setup.Configuration.ISetupHelper)query;
                var instances = new ISetupInstance[1];

                int fetched;
                int instanceCount = 0;
                
                do {
                    enumInstances.Next(1, instances, out fetched);

                    if (fetched > 0)
                    {                      
                        UpdateThisInstanceWithVS2017Entries(instances[0], helper, installMode);
                        instanceCount++;
                    }
                }   while (fetched > 0);

                writeLineLog("\n Exit of RegisterVS2017 ");
                // The count includes instances whose update failed because of denied access, since
                // UpdateThisInstanceWithVS2017Entries handles that itself.
                return instanceCount;
            }
            catch (System.Exception ex)
            {
                writeLineLog("Some issue in registering VS2017 " + ex.Message);
                // Any failure, including a missing setup configuration class, reports 0 instances
                // instead of throwing.
                return 0;
            }
        }

        /// <summary>
        /// this method let us process the config file so that we can get the user defined path if any
        /// </summary>
        private static void ProcessConfigFile()
        {
            try
            {
                // A missing key gives null. CopyPkgFiles treats that like the default path and
                // leaves the file unchanged.
                actualVSAIPath = System.Configuration.ConfigurationManager.AppSettings["VSAIINSTALLPATH"];
            }
            catch (Exception exc)
            {
                writeLineLog("Error reading the config entry  VSAIINSTALLPATH : " + exc.Message);

            }
        }

        private static void UpdateThisInstanceWithVS2017Entries(ISetupInstance instance, ISetupHelper helper, bool installMode)
        {
           string dstPath = string.Empty;
            try
            {
                var instance2 = (ISetupInstance2)instance;
                var state = instance2.GetState();

                writeLineLog("\n Inside UpdateThisInstanceWithVS2017Entries");
                var installationVersion = instance.GetInstallationVersion();
                var version = helper.ParseVersion(installationVersion);
              
                dstPath = System.IO.Path.Combine(instance2.GetInstallationPath(), "Common7\\IDE\\Extensions\\ProTools\\");
             
                // Reading the ACL is a probe. It throws UnauthorizedAccessException before
                // anything is copied or removed, and the instance is then skipped. A missing
                // folder throws DirectoryNotFoundException, and the instance is skipped as well.
                var dacl = Directory.GetAccessControl(dstPath);

                writeLineLog("\nSeems to have access to VS folder ..");

                if (installMode)
                {
                    CopyPkgFiles(dstPath);
                }
                else
                {
                    RemovePkgFiles(dstPath);
                }
               
                var devenvPath = System.IO.Path.Combine(instance2.GetInstallationPath(), "Common7\\IDE\\devenv.exe");

                try
                {
                    // The IDE refresh is started and not awaited, and it runs after both install
                    // and removal so the IDE picks up the change. A start failure goes to the
                    // console, not the log.
                    System.Diagnostics.Process.Start(devenvPath, " /UpdateConfiguration /Log");
                }
                catch (System.Exception exc)
                {
                    Console.WriteLine("\n Error in calling devenv UpdateConfiguration :  " +  exc.Message);
                }
            }
            catch (UnauthorizedAccessException)
            {
                writeLineLog("\n No Write access to the folder.Please provider write access to the folder: " + dstPath + " and try again...");
                return;
            }
            catch (DirectoryNotFoundException)
            {
                writeLineLog("\n Folder not found: " + dstPath);
                return;
            }
            writeLineLog("\n Exit UpdateThisInstanceWithVS2017Entries");

        }

        private static void CopyPkgFiles(string pkgDirPath)
        {
            string dstPath = string.Empty;

            try
            {
                writeLineLog("\n Inside CopyPkgFiles");                
                var installedPath = System.Reflection.Assembly.GetExecutingAssembly().Location;               
               
                int lastIndx = installedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                // This cuts the file name off the path, leaving the directory the pkgdef file is
                // copied from.
                installedPath = installedPath.Substring(0, lastIndx);

                var srcPath = System.IO.Path.Combine(installedPath, "IBMVSAI.pkgdef");
                dstPath = System.IO.Path.Combine(pkgDirPath, "IBMVSAI.pkgdef");

                writeLineLog("Copying the pkgdef file from  : " + srcPath + " to destination : " + dstPath);
                // true overwrites an existing file from an earlier install.
                System.IO.File.Copy(srcPath, dstPath, true);

            }
            catch (System.Exception exc)
            {
                writeLineLog("Error in copying the files  " + exc.Message);
            }

            // lets go for searching and replacing the content inside pkg def file
          
            if (!String.IsNullOrEmpty(actualVSAIPath) &&  (String.Compare(actualVSAIPath, defaultVSAIPath) != 0))
            {
                try
                {
                    writeLineLog("dstPath : " + dstPath);
                    writeLineLog("defaultVSAIPath : " + defaultVSAIPath);
                    writeLineLog("actualVSAIPath : " + actualVSAIPath);

                    System.IO.File.WriteAllText(dstPath, File.ReadAllText(dstPath).Replace(defaultVSAIPath, actualVSAIPath));

                }
                catch (System.Exception exc)
                {
                    writeLineLog("Error in replacing the text in  " + dstPath  + " File. " + exc.Message);
                }
            }
            writeLineLog("Exit CopyPkgFiles");
        }
  
        private static void RemovePkgFiles(string pkgDirPath)
        {
            writeLineLog("Inside RemovePkgFiles");

            string dstPath = System.IO.Path.Combine(pkgDirPath, "IBMVSAI.pkgdef");

            try
            {
                // Delete does not throw when the file is already gone, so repeated uninstalls are
                // harmless.
                System.IO.File.Delete(dstPath);

            }
            catch (System.Exception exc)
            {
                writeLineLog("Error in removing the pkg file from VS directory :  " + dstPath + " File. " + exc.Message);
            }
            writeLineLog("Exit RemovePkgFiles");
        }
        /// <summary>
        /// Logging never throws, and nothing is written until log is set. Every line is flushed, so
        /// the log survives a crash.
        /// </summary>
        internal static void writeLineLog(string content)
        {
            try
            {
                if (log != null)
                {
                    log.WriteLine(content);
                    log.Flush();
                }
            }
            catch
            {
                // do nothing
            }
        }
    }
}
