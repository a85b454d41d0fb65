/*
 * Gives each component name an int value by its position, because no member sets one.
 * ServerExplorer is 0 and DATAOBJECTSERVICES is 273, so the 274 members all differ and
 * default(VSComponent) reads as ServerExplorer. The first block runs to CmdConsoleDesigner at 40.
 * The second block starts at APP at 41, is mostly sorted by name and ends with three members
 * outside that order.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  /// <summary>
  /// Used to distinguish a particular Visual Studio component from another
  /// One would typically use these enumerated values to "stamp" particular
  /// instances of a winform, hence allowing them to exist in the VS hierarchy
  /// (i.e. undeclared)...
  /// </summary>
  public enum VSComponent
  {
    /// <summary>
    /// The server explorer component
    /// </summary>
    ServerExplorer,

    /// <summary>
    /// The model extension compone
    /// </summary>
    ModelExtension,

    /// <summary>
    /// Members take implicit values in declaration order, so adding one mid-list renumbers every
    /// later component.
    /// </summary>
    ModelExtensionCommon,

    /// <summary>
    /// VSProvider is 3, and the members below it step by one for each member line, so
    /// VSProviderCommon is 4 and VSCache is 5.
    /// </summary>
    VSProvider,

    VSProviderCommon,

    VSCache,

    TaskCommon,

    DesignerCommon,

    TableDesigner,

    WebServiceDesigner,

    CommonWidgets,

    TriggersView,

    ScriptView,

    SPDesigner,

    DataViewDesigner,

    ViewDesigner,

    IndexDesigner,

    ScriptViewDesigner,

    SEIntegrationCommon,


    /// <summary>
    /// The blank line above holds no member, so Debugger is one past SEIntegrationCommon.
    /// </summary>
    Debugger,

    /// <summary>
    /// DB2VSProvider is 20, one past Debugger. The run from here to FunctionDesigner covers 20 to
    /// 37.
    /// </summary>
    DB2VSProvider,

    OleDbVSProvider,

    iSeriesComponent,

    zSeriesComponent,

    LUWComponent,

    AuthorizationView,

    Misc,

    SpResultsetDefView,

    SpRunOptions,

    SpResultsetDefWidget,

    XmlSchema,

    XmlSchemaComponent,

    XmlDataView,

    XmlIndexView,

    XmlSampleGen,

    OLEDBTblFunctionDesigner,

    WSFunctionDesigner,

    FunctionDesigner,
    DataWebSvceDesigner,
    /// <summary>
    /// CmdConsole is 39 and CmdConsoleDesigner is 40; these two are the last members of the first
    /// block.
    /// </summary>
    CmdConsole,
    /// <summary>
    /// The semicolon after the enum body is allowed in C# and has no effect.
    /// </summary>
    CmdConsoleDesigner,

    // Components the callers trace under these names.
    APP,
    /// <summary>
    /// APP on the line above is 41, and each later member adds one, so ASI is 42 and Auxiliary_2 is
    /// 43.
    /// </summary>
    ASI,
    Auxiliary_2,
    /// <summary>
    /// BRAVOZA is 44 and BravoZa is 45. They differ only in case, but they are separate members,
    /// like VSProvider (3) and VSPROVIDER (245).
    /// </summary>
    BRAVOZA,
    BravoZa,
    BravoZaInsideDebug,
    BravoZaPrivilege,
    CODEGEN,
    COMPONENT_PROVIDER,
    COMPONENT_PROVIDER_LUW,
    COMPONENT_VCUI,
    CONNECTION,
    CONSOLE,
    CORE,
    CREATEDDL,
    CTRACE_COMMON_BASE,
    CTRACE_PRIVILEGE,
    Common,
    Common_Algorithm,
    Component08,
    Component5,
    DATA,
    DATAVIEWER,
    DB,
    /// <summary>
    /// DB2 is 65 and Db2 is 101. Likewise DDLGEN (88) and DdlGen (103), and DESIGNER (90) and
    /// Designer (105), are pairs with different values.
    /// </summary>
    DB2,
    DB2DESIGNERS,
    DB2Function,
    DB2PACKAGE,
    DB2PLUG_PROVIDER_DB_PRIVILEGEUSER,
    DB2PLUG_PROVIDER_VSCONNECTION,
    DB2PROVIDER,
    DB2ProviderPrivilege,
    DB2ProviderTableDetailedColumns,
    DB2ProviderTrigger,
    DB2TablePrivilege,
    DB2VCMUI_T_ProceduresFolderProvider,
    DB2VCMUI_T_ResultSetDefWidgetGUI,
    DB2_GEN_DLF,
    DB2_GEN_DLG,
    DB2_GEN_UDF,
    DB2_METADATA_MASSAGER,
    DB2_i,
    DBObject,
    DBPROVIDERDATA,
    DC_OLEDB,
    DC_Script,
    DDL,
    DDLGEN,
    DERIVED,
    DESIGNER,
    DESIGNERS,
    DESIGNER_TABLE,
    DESIGN_AUTHORIZATION_VIEW,
    DMDDesignerModel,
    DORO,
    DQP,
    DSPACE,
    DataView,
    DataViewConnSwitch,
    DataViewNodeSwitch,
    Db2,
    DbVSProvider,
    DdlGen,
    DdlRetr,
    Designer,
    FKEY,
    FUNC,
    FUNCTION,
    /// <summary>
    /// FUNCTIONDesiger (109) and FUNCTIONDesigner (110) are two members with adjacent values, and a
    /// check for one never matches the other.
    /// </summary>
    FUNCTIONDesiger,
    FUNCTIONDesigner,
    GUARDPIL,
    GUI,
    GUIDesigners,
    GetDDL,
    IBMCOMPONENTFUNCTION,
    IBMCONNECTION,
    IBMDB2LUW,
    IBMDB2Provider,
    IBMMUI,
    IBMOBJECT,
    IBM_DB2_PROVIDER,
    IBM_OBJECTS,
    IDE,
    IDT_VSTRACE_DB2_Other,
    II_MD_BOUND_WIDGETS,
    IfxFunction,
    IfxRoutine,
    /// <summary>
    /// Index is 128 in this enum and 2 in ProviderFeature; a shared name does not give a shared
    /// number across enums.
    /// </summary>
    Index,
    InformixProvider,
    LUW,
    LUWProvider,
    MAIN,
    MANAGEMENT,
    METADATA,
    MODEL,
    MODEL_UI_MVW,
    MSG,
    MsgSaver,
    NATIVE_SQL_INTERFACE,
    OBJECTEXPLORER,
    OBJ_FUNCTION,
    OBJ_STOREDPROCEDURE,
    OLEDB,
    OLEDBProvider,
    OLEDB_DESIGNER,
    ObjectsTable,
    ObjectsTableDetails,
    P7CORE,
    P7IMODEL,
    P7OBJECTS,
    PCore,
    PDB2Privilege,
    PDB2Procedure,
    PRIVILEGE,
    PRIVILEGE_P2,
    PRIVS_MGR,
    PROC,
    PROCEDURE,
    PROC_RESULTSET,
    PROJECTS,
    PROP,
    PROVIDER,
    PROVIDERBASE,
    PROVIDER_DB2,
    PROVIDER_DB2UDBINFORMIX,
    PROVIDER_IFX,
    PROVIDER_PRIVILEGE,
    PROVIDER_TRIGGER,
    Privilege,
    Privileges,
    ProcDB2,
    ProcDB2VC_UTIL,
    Procedure,
    Provider,
    ProviderCore,
    ProviderDB2,
    ProviderFramework,
    ProviderGeneric,
    ProviderLUW,
    ProviderMisc,
    ProviderObjects,
    ProviderParameter,
    ProviderPrivilege,
    ProviderProcedure,
    ProviderTable,
    ProviderView,
    ProviderZDB2,
    ProviderZSeries,
    Providers,
    PrvTable,
    QT,
    RoutinesComponent,
    SC_UI_WIDGET,
    SERVER_EXPLORER,
    SP,
    SPPROP_CONTROLS,
    SPPROP_LIB,
    SQLASSIST,
    SQLViewDesigner,
    SQLViewDesignerTaskListener,
    SQLViewManager,
    SSD,
    Server,
    TABLE,
    TP_DB2_LUW_SOURCE,
    TP_DB2_ZOS_DETAILS,
    TRIGGER_P2,
    UDB,
    UDF,
    UDFPROP_LIB,
    UI,
    UIProvider,
    UIWidgets,
    UI_TABLE_VIEW,
    UNIQUEKEY_P2,
    UPGRADEWIZARD,
    V2DBPROVIDER,
    VIEW,
    VIEW_PRIVILEGE,
    VSA_DB2_PROVIDER,
    VSA_IFX_PROVIDER_OBJECT,
    VSCCParams,
    VSCCTable,
    VSCOMPONENT_ALTERDIALOG_PROVIDER,
    VSCOMPONENT_COLLECTQUERYDEF_ALTERDIALOG,
    VSCOMP_PRIVILEGE,
    VSCOMP_PROVIDER,
    VSCOMP_SP_PARAMWIDGET,
    VSCOMP_TRWIDGET,
    VSCONNECTIONLUWV105,
    VSCONNECTIONLUWV106,
    VSCONNECTIONLUWV8,
    VSCONNECTIONLUWV9,
    VSCONNECTIONLUWV97,
    VSC_DC_ARTIFACT_COMPONENT,
    VSC_DC_VISUAL_COMPONENT,
    VSCatalog_DM,
    VSDB2,
    VSDBPROVIDER,
    VSEVENT,
    VSGUIWidget,
    VSGeneral,
    VSIBMTL,
    VSISERIES,
    /// <summary>
    /// VSPROVIDER is 245, next to VSPROVIDERDB2 (246) and VSPROVIDERDB2CTL (247). VSDBPROVIDER is
    /// 239 and DbVSProvider is 102.
    /// </summary>
    VSPROVIDER,
    VSPROVIDERDB2,
    VSPROVIDERDB2CTL,
    VSPROVIDER_CONNECTION,
    VSPROVIDER_CONNECTION_D,
    VSPrimaryKey,
    VSProviderDb2iSQL,
    VSROUTINES,
    VSTRACE_ID_LAYER_PROVIDER,
    VSWRAPPER_0Lvl,
    VSWRAPPER_2Lvl,
    VS_PACKAGE,
    V_DELIVERED_ROUTINES,
    V_ROUTINES,
    V_SCRIPTING,
    ViewSource,
    Visual_Intereaction,
    WORKSET,
    WSDEPLOY,
    WSUI,
    Widget,
    Widgets,
    XMLMapping,
    XmlModel,
    db2ProviderBase,
    vsServicesAddIn,
    /// <summary>
    /// BL, BravoZaComponent and DATAOBJECTSERVICES are out of name order and close the list at 271
    /// to 273. A member added after them takes 274 and leaves every existing value as it is.
    /// </summary>
    BL,
    BravoZaComponent,
    DATAOBJECTSERVICES
  };
}
