namespace IBM.Data.Tools.Provider.Common
{
  public enum ProviderFeature
  {
    /// <summary>
    /// Members have no explicit values, so each number is its position in the list; inserting or
    /// reordering shifts every later member.
    /// </summary>
    Schema,

    Trigger,

    Index,

    Discovery,

    CurrentSchema,

    Filter,

    UniqueKey,

    ForeignKey,

    PrimaryKey,

    CheckConstraint,

    XmlSchemas,

    XmlIndex,

    XmlDataType,

    Tablespaces,

    BIGINT,

    BLOB,

    LVARCHAR,

    AlterTable_BlobLength,

    AlterTable_DBClobLength,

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

    XML,
    DEBUGGER_SESSION_MGR,
    PROC_DEBUGMODE_DISABLE
  }
}
