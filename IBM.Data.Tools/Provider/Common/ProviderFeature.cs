/*
 * Gives each provider feature name its own int value by position, because no member sets one.
 * Schema is 0 and V9LobWithFileOption, the last member, is 374, so all 375 members have different
 * numbers and default(ProviderFeature) reads as Schema. The first block ends at
 * PROC_DEBUGMODE_DISABLE (79). The second block starts at ADDITIONAL_DATA_SOURCES (80) and is
 * mostly sorted by name. Each member at or after it is worth its position in that block plus 80.
 */
namespace IBM.Data.Tools.Provider.Common
{
  /// <summary>
  /// The underlying type is int, and any int can be cast to this enum, so a number such as 400 or
  /// -1 is a ProviderFeature that matches no name here.
  /// </summary>
  public enum ProviderFeature
  {
    /// <summary>
    /// Members have no explicit values, so each number is its position in the list; inserting or
    /// reordering shifts every later member.
    /// </summary>
    Schema,

    /// <summary>
    /// Trigger is 1 and Index is 2 here. The same names in ModelFeature have other numbers, so
    /// casting a value from one enum to the other does not keep its meaning.
    /// </summary>
    Trigger,

    Index,

    Discovery,

    CurrentSchema,

    Filter,

    UniqueKey,

    ForeignKey,

    PrimaryKey,

    CheckConstraint,

    /// <summary>
    /// XmlSchemas is 10 here but 7 in ModelFeature, and Tablespaces is 13 here against 8 there: the
    /// two enums number shared names on their own.
    /// </summary>
    XmlSchemas,

    XmlIndex,

    XmlDataType,

    Tablespaces,

    BIGINT,

    BLOB,

    LVARCHAR,

    AlterTable_BlobLength,

    AlterTable_DBClobLength,

    /// <summary>
    /// ForeignKey_UpdateRule sits at 19, inside the AlterTable_ run that goes from
    /// AlterTable_BlobLength at 17 to AlterTable_DropUKey at 33, so the ALTER TABLE options do not
    /// form one unbroken range of numbers.
    /// </summary>
    ForeignKey_UpdateRule,

    AlterTable_Rename,

    AlterTable_TableComment,

    AlterTable_AddColumn,

    AlterTable_DropColumn,

    AlterTable_ColumnName,

    AlterTable_ColumnComment,

    AlterTable_DataType,

    AlterTable_AllowNull,

    AlterTable_DefaultValue,

    AlterTable_Formula,

    /// <summary>
    /// AlterTable_Identity (30), IDENTITY (169) and Identity (184) are three separate members. C#
    /// names are case-sensitive, so a feature set under one of them is not found by a check against
    /// another.
    /// </summary>
    AlterTable_Identity,

    AlterTable_Label,

    AlterTable_AddUKey,

    AlterTable_DropUKey,

    Table_NodeGroup,

    Privilgetype_Group,

    Authorization,

    AuthorizationView_Alter,

    CLR_SP,

    Debug_SP,

    Execute_SP,

    /// <summary>
    /// This member and PROC_DEBUGMODE_DISABLE are distinct members with distinct numbers and are
    /// checked separately.
    /// </summary>
    SP_DebugMode_Disable_Option,

    SP_Param_LongVarchar,

    SP_Param_LongVargraphic,

    SP_Param_Datalink,

    SP_Param_RowID,

    /// <summary>
    /// AlterView_SQL is 46. It is the only view-altering member in this first block.
    /// </summary>
    AlterView_SQL,

    zNativeSP,

    Triggers_Clone,

    TriggersView_TableDesigner,

    TriggersView_ViewDesigner,

    TriggersView_ReOrder,

    CatalogSupported,

    CatalogSupportedInDml,

    CatalogIsSuffixed,

    DefaultCatalog,

    ToolsOption,

    PreRefresh,

    AdvanceIndex,

    ClusterIndexSupported,

    PctFreeSupport,

    AllowReverseScanSupported,

    ModuleSupported,

    DebugNamedVariables,

    PrivilegeType_Roles,

    Table_Comment,

    Column_Comment,

    Table_NodeGroup_Dbspace,

    /// <summary>
    /// Informix is 68. INFORMIX_SUPPORTED (174) and SUPPORTS_INFORMIX (370) are further members of
    /// their own, so each one is set and compared separately.
    /// </summary>
    Informix,

    Index_Comment,

    SP_Versions,

    /// <summary>
    /// These two are separate from DEBUGGER_SESSION_MGR at the end of the list; each one is queried
    /// on its own.
    /// </summary>
    Unified_Debugger,
    Unified_Debugger_Session_Manager,

    TIMESTAMP_WITH_TIMEZONE,

    DECFLOAT,

    BIGSERIAL_AND_BIGINT,

    BINARY,

    /// <summary>
    /// XML is 77, apart from XmlSchemas (10), XmlIndex (11) and XmlDataType (12) near the top of
    /// the list.
    /// </summary>
    XML,
    DEBUGGER_SESSION_MGR,
    /// <summary>
    /// PROC_DEBUGMODE_DISABLE closes the first block at 79. The comment line below holds no member,
    /// so ADDITIONAL_DATA_SOURCES follows at 80 with no gap.
    /// </summary>
    PROC_DEBUGMODE_DISABLE,

    // Features the provider and connection classes set and query by these names.
    ADDITIONAL_DATA_SOURCES,
    AlterColumnDataType,
    AlterColumnSyntax,
    AlterDatabase,
    AlterEnabled,
    AlterIdentity,
    AlterObjectUsingDDL,
    AuthorizationObject,
    BatchDDL,
    BatchFunction,
    Bind,
    Catalog,
    ChangeColumnSyntax,
    ClientAttr,
    ColumnDefaultClause,
    ConnectionlessTableDataEditing,
    Constraint,
    ContentBrowseRestrictions,
    CreateDatabase,
    CreateObjectUsingDDL,
    CreateSchema,
    CreateView,
    CustomizeObjectUsingDDL,
    /// <summary>
    /// DATALINK is 103 and DATALINK_TYPE is 104. Datalink (125), SUPPORT_DATALINK (294),
    /// SupportDataLink (316) and SP_Param_Datalink (44) are all separate members with their own
    /// numbers.
    /// </summary>
    DATALINK,
    DATALINK_TYPE,
    DB_COPY_TABLE_SUPPORTED,
    DDMRoutine,
    DOTNET_TYPES_DB_OTHERS,
    DataChangeExecution,
    DataChangePlanScanOptimal,
    DataInserterRequired,
    DataSnapShotKeysetDriven,
    DataTypeFromMetaData,
    DataTypeLike,
    DataViewerSQL,
    DataViewerXSR,
    Data_ChangeWellPreserved,
    Data_EBCDICInputMask,
    Data_IdentityColumn,
    Data_TruncateTable,
    DatabaseQuery_PackageDiscovery,
    DatabaseQuery_ServerDiscovery,
    DatabaseRunnerRequired,
    Database_GenerateDDL,
    Database_RequiresLookup,
    Datalink,
    DbCreateClrProceduresWithWizard,
    DebugAttach,
    DebugRoutine,
    DebuggerUnifiedCommandLineRoutineInvocation,
    Debugging,
    DeriveParameters,
    DropBehaviourCASCADE,
    DropBehaviourRESTRICT,
    DropColumn,
    DropDatabase,
    Dynamic,
    EQUIVALENT_DATATYPE_SUPPORT,
    ERD_DIAGRAM,
    EditAlterColumn,
    EquivalentDataTypeNamesSupport,
    EvaluateTableColumns,
    ExportData,
    ExtendedInvisibleFolders,
    FEATURE_APPEND_VERSION_FOR_SECONDARY_OBJECTS,
    FEATURE_BEFORE_TRIGGERS,
    FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS,
    FEATURE_CREATE_DATALINK,
    FEATURE_CREATE_LONG,
    FEATURE_CREATE_LONGVARGRAPHIC,
    FEATURE_CREATE_ROWID,
    FEATURE_N_DATA_TYPES,
    FEATURE_OBJECT_SCHEMA_INCLUDES_MODULE,
    FEATURE_SUPPORT_NAMED_VARIABLE_BREAK_POINTS,
    FEATURE_TABLE_TRIGGER_POSITION,
    FK_WITH_ON_UPDATE,
    FastDelete,
    Feature_tbl_Schema,
    Functions,
    Functions_Privileges,
    Functions_QuotedObjectNames,
    Functions_RoutineExecution,
    GENERAL_ZOS_d2d_E_10,
    GENERATEDCOLUMNS_SUPPORTED_ALWAYS,
    GenerateCaseExpressions,
    GetFolderNamesInvisible,
    Grant,
    GroupSearch,
    HostExtractions,
    IDENTITY,
    INDEXDISALLOWREVERSESCAN,
    INDEX_USERDEFINED,
    INFORMIX_4_1_VIEW_SUPPORT,
    INFORMIX_FUNCTIONS,
    INFORMIX_SUPPORTED,
    IS_CLIENT,
    IS_ROUTINE_APPLICATION_OWNER_SUPPORTED,
    IS_ROUTINE_PROC_SQL_JOB_NAMING_SUPPORTED,
    IS_ROUTINE_RUN_TIME_OPTION_SUPPORTED,
    IS_SET_CHANGE_DATABASE,
    IS_SET_DATABASE_NAME,
    IS_TYPE_MODIFICATION_SUPPORTED,
    IS_TYPE_SCHEMA_SUPPORTED,
    ISeriesRoutines,
    Identity,
    IfxDatalinkSupport,
    IfxLongVarchar,
    IfxLongVargraphic,
    IfxRowIDSupport,
    IfxSupportsNewDatatypes11_10,
    InCompleteSP,
    IncludeMaxLengthInResultSetCache,
    IndexExtendedProperties,
    InformixRoutines,
    InlineAttribute,
    Instances_CharacterSets,
    Instances_DomainInstance,
    Instances_Locales,
    InsteadOfTriggers,
    InvisibleFolders,
    KEYWORDS,
    LONGVARCHAR_TYPE,
    LONGVARGRAPHIC_TYPE,
    LONG_VARCHAR,
    LONG_VARCHAR_TOPLEVEL,
    LONG_VARGRAPHIC,
    LONG_VARGRAPHIC_TOPLEVEL,
    LongVarGraphic,
    LongVarchar,
    LongVarcharParameters,
    LongVargraphicParameters,
    MQTS,
    Materialized,
    MaxRowsSQL,
    ModifyColumnNullableOption,
    ModifyColumnType,
    ModifyProcedures,
    Module,
    NAMED_MODULE,
    NativeStoredProcedures,
    NodeGroup_NODEGROUPS,
    NotSupportSqlTypes,
    ON_UPDATE_CLAUSE,
    PKEY_CHANGEABLE_CONSTRAINTS,
    PRIMARY_UNIQUE_KEYS,
    PROCEDURE_ENABLE_DEBUG_OPTS,
    PROVIDER_FEATURE_IDS,
    Packages,
    ParseParameters,
    ParserRequired,
    Permissions,
    PopSchema,
    PrivilegeExtendedProperties,
    Privileges,
    ProcedureDebugging,
    ProceduresDATALINK,
    ProceduresLongVarChar,
    ProceduresLongVarGraphic,
    ProceduresROWID,
    ProviderFeature_ProcedureResultSetCloseStatement,
    ProviderFeature_WorkloadAttributeObject,
    ProviderFeature_WorkloadObject,
    ProviderPluginRoleObject,
    REORG_TABLE,
    ROOT_SP_VERSIONS_ENABLED,
    ROUTINES,
    ROUTINE_PARMS_JDBC_MATCH,
    ROUTINE_SPECIFIC_NAMES,
    /// <summary>
    /// ROWID is 248, ROWID_TYPE is 250 and RowID is 256. As with the datalink names, these differ
    /// only in spelling or case, but they are never equal values.
    /// </summary>
    ROWID,
    ROWIDParameters,
    ROWID_TYPE,
    RebuildTable,
    RefAttribute,
    Reorg,
    Routine_ExternalRoutes,
    Routine_IsDeterministicPropertyOptional,
    RowID,
    SCHEMAS,
    SCHEMA_SUPPORTED,
    SPMove,
    SPPARAM_ADD_RESULTSETPOINTER,
    SPPARAM_TIMESTAMPPRECISION,
    SPRequireSchema,
    SPSupportsNativeTypeOnly,
    SQL_COMPAT_NZ,
    SQL_SUPPORT_ALTER_TABLE_ADDITIONAL_PROCESSING,
    SQL_SUPPORT_TIMEZONE,
    SRF_PARAM_DATALINK_OK,
    SRF_PARAM_LONGVARCHAR_OK,
    SRF_PARAM_LONGVARGRAPHIC_OK,
    SRF_PARAM_ROWID_OK,
    ST_COMPLEX_UDF_METHODS,
    SUPPORTS_ALTERSEQUENCE,
    SUPPORTS_ALTERTABLE_XML,
    SUPPORTS_ALTERUDT,
    SUPPORTS_BIGTABLEVIEWNAME,
    SUPPORTS_CHECK,
    SUPPORTS_CREATETABLE_XML,
    SUPPORTS_DISTINCT_TYPE,
    SUPPORTS_DROP_VIEW_RESTRICTIVE,
    SUPPORTS_FUNCTIONTABLE,
    SUPPORTS_GENERATED_COLUMNS,
    SUPPORTS_GETXML_FEATURE,
    SUPPORTS_MATERIALIZEVIEW,
    SUPPORTS_NEXTVALUE_FOR,
    SUPPORTS_PREVVALUE_FOR,
    SUPPORTS_TABLEVIEW_APPEND,
    SUPPORTS_TABLE_TEMPORARY,
    SUPPORTS_TIMESTAMPTZ,
    SUPPORTS_TRIGGER_OBJECT,
    SUPPORTS_UNIQUE,
    SUPPORTS_VIEWS_DELETE,
    SUPPORTS_VIEWS_INSERT,
    SUPPORTS_VIEWS_UPDATE,
    SUPPORT_DATALINK,
    SUPPORT_LONG_VARCHAR,
    SUPPORT_LONG_VARGRAPHIC,
    SUPPORT_ROWID,
    SUPPORT_STREAM,
    SchemaSupport,
    Security_ExternalSecDB2User,
    Security_ExternalSecExternalUser,
    Security_ExternalSecurity,
    Security_OptionalSecCDDB2UserId,
    SerialDefaultValue,
    ServerFunction,
    ServerNameNeeded,
    SetCurrentSchema,
    SignatureColumn,
    SqlEditor,
    StoredProcUnifiedDebug,
    StoredProcedureSupportLenArgs,
    StoredProcedures_PackageName,
    StructuredType,
    SupportBLOB,
    SupportBinaryData,
    SupportDataLink,
    SupportNamedDefaults,
    SupportStoredProceduresFolder,
    SupportsAlterColumnDatatype,
    SupportsExtendedColumnDataType,
    SupportsIndexOperations,
    SupportsTriggerOperations,
    TABLESPACE,
    TABLE_PERMISSIONS,
    TMS,
    TRIGGERS,
    TRIGGERS_TYPE_FOR_ROW,
    TRIGGERS_TYPE_FOR_STATEMENT,
    Table,
    TableAlterColumn_COMMENT_ON,
    TableAlter_COMMENT_ON,
    TableCreate_DBSPACE,
    TableDataEditing,
    TableFunction92Syntax,
    TableFunctionSupport,
    Table_Get_Comments,
    Table_OWNER,
    Tables_IndexPriviledge,
    TriggerEnableDisable,
    UDF_Get_Comments,
    UPDATE_VIEWS,
    UseXMLAsDataType,
    UserObjectSearch,
    VALUES_FUNCTION,
    VIEWS,
    VIEWS_UPDATEABLE_VIEW,
    VIEW_BASETABLE,
    VIEW_OPERATIONS,
    VariableLengthColumns,
    View,
    View_Get_Comments,
    XISearch,
    XMLIndexExtendedProperties,
    XMLIndexes,
    XMLRelationalSchemaUsage,
    XSRDialog,
    X_ROUTINE_MODULE_NAME,
    ZOSSQLSupport,
    ZOS_BinaryDataTypes,
    ZOS_ExternalRoutes,
    ZOS_ExternalSecurity,
    ZOS_GenerateUnicode,
    ZOS_IdentityCache,
    sessionManager,
    sp_DeriveVersions,
    steproc_debug,
    /// <summary>
    /// The name order of the second block ends here at 367, with lower-case names after all
    /// upper-case ones. The members from OBJECTS_IDS_LOCALTIMEZONESELECTOR (368) on do not follow
    /// that order.
    /// </summary>
    v91LUW,
    OBJECTS_IDS_LOCALTIMEZONESELECTOR,
    PRIVILEGE_GROUP,
    SUPPORTS_INFORMIX,
    AccessPlanversion1,
    GoToRoutineProc,
    GO_TO_ROUTINE_WIZARD,
    /// <summary>
    /// This is the last member, at 374. A member added after it takes 375 and leaves every existing
    /// number unchanged.
    /// </summary>
    V9LobWithFileOption
  }
}
