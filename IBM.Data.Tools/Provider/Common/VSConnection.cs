/*
 * Wraps one live ADO.NET connection for the Visual Studio data tools. It binds that connection to
 * a VSProvider, builds the schema, key, privilege, option, data-type and web-service helpers, and
 * copies the provider's feature and data-type tables into its own lists. InitializeConnection has
 * to run first, because the type lookups, adapter factories and script runners all read the
 * provider and connection it stores. Commands either run directly through ExecuteCommand and
 * ExecuteQuery, where vsDbCommandInstOption can switch to a validation mode that collects text in
 * SQLValidateResult, or run as script tasks that may be given a transaction. AddConnection and
 * RemoveConnection register this connection in VSCache under a key taken from the connection
 * string, and the filter info kept there drives PreRefresh. The server-specific virtual members at
 * the end return null, empty or default values unless a derived class overrides them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Diagnostics;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Per-connection state: the provider and ADO.NET connection set by InitializeConnection, the
    /// feature and data-type tables merged from that provider, the filter info used for caching and
    /// refresh, and the object providers reached through the read-only properties further down. The
    /// parameterless constructor does nothing beyond the field initializers, so an instance needs
    /// InitializeConnection before most members work.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class VSConnection : ExtensionBase
    {
        /// <summary>
        /// Set only by InitializeConnection or the VsProviderInst setter. GetDbTypeFromDatabaseType
        /// and GetFrameworkTypeFromDatabaseType use it without a check, while the data adapter
        /// methods check it and throw VSConnectionException when it is missing.
        /// </summary>
        VSProvider vsProviderInst;
        /// <summary>
        /// Provider feature flags. mergeFeaturesFromProvider and InitializeFeatureList fill them,
        /// and IsFeatureSupported, AddConnection and GetConnGuid read them. IsXMLFeatureSupported
        /// rewrites the XmlDataType entry each time it runs.
        /// </summary>
        FeatureList<ProviderFeature> listOfFeatures = new FeatureList<ProviderFeature>();
        FeatureList<ModelExtension.Common.ModelFeature> listOfModelFeatures = new FeatureList<ModelExtension.Common.ModelFeature>();
        /// <summary>
        /// Data-type support keyed by the type name in upper case, as mergeFeaturesFromProvider
        /// stores it. GetSupportedDataTypes lists the keys marked Supported.
        /// </summary>
        FeatureList<DbType> listOfDataTypeFeatures = new FeatureList<DbType>();
        /// <summary>
        /// Type details keyed by the provider's own key text, without upper-casing. GetDataTypeInfo
        /// looks a key up with the dictionary's comparer, while GetLengthForDataType does a linear
        /// string.Compare scan over the same entries.
        /// </summary>
        Dictionary<string, VSDataTypeInfo> listOfDataTypeInfo = new Dictionary<string, VSDataTypeInfo>();
        /// <summary>
        /// Neither mergeFeaturesFromProvider nor ClearDataTypes touches this map. Only the
        /// ListOfEquivalentTypes setter, or code holding the dictionary, changes its contents.
        /// </summary>
        Dictionary<string, List<string>> listOfEquivalentTypes = new Dictionary<string, List<string>>();

        /// <summary>
        /// Like the equivalent types, these four lists survive ClearDataTypes and the merge. They
        /// hold whatever callers put in through the properties.
        /// </summary>
        List<string> dataTypesWithPredefinedSize = new List<string>();
        List<string> dataTypesForIdentity = new List<string>();
        List<string> dataTypesForFormula = new List<string>();
        List<string> dataTypesThatCannotBeSetAsPKey = new List<string>();

        /// <summary>
        /// Set together with the XmlDataType feature by IsXMLFeatureSupported, and false until that
        /// check runs.
        /// </summary>
        private bool m_xmlEnabled = false;

        private string modelFeatureType = ModelExtension.Common.ModelFeature.None.ToString();

        /// <summary>
        /// Connection details such as the connection string, password, platform name, server
        /// version and invariant name. Only GetXml and IsWSSupported test it for null before use;
        /// the other members dereference it directly.
        /// </summary>
        BravoZa.DataConn dataConn = null;
        /// <summary>
        /// The live connection. InitializeConnection opens it if it is not already open, and the
        /// transaction overloads of ExecuteScript reopen it when Closed before beginning a
        /// transaction.
        /// </summary>
        System.Data.Common.DbConnection dbConnection = null;

        /// <summary>
        /// AddConnection stores this before it registers the connection, FixConnectionStringHack
        /// reads its PasswordHack, and PreRefresh reads its FolderOptions to choose which folders
        /// to refresh.
        /// </summary>
        FilterInfo connFilterInfo = null;



        /// <summary>
        /// Execute runs commands. Any other value puts ExecuteCommand and ExecuteQuery into
        /// validation mode, where ValidateSQL text is gathered into sqlValidateResult;
        /// ExecuteCommand then skips execution.
        /// </summary>
        VSDbCommandInstOption dbCommandInstOption = VSDbCommandInstOption.Execute;
        /// <summary>
        /// Created on the first validation-mode call and appended to by every later one. Nothing in
        /// this class clears it, so callers reset it through SQLValidateResult between runs.
        /// </summary>
        StringBuilder sqlValidateResult = null;
        string defaultUserID = null;

        DataType.Common.VSDataType vsDataTypeInst;

        /// <summary>
        /// Plain storage behind CurrentSchema. Nothing in this class sends SetCurrentSchemaSQL or
        /// GetCurrentSchemaSQL to keep it in line with the server.
        /// </summary>
        string currentSchema;

        /// <summary>
        /// Exposed read-only through the Public Properties region. PreRefresh calls the tables,
        /// views, procedure and function providers without checking them for null.
        /// </summary>
        protected VSTable tablesFolderProvider;
        protected VSView viewsFolderProvider;
        protected VSXmlSchema xmlSchemaFolderProvider;
        protected VSProc procFolderProvider;
        protected VSFunc funcFolderProvider;
        protected VSIndex indexObjectProvider;
        protected VSTrigger triggerObjectProvider;
        protected VSUniqueKey uniqueKeysObjectProvider;
        protected VSPrimaryKey primaryKeysObjectProvider;
        protected VSForeignKey foreignKeysObjectProvider;
        protected VSConstraint constraintsObjectProvider;
        protected VSSchema schemaObjectProvider;
        protected VSTablespace tablespaceObjectProvider;
        protected VSProc edmProcFolderProvider;
        VSOption optionObjectProvider;
        protected VSWebService webServiceFolderProvider;
        protected VSPrivilege privilegeTableObjectProvider;
        protected VSPrivilege privilegeViewObjectProvider;
        protected VSPrivilege privilegeRoutineObjectProvider;
        protected PrivilegeUser privilegeUserObjectProvider;
        protected PrivilegeGroup privilegeGroupObjectProvider;

        WebService.Common.MSWebService msWebServiceProvider;
        WebService.Common.IBMWebService ibmWebServiceProvider;
        WebService.Common.IBMWebServiceConsumer ibmWebServiceConsumer;

        /// <summary>
        /// Language service id returned by GetDefaultLangService until SetDefaultLangService
        /// replaces it.
        /// </summary>
        private Guid defaultLanguageService = new Guid("364eadf5-ae8a-428d-bce6-9e99bcde00e1");

        protected bool bTestForBuildUtility = true;

        #region Properties
        /// <summary>
        /// These setters replace the collection object itself. Code that kept the old reference
        /// goes on seeing the old entries, and a later ClearDataTypes or merge works on the new
        /// object.
        /// </summary>
        public FeatureList<ProviderFeature> ListOfFeatures
        {
            get { return listOfFeatures; }
            set { listOfFeatures = value; }
        }

        public bool XMLEnabled
        {
            get { return m_xmlEnabled; }
            set { m_xmlEnabled = value; }
        }

        public FeatureList<ModelExtension.Common.ModelFeature> ListOfModelFeatures
        {
            get { return listOfModelFeatures; }
            set { listOfModelFeatures = value; }
        }

        public FeatureList<DbType> ListOfDataTypeFeatures
        {
            get { return listOfDataTypeFeatures; }
            set { listOfDataTypeFeatures = value; }
        }

        public System.Collections.Generic.Dictionary<string, VSDataTypeInfo> ListOfDataTypeInfo
        {
            get { return listOfDataTypeInfo; }
            set { listOfDataTypeInfo = value; }
        }

        public Dictionary<string, List<string>> ListOfEquivalentTypes
        {
            get { return listOfEquivalentTypes; }
            set { listOfEquivalentTypes = value; }
        }

        public List<string> DataTypesWithPredefinedSize
        {
            get { return dataTypesWithPredefinedSize; }
            set { dataTypesWithPredefinedSize = value; }
        }

        public List<string> DataTypesForIdentity
        {
            get { return dataTypesForIdentity; }
            set { dataTypesForIdentity = value; }
        }

        public List<string> DataTypesForFormula
        {
            get { return dataTypesForFormula; }
            set { dataTypesForFormula = value; }
        }

        public List<string> DataTypesThatCannotBeSetAsPKey
        {
            get { return dataTypesThatCannotBeSetAsPKey; }
            set { dataTypesThatCannotBeSetAsPKey = value; }
        }

        /// <summary>
        /// Empties the data-type features, the type details and both feature lists, so it clears
        /// more than data types. Any failure is traced and rethrown as VSConnectionException. The
        /// equivalent types and the four string lists are left as they are.
        /// </summary>
        public void ClearDataTypes()
        {
            try
            {
                this.listOfDataTypeFeatures.Clear();
                this.listOfDataTypeInfo.Clear();
                this.listOfFeatures.Clear();
                this.listOfModelFeatures.Clear();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(781, 1, "Clear datatype lists failed " + e.Message);
                throw new VSConnectionException("Clear datatype lists failed ", e);
            }
        }

        /// <summary>
        /// Passes listOfFeatures to the base check, so the answer reflects whatever the list holds
        /// at call time, for example nothing merged yet before InitializeConnection.
        /// </summary>
        public bool IsFeatureSupported(ProviderFeature feature)
        {
            return IsFeatureSupported(listOfFeatures, feature);
        }


        /// <summary>
        /// Starts by marking XML enabled and the XmlDataType feature Supported; the platform checks
        /// below can only turn these off. OS390 and AS400 servers ask VSProviderFactory about the
        /// feature name "XML", and every other platform runs the query XQUERY 1. Any exception
        /// lands in the catch and marks XML unsupported. That includes a null DataConn, and a
        /// connection that is not a DB2Connection, where the cast throws InvalidCastException.
        /// </summary>
        public bool IsXMLFeatureSupported()
        {
            bool isSupported = true;
            this.XMLEnabled = true;
            this.ListOfFeatures.SetFeature(ProviderFeature.XmlDataType, SupportEnum.Supported);

            try
            {
                // The platform name is upper-cased before comparing, so "os390" matches as well.
                // IsWSSupported compares "UW" without folding case.
                if (this.DataConn.DbPlatformName.ToUpperInvariant().Equals("OS390"))
                {
                    if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.dbConnection, ProviderFeature.XML.ToString().ToUpperInvariant()))
                    {
                        isSupported = true;
                        this.XMLEnabled = true;
                    }
                    else
                    {
                        this.XMLEnabled = false;
                        isSupported = false;
                        this.ListOfFeatures.SetFeature(ProviderFeature.XmlDataType, SupportEnum.NotSupported);
                    }
                }
                else if (this.DataConn.DbPlatformName.ToUpperInvariant().Equals("AS400"))
                {
                    if (VSProviderFactory.isISeriesFeatureSupported((IBM.Data.DB2.DB2Connection)this.dbConnection, ProviderFeature.XML.ToString().ToUpperInvariant()))
                    {
                        isSupported = true;
                        this.XMLEnabled = true;
                    }
                    else
                    {
                        this.XMLEnabled = false;
                        isSupported = false;
                        this.ListOfFeatures.SetFeature(ProviderFeature.XmlDataType, SupportEnum.NotSupported);
                    }
                }
                else
                {
                    // Only an exception marks these platforms unsupported. A result with zero rows
                    // leaves the initial true values in place.
                    VSCommand vsCmd = CreateCommand("XQUERY 1");
                    DataTable dtbl = vsCmd.GetDataTable();
                    if (dtbl.Rows.Count > 0)
                    {
                        isSupported = true;
                        this.XMLEnabled = true;
                    }
                }
            }
            catch
            {
                // The feature flag, the XMLEnabled property and the return value are all reset
                // together, so they always agree after this method returns.
                this.XMLEnabled = false;
                isSupported = false;
                this.ListOfFeatures.SetFeature(ProviderFeature.XmlDataType, SupportEnum.NotSupported);
            }

            return isSupported;                
        }

        /// <summary>
        /// Returns false when DataConn is null or the platform name is anything other than exactly
        /// "UW", compared case-sensitively. For UW the version rule below decides.
        /// </summary>
        public bool IsWSSupported()
        {
            if (this.DataConn != null)
            {
                if (this.DataConn.DbPlatformName.Equals("UW"))
                {
                    int iMajor = 0;
                    int iMinor = 0;
                    UIUtilities.getDBMajorMinorVersion(this.DataConn.ServerVersion, out iMajor, out iMinor);
                    // Data web services from version 9.7 on, IBM web services (the WORF runtime's,
                    // which the commands deploy, redeploy and enable below 9.5) on 8 and 9.1. For
                    // example, 8.2, 9.1, 9.7 and 10.1 pass, 9.5 fails, and a version that cannot be
                    // parsed leaves 0.0 and fails.
                    if (iMajor > 9 || (iMajor == 9 && iMinor >= 7) || iMajor == 8 || (iMajor == 9 && iMinor < 5))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces this connection's features with the provider's. ClearDataTypes empties the
        /// lists first, then the data-type features (keys upper-cased), type details (keys as
        /// given), provider features and model features are copied in that order. SignUpFeatureList
        /// runs last. The clear happens before the null check, so a null provider leaves the lists
        /// empty and then throws ArgumentException. The STEP trace numbers continue those of
        /// InitializeConnection, which calls this method.
        /// </summary>
        private void mergeFeaturesFromProvider(VSProvider vsProvider)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP19 ");
            this.ClearDataTypes();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP20 ");
            if (vsProvider == null)
                throw new ArgumentException("mergeDataTypeFeaturesFromProvider");
            Dictionary<string, SupportEnum>.Enumerator dtFeats = vsProvider.ListOfDataTypeFeatures.GetEnumerator();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP21 ");
            while (dtFeats.MoveNext())
            {
                KeyValuePair<string, SupportEnum> feat = dtFeats.Current;
                // Upper-casing happens here, which is why GetSupportedDataTypes returns upper-case
                // names; a provider key "varchar" is stored as "VARCHAR".
                this.ListOfDataTypeFeatures.Add(feat.Key.ToUpperInvariant(), feat.Value);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP22 ");
            Dictionary<string, VSDataTypeInfo>.Enumerator dtinfo = vsProvider.ListOfDataTypeInfoInst.GetEnumerator();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP23 ");
            while (dtinfo.MoveNext())
            {
                KeyValuePair<string, VSDataTypeInfo> info = dtinfo.Current;
                this.ListOfDataTypeInfo.Add(info.Key, info.Value);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP24 ");
            Dictionary<string, SupportEnum>.Enumerator categories = vsProvider.ListOfFeatures.GetEnumerator();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP25 ");
            while (categories.MoveNext())
            {
                KeyValuePair<string, SupportEnum> category = categories.Current;
                this.ListOfFeatures.Add(category.Key, category.Value);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP26 ");
            Dictionary<string, SupportEnum>.Enumerator mfeatures = vsProvider.ListOfModelFeatures.GetEnumerator();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP27 ");
            while (mfeatures.MoveNext())
            {
                KeyValuePair<string, SupportEnum> mfeature = mfeatures.Current;
                this.ListOfModelFeatures.Add(mfeature.Key, mfeature.Value);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP28 ");
            // Runs after the copy so that its SetFeature calls overwrite the model feature values
            // just taken from the provider.
            this.SignUpFeatureList();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP29 ");

        }

        /// <summary>
        /// Walks the data-type features and keeps only the keys marked Supported, in the
        /// dictionary's enumeration order. Before any merge the list is empty, so an empty list
        /// comes back.
        /// </summary>
        public virtual List<string> GetSupportedDataTypes()
        {
            Dictionary<string, SupportEnum>.Enumerator enumer = this.ListOfDataTypeFeatures.GetEnumerator();
            List<string> dataTypes = new List<string>();
            while (enumer.MoveNext())
            {
                KeyValuePair<string, SupportEnum> dataType = enumer.Current;
                if (dataType.Value == SupportEnum.Supported)
                {
                    dataTypes.Add(dataType.Key);
                }
            }
            return dataTypes;
        }

        /// <summary>
        /// Boxes the DbType from GetDbTypeFromDatabaseType, so it throws on the same null or empty
        /// input.
        /// </summary>
        public virtual object GetDbTypeAsObjectFromDatabaseType(string databaseTypeStr)
        {
            return GetDbTypeFromDatabaseType(databaseTypeStr);
        }

        /// <summary>
        /// Sets the DbType of the wrapped DbParameter from the database type name. The ref argument
        /// itself is never reassigned; only the object it refers to changes. A null parameter, or
        /// one without DbParameterInst, throws ArgumentException before any lookup.
        /// </summary>
        public virtual void SetParameterTypeFromDatabaseType(string databaseTypeStr, ref VSParameter vsParam)
        {
            if ((vsParam == null) || (vsParam.DbParameterInst == null))
            {
                throw new ArgumentException("SetParameterTypeFromDatabaseType");
            }

            DbType dbType = GetDbTypeFromDatabaseType(databaseTypeStr);
            vsParam.DbParameterInst.DbType = dbType;
        }

        /// <summary>
        /// Compares each key with string.Compare, which is culture-sensitive and case-sensitive,
        /// and returns the first match's Length. When nothing matches it returns 0, so 0 means
        /// either an unknown type or a stored length of 0.
        /// </summary>
        public virtual int GetLengthForDataType(string dbTypeStr)
        {
            Dictionary<string, VSDataTypeInfo>.Enumerator enumer = this.ListOfDataTypeInfo.GetEnumerator();
            int length = 0;
            while (enumer.MoveNext())
            {
                KeyValuePair<string, VSDataTypeInfo> dtinfo = enumer.Current;
                if (string.Compare(dtinfo.Key, dbTypeStr) == 0)
                {
                    length = dtinfo.Value.Length;
                    break;
                }
            }
            return length;
        }

        /// <summary>
        /// Returns the matching list copied into a new array. It returns null when the map is null
        /// or empty, when the name has no entry, or when the entry is null or empty. A null name
        /// makes TryGetValue throw ArgumentNullException, which the empty catch also turns into
        /// null.
        /// </summary>
        public virtual string[] GetEquivalentTypes(string dbTypeStr)
        {
            string[] eqTypes = null;
            if ((this.ListOfEquivalentTypes != null) && (this.ListOfEquivalentTypes.Count != 0))
            {
                try
                {
                    List<String> dataTypeList = null;
                    if ((this.ListOfEquivalentTypes.TryGetValue(dbTypeStr, out dataTypeList)) &&
                            (dataTypeList != null) && (dataTypeList.Count != 0))
                    {
                        eqTypes = dataTypeList.ToArray();
                    }
                }
                catch { }
            }
            return eqTypes;
        }

        /// <summary>
        /// Exact lookup with the dictionary's comparer and no case folding, unlike the DbType
        /// lookup below. A missing name gives null, and a null or empty name throws
        /// ArgumentException.
        /// </summary>
        public virtual VSDataTypeInfo GetDataTypeInfo(string dataTypeStr)
        {
            if ((dataTypeStr == null) || (dataTypeStr.Length == 0))
            {
                throw new ArgumentException("GetDataTypeInfo");
            }
            VSDataTypeInfo dtinfo = null;
            this.listOfDataTypeInfo.TryGetValue(dataTypeStr, out dtinfo);
            return dtinfo;
        }

        /// <summary>
        /// Maps a database type name to a DbType through the provider's table, looking it up in
        /// upper case. Before each lookup it tries to add BIGINT and INT8 as Int64 to that shared
        /// table, so every connection on the provider sees them. The empty catches ignore any
        /// failure from those adds, such as the key already being there after the first call. An
        /// unmatched name leaves AnsiString: "bigint" gives Int64, while "FOO" gives AnsiString.
        /// </summary>
        public virtual DbType GetDbTypeFromDatabaseType(string databaseTypeStr)
        {
            if ((databaseTypeStr == null) || (databaseTypeStr.Length == 0))
            {
                throw new ArgumentException("GetDbTypeFromDatabaseType");
            }

            DbType dbType = DbType.AnsiString;
            try
            {
                vsProviderInst.ListOfDatabaseTypeToDbTypeInst.Add("BIGINT", DbType.Int64);
            }
            catch { }
            try
            {
                vsProviderInst.ListOfDatabaseTypeToDbTypeInst.Add("INT8", DbType.Int64);
            }
            catch { }
            vsProviderInst.ListOfDatabaseTypeToDbTypeInst.TryGetValue(databaseTypeStr.ToUpperInvariant(), out dbType);

            return dbType;
        }

        /// <summary>
        /// Looks up a framework type name by the upper-cased database type and resolves it with
        /// Type.GetType. A name missing from the table leaves typeName null, and Type.GetType(null)
        /// throws ArgumentNullException. A name that Type.GetType cannot resolve gives null
        /// instead.
        /// </summary>
        public virtual Type GetFrameworkTypeFromDatabaseType(string databaseTypeStr)
        {
            if ((databaseTypeStr == null) || (databaseTypeStr.Length == 0))
            {
                throw new ArgumentException("GetFrameworkTypeFromDatabaseType");
            }
            string typeName = null;

            vsProviderInst.ListOfDatabaseTypeToFWTypeInst.TryGetValue(databaseTypeStr.ToUpperInvariant(), out typeName);
            return Type.GetType(typeName);
        }


        /// <summary>
        /// Copies the manager's available features into listOfFeatures. A later
        /// mergeFeaturesFromProvider clears this same list and refills it from the provider.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            Dictionary<string, SupportEnum>.Enumerator categories = VSConnectionManager.GetManager().GetAvailableFeatureList().GetEnumerator();
            while (categories.MoveNext())
            {
                KeyValuePair<string, SupportEnum> category = categories.Current;
                this.listOfFeatures.Add(category.Key, category.Value);
            }
        }

        /// <summary>
        /// After the base step, marks every name of the ModelFeature enum Supported in the model
        /// feature list. A failure on one name is traced and the loop moves on to the next. A
        /// failure before the loop is swallowed and leaves the model features unchanged; for
        /// example, Type.GetType on a name with no assembly part searches only the calling assembly
        /// and mscorlib, returns null when it finds nothing, and Enum.GetNames then throws.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP30 ");
            try
            {
                string[] mFeatures = Enum.GetNames(Type.GetType("IBM.Data.Tools.ModelExtension.Common.ModelFeature"));
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP31 ");
                VsaiDB2Trace.FncData(780, 1, "Inside InitializeConnection -> STEP31 ");
                if (mFeatures != null)
                {
                    foreach (string mFeature in mFeatures)
                    {
                        try
                        {
                            this.ListOfModelFeatures.SetFeature(mFeature, SupportEnum.Supported);
                        }
                        catch (Exception Exc)
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "VSConnection.Feature.cs.SignUpFeatureList:" + Exc.Message);
                            VsaiDB2Trace.FncData(780, 2, "VSConnection.Feature.cs.SignUpFeatureList:" + Exc.Message);
                        }
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "VSConnection.Feature.cs.SignUpFeatureList: done");
                        VsaiDB2Trace.FncData(780, 3, "VSConnection.Feature.cs.SignUpFeatureList: done");
                    }
                }
            }
            catch
            {
            }
        }

        public BravoZa.DataConn DataConn
        {
            get { return dataConn; }
            set { dataConn = value; }
        }

        public System.Data.Common.DbConnection DbConnectionInst
        {
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        public FilterInfo ConnFilterInfo
        {
            get { return connFilterInfo; }
            set { connFilterInfo = value; }
        }

        /// <summary>
        /// Always returns the name of ModelFeature.Connection, whatever state the connection is in.
        /// </summary>
        public string ModelFeatureType
        {
            get
            {
                return ModelExtension.Common.ModelFeature.Connection.ToString();
            }
        }

        public VSProvider VsProviderInst
        {
            get { return vsProviderInst; }
            set { vsProviderInst = value; }
        }

        /// <summary>
        /// Any value other than Execute keeps ExecuteCommand and ExecuteQuery in validation mode
        /// until it is set back.
        /// </summary>
        public VSDbCommandInstOption vsDbCommandInstOption
        {
            get { return dbCommandInstOption; }
            set { dbCommandInstOption = value; }
        }

        public StringBuilder SQLValidateResult
        {
            get { return this.sqlValidateResult; }
            set { this.sqlValidateResult = value; }
        }

        public string DefaultUserID
        {
            get { return this.defaultUserID; }
            set { this.defaultUserID = value; }
        }

        public DataType.Common.VSDataType VsDataTypeInst
        {
            get { return vsDataTypeInst; }
            set { vsDataTypeInst = value; }
        }

        /// <summary>
        /// Statement prefix that ends in a space; appending a schema gives, for example, "SET
        /// CURRENT SCHEMA MYSCHEMA".
        /// </summary>
        public virtual string SetCurrentSchemaSQL
        {
            get
            {
                return "SET CURRENT SCHEMA ";
            }
        }

        /// <summary>
        /// Query that returns the current schema as a single-row result.
        /// </summary>
        public virtual string GetCurrentSchemaSQL
        {
            get
            {
                return "values CURRENT SCHEMA ";
            }
        }

        /// <summary>
        /// Write-only; GetDefaultLangService reads the same field.
        /// </summary>
        public virtual Guid SetDefaultLangService
        {
            set
            {
                this.defaultLanguageService = value;
            }
        }

        public Guid GetDefaultLangService
        {
            get
            {
                return this.defaultLanguageService;
            }
        }

        public virtual string CurrentSchema
        {
            get { return currentSchema; }
            set { this.currentSchema = value; }
        }

        public virtual VSConnectionStringBuilder CreateVSConnectionStringBuilder()
        {
            return new VSConnectionStringBuilder(this);
        }

        /// <summary>
        /// Always false, and the setter discards its value.
        /// </summary>
        public virtual bool DebugOn
        {
            get { return false; }
            set { }
        }

      
        /// <summary>
        /// Returns the connection GUID that identifies this connection in the cache. It falls back
        /// to the connection string without its password (the key AddConnection gives) when the
        /// ToolsOption feature is off, to the raw string when no GUID is found, or when anything
        /// throws. In the catch path a null DataConn still throws.
        /// </summary>
        public string GetConnGuid()
        {
            try
            {
                // The GUID is read before the feature check. With ToolsOption off, the method
                // returns whatever GetConnGuidFromConnStr gave, even null or empty. Only with the
                // feature on is an empty result replaced by the connection string.
                string connGuid = VSProviderUtil.GetConnGuidFromConnStr(this.DataConn.ConnString);
                if (this.ListOfFeatures.IsFeatureSupported(ProviderFeature.ToolsOption))
                {
                    connGuid = VSProviderUtil.GetConnGuidFromConnStr(this.DataConn.ConnString);
                    if ((connGuid == null) || (connGuid.Length == 0))
                        connGuid = this.DataConn.ConnString;
                }
                return connGuid;
            }
            catch
            {
                return this.DataConn.ConnString;
            }
        }

        /// <summary>
        /// Reads the filter info cached under the connection's GUID. An empty argument falls back
        /// to the live connection's string. When no GUID is found, ConnFilterInfo keeps its earlier
        /// value, and that value is returned.
        /// </summary>
        public virtual FilterInfo SetFilterInfoFromVSCache(string connStr)
        {
            string tConnStr = connStr;
            if ((tConnStr == null) || (tConnStr.Length == 0))
                tConnStr = DbConnectionInst.ConnectionString;
            string connGuid = VSProviderUtil.GetConnGuidFromConnStr(tConnStr);
            if ((connGuid != null) && (connGuid.Length != 0))
            {
                VSCache.Model vsModelInst = VSCache.Model.createMaster();
                this.ConnFilterInfo = vsModelInst.GetVSFilterInfo(connGuid);
            }
            
            return this.ConnFilterInfo;
        }

        /// <summary>
        /// With FolderOptions present, each row whose column 0 is true and whose column 1 equals a
        /// folder's name (culture-sensitive, case-sensitive) refreshes that folder, once per
        /// matching row. Without filter options it refreshes views, procedures and functions, but
        /// not tables. Every exception, including one from a null folder provider, is traced and
        /// rethrown as VSProviderException.
        /// </summary>
        public virtual void PreRefresh()
        {
            try
            {
                FilterInfo filterInfo = this.connFilterInfo;
                if (filterInfo != null && filterInfo.FolderOptions != null)
                {
                    // Only the first table of FolderOptions is read. Column 0 goes through
                    // Convert.ToBoolean, so true or "True" both count, and a value it cannot
                    // convert throws.
                    foreach (DataRow row in filterInfo.FolderOptions.Tables[0].Rows)
                    {
                        if (string.Compare(row[1].ToString(), this.tablesFolderProvider.FolderName) == 0 &&
                                Convert.ToBoolean(row[0]) == true)
                        {
                            this.tablesFolderProvider.PreRefresh();
                        }
                        if (string.Compare(row[1].ToString(), this.viewsFolderProvider.FolderName) == 0 &&
                                Convert.ToBoolean(row[0]) == true)
                        {
                            this.viewsFolderProvider.PreRefresh();
                        }
                        if (string.Compare(row[1].ToString(), this.ProceduresFolderProvider.FolderName) == 0 &&
                                Convert.ToBoolean(row[0]) == true)
                        {
                            this.ProceduresFolderProvider.PreRefresh();
                        }
                        if (string.Compare(row[1].ToString(), this.FuncFolderProvider.FolderName) == 0 &&
                                Convert.ToBoolean(row[0]) == true)
                        {
                            this.FuncFolderProvider.PreRefresh();
                        }
                    }
                }
                else
                {
                    // This path touches the fields directly, while the loop above reaches the
                    // procedure and function providers through their properties; both read the
                    // same objects.
                    this.viewsFolderProvider.PreRefresh();
                    this.procFolderProvider.PreRefresh();
                    this.funcFolderProvider.PreRefresh();
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(779, 1, e.StackTrace);
                throw new VSProviderException("Error executing table", e);
            }
        }

        /// <summary>
        /// Removes the cache entry keyed by the same GUID-or-string rule that AddConnection applies,
        /// so AddConnection and RemoveConnection stay in step.
        /// </summary>
        public virtual void RemoveConnection()
        {
            string connectionStr = DbConnectionInst.ConnectionString;
            string connGuid = VSProviderUtil.GetConnGuidFromConnStr(this.DataConn.ConnString);
            if ((connGuid == null) || (connGuid.Length == 0))
                connGuid = this.DataConn.ConnString;
            // Same key rule as AddConnection: the GUID from the DataConn string, or the whole
            // string when no GUID is found.
            VSCache.Model vsModelInst = VSCache.Model.createMaster();
            vsModelInst.RemoveVSConnection(connGuid);
        }

        /// <summary>
        /// Asks the cache for the connection XML using the live connection's full string, not the
        /// GUID key that AddConnection may have used.
        /// </summary>
        public virtual string SetConnXmlFromVSCache()
        {
            string connectionStr = DbConnectionInst.ConnectionString;

            VSCache.Model vsModelInst = VSCache.Model.createMaster();
            return vsModelInst.GetVSConnXmlStr(connectionStr);
        }

        /// <summary>
        /// Strips password values from the caller's string in place through
        /// VSConnectionStringBuilder. A null or empty string throws ArgumentException first.
        /// </summary>
        public virtual void RemovePasswords(ref string connectionString)
        {
            if ((connectionString == null) || (connectionString.Length == 0))
            {
                throw new ArgumentException("RemovePasswords");
            }
            VSConnectionStringBuilder vsConnStrBldrInst = new VSConnectionStringBuilder(this);
            vsConnStrBldrInst.RemovePasswords(ref connectionString);
        }

        
        #endregion

        #region Methods

        public VSConnection()
        {
        }

        /// <summary>
        /// Always true; the base check is replaced without any test.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Opens the connection if it is not Open, stores the provider and connection, builds the
        /// object providers in a fixed order, and merges the provider's features. The empty catch
        /// swallows any failure. Providers after the failing step stay null, and if the failure
        /// comes before mergeFeaturesFromProvider, the feature lists keep their earlier contents.
        /// </summary>
        public virtual void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            if (dbConnection.State != System.Data.ConnectionState.Open)
            {
                dbConnection.Open();
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> vsProvider:" + vsProvider.AssemblyName);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> vsProvider.ListOfModelFeatures:" + vsProvider.ListOfModelFeatures.Count.ToString());
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> vsProvider.ListOfDataTypeInfoInst:" + vsProvider.ListOfDataTypeInfoInst.Count.ToString());
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> dbConnection.ServerVersion : " + dbConnection.ServerVersion.ToString());

            if (vsProvider == null || dbConnection == null)
                throw new ArgumentException("InitializeConnection");
            // Stored before the providers are built, because each provider receives this
            // connection in its constructor.
            vsProviderInst = vsProvider;
            this.dbConnection = dbConnection;

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP1 ");
            try
            {
                // Only these providers are created here. The tables, views, XML schema, procedure,
                // function, index, trigger, EDM procedure and web service folder providers stay null
                // unless a derived class assigns them.
                schemaObjectProvider = new VSSchema(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP2 ");

                tablespaceObjectProvider = new VSTablespace(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP3 ");

                uniqueKeysObjectProvider = new VSUniqueKey(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP4 ");

                primaryKeysObjectProvider = new VSPrimaryKey(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP5 ");

                foreignKeysObjectProvider = new VSForeignKey(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP6 ");

                constraintsObjectProvider = new VSConstraint(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP7 ");

                privilegeTableObjectProvider = new VSPrivilegeTable(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP8 ");

                privilegeViewObjectProvider = new VSPrivilegeView(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP9 ");

                privilegeRoutineObjectProvider = new VSPrivilegeRoutine(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP10 ");

                privilegeUserObjectProvider = new PrivilegeUser(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP11 ");

                privilegeGroupObjectProvider = new PrivilegeGroup(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP12 ");

                optionObjectProvider = new VSOption(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP13 ");

                this.vsDataTypeInst = new IBM.Data.Tools.DataType.Common.VSDataType(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP14 ");

                this.msWebServiceProvider = new WebService.Common.MSWebService(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP15 ");

                this.ibmWebServiceProvider = new WebService.Common.IBMWebService(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP16 ");

                this.ibmWebServiceConsumer = new WebService.Common.IBMWebServiceConsumer(this);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP17 ");

                // The merge runs last, so a failure in any constructor above skips it.
                mergeFeaturesFromProvider(vsProvider);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Inside InitializeConnection -> STEP40 ");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches when the invariant name and server type version are equal (ordinal,
        /// case-sensitive) and the connection strings are equivalent by
        /// DbConnectionStringBuilder.EquivalentTo, which ignores key order and key case. For
        /// example, "Database=S;UID=u" matches "uid=u;database=S" when the other two fields agree.
        /// A null or empty argument throws ArgumentException, and a null dataConn throws
        /// NullReferenceException.
        /// </summary>
        public bool Equals(string connStr, string invariantName, string serverVersionStr)
        {
            bool isEqual = false;

            if ((serverVersionStr == null || serverVersionStr.Length == 0) ||
                    (invariantName == null || invariantName.Length == 0) ||
                    (connStr == null || connStr.Length == 0))
            {
                throw new ArgumentException("Equals");
            }

            isEqual = this.dataConn.InvariantName.Equals(invariantName) &&
                this.dataConn.ServerTypeVersionStr.Equals(serverVersionStr);
            if (isEqual)
            {
                DbConnectionStringBuilder srcConnStrBuilder = new DbConnectionStringBuilder();
                srcConnStrBuilder.ConnectionString = this.dataConn.ConnString;
                DbConnectionStringBuilder cmpConnStrBuilder = new DbConnectionStringBuilder();
                cmpConnStrBuilder.ConnectionString = connStr;
                isEqual = srcConnStrBuilder.EquivalentTo(cmpConnStrBuilder);
            }
            return isEqual;
        }

        /// <summary>
        /// Runs the script synchronously as a task with the given config and returns the text
        /// RunSync writes to its out parameter; the ArrayList that RunSync returns is not used.
        /// Every failure, including a null task, gives null, so null stands for both an error and
        /// no output.
        /// </summary>
        public virtual string ExecuteScript(string script, string config)
        {
            if ((script == null) || (script.Length == 0))
            {
                throw new ArgumentException("ExecuteScript");
            }
            string sqlResults = null;

            try
            {
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                TaskExecuteScript taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, config, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    taskExecScriptInst.RunSync(out sqlResults);
                }
            }
            catch { }
            return sqlResults;
        }

        /// <summary>
        /// Follows the same task path, returning RunSync's result list and putting its error text
        /// in errorMessage. Exceptions reach the caller. A null task gives a null list with
        /// errorMessage still null.
        /// </summary>
        public virtual ArrayList ExecuteScript(string script, string config, out string errorMessage)
        {
            if ((script == null) || (script.Length == 0))
            {
                throw new ArgumentException("ExecuteScript");
            }
            errorMessage = null;
            ArrayList dsResults = null;
            try
            {
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                TaskExecuteScript taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, config, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    dsResults = taskExecScriptInst.RunSync(out errorMessage);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return dsResults;

        }

        /// <summary>
        /// Like ExecuteScript(script, config) with a null config: the result text or null, with
        /// failures swallowed.
        /// </summary>
        public virtual string ExecuteScriptNative(string script)
        {
            if ((script == null) || (script.Length == 0))
            {
                throw new ArgumentException("ExecuteScript");
            }
            string sqlResults = null;

            try
            {
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                TaskExecuteScript taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, null, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    taskExecScriptInst.RunSync(out sqlResults);
                }
            }
            catch { }
            return sqlResults;
        }

        /// <summary>
        /// With any option other than NoTransaction, it begins a transaction on the live
        /// connection, opening it first when Closed, and passes the transaction to the task. The
        /// transaction is rolled back and disposed here only when no task was created, either
        /// through a null result or an exception before creation. Once the task exists, this method
        /// leaves the transaction alone, even if RunSync throws.
        /// </summary>
        public virtual ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
        {
            if ((script == null) || (script.Length == 0))
            {
                throw new ArgumentException("ExecuteScript");
            }
            ArrayList dsResults = null;
            errorMessage = null;
            DbTransaction DbTrans = null;
            TaskExecuteScript taskExecScriptInst = null;
            try
            {
                if (transactionOption != VSTransactionOption.NoTransaction)
                {
                    if (DbConnectionInst.State == ConnectionState.Closed)
                        DbConnectionInst.Open();
                    DbTrans = DbConnectionInst.BeginTransaction();
                }
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                // With NoTransaction, DbTrans stays null and the task receives no transaction.
                taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, null, DbTrans, transactionOption, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    dsResults = taskExecScriptInst.RunSync(out errorMessage);
                }
                else if (DbTrans != null)
                {
                    DbTrans.Rollback();
                    DbTrans.Dispose();
                }
            }
            catch (Exception e)
            {
                if ((DbTrans != null) && (taskExecScriptInst == null))
                {
                    // A rollback failure is ignored so that Dispose still runs and the original
                    // exception is the one rethrown.
                    try { DbTrans.Rollback(); }
                    catch { }
                    DbTrans.Dispose();
                }
                throw e;
            }
            return dsResults;
        }

        /// <summary>
        /// Same as the overload above, but the requestor is handed to the task. A null requestor
        /// throws ArgumentException, just like a null or empty script.
        /// </summary>
        public virtual ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, TaskRequestor requestor, out string errorMessage)
        {
            if ((script == null) || (script.Length == 0) || (requestor == null))
            {
                throw new ArgumentException("ExecuteScript");
            }
            ArrayList dsResults = null;
            errorMessage = null;
            DbTransaction DbTrans = null;
            TaskExecuteScript taskExecScriptInst = null;
            try
            {
                if (transactionOption != VSTransactionOption.NoTransaction)
                {
                    if (DbConnectionInst.State == ConnectionState.Closed)
                        DbConnectionInst.Open();
                    DbTrans = DbConnectionInst.BeginTransaction();
                }
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, null, DbTrans, transactionOption, requestor, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    dsResults = taskExecScriptInst.RunSync(out errorMessage);
                }
                else if (DbTrans != null)
                {
                    DbTrans.Rollback();
                    DbTrans.Dispose();
                }
            }
            catch (Exception e)
            {
                if ((DbTrans != null) && (taskExecScriptInst == null))
                {
                    try { DbTrans.Rollback(); }
                    catch { }
                    DbTrans.Dispose();
                }
                throw e;
            }
            return dsResults;
        }



        /// <summary>
        /// Starts the task with RunAsync and returns without waiting. A transaction begun here is
        /// still open when the method returns, and no result comes back from this method. The same
        /// rollback rule applies: only when no task was created.
        /// </summary>
        public virtual void ExecuteScript(string script, VSTransactionOption transactionOption, TaskRequestor requestor)
        {
            if ((script == null) || (script.Length == 0) || (requestor == null))
            {
                throw new ArgumentException("ExecuteScript");
            }

            DbTransaction DbTrans = null;
            TaskExecuteScript taskExecScriptInst = null;
            try
            {
                if (transactionOption != VSTransactionOption.NoTransaction)
                {
                    if (DbConnectionInst.State == ConnectionState.Closed)
                        DbConnectionInst.Open();
                    DbTrans = DbConnectionInst.BeginTransaction();
                }
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                taskExecScriptInst = tskServerDatAccInst.createTaskExecuteScript(script, null, DbTrans, transactionOption, requestor, Provider.Package.Common.VSServiceProvider.TaskManagerInst, this);
                if (taskExecScriptInst != null)
                {
                    taskExecScriptInst.RunAsync();
                }
                else if (DbTrans != null)
                {
                    DbTrans.Rollback();
                    DbTrans.Dispose();
                }
            }
            catch (Exception e)
            {
                if ((DbTrans != null) && (taskExecScriptInst == null))
                {
                    try { DbTrans.Rollback(); }
                    catch { }
                    DbTrans.Dispose();
                }
                throw e;
            }
        }


        /// <summary>
        /// Same as ExecuteScript(script, null): synchronous, with errors swallowed and null
        /// returned on failure.
        /// </summary>
        public virtual string ExecuteScript(string script)
        {
            return ExecuteScript(script, null);
        }

        /// <summary>
        /// In Execute mode it returns the command's ExecuteCommand result. In any other mode the
        /// command is not executed here; ValidateSQL's text is appended to SQLValidateResult and 0
        /// is returned. A null command or empty command text throws ArgumentException.
        /// </summary>
        protected internal virtual int ExecuteCommand(VSCommand vsCmd)
        {
            if ((vsCmd == null) || (vsCmd.DbCommandInst.CommandText == null) || (vsCmd.DbCommandInst.CommandText.Length == 0))
            {
                throw new ArgumentException("ExecuteCommand");
            }
            if (this.vsDbCommandInstOption == VSDbCommandInstOption.Execute)
            {
                return vsCmd.ExecuteCommand();
            }
            else
            {
                if (this.SQLValidateResult == null)
                {
                    this.SQLValidateResult = new StringBuilder();
                }
                this.SQLValidateResult.Append(vsCmd.ValidateSQL());
                return 0;
            }
        }

        /// <summary>
        /// In Execute mode it runs the reader and returns its DataSet, and exceptions reach the
        /// caller. In validation mode it still runs the reader, then appends ValidateSQL's text. On
        /// failure it appends a CRLF-separated block (a localized title, the command text, the
        /// localized failure text, the exception message and a separator line) and returns null
        /// instead of throwing.
        /// </summary>
        protected internal virtual DataSet ExecuteQuery(VSCommand vsCmd)
        {
            if ((vsCmd == null) || (vsCmd.DbCommandInst.CommandText == null) || (vsCmd.DbCommandInst.CommandText.Length == 0))
            {
                throw new ArgumentException("ExecuteQuery");
            }
            VSDataReader vsReaderInst = null;

            if (this.vsDbCommandInstOption == VSDbCommandInstOption.Execute)
            {
                vsReaderInst = vsCmd.ExecuteReader();
                return vsReaderInst.GetDataSet();
            }
            else
            {
                DataSet dsTemp = null;
                if (this.SQLValidateResult == null)
                {
                    this.SQLValidateResult = new StringBuilder();
                }
                try
                {
                    vsReaderInst = vsCmd.ExecuteReader();
                    dsTemp = vsReaderInst.GetDataSet();
                    // Appended only after the reader and DataSet succeed, so a failed query
                    // records the error block instead of ValidateSQL's text.
                    this.SQLValidateResult.Append(vsCmd.ValidateSQL());
                }
                catch (Exception ex)
                {
                    StringBuilder sqlValidateErrStr = new StringBuilder();
                    sqlValidateErrStr.Append("\r\n");
                    sqlValidateErrStr.Append(CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE") + ":\r\n" + vsCmd.DbCommandInst.CommandText + "\r\n");
                    sqlValidateErrStr.Append(CNLS.loadString("SQL_VAILDATION_FAILED"));
                    sqlValidateErrStr.Append("\r\n");
                    sqlValidateErrStr.Append(ex.Message);
                    sqlValidateErrStr.Append("\r\n\r\n");
                    sqlValidateErrStr.Append("______________________________________________________________________________\r\n");
                    this.SQLValidateResult.Append(sqlValidateErrStr);
                }
                return dsTemp;
            }
        }


        /// <summary>
        /// The config argument is not used, and the command always executes, whatever
        /// vsDbCommandInstOption says.
        /// </summary>
        protected internal virtual int ExecuteCommand(VSCommand vsCmd, string config)
        {
            if ((vsCmd == null) || (vsCmd.DbCommandInst.CommandText == null) || (vsCmd.DbCommandInst.CommandText.Length == 0))
            {
                throw new ArgumentException("ExecuteCommand");
            }
            return vsCmd.ExecuteCommand();
        }

        /// <summary>
        /// Starts a create-database task asynchronously and returns at once. A null or empty name
        /// throws, but every other failure is swallowed, and this method reports no outcome.
        /// </summary>
        public virtual void CreateDatabase(string dbName)
        {
            if ((dbName == null) || (dbName.Length == 0))
            {
                throw new ArgumentException("CreateDatabase");
            }
            try
            {
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                TaskCreateDb taskCreateDbInst = tskServerDatAccInst.createTaskCreateDb(dbName, this.VsProviderInst, Provider.Package.Common.VSServiceProvider.TaskManagerInst);
                if (taskCreateDbInst != null)
                {
                    taskCreateDbInst.RunAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as CreateDatabase, using a drop-database task.
        /// </summary>
        public virtual void DropDatabase(string dbName)
        {
            if ((dbName == null) || (dbName.Length == 0))
            {
                throw new ArgumentException("DropDatabase");
            }
            try
            {
                TaskServerDataAccess tskServerDatAccInst = new TaskServerDataAccess();
                TaskDropDb taskDropDbInst = tskServerDatAccInst.createTaskDropDb(dbName, this.VsProviderInst, Provider.Package.Common.VSServiceProvider.TaskManagerInst);
                if (taskDropDbInst != null)
                {
                    taskDropDbInst.RunAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates a text command bound to this connection, without the tracing that the overload
        /// below does.
        /// </summary>
        public VSCommand CreateCommand(string commandText)
        {
            if ((commandText == null) || (commandText.Length == 0))
            {
                throw new ArgumentException("CreateCommand");
            }
            return new VSCommand(commandText, CommandType.Text, this);
        }

        /// <summary>
        /// Traces entry, traces the error before throwing on null or empty text, and traces exit
        /// only on success.
        /// </summary>
        public VSCommand CreateCommand(string commandText, CommandType commandType)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(778);
            if ((commandText == null) || (commandText.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: CreateCommand");
                VsaiDB2Trace.FncData(778, 1, "ArgumentException: CreateCommand");
                throw new ArgumentException("CreateCommand");
            }
            VSCommand vsCmd = new VSCommand(commandText, commandType, this);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return vsCmd;
        }

        /// <summary>
        /// Delegates adapter creation to the provider. A null command throws ArgumentException, and
        /// a missing provider throws VSConnectionException. The four CreateDASet methods below make
        /// the same checks and call the provider method of the same name.
        /// </summary>
        public virtual VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDataAdapter");
            }
            if (VsProviderInst == null)
            {
                throw new VSConnectionException("VSProvider instance is null");
            }
            return VsProviderInst.CreateDataAdapter(vsSelectCommand);
        }

        public virtual VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetAllCommands");
            }
            if (VsProviderInst == null)
            {
                throw new VSConnectionException("VSProvider instance is null");
            }
            return VsProviderInst.CreateDASetAllCommands(vsSelectCommand);
        }


        public virtual VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetAllCommands");
            }
            if (VsProviderInst == null)
            {
                throw new VSConnectionException("VSProvider instance is null");
            }
            return VsProviderInst.CreateDASetInsertCommand(vsSelectCommand);
        }

        public virtual VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetAllCommands");
            }
            if (VsProviderInst == null)
            {
                throw new VSConnectionException("VSProvider instance is null");
            }
            return VsProviderInst.CreateDASetDeleteCommand(vsSelectCommand);
        }

        public virtual VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetAllCommands");
            }
            if (VsProviderInst == null)
            {
                throw new VSConnectionException("VSProvider instance is null");
            }
            return VsProviderInst.CreateDASetUpdateCommand(vsSelectCommand);
        }

        /// <summary>
        /// Calls the stored procedure named schema + "." + name without quoting, so schema "S1" and
        /// name "P1" give "S1.P1", and derives its result sets. Null or empty names throw
        /// ArgumentException, and any other failure is wrapped in VSCommandException.
        /// </summary>
        public virtual DataSet DeriveProcResultSets(string schemaName, string uniqueName)
        {
            DataSet resultSets = null;
            if ((schemaName == null) || (schemaName.Length == 0) ||
                    (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: DeriveResultSets");
                VsaiDB2Trace.FncData(777, 1, "ArgumentException: DeriveResultSets");
                throw new ArgumentException("GetDbObjectDetails");
            }
            try
            {
                VSCommand vsCmd = CreateCommand(schemaName + "." + uniqueName, CommandType.StoredProcedure);
                resultSets = vsCmd.DeriveResultSets();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(777, 2, e.Message);
                throw new VSCommandException("Could not DeriveResultSets", e);
            }
            return resultSets;
        }

        /// <summary>
        /// Rebuilds the connection string with the provider's builder, writes
        /// ConnFilterInfo.PasswordHack into the property named by PasswordProperty, and copies the
        /// new string and password into dataConn. Returns true only when all of that ran. A null
        /// builder or any exception, such as a null ConnFilterInfo or provider or a string the
        /// builder rejects, returns false. An exception after connStr is reassigned leaves the
        /// caller's string changed even though false comes back.
        /// </summary>
        internal bool FixConnectionStringHack(ref string connStr)
        {
            bool fixHack = false;
            try
            {
                DbConnectionStringBuilder builder = VsProviderInst.DbFactory.CreateConnectionStringBuilder();
                if (builder != null)
                {
                    builder.ConnectionString = connStr;
                    builder[this.VsProviderInst.PasswordProperty] = ConnFilterInfo.PasswordHack;
                    connStr = builder.ConnectionString;
                    this.dataConn.ConnString = connStr;
                    this.dataConn.Password = ConnFilterInfo.PasswordHack;
                    fixHack = true;
                }
            }
            catch { }
            return fixHack;
        }

        /// <summary>
        /// Same as the overload above, but takes the password value directly, so it does not depend
        /// on ConnFilterInfo.
        /// </summary>
        internal bool FixConnectionStringHack(string passwordHack, ref string connStr)
        {
            bool fixHack = false;
            try
            {
                DbConnectionStringBuilder builder = VsProviderInst.DbFactory.CreateConnectionStringBuilder();
                if (builder != null)
                {
                    builder.ConnectionString = connStr;
                    builder[this.VsProviderInst.PasswordProperty] = passwordHack;
                    connStr = builder.ConnectionString;
                    this.dataConn.ConnString = connStr;
                    this.dataConn.Password = passwordHack;
                    fixHack = true;
                }
            }
            catch { }
            return fixHack;
        }

        /// <summary>
        /// Stores the filter info first, because FixConnectionStringHack reads its password. It
        /// then registers in VSCache under the GUID found in the connection string, or under the
        /// whole string when there is none, which is the same rule RemoveConnection uses. With the
        /// group privilege feature on, the user privilege provider is then queried. Any exception
        /// becomes VSConnectionException, and an empty key from the cache also throws, so a
        /// returned key is never null or empty.
        /// </summary>
        public virtual string AddConnection(FilterInfo filterInfo)
        {
            if (filterInfo == null)
            {
                throw new ArgumentException("AddConnection");
            }
            string testConnGuid = null;
            try
            {
                ConnFilterInfo = filterInfo;
                VSCache.Model vsModelInst = VSCache.Model.createMaster();
                string connStr = this.DataConn.ConnString;
                if (this.FixConnectionStringHack(ref connStr))
                {
                    this.DataConn.ConnString = connStr;
                }
                // This is the string rebuilt with the password when FixConnectionStringHack
                // succeeded, and the original string otherwise.
                string connGuid = VSProviderUtil.GetConnGuidFromConnStr(connStr);
                if ((connGuid != null) && (connGuid.Length != 0))
                {
                    testConnGuid = VSCache.Model.createMaster().VSAddConnection(connGuid, this.DataConn, filterInfo);
                }
                else
                {
                    testConnGuid = VSCache.Model.createMaster().VSAddConnection(connStr, this.DataConn, filterInfo);
                }
                if (IsFeatureSupported(ProviderFeature.Privilgetype_Group))
                {
                    this.PrivilegeUserObjectProvider.GetDataReaderDbObject();
                }
            }
            catch (Exception e)
            {
                throw new VSConnectionException("Could not add connection to VSCache", e);
            }
            if (testConnGuid == null || testConnGuid.Length == 0)
            {
                throw new VSConnectionException("Could not add connection to VSCache");
            }
            return testConnGuid;
        }

        /// <summary>
        /// Gets the connection description from the cache model. A null DataConn, any exception, or
        /// a null or empty result throws VSConnectionException, so the returned XML is never empty.
        /// </summary>
        public string GetXml()
        {
            string connInfoXml = null;
            if (this.DataConn == null)
            {
                throw new VSConnectionException("DataConn is null");
            }
            try
            {
                VSCache.Model vsModelInst = VSCache.Model.createMaster();
                connInfoXml = vsModelInst.GetVSConnectionInfoString(this);
            }
            catch (Exception e)
            {
                throw new VSConnectionException("Could not get VSConnection xml", e);
            }
            if (connInfoXml == null || connInfoXml.Length == 0)
            {
                throw new VSConnectionException("Could not get VSConnection xml");
            }
            return connInfoXml;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// These object providers are read-only here. Each is null until InitializeConnection
        /// builds it, and stays null if that method fails before reaching it.
        /// </summary>
        public VSOption OptionObjectProvider
        {
            get { return optionObjectProvider; }
        }
        public VSPrivilege PrivilegeTableObjectProvider
        {
            get { return this.privilegeTableObjectProvider; }
        }

        public VSPrivilege PrivilegeViewObjectProvider
        {
            get { return this.privilegeViewObjectProvider; }
        }

        public VSPrivilege PrivilegeRoutineObjectProvider
        {
            get { return this.privilegeRoutineObjectProvider; }
        }

        public PrivilegeUser PrivilegeUserObjectProvider
        {
            get { return this.privilegeUserObjectProvider; }
        }

        public PrivilegeGroup PrivilegeGroupObjectProvider
        {
            get { return this.privilegeGroupObjectProvider; }
        }

        /// <summary>
        /// The base has no built-in type schema and returns an empty string.
        /// </summary>
        public virtual string GetBuiltInDataTypeSchema()
        {
            return "";
        }

        public VSTable TablesFolderProvider
        {
            get { return this.tablesFolderProvider; }
        }

        /// <summary>
        /// Returns the tables folder provider, the same object as TablesFolderProvider.
        /// </summary>
        public VSTable SchemasFolderProvider
        {
            get { return this.tablesFolderProvider; }
        }

        public VSView ViewsFolderProvider
        {
            get { return this.viewsFolderProvider; }
        }

        public VSXmlSchema XmlSchemaFolderProvider
        {
            get { return this.xmlSchemaFolderProvider; }
        }

        public VSProc ProceduresFolderProvider
        {
            get { return this.procFolderProvider; }
        }

        public VSProc EDMProcedureFolderProvider
        {
            get { return this.edmProcFolderProvider; }
        }

        public VSFunc FuncFolderProvider
        {
            get { return this.funcFolderProvider; }
        }

        public VSWebService WebServiceFolderProvider
        {
            get { return this.webServiceFolderProvider; }
        }

        public VSIndex IndexObjectProvider
        {
            get { return this.indexObjectProvider; }
        }

        public VSTrigger TriggerObjectProvider
        {
            get { return this.triggerObjectProvider; }
        }

        public VSUniqueKey UniqueKeysObjectProvider
        {
            get { return this.uniqueKeysObjectProvider; }
        }

        public VSPrimaryKey PrimaryKeysObjectProvider
        {
            get { return this.primaryKeysObjectProvider; }
        }

        public VSForeignKey ForeignKeysObjectProvider
        {
            get { return this.foreignKeysObjectProvider; }
        }

        public VSConstraint ConstraintsObjectProvider
        {
            get { return this.constraintsObjectProvider; }
        }

        public VSSchema SchemaObjectProvider
        {
            get { return this.schemaObjectProvider; }
        }

        public VSTablespace TablespaceObjectProvider
        {
            get { return this.tablespaceObjectProvider; }
        }

        /// <summary>
        /// Unlike the object providers, the three web service providers have setters, so callers
        /// can replace what InitializeConnection created.
        /// </summary>
        public WebService.Common.MSWebService MSWebServiceProvider
        {
            get { return msWebServiceProvider; }
            set { this.msWebServiceProvider = value; }
        }

        public WebService.Common.IBMWebService IBMWebServiceProvider
        {
            get { return this.ibmWebServiceProvider; }
            set { this.ibmWebServiceProvider = value; }
        }

        public WebService.Common.IBMWebServiceConsumer IBMWebServiceConsumer
        {
            get { return this.ibmWebServiceConsumer; }
            set { this.ibmWebServiceConsumer = value; }
        }
        #endregion

        #region Virtual - DB2 Replacement Methods

        /// <summary>
        /// The members in this region return null, empty strings, zeros or defaults here. Callers
        /// get these values unless a derived class overrides them.
        /// </summary>
        public virtual Object GetFrameworkType(Object outObj, String strTypeName)
        {
            return null;
        }

        public virtual Object GetProviderDBType(Object outObj, String strTypeName)
        {
            return null;
        }

        public virtual AdoDotNetObjectIdentifierConverter GetObjectIdentifierConvertor(Microsoft.VisualStudio.Data.DataConnection connection)
        {
            return null;
        }

        /// <summary>
        /// One row with the connection's user, database, server type and version; the platform
        /// connections give it.
        /// </summary>
        public virtual DataReader GetDataReaderDbObject()
        {
            return null;
        }

        /// <summary>
        /// The SQL type a parameter's value is cast to when it is shown as a string.
        /// </summary>
        public virtual string GetCastAsStringForType(VSParameter parm)
        {
            return null;
        }

        /// <summary>
        /// Refreshes the WLM environment a z/OS routine runs in; other servers have none.
        /// </summary>
        public virtual void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
        {
            // Sets errMessage to null, meaning no error, and does nothing else.
            errMessage = null;
        }

        /// <summary>
        /// The commands that start and end a debug session on the server and the debugger
        /// daemon's address; servers without a debugger give none.
        /// </summary>
        public virtual void InitializeDebug(int sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand, out string daemonHost, out ushort daemonPort)
        {
            // Every output is null or 0, so callers find no session commands and no daemon
            // address.
            setSessionCommand = null;
            cleanupSessionCommand = null;
            daemonHost = null;
            daemonPort = 0;
        }

        /// <summary>
        /// Exact, case-sensitive match against eight upper-case names. "newtable" or a null name
        /// falls to default and returns false.
        /// </summary>
        public virtual bool SupportsScriptType(string scriptType)
        {
            switch (scriptType)
            {
                case "NEWTABLE":
                    return true;
                case "NEWUDF":
                    return true;
                case "NEWINDEX":
                    return true;
                case "NEWPROCEDURE":
                    return true;
                case "NEWSCRIPT":
                    return true;
                case "NEWQUERY":
                    return true;
                case "NEWTRIGGER":
                    return true;
                case "NEWVIEW":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Returns an empty string for every script type, including the ones SupportsScriptType
        /// accepts.
        /// </summary>
        public virtual String GenerateScript(String scriptType)
        {
            return "";
        }

        /// <summary>
        /// Default formatting flags for any server that does not override this.
        /// </summary>
        public virtual FormatFlags GetFormatFlags()
        {
            return FormatFlags.Default;
        }

        /// <summary>
        /// Keyword list id 0 for any server that does not override this.
        /// </summary>
        public virtual int GetKeywordListID()
        {
            return 0;
        }

        /// <summary>
        /// No debugger command builder in the base.
        /// </summary>
        public virtual DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            return null;
        }

        /// <summary>
        /// Performs no check and returns at once.
        /// </summary>
        public virtual void CheckDebuggerSupport()
        {
            return;
        }

        #endregion
    }
}
