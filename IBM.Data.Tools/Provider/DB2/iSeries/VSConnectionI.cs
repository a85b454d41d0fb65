using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;


namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /// <summary>
    /// Base Class to handle all distint versions of iseries
    /// 
    /// The same as DB2
    /// </summary>
    public class VSConnectionI : VSConnectionDB2
    {

        /// <summary>
        /// Major release number parsed from the server version string; it stays 0 until
        /// InitializeConnection runs, so every release test below reads as "older than 6" before
        /// then.
        /// </summary>
        private int serverVersionNumber = 0;

        public VSConnectionI()
        {
        }

        /// <summary>
        /// Chooses handlers by release: the base sets its defaults first, then this class replaces
        /// them with midrange-server ones. Subclasses call this first and then overwrite DataConn
        /// and the procedure and schema handlers, so assignments made here are not final for them.
        /// </summary>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);

            // this is necessary to handle database ep2,v5r3 strings, that do not provde version from object only, obtaining from vr3 connection string

            int minor = 0;
            // The version is read from the connection's ServerVersion and not from the objects
            // themselves, because some older servers report no version there. For example, a
            // version string with major 7 and minor 1 sets serverVersionNumber to 7 and minor to
            // 1; minor is not used afterwards.
            UIUtilities.getDBMajorMinorVersion(dbConnection.ServerVersion, out serverVersionNumber, out minor);
            // Only from release 6 up is a DataConnI built from the trimmed server version. Below
            // that, the DataConn set by the base is kept.
            if (serverVersionNumber >= 6)
            {
                DataConn = new DataConnI(this, "AS", dbConnection.ServerVersion.Trim());
                procFolderProvider = new ProcedureIv54(this);
            }
            else 
            {
                procFolderProvider = new ProcedureI(this);
            }
                      
            // These handlers are the same for every release; subclasses replace only DataConn, the
            // procedure handler and the schema handler.
            tablesFolderProvider = new TableI(this);
            viewsFolderProvider = new ViewI(this);
            funcFolderProvider = new FunctionI(this);
            indexObjectProvider = new IndexI(this);
            triggerObjectProvider = new TriggerI(this);
            primaryKeysObjectProvider = new PrimaryKeyI(this);
            uniqueKeysObjectProvider = new UniqueKeyI(this);
            foreignKeysObjectProvider = new ForeignKeyI(this);
            constraintsObjectProvider = new ConstraintI(this);
            VsDataTypeInst = new VSDataTypeI(this);
            privilegeUserObjectProvider = new PrivilegeUserI(this);
            privilegeGroupObjectProvider = new PrivilegeGroupI(this);
            privilegeTableObjectProvider = new VSPrivilegeTableI(this);
            privilegeViewObjectProvider = new VSPrivilegeViewI(this);
            privilegeRoutineObjectProvider = new VSPrivilegeRoutineI(this);
            schemaObjectProvider = new SchemaI(this);
            
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }


        /// <summary>
        /// signup all features supported by database and the grade of Support
        /// </summary>
        public override void SignUpFeatureList()
        {
            // The base list comes first so the settings below override it. Later calls to
            // SetFeature for the same feature replace earlier ones, which is why the XML block
            // further down has the final say.
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ProviderFeature.UPDATE_VIEWS, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_VIEWS_UPDATE, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_VIEWS_INSERT, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_VIEWS_DELETE, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_DISTINCT_TYPE, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_CHECK, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_UNIQUE, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TRIGGER_OBJECT, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TRIGGER_OBJECT, SupportEnum.SUPPORTED);

            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_GETXML_FEATURE, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_ALTERTABLE_XML, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_CREATETABLE_XML, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TIMESTAMPTZ, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_ALTERSEQUENCE, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_BIGTABLEVIEWNAME, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TABLEVIEW_APPEND, SupportEnum.NOT_SUPPORTED);

            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_MATERIALIZEVIEW, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_ALTERUDT, SupportEnum.SUPPORTED);
            
            // This depends on InitializeConnection having already set serverVersionNumber. If it
            // runs first, the number is 0 and these sequence and temporary-table features are not
            // set.
            if (serverVersionNumber >= 6)
            {
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_NEXTVALUE_FOR,SupportEnum.SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_PREVVALUE_FOR, SupportEnum.SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_GENERATED_COLUMNS, SupportEnum.NOT_SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TABLE_TEMPORARY, SupportEnum.SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_DROP_VIEW_RESTRICTIVE, SupportEnum.SUPPORTED);
            }
            
            // XML support is decided by XMLEnabled and not by release. When it is off, XML is also
            // removed from the data type list, so the designers do not offer it.
            if (XMLEnabled)
            {
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_GETXML_FEATURE, SupportEnum.SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_CREATETABLE_XML, SupportEnum.SUPPORTED);
            }
            else 
            {
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_GETXML_FEATURE, SupportEnum.NOT_SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_ALTERTABLE_XML, SupportEnum.NOT_SUPPORTED);
                ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_CREATETABLE_XML, SupportEnum.NOT_SUPPORTED);
                // no xml support
                ListOfDataTypeFeatures.Remove("XML");
            }

            // This is set last, so nothing above changes it.
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_FUNCTIONTABLE, SupportEnum.SUPPORTED);

        }

        /// <summary>
        /// Marks types as interchangeable when a column type changes: each key maps to the types it
        /// may be compared with or converted to. The base entries are kept; a key is added only if
        /// it is missing, since Dictionary.Add would throw on a duplicate.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeFeatureList();
            List<String> compareList = new List<String>();
            compareList.Add(VSDataType.SQL_TYPE_SMALLINIT);
            
            // SMALLINT is listed only as equivalent to itself.
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, compareList);
            }


            List<String> compareList2 = new List<String>();

            compareList2.Add(VSDataType.SQL_TYPE_INTEGER);
            compareList2.Add(VSDataType.SQL_TYPE_DECIMAL);
            compareList2.Add(VSDataType.SQL_TYPE_FLOAT);

            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, compareList2);
            }

            List<String> compareList3 = new List<String>();

            compareList3.Add(VSDataType.SQL_TYPE_INTEGER);
            compareList3.Add(VSDataType.SQL_TYPE_DECIMAL);
            compareList3.Add(VSDataType.SQL_TYPE_FLOAT);

            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, compareList3);
            }

            List<String> compareList4 = new List<String>();

            compareList4.Add(VSDataType.SQL_TYPE_FLOAT);
            compareList4.Add(VSDataType.SQL_TYPE_INTEGER);
            compareList4.Add(VSDataType.SQL_TYPE_DECIMAL);

            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, compareList4);
            }

            List<String> compareList5 = new List<String>();

            compareList5.Add(VSDataType.SQL_TYPE_INTEGER);
            compareList5.Add(VSDataType.SQL_TYPE_DECIMAL);
            compareList5.Add(VSDataType.SQL_TYPE_FLOAT);
            // VARCHAR accepts the numeric types as well as itself, but the numeric keys do not
            // list VARCHAR, so the mapping is not symmetric.
            compareList5.Add(VSDataType.SQL_TYPE_VARCHAR);

            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, compareList5);
            }

            // remove unsupported
                 
            if (ListOfDataTypeFeatures != null && ListOfDataTypeFeatures.Count != 0)
            {
                // Remove returns false for a name that is not present and does not throw, so a
                // missing name is harmless.
                try
                {
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                    ListOfDataTypeFeatures.Remove("TIMESTAMPWITHTIMEZONE");
                    ListOfDataTypeFeatures.Remove("SERIAL");
                    ListOfDataTypeFeatures.Remove("INT8");
                    ListOfDataTypeFeatures.Remove("SERIAL8");
                    ListOfDataTypeFeatures.Remove("MONEY");
                    ListOfDataTypeFeatures.Remove("DATETIME");
                    ListOfDataTypeFeatures.Remove("TEXT");
                    ListOfDataTypeFeatures.Remove("BYTE");
                    ListOfDataTypeFeatures.Remove("CHAR1");
                    ListOfDataTypeFeatures.Remove("SMALLFLOAT");
                    ListOfDataTypeFeatures.Remove("NULL");
                    ListOfDataTypeFeatures.Remove("INTERVALYEARMONTH");
                    ListOfDataTypeFeatures.Remove("INTERVALDAYFRACTION");
                    ListOfDataTypeFeatures.Remove("NCHAR");
                    ListOfDataTypeFeatures.Remove("NVARCHAR");
                    ListOfDataTypeFeatures.Remove("SET");
                    ListOfDataTypeFeatures.Remove("MULTISET");
                    ListOfDataTypeFeatures.Remove("LIST");
                    ListOfDataTypeFeatures.Remove("ROW");
                    ListOfDataTypeFeatures.Remove("SQLUDTVAR");
                    ListOfDataTypeFeatures.Remove("SQLUDTFIXED");
                    ListOfDataTypeFeatures.Remove("SMARTLOBLOCATOR");
                    ListOfDataTypeFeatures.Remove("BOOLEAN");
                    ListOfDataTypeFeatures.Remove("OTHER");
                }
                catch
                {
                }
            
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// The new-procedure and new-function templates come from this assembly's resources; every
        /// other script type falls through to the base.
        /// </summary>
        public override string GenerateScript(string scriptType)
        {
            switch (scriptType)
            {
                case "NEWPROCEDURE":
                    return GetStringFromResource("ISeriesProc");
                case "NEWUDF":
                    return GetStringFromResource("ISeriesUDF");
            }
            return base.GenerateScript(scriptType);
        }
        #region Resources Strings Support
        private static string GetStringFromResource(string resourceName)
        {
            
            // If the resource name is not present, GetString returns null, and that null is passed
            // back to the caller.
            return ScriptResources.ResourceManager.GetString(resourceName);
        }

        #endregion
    }



    /// <summary>
    /// Release 6.1. It uses the version string the server reports and the 6.1 schema handler.
    /// </summary>
    public class VSConnectionIv61 : VSConnectionIv54
    {

        public VSConnectionIv61()
        {
        }

        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);

            base.InitializeConnection(vsProvider, dbConnection);
            
            // This uses the untrimmed ServerVersion, unlike the trimmed value used in
            // VSConnectionI.
            DataConn = new DataConnI(this, "AS", dbConnection.ServerVersion);

            procFolderProvider = new ProcedureIv54(this);
            schemaObjectProvider = new SchemaI61(this);
            
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);

            base.SignUpFeatureList();
            
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// DECFLOAT is added without a null check or a try block. Add throws if the list is null or
        /// already holds DECFLOAT.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeFeatureList();

            // decfloat supported in this version


            ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_DECFLOAT, SupportEnum.SUPPORTED);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

    }

    /// <summary>
    /// Release 7.1. It uses the 7.1 procedure handler and keeps the 6.1 schema handler.
    /// </summary>
    public class VSConnectionIv71 : VSConnectionIv61
    {
        public VSConnectionIv71()
        {
        }

        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);
            DataConn = new DataConnI(this, "AS", dbConnection.ServerVersion);
            procFolderProvider = new ProcedureIv71(this);
            schemaObjectProvider = new SchemaI61(this);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.SignUpFeatureList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// XML is added to the type list no matter what XMLEnabled says. The catch covers the case
        /// where it is already present.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeFeatureList();
            // xml available
            // xml supported in this version
            try
            {
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_XML, SupportEnum.SUPPORTED);
            }
            catch
            {
            }
           

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }
    }

}
