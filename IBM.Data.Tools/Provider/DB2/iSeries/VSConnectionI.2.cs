/*
 * Configures a connection for the server: after the shared base setup it swaps in server-specific
 * handlers for tables, views, routines, indexes, triggers, keys, constraints, data types and
 * privileges. It also adjusts the feature flags, narrows the data-type lists, and returns built-in
 * templates for new procedures and functions. The version subclasses call InitializeConnection and
 * SignUpFeatureList here first and then add or replace entries, so anything set here is the
 * baseline they build on. The feature and type lists live in inherited collections shared with the
 * base class.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Databinding;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.DB2.ENDYL;
using IBM.Data.Tools.Data.DB2Client;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /* The main connection class of the iSeries data connection */
    public class VSConnectionI : VSConnectionDB2
    {
        public VSConnectionI()
            : base()
        {
        }
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
            // The base call comes first and every assignment below follows it, so any handler the
            // base stores in the same fields is replaced by the server-specific one.
            // VSConnectionIv54 relies on the same order when it replaces procFolderProvider after
            // calling this method.
            base.InitializeConnection(vsProvider, dbConnection);
            // Initialize the object manager instances
            tablesFolderProvider = new TableI(this);
            viewsFolderProvider = new ViewI(this);
            procFolderProvider = new ProcedureI(this);
            funcFolderProvider = new FunctionI(this);
            indexObjectProvider = new IndexI(this);
            triggerObjectProvider = new TriggerI(this);
            primaryKeysObjectProvider = new PrimaryKeyI(this);
            uniqueKeysObjectProvider = new UniqueKeyI(this);
            foreignKeysObjectProvider = new ForeignKeyI(this);
            constraintsObjectProvider = new ConstraintI(this);
            // Constructing VSDataTypeI also sets the default long varchar length to 32681, so that
            // value changes as soon as a connection is initialized here.
            VsDataTypeInst = new VSDataTypeI(this);
            privilegeUserObjectProvider = new PrivilegeUserI(this);
            privilegeGroupObjectProvider = new PrivilegeGroupI(this);
            privilegeTableObjectProvider = new VSPrivilegeTableI(this);
            privilegeViewObjectProvider = new VSPrivilegeViewI(this);
            privilegeRoutineObjectProvider = new VSPrivilegeRoutineI(this);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            // The base list is filled first and each call below then sets one feature on top of
            // it. The V5R4 subclass repeats this pattern, adding its own settings after calling
            // this method.
            base.SignUpFeatureList();
            // Set the default value of unsupported features
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_SET_REFREASH_RATE, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_SYNONYM_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_PUBLIC_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_VIEW_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROWID_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_SEQUENCE_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ALTER_FIELD_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ALTER_FIELD_SUPPORTED, SupportEnum.X);
            // Set the default value of supported features
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_CHECK_ENABLED_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_DISABLE_CONSTRAINT_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ENABLE_CONSTRAINT_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINES_RESULTSET_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINE_INFORMATION_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINE_MOST_RESTRICTIVE_SQL_ACCESS_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_LANGUAGTYPE_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_FUNCTION_OPTION_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ALTER_TABLE_PARTIONKEY_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ALTER_MDC_NUM_SUPPORTED, SupportEnum.X);
        }


        // Initialize the base features list.
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
            // The base initialization runs before the equivalent-type map is extended. Each key
            // below is added only when absent, so a type that already has an entry keeps its list
            // and the one built here is dropped. For example, if SQL_TYPE_INTEGER already has a
            // list, numeric_types_2 is never stored.
            base.InitializeFeatureList();

            // Initialize List Of Equivalent Types

            List<string> constTypes = new List<string>();

            // SQL_TYPE_SMALLINIT maps only to itself, while the integer, decimal and float keys
            // each list all three numeric types.
            constTypes.Add(VSDataType.SQL_TYPE_SMALLINIT);

            if (!this.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, constTypes);
            }

            List<string> numeric_types_2 = new List<string>();
            numeric_types_2.Add(VSDataType.SQL_TYPE_INTEGER);
            numeric_types_2.Add(VSDataType.SQL_TYPE_DECIMAL);
            numeric_types_2.Add(VSDataType.SQL_TYPE_FLOAT);
            if (!this.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, numeric_types_2);
            }

            List<string> numeric_types_4 = new List<string>();
            numeric_types_4.Add(VSDataType.SQL_TYPE_INTEGER);
            numeric_types_4.Add(VSDataType.SQL_TYPE_DECIMAL);
            numeric_types_4.Add(VSDataType.SQL_TYPE_FLOAT);
            if (!this.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, numeric_types_4);
            }

            List<string> numeric_types_3 = new List<string>();
            numeric_types_3.Add(VSDataType.SQL_TYPE_FLOAT);
            numeric_types_3.Add(VSDataType.SQL_TYPE_INTEGER);
            numeric_types_3.Add(VSDataType.SQL_TYPE_DECIMAL);
            if (!this.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, numeric_types_3);
            }

            // The varchar key lists the three numeric types as well as varchar itself.
            List<string> varchar_types = new List<string>();
            varchar_types.Add(VSDataType.SQL_TYPE_INTEGER);
            varchar_types.Add(VSDataType.SQL_TYPE_DECIMAL);
            varchar_types.Add(VSDataType.SQL_TYPE_FLOAT);
            varchar_types.Add(VSDataType.SQL_TYPE_VARCHAR);
            if (!this.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR))
            {
                this.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, varchar_types);
            }

            // Binary, VarBinary, LongVarBinary and XML not supported
            if (ListOfDataTypeFeatures != null)
            {
                // The removals run only when the list exists and has entries. Because of the empty
                // catch, if any Remove throws, the removals after it are skipped but the trace
                // exit below still runs.
                if (ListOfDataTypeFeatures.Count > 0)
                {
                    try
                    {
                        ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                        ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                        ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                        ListOfDataTypeFeatures.Remove("XML");
                    }
                    catch
                    {
                    }
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
        }

        public override string GenerateScript(string scriptType)
        {
            // The match is exact and case-sensitive. Only "NEWPROCEDURE" and "NEWUDF" get the
            // templates read from the string resources "ISeriesProc" and "ISeriesUDF"; every other
            // value, including differently cased ones, is answered by the base class.
            switch (scriptType)
            {
                case "NEWPROCEDURE":
                    return (StringResourceFactory.GetInstance()).GetString("ISeriesProc");
                case "NEWUDF":
                    return (StringResourceFactory.GetInstance()).GetString("ISeriesUDF");
            }

            return base.GenerateScript(scriptType);
        }
    }
}
