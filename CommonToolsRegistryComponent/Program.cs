/*
 * Command-line setup helper that registers and unregisters a Visual Studio add-in and returns a
 * numeric exit code. Main opens a log, parseArgs picks one ProgramMode from the arguments and
 * records install locations, and a switch then runs the work for that mode. Installation writes
 * registry keys and values from text resources once per detected Visual Studio version from 10.0
 * to 14.0, passes VS2017 to a separate VS2017 class, registers the toolbox through DTE ProgIDs and
 * installs help content by starting external processes. Uninstallation walks the same resources to
 * delete values and then their keys, while other modes check the data provider version against a
 * configured minimum, back up or restore per-user settings files, or install localized help
 * packages. Install folders, mode, locale and the log writer are shared static fields, so
 * parseArgs must run before the mode handlers, and the locale must be computed before the help
 * commands read it.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Configuration;
using IBM.Data.Tools.Utilities.Common;
namespace CommonToolsRegistryComponent
{

   /// <summary>
   /// Every step is a static member working on static state, so a method's result often depends on
   /// which earlier method filled a field.
   /// </summary>
   internal class Program
   {
      /// <summary>
      /// Only openLog reads this setting, and only verbose creates a log file.
      /// </summary>
      enum LoggingMode { quiet, verbose }

      #region private/static members

      /// <summary>
      /// Visual Studio install folders read from the registry; an empty string means that version
      /// was not detected, and parseArgs, installRegistryEntries and uninstallRegistryEntries all
      /// test for it. getInstallInfoFromRegistry fills the 10.0 to 14.0 fields.
      /// </summary>
      private static string VS90InstallDir = "";
      private static string VS10InstallDir = "";
      private static string VS11InstallDir = "";
      private static string VS12InstallDir = "";
      private static string VS14InstallDir = "";
      /// <summary>
      /// Main sets this when parseArgs returns 2; installRegistryEntries then skips the per-version
      /// entries and only attempts the VS2017 registration.
      /// </summary>
      private static bool bTryVS2017Alone = false;

      /// <summary>
      /// Set by parseArgs. Each mode branch there matches only while this is still NONE, so the
      /// first mode argument wins and Main dispatches on it.
      /// </summary>
      private static ProgramMode mode = ProgramMode.NONE;

      /// <summary>
      /// Help locale shared between methods: uninstallHelp2010 stores a culture name such as de-DE
      /// here and installHelp2010 builds its paths from it, while installHelp2008 overwrites it
      /// with a short file-name suffix.
      /// </summary>
      private static string locale = "en-US";

      /// <summary>
      /// Localized help book name written as a side effect by getLocale and getLocaleForChineseLang
      /// and read by uninstallHelp2010.
      /// </summary>
      private static string helpLibName = "English Help Library";
      /// <summary>
      /// File version of this executable, filled only when openLog actually opens a log;
      /// installRegistryEntries writes it as the VERSION value.
      /// </summary>
      private static String commonToolRegFileVersion = null;
      /// <summary>
      /// Read only by openLog, which Main calls before parseArgs reads /quiet or /verbose.
      /// </summary>
      private static LoggingMode loggingMode = LoggingMode.verbose;

      /// <summary>
      /// ProgIDs tried in order by registerToolbox and unregisterToolbox, each with its own
      /// ToolboxRegistration.
      /// </summary>
      private static string[] DTEProgIDs = new string[] { "VisualStudio.DTE.10.0", "VisualStudio.DTE.11.0",
                                                          "VisualStudio.DTE.12.0", "VisualStudio.DTE.14.0" };

      #endregion

      #region properties

      /// <summary>
      /// Product install folder. When read from the registry it has no trailing backslash;
      /// parseArgs clears it and then either sets it from -DINSTALLDIR= or rereads the registry,
      /// depending on the mode. createRegistryEntries substitutes it for ${INSTALLDIR}.
      /// </summary>
      public static String installDir;

      private static String installDirURL;

      /// <summary>
      /// Shared log writer; while it is null every log write is dropped. openLog also hands it to
      /// the VS2017 class.
      /// </summary>
      private static StreamWriter log = null;

      #endregion

      /// <summary>
      /// Resolves the per-user application data folder, falling back from APPDATA to USERPROFILE
      /// and then to a path built from SystemDrive; it returns null when all three are unset or
      /// empty. openLog calls this before the writer exists, so the log lines written here on that
      /// first call are dropped.
      /// </summary>
      public static String getAppDataLocation()
      {
         writeLineLog("\nEntry getAppDataLocation..");
         String appDataPath = null;

         writeLineLog("Getting APPDATA Location");
         appDataPath = Environment.GetEnvironmentVariable("APPDATA");
         writeLineLog("APPDATA Location is: " + appDataPath);
         // An empty variable is treated like a missing one, so the next fallback is tried.
         if (appDataPath == null || appDataPath.Length == 0)
         {
            writeLineLog("Getting USERPROFILE");
            appDataPath = Environment.GetEnvironmentVariable("USERPROFILE");
            writeLineLog("USERPROFILE is: " + appDataPath);
            if (appDataPath == null || appDataPath.Length == 0)
            {
               writeLineLog("Getting System Drive");
               appDataPath = Environment.GetEnvironmentVariable("SystemDrive");
               writeLineLog("System Drive: " + appDataPath);
               if (appDataPath != null && appDataPath.Length != 0)
               {
                  appDataPath = appDataPath + "\\Documents and Settings" + Environment.UserName + "\\Application Data";
               }
            }
            else
               appDataPath += "Application Data";
         }
         writeLineLog("Location : " + appDataPath);
         writeLineLog("\nExit getAppDataLocation..");
         return appDataPath;
      }

      /// <summary>
      /// Creates a new log file under the application data folder only when no log is open and the
      /// mode is verbose; a null folder leaves logging off. Every failure is caught, so the program
      /// continues with or without a log.
      /// </summary>
      private static void openLog()
      {
         try
         {
            if ((log == null) && loggingMode == LoggingMode.verbose)
            {
               String path = getAppDataLocation();
               if (path != null)
               {
                  path = Path.Combine(path, "IBM");
                  path = Path.Combine(path, "vsnet2010");
                  // CreateDirectory creates the whole folder chain and does nothing when it
                  // already exists.
                  Directory.CreateDirectory(path);
                  // The timestamp gives each run its own file name; AppendText would append to an
                  // existing file if a name were reused.
                  path = Path.Combine(path, "CommonToolReg_" + System.DateTime.Now.ToString("yyMMddhhmmss") + ".log");
                  log = File.AppendText(path);
                  // Handing the writer to VS2017 is guarded on its own, so a failure there only
                  // costs the VS2017 log output and this log still gets its header.
                  try
                  {
                     VS2017.log = log;
                  }
                  catch (Exception vs2017Logging)
                  {
                     writeLineLog("error with vs2017 " + vs2017Logging.Message);
                  }
                  writeLineLog("");
                  writeLineLog("");
                  writeLineLog("-------------------------------------------------------------------------------");

                  Assembly execAssembly = Assembly.GetExecutingAssembly();
                  // The version read here is kept in commonToolRegFileVersion, which is why that
                  // field stays null when logging is quiet or the log could not be opened.
                  object[] customAttribs = execAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                  if (customAttribs != null && customAttribs.Length > 0)
                  {
                     AssemblyFileVersionAttribute version = customAttribs[0] as AssemblyFileVersionAttribute;
                     commonToolRegFileVersion = version.Version;
                     writeLineLog("CommonToolReg.exe version: " + version.Version);
                  }
                  writeLineLog("Current Locale is: " + CultureInfo.CurrentCulture.Name);
                  writeLineLog("CommonToolReg starting at " + System.DateTime.Now.ToString());
                  writeLineLog("Command-line arguments:");
                  foreach (String arg in Environment.GetCommandLineArgs())
                     writeLineLog("\t" + arg);
               }
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
         }

      }

      /// <summary>
      /// Writes a finish line, then closes and releases the writer and clears the field, so any
      /// later writeLineLog call writes nothing.
      /// </summary>
      private static void closeLog()
      {
         try
         {
            if (log != null)
            {
               writeLineLog("\nCommonToolReg.exe finished at " + System.DateTime.Now.ToString());
               log.Close();
               log.Dispose();
               log = null;
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
         }
      }

      /// <summary>
      /// Writes without a newline, which getLocale uses to keep several values on one line. Each
      /// write is flushed so the file holds everything up to an abrupt exit, and write errors are
      /// swallowed so logging cannot stop the program.
      /// </summary>
      internal static void writeLog(String content)
      {
         try
         {
            if (log != null)
            {
               log.Write(content);
               log.Flush();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Same as writeLog but ends the line; the other methods log through this one.
      /// </summary>
      internal static void writeLineLog(String content)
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
         }
      }

      /// <summary>
      /// Reads the product folder from the CommonTools registry key and then refreshes the four
      /// Visual Studio install folders; it returns false when the product folder is empty, meaning
      /// not installed, or when a registry read throws. parseArgs relies on the Visual Studio
      /// folders being filled even on a false return.
      /// </summary>
      private static bool getInstallInfoFromRegistry()
      {
         try
         {
            writeLineLog("\nEntry getInstallInfoFromRegistry..");
            writeLineLog("\ngetting install info from registry\n");

            // Registry.GetValue returns null when the key is missing and the default empty string
            // when only the value is missing; both end up as an empty string.
            installDir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
            if (installDir == null)
            {
               installDir = "";
            }
            installDir = installDir.Trim();
            writeLineLog("installdir=" + installDir);
            // Only one trailing backslash is removed, e.g. C:\Tools\ becomes C:\Tools, so later
            // concatenations such as installDir plus \bin produce a single separator.
            if (installDir.EndsWith("\\"))
               installDir = installDir.Substring(0, installDir.Length - 1);
            installDirURL = "file://" + installDir.Replace('\\', '/');
            writeLineLog("installDirURL=" + installDirURL);

            VS10InstallDir = getVSInstallDir("10.0");
            writeLineLog("Actual Location is:\t " + VS10InstallDir);

            VS11InstallDir = getVSInstallDir("11.0");
            writeLineLog("Actual Location is:\t " + VS11InstallDir);

            VS12InstallDir = getVSInstallDir("12.0");
            writeLineLog("Actual Location is:\t " + VS12InstallDir);

            VS14InstallDir = getVSInstallDir("14.0");
            writeLineLog("Actual Location is:\t " + VS14InstallDir);

            // The empty check comes after the Visual Studio lookups so the install modes still
            // learn which versions exist when the product is not installed yet.
            if (installDir.Equals(""))
            {
               writeLineLog("\nVSAI installation is not detected, Which is not an error.");
               return false;
            }

         }
         catch (Exception ex1)
         {
            writeLineLog(ex1.Message);
            Console.Error.WriteLine(ex1.Message);
            return false;
         }
         writeLineLog("\nfinished getting install info from registry without error.");
         writeLineLog("\nExit getInstallInfoFromRegistry.. ");
         return true;
      }

      /// <summary>
      /// Returns the IDE folder recorded under the Visual Studio key for VSVersion, trimmed and
      /// without a trailing backslash, or an empty string when the key or value is absent; the rest
      /// of the code treats that empty string as not installed. The expected path in the log
      /// message is never checked.
      /// </summary>
      private static String getVSInstallDir(String VSVersion)
      {
         String versionRegPath = null;
         writeLineLog("\nGetting VS " + VSVersion + " install dir.. \n\nExpected location is:\t C:\\Program Files \\Microsoft Visual Studio " +
                      VSVersion + "\\Common7\\IDE");
         versionRegPath = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\" + VSVersion.ToString(),
                                                    "InstallDir", "");
         if (versionRegPath == null)
         {
            versionRegPath = "";
         }
         else
         {
            versionRegPath = versionRegPath.Trim();
            if (versionRegPath.EndsWith("\\"))
               versionRegPath = versionRegPath.Substring(0, versionRegPath.Length - 1);
         }

         return versionRegPath;
      }

      /// <summary>
      /// Fills the static state from the command line and returns 0 on success or an error code: 1
      /// for a missing install folder, 2 when no supported Visual Studio is found or the registry
      /// read fails in /providerinstall, 3 when there is nothing to uninstall and 4 when no mode
      /// argument matched. Main treats 2 as recoverable, so the mode set before returning 2 still
      /// decides what runs.
      /// </summary>
      private static int parseArgs(String[] args)
      {
         writeLineLog("\nEntry parseArgs..");
         //First, get install info from the registry.
         //This will allow the incoming args to override the information
         //read from the registry.
         getInstallInfoFromRegistry();

         // The registry values are discarded here so that only a -DINSTALLDIR argument supplies
         // the folder for /commontoolinstall and /checkprovidererror; the uninstall and
         // provider-install branches read it from the registry again.
         installDir = null;
         installDirURL = null;
         // Arguments are scanned in order and most branches break, so arguments after the first
         // recognized mode, or after /quiet or /verbose, are not examined.
         foreach (String arg in args)
         {
            if (arg.Equals("/commontoolinstall", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               dummyFunction(true);

               mode = ProgramMode.CT_INSTALL;

               // This inner pass checks every argument for the folder, so -DINSTALLDIR= may come
               // before or after the mode. Splitting on -D and = with empty entries removed turns
               // -DINSTALLDIR=C:\Tools into INSTALLDIR and C:\Tools; a bare -DINSTALLDIR= gives an
               // empty folder and code 1, and a later match overwrites an earlier one.
               foreach (String arg2 in args)
               {
                  if (arg2.StartsWith("-D", StringComparison.OrdinalIgnoreCase))
                  {
                     string[] parseArg = arg2.Split(new string[] { "-D", "=" }, StringSplitOptions.RemoveEmptyEntries);
                     if (parseArg.Length > 0 && parseArg[0].ToString().Equals("installdir", StringComparison.OrdinalIgnoreCase))
                     {
                        installDir = (parseArg.Length > 1) ? parseArg[1].Trim() : "";
                        writeLineLog("installDir:\t" + installDir);
                        installDirURL = "file://" + installDir.Replace('\\', '/');
                        writeLineLog("InstallDirURL:\t" + installDirURL);
                     }
                  }
               }
               // Common tool reg is called without /DInstallDir, which is wrong information, because Common tool will not work without knowing
               // the installdir, as BCE driver is installed in installdir.
               if (installDir == null || (installDir = installDir.Trim()).Equals(""))
               {
                  writeLineLog("CommonToolReg is called without Installation dir information. Return code: 1");
                  return 1;
               }
               // If none of these VS editions are installed then CT will not work
               if (VS90InstallDir.Equals(String.Empty) && VS10InstallDir.Equals(String.Empty) && VS11InstallDir.Equals(String.Empty) &&
                   VS12InstallDir.Equals(String.Empty) && VS14InstallDir.Equals(String.Empty))
               {
                  writeLineLog("None of the Visual Studio Edition present on  the system. Return code: 2");
                  // mode is already CT_INSTALL at this point, so Main still runs the install with
                  // bTryVS2017Alone set, which registers only VS2017.
                  return 2;
               }
               break;
            }
            else if (arg.Equals("/commontooluninstall", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /commontooluninstall");
               dummyFunction(false);
               mode = ProgramMode.CT_UNINSTALL;
               // getInstallInfoFromRegistry runs a second time here to restore installDir, which
               // was cleared above; a false result means the CommonTools key holds no folder.
               if (!getInstallInfoFromRegistry())
               {
                  writeLineLog("No uninstallation required, as installation is not detected. It's not an error. Return code 3");
                  return 3;
               }
            }
            else if (arg.Equals("/providerinstall", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /providerinstall");
               // The nested checks return 2 only when all five folders are empty, and each check
               // also stores the trimmed folder. This return happens while mode is still NONE, so
               // Main reaches the NONE case and returns 5.
               if ((VS90InstallDir = VS90InstallDir.Trim()).Equals(""))
               {
                  if ((VS10InstallDir = VS10InstallDir.Trim()).Equals(""))
                  {
                     if ((VS11InstallDir = VS11InstallDir.Trim()).Equals(""))
                     {
                        if ((VS12InstallDir = VS12InstallDir.Trim()).Equals(""))
                        {
                           if ((VS14InstallDir = VS14InstallDir.Trim()).Equals(""))
                           {
                              writeLineLog("None of the Visual Studio Edition present on the system. Return code: 2");
                              return 2;
                           }
                        }
                     }
                  }
               }
               // After this point a registry failure still returns 2 but with mode REPAIR, so Main
               // runs detectAndInstallProviderEntries with bTryVS2017Alone set.
               mode = ProgramMode.REPAIR;
               writeLineLog(mode.ToString());
               if (!getInstallInfoFromRegistry())
               {
                  writeLineLog("\nError in getInstallInforFromRegistry.. Return code: 2");
                  return 2;
               }
            }
            else if (arg.Equals("/checkprovider", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /checkprovider");
               mode = ProgramMode.CHECK_PROVIDER;
               break;
            }
            else if (arg.Equals("/checkifvs2010installed", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /checkifvs2010installed");
               mode = ProgramMode.CHECK_VS2010INSTALLED;
               break;
            }
            else if (arg.Equals("/vsai2008helpinstall", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /vsai2008helpinstall");
               mode = ProgramMode.VSAI2008HELP_INSTALL;
               break;
            }
            else if (arg.Equals("/vsai2010helpinstall", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /vsai2010helpinstall");
               mode = ProgramMode.VSAI2010HELP_INSTALL;
               break;
            }
            else if (arg.Equals("/backup", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /backup");
               mode = ProgramMode.BACKUP;
               break;
            }
            else if (arg.Equals("/restore", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /restore");
               mode = ProgramMode.RESTORE;
               break;
            }
            else if (arg.Equals("/iVS2017", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /Install VS2017");
               mode = ProgramMode.IVS2017;
               break;
            }
            else if (arg.Equals("/uVS2017", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /Un Install VS2017");
               mode = ProgramMode.UVS2017;
               break;
            }
            else if (arg.Equals("/checkprovidererror", StringComparison.OrdinalIgnoreCase) && mode == ProgramMode.NONE)
            {
               writeLineLog("\nProgram Mode is: /checkprovidererror");
               mode = ProgramMode.CHECKPROVIDER_ERROR;
               // Same -DINSTALLDIR handling as the install branch, without the Visual Studio
               // check.
               foreach (String arg2 in args)
               {
                  if (arg2.StartsWith("-D", StringComparison.OrdinalIgnoreCase))
                  {
                     string[] parseArg = arg2.Split(new string[] { "-D", "=" }, StringSplitOptions.RemoveEmptyEntries);
                     if (parseArg.Length > 0 && parseArg[0].ToString().Equals("installdir", StringComparison.OrdinalIgnoreCase))
                     {
                        installDir = (parseArg.Length > 1) ? parseArg[1].Trim() : "";
                        writeLineLog("installDir:\t" + installDir);
                        installDirURL = "file://" + installDir.Replace('\\', '/');
                        writeLineLog("installDirURL:\t" + installDirURL);
                     }
                  }
               }
               if (installDir == null || (installDir = installDir.Trim()).Equals(""))
               {
                  writeLineLog("CommonToolReg is called without or with incomplete Installation dir information. Return code: 1");
                  return 1;
               }
               break;
            }
            else if (arg.Equals("/quiet", StringComparison.OrdinalIgnoreCase))
            {
               writeLineLog("Program Mode is: /quiet");
               // These two switches match whatever the mode is and end the scan, so when one comes
               // before the mode argument that argument is not read and parseArgs returns 4.
               loggingMode = LoggingMode.quiet;
               break;
            }
            else if (arg.Equals("/verbose", StringComparison.OrdinalIgnoreCase))
            {
               writeLineLog("Program Mode is: /verbose");
               loggingMode = LoggingMode.verbose;
               break;
            }
         }

         // Reached with mode NONE when no argument matched, which includes an empty argument list.
         if (mode == ProgramMode.NONE)
         {
            writeLineLog("Unable to parse arguement. Return code: 4");
            return 4;
         }

         writeLineLog("\nExit parseArgs.. Return code: 0");
         return 0;
      }

      private static void dummyFunction(bool isInstall)
      {
         // No use, dummy function only.
      }

      /// <summary>
      /// Starts VSIXInstaller.exe quietly on the extension package under installDir\bin\netf40 when
      /// that file exists. A missing file does nothing and any exception is only logged, so
      /// installRegistryEntries cannot fail because of this step.
      /// </summary>
      private static void EnableDB2MEFExtension()
      {
         try
         {
            writeLineLog("\nExit EnableDB2MEFExtension.. ");
            string path = installDir + "\\bin\\netf40\\DB2MEFExtension.vsix";
            if (System.IO.File.Exists(path))
            {
               writeLineLog("Path exist: " + path);
               path = path.Replace("\\", "/");
               // The installer argument is built without quotes, so a path containing a space
               // would split into two arguments; the package is copied to a fixed folder without
               // spaces and that copy is used instead.
               if (path.Contains(" "))
               {
                  if (!System.IO.Directory.Exists("C:/Temp"))
                  {
                     System.IO.Directory.CreateDirectory("C:/Temp");
                  }
                  if (!System.IO.Directory.Exists("C:/Temp/VSIX"))
                  {
                     System.IO.Directory.CreateDirectory("C:/Temp/VSIX");
                  }
                  if (System.IO.File.Exists("C:/Temp/VSIX/DB2MEFExtension.vsix"))
                  {
                     System.IO.File.Delete("C:/Temp/VSIX/DB2MEFExtension.vsix");
                  }
                  // The same package is also copied under a .dll name and a manifest name in that
                  // folder; the installer only receives the .vsix copy.
                  System.IO.File.Copy(path, "C:/Temp/VSIX/DB2MEFExtension.vsix");
                  if (System.IO.File.Exists("C:/Temp/VSIX/DB2MEFExtension.dll"))
                  {
                     System.IO.File.Delete("C:/Temp/VSIX/DB2MEFExtension.dll");
                  }
                  System.IO.File.Copy(path, "C:/Temp/VSIX/DB2MEFExtension.dll");
                  if (System.IO.File.Exists("C:/Temp/VSIX/extension.vsixmanifest"))
                  {
                     System.IO.File.Delete("C:/Temp/VSIX/extension.vsixmanifest");
                  }
                  System.IO.File.Copy(path, "C:/Temp/VSIX/extension.vsixmanifest");
                  if (System.IO.File.Exists("C:/Temp/VSIX/DB2MEFExtension.vsix"))
                  {
                     path = "C:/Temp/VSIX/DB2MEFExtension.vsix";
                  }
               }

               using (Process process = new Process())
               {
                  ProcessStartInfo startInfo = new ProcessStartInfo();
                  startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                  startInfo.UseShellExecute = true;
                  // With UseShellExecute the executable is found by name through the shell's
                  // search rather than by a full path.
                  startInfo.FileName = "VSIXInstaller.exe";
                  startInfo.Arguments = "/quiet " + path;

                  process.StartInfo = startInfo;
                  process.Start();
                  // WaitForExit(10) waits at most 10 milliseconds, so the installer normally keeps
                  // running after this method returns and its result is not checked.
                  process.WaitForExit(10);
               }
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
         }
      }

      /// <summary>
      /// Moves, rather than copies, the userOptions.xml file and each Visual Studio version's
      /// ServerExplorer DefaultView.SEView into the temp folder, where RestoreSettings looks for
      /// them under the same names. It returns true whether or not any file was found; false means
      /// an exception, for example when GetDirectories throws because the Visual Studio folder
      /// under application data is missing.
      /// </summary>
      private static bool BackupSettings()
      {
         try
         {
            writeLineLog("\nEntry BackupSettings..");
            bool bRet = false;
            //Backup VS 2005 Settings file
            String appDataLocation = getAppDataLocation();
            String userOptionsDir = appDataLocation + "\\IBM" + "\\vsnet2005\\userOptions.xml";
            writeLineLog("userOption.xml file location: " + userOptionsDir);

            //Backup VS 2008 Settings file
            String msdevLocation = appDataLocation + "\\Microsoft\\VisualStudio";
            String[] list = Directory.GetDirectories(msdevLocation);
            // GetTempPath returns a path ending in a separator, which is why file names are
            // appended to it directly.
            String tempDir = System.IO.Path.GetTempPath();
            if (!System.IO.Directory.Exists(tempDir))
            {
               if (!System.IO.Directory.Exists("C:/Temp"))
               {
                  System.IO.Directory.CreateDirectory("C:/Temp");
               }
               tempDir = "\\" + "C:" + "\\" + "Temp";
            }

            if (File.Exists(userOptionsDir))
            {
               String backupFileUserOption = tempDir + "userOptions.xml";
               //First Delete the backup file, if it already exist
               if (File.Exists(backupFileUserOption))
               {
                  writeLineLog("Deleting " + userOptionsDir);
                  File.Delete(backupFileUserOption);
               }

               File.Move(userOptionsDir, backupFileUserOption);
               writeLineLog("Backup of userOptions.xml Done");
               bRet = true;
            }
            else
            {
               writeLineLog("userOptions.xml doesn't exist!!");
            }

            foreach (String dir in list)
            {
               String fileNameDir = dir;
               fileNameDir += "\\ServerExplorer\\DefaultView.SEView";
               if (File.Exists(fileNameDir))
               {
                  // Each version's file is kept apart by its folder name, e.g.
                  // ...\VisualStudio\10.0 gives DefaultView.SEView_10.0 in the temp folder.
                  String backupFile = tempDir + "DefaultView.SEView_" + Path.GetFileName(dir);
                  // File.Move throws when the destination exists, so a backup left by an earlier
                  // run is deleted first.
                  if (File.Exists(backupFile))
                  {
                     writeLineLog("Deleting " + backupFile);
                     File.Delete(backupFile);
                  }

                  File.Move(fileNameDir, backupFile);
                  writeLineLog("Backup of DefaultView.SEView for " + Path.GetFileName(dir) + " is Done");
                  bRet = true;
               }
               else
               {
                  writeLineLog("DefaultView.SEVeiw doesn't exist for version " + Path.GetFileName(dir) + "  !!");
               }
            }

            if (!bRet)
               writeLineLog("No file exist for the Backup");

            return true;

         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
            writeLineLog("Return code: false");
            return false;
         }
         finally
         {
            writeLineLog("\nExit BackupSettings..");
         }
      }

      /// <summary>
      /// Reverses BackupSettings by moving each backup from the temp folder back over the current
      /// file, deleting the current file first so File.Move can succeed. Only versions whose folder
      /// still exists under the Visual Studio application data folder are restored; a backup for a
      /// removed version stays in the temp folder. It returns false only on an exception.
      /// </summary>
      private static bool RestoreSettings()
      {
         try
         {
            writeLineLog("\nEntry RestoreSettings..");
            bool bRet = false;
            //Restore VS 2005 Settings file
            String appDataLocation = getAppDataLocation();
            String userOptionsDir = appDataLocation + "\\IBM" + "\\vsnet2005\\userOptions.xml";

            //Restore VS 2008 Settings file
            String msdevLocation = appDataLocation + "\\Microsoft\\VisualStudio";
            String[] list = Directory.GetDirectories(msdevLocation);
            String tempDir = System.IO.Path.GetTempPath();
            // The temp folder chosen here must match the one BackupSettings used, or the backups
            // are not found.
            if (!System.IO.Directory.Exists(tempDir))
               tempDir = "\\" + "C:" + "\\" + "Temp";

            //Restore
            String backupFileUserOption = tempDir + "userOptions.xml";
            if (File.Exists(backupFileUserOption))
            {
               if (File.Exists(userOptionsDir))
               {
                  writeLineLog("Deleting " + userOptionsDir);
                  File.Delete(userOptionsDir);
               }

               File.Move(backupFileUserOption, userOptionsDir);
               writeLineLog("Restoration of userOptions.xml Done");
               bRet = true;
            }
            else
            {
               writeLineLog("userOptions.xml doesn't exist to restore");
            }

            foreach (String dir in list)
            {
               String fileNameDir = dir;
               fileNameDir += "\\ServerExplorer\\DefaultView.SEView";

               String version = Path.GetFileName(dir);
               //Restore
               String backupFile = tempDir + "DefaultView.SEView_" + version;
               if (File.Exists(backupFile))
               {
                  if (File.Exists(fileNameDir))
                  {
                     writeLineLog("Deleting " + fileNameDir);
                     File.Delete(fileNameDir);
                  }

                  File.Move(backupFile, fileNameDir);
                  writeLineLog("Restoration of DefaultView.SEView for " + version + " is Done");
                  bRet = true;
               }
               else
               {
                  writeLineLog("DefaultView.SEVeiw for VS version " + Path.GetFileName(dir) + "  doesn't exist to restore!!");
               }
            }

            if (!bRet)
            {
               writeLineLog("No file exist to Restore");
            }

            return true;

         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
            writeLineLog("Return code: false");
            return false;
         }
         finally
         {
            writeLineLog("\nExit BackupSettings..");
         }
      }

      /// <summary>
      /// Delegates to VS2017.RegisterVS2017 and counts a positive result as success; zero, a
      /// negative result or an exception gives false. The last argument, true here, is what differs
      /// from UnInstallVSAI2017.
      /// </summary>
      private static bool InstallVSAI2017()
      {
         bool bRet = false;
         try
         {
            writeLineLog("\nEntry Install VSAI 2017..");
            if (VS2017.RegisterVS2017(false, "", true) > 0)
            {
               bRet = true;
            }
         }
         catch (Exception ex)
         {
            bRet = false;
            writeLineLog(ex.Message);
            writeLineLog("Return code: false");
         }
         finally
         {
            writeLineLog("\nExit InstallVSAI2017..");
         }
         return bRet;
      }

      /// <summary>
      /// Same call as InstallVSAI2017 with the last argument false; a positive result is success.
      /// During CT_UNINSTALL it is called by Main and again by uninstallAllEntries when a VS2017
      /// instance is found.
      /// </summary>
      private static bool UnInstallVSAI2017()
      {
         writeLineLog("\nInside of UnInstallVSAI2017 ");
         bool bRet = false;
         try
         {
            writeLineLog("\nRegisterVS2017 .. Installation mode is Uninstall");
            if (VS2017.RegisterVS2017(false, "", false) > 0)
            {
               bRet = true;
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
            writeLineLog("Return code: false");
            bRet = false;
         }
         finally
         {
            writeLineLog("\nExit UnInstallVSAI2017..");
         }
         writeLineLog("\n Exit of UnInstallVSAI2017 ");
         return bRet;
      }

      /// <summary>
      /// Writes the CommonTools INSTALLDIR and VERSION values, then applies the registry script
      /// named by resourceFile for each detected Visual Studio version from 10.0 to 14.0, returning
      /// false at the first version that fails. VS2017 is attempted next with its failure only
      /// logged, and then the extension installer is started. An exception rolls back the
      /// CommonTools script and gives false.
      /// </summary>
      private static bool installRegistryEntries(String resourceFile)
      {
         try
         {
            writeLineLog("\nEntry installRegistryEntries..");
            writeLineLog("\ninstalling registry entries\n");

            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", installDir);
            writeLineLog("Microsoft.Win32.Registry.SetValue(HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools, INSTALLDIR, installDir)");
            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "VERSION", commonToolRegFileVersion, RegistryValueKind.String);
            writeLineLog("Microsoft.Win32.Registry.SetValue(HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools,VERSION, commonToolRegFileVersion, RegistryValueKind.String)");

            // The resource is split on newline only; the Trim in createRegistryEntries removes any
            // carriage return left at a line's end.
            String resource = Resources_10.ResourceManager.GetString(resourceFile);
            String[] lines = resource.Split('\n');

            // With bTryVS2017Alone set none of the older versions are touched, which is how Main
            // continues after parseArgs found no older Visual Studio.
            if (!bTryVS2017Alone)
            {
               if (VS10InstallDir != null && VS10InstallDir != String.Empty &&
                   !createRegistryEntries(lines, VS10InstallDir, "10.0"))
               {
                  writeLineLog("\nProblem ocurred while registering VS 2010");
                  return false;
               }
               if (VS11InstallDir != null && VS11InstallDir != String.Empty &&
                   !createRegistryEntries(lines, VS11InstallDir, "11.0"))
               {
                  writeLineLog("\nProblem ocurred while registering VS 2012");
                  return false;
               }
               if (VS12InstallDir != null && VS12InstallDir != String.Empty &&
                   !createRegistryEntries(lines, VS12InstallDir, "12.0"))
               {
                  writeLineLog("\nProblem ocurred while registering VS 2013");
                  return false;
               }
               if (VS14InstallDir != null && VS14InstallDir != String.Empty &&
                   !createRegistryEntries(lines, VS14InstallDir, "14.0"))
               {
                  return false;
               }
            }

            // A VS2017 failure does not change the result, so the entries already written for the
            // other versions stay in place.
            if (VS2017.VS2017InstanceCount() > 0 &&
                !InstallVSAI2017())
            {
               writeLineLog("\nProblem occurred while registering VSAI for VS 2017 but installation will continue for other versions of VS");
            }

            EnableDB2MEFExtension();

            writeLineLog("\nfinished installing registry entries");
            writeLineLog("\nExit installRegistryEntries.. Return code: true");
            return true;
         }
         catch (Exception ex)
         {
            Console.Error.WriteLine(ex.Message);
            // The rollback always uses the CommonTools script whichever resourceFile was being
            // installed, and covers only the versions whose folder was detected.
            uninstallRegistryEntries("CommonTools_reg_10");
            writeLineLog("\nExit installRegistryEntries.. Return code: false");
            return false;
         }
      }

      /// <summary>
      /// Reads lines in a .reg-like format: a [key] line makes a new key current and each name=data
      /// line creates a value under it. Placeholders are expanded on each line before parsing, so
      /// one script yields different keys for each VSVersion. There is no try block, so an
      /// exception reaches installRegistryEntries, which rolls back; otherwise the result is always
      /// true.
      /// </summary>
      private static bool createRegistryEntries(String[] lines, String VSInstallDir, String VSVersion)
      {
         writeLineLog("\nEntry createRegistryEntries...");
         writeLineLog("\n-------------------------------------------------------------------------------");
         writeLineLog("creating registry entries for Visual Studio version " + VSVersion);
         writeLineLog("-------------------------------------------------------------------------------");
         RegistryKey aKey = null;
         foreach (String line in lines)
         {
            String aLine = line.Trim();
            if (!aLine.Equals(""))
            {
               // Placeholders are replaced before escapes are collapsed, so a doubled backslash
               // inside a substituted path is collapsed too. Example:
               // [HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\${VSVERSION}\\X] with
               // VSVersion 12.0 becomes the key
               // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\VisualStudio\12.0\X.
               aLine = aLine.Replace("${INSTALLDIRURL}", installDirURL);
               aLine = aLine.Replace("${INSTALLDIR}", installDir);
               aLine = aLine.Replace("${VSINSTALLDIR}", VSInstallDir);
               aLine = aLine.Replace("${VSVERSION}", VSVersion);
               // These two replacements turn the .reg escapes for a backslash and a quote into a
               // single backslash and a plain quote.
               aLine = aLine.Replace("\\\\", "\\");
               aLine = aLine.Replace("\\\"", "\"");

               // A header is taken to be the text between the first and last characters, so the
               // trimmed line is expected to be wrapped in brackets.
               if (aLine.Trim().StartsWith("["))
               {
                  //new reg key or sub key
                  String keyToken = aLine.Substring(1, aLine.Length - 2);

                  // The previous key is closed before the next one is opened, so only one key
                  // handle is held at a time while the script is walked.
                  if (aKey != null)
                  {
                     aKey.Close();
                  }

                  writeLineLog("");
                  writeLineLog("creating key " + keyToken);
                  aKey = Registry.createKey(keyToken);
               }
               else
               {
                  //value
                  int valSepIndex = aLine.IndexOf('=');
                  // The name ends at the first =, so the data may itself contain =. A quoted name
                  // loses its surrounding quotes: the line "Path"="C:\Tools" gives the name Path
                  // and the data "C:\Tools", quotes included, which is passed on unchanged.
                  String valName = aLine.Substring(0, valSepIndex);
                  if (valName.StartsWith("\""))
                  {
                     valName = valName.Substring(1, valName.Length - 2);
                  }
                  String valData = aLine.Substring(valSepIndex + 1);
                  writeLineLog("creating registry value " + aLine);
                  Registry.createValuePair(aKey, valName, valData);
               }
            }
         }
         writeLineLog("\n\nFinished creating registry entries for Visual Studio version " + VSVersion);
         writeLineLog("-------------------------------------------------------------------------------");
         writeLineLog("\n\nExit createRegistryEntries... without an error");
         return true;
      }

      /// <summary>
      /// Removes the entries of the script named resourceFile for every detected Visual Studio
      /// version from 10.0 to 14.0. Unlike installation it keeps going after a failed version and
      /// returns false if any version failed.
      /// </summary>
      private static bool uninstallRegistryEntries(String resourceFile)
      {
         writeLineLog("\nEntry uninstallRegistryEntries..");
         writeLineLog("\nuninstalling registry entries from file " + resourceFile);
         bool retVal = true;
         String resource = Resources_10.ResourceManager.GetString(resourceFile);
         String[] lines = resource.Split('\n');

         if (VS10InstallDir != null && VS10InstallDir != String.Empty && !removeRegistryEntries(lines, "10.0"))
         {
            writeLineLog("Registery entries couldn't be removed for Vs 10. Return code: false");
            retVal = false;
         }
         if (VS11InstallDir != null && VS11InstallDir != String.Empty && !removeRegistryEntries(lines, "11.0"))
         {
            writeLineLog("Registery entries couldn't be removed for VS 12. Return code: false");
            retVal = false;
         }
         if (VS12InstallDir != null && VS12InstallDir != String.Empty && !removeRegistryEntries(lines, "12.0"))
         {
            writeLineLog("Registery entries couldn't be removed for VS 13. Return code: false");
            retVal = false;
         }
         if (VS14InstallDir != null && VS14InstallDir != String.Empty && !removeRegistryEntries(lines, "14.0"))
         {
            retVal = false;
         }

         writeLineLog("\nfinished uninstalling registry entries from file " + resourceFile);
         writeLineLog("\nExit uninstallRegistryEntries.. Return code: " + retVal);
         return retVal;
      }

      /// <summary>
      /// Walks the same script as createRegistryEntries but deletes instead, expanding only
      /// ${VSVERSION}. Each line has its own try, so a failure is logged, marks the result false
      /// and the walk continues with the next line.
      /// </summary>
      private static bool removeRegistryEntries(String[] lines, String VSVersion)
      {
         writeLineLog("\nEntry removeRegistryEntries..");
         writeLineLog("-------------------------------------------------------------------------------");
         writeLineLog("\nremoving registry entries for Visual Studio version " + VSVersion);
         writeLineLog("-------------------------------------------------------------------------------");
         bool isError = false;
         RegistryKey aKey = null;
         foreach (String line in lines)
         {
            try
            {
               String aLine = line.Trim();
               if (aLine.Equals(""))
               {
                  continue;
               }

               aLine = aLine.Replace("${VSVERSION}", VSVersion);
               aLine = aLine.Replace("\\\\", "\\");
               aLine = aLine.Replace("\\\"", "\"");

               if (aLine.Trim().StartsWith("[", StringComparison.OrdinalIgnoreCase))
               {
                  //subkey
                  String keyToken = aLine.Substring(1, aLine.Length - 2);
                  // A key is deleted when the next header line is reached, the last one after the
                  // loop. Its values are removed first, while it is still the current key.
                  RegistryKey prev = aKey;
                  // The next key is opened before the previous one is deleted; if openKey returns
                  // null, the value lines under that header are skipped by the null check below.
                  aKey = Registry.openKey(keyToken);
                  if (prev != null)
                  {
                     // RegistryKey.ToString returns the key's full name, which is saved before
                     // Close so deleteKey can be given the path.
                     String subkey = prev.ToString();
                     prev.Close();
                     writeLineLog("Deleting key " + subkey);
                     Registry.deleteKey(subkey);
                  }
               }
               else
               {
                  if (aKey == null)
                  {
                     continue;
                  }
                  //value
                  String[] pair = aLine.Split('=');
                  // Only the part before the first = is used as the name, matching how
                  // createRegistryEntries split the line.
                  String valName = pair[0];
                  if (valName.StartsWith("\""))
                  {
                     valName = valName.Substring(1, valName.Length - 2);
                  }
                  writeLineLog("Deleting value " + valName);
                  Registry.deleteValuePair(aKey, valName);
               }
            }
            catch (Exception ex)
            {
               writeLineLog(ex.Message);
               writeLineLog("\nExit removeRegistryEntries..");
               Console.Error.WriteLine(ex.Message);
               isError = true;
            }
         }
         if (aKey != null)
         {
            String subkey = aKey.ToString();
            aKey.Close();
            writeLineLog("Deleting key " + subkey);
            Registry.deleteKey(subkey);
         }
         writeLineLog("\nFinished removing registry entries for Visual Studio version " + VSVersion);
         writeLineLog("\nExit removeRegistryEntries..");
         return !isError;
      }


      /// <summary>
      /// Reads the embedded XML map of RegistryKeySet elements, each naming a provider by
      /// InvariantName and Version and a registry script in value. For each provider that
      /// CheckProvider reports present, except CommonTools, it runs installRegistryEntries with
      /// that script, which also repeats the CommonTools values, the VS2017 step and the extension
      /// launch; a failed install is rolled back with the same script. retval marks an error, so
      /// the method returns its negation.
      /// </summary>
      private static bool detectAndInstallProviderEntries()
      {
         bool retval = false;
         try
         {
            writeLineLog("\nEntry detectAndInstallProviderEntries..");
            writeLineLog("\ndetecting and installing provider entries");
            XmlDocument doc = new XmlDocument();
            writeLineLog("Loading Registry xml file for FW 4.0");
            doc.LoadXml(Resources_10.RegFileMap_10);

            XmlNodeList eleNodeList = doc.GetElementsByTagName("RegistryKeySet");

            DbProvidersEnum.Name.DbProvidersEnum dbPEnum = new DbProvidersEnum.Name.DbProvidersEnum();
            foreach (XmlNode node in eleNodeList)
            {
               // An element missing any of these three attributes throws here, and the catch below
               // turns that into a false result.
               string invariantName = node.Attributes["InvariantName"].Value.ToString();
               string version = node.Attributes["Version"].Value.ToString();
               string value = node.Attributes["value"].Value.ToString();
               // The CommonTools comparison here is case-sensitive, unlike the one in
               // isProviderInstalled.
               if (!invariantName.Equals("CommonTools") &&
                   dbPEnum.CheckProvider(invariantName, version))
               {
                  if (!installRegistryEntries(value))
                  {
                     writeLineLog("There is some error occurred, Reverting back the changes");
                     uninstallRegistryEntries(value);
                     retval = true;
                  }
               }
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
            writeLineLog("\nExit detectAndInstallProviderEntries..");
            Console.Error.WriteLine(ex.Message);
            retval = true;
         }
         writeLineLog("\nfinished detecting and installing provider entries");
         writeLineLog("\nExit detectAndInstallProviderEntries..");
         return !retval;
      }

      /// <summary>
      /// Removes the script of every RegistryKeySet in the map, CommonTools included and without
      /// checking whether the provider is present, then tries the VS2017 removal and deletes two
      /// leftover files. The VS2017 and file steps have their own handlers and do not change the
      /// result; retVal marks a failure and the method returns its negation.
      /// </summary>
      private static bool uninstallAllEntries()
      {
         bool retVal = false;

         try
         {
            writeLineLog("\nEntry uninstallAllEntries..");
            writeLineLog("\nuninstalling all entries");
            XmlDocument doc = new XmlDocument();
            writeLineLog("Loading Registry xml file for FW 4.0");
            doc.LoadXml(Resources_10.RegFileMap_10);

            XmlNodeList eleNodeList = doc.GetElementsByTagName("RegistryKeySet");

            DbProvidersEnum.Name.DbProvidersEnum dbPEnum = new DbProvidersEnum.Name.DbProvidersEnum();
            foreach (XmlNode node in eleNodeList)
            {
               string invariantName = node.Attributes["InvariantName"].Value.ToString();
               string version = node.Attributes["Version"].Value.ToString();
               string value = node.Attributes["value"].Value.ToString();

               retVal = retVal || !uninstallRegistryEntries(value);
            }

            // Try to uninstall the vsai for vs2017

            try
            {
               if (VS2017.VS2017InstanceCount() > 0)
               {
                  writeLineLog("Trying to uninstall VSAI for VS2017");
                  if (!UnInstallVSAI2017())
                  {
                     writeLineLog("Failed to uninstall VSAI for VS2017");
                  }
               }
            }
            catch (Exception exVS2017)
            {
               writeLineLog("Failed to uninstall VSAI for VS2017 with error " + exVS2017.Message);
            }


            // Trying to delete IBMDatabaseActivity dll installed for the customer experience improvemnet feature. Not worried if not deleted, so
            //  not returning on failure.
            try
            {
               // Personal is the user's Documents folder. The file is deleted and then its folder,
               // and Directory.Delete throws if anything else is left in that folder.
               String filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
               filePath = filePath + "\\Visual Studio 2008\\Controls\\IBM";
               File.Delete(filePath + "\\" + "IBMDatatabaseActivity.dll");
               Directory.Delete(filePath);
            }
            catch (Exception ex)
            {
               writeLineLog("Error occurred while deleting file " + "IBMDatabaseActivity.dll");
               writeLineLog(ex.Message);
            }

            //Delete the userOptions.xml file
            try
            {
               String userOptionsDir = getAppDataLocation() + "\\IBM" + "\\vsnet2005\\userOptions.xml";
               if (File.Exists(userOptionsDir))
               {
                  File.Delete(userOptionsDir);
               }

            }
            catch (Exception ex)
            {
               writeLineLog(ex.Message);
            }
         }
         catch (Exception ex)
         {
            writeLineLog(ex.Message);
            Console.Error.WriteLine(ex.Message);
            retVal = true;
         }
         writeLineLog("\nfinished uninstalling all entries");
         writeLineLog("\n Exit uninstallAllEntries.. Return code: " + !retVal);
         return !retVal;
      }

      /// <summary>
      /// Tries each DTE ProgID and returns true if at least one registration succeeded, so missing
      /// Visual Studio versions do not fail the install; Register runs only after Initialize
      /// succeeded. Close runs for every ProgID tried, but an exception is not caught here, so it
      /// ends the loop and reaches Main's handler, which returns 1.
      /// </summary>
      private static bool registerToolbox()
      {
         bool retVal = false;
         foreach (String progid in DTEProgIDs)
         {
            ToolboxRegistration reg = new ToolboxRegistration();
            try
            {
               bool result = reg.Initialize(progid) && reg.Register();
               if (result)
                  retVal = true;
            }
            finally
            {
               reg.Close();
            }
         }
         return retVal;
      }

      /// <summary>
      /// Mirrors registerToolbox with Unregister; Main treats false, meaning no ProgID was
      /// unregistered, as an uninstall failure.
      /// </summary>
      private static bool unregisterToolbox()
      {
         bool retVal = false;
         foreach (String progid in DTEProgIDs)
         {
            ToolboxRegistration reg = new ToolboxRegistration();
            try
            {
               bool result = reg.Initialize(progid) && reg.Unregister();
               if (result)
                  retVal = true;
            }
            finally
            {
               reg.Close();
            }
         }
         return retVal;
      }

      /// <summary>
      /// Returns true when any provider in the XML map other than CommonTools passes CheckProvider;
      /// the loop does not stop at the first hit, so every provider is logged. There is no try
      /// block, so a malformed map propagates to Main.
      /// </summary>
      private static bool isProviderInstalled()
      {
         writeLineLog("\n Entry isProviderInstalled..");
         writeLineLog("\nfinding whether provider is installed");
         bool installed = false;
         XmlDocument doc = new XmlDocument();
         writeLineLog("Loading Registry xml file for FW 4.0");
         doc.LoadXml(Resources_10.RegFileMap_10);
         XmlNodeList eleNodeList = doc.GetElementsByTagName("RegistryKeySet");
         DbProvidersEnum.Name.DbProvidersEnum dbPEnum = new DbProvidersEnum.Name.DbProvidersEnum();
         foreach (XmlNode node in eleNodeList)
         {
            string invariantName = node.Attributes["InvariantName"].Value.ToString();
            string version = node.Attributes["Version"].Value.ToString();
            string value = node.Attributes["value"].Value.ToString();
            if (!invariantName.Equals("CommonTools", StringComparison.OrdinalIgnoreCase))
            {
               writeLineLog("Invariant: " + invariantName + " " + version);
               if (dbPEnum.CheckProvider(invariantName, version))
               {
                  installed = true;
               }
               writeLineLog("installed " + installed);
            }
         }

         writeLineLog("provider is " + (installed ? "" : "not ") + "installed");
         writeLineLog("\n Exit isProviderInstalled.. Return code: " + installed);
         return installed;
      }

      /// <summary>
      /// Compares the installed provider file version with the minimumSupportedProviderVersion app
      /// setting, or with this executable's own file version when that setting is missing or
      /// malformed. It returns false when the executable has no file version attribute.
      /// </summary>
      private static bool isVersionCompatible()
      {
         writeLineLog("\n Entry isVersionCompatible..");
         writeLineLog("\nChecking compatibility of VSAI with installed Provider");
         writeLineLog("-------------------------------------------------------");
         DbProvidersEnum.Name.DbProvidersEnum dbPEnum = new DbProvidersEnum.Name.DbProvidersEnum();

         // AppSettings.Get returns null when the key is absent, which compareProviderVersion
         // handles as a missing minimum.
         string minSupportedVersion = ConfigurationManager.AppSettings.Get("minimumSupportedProviderVersion");
         writeLineLog("Minimum Supported Provider version: " + minSupportedVersion);

         String providerVersion = "";
         providerVersion = dbPEnum.getProviderFileVersion("IBM.Data.DB2");

         writeLineLog("Installed Provider version: " + providerVersion);

         Assembly execAssembly = Assembly.GetExecutingAssembly();
         object[] customAttribs = execAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);

         if (customAttribs != null && customAttribs.Length > 0)
         {
            AssemblyFileVersionAttribute version = customAttribs[0] as AssemblyFileVersionAttribute;
            if (version != null)
            {
               writeLineLog("Getting VSAI version");
               String vsaiVersion = version.Version;
               writeLineLog("VSAI Version is: " + vsaiVersion);
               return compareProviderVersion(providerVersion, minSupportedVersion, vsaiVersion);
            }
         }
         return false;
      }

      private static bool compareProviderVersion(String installedProviderVersion, String vsaiVersion)
      {
         writeLineLog("\ncall compareProviderVersion(.. , ..)");
         writeLineLog("-------------------------------------");
         installedProviderVersion = installedProviderVersion.Substring(0, installedProviderVersion.LastIndexOf("."));
         if (vsaiVersion != null)
         {
            vsaiVersion = vsaiVersion.Substring(0, vsaiVersion.LastIndexOf("."));
            writeLineLog("\nCompairing installed Provider with VSAI version");

            if (installedProviderVersion.Equals(vsaiVersion))
            {
               writeLineLog("\nExit compareProviderVersion(.. , ..)");
               return true;
            }
         }
         writeLineLog("\nExit compareProviderVersion(.. , ..)");
         return false;
      }

      /// <summary>
      /// Accepts the provider only if it is at least 10.5 with a third part of 4 or more and also
      /// at least the configured minimum, comparing the major, minor and third parts in turn. When
      /// the minimum is empty or has fewer than three parts, the two-argument overload decides
      /// instead. A null provider version gives false.
      /// </summary>
      private static bool compareProviderVersion(String installedProviderVersion, String minSupportedVersion, String vsaiVersion)
      {
         writeLineLog("\ncall compareProviderVersion(.. , .. , ..)");
         writeLineLog("------------------------------------------");
         if (installedProviderVersion != null)
         {
            if (minSupportedVersion != null && minSupportedVersion.Length > 0)
            {

               String[] minSupprtedVersionArr = minSupportedVersion.Split('.');
               String[] installedProviderVersionArr = installedProviderVersion.Split('.');

               // The installed version is indexed up to its third part as well, so it needs at
               // least three numeric parts for Convert.ToInt32 to succeed.
               if (minSupprtedVersionArr != null && minSupprtedVersionArr.Length >= 3)
               {
                  int installedProviderMajorVersion = Convert.ToInt32(installedProviderVersionArr[0]);
                  int installedProviderMinorVersion = Convert.ToInt32(installedProviderVersionArr[1]);
                  int installedProviderReleaseVersion = Convert.ToInt32(installedProviderVersionArr[2]);

                  //getting major, minor, release versions from V.R.M seperated string
                  int minSupprtedMajorVersion = Convert.ToInt32(minSupprtedVersionArr[0]);
                  int minSupprtedMinorVersion = Convert.ToInt32(minSupprtedVersionArr[1]);
                  int minSupprtedReleaseVersion = Convert.ToInt32(minSupprtedVersionArr[2]);

                  writeLineLog("\nComparing Installed Provider version with min supported Provider version");
                  // 10.5 Fixpack 4 (V v.r.m.fffff = 10.5.0.4)

                  if (installedProviderMajorVersion > 10 || ((installedProviderMajorVersion == 10) && (installedProviderMinorVersion > 5)) ||
                      ((installedProviderMajorVersion == 10) && (installedProviderMinorVersion == 5) && (installedProviderReleaseVersion >= 4)))
                  {
                     //Check for min supported version
                     if (installedProviderMajorVersion > minSupprtedMajorVersion ||
                         ((installedProviderMajorVersion == minSupprtedMajorVersion) && (installedProviderMinorVersion > minSupprtedMinorVersion)) ||
                         ((installedProviderMajorVersion == minSupprtedMajorVersion) && (installedProviderMinorVersion == minSupprtedMinorVersion) && (installedProviderReleaseVersion >= minSupprtedReleaseVersion)))
                     {
                        writeLineLog("\nInstalled Provider version is supported ");
                        writeLineLog("\nExit compareProviderVersion(.. , .. , ..)");
                        return true;
                     }
                     else
                     {
                        writeLineLog("\nProvider version is less than supported version");
                        writeLineLog("\nExit compareProviderVersion(.. , .. , ..)");
                        return false;
                     }
                  }
                  else
                  {
                     writeLineLog("Installed Provider version must be greater than v10.5FP4");
                     writeLineLog("\nExit compareProviderVersion(.. , .. , ..)");
                     return false;
                  }

               }
               else
               {
                  writeLineLog("Provider version in config file is not in correct format (eg. 10.5.4), hence we will compare installed provider version" +
                                " with VSAI version");
                  return compareProviderVersion(installedProviderVersion, vsaiVersion);
               }
            }
            else
            {
               writeLineLog("Provider version in config file is null or empty, hence we will compare installed provider version " +
                                "with VSAI version");
               return compareProviderVersion(installedProviderVersion, vsaiVersion);
            }
         }

         writeLineLog("\nExit compareProviderVersion(.. , .. , ..)");
         return false;
      }

      /// <summary>
      /// Opens the log, parses the arguments, runs the work for the chosen mode and returns an exit
      /// code: 1 missing folder or unhandled exception, 3 nothing to uninstall, 4 no mode argument,
      /// 5 mode NONE, 6 registry or toolbox install failed, 7 provider entries failed, 8 uninstall
      /// failed, 9, 11 and 10 for a compatible, incompatible or absent provider, 12 and 13 help
      /// install or removal failed, 14 and 15 VS 2010 present or absent, 16 help 2008 failed, 17
      /// and 18 backup or restore failed, 21 and 22 VS2017 install or removal failed, otherwise 0.
      /// </summary>
      [STAThread]
      private static int Main(string[] args)
      {
         try
         {
            openLog();
            int argsCode = parseArgs(args);

            if (argsCode != 0)
            {
               // Trying to see whether VS2017 alone can be registered
               if (argsCode == 2)
               {
                  // Only code 2 continues; what runs then depends on the mode parseArgs had
                  // already set before returning.
                  bTryVS2017Alone = true;
               }
               else
               {
                  writeLineLog("Main: There is an error occurred during call of parseArgs.. Return code " + argsCode);
                  return argsCode;
               }
            }
            writeLineLog("\nMain: Case:\t " + mode);
            switch (mode)
            {
               case ProgramMode.CT_INSTALL:
                  writeLineLog("Main Case: CT_INSTALL");
                  // INSTALLDIR must be written first because installHelp2010 reads it back from
                  // the registry. Each later step ends the install at its first failure without
                  // undoing the earlier steps.
                  if (!installRegistryEntries("CommonTools_reg_10"))
                  {
                     writeLineLog("Main: Error occurred during call of installRegistryEntries.. Return code: 6");
                     return 6;
                  }
                  if (!detectAndInstallProviderEntries())
                  {
                     writeLineLog("Main: Error occurred during call of detectAndInstallProviderEntries.. Return code 7");
                     return 7;
                  }
                  if (!registerToolbox())
                  {
                     writeLineLog("Main: Error occurred in registering the toolbox. Return code: 6");
                     return 6;
                  }
                  if (!installHelp2010())
                  {
                     writeLineLog("Main: Error occurred in installing Help 2010. Return code: 12");
                     return 12;
                  }
                  break;

               case ProgramMode.CT_UNINSTALL:
                  writeLineLog("Main case: CT_UNINSTALL");

                  try
                  {
                     writeLineLog("main case: ct_uninstall trying to uninstall vs2017 support");
                     // An exception from the VS2017 removal is contained here so the older
                     // versions are still uninstalled.
                     UnInstallVSAI2017();
                  }
                  catch (Exception unistallException)
                  {
                     writeLineLog("main case: ct_uninstall exception " + unistallException.Message + " in uninstall vs2017 support, but uninstallation of other vs version continues");
                  }



                  // The || short-circuits, so the toolbox is unregistered only after
                  // uninstallAllEntries succeeded.
                  if (!uninstallAllEntries() || !unregisterToolbox())
                  {
                     writeLineLog("Main: Error occurred during un-installation. Return code: 8");
                     return 8;
                  }
                  // The CommonTools values go after the scripts have been removed; the help
                  // removal that follows does not read INSTALLDIR.
                  deleteINSTALLDIRRegKey();
                  if (!uninstallHelp2010())
                  {
                     writeLineLog("Main: Error occurred during un-installation of Help 2010. Return code: 13");
                     return 13;
                  }
                  break;

               case ProgramMode.REPAIR:
                  writeLineLog("Main case: REPAIR");
                  if (!detectAndInstallProviderEntries())
                  {
                     writeLineLog("Main: Error occurred during repairing of Add-Ins. Return code: 7");
                     return 7;
                  }
                  break;

               case ProgramMode.CHECK_PROVIDER:
                  writeLineLog("Main case: CHECK_PROVIDER");
                  if (isProviderInstalled())
                  {
                     if (isVersionCompatible())
                     {
                        writeLineLog("Main: Version of provider and executing assembly are same. Return code: 9");
                        return 9;
                     }
                     else
                     {
                        writeLineLog("Main: Versions of provider and executing assembly are not the same. Return code: 11");
                        return 11;
                     }
                  }
                  else
                  {
                     Console.WriteLine("To install IBM Database Add-Ins for Visual Studio, " +
                        "you must have one of the following providers installed: " +
                        "IBM Data Server Provider for .Net. \n" +
                        "Return code 10");

                     return 10;
                  }
               // No break statement needed because we are returning values in both return statements

               case ProgramMode.CHECK_VS2010INSTALLED:
                  writeLineLog("Main case: CHECK_VS2010INSTALLED");
                  if (checkIfVS2010Installed())
                  {
                     writeLineLog("VS 2010 is installed. Return code: 14");
                     return 14;
                  }
                  else
                  {
                     writeLineLog("VS 2010 is not installed. Return code: 15");
                     return 15;
                  }

               // No break statement needed because we are returning values in both return statements

               case ProgramMode.VSAI2008HELP_INSTALL:
                  writeLineLog("Main case: VSAI2008HELP_INSTALL");
                  if (!installHelp2008())
                  {
                     writeLineLog("VS 2008 help installation is not successful. Return code:16");
                     return 16;
                  }
                  break;

               case ProgramMode.VSAI2010HELP_INSTALL:
                  writeLineLog("Main case: VSAI2010HELP_INSTALL");
                  if (!installHelp2010())
                  {
                     writeLineLog("VS 2010 help installation is not successful. Return code:12");
                     return 12;
                  }
                  break;

               case ProgramMode.BACKUP:
                  writeLineLog("Main case: BACKUP");
                  if (!BackupSettings())
                  {
                     writeLineLog("Backup of settings is not successful. Return code: 17");
                     return 17;
                  }
                  break;

               case ProgramMode.RESTORE:
                  writeLineLog("Main case: RESTORE");
                  if (!RestoreSettings())
                  {
                     writeLineLog("Restore of settings is not successful. Return code: 18");
                     return 18;
                  }
                  break;

               case ProgramMode.IVS2017:
                  writeLineLog("Main case: Install VS2017 ");
                  if (!InstallVSAI2017())
                  {
                     writeLineLog("Installing VS2017 was not successfull");
                     return 21;
                  }
                  break;

               case ProgramMode.UVS2017:
                  writeLineLog("Main case: Un Install VS2017 ");
                  if (!UnInstallVSAI2017())
                  {
                     writeLineLog("Un Installing VS2017 was not successfull");
                     return 22;
                  }
                  break;

               case ProgramMode.CHECKPROVIDER_ERROR:
                  writeLineLog("Main case: CHECKPROVIDER_ERROR");
                  // This mode reports problems through warning dialogs and still returns 0; the
                  // message text is loaded by key through CNLS.loadString with the two parameters
                  // filled in.
                  string[] errorParam = { "" };
                  if (isProviderInstalled())
                  {
                     if (!isVersionCompatible())
                     {
                        String[] messageVar2 = { "4.0", "2010" };
                        errorParam = messageVar2;
                        System.Windows.Forms.MessageBox.Show(CNLS.loadString("VSAI_PROVIDER_DIFF_LEVEL", errorParam),
                                                             "IBM Database Add-Ins for Visual Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        writeLineLog("Versions of 4.0 provider and executing assembly are not the same.");
                     }
                  }
                  else
                  {
                     string[] messageVar2 = { "2010", "4.0" };
                     errorParam = messageVar2;
                     System.Windows.Forms.MessageBox.Show(CNLS.loadString("VSAI_INSTALL_NO_PROVIDER_GEN", errorParam),
                                                          "IBM Database Add-Ins for Visual Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     writeLineLog("To install IBM Database Add-Ins for Visual Studio, " +
                                "you must have one of the following 4.0 providers installed: IBM Data Server Provider for .Net.");
                  }
                  break;

               case ProgramMode.NONE:
                  writeLineLog("Main case: NONE. Return code 5");
                  return 5;
            }
         }
         catch (Exception ex)
         {
            // Any unhandled exception, including one from argument parsing, becomes exit code 1,
            // the same code parseArgs uses for a missing folder.
            writeLineLog(ex.Message);
            Console.Error.WriteLine(ex.Message);
            return 1;
         }
         finally
         {
            // The log is closed on every path, early returns included.
            closeLog();
         }
         writeLineLog("Main: Return code: 0");
         return 0;
      }

      /// <summary>
      /// Removes the INSTALLDIR and VERSION values written by installRegistryEntries and deletes
      /// the CommonTools key only when it has no subkeys and no values left, so anything else
      /// stored there survives.
      /// </summary>
      private static void deleteINSTALLDIRRegKey()
      {
         writeLineLog("\nEntry deleteINSTALLDIRRegKey..");
         RegistryKey subKey = Registry.openKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools");
         writeLineLog("\n Registry Key:" + subKey);
         writeLineLog("deleting value " + "INSTALLDIR");
         Registry.deleteValuePair(subKey, "INSTALLDIR");
         Registry.deleteValuePair(subKey, "VERSION");
         if (subKey.SubKeyCount == 0 && subKey.ValueCount == 0)
         {
            writeLineLog("deleting key " + "HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools");
            Registry.deleteKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools");
         }
         writeLineLog("\nExit deleteINSTALLDIRRegKey..");
      }

      /// <summary>
      /// Uses the same registry test as getVSInstallDir for 10.0 and only reports whether an
      /// install folder is recorded.
      /// </summary>
      private static bool checkIfVS2010Installed()
      {
         writeLineLog("\nEntry checkIfVS2010Installed..");
         String vs10RegPath = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\10.0", "InstallDir", "");

         if (vs10RegPath == null || vs10RegPath.Equals(String.Empty))
         {
            writeLineLog("Unable to detect VS 2010. Return code false");
            return false;
         }
         else
         {
            writeLineLog("\nExit checkIfVS2010Installed.. Return code: true");
            return true;
         }
      }

      /// <summary>
      /// Runs msiexec quietly on three help packages under the msi folder of the registered install
      /// directory, trying every package even after a failure and returning false if any exit code
      /// was not 0. It turns the shared locale field into a file-name suffix.
      /// </summary>
      private static bool installHelp2008()
      {
         writeLineLog("\nEntry installHelp2008..");
         writeLineLog("\nBegin install Help 2008");
         bool retVal = false;
         // Characters 3 and 4 of the culture name pick the package, e.g. de-DE gives _DE appended
         // to the package name, while en-US gives no suffix.
         locale = getLocale().Substring(3, 2);
         if (locale.CompareTo("US") != 0)
            locale = "_" + locale;
         else
            locale = "";

         String installdir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
         String cmd = "/package \"" + installdir + "\\msi\\IBMVSHelp" + locale + ".msi\" /quiet";
         // runProcess returns -1 when msiexec cannot be started or its exit code cannot be read,
         // so those cases count as failures too.
         if (0 != runProcess("msiexec", cmd))
         {
            writeLineLog("Install of VSAI Help for 2008 failed");
            retVal = true;
         }

         installdir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
         cmd = "/package \"" + installdir + "\\msi\\DB2DPHelp.msi\" /quiet";
         if (0 != runProcess("msiexec", cmd))
         {
            writeLineLog("Install of DB2 provider Help for 2008 failed");
            retVal = true;
         }

         installdir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
         cmd = "/package \"" + installdir + "\\msi\\IDSDPHelp.msi\" /quiet";
         if (0 != runProcess("msiexec", cmd))
         {
            writeLineLog("Install of IDS provider Help for 2008 failed");
            retVal = true;
         }

         if (!retVal)
         {
            writeLineLog("\nxit installHelp2008.. Return code: true");
            return true;
         }

         writeLineLog("\nExit installHelp2008.. Return code: false");
         return false;
      }

      /// <summary>
      /// Removes any earlier help content first, then installs content for the current locale with
      /// the Help Library Manager found by get2010HelpLibMgrLocation; only exit code 0 counts as
      /// success. The call to uninstallHelp2010 is also what sets the locale field used below, and
      /// its own result is ignored.
      /// </summary>
      private static bool installHelp2010()
      {
         writeLineLog("\nEntry installHelp2010..");
         writeLineLog("\nIn install Help 2010");
         uninstallHelp2010();
         writeLineLog("Begin install Help 2010");
         String installdir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
         String mediaLocn = installdir + "\\cab\\" + locale + "\\helpcontentsetup.msha";
         // Example: with locale de-DE and INSTALLDIR C:\Tools, the media path is
         // C:\Tools\cab\de-DE\helpcontentsetup.msha and content goes to the Microsoft\HelpLibrary
         // folder under the user's application data.
         String cmd = "/product VS /version 100 /locale " + locale + " /install /silent /content \"" +
                   getDefLocalContentLocn() + "\" /sourceMedia \"" + mediaLocn + "\"";

         if (0 == runProcess(get2010HelpLibMgrLocation(), cmd))
         {
            writeLineLog("\nExit installHelp2010.. Return code: true");
            return true;
         }

         writeLineLog("\nExit installHelp2010.. Return code: false");
         return false;
      }

      /// <summary>
      /// Help Library content folder under the user's application data folder; a null application
      /// data path leaves only the relative suffix.
      /// </summary>
      private static String getDefLocalContentLocn()
      {
         writeLineLog("\nEntry getDefLocalContentLocn..");
         String appDataLocation = getAppDataLocation();
         appDataLocation = appDataLocation + "\\Microsoft\\HelpLibrary";
         writeLineLog("\nExit getDefLocalContentLocn..");
         return appDataLocation;
      }

      /// <summary>
      /// Computes the locale again and stores it in the shared field, then asks the Help Library
      /// Manager to remove the books named by helpLibName, which getLocale set in the same call;
      /// exit code 0 is success.
      /// </summary>
      private static bool uninstallHelp2010()
      {
         writeLineLog("\n Entry uninstallHelp2010..");
         writeLineLog("Begin uninstall Help 2010");
         locale = getLocale();
         String cmd = "/product vs /version 100 /locale " + locale +
                   " /uninstall /silent /vendor \"IBM\" /productName \"IBM Database Add-Ins\" /mediaBookList \"" + helpLibName + "\"";

         if (0 == runProcess(get2010HelpLibMgrLocation(), cmd))
         {
            writeLineLog("\n Exit uninstallHelp2010.. Return code: true");
            return true;
         }
         writeLineLog("\n Exit uninstallHelp2010.. Return code: false");
         return false;
      }

      /// <summary>
      /// Looks up the Help Library Manager path from a Windows Installer component registration
      /// under the local system account, and if that key is absent retries another component in the
      /// 64-bit registry view. It can return an empty string or null when neither is found, and
      /// runProcess then returns -1.
      /// </summary>
      private static String get2010HelpLibMgrLocation()
      {
         writeLineLog("\nEntry get2010HelpLibMgrLocation..");
         string result = (String)Microsoft.Win32.Registry.GetValue(
            "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData\\S-1-5-18\\Components\\D425E3B021945254087D395DE91B4977",
            "7B25BB75B7B63F13984FE48EEFC5FED6", "");
         // GetValue returns null only when the key is missing; an existing key without the value
         // yields the empty default and skips the 64-bit retry.
         if (result == null)
         {
            writeLineLog("64-bit machine");
            RegistryKey localKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);
            if (localKey != null)
            {
               localKey = localKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData\\S-1-5-18\\Components\\F2C7DF67F4EC67B46A998A6FD5A522F6", false);
               if (localKey != null)
               {
                  result = (String)localKey.GetValue("03D8475ED6E7E8A3FB6E1C0DC2D6ADBB", "");
               }
            }
            writeLineLog("Location " + result);
         }
         writeLineLog("\nExit get2010HelpLibMgrLocation..");
         return result;
      }

      /// <summary>
      /// Starts fileName with cmd and no window, waits up to 300000 ms (five minutes) and returns
      /// the exit code, or -1 if the process cannot be started. Reading ExitCode of a process still
      /// running after the wait throws, which also ends in -1.
      /// </summary>
      private static int runProcess(String fileName, String cmd)
      {
         writeLineLog("fileName = " + fileName + ", cmd = " + cmd);
         int exitCode = -1;
         try
         {
            ProcessStartInfo processStartInfo = new ProcessStartInfo(fileName, cmd);

            Process process = new Process();
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo = processStartInfo;

            process.Start();
            process.WaitForExit(300000);

            exitCode = process.ExitCode;
            writeLineLog(" exitCode for cmd " + cmd + " is " + exitCode);
         }
         catch (Exception ex)
         {
            writeLineLog(ex.ToString() + " exitCode is " + exitCode);
         }
         return exitCode;
      }

      /// <summary>
      /// Maps the current culture's LCID to one of nine help locales by its low-order byte and sets
      /// helpLibName to the matching book name as a side effect; any other language falls back to
      /// en-US. The installed UI culture is only logged.
      /// </summary>
      private static String getLocale()
      {
         writeLineLog("\nEntry getLocale..");
         String locale = "en-US";
         String lcid;

         int currentLCID = CultureInfo.CurrentCulture.LCID;
         // The x format gives lowercase hex without padding, so the cases use lowercase: 0x407
         // becomes 407 and its last two characters 07 select de-DE, and 0x40a gives 0a for es-ES.
         lcid = currentLCID.ToString("x");

         int installedLCID = CultureInfo.InstalledUICulture.LCID;
         String installLCID = installedLCID.ToString("x");

         writeLog("installedLCID " + installLCID + " ");
         writeLog("LCID " + lcid + " ");

         if (lcid != null)
         {
            String lowOrderDigitsLCID = lcid.Substring(lcid.Length - 2, 2);
            writeLog("lowOrderDigitsLCID " + lowOrderDigitsLCID + " ");
            switch (lowOrderDigitsLCID)
            {
               case "09":
                  locale = "en-US";
                  helpLibName = "English Help Library";
                  break;
               case "07":
                  locale = "de-DE";
                  helpLibName = "Deutsche Hilfetextbibliothek";
                  break;
               case "0a":
                  locale = "es-ES";
                  helpLibName = "Biblioteca de ayuda en español";
                  break;
               case "0c":
                  locale = "fr-FR";
                  helpLibName = "Bibliothèque d'aide en français";
                  break;
               case "10":
                  locale = "it-IT";
                  helpLibName = "Libreria della guida in italiana";
                  break;
               case "11":
                  locale = "ja-JP";
                  helpLibName = "日本語のヘルプ・ライブラリー";
                  break;
               case "12":
                  locale = "ko-KR";
                  helpLibName = "도움말 라이브러리(한국어)";
                  break;
               // Chinese variants share the low byte 04, so the full LCID is formatted again as
               // four uppercase digits, e.g. 0x804 becomes 0804, and getLocaleForChineseLang
               // chooses between them.
               case "04":
                  int currentLCIDChinese = CultureInfo.CurrentCulture.LCID;
                  lcid = currentLCIDChinese.ToString("X4");
                  installLCID = CultureInfo.InstalledUICulture.LCID.ToString("X4");
                  writeLog("installedLCID Chinese " + installLCID + " ");
                  writeLog("LCID Chinese " + lcid + " ");
                  locale = getLocaleForChineseLang(lcid);
                  break;

               default:
                  locale = "en-US";
                  helpLibName = "English Help Library";
                  break;

            }
         }
         writeLog("Locale " + locale + " ");
         writeLog("helpLibName " + helpLibName + " ");
         writeLineLog("\nExit getLocale..");
         return locale;
      }

      /// <summary>
      /// Returns zh-TW for 0404, 0C04 and 1404 and zh-CN for any other value, setting helpLibName
      /// to match; the comparison relies on the uppercase four-digit form that getLocale produces.
      /// </summary>
      private static String getLocaleForChineseLang(String LCID)
      {
         writeLineLog("\n Entry getLocaleForChineseLang..");
         // For zh-TW
         if (LCID.CompareTo("0404") == 0 || LCID.CompareTo("0C04") == 0 || LCID.CompareTo("1404") == 0)
         {
            helpLibName = "繁體中文說明檔案庫";
            writeLineLog("\nExit getLocaleForChineseLang.. Locale is: " + "zh-TW");
            return "zh-TW";
         }
         // For zh-CN
         else
         {
            helpLibName = "中文帮助库";
            writeLineLog("\nExit getLocaleForChineseLang.. Locale is: " + "zh-CN");
            return "zh-CN";
         }
      }
   }
}
