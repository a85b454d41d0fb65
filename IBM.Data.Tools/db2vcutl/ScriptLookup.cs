/*
 * Maps a new-object command string to the script template that starts that object, read from the
 * ScriptResources resource set. The command constants are the only accepted inputs, and ScriptFor
 * matches them by exact, case-sensitive string equality.
 */
namespace IBM.Data.Tools.db2vcutl
{
    /// <summary>
    /// DB2 Add-in for VS.NET - Global Constants
    /// </summary>
    /// <remarks>
    /// This class holds all the commands.
    /// </remarks>
    public class ScriptLookup
    {
        // Template commands
        public const string NewTableCommand = "NEWTABLE";
        public const string NewUdfCommand = "NEWUDF";
        public const string NewIndexCommand = "NEWINDEX";
        public const string NewProcedureCommand = "NEWPROCEDURE";
        public const string NewScriptCommand = "NEWSCRIPT";
        public const string NewQueryCommand = "NEWQUERY";
        public const string NewTriggerCommand = "NEWTRIGGER";
        public const string NewViewCommand = "NEWVIEW";

        // Wizards
        public const string UdfWizardCommand = "UDFWIZARD";
        public const string IndexWizardCommand = "INDEXWIZARD";
        public const string ClrProcWizardCommand = "CLRPROCWIZARD";
        public const string SqlProcWizardCommand = "SQLPROCWIZARD";
        public const string TableWizardCommand = "TABLEWIZARD";
        public const string TriggerWizardCommand = "TRIGGERWIZARD";
        public const string ViewWizardCommand = "VIEWWIZARD";

        /// <summary>
        /// Returns the template for one of the eight New*Command values. Any other input, including
        /// null and every wizard command, falls through to an empty string. A known command whose
        /// resource is absent yields null, because ResourceManager.GetString returns null for a
        /// missing name.
        /// </summary>
        public static string ScriptFor(string cmd)
        {
            switch (cmd)
            {
                case NewIndexCommand: return GetResourceString("DB2Index");
                case NewQueryCommand: return GetResourceString("DB2Query");
                case NewScriptCommand: return GetResourceString("DB2Script");
                case NewTableCommand: return GetResourceString("DB2Table");
                case NewTriggerCommand: return GetResourceString("DB2Trigger");
                case NewUdfCommand: return GetResourceString("DB2UDF");
                case NewViewCommand: return GetResourceString("DB2View");
                case NewProcedureCommand: return GetResourceString("DB2StoredProc");                
            }       
            return "";
        }

        /// <summary>
        /// No culture is passed, so the lookup uses the current UI culture rather than
        /// ScriptResources.Culture.
        /// </summary>
        private static string GetResourceString(string name)
        {
            return ScriptResources.ResourceManager.GetString(name);
        }
    }
}
