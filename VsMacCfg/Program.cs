/*
 * Edits the .NET Framework 2.0 machine.config so that the runtime loads a fixed list of
 * assemblies, plus the satellite resource assemblies of one of them, from a directory given on the
 * command line, or removes those entries again. Main saves the COMPLUS_NoGuiFromShim environment
 * variable and overrides it, then calls Run. Run parses the options, finds machine.config through
 * the Framework InstallRoot in the registry, and fills a name-to-flag dictionary from the assembly
 * table. ProcessConfigFile loads the file as an XmlDocument, adds or removes dependentAssembly
 * entries under runtime, and saves it unless -nosave was given. Any failure reported through
 * ProgramExit ends the process at once with its exit code, after closing the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;
using System.Security;
using System.Diagnostics;

namespace IBM.Data.Tools
{
  /// <summary>
  /// One instance, created in Main, carries the parsed option flags, the paths read from the
  /// registry and the tables of assemblies for a single run.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
    public sealed class VsMacCfg
    {
        /// <summary>
        /// Set only by -silent. When true, the console gets neither the completion line nor the
        /// exit-code text from ProgramExit, and Run leaves COMPLUS_NoGuiFromShim at the value 1
        /// that Main gave it until Main restores it.
        /// </summary>
        private bool _bSilentSpecifiedExplictly = false;
        /// <summary>
        /// Set by -info. Run then lists the runtime section through DisplayInfo instead of changing
        /// the file, whatever register or unregister options were also given.
        /// </summary>
        private bool _bDisplayInfo = false;
        /// <summary>
        /// Set by -unregister together with clearing _bRegister. In this file it is only written to
        /// the log.
        /// </summary>
        private bool _bUninstallAll = false;
        /// <summary>
        /// Chooses between adding and removing entries. It starts true, so register is the default.
        /// -unregister and -info clear it, a later -register sets it again, and the last of these
        /// on the command line wins.
        /// </summary>
        private bool _bRegister = true;
        /// <summary>
        /// While true, Log writes nothing to the console. It starts true, so output stays hidden
        /// unless an option starting with v or -info clears it. -silent sets it back.
        /// </summary>
        private bool _bSilent = true;
        /// <summary>
        /// Cleared by -nosave. The document is still edited in memory and logged, but
        /// ProcessConfigFile does not write it back to disk.
        /// </summary>
        private bool _bSave = true;
        /// <summary>
        /// Opened from the -log option only after all arguments are parsed, so earlier log lines
        /// never reach the file. It stays null when no log file was asked for, and ProgramExit
        /// flushes and closes it before exiting.
        /// </summary>
        private StreamWriter _LogWriter = null;
        /// <summary>
        /// Static so that the static Main can hold the value the variable had before the run and
        /// put it back afterwards. It is null when the variable was unset.
        /// </summary>
        private static string _NOGUIFROMSHIM = "0";
        /// <summary>
        /// Directory given with -toolspath. It is kept only in register mode, after the directory
        /// was found to exist, and every codeBase href is built by appending a backslash and a file
        /// name to it.
        /// </summary>
        private string _vstoolsPath = string.Empty;
        /// <summary>
        /// Framework InstallRoot from the registry, forced to end in a directory separator so that
        /// the version folder can be appended directly.
        /// </summary>
        private string _FWInstallRoot = string.Empty;
        /// <summary>
        /// Full path of the Framework 2.0 machine.config. It stays empty when AnalyzeMachine cannot
        /// find the file, and Run then skips both the listing and the edit.
        /// </summary>
        private string machineConfigFile = string.Empty;
        
    [DllImport("Kernel32.dll")]
    public static extern int SetEnvironmentVariable(string name, string value);
    
        /// <summary>
        /// Names of the assemblies that get redirect entries. The name at position i goes with
        /// position i of allToolsAssemblyVersions and allToolsAssemblyKeys, because the add loops
        /// read those arrays at the name's position, so the order must be kept in step. Run adds
        /// each lowercased name with Dictionary.Add, which throws on a repeated key, so the names
        /// must differ even when case is ignored.
        /// </summary>
        private string[] allToolsAssemblies =  new string[] 
            {
                "ActiproSoftware.Shared.WinForms",
                "ActiproSoftware.SyntaxEditor.WinForms",
                "ActiproSoftware.Wizard.WinForms",
                "C1.Win.C1FlexGrid.2",
                "C1.Win.C1FlexGrid.Classic.2",
                "MindFusion.Common.WinForms",
                "MindFusion.Diagramming",
                "MindFusion.Diagramming.WinForms",
                "MindFusion.Diagramming.WinForms.Controls",
                "MindFusion.Scripting",
                "MindFusion.Barcodes",
                "MindFusion.Licensing",
                "MindFusion.Common",
                "MindFusion.Graphs",
                "db2vc2cs91",
                "db2vcmui91",
                "db2vcnui91",
                "db2vcutl91",
                "db2vdbax91",
                "db2vmdlx91",
                "db2vutlx91",
                "db2vwiz91",
                "IBM.Data.Tools.Debugger",
                "IBM.Data.Tools.Extension.Common",
                "IBM.Data.Tools.ModelExtension.DbExtension",
                "IBM.Data.Tools.Provider.DB2",
                "IBM.Data.Tools.Provider.Informix",
                "LandaNex",
                "BravoZa",
                "RenbeVio",
                "db2vstri91",
                "db2vstrt91",
                "db2vdbg91",
                "db2vdbgi91",
                "db2vedt91",
                "db2vls91",
                "db2voptk91",
                "db2vpr91",
                "db2vutil91",
                "db2vwizh91",
                "IBM.Data.Tools.LanguageService.Interop"
            };

        /// <summary>
        /// Version written to the codeBase version attribute for the assembly at the same position
        /// in allToolsAssemblies.
        /// </summary>
        private string[] allToolsAssemblyVersions = new string[]
            {
                "16.1.330.0",
                "16.1.330.0",
                "16.1.330.0",
                "2.0.20172.271",
                "2.0.20172.271",
                "1.0.0.19930",
                "6.4.3.21014",
                "6.4.3.21018",
                "6.4.3.21021",
                "1.0.1.27948",
                "1.0.1.351",
                "1.0.3.25400",
                "1.3.1.18503",
                "2.3.1.35487",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0",
                "9.1.0.0"
            };

        /// <summary>
        /// Public key token written to the assemblyIdentity publicKeyToken attribute for the
        /// assembly at the same position in allToolsAssemblies.
        /// </summary>
        private string[] allToolsAssemblyKeys = new string[] 
            {
                "c27e062d3c1a4763",
                "c27e062d3c1a4763",
                "c27e062d3c1a4763",
                "79882d576c6336da",
                "79882d576c6336da",
                "d4273b2e31cd7ad6",
                "a0d18338041985ba",
                "a0d18338041985ba",
                "a0d18338041985ba",
                "73f9512fb02f1209",
                "b7ce17acfa532ee8",
                "9d02e21d957ddaef",
                "7fed53ada5b92263",
                "0d09f0b4914ade28",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208",
                "7c307b91aa13d208"
            };

        /// <summary>
        /// Cultures of the satellite resource assemblies
        /// </summary>
        string [] cultures = new string[]
            {
                "de-DE",
                "es-ES",
                "fr-FR",
                "it-IT",
                "ja-JP",
                "ko-KR",
                "zh-CN",
                "zh-TW"
            };

        /// <summary>
        /// All state comes from the field initializers. Nothing is read from the machine until Run.
        /// </summary>
        public VsMacCfg()
        {
        }
        
        /// <summary>
        /// Configures the Framework 2.0 machine.config to redirect the tools assemblies.
        /// </summary>
        [STAThread]
        static void Main(string[] rgArgs)
        {
            // Any exception that escapes Run is printed and turned into EXIT_UNKNOWN_ERROR. The
            // argument parser rethrows what it catches, so such errors arrive here, for example
            // -log given as the last argument with no file name.
            try
            {
                // A single instance holds every option flag and path for this run.
                VsMacCfg cfg = new VsMacCfg();
                
                // capture the correct value of the enviroment variable
                _NOGUIFROMSHIM = cfg.GetEnvironmentVariable("COMPLUS_NoGuiFromShim");
                // The earlier value is read before it is forced to 1 for the argument parsing in
                // Run. GetEnvironmentVariable returns null when the variable was unset.
                SetEnvVariable("COMPLUS_NoGuiFromShim", "1");

                // Run can end the process through ProgramExit, which calls Environment.Exit, so
                // the restore below runs only when Run returns normally.
                cfg.Run(rgArgs);

                // reset it
                SetEnvVariable("COMPLUS_NoGuiFromShim", _NOGUIFROMSHIM);

            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
                // Exits with the code directly rather than through ProgramExit, so the friendly
                // exit-code text is not printed for these errors.
                Environment.Exit((int)EXITRC.EXIT_UNKNOWN_ERROR);
            }
        }

        /// <summary>
        /// The order of steps matters. ProcessArgs sets the flags and may end the process,
        /// AnalyzeMachine fills machineConfigFile, and assembliesToAddlist must be filled before
        /// ProcessConfigFile reads it.
        /// </summary>
        private void Run(string[] rgArgs)
        {
            // Process the args passed into the program.
            ProcessArgs(rgArgs);

            // Without an explicit -silent the variable gets its original value back right after
            // parsing. With -silent it stays 1 until Main restores it at the end.
            if (_bSilentSpecifiedExplictly == false)
            {
                // reset it
                SetEnvVariable("COMPLUS_NoGuiFromShim", _NOGUIFROMSHIM);
            }

            // The lines below reach the console only under -v or -info, because Log checks
            // _bSilent. They reach the log file whenever -log was given.
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Log("Current Locale: " + System.Globalization.CultureInfo.CurrentCulture.Name);
            Log(assembly.FullName);
            Log(assembly.CodeBase);
            Log("Environment: " + Environment.Version);
            Log("CLR Dir    : " + GetFrameworkDirectory());
            Log("UserName   : " + Environment.UserName);
            Log("UserDomain : " + Environment.UserDomainName);
            Log("Machine    : " + Environment.MachineName);
            Log("OSVersion  : " + Environment.OSVersion.ToString());
            Log("CurrentDir : " + Environment.CurrentDirectory);
            Log("CommandLine: " + Environment.CommandLine);
            Log("UserInteractive : " + Environment.UserInteractive);
            Log("Runtime Dir: " + System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory());
            Log("Runtime Ver: " + System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion());
            Log("_bRegister  : " + _bRegister);
            Log("_bSilentSpecifiedExplictly : " + _bSilentSpecifiedExplictly);
            Log("_bUninstallAll : " + _bUninstallAll);

            // Must run before the file is processed. It sets _FWInstallRoot and machineConfigFile
            // from the registry, or leaves them empty when the Framework keys or the file are
            // missing.
            AnalyzeMachine();
            // Every name starts flagged true, meaning an entry still has to be added.
            // AddProviderToMachineConfig sets a flag to false when the file already has an entry
            // of that name, and RemoveProviderFromMachineConfig uses the keys only to recognise
            // listed entries.
            foreach (string name in allToolsAssemblies)
            {
                assembliesToAddlist.Add(name.ToLowerInvariant(), true);
            }

            if (_bRegister)
            {
                Log("_vstoolsPath  : " + _vstoolsPath);
            }
            // Logged in every mode, even when empty, so the log shows whether a config file was
            // found.
            Log("Framework 2.0 config file : " + machineConfigFile);
            
            // -info takes precedence over register and unregister. With it set, the file is only
            // read and listed, never saved.
            if (_bDisplayInfo)
            {
                // FX 2.0
                DisplayInfo();
            }
            else
            {
                // FX 2.0
                if (String.Empty != machineConfigFile)
                {
                    // The last argument, 2, selects the branch in AddProviderToMachineConfig that
                    // may create a new binding block, which it does only for values from 2 to 3.
                    ProcessConfigFile(machineConfigFile, _vstoolsPath, _bRegister, 2);
                }
            }

            if (_bSilentSpecifiedExplictly==false)
            {
                // Printed only when -silent was not given, and only on a normal return. Failures
                // either exit inside ProgramExit or go to the catch in Main, so they never get
                // here.
                Console.WriteLine("Program completed successfully");
            }
        }
        /// <summary>
        /// Lists every element directly under configuration/runtime through Log, one tag per line,
        /// without changing the file. LoadMachineConfig ends the process itself when the file
        /// cannot be loaded, so the catch here sees only failures of the query or of logging.
        /// </summary>
        private void DisplayInfo()
        {
            Log("_______________________________________________________");
            Log("DisplayInfo()");
            Log("_______________________________________________________");

            try
            {
                // FX 2.0
                if (String.Empty != machineConfigFile)
                {
                    Log("");
                    Log("Examing - " + machineConfigFile);
                    // List all children of the runtime element
                    string xpath = "/configuration/runtime/*";
                    XmlDocument configDoc = LoadMachineConfig(machineConfigFile);
                    // The path starts at the document root, so it matches only when the root
                    // element is named configuration. The * matches element children of runtime of
                    // any name or namespace.
                    XmlNodeList providerList = configDoc.SelectNodes(xpath);

                    foreach (XmlNode provider in providerList)
                    {
                        // The true flag makes Log break the markup after every '>' so that each
                        // tag is printed on its own line.
                        Log(provider.OuterXml,true);
                    }
                }
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
            }
        }
        
        private void DisplayDirectory(string dir)
        {
            if (Directory.Exists(dir) == true)
            {
                Log("Directory: " + dir);
                DirectoryInfo fi = new DirectoryInfo(dir);
                if (fi.Exists == true)
                {
                    FileInfo[] files = fi.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        Log(file.FullName);
                    }
                    DirectoryInfo[] directories = fi.GetDirectories();
                    foreach (DirectoryInfo d in directories)
                    {
                        DisplayDirectory(d.FullName);
                    }
                }
            }
        }
        /// <summary>
        /// Locates the Framework install root and the Framework 2.0 machine.config
        /// from the registry.
        /// </summary>
        private void AnalyzeMachine()
        {
            // Only the existence of the Policy\v2.0 key is checked. The config path itself is
            // built from InstallRoot and the fixed folder v2.0.50727, not read from that key.
            string baseDotNetFxRegKey = @"SOFTWARE\MICROSOFT\.NETFRAMEWORK";
            // FX 2.0
            string frameworkV2 = @"SOFTWARE\MICROSOFT\.NETFRAMEWORK\POLICY\v2.0";

            RegistryKey lm = Registry.LocalMachine;
            RegistryKey fxKey = null;

            // RegistryOpenSubKey returns null for a missing key and ends the process on access or
            // other errors, so a null here means the Framework key is absent, and the method
            // returns with nothing set.
            fxKey = RegistryOpenSubKey(lm, baseDotNetFxRegKey);
            if (fxKey != null)
            {
                // Obtain the path where Framework is installed
                string frameworkInstallRoot = RegistryGetValue(fxKey, "InstallRoot");
                DirectoryInfo dirInfo = new DirectoryInfo(frameworkInstallRoot);

                if (dirInfo.Exists)
                {
                    _FWInstallRoot = frameworkInstallRoot;
                    // Adds a separator only when one is missing. An InstallRoot of
                    // C:\Windows\Microsoft.NET\Framework becomes
                    // C:\Windows\Microsoft.NET\Framework\, while a value that already ends in a
                    // backslash is kept as it is.
                    if (!_FWInstallRoot.Trim().EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        _FWInstallRoot += Path.DirectorySeparatorChar;
                    }

                }
            }
            else
            {
                // FX 2.0 is the minimum framework we would install these tools.
                return;
            }
    
            // Obtain the FX 2.0 config files path
            fxKey = RegistryOpenSubKey(lm, frameworkV2);

            // The key only gates the lookup. None of its values are read.
            if (fxKey != null)
            {
                // the framework we're interested in

                string machineConfigFileFx2 = null;

                Log("Registry says Framework v2.0 is installed");
                //Example: C:\Windows\Microsoft.NET\Framework\v2.0.50727\CONFIG\machine.config
                machineConfigFileFx2 = _FWInstallRoot +
                                       @"v2.0.50727" +
                                       Path.DirectorySeparatorChar +
                                       @"CONFIG" +
                                       Path.DirectorySeparatorChar +
                                       @"machine.config";
                // A missing file produces only a log line. machineConfigFile then stays empty, and
                // Run changes nothing.
                if (File.Exists(machineConfigFileFx2))
                {
                    machineConfigFile = machineConfigFileFx2;
                }
                else
                {
                    Log("File does not exist: " + machineConfigFileFx2);
                }
            }
            // else nothing to do
            return;
        }
        /// <summary>
        /// A wrapper around RegistryKey.OpenSubKey() that handles the exception.
        /// </summary>
        /// <param name="rootkey">The root key to start from</param>
        /// <param name="subkey">The subkey that we're interested in</param>
        /// <returns>The resultant RegistryKey</returns>
        private RegistryKey RegistryOpenSubKey(RegistryKey rootkey, string subkey)
        {
            // Callers see either an open key or null. Thrown errors lead to ProgramExit, which
            // never returns, so the null that return yields after a failure is never used.
            RegistryKey key = null;
            try
            {
                // OpenSubKey with one argument opens the key read-only and returns null when the
                // subkey does not exist.
                key = rootkey.OpenSubKey(subkey);

            }
            catch (System.Security.SecurityException svc)
            {
                Log(svc.ToString());
                ProgramExit(EXITRC.REGISTRY_SECURITY_EXCEPTION);
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
                ProgramExit(EXITRC.REGISTRY_UNABLE_TO_OPEN_SUBKEY);
            }
            return key;
        }
        /// <summary>
        /// A wrapper around RegistryKey.GetValue() that handles the exception.
        /// </summary>
        /// <param name="key">The key from which the value will be obtained</param>
        /// <param name="value">The value we're interested in</param>
        /// <returns>The resultant string value</returns>
        private string RegistryGetValue(RegistryKey key, string value)
        {
            string val = string.Empty;
            if (key != null)
            {
                try
                {
                    // The cast expects a string value. A missing value comes back as null, and a
                    // value of another registry type makes the cast throw, which ends the process
                    // with REGISTRY_UNABLE_TO_GET_VALUE. A null key gives the empty string.
                    val = (string)key.GetValue(value);
                }
                catch (System.Security.SecurityException svc)
                {
                    Log(svc.ToString());
                    ProgramExit(EXITRC.REGISTRY_SECURITY_EXCEPTION);
                }
                catch (System.Exception e)
                {
                    Log(e.ToString());
                    ProgramExit(EXITRC.REGISTRY_UNABLE_TO_GET_VALUE);
                }
            }
            return val;
        }
        /// <summary>
        /// Sets the variable for this process only. Passing null, as happens when Main restores a
        /// variable that was unset, removes it.
        /// </summary>
        private static void SetEnvVariable(string name, string value)
        {
            Environment.SetEnvironmentVariable( name, value);

        }

        private bool removeDirectory(string szDir)
        {

          bool success = false;
            // Try to remove using the .NET API
            try
            {

                string msg = "Directory.Delete " + szDir;
                Log(msg);

                if (Directory.Exists(szDir))
                {
                    Directory.Delete(szDir, true);
                }
            }
            catch (System.Exception e)
            {
                success = true;
                Log(e.ToString());
            }
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(szDir);
                if (dirInfo.Exists)
                {
                    Log("Removing directory - " + szDir);
                    dirInfo.Delete(true);
                }
            }
            catch (System.Exception e)
            {
                success = true;
                Log(e.ToString());
            }

            return success;

        }
        /// <summary>
        /// Looks into the configFile and find the correct XML nodes then
        /// creates new nodes to inform the runtime where the tools assemblies
        /// will be. When the -unregister option was specified the nodes
        /// are removed instead.
        /// </summary>
        /// <param name="configFile"></param>
        /// <param name="vstoolsPath"></param>
        /// <param name="bRegister"></param>
        private void ProcessConfigFile(string configFile, string vstoolsPath, bool bRegister, int iFWVersion)
        {
            // Both modes load the file, edit it in memory and save it back to the same path.
            // iFWVersion is only passed on to the add step.
            Log("_______________________________________________________");
            Log("ProcessConfigFile");
            Log("   configFile = " + configFile);
            Log("   vstoolsPath    = " + vstoolsPath);
            Log("   bRegister  = " + bRegister);
            Log("   iFWVersion = " + iFWVersion);
            Log("_______________________________________________________");

            // An empty path means no machine.config was found, so there is nothing to load.
            if (configFile == null || configFile == string.Empty)
            {
                return;
            }

            // A load failure ends the process inside LoadMachineConfig, so configDoc is always a
            // parsed document after this line.
            XmlDocument configDoc = LoadMachineConfig(configFile);

            // Adding and removing both edit the same in-memory document. Nothing reaches the disk
            // until the save below.
            if (bRegister)
            {
                AddProviderToMachineConfig(configDoc, vstoolsPath, iFWVersion);
            }
            else
            {
                RemoveProviderFromMachineConfig(configDoc);
            }

            // With -nosave the changes are visible only in the log output. Save overwrites the
            // file in place, and a failure such as a locked file ends the process with
            // EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG.
            if (_bSave)
            {
                Log("Saving " + configFile);
                try
                {
                    configDoc.Save(configFile);
                }
                catch (System.Exception e)
                {
                    Log(e.ToString());
                    ProgramExit(EXITRC.EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG);
                }
            }
        }
        /// <summary>
        /// Adds dependentAssembly nodes to the machine.config. 
        /// The nodes store the name and location of the tools
        /// assemblies and their resource assemblies, so that the
        /// runtime loads them from the tools install directory.
        /// </summary>
        /// <param name="configDoc"></param>
        /// <param name="vstoolsPath"></param>
        /// <param name="iFWVersion"></param>
        private void AddProviderToMachineConfig(XmlDocument configDoc, string vstoolsPath, int iFWVersion)
        {
            /* Example:
           <configuration>
                <runtime>
                    <assemblybinding xmlns="urn:schemas-microsoft-com:asm.v1" appliesTo="v2.0.50727"> 
                               <dependentAssembly>
                            <assemblyIdentity name="IBM.Data.Tools.Debugger" publicKeyToken="7c307b91aa13d208" culture="" />
                            <codeBase version="9.1.0.0"  href="D:\vstools\bin\IBM.Data.Tools.Debugger.dll"/>
                        </dependentAssembly>
                        " ... one node for each assembly
                    </assemblybinding>
                </runtime>
           </configuration>
         */


            // Grab the root element
            XmlElement root = configDoc.DocumentElement;

            // Works in three steps: find or create runtime, merge missing entries into an existing
            // v2.0.50727 assemblyBinding block, or else create such a block holding every entry.
            Log("The document root element is " + root.Name);

            XmlElement runtimeElement = null;

            XmlNodeList childs = root.ChildNodes;
            // Only direct element children of the root are examined. The first one named runtime,
            // ignoring case and surrounding spaces, is used. Comments and text nodes fail the cast
            // and are skipped.
            for (int i = 0; i < childs.Count; i++)
            {
                XmlElement childElem = childs[i] as XmlElement;
                
                if (childElem != null)
                {
                    Log("Root child element: " + childElem.Name);
                    if (childElem.Name.Trim().Equals(@"runtime", StringComparison.OrdinalIgnoreCase))
                    {
                        //Found valid runtime element
                        runtimeElement = childElem;
                        break;
                    }
                }
            }  // end-for each child of the root node


            // A new runtime element is appended at the end of the root, after any existing
            // sections.
            if (runtimeElement == null)
            {
                Log("Unable to locate runtime element. Creating one.");
                //create it
                runtimeElement = configDoc.CreateElement("runtime");
                root.AppendChild(runtimeElement);
            }

            // Stays false unless an assemblyBinding with appliesTo v2.0.50727 is found. Only then
            // is a new block created further down.
            bool assemblyBindingExists = false;


            // locate the element we'd like to insert and replace.
            XmlNodeList runtimeChilds = runtimeElement.ChildNodes;
            // runtimeChilds is a live list, but new entries are appended inside the found block
            // and not to runtime itself, so its count stays stable during this loop.
            for (int i = 0; i < runtimeChilds.Count; i++)
            {
                XmlElement dependent = runtimeChilds[i] as XmlElement;
                if (dependent != null
                    && dependent.LocalName.Trim().Equals(@"assemblybinding", StringComparison.OrdinalIgnoreCase)
                    )
                {
                    // Attribute lookups ignore case and return an empty string when the attribute
                    // is absent, so a block without appliesTo is never taken for the 2.0 block.
                    string xmlns = GetAttributeNonCaseSensitive(dependent, "xmlns");
                    string appliesTo = GetAttributeNonCaseSensitive(dependent, "appliesTo");
                    appliesTo.Trim().ToLowerInvariant();

                    Log("Found assemblyBinding xmlns=" + xmlns + " appliesTo=" + appliesTo);
                    // Only blocks for v2.0.50727, compared ignoring case, are touched. Blocks for
                    // other runtimes are left as they are.
                    if (String.Compare(appliesTo, "v2.0.50727", true) == 0)
                    {
                        assemblyBindingExists = true;

                        //
                        // Process the existing dependent assemblies.
                        //
                        XmlNodeList assemblyBindingChildNodes = dependent.ChildNodes;
                        // The count is taken before anything is added, so the scan below covers
                        // only the entries that were already in the file, even though ChildNodes
                        // is live and grows as entries are appended later.
                        int dependentAssemblyCount = 0;
                        if (null != assemblyBindingChildNodes && assemblyBindingChildNodes.Count == 0)
                        {
                            dependentAssemblyCount = 0;
                            Log("There are no dependentAssembly.");

                        }
                        else
                        {
                            dependentAssemblyCount = assemblyBindingChildNodes.Count;
                            Log("There are " + dependentAssemblyCount + " existing dependentAssembly nodes");

                        }

                        // Cultures of the resource entries already present. The culture loop below
                        // skips these, and List.Contains compares them with case, so fr-fr would
                        // not match fr-FR.
                        List<string> existingCultures = new List<string>();
                        for (int j = 0; j < dependentAssemblyCount; j++)
                        {
                            XmlElement idependent = assemblyBindingChildNodes[j] as XmlElement;
                            if (idependent != null)
                            {
                                // Gives the name attribute of the entry's first assemblyIdentity,
                                // or an empty string, which matches no key in the dictionary.
                                string depIdentity = GetDependentAssemblyIdentity(idependent);
                                bool bAdd = false;
                                // Existing entries are matched by name alone, ignoring case.
                                // Version, token and href are not compared, so an entry of the
                                // same name that points elsewhere stays untouched and no second
                                // one is added.
                                if (assembliesToAddlist.TryGetValue(depIdentity.ToLowerInvariant(), out bAdd))
                                {
                                    assembliesToAddlist[depIdentity.ToLowerInvariant()] = false;
                                }
                                if (depIdentity.Equals("IBM.Data.Tools.Extension.Common.resources", StringComparison.OrdinalIgnoreCase))
                                {
                                    existingCultures.Add(GetDependentAssemblyCulture(idependent));
                                }
                                Log(idependent.OuterXml, true);
                            }
                        } // end-for each dependent assembly of the assemblyBinding

                        //
                        // Add tools assembly entries
                        //
                        int icount = 0;
                        // icount follows the name's position so that the version and key arrays
                        // are read at the same index. It advances for every name, whether that
                        // name is added or not.
                        foreach (string fileName in allToolsAssemblies)
                        {
                            bool bAdd = false;
                            if (assembliesToAddlist.TryGetValue(fileName.ToLowerInvariant(), out bAdd))
                            {
                                if (bAdd && 0 == String.Compare(appliesTo, "v2.0.50727", true))
                                {
                                    // The href is vstoolsPath, a backslash, the name and .dll.
                                    // With -toolspath C:\tools\bin, an assembly named X gets
                                    // C:\tools\bin\X.dll.
                                    CreateDependentAssembly(configDoc,
                                        dependent,
                                        allToolsAssemblies[icount],
                                        vstoolsPath+ @"\" + allToolsAssemblies[icount]+".dll", 
                                        allToolsAssemblyVersions[icount],
                                        allToolsAssemblyKeys[icount],
                                        "");
                                }
                            }
                            icount++;
                        }

                        //
                        // Add 'Extension.Common'
                        // resource Entries
                        //
                        foreach (string cn in cultures)
                        {
                            // A culture whose resource entry the block already holds is not added
                            // again, as the tool entries above.
                            if (0 == String.Compare(appliesTo, "v2.0.50727", true) && !existingCultures.Contains(cn))
                            {
                                // Each satellite path puts the culture folder between vstoolsPath
                                // and the file name, so the fr-FR entry points to
                                // C:\tools\bin\fr-FR\ followed by the resources file name.
                                CreateDependentAssembly(configDoc,
                                    dependent,
                                    "IBM.Data.Tools.Extension.Common.resources",
                                    vstoolsPath + @"\" +  cn + @"\IBM.Data.Tools.Extension.Common.resources.dll",
                                    "9.1.0.0",
                                    "7c307b91aa13d208",  // in the satellite assemblies, the public key token is the same as the providers
                                    cn);
                            }
                        }

                    } // end-if found v2.0.50727 assemblyBinding element

                } // end-if found valid xml element (assemblyBinding)
            } // end-elements of runtime element

            // Reached when runtime held no 2.0 block at all. No flag has been cleared in that
            // case, so every listed assembly and all eight cultures are added.
            if (!assemblyBindingExists)
            {
                // Run always passes 2, so this branch is taken. Any value outside 2 to 3 would
                // leave the document without the new block.
                if (iFWVersion >= 2 && iFWVersion < 4)
                {
                    Log("Create assemblyBinding for 2.0.50727");

                    // We're guaranteed that we'll get to create the node here if all else fails
                    XmlElement assemblyBinding = configDoc.CreateElement("assemblyBinding");
                    // The namespace is set as a plain xmlns attribute. CreateDependentAssembly
                    // copies it from here onto every entry it creates inside the block.
                    assemblyBinding.SetAttribute("xmlns", @"urn:schemas-microsoft-com:asm.v1");
                    assemblyBinding.SetAttribute("appliesTo", "v2.0.50727");
                    // The new block is appended after any existing children of runtime.
                    runtimeElement.AppendChild(assemblyBinding);

                    //
                    // Add tools assembly entries
                    //
                    int icount = 0;
                    foreach (string fileName in allToolsAssemblies)
                    {
                        bool bAdd = false;
                        if (assembliesToAddlist.TryGetValue(fileName.ToLowerInvariant(), out bAdd))
                        {
                            if (bAdd)
                            {
                                CreateDependentAssembly(configDoc,
                                    assemblyBinding,
                                     allToolsAssemblies[icount],
                                    vstoolsPath+ @"\" + allToolsAssemblies[icount]+".dll",
                                     allToolsAssemblyVersions[icount],
                                     allToolsAssemblyKeys[icount], "");
                            }
                        }
                        icount++;
                    }

                    //
                    // Add 'Extension.Common'
                    // resource Entries
                    //
                    foreach (string cn in cultures)
                    {
                        // No existing cultures need checking in a newly created block, so all
                        // eight resource entries are appended.
                        CreateDependentAssembly(configDoc,
                            assemblyBinding,
                            "IBM.Data.Tools.Extension.Common.resources",
                            vstoolsPath + @"\" + cn + @"\IBM.Data.Tools.Extension.Common.resources.dll",
                            "9.1.0.0",
                            "7c307b91aa13d208",  // in the satellite assemblies, the public key token is the same as the providers
                            cn);
                    }



                    // Logs the whole new block, one tag per line.
                    Log(assemblyBinding.OuterXml, true);
                }

            }

            // Save below
        }
        /// <summary>
        /// Create a dependentAssembly node for the given assembly, and appends the child nodes
        /// </summary>
        /// <param name="configDoc">Our config file document</param>
        /// <param name="assemblyBindingElement">The element under which we'd dump this assembly dependency information</param>
        /// <param name="provIdentityName">The name of the assembly</param>
        /// <param name="toolsAssemblyCodebase">It's location</param>
        /// <param name="toolsAssemblyVersion">The version of the assembly</param>
        /// <param name="toolsAssemblyKey">The public key token of the assembly</param>
        /// <param name="culture">The culture of the assembly</param>
        private void CreateDependentAssembly(XmlDocument configDoc,
            XmlElement assemblyBindingElement,
            string provIdentityName, 
            string toolsAssemblyCodebase,
            string toolsAssemblyVersion,
            string toolsAssemblyKey,
            string culture)
        {
            // Each entry is built as a detached element and attached to the block only after both
            // of its children are in place.
            XmlElement dependentAssembly = configDoc.CreateElement("dependentAssembly");

            // set the xmlns attribute of the newly created parent node to the same as the parent's
            string xmlns = GetAttributeNonCaseSensitive(assemblyBindingElement, "xmlns");

            // The xmlns value is copied from the enclosing block. When the block has no xmlns, the
            // lookup gives an empty string and the attribute is set to that.
            dependentAssembly.SetAttribute("xmlns", xmlns);

            // dependentAssembly is new and empty here, so the existence checks in
            // AddAssemblyIdentity and AddCodeBase find nothing, and both children are always
            // appended.
            PopulateDependentAssembly(configDoc,
                dependentAssembly,
                provIdentityName,
                toolsAssemblyCodebase,
                toolsAssemblyVersion,
                toolsAssemblyKey,
                culture);


            // Appended after the block's existing children, so new entries come after the ones
            // already in the file.
            assemblyBindingElement.AppendChild(dependentAssembly);

        }
        /// <summary>
        /// Puts assemblyIdentity first and codeBase second inside the entry.
        /// </summary>
        private void PopulateDependentAssembly(XmlDocument configDoc, 
            XmlElement dependentAssembly,
            string toolsAssemblyName,
            string toolsAssemblyCodebase,
            string toolsAssemblyVersion,
            string toolsAssemblyKey,
            string culture)
        {
            AddAssemblyIdentity(configDoc,
                dependentAssembly,
                toolsAssemblyName,
                toolsAssemblyKey,
                culture);

            AddCodeBase(configDoc,
                dependentAssembly,
                toolsAssemblyVersion,
                toolsAssemblyCodebase);

        }
        /// <summary>
        /// Accepts any node. Text, comments and elements without children give an empty string,
        /// which is how callers pass over children that are not entries.
        /// </summary>
        private string GetDependentAssemblyIdentity(XmlNode depAssembly)
        {
            string depNode = string.Empty;
            if (depAssembly.HasChildNodes)
            {
                XmlNodeList depNodes = depAssembly.ChildNodes;
                depNode = GetDependentAssemblyIdentity(depNodes);
            }
            return depNode;
        }
        /// <summary>
        /// Scans only direct children. The first assemblyIdentity ends the search, because
        /// GetAttributeNonCaseSensitive never returns null, so an identity without a name attribute
        /// yields an empty string even if a later one has a name.
        /// </summary>
        private string GetDependentAssemblyIdentity(XmlNodeList depNodes)
        {
            string depNode = string.Empty;
            for (int i = 0; i < depNodes.Count; i++)
            {
                XmlElement depListElem = depNodes[i] as XmlElement;
                if (depListElem != null)
                {
                    // dependentAssembly is further composed of 2 elements:
                    // assemblyIdentity and codeBase.
                    string tag = depListElem.LocalName.Trim().ToLowerInvariant();
                    if (string.Compare(tag, "assemblyidentity", true) == 0)
                    {
                        string depIdentity = GetAttributeNonCaseSensitive(depListElem, "name");
                        if (depIdentity != null)
                        {
                            //ok we know the attribute, set it
                            depNode = depIdentity;
                            break;
                        }
                    } // found assemblyIdentity
                    
                } // found valid xml element assemblyIdentity

            } // for each child of the dependentAssembly node

            return depNode;
        }

        /// <summary>
        /// Same walk as GetDependentAssemblyIdentity, but it reads the culture attribute instead of
        /// the name.
        /// </summary>
        private string GetDependentAssemblyCulture(XmlNode dependentNode)
        {
            string depCulture = string.Empty;
            if (dependentNode.HasChildNodes)
            {
                XmlNodeList depNodes = dependentNode.ChildNodes;
                depCulture = GetDependentAssemblyCulture(depNodes);
            }
            return depCulture;
        }
        /// <summary>
        /// An identity without a culture attribute yields an empty string, the same value that
        /// AddAssemblyIdentity writes for non-satellite entries.
        /// </summary>
        private string GetDependentAssemblyCulture(XmlNodeList depNodes)
        {
            string depCulture = string.Empty;
            for (int i = 0; i < depNodes.Count; i++)
            {
                XmlElement depListElem = depNodes[i] as XmlElement;
                if (depListElem != null)
                {
                    // dependentAssembly is further composed of 2 elements:
                    // assemblyIdentity and codeBase.
                    string tag = depListElem.LocalName.Trim().ToLowerInvariant();
                    if (string.Compare(tag, "assemblyidentity", true) == 0)
                    {
                        string strDepCulture = GetAttributeNonCaseSensitive(depListElem, "culture");
                        if (strDepCulture != null)
                        {
                            //ok we know the attribute, set it
                            depCulture = strDepCulture;
                            break;
                        }
                    } // found assemblyIdentity

                } // found valid xml element assemblyIdentity

            } // for each child of the dependentAssembly node

            return depCulture;
        }

        /// <summary>
        /// Creates an assemblyIdentity node unless a matching one exists.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="asmDependent"></param>
        /// <param name="name"></param>
        /// <param name="key"></param>
        private void AddAssemblyIdentity(XmlDocument doc,
            XmlElement asmDependent,
            string name,
            string key,
            string culture)
        {
            // This method creates:
            //              <assemblyIdentity name="IBM.Data.Tools.Debugger" publicKeyToken="7c307b91aa13d208" culture="" />

            // Check for the identity
            XmlNodeList childNodes = asmDependent.ChildNodes;

            // Set when a child identity matches the requested name, token and culture. Only then
            // is appending a new identity skipped.
            bool bAssemblyIdentityFound = false;  // set this to true if we find an existing node
            for (int j = 0; j < childNodes.Count; j++)
            {
                XmlElement child = childNodes[j] as XmlElement;
                if (child != null)
                {
                    if (child.LocalName.Trim().ToLowerInvariant() == "assemblyidentity")
                    {
                        string strName = GetAttributeNonCaseSensitive(child, "name");
                        string strKey = GetAttributeNonCaseSensitive(child, "publickeytoken");
                        string strCulture = GetAttributeNonCaseSensitive(child, "culture");

                        // String.Compare with true ignores case. A partial match, such as the same
                        // name with another token, does not count, and a second identity is
                        // appended next to it.
                        if ((0 == String.Compare(strName, name, true)) &&
                            (0 == String.Compare(strKey, key, true)) &&
                            (0 == String.Compare(strCulture, culture, true)))
                        {
                            // found the correct assembly identity
                            bAssemblyIdentityFound = true;
                            Log("Found existing assemblyIdentity - " + child.OuterXml);
                            break;
                        }
                    }
                }
            } // end-for each node

            if (!bAssemblyIdentityFound)
            {
                // Create our own identity, then add it to the dependentAssembly node

                XmlElement asmIdentity = doc.CreateElement("assemblyIdentity");

                // Attribute names are written with this exact casing, while every reader in this
                // class looks them up ignoring case.
                asmIdentity.SetAttribute("name", name);
                asmIdentity.SetAttribute("publicKeyToken", key);
                asmIdentity.SetAttribute("culture", culture);

                asmDependent.AppendChild(asmIdentity);
            }

        }
        /// <summary>
        /// Appends a codeBase with the given version and href unless one with both values equal,
        /// ignoring case, already exists. Here the element is matched by its qualified Name, while
        /// assemblyIdentity is matched by LocalName.
        /// </summary>
        private void AddCodeBase(XmlDocument doc,
            XmlElement asmDependent,
            string version,
            string href)
        {
            // This method will create:
            //                <codeBase version="9.1.0.0" href="D:\vstools\bin\IBM.Data.Tools.Debugger.dll" />


            // Check for the 'codeBase'
            XmlNodeList childNodes = asmDependent.ChildNodes;

            // Set only when an existing codeBase matches both version and href. One matching only
            // the version does not stop the append.
            bool bCodeBase = false; // set to true if we find an existing 'version' atrribute
            for (int j = 0; j < childNodes.Count; j++)
            {
                XmlElement child = childNodes[j] as XmlElement;
                if (child != null)
                {
                    if (child.Name.Trim().ToLowerInvariant() == "codebase")
                    {
                        string strVersion = GetAttributeNonCaseSensitive(child, "version");
                        string strHref = GetAttributeNonCaseSensitive(child, "href");
                        if (0 == String.Compare(strVersion, version, true) &&
                            0 == String.Compare(strHref, href, true))
                        {
                            // found the correct version of the 'codeBase'
                            bCodeBase = true;
                            Log("Found existing codebase - " + child.OuterXml);
                            break;
                        }

                    }
                }
            } // end-for each node

            if (!bCodeBase)
            {
                XmlElement codeBase = doc.CreateElement("codeBase");
                codeBase.SetAttribute("version", version);
                codeBase.SetAttribute("href", href);
                asmDependent.AppendChild(codeBase);
            }

        }
        /// <summary>
        /// Remove the tools assembly nodes from machine.config. Called when -unregister is specified.
        /// </summary>
        /// <param name="configDoc"></param>
        private void RemoveProviderFromMachineConfig(XmlDocument configDoc)
        {
            // Selects every element under runtime, whatever its name. All of them are scanned
            // below, not only the assemblyBinding blocks.
            string xpath = "/configuration/runtime/*";

            XmlNodeList connectionNodes = configDoc.SelectNodes(xpath);
            if(null == connectionNodes)
            {
                return;
            }
            // The loop over names only sets how many passes run. Each pass removes at most one
            // listed entry per block, so with the 41 names in the table up to 41 entries can leave
            // each block.
            foreach(string name in allToolsAssemblies)
            {
                for (int i = 0; i < connectionNodes.Count; i++)
                {
                    XmlNode assemblyBindingNode = connectionNodes[i];
                    XmlNodeList dependentAssemblyList = assemblyBindingNode.ChildNodes;
                    for (int j = 0; j < dependentAssemblyList.Count; j++)
                    {
                        XmlNode dependentAssemblyNode = dependentAssemblyList[j];
                        // The lowercased identity is looked up in the dictionary, so an entry for
                        // any listed assembly matches, not only the name of the current pass.
                        // Children that are not entries give an empty string and match nothing.
                        string provIdentityName = GetDependentAssemblyIdentity(dependentAssemblyNode);
                        // Remove leading and trailing whitespace characters
                        provIdentityName = provIdentityName.Trim().ToLowerInvariant();
                        Log("AssemblyIdentity[" + j + "]=" + provIdentityName);
                        bool bIdentified = false;
                        if (assembliesToAddlist.TryGetValue(provIdentityName.ToLowerInvariant(), out bIdentified))
                        {
                            Log(" Removing dependentAssemblyNode for " + provIdentityName);
                            assembliesToAddlist[provIdentityName.ToLowerInvariant()] = true;
                            // ChildNodes is live, so removing a node shifts the later nodes down
                            // by one. Breaking right away avoids skipping or misreading the next
                            // node.
                            assemblyBindingNode.RemoveChild(dependentAssemblyNode);
                            Log(" After removal, dependentAssemblyList.Count=" + dependentAssemblyList.Count);
                            break;
                        }
                    }

                }
            }
            #region
            // Second pass: every resource entry of the Extension.Common assembly is removed from
            // every element under runtime, whatever its culture.
            foreach (XmlNode assemblyBindingNode in connectionNodes)
            {
                XmlNodeList dependentAssemblyList = assemblyBindingNode.ChildNodes;
                List<XmlNode> _list = new List<XmlNode>();
                foreach(XmlNode dependentAssemblyNode in dependentAssemblyList)
                {
                    string provIdentityName = GetDependentAssemblyIdentity(dependentAssemblyNode);
                    // Remove leading and trailing whitespace characters
                    provIdentityName = provIdentityName.Trim().ToLowerInvariant();
                    Log("AssemblyIdentity[]=" + provIdentityName);
                    // The comparison ignores case, so the lowercased name still matches the
                    // mixed-case constant.
                    if (0 == string.Compare(provIdentityName, "IBM.Data.Tools.Extension.Common.resources", true))
                    {
                        string provCulture = GetDependentAssemblyCulture(dependentAssemblyNode);
                        Log(" Removing dependentAssemblyNode for " + provIdentityName + ", culture " + provCulture);
                        // Nodes are collected first and removed after the enumeration, because
                        // removing children while foreach walks the live list would disturb the
                        // walk.
                        _list.Add(dependentAssemblyNode);
                        Log(" After removal, dependentAssemblyList.Count=" + dependentAssemblyList.Count);
                    }
                }
                foreach(XmlNode dependentAssemblyNode in _list)
                {
                    assemblyBindingNode.RemoveChild(dependentAssemblyNode);
                }
            }
            // remove empty assemblyBinding elements
            {
                // Third pass: every direct child of runtime left without child nodes is removed,
                // whatever its name. The scan restarts after each removal because the list is
                // live, and it ends after a full pass that removes nothing.
                string runtimeElementPath = @"/configuration/runtime";
                XmlNode runtimeElement = configDoc.SelectSingleNode(runtimeElementPath);
                if(null != runtimeElement)
                {
                    XmlNodeList assemblyBindingList = runtimeElement.ChildNodes;
                    bool redo = false;
                    do
                    {
                        redo = false;
                        for (int j = 0; j < assemblyBindingList.Count; j++)
                        {
                            XmlNode assemblyBindingNode = assemblyBindingList[j];
                            Log("bindingNode " + j);
                            // A child that still holds any node, including a comment or an entry
                            // for another assembly, is kept.
                            if(! assemblyBindingNode.HasChildNodes)
                            {
                                redo = true;
                                runtimeElement.RemoveChild(assemblyBindingNode);
                                Log("removed " + j);
                                break;
                            }

                        }
                    } while (redo);
                }
            }
            #endregion
        }

        /// <summary>
        /// The machine.config file where these "binding re-direct" instructions are stored.
        /// .NET Runtime reads upon and acts upon these instruction to determine
        /// where the assemblies are loaded from.
        /// </summary>
        /// <returns></returns>
        private string GetMachineConfigFile()
        {
            string configFile = string.Empty;
            try
            {
                configFile = RuntimeEnvironment.SystemConfigurationFile;
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
                ProgramExit(EXITRC.EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG);
            }
            return configFile;
        }

        /// <summary>
        /// Keys are the lowercased names from allToolsAssemblies, filled by Run. The value true
        /// means an entry still has to be added to the 2.0 block, and false means the file already
        /// has one.
        /// </summary>
        private Dictionary<string,bool> assembliesToAddlist = new Dictionary<string,bool>();

        /// <summary>
        /// This method loads the file into a useful XML document.
        /// The machine.config has many entries, don't need all of them.
        /// Extraction of the ones we're interested occurs elsewhere.
        /// </summary>
        /// <param name="machineConfig"></param>
        /// <returns>An 'XmlDocument'</returns>
        private XmlDocument LoadMachineConfig(string machineConfig)
        {
            // Called by DisplayInfo and ProcessConfigFile. Neither of them keeps the document
            // after it is saved or listed.
            Log("Loading " + machineConfig + " ...");
            XmlDocument configDoc = new XmlDocument();
            try
            {
                // Load parses the whole file. PreserveWhitespace is left at false, so
                // insignificant whitespace is dropped, and a later Save may lay the file out
                // differently from the original.
                configDoc.Load(machineConfig);
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
                // ProgramExit never returns, so callers never receive a document that failed to
                // load.
                ProgramExit(EXITRC.EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG);
            }

            Log("File loaded into memory.");
            return configDoc;
        }
        /// <summary>
        /// Because strangely XmlAttribute.Name and XmlElement.GetAttribute() is case sensitive.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="targetAttrib"></param>
        /// <returns></returns>
        private string GetAttributeNonCaseSensitive(XmlElement e, string targetAttrib)
        {
            // Local names are compared, so a namespace prefix is ignored, and case and surrounding
            // spaces do not matter. The first matching attribute wins, and an empty string comes
            // back when none matches, never null.
            targetAttrib = targetAttrib.Trim().ToLowerInvariant();
            XmlAttributeCollection attrs = e.Attributes;
            foreach (XmlAttribute attr in attrs)
            {
                string attrName = attr.LocalName.Trim().ToLowerInvariant();
                if (0 == String.Compare(attrName, targetAttrib, true))
                {
                    return attr.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// This method returns the Framework directory itself.
        /// </summary>
        private static string GetFrameworkDirectory()
        {
            // Gives the folder of the assembly that defines System.Object, which is the running
            // runtime's library folder. It is used only for the log.
            return System.IO.Path.GetDirectoryName(typeof(System.Object).Assembly.Location);
        }
        /// <summary>
        /// .NET Framework wrapper around Environment.Get
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        private string GetEnvironmentVariable(string var)
        {
            // Returns null, not the empty string, when the variable is unset, because the initial
            // value is replaced by the call's result.
            string val = string.Empty;
            try
            {
                val = Environment.GetEnvironmentVariable(var);
            }
            catch (System.Security.SecurityException svc)
            {
                Log(svc.ToString());
                ProgramExit(EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR_SEC);
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
                ProgramExit(EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR);
            }
            return val;
        }

        #region Logging functions

        /// <summary>
        /// Plain-text form. It prints the message as one line.
        /// </summary>
        private void Log(string msg)
        {
            Log(msg, false);
        }

        /// <summary>
        /// The console and the log file are decided separately. The console gets output only when
        /// _bSilent is false, and the file gets it whenever it has been opened.
        /// </summary>
        private void Log(string msg, bool bXmlData)
        {
            if (_bSilent == false)
            {
                if (bXmlData == false)
                {
                    Console.WriteLine(msg);
                }
                else
                {
                    // XML mode: the text is split after every '>' and each non-blank piece is
                    // printed with its '>' restored, followed by a blank line. <a><b/></a> prints
                    // as <a>, <b/> and </a> on three lines. A '>' inside attribute text also
                    // splits the line.
                    string[] workArea = msg.Split('>');
                    foreach (string s in workArea)
                    {
                        if (s.Trim() != "")
                        {
                            Console.WriteLine(s + ">");
                        }
                    }
                    Console.WriteLine();
                }
            }

            if ((_LogWriter != null))
            {
                if (bXmlData == false)
                {
                    _LogWriter.WriteLine(msg);
                }
                else
                {
                    string[] workArea = msg.Split('>');
                    foreach (string s in workArea)
                    {
                        if (s.Trim() != "")
                        {
                            _LogWriter.WriteLine(s + ">");
                        }
                    }

                    _LogWriter.WriteLine();

                }
            }
        }
        #endregion
        #region Usage, exit

        /// <summary>
        /// Called before the process exits.
        /// Node: Program.Exit() does NOT call destructors. Must call it manually.
        /// </summary>
        /// <param name="exitCode"></param>
        private void ProgramExit(EXITRC exitCode)
        {
            // The usage code gets no error text because the usage was already shown. An explicit
            // -silent hides this text for every code.
            if ((_bSilentSpecifiedExplictly == false) && (exitCode != EXITRC.EXIT_DISPLAYED_USAGE))
            {
                Console.WriteLine("Program exited with error code {0} [{1}]", (int)exitCode, exitCode);
                Console.WriteLine(ExitCodeMessage(exitCode));
            }

            //destructors and exit() don't go hand in hand , must deal with it
            if (_LogWriter != null)
            {
                // The log writer is closed here because callers never regain control after
                // Environment.Exit. Any error while closing is ignored so that the exit code is
                // still returned.
                try
                {
                    _LogWriter.Flush();
                    _LogWriter.Close();
                }
                catch (System.Exception)
                {	
                    // ignore
                }
            }
            // Never returns. Every caller treats the code after its ProgramExit call as
            // unreachable on failure.
            Environment.Exit((int)exitCode);
        }
        /// <summary>
        /// Converts exit code into a friendly message.
        /// </summary>
        /// <param name="exitCode"></param>
        /// <returns>A string containing the error mesage</returns>
        private string ExitCodeMessage(EXITRC exitCode)
        {
            // Codes without a case here, such as EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG,
            // REGISTRY_UNABLE_TO_OPEN_SUBKEY or EXIT_INVALID_VSTOOLSPATH_SPECIFIED, produce only
            // the closing note.
            System.Text.StringBuilder errMsg = new System.Text.StringBuilder();
            string NEWLINE = Environment.NewLine;
            switch (exitCode)
            {
                case EXITRC.EXIT_UNABLE_TO_LOCATE_WINDIR:
                    errMsg.Append("Unable to locate the Windows directory.");
                    errMsg.Append("Set the environment variable SYSTEMROOT to the windows location");
                    errMsg.Append("For example: set SYSTEMROOT=C:\\WINDOWS" );

                    break;
                    
                case EXITRC.EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG:
                    errMsg.Append("Unable to open MACHINE.CONFIG file." + NEWLINE);
                    errMsg.Append("Please ensure no other program is using MACHINE.CONFIG."+ NEWLINE);
                    break;

                case EXITRC.EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG:
                    errMsg.Append("Unable to save MACHINE.CONFIG file." + NEWLINE);
                    errMsg.Append("Please ensure no other program is using MACHINE.CONFIG."+ NEWLINE);
                    break;

                case EXITRC.EXIT_INCORRECT_CLR_VERSION:
                    errMsg.Append("Incorrect CLR version." + NEWLINE);
                    break;

                case EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR:
                    errMsg.Append("Unable to get environment variable." + NEWLINE);
                    break;

                case EXITRC.EXIT_UNABLE_TO_GET_VSTOOLSPATH:
                    errMsg.Append("Unable to get VSTOOLSPATH." + NEWLINE);
                    errMsg.Append("set VSTOOLSPATH to the location of VSTOOLS install." + NEWLINE);
                    break;

                case EXITRC.EXIT_UNABLE_TO_VERIFY_CLR:
                    errMsg.Append("Unable to verify CLR version" + NEWLINE);
                    break;

                case EXITRC.EXIT_SUPPORT_FACTORIES_FAILED:
                    errMsg.Append("Failed to add DB2ProviderFactory support to MACHINE.CONFIG." + NEWLINE);
                    break;

                case EXITRC.EXIT_UNABLE_TO_REMOVE_PROVIDER_FROM_GAC:
                    errMsg.Append("Unable to remove provider from GAC." + NEWLINE);
                    break;

                case EXITRC.REGISTRY_SECURITY_EXCEPTION:
                    errMsg.Append("Unable to read from registry because of security constraints");
                    errMsg.Append("Grant registry permissions to this assembly or ");
                    errMsg.Append("run with a user that has more privileges" );
             
                    break;

                case EXITRC.EXIT_UNKNOWN_ERROR:
                    errMsg.Append("Unknown error occurred." + NEWLINE);
                    break;

                default:
                    break;
            }
            // The note points to -verbose, which the parser accepts because any option starting
            // with v turns console output on.
            errMsg.Append(NEWLINE + "NOTE: Re-running program with the -verbose option will show more detail." + NEWLINE);


            return errMsg.ToString();
        }
        /// <summary>
        /// Display the command line options supported by the application.
        /// </summary>
        private void DisplayUsage()
        {
            string NEWLINE = Environment.NewLine;
            // The text lists -logfile and -help. The parser accepts these because it matches
            // options by prefix, as log and h.
            string usage = " macconfigchange [options]         " + NEWLINE +
                           "                             " + NEWLINE +
                           " options:                    " + NEWLINE +
                           "   -toolspath <vstoolsDIR>   (Mandatory) Specifies the location of the vstools. (ex: \"C:\\vstoolsinstall\\bin\")." + NEWLINE +
                           "                        This directory MUST exist. " + NEWLINE +
                           "   -register           (Default) Registers the provider." + NEWLINE +
                           "   -unregister          Unregisters the provider for the given level." + NEWLINE +
                           "   -silent              Silent mode. " + NEWLINE +
                           "   -v[erbose]           Verbose mode. " + NEWLINE +
                           "   -logfile <LOGFILE>   Specifies the file to log the outputs." + NEWLINE +
                           "   -info                Displays current configuration. " + NEWLINE +
                           "   -?|help              Displays this usage text." + NEWLINE +
                           " " + NEWLINE +
                           " " + NEWLINE +
                           "Examples: " + NEWLINE +
                           "  1. Register tools " + NEWLINE + NEWLINE +
                           "      macconfigchange -toolspath \"c:\\vstoolslocation\\bin\"   " + NEWLINE +
                           " OR   macconfigchange -register -toolspath \"c:\\vstoolslocation\\bin\" " + NEWLINE +
                           NEWLINE +
                           "  2. Unregister the tools " + NEWLINE +
                           "                                                               " + NEWLINE +
                           "      macconfigchange -unregister " ;
            Console.WriteLine(usage);
            Console.WriteLine();

            // Always ends the process, so any option that reaches DisplayUsage stops parsing.
            // EXIT_DISPLAYED_USAGE keeps ProgramExit from adding error text.
            ProgramExit(EXITRC.EXIT_DISPLAYED_USAGE);

        }
        #endregion

        #region Argument processing
        /// <summary>
        /// Parses the command line arguments to enable overrides of default behavior.
        /// </summary>
        /// <param name="rgArgs">The array of arguments supplied on the command line by the user.</param>
        private void ProcessArgs(string[] rgArgs)
        {
            string argument = string.Empty;
            string logFile  = string.Empty;
            string vstoolsLoc = string.Empty;


            // Before the arguments are read, _bSilent is still true and no log file is open, so
            // this line is neither shown nor stored.
            Log("Process command line arguments");
            try
            {
                for (int i = 0; i < rgArgs.Length; i++)
                {
                    // Every argument must begin with '-', except the value read right after
                    // -toolspath or -log. Anything else shows the usage and exits.
                    if (rgArgs[i].StartsWith(@"-"))
                    {
                        // Options are matched by prefix after the dash, ignoring case, so the
                        // order of the checks decides which option wins. -unregister does not
                        // start with register, and -logfile is caught by log.
                        argument = rgArgs[i].Substring(1).ToLowerInvariant();
                        if (argument.StartsWith("register", StringComparison.OrdinalIgnoreCase))
                        {
                            _bRegister = true;
                        }
                        else if (argument.StartsWith("unregister", StringComparison.OrdinalIgnoreCase))
                        {
                            // Unregister needs no tools path. A -toolspath given with it is read,
                            // but it is never checked or used.
                            _bRegister = false;
                            _bUninstallAll = true;
                        }
                        else if (argument.StartsWith("nosave", StringComparison.OrdinalIgnoreCase))
                        {
                            _bSave = false;
                        }
                        else if (argument.StartsWith("silent", StringComparison.OrdinalIgnoreCase))
                        {
                            _bSilent = true;
                            _bSilentSpecifiedExplictly = true;
                        }
                        else if (argument.StartsWith("v", StringComparison.OrdinalIgnoreCase))
                        {
                            // -v, -verbose and any other option starting with v turn console
                            // output on. A later -silent turns it off again.
                            _bSilent = false;
                        }
                        else if (argument.StartsWith("toolspath", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // A missing value makes the index run past the end of the array.
                                // The inner catch turns that into the usage text and an exit.
                                string str = rgArgs[i + 1];
                                if (str != null)
                                {
                                    i++;
                                    vstoolsLoc = str;
                                }
                            }
                            catch (System.Exception)
                            {
                                Log(argument + " needs to be followed by the location of the vstools install");
                                DisplayUsage();
                            }
                            
                        }
                        else if (argument.StartsWith("info", StringComparison.OrdinalIgnoreCase))
                        {
                            // -info forces console output on and clears _bRegister, so no tools
                            // path is checked below.
                            _bSilent = false;
                            // display this info, 
                            _bDisplayInfo = true;

                            // 'info' only displays the configuration, it does not register.
                            _bRegister = false;
                        }
                        else if (argument.StartsWith("log", StringComparison.OrdinalIgnoreCase))
                        {
                            // Unlike -toolspath, a missing value here is not caught locally. The
                            // exception goes to the outer catch, is rethrown, and Main ends with
                            // EXIT_UNKNOWN_ERROR.
                            string str = rgArgs[i + 1];
                            if (null != str)
                            {
                                logFile = str;
                                i++; // advance to the next argument
                            }
                        }
                        else if (argument.StartsWith("break", StringComparison.OrdinalIgnoreCase))
                        {
                            // Breaks into an attached debugger at this point, or offers to attach
                            // one.
                            Debugger.Break();
                        }
                        else if (argument.StartsWith("?") || argument.StartsWith("h", StringComparison.OrdinalIgnoreCase))
                        {
                            DisplayUsage();
                        }
                        else
                        {
                            // Assume that the option is not valid. Display usage and punt.
                            DisplayUsage();
                        } 
                    }
                    else
                    {
                        // Command-line option does not start with a minus sign. Display usage and punt.
                        DisplayUsage();
                    }
                } // end-for arguments from the command line
            }
            catch (System.Exception e)
            {
                Log(e.ToString());
                throw e;
            }

            // The loop body never runs for an empty argument list, so this check shows the usage
            // and exits in that case.
            if (0 == rgArgs.Length)	// if no command-line arguments were supplied...
            {
                DisplayUsage();
            }

            // Deal with logging options
            if ((null != logFile) && (logFile != string.Empty))
            {
                try
                {
                    // A StreamWriter opened on a path creates the file or overwrites an existing
                    // one. AutoFlush writes each line at once, so the file holds everything logged
                    // up to an abrupt exit.
                    _LogWriter = new StreamWriter(logFile);
                    _LogWriter.AutoFlush = true;
                    _LogWriter.WriteLine("Start " + System.DateTime.Now.ToString());
                }
                catch (System.Exception e)
                {
                    Log(e.ToString());
                    ProgramExit(EXITRC.EXIT_UNABLE_TO_WRITE_TO_LOGILE);
                }
            }
            if (_bRegister)
            {
                // The path is checked only when one was given. If it names no existing directory
                // the process exits with EXIT_INVALID_VSTOOLSPATH_SPECIFIED. If it exists, it
                // becomes the prefix of every href.
                if ((vstoolsLoc != null) && (vstoolsLoc != string.Empty))
                {
                    DirectoryInfo di = new DirectoryInfo(vstoolsLoc);
                    if (di.Exists)
                    {
                        _vstoolsPath = vstoolsLoc;
                    }
                    else
                    {
                        Log("The VSTOOLSPATH specified, " + vstoolsLoc + ", does not exist");
                        ProgramExit(EXITRC.EXIT_INVALID_VSTOOLSPATH_SPECIFIED);
                    }
                }
            }
            


        }
        #endregion
    }
}
