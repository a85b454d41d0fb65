/*
 * Maps a script-type code to a default script template stored by name in the ScriptResources
 * resource set, and returns an empty string for codes that have no template.
 */
using System.Resources;

namespace IBM.Data.Tools.db2vcutl
{
    public class ScriptUtil
    {
       
        /// <summary>
        /// GetDefaultScript matches these codes with a case-sensitive string switch, so callers
        /// must pass these exact uppercase values.
        /// </summary>
        public const string NewTableScriptType = "NEWTABLE";

        
        public const string NewUDFScriptType = "NEWUDF";

        
        public const string NewIndexScriptType = "NEWINDEX";

        
        public const string NewProcedureScriptType = "NEWPROCEDURE";

        
        public const string NewScriptScriptType = "NEWSCRIPT";

        
        public const string NewQueryScriptType = "NEWQUERY";

        
        public const string NewTriggerScriptType = "NEWTRIGGER";

        
        public const string NewViewScriptType = "NEWVIEW";

        
        public const string UDFWizardScriptType = "UDFWIZARD";

        
        public const string IndexWizardScriptType = "INDEXWIZARD";

        
        public const string CLRProcedureWizardScriptType = "CLRPROCWIZARD";


        public const string SQLProcedureWizardScriptType = "SQLPROCWIZARD";

        
        public const string TableWizardScriptType = "TABLEWIZARD";

        
        public const string TriggerWizardScriptType = "TRIGGERWIZARD";
        
        public const string ViewWizardScriptType = "VIEWWIZARD";

        /// <summary>
        /// Only the eight NEW* codes have templates. The wizard codes, any unknown code and null
        /// all reach the default branch and get an empty string rather than null.
        /// </summary>
        public static string GetDefaultScript(string scriptType)
        {
            switch (scriptType)
            {
                case NewTableScriptType:
                    return GetStringFromResource("DB2Table");
                case NewUDFScriptType:
                    return GetStringFromResource("DB2UDF");
                case NewIndexScriptType:
                    return GetStringFromResource("DB2Index");
                case NewProcedureScriptType:
                    return GetStringFromResource("DB2StoredProc");
                case NewScriptScriptType:
                    return GetStringFromResource("DB2Script");
                case NewQueryScriptType:
                    return GetStringFromResource("DB2Query");
                case NewTriggerScriptType:
                    return GetStringFromResource("DB2Trigger");
                case NewViewScriptType:
                    return GetStringFromResource("DB2View");
                default:
                    return "";
            }//end switch
        }

        private static string GetStringFromResource(string resourceName)
        {
            // ResourceManager.GetString looks the name up for the current UI culture and returns
            // null when no entry has that name. A template missing from the resources therefore
            // comes back as null, not as the empty string an unknown type gets.
            return ScriptResources.ResourceManager.GetString(resourceName);
        }
    }

    
}
