/*
 * Registers IBM Database Add-Ins with whichever Visual Studio versions the registry shows, by
 * running the commonToolReg and macconfigchange programs under the IBM CommonTools install
 * directory. Main reads install paths into static fields, then checkVSVersionAndInstallVSAI
 * handles VS2008 through the 2.0 tool set and VS2010–VS2015, or later versions when none of those
 * are found, through the netf40 tool set. Each path first runs a provider check and registers only
 * if the exit code is not 10 or 11. The install methods set per-version success flags that
 * displayMsg later turns into the message text, so the register step must run before the message
 * step. The static displayStrs array is reused as format arguments by nearly every method.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace RegisterIBMDatabaseAddIns
{
    /// <summary>
    /// Everything is static and runs once per process; the fields below carry state between Main,
    /// the install methods and the message builders.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Filled in Main from each version's InstallDir registry value; the cast yields null when
        /// the version's key does not exist.
        /// </summary>
        private static string VS90InstallDir = "";
        private static string VS10InstallDir = "";
        private static string VS11InstallDir = "";
        private static string VS12InstallDir = "";
        private static string VS14InstallDir = "";
        /// <summary>
        /// Root for every tool path built below; if the registry key is missing it is null, and
        /// concatenation then treats it as empty.
        /// </summary>
        private static String installDir;
        private static string VS2017InstallDir = "";
		/// <summary>
		/// Holds the exit code of the most recent check or registration; each check and install
		/// method overwrites it before acting on it.
		/// </summary>
		private static int retCode = 0;
        /// <summary>
        /// Set only by the install methods after a successful registration exit code; displayMsg
        /// reads them to build the success list.
        /// </summary>
        private static bool VSAI2008InstalledSuccessfully = false;
        private static bool VSAI2010InstalledSuccessfully = false;
        private static bool VSAI2012InstalledSuccessfully = false;
        private static bool VSAI2013InstalledSuccessfully = false;
        private static bool VSAI2015InstalledSuccessfully = false;
        /// <summary>
        /// Shared scratch array of format arguments for CNLS.loadString; provider checks, install
        /// errors, getDisplayStr and displayMsg all replace it, so its content depends on which
        /// call ran last.
        /// </summary>
        private static string[] displayStrs = { "2008,2010,2012,2013,2015", "15" };
        /// <summary>
        /// Text for the final summary box in Main; while it stays empty no summary box is shown.
        /// </summary>
        private static string message = "";
        /// <summary>
        /// Set in Main before any install step runs; true means the matching version's install path
        /// was absent, empty or blank.
        /// </summary>
        private static bool isVS2008NotInstalled = false;
        private static bool isVS2010NotInstalled = false;
        private static bool isVS2012NotInstalled = false;
        private static bool isVS2013NotInstalled = false;
        private static bool isVS2015NotInstalled = false;

        static void Main(string[] args)
        {
            try
            {
                // The log is opened first so every later step, including the catch block, can
                // write to it; the finally block closes it.
                Logger.openLog("RegisterIBMDatabaseAddIns");
                bool error = false;
                string exepath = null;
                string argument = null;
                // Registry.GetValue returns the "" default when the key exists but the value does
                // not, and null when the key itself is missing.
                installDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", "");
                VS90InstallDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\9.0", "InstallDir", "");
                VS10InstallDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\10.0", "InstallDir", "");
                VS11InstallDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\11.0", "InstallDir", "");
                VS12InstallDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\12.0", "InstallDir", "");
                VS14InstallDir = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\14.0", "InstallDir", "");
                
                // Trim makes a value of only spaces count as not installed.
                isVS2008NotInstalled = VS90InstallDir == null || VS90InstallDir.Trim().Length == 0;
                isVS2010NotInstalled = VS10InstallDir == null || VS10InstallDir.Trim().Length == 0;
                isVS2012NotInstalled = VS11InstallDir == null || VS11InstallDir.Trim().Length == 0;
                isVS2013NotInstalled = VS12InstallDir == null || VS12InstallDir.Trim().Length == 0;
                isVS2015NotInstalled = VS14InstallDir == null || VS14InstallDir.Trim().Length == 0;
                //Check whether any version of VS is installed
                bool isVSInstalled = false;
                // The checks below use IsNullOrEmpty without Trim, so a value of only spaces sets
                // isVSInstalled even though its NotInstalled flag is true.
                Logger.writeLineLog("installDir = "+installDir);
                if (!String.IsNullOrEmpty(VS90InstallDir))
                {
                    Logger.writeLineLog("VS90InstallDir = " + VS90InstallDir);
                    isVSInstalled = true;
                }
                if (!String.IsNullOrEmpty(VS10InstallDir))
                {
                    Logger.writeLineLog("VS10InstallDir = " + VS10InstallDir);
                    isVSInstalled = true;
                }
                if (!String.IsNullOrEmpty(VS11InstallDir))
                {
                    Logger.writeLineLog("VS11InstallDir = " + VS11InstallDir);
                    isVSInstalled = true;
                }
                if (!String.IsNullOrEmpty(VS12InstallDir))
                {
                    Logger.writeLineLog("VS12InstallDir = " + VS12InstallDir);
                    isVSInstalled = true;
                }
                if (!String.IsNullOrEmpty(VS14InstallDir))
                {
                    Logger.writeLineLog("VS14InstallDir= " + VS14InstallDir);
                    isVSInstalled = true;
                }

                // Registration runs before any message is built, because displayMsg reads the
                // success flags this call sets.
                checkVSVersionAndInstallVSAI(ref error, ref exepath, ref argument);

                // When no VS2008–VS2015 path was found, only the VS2017-and-later path ran and no
                // summary message is built.
                if (isVSInstalled)
                {
                    displayMsg(error);
                }
                // message is set only by displayMsg through getErrorMsg or the success branch.
                if (!String.IsNullOrEmpty(message))
                {
                    MessageBox.Show(message, CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"));
                }
            }
            catch (Exception ex)
            {
                // An exception from any step ends the run here; it goes to both the log and
                // standard error, with no message box of its own.
                Logger.writeLineLog(ex.Message);
                Console.Error.WriteLine(ex.Message);
            }
            finally
            {
                Logger.closeLog("RegisterIBMDatabaseAddIns");
            }
            // Sits after the try block, so this box appears on every run, including after a caught
            // exception.
            MessageBox.Show("Completed Register IBM Database Addins");
        }

        //Main function for vsai install
        private static void checkVSVersionAndInstallVSAI(ref bool error, ref string exepath, ref string argument)
        {
            // The VS2008 path uses the 2.0 tools and runs before the 4.0 path, so any error it
            // sets remains unless a later step changes it.
            if (!isVS2008NotInstalled)
            {
                Logger.writeLineLog("VS2008 installed");
                retCode = check20provider(ref exepath, ref argument);
                // Exit codes 10 and 11 mean the provider check failed, and check20provider has
                // already shown a warning for them; a -1 from a process that could not start falls
                // through to the install step.
                if (retCode > 9 && retCode < 12)
                {
                    //some issue with 2.0 driver, do nothing,
                    Logger.writeLineLog("Compatible 2.0 provider not installed");
                    error = true;
                }
                else
                {
                    //2.0 provider available
                    do2008VSAIInstallation();
                    // Resets error even if the install itself failed, since do2008VSAIInstallation
                    // reports its own failures through message boxes.
                    error = false;
                }
            }
            else
            {
                Logger.writeLineLog("VS2008 not installed");
            }

            //For VS2010 to VS2015, check whether 4.0 providers are installed to proceed
            if (!isVS2010NotInstalled || !isVS2012NotInstalled || !isVS2013NotInstalled || !isVS2015NotInstalled)
            {
                // The leading true keeps 2008 out of the list. With VS2010 and VS2015 present the
                // result is {"2010","2015"}; with only VS2013 it is {"2013"}.
                string[] display = getDisplayStr(true, isVS2010NotInstalled, isVS2012NotInstalled, isVS2013NotInstalled, isVS2015NotInstalled);
                // getDisplayStr returns one element for a single version and two for several, the
                // second being the last version.
                if (display.Length == 1)
                {
                    Logger.writeLineLog("Visual Studio " + display[0].ToString() + " is installed");
                }
                else
                {
                    Logger.writeLineLog("Visual Studio " + display[0].ToString() + " and " + display[1].ToString() + " are installed");
                }
                // The 4.0 path only sets error to true on a failed provider check and never clears
                // it, so an error from the 2008 path carries through.
                checkAndInstallVSAIFW40(ref error, ref exepath, ref argument, display);
            }
            else
            {
                Logger.writeLineLog("VS2010,VS2012,VS2013,VS2015 are not installed");
                //Let us now try to see if anything later than 2015 is installed
                Logger.writeLineLog("Trying to install for VS2017 and above versions");
                // Falls back to a registration that runs even when no known VS version is found;
                // its outcome sets no success flag.
                checkAndInstallVSAIFW40(ref error, ref exepath, ref argument);
            }
        }

        //function to display message after installation from earlier machine
        private static void displayMsg(bool error)
        {
            // Each argument is true when that version was absent or registered, so only versions
            // found but not registered are listed as failed.
            if (error == true)
            {
                Logger.writeLineLog("Error");
                getErrorMsg(isVS2008NotInstalled || VSAI2008InstalledSuccessfully, isVS2010NotInstalled || VSAI2010InstalledSuccessfully, isVS2012NotInstalled || VSAI2012InstalledSuccessfully, isVS2013NotInstalled || VSAI2013InstalledSuccessfully, isVS2015NotInstalled || VSAI2015InstalledSuccessfully);
            }
            // When every version found registered, the error came from a later check, and the
            // summary lists the versions registered.
            if (!error || displayStrs[0].Length == 0)
            {
                // Rebuilds displayStrs from scratch because getErrorMsg or a provider check may
                // have replaced it.
                displayStrs = new string[] { "" };

                Logger.writeLineLog("No error");

                //do the handling for 2008 first
                if (VSAI2008InstalledSuccessfully)
                {
                    displayStrs[0] += "2008";
                }

                //then 2010+
                if (VSAI2010InstalledSuccessfully)
                {
                    displayStrs[0] += ",2010";
                }

                if (VSAI2012InstalledSuccessfully)
                {
                    displayStrs[0] += ",2012";
                }

                if (VSAI2013InstalledSuccessfully)
                {
                    displayStrs[0] += ",2013";
                }

                if (VSAI2015InstalledSuccessfully)
                {
                    displayStrs[0] += ",2015";
                }

                // A leading comma is left whenever 2008 was not registered, for example
                // ",2010,2013" becomes "2010,2013".
                if (displayStrs[0].StartsWith(","))
                {
                    displayStrs[0] = displayStrs[0].Remove(0, 1);
                }

                if (displayStrs[0].Contains(","))
                {
                    // Splits at the last comma so the message can read "A and B": "2010,2012,2013"
                    // becomes {"2010,2012","2013"} and uses the multi-version text.
                    int pos = displayStrs[0].LastIndexOf(',');
                    displayStrs = new string[] { displayStrs[0].Substring(0, pos), displayStrs[0].Substring(pos + 1) };
                    message = CNLS.loadString("SUCCVSAIREG_MULTI", displayStrs);
                }
                else if (displayStrs[0].ToString() != "")
                {
                    message = CNLS.loadString("SUCCVSAIREG", displayStrs);
                }
                else
                {
                    // No version was registered, so every version found is listed as failed using
                    // the plain NotInstalled flags.
                    getErrorMsg(isVS2008NotInstalled, isVS2010NotInstalled, isVS2012NotInstalled, isVS2013NotInstalled, isVS2015NotInstalled);
                }
            }
        }

        //function to check and install VSAI2010/2012/2013/2015
        private static void checkAndInstallVSAIFW40(ref bool error, ref string exepath, ref string argument, string[] display)
        {
            // Shares the provider check with the overload below; on exit codes 10 and 11 the
            // warning box comes from check40provider and no registration runs.
            retCode = check40provider(ref exepath, ref argument);
            if (retCode > 9 && retCode < 12)
            {
                //some issue with 4.0 driver, do nothing
                error = true;
            }
            else
            {
                //4.0 provider available
                doFW40VSAIInstallation(display);
            }
        }

        /// <summary>
        /// Used when no VS2010–VS2015 install path was found; the registration it starts sets no
        /// success flag.
        /// </summary>
        private static void checkAndInstallVSAIFW40(ref bool error, ref string exepath, ref string argument)
        {
            Logger.writeLineLog("None of the older versions of VS detected, trying for VS versions later than VS2015");
            retCode = check40provider(ref exepath, ref argument);
            if (retCode > 9 && retCode < 12)
            {
                //some issue with 4.0 driver, do nothing
                Logger.writeLineLog("Some issue with .NET provider ");
                error = true;
            }
            else
            {
                //4.0 provider available
                doFW40VSAIInstallation();
            }
        }

        //function to check whether 2008 provider is installed or not
        private static int check20provider(ref string exepath, ref string argument)
        {
            // The 2.0 tools sit directly under install, the 4.0 tools under install\netf40;
            // exepath and argument are written back to the caller through ref.
            exepath = installDir + "\\install\\commonToolReg.exe";
            argument = "/checkprovider";
            retCode = runProcess(exepath, argument, "");
            // 10 means no 2.0 provider was found, 11 means one at a different level; any other
            // code, including -1 from a failed start, is returned without a warning.
            if (retCode == 10)
            {
                //no 2.0 driver installed, display error message
                displayStrs = new string[] { "2008", "2.0" };
                // Arguments are placed in the order the resource text expects: version then
                // provider here, provider then version for code 11.
                MessageBox.Show(CNLS.loadString("VSAI_NO_PROVIDER", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("To install IBM Database Add-Ins for Visual Studio, you must have one of the following 2.0 providers installed: IBM Data Server Provider for .Net.");
            }
            else if (retCode == 11)
            {
                //no correct 2.0 driver installed, display error message
                displayStrs = new string[] { "2.0", "2008" };
                MessageBox.Show(CNLS.loadString("VSAI_PROVIDER_DIFF_LEVEL", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Versions of 2.0 provider and executing assembly are not the same.");
            }
            return retCode;
        }

        //function to check whether 4.0 provider is installed or not
        private static int check40provider(ref string exepath, ref string argument)
        {
            // Same check as check20provider but run with the netf40 copy of the tool for the 4.0
            // provider.
            exepath = installDir + "\\install\\netf40\\commonToolReg.exe";
            argument = "/checkprovider";
            retCode = runProcess(exepath, argument, "");
            if (retCode == 10)
            {
                //VS10 driver not installed, display warning message, do nothing
                displayStrs = new string[] { "2010,2012,2013,2015,15", "4.0" };
                // The version list is a fixed string and does not depend on which versions were
                // actually found.
                MessageBox.Show(CNLS.loadString("VSAI_NO_PROVIDER", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("To install IBM Database Add-Ins for Visual Studio, you must have one of the following 4.0 providers installed: IBM Data Server Provider for .Net.");
            }
            else if (retCode == 11)
            {
                //no correct 4.0 driver installed, display error message
                displayStrs = new string[] { "4.0", "2010,2012,2013,2015,15" };
                MessageBox.Show(CNLS.loadString("VSAI_PROVIDER_DIFF_LEVEL", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Versions of 4.0 provider and executing assembly are not the same.");
            }
            return retCode;
        }

        //function to get message for earlier machine after installation
        private static void getErrorMsg(bool isVS2008NotInstalled, bool isVS2010NotInstalled, bool isVS2012NotInstalled, bool isVS2013NotInstalled, bool isVS2015NotInstalled)
        {

            // The parameters share names with the static flags; a false value marks a version that
            // the message lists as failed.
            displayStrs = getDisplayStr(isVS2008NotInstalled, isVS2010NotInstalled, isVS2012NotInstalled, isVS2013NotInstalled, isVS2015NotInstalled);
            // Two elements means more than one version, so the multi-version text is used; one
            // element, even if empty, uses the single form.
            if (displayStrs.Length > 1)
            {
                message = CNLS.loadString("FAILVSAIREG_MULTI", displayStrs);
            }
            else
            {
                message = CNLS.loadString("FAILVSAIREG", displayStrs);
            }
        }

        //function to get display string
        private static string[] getDisplayStr(bool isVS2008NotInstalled, bool isVS2010NotInstalled, bool isVS2012NotInstalled, bool isVS2013NotInstalled, bool isVS2015NotInstalled)
        {
            // Writes the shared static field as well as returning it, so callers and later readers
            // of displayStrs see the same array.
            displayStrs = new string[] { "" };

            // A version is added only when its flag is false; the first entry has no leading
            // comma, the rest have one.
            if (!isVS2008NotInstalled)
            {
                displayStrs[0] += "2008";
            }

            if (!isVS2010NotInstalled)
            {
                displayStrs[0] += ",2010";
            }

            if (!isVS2012NotInstalled)
            {
                displayStrs[0] += ",2012";
            }

            if (!isVS2013NotInstalled)
            {
                displayStrs[0] += ",2013";
            }

            if (!isVS2015NotInstalled)
            {
                displayStrs[0] += ",2015";
            }

            // Removes the comma left in front when 2008 was not added, as in ",2012,2015" to
            // "2012,2015".
            if (displayStrs[0].StartsWith(","))
            {
                displayStrs[0] = displayStrs[0].Remove(0, 1);
            }

            if (displayStrs[0].Contains(","))
            {
                // Splits at the last comma: "2010,2013,2015" becomes {"2010,2013","2015"}; a
                // single version or an empty string stays one element.
                int pos = displayStrs[0].LastIndexOf(',');
                displayStrs = new string[] { displayStrs[0].Substring(0, pos), displayStrs[0].Substring(pos + 1) };
            }

            return displayStrs;
        }

        //check whether VSAI2008 is installed or not
        //checking addin2008 guid to check whether addin is installed or not
        //it is smarter than using RegisteredBy, because its registration can be different
        //if specified in different modes (user install, system install, etc).
        private static bool checkIfVSAI2008Installed()
        {
            // OpenSubKey returns null when the key is absent, so existence of this package key
            // alone decides the result.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\VisualStudio\\8.0\\Packages\\{109809AA-6C79-4287-ACE1-F34A725EE0A9}");
            if (key != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //check whether VSAI2010 is installed or not
        //checking addin2010 guid to check whether addin is installed or not
        //it is smarter than using RegisteredBy, because its registration can be different
        //if specified in different modes (user install, system install, etc).
        private static bool checkIfVSAI2010Installed()
        {
            // Same test as checkIfVSAI2008Installed against the 10.0 Packages key.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\VisualStudio\\10.0\\Packages\\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
            if (key != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //function to do 2.0 VSAI installation
        private static void do2008VSAIInstallation()
        {
            String exepath = installDir + "\\install\\commonToolReg.exe";
            // The install directory is wrapped in quotes so a path with spaces reaches the tool as
            // one argument.
            String argument = "/commontoolinstall -Dinstalldir=\"" + installDir + "\"";
            // The third argument is only printed to the console before the tool runs.
            retCode = runProcess(exepath, argument, "Registering IBM Database Add-Ins for Visual Studio 2008\n");
            // Exit code 0 is the only success for the 2.0 registration; the help install and
            // macconfigchange exit codes are not checked.
            if (retCode == 0)
            {
                VSAI2008InstalledSuccessfully = true;
                Logger.writeLineLog("Do VSAI 2008 Help Install.");
                argument = "/VSAI2008Helpinstall";
                // do the help registration - non-Fatal if it errors out
                runProcess(exepath, argument, "");
                // update for change to install - does not impact setup.
                Logger.writeLineLog("call 2.0 macConfigChange");
                // Switches to macconfigchange under bin, pointing it at the bin folder through
                // -toolspath.
                exepath = installDir + "\\bin\\macconfigchange";
                argument = " -toolspath \"" + installDir + "\\bin\"";
                runProcess(exepath, argument, "");
            }
            else if (retCode == 2)
            {
                // Code 2 gets a prerequisite warning; 6 and 7 below get key-error warnings, and
                // none of these three run the follow-up steps.
                displayStrs = new string[] { "2008,2010,2012,2013", "2015" };
                MessageBox.Show(CNLS.loadString("VSAI_PREREQ", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("VS installDir is null.");
            }
            else if (retCode == 6)
            {
                displayStrs = new string[] { "2008" };
                MessageBox.Show(CNLS.loadString("VSAI_COMMON_TOOL_ADD_KEY_ERROR", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Error occured while installing 2.0 common tools.");
            }
            else if (retCode == 7)
            {
                displayStrs = new string[] { "2.0" };
                MessageBox.Show(CNLS.loadString("VSAI_PROVIDER_MODIFY_KEY_ERROR", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Error occured while installing 2.0 provider specific vs.net entries.");
            }
            else
            {
                // Covers every other code, including -1 when the process could not start; exepath
                // still points at commonToolReg here, so the help install uses the same tool
                // before switching to macconfigchange.
                Logger.writeLineLog("Unspecified error.");
                Logger.writeLineLog("Some problem might have occured due to toolbox registration.Check commontoolreg log for more details. We will still continue to call maconfigchange and help install");
                Logger.writeLineLog("Do VSAI 2008 Help Install.");
                argument = "/VSAI2008Helpinstall";
                // do the help registration - non-Fatal if it errors out
                runProcess(exepath, argument, "");
                // update for change to install - does not impact setup.
                Logger.writeLineLog("call 2.0 macConfigChange");
                exepath = installDir + "\\bin\\macconfigchange";
                argument = " -toolspath \"" + installDir + "\\bin\"";
                runProcess(exepath, argument, "");
            }
        }

        //function to do 4.0 VSAI installation
        private static void doFW40VSAIInstallation(string[] display)
        {
            // Uses the netf40 copy of commonToolReg, which registers for every VS2010–VS2015
            // version at once.
            String exepath = installDir + "\\install\\netf40\\commonToolReg.exe";
            String argument = "/commontoolinstall -Dinstalldir=\"" + installDir + "\"";

            // display holds one or two entries from getDisplayStr, giving console text such as
            // "Visual Studio 2010,2012 and 2015".
            if (display != null && display.Length == 1)
            {
                retCode = runProcess(exepath, argument, "Registering IBM Database Add-Ins for Visual Studio " + display[0].ToString() + " \n");
            }
            else
            {
                retCode = runProcess(exepath, argument, "Registering IBM Database Add-Ins for Visual Studio " + display[0].ToString() + " and " + display[1].ToString() + " \n");
            }
            // Both 0 and 12 count as success; each version found is then marked registered, since
            // one run covers them all.
            if (retCode == 0 || retCode == 12)
            {
                if (!isVS2010NotInstalled)
                {
                    VSAI2010InstalledSuccessfully = true;
                }
                if (!isVS2012NotInstalled)
                {
                    VSAI2012InstalledSuccessfully = true;
                }
                if (!isVS2013NotInstalled)
                {
                    VSAI2013InstalledSuccessfully = true;
                }
                if (!isVS2015NotInstalled)
                {
                    VSAI2015InstalledSuccessfully = true;
                }
                // The help install runs only for VS2010 or VS2012; VS2013 and VS2015 alone skip it
                // but still get macconfigchange.
                if (VSAI2010InstalledSuccessfully || VSAI2012InstalledSuccessfully)
                {
                    Logger.writeLineLog("Do VSAI 2010 Help Install.");
                    argument = "/VSAI2010Helpinstall";
                    // do the help registration - non-Fatal if it errors out
                    runProcess(exepath, argument, "");
                }
                // update for change to install - does not impact setup.
                Logger.writeLineLog("call 4.0 macConfigChange");
                // macconfigchange for 4.0 lives under bin\netf40 and is pointed at that same
                // folder.
                exepath = installDir + "\\bin\\netf40\\macconfigchange";
                argument = " -toolspath \"" + installDir + "\\bin\\netf40\"";
                runProcess(exepath, argument, "");
            }
            else if (retCode == 2)
            {
                // Resets displayStrs to the same list it starts with.
                displayStrs = new string[] { "2008,2010,2012,2013,2015", "15" };
                MessageBox.Show(CNLS.loadString("VSAI_PREREQ", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("VS installDir is null.");
            }
            else if (retCode == 6)
            {
                displayStrs = new string[] { "2010, 2012, 2013, 2015 or 15" };
                MessageBox.Show(CNLS.loadString("VSAI_COMMON_TOOL_ADD_KEY_ERROR", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Error occured while installing 4.0 common tools.");
            }
            else if (retCode == 7)
            {
                displayStrs = new string[] { "4.0" };
                MessageBox.Show(CNLS.loadString("VSAI_PROVIDER_MODIFY_KEY_ERROR", displayStrs), CNLS.loadString("VSAI_REGISTER_ERRMSGTITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.writeLineLog("Error occured while installing 4.0 provider specific vs.net entries.");
            }
            else
            {
                Logger.writeLineLog("Unspecified error.");
                Logger.writeLineLog("Some problem might have occured due to toolbox registration.Check commontoolreg log for more details. We will still continue to call maconfigchange and help install");
                // Uses the found flags rather than the success flags, since none were set on this
                // path; the help install still uses commonToolReg.
                if (!isVS2010NotInstalled || !isVS2012NotInstalled)
                {
                    Logger.writeLineLog("Do VSAI 2010 Help Install.");
                    argument = "/VSAI2010Helpinstall";
                    // do the help registration - non-Fatal if it errors out
                    runProcess(exepath, argument, "");
                }

                // update for change to install - does not impact setup.
                Logger.writeLineLog("call 4.0 macConfigChange");
                exepath = installDir + "\\bin\\netf40\\macconfigchange";
                argument = " -toolspath \"" + installDir + "\\bin\\netf40\"";
                runProcess(exepath, argument, "");
            }
        }

        private static void doFW40VSAIInstallation()
        {
            // Same registration as the overload above, used when no VS2010–VS2015 version was
            // found.
            String exepath = installDir + "\\install\\netf40\\commonToolReg.exe";
            String argument = "/commontoolinstall -Dinstalldir=\"" + installDir + "\"";
            // The exit code is stored but not tested, so macconfigchange runs even after a failed
            // registration and no success flag is set.
            retCode = runProcess(exepath, argument, " Registering IBM Database Add-Ins for Visual Studio 2017 and above \n");
            // update for change to install - does not impact setup.
            Logger.writeLineLog("call 4.0 macConfigChange from VS2017 and above");
            exepath = installDir + "\\bin\\netf40\\macconfigchange";
            argument = " -toolspath \"" + installDir + "\\bin\\netf40\"";
            runProcess(exepath, argument, "");
        }
        /// <summary>
        /// Runs one program to completion and returns its exit code; every registration and check
        /// step above goes through here.
        /// </summary>
        private static int runProcess(string path, string argument, string message)
        {
            Console.Write(message);
            Logger.writeLineLog("path = " + path + ", argument = " + argument);
            // Stays -1 when the program cannot be found or started, and callers treat -1 as
            // neither success nor a provider-check failure.
            int exitCode = -1;
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(path, argument);
                using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                {
                    // Requests a hidden window so the console tools run without opening windows of
                    // their own.
                    startInfo.CreateNoWindow = true;
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    process.StartInfo = startInfo;
                    process.Start();
                    // Blocks with no timeout, so a tool that never exits stops the whole
                    // registration sequence.
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    Logger.writeLineLog("\nexitCode for path " + path + " is " + exitCode);
                }
            }
            catch (Exception e)
            {
                // Any failure to start or wait is logged with the -1 code and not rethrown, so the
                // caller carries on with its next step.
                Logger.writeLineLog(e.ToString() + " exitCode is " + exitCode);
            }
            return exitCode;
        }
    }
}
