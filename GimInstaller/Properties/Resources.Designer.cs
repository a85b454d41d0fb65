namespace GimInstaller.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GimInstaller.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string CannotCopyFiles {
            get {
                return ResourceManager.GetString("CannotCopyFiles", resourceCulture);
            }
        }
        internal static string CannotCreateFolder {
            get {
                return ResourceManager.GetString("CannotCreateFolder", resourceCulture);
            }
        }
        internal static string CannotCreateServices {
            get {
                return ResourceManager.GetString("CannotCreateServices", resourceCulture);
            }
        }
        internal static string CannotCreateShortcuts {
            get {
                return ResourceManager.GetString("CannotCreateShortcuts", resourceCulture);
            }
        }
        internal static string CannotDeferDeletes {
            get {
                return ResourceManager.GetString("CannotDeferDeletes", resourceCulture);
            }
        }
        internal static string CannotDeferFiles {
            get {
                return ResourceManager.GetString("CannotDeferFiles", resourceCulture);
            }
        }
        internal static string CannotDeleteFiles {
            get {
                return ResourceManager.GetString("CannotDeleteFiles", resourceCulture);
            }
        }
        internal static string CannotDeleteServices {
            get {
                return ResourceManager.GetString("CannotDeleteServices", resourceCulture);
            }
        }
        internal static string CannotDeleteShortcuts {
            get {
                return ResourceManager.GetString("CannotDeleteShortcuts", resourceCulture);
            }
        }
        internal static string CannotRemoveUninstall {
            get {
                return ResourceManager.GetString("CannotRemoveUninstall", resourceCulture);
            }
        }
        internal static string CannotSetupUninstall {
            get {
                return ResourceManager.GetString("CannotSetupUninstall", resourceCulture);
            }
        }
        internal static string CannotStartServices {
            get {
                return ResourceManager.GetString("CannotStartServices", resourceCulture);
            }
        }
        internal static string CannotStopServices {
            get {
                return ResourceManager.GetString("CannotStopServices", resourceCulture);
            }
        }
        internal static string CantCreateAccount {
            get {
                return ResourceManager.GetString("CantCreateAccount", resourceCulture);
            }
        }
        internal static string CaptionCreateAccount {
            get {
                return ResourceManager.GetString("CaptionCreateAccount", resourceCulture);
            }
        }
        internal static string CaptionDomainAccounts {
            get {
                return ResourceManager.GetString("CaptionDomainAccounts", resourceCulture);
            }
        }
        internal static string CaptionOneCopy {
            get {
                return ResourceManager.GetString("CaptionOneCopy", resourceCulture);
            }
        }
        internal static string CaptionReboot {
            get {
                return ResourceManager.GetString("CaptionReboot", resourceCulture);
            }
        }
        internal static string CaptionReboot1 {
            get {
                return ResourceManager.GetString("CaptionReboot1", resourceCulture);
            }
        }
        internal static string CaptionUpgrade {
            get {
                return ResourceManager.GetString("CaptionUpgrade", resourceCulture);
            }
        }
        internal static string ClickNext {
            get {
                return ResourceManager.GetString("ClickNext", resourceCulture);
            }
        }
        internal static string CopyingFiles {
            get {
                return ResourceManager.GetString("CopyingFiles", resourceCulture);
            }
        }
        internal static string CouldBeInstalled {
            get {
                return ResourceManager.GetString("CouldBeInstalled", resourceCulture);
            }
        }
        internal static string CreatingAssociations {
            get {
                return ResourceManager.GetString("CreatingAssociations", resourceCulture);
            }
        }
        internal static string CreatingFolders {
            get {
                return ResourceManager.GetString("CreatingFolders", resourceCulture);
            }
        }
        internal static string CreatingShortcuts {
            get {
                return ResourceManager.GetString("CreatingShortcuts", resourceCulture);
            }
        }
        internal static string DeletingAssociations {
            get {
                return ResourceManager.GetString("DeletingAssociations", resourceCulture);
            }
        }
        internal static string DeletingFiles {
            get {
                return ResourceManager.GetString("DeletingFiles", resourceCulture);
            }
        }
        internal static string DeletingFolders {
            get {
                return ResourceManager.GetString("DeletingFolders", resourceCulture);
            }
        }
        internal static string DeletingRegistry {
            get {
                return ResourceManager.GetString("DeletingRegistry", resourceCulture);
            }
        }
        internal static string DeletingServices {
            get {
                return ResourceManager.GetString("DeletingServices", resourceCulture);
            }
        }
        internal static string DeletingShortcuts {
            get {
                return ResourceManager.GetString("DeletingShortcuts", resourceCulture);
            }
        }
        internal static string DialogResult {
            get {
                return ResourceManager.GetString("DialogResult", resourceCulture);
            }
        }
        internal static string ErrorAbortReason {
            get {
                return ResourceManager.GetString("ErrorAbortReason", resourceCulture);
            }
        }
        internal static string ErrorDomainAccounts {
            get {
                return ResourceManager.GetString("ErrorDomainAccounts", resourceCulture);
            }
        }
        internal static string FileCopyError {
            get {
                return ResourceManager.GetString("FileCopyError", resourceCulture);
            }
        }
        internal static string FinishSetup {
            get {
                return ResourceManager.GetString("FinishSetup", resourceCulture);
            }
        }
        internal static string InstallAborted {
            get {
                return ResourceManager.GetString("InstallAborted", resourceCulture);
            }
        }
        internal static string InstallAbortReason {
            get {
                return ResourceManager.GetString("InstallAbortReason", resourceCulture);
            }
        }
        internal static string InstallationCheck {
            get {
                return ResourceManager.GetString("InstallationCheck", resourceCulture);
            }
        }
        internal static string InstallComplete {
            get {
                return ResourceManager.GetString("InstallComplete", resourceCulture);
            }
        }
        internal static string InstallingServices {
            get {
                return ResourceManager.GetString("InstallingServices", resourceCulture);
            }
        }
        internal static string InstallReboot {
            get {
                return ResourceManager.GetString("InstallReboot", resourceCulture);
            }
        }
        internal static string InstallRebootYesNo {
            get {
                return ResourceManager.GetString("InstallRebootYesNo", resourceCulture);
            }
        }
        internal static string InstallStepError {
            get {
                return ResourceManager.GetString("InstallStepError", resourceCulture);
            }
        }
        internal static string InTheFolder {
            get {
                return ResourceManager.GetString("InTheFolder", resourceCulture);
            }
        }
        internal static string InvalidPath {
            get {
                return ResourceManager.GetString("InvalidPath", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Left {
            get {
                object obj = ResourceManager.GetObject("Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Left2 {
            get {
                object obj = ResourceManager.GetObject("Left2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string MissingAccount {
            get {
                return ResourceManager.GetString("MissingAccount", resourceCulture);
            }
        }
        internal static string MissingApplianceAddress {
            get {
                return ResourceManager.GetString("MissingApplianceAddress", resourceCulture);
            }
        }
        internal static string MissingPassword {
            get {
                return ResourceManager.GetString("MissingPassword", resourceCulture);
            }
        }
        internal static string MissingTapAddress {
            get {
                return ResourceManager.GetString("MissingTapAddress", resourceCulture);
            }
        }
        internal static string MovingFiles {
            get {
                return ResourceManager.GetString("MovingFiles", resourceCulture);
            }
        }
        internal static string OnYourComputer {
            get {
                return ResourceManager.GetString("OnYourComputer", resourceCulture);
            }
        }
        internal static string OpenLogFile {
            get {
                return ResourceManager.GetString("OpenLogFile", resourceCulture);
            }
        }
        internal static string OsUnsupported {
            get {
                return ResourceManager.GetString("OsUnsupported", resourceCulture);
            }
        }
        internal static string PartialUninstall {
            get {
                return ResourceManager.GetString("PartialUninstall", resourceCulture);
            }
        }
        internal static string PasswordMismtach {
            get {
                return ResourceManager.GetString("PasswordMismtach", resourceCulture);
            }
        }
        internal static string PlatformUnsupported {
            get {
                return ResourceManager.GetString("PlatformUnsupported", resourceCulture);
            }
        }
        internal static string PostInstallTasks {
            get {
                return ResourceManager.GetString("PostInstallTasks", resourceCulture);
            }
        }
        internal static string PostUninstallTasks {
            get {
                return ResourceManager.GetString("PostUninstallTasks", resourceCulture);
            }
        }
        internal static string PreInstallTasks {
            get {
                return ResourceManager.GetString("PreInstallTasks", resourceCulture);
            }
        }
        internal static string PrerequisitesError {
            get {
                return ResourceManager.GetString("PrerequisitesError", resourceCulture);
            }
        }
        internal static string PreUninstallTasks {
            get {
                return ResourceManager.GetString("PreUninstallTasks", resourceCulture);
            }
        }
        internal static string ProcessFailed {
            get {
                return ResourceManager.GetString("ProcessFailed", resourceCulture);
            }
        }
        internal static string QueryAddresses {
            get {
                return ResourceManager.GetString("QueryAddresses", resourceCulture);
            }
        }
        internal static string QueryAddressesCaption {
            get {
                return ResourceManager.GetString("QueryAddressesCaption", resourceCulture);
            }
        }
        internal static string RebootDrivers {
            get {
                return ResourceManager.GetString("RebootDrivers", resourceCulture);
            }
        }
        internal static string RebootQuestion {
            get {
                return ResourceManager.GetString("RebootQuestion", resourceCulture);
            }
        }
        internal static string RebootRemoveNmp {
            get {
                return ResourceManager.GetString("RebootRemoveNmp", resourceCulture);
            }
        }
        internal static string RebootRemoveTdi {
            get {
                return ResourceManager.GetString("RebootRemoveTdi", resourceCulture);
            }
        }
        internal static string RebootTdi {
            get {
                return ResourceManager.GetString("RebootTdi", resourceCulture);
            }
        }
        internal static string RebootUpgrades {
            get {
                return ResourceManager.GetString("RebootUpgrades", resourceCulture);
            }
        }
        internal static string RollbackFailed {
            get {
                return ResourceManager.GetString("RollbackFailed", resourceCulture);
            }
        }
        internal static string RollbackReason {
            get {
                return ResourceManager.GetString("RollbackReason", resourceCulture);
            }
        }
        internal static string SaveIniFile {
            get {
                return ResourceManager.GetString("SaveIniFile", resourceCulture);
            }
        }
        internal static string SettingRegistry {
            get {
                return ResourceManager.GetString("SettingRegistry", resourceCulture);
            }
        }
        internal static string SetupWillInstall {
            get {
                return ResourceManager.GetString("SetupWillInstall", resourceCulture);
            }
        }
        internal static string SetupWillInstallProduct {
            get {
                return ResourceManager.GetString("SetupWillInstallProduct", resourceCulture);
            }
        }
        internal static string StartingServices {
            get {
                return ResourceManager.GetString("StartingServices", resourceCulture);
            }
        }
        internal static string StoppingServices {
            get {
                return ResourceManager.GetString("StoppingServices", resourceCulture);
            }
        }
        internal static string SystemNotModified {
            get {
                return ResourceManager.GetString("SystemNotModified", resourceCulture);
            }
        }
        internal static string TextOneCopy {
            get {
                return ResourceManager.GetString("TextOneCopy", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap TopBanner {
            get {
                object obj = ResourceManager.GetObject("TopBanner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string TransferringFiles {
            get {
                return ResourceManager.GetString("TransferringFiles", resourceCulture);
            }
        }
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        internal static string UninstallReboot {
            get {
                return ResourceManager.GetString("UninstallReboot", resourceCulture);
            }
        }
        internal static string UninstallRebootYesNo {
            get {
                return ResourceManager.GetString("UninstallRebootYesNo", resourceCulture);
            }
        }
        internal static string UnknownArchitecture {
            get {
                return ResourceManager.GetString("UnknownArchitecture", resourceCulture);
            }
        }
        internal static string UpgradeDamaged {
            get {
                return ResourceManager.GetString("UpgradeDamaged", resourceCulture);
            }
        }
        internal static string UpgradeUnsupported {
            get {
                return ResourceManager.GetString("UpgradeUnsupported", resourceCulture);
            }
        }
        internal static string WelcomeInstallWizard {
            get {
                return ResourceManager.GetString("WelcomeInstallWizard", resourceCulture);
            }
        }
        internal static string WelcomeInstallWizardFor {
            get {
                return ResourceManager.GetString("WelcomeInstallWizardFor", resourceCulture);
            }
        }
        internal static string WizardInterrupted {
            get {
                return ResourceManager.GetString("WizardInterrupted", resourceCulture);
            }
        }
        internal static string WizardInterruptedProduct {
            get {
                return ResourceManager.GetString("WizardInterruptedProduct", resourceCulture);
            }
        }
        internal static string WizardSuccess {
            get {
                return ResourceManager.GetString("WizardSuccess", resourceCulture);
            }
        }
        internal static string WizardSuccessProduct {
            get {
                return ResourceManager.GetString("WizardSuccessProduct", resourceCulture);
            }
        }
        internal static string WizardWillInstall {
            get {
                return ResourceManager.GetString("WizardWillInstall", resourceCulture);
            }
        }
        internal static string WizardWillInstallProduct {
            get {
                return ResourceManager.GetString("WizardWillInstallProduct", resourceCulture);
            }
        }
    }
}
