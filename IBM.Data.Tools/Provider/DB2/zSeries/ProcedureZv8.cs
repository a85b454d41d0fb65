using System;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using System.Xml;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	// Class to support stored procedures for DB2 for z/OS
	public class ProcedureZv8 : ProcedureZ
	{
		VSConnection vsConnection ;

        /// <summary>
        /// Each ordinal is an index into SP_OPTIONS and SUPPORTED_ALTER_OPTIONS, so all three must
        /// stay aligned when options are added or reordered.
        /// </summary>
        private const int PROCNAME_ORD = 0;
        private const int SPECIFIC_ORD = 1;
        private const int SCHEMA_ORD = 2;
        private const int PARM_COUNT_ORD = 4;
        private const int RESULT_SETS_ORD = 6;
        private const int LISTING_FILE_NAME_ORD = 11;
        private const int REFERENCING_ORD = 12;
        private const int COLUMNS_ORD = 13;
        private const int SQLBODY_ORD = 14;
        private const int RUNTIMEOPTIONS_ORD = 15;
        private const int WLM_ENVIRONMENT_ORD = 16;
        private const int STAY_RESIDENT_ORD = 17;
        private const int EXTERNAL_SECURITY_ORD = 18;
        private const int EXTERNAL_NAME_ORD = 19;
        private const int BUILD_OWNER_ORD = 20;
        private const int PRECOMPILE_OPTIONS_ORD = 21;
        private const int COMPILE_OPTIONS_ORD = 22;
        private const int PRELINK_OPTIONS_ORD = 23;
        private const int LINK_OPTIONS_ORD = 24;
        private const int BIND_OPTIONS_ORD = 25;
        private const int COLLECTION_ID_ORD = 26;
        private const int BUILT_UTILITY_ORD = 27;
        private const int ASUTIMELIMIT_ORD = 28;
        private const int SQL_DATA_ACCESS_ORD = 31;

        // first option read from the OS390 options section
        private const int OS390_OPTIONS_START_ORD = 15;

		/// <summary>
		/// Element names read from the procedure XML; the array position is the option ordinal used
		/// in every other method.
		/// </summary>
		private static String [] SP_OPTIONS = new String[] 
            {   
                "PROCNAME",
                "SPECIFICNAME",
                "PROCSCHEMA",
                "DEFINER",
                "PARM_COUNT", 
                "LANGUAGE",
                "RESULT_SETS",
                "PROGRAM_TYPE",
                "SPECIFICSCHEMA",
                "VERSION",
                "ROUTINE_MODIFIER",
                "LISTING_FILE_NAME",
                "REFERENCING",
                "COLUMNS",
                "SQLBody",
                "RUNTIMEOPTIONS",
                "WLM_ENVIRONMENT",
                "STAY_RESIDENT",
                "EXTERNAL_SECURITY",
                "EXTERNAL_NAME",
                "BUILD_OWNER",
                "PRECOMPILE_OPTIONS",
                "COMPILE_OPTIONS",
                "PRELINK_OPTIONS",                
                "LINK_OPTIONS",
                "BIND_OPTIONS",
                "COLLECTION_ID",
                "SELECTED_BUILT_UTILITY",
                "ASUTIME",
                "PROCEDURE_TYPE",
                "ACTIVE",
                "SQL_DATA_ACCESS", 
                "ADVANCED_OPTIONS_SPECIFIED"
            };

        /// <summary>
        /// One flag per SP_OPTIONS entry, in the same order; true means a change to that option can
        /// be applied with ALTER PROCEDURE instead of drop and recreate. The array must have the
        /// same length as SP_OPTIONS.
        /// </summary>
        private static bool[] SUPPORTED_ALTER_OPTIONS = new bool[]
            {   false, false, false, false, false, false, 
                true, true, false, false, false, false, 
                false, false, true, true, true, true, 
                true, true, false, false, false, false, 
                false, false, true, false, true, false, 
                false, true, false
            };

		public ProcedureZv8( VSConnection vsConnection ) : base( vsConnection )
		{
			this.vsConnection = vsConnection ;
		}

        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            // Both outputs stay false when neither debug feature is supported by the connection.
            visible = enabled = false;
            if (procedureName != null)
            {
                // Double quotes are replaced by spaces and then trimmed, so a delimited name such
                // as "MYPROC" is passed as MYPROC.
                procedureName = procedureName.Replace("\"", " ").Trim();
            }
            if (procedureSchema != null)
            {
                procedureSchema = procedureSchema.Replace("\"", " ").Trim() ;
            }
            if (specificName != null)
            {
                specificName = specificName.Replace("\"", " ").Trim() ;
            }
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcUnifiedDebug))
            {
                Utilities.Common.DebugLaunch.QueryStatusLaunchUnifiedDebugger(this,procedureName, procedureSchema, specificName, out visible, out enabled);
            }
            else if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.steproc_debug))
            {
                Utilities.Common.DebugLaunch.QueryStatusDebug(this.VsConnectionInst, procedureName, procedureSchema,specificName, out visible, out enabled);
            }
        }

        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            if (procedureName != null)
            {
                procedureName = procedureName.Replace("\"", " ").Trim();
            }
            if (procedureSchema != null)
            {
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();
            }
            if (specificName != null)
            {
                specificName = specificName.Replace("\"", " ").Trim() ;
            }
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcUnifiedDebug))
            {
                DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
            }
            else
            {
                DebugLaunch.LaunchDebugger(this.VsConnectionInst, procedureName, procedureSchema, procedureName);
            }
        }
        public override VSCommand GetVersionRoutineCmd(String schemaName, String routineName, String specificName)
        {
            // We dont support routine versioning in this release.
            throw new System.NotSupportedException();          
        }
        /// <summary>
        /// Without unified debug support, the specific name in the moniker is replaced by
        /// schema.name, for example SCH.PROC.
        /// </summary>
        public override string GenerateMoniker(string name, string schema, string specificName, string connectionGuid, string providerName, string specificSchema, string version)
        {
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcUnifiedDebug) == false)
            {
                return base.GenerateMoniker(name, schema, schema + "." + name, connectionGuid, providerName, specificSchema, version);
            }
            else
            {
                return base.GenerateMoniker(name, schema, specificName, connectionGuid, providerName, specificSchema, version);
            }
        }

        /// <summary>
        /// Returns one entry per SP_OPTIONS ordinal: the option name when it differs between the
        /// two definitions, otherwise an empty string.
        /// </summary>
        public String[] getModifiedSPOptions(StoredProcedure oldSP, StoredProcedure newSP)
        {
            XmlDocument oldSPDoc  = new XmlDocument();
            XmlDocument newSPDoc  = new XmlDocument();
            oldSPDoc.LoadXml(oldSP.GetXML());
            newSPDoc.LoadXml(newSP.GetXML());

            String[] oldSPOptions = getSPOptions(oldSPDoc);
            String[] newSPOptions = getSPOptions(newSPDoc);
            String[] modifiedSPOptions = new String[SP_OPTIONS.Length];

            for (int i=0; i<SP_OPTIONS.Length; i++)
            {
                // The SQL body is compared through the StoredProcedure property rather than the
                // XML text read by getSPOptions.
                if (i == SQLBODY_ORD)
                {
                    if (oldSP.SQLBody.Equals(newSP.SQLBody))
                    {
                        modifiedSPOptions[i] = "";
                    }
                    else
                    {
                        modifiedSPOptions[i] = SP_OPTIONS[i];                
                    }
                }
                else if (oldSPOptions[i].Equals(newSPOptions[i]))
                {
                    modifiedSPOptions[i] = "";
                }
                else
                {
                    modifiedSPOptions[i] = SP_OPTIONS[i];
                }
            }
            return modifiedSPOptions;
        }

        /// <summary>
        /// Opens the connection if it is closed, and leaves it open afterwards.
        /// </summary>
        public bool isSPAlterOk(String[] sModifiedSPOptions)
        {
            DbConnection con = this.DbConnection;

            if (con.State == System.Data.ConnectionState.Closed)
            {
                con.Open();
            }

            int major = 0;
            int minor = 0;
            UIUtilities.getDBMajorMinorVersion(con.ServerVersion, out major, out minor);
            // Only a major server version of 8 can use ALTER. Any other version always forces drop
            // and recreate.
            if (major == 8)
            {
                for (int i=0; i<SP_OPTIONS.Length; i++)
                {
                    // One changed option that ALTER does not support is enough to rule out ALTER
                    // for the whole change.
                    if ((sModifiedSPOptions[i].Length != 0) && (!SUPPORTED_ALTER_OPTIONS[i]))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every slot ends as an empty string or the element text, so the Equals calls in
        /// getModifiedSPOptions do not meet a null.
        /// </summary>
        public String[] getSPOptions(XmlDocument oldSPDoc)
        {
            XmlNode node = null;
            String  result = null;
            String[] spOptions = new String[SP_OPTIONS.Length];
            // SP is read first for every ordinal; OS390OPTIONS is read second, from
            // OS390_OPTIONS_START_ORD onward.
            String[] searchTags = new String[] { "/NewDataSet/SP", "/NewDataSet/OS390OPTIONS" };
            int startOffset = 0;
            for (int i=0; i<searchTags.Length; i++)
            {
                if (i == 0)
                {
                    startOffset = 0;
                }
                else
                {
                    startOffset = OS390_OPTIONS_START_ORD;
                }

                // If an element occurs more than once, the last occurrence wins.
                XmlNodeList sps = oldSPDoc.DocumentElement.SelectNodes(searchTags[i]);
                

                foreach (XmlNode sp in sps)
                {
                    for (int j=startOffset; j<SP_OPTIONS.Length; j++)
                    {
                        node = sp.SelectSingleNode(SP_OPTIONS[j]);
                        if (node!= null)
                        {
                            result = node.InnerText;
                            spOptions[j] = "";
                            if ((result != null) && (result.Length != 0))
                                spOptions[j] = result;
                        }
                        else
                        {
                            spOptions[j] = "";
                        }
                    }
                }
            }
            return spOptions;
        }

        /// <summary>
        /// Returns an empty string when no supported option changed or when an exception occurs;
        /// the exception message goes to the output pane.
        /// </summary>
        public String getAlterDDL(string[] sModifiedSPOptions, StoredProcedure newSP, StoredProcedure oldSP)
        {
            String alterDDL = "";
            try
            {
                String newSpSchema = newSP.SchemaName;
                XmlDocument newSPDoc  = new XmlDocument();
                newSPDoc.LoadXml(newSP.GetXML());
                // A blank schema is left as it is, and only a non-blank schema gets the dot
                // separator.
                if ((newSpSchema != null) && (newSpSchema.Trim().Length != 0))
                {
                    newSpSchema += "."; 
                }
                String[] spOptions = getSPOptions(newSPDoc);
                for(int i=0; i<SP_OPTIONS.Length; i++)
                {
                    // Unchanged options are skipped. Changed options without ALTER support are
                    // dropped silently here and reported by updateMessagePane.
                    if (sModifiedSPOptions[i].Length <= 0)
                        continue;
                    if (SUPPORTED_ALTER_OPTIONS[i] == true)
                    {
                        if (i == RESULT_SETS_ORD)
                        {
                            // The result set count is taken from the procedure object rather than
                            // from the XML text.
                            alterDDL += "\r\n RESULT SETS " + newSP.NumResultSets;
                        }
                        else if (i == RUNTIMEOPTIONS_ORD)
                        {
                            alterDDL += "\r\n RUN OPTIONS '" + spOptions[i] + "'";
                        }
                        else if (i == WLM_ENVIRONMENT_ORD)
                        {
                            alterDDL += "\r\n WLM ENVIRONMENT " + spOptions[i];
                        }
                        else if (i == STAY_RESIDENT_ORD)
                        {
                            if (newSP.OS390SetupObject.OS390StayResident == true)
                                alterDDL += "\r\n STAY RESIDENT YES";
                            else
                                alterDDL += "\r\n STAY RESIDENT NO";
                        }
                        else if (i == EXTERNAL_SECURITY_ORD)
                        {
                            alterDDL += "\r\n SECURITY " + spOptions[i];
                        }
                        else if (i == EXTERNAL_NAME_ORD)
                        {
                            alterDDL += "\r\n EXTERNAL NAME " + spOptions[i];
                        }
                        else if (i == COLLECTION_ID_ORD)
                        {
                            // An empty collection id becomes NO COLLID.
                            if (spOptions[i].Length > 0)
                                alterDDL += "\r\n COLLID " + spOptions[i];
                            else
                                alterDDL += "\r\n NO COLLID ";
                            
                        }
                        else if (i == ASUTIMELIMIT_ORD)
                        {
                            // A limit of zero or below is written as NO LIMIT; a positive limit
                            // uses the XML text.
                            if (newSP.OS390SetupObject.AsuTimeLimit <= 0)
                                alterDDL += "\r\n ASUTIME NO LIMIT ";
                            else
                                alterDDL += "\r\n ASUTIME LIMIT " + spOptions[i];

                        }
                        else if (i == SQL_DATA_ACCESS_ORD)
                        {
                            alterDDL += "\r\n " + spOptions[i] + " ";
                        }
                    }
                }
                if (alterDDL.Length > 0)
                {
                    // The clauses are collected first so the statement header is added only when
                    // at least one clause exists.
                    alterDDL = "ALTER PROCEDURE " + newSpSchema + newSP.Name + alterDDL;
                }
                
            }
            catch (Exception e)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                alterDDL = "";
            }
            return alterDDL;
        }

        /// <summary>
        /// Writes to the output pane the list of changed options that ALTER cannot apply and that
        /// therefore need drop and recreate.
        /// </summary>
        public void updateMessagePane(String[] sModifiedSPOptions, StoredProcedure oldSP)
        {
            if (sModifiedSPOptions == null) return;
            String spSchema = oldSP.SchemaName;
            if ((spSchema != null) && (spSchema.Trim().Length != 0))
            {
                spSchema += "."; 
            }
            else
            {
                spSchema = "";
            }
            
           string messageStart = CNLS.loadString("PROC_DROP_MSG", new string[] {  "DB2 z/OS V8.1" }) + "\r\n";
           for (int i=0; i<SP_OPTIONS.Length; i++)
            {
                if (sModifiedSPOptions[i].Length <= 0)
                {
                    continue;
                }
                if (SUPPORTED_ALTER_OPTIONS[i] != true)
                {
                    if (i == PROCNAME_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("SUMMARY_PROC_NAME") + "\r\n";            
                    }
                    else if (i == SPECIFIC_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("SUMMARY_SPECIFIC_NAME") + "\r\n";            
                    }
                    else if (i == SCHEMA_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("IDS_PARAM_LIKE_OWNER") + "\r\n";            
                    }
                    else if (i == PARM_COUNT_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("ADDING_REMOVING_PROC_PARAMS") + "\r\n";            
                    }
                    else if (i == LISTING_FILE_NAME_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("SP_LISTING_FILE_NAME2") + "\r\n";            
                    }
                    else if (i == REFERENCING_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("SP_REFERENCING2") + "\r\n";            
                    }
                    else if (i == COLUMNS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("SP_PARAM_MOD") + "\r\n";            
                    }
                    else if (i == BUILD_OWNER_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_BUILDOWNER_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == PRECOMPILE_OPTIONS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_PRE_COMPILE_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == COMPILE_OPTIONS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_COMPILE_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == PRELINK_OPTIONS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_PRELINK_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == LINK_OPTIONS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_LINK_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == BIND_OPTIONS_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_BIND_OPTIONS_OPTION") + "\r\n";            
                    }
                    else if (i == BUILT_UTILITY_ORD)
                    {
                        messageStart += " -" + CNLS.loadString("OS390_BUILUTILITY_OPTIONS_OPTION") + "\r\n";            
                    }
                    else
                    {
                        // Options without a dedicated message fall back to showing the raw option
                        // name, for example LANGUAGE.
                        messageStart += " -" + sModifiedSPOptions[i] + "\r\n";            
                    }
                }
            }
            // The pane may be unavailable, in which case nothing is written.
            if (VSServiceProvider.OutputManagerInst != null)
                VSServiceProvider.OutputManagerInst.AddMessage("\r\n" + messageStart);
        }
	}
}
