/*
 * Puts the model's object kinds, its command ids and the feature names the extensions use into one
 * enum, so a single ModelFeature value can stand for any of them. Most command ids are built from
 * bits: bits 8 to 11 pick a group (cmdIBMNewTable 512, cmdIBMNewView 768, cmdIBMNewProc 1024,
 * cmdIBMNewDB2WS 1280, cmdIBMNewFunc 1536, cmdIBMRegisterXSR 1792, cmdIBMCreateDb 2048). Lower
 * values then pick the verb, mostly in steps of 16, with small offsets such as +1, +2 or +5 for
 * variants. Most members are defined from another one, so changing one value moves every member
 * derived from it.
 */
using System;
using System.Reflection;

namespace IBM.Data.Tools.ModelExtension.Common
{
  [Obfuscation(Feature = "renaming", Exclude=true, ApplyToMembers=true)]
  public enum ModelFeature
  {
    /// <summary>
    /// Object kinds are numbered by their order here, from 0 up to WebService at 13. Inserting a
    /// member shifts every later kind and all the feature names that follow WebService.
    /// </summary>
    None = 0,
    Tables,
    Views,
    Procedures,
    Functions,
    Connection,
    Versions,
    XmlSchemas,
    Tablespaces,
    Schema,
    Schemas,
    Priviledge_User,
    Priviledge_Group,
    WebService,

    /// <summary>
    /// Bit 8 alone gives 256, the lowest command id in the enum.
    /// </summary>
    cmdIBMzOSOptions = 0x1 << 8,
    cmdIBMCreateDb = 0x1 << 11,
    /// <summary>
    /// 2048 + 256 = 2304. cmdIBMDebugOptions, cmdIBMNewXQuery and cmdIBMCmdConsole further down
    /// step on from this by 16, to 2320, 2336 and 2352.
    /// </summary>
    cmdIBMDropDb = cmdIBMCreateDb + (0x1 << 8),

    cmdIBMNewTable = 0x1 << 9,
    /// <summary>
    /// Table verbs step by 16 from 512: show data is 528, new trigger 544, delete 560, open
    /// definition 576 and clone 592.
    /// </summary>
    cmdIBMTableShowData = cmdIBMNewTable + (0x1 << 4),
    cmdIBMTableNewTrigger = cmdIBMTableShowData + (0x1 << 4),
    /// <summary>
    /// 544 + 5 = 549. The next line then adds 11, which puts cmdIBMTableDelete back on the 16 step
    /// at 560.
    /// </summary>
    cmdIBMTableNewIdx = cmdIBMTableNewTrigger + 5,
    cmdIBMTableDelete = cmdIBMTableNewIdx + 11,
    cmdIBMTableOpenDefn = cmdIBMTableDelete + (0x1 << 4),
    cmdIBMTableClone = cmdIBMTableOpenDefn + (0x1 << 4),
    /// <summary>
    /// 528 + 2 = 530, a variant inside the show data slot rather than a new step of 16.
    /// </summary>
    cmdIBMTableShowScript = cmdIBMTableShowData + 2,

    /// <summary>
    /// Bits 8 and 9 give 768. The view verbs use the same offsets as the table ones: 784, 800, 816,
    /// 832 and 848, with the script at 786.
    /// </summary>
    cmdIBMNewView = (0x1 << 8) + (0x1 << 9),
    cmdIBMShowViewData = cmdIBMNewView + (0x1 << 4),
    cmdIBMViewNewTrigger = cmdIBMShowViewData + (0x1 << 4),
    cmdIBMViewDelete = cmdIBMViewNewTrigger + (0x1 << 4),
    cmdIBMViewOpenDefn = cmdIBMViewDelete + (0x1 << 4),
    cmdIBMViewClone = cmdIBMViewOpenDefn + (0x1 << 4),
    cmdIBMShowViewScript = cmdIBMShowViewData + 2,

    /// <summary>
    /// Bit 10 gives 1024. Procedure verbs are not all 16 apart: show data is 1040, script 1042,
    /// delete 1072, open definition 1088 and start debug 1104.
    /// </summary>
    cmdIBMNewProc = 0x1 << 10,
    cmdIBMNewProcCLRWiz = cmdIBMNewProc + 7,
    cmdIBMShowProcData = cmdIBMNewProc + (0x1 << 4),
    cmdIBMShowProcScript = cmdIBMShowProcData + (0x1 << 1),
    cmdIBMProcDelete = cmdIBMShowProcData + (0x1 << 5),
    cmdIBMProcOpenDefn = cmdIBMProcDelete + (0x1 << 4),
    cmdIBMProcStartDebug = cmdIBMProcOpenDefn + (0x1 << 4),
    cmdIBMNativeProcEnableDebugging = cmdIBMProcStartDebug + 1,
    cmdIBMNativeProcDisableDebugging = cmdIBMNativeProcEnableDebugging + 1,
    /// <summary>
    /// 1106 + 14 = 1120. cmdIBMProcClone below is 1120 + 16 = 1136.
    /// </summary>
    cmdIBMOpenRSDefn = cmdIBMNativeProcDisableDebugging + 14,
    /// <summary>
    /// 1120 + 54 = 1174. cmdIBMProcNewXaml further down sits one above it at 1175.
    /// </summary>
    cmdIBMNativeProcAddVersion = cmdIBMOpenRSDefn + 54,
    cmdIBMProcClone = cmdIBMOpenRSDefn + (0x1 << 4),

    /// <summary>
    /// Bits 10, 8, 6, 5 and 4 sum to 1392. The version verbs below add 2 to 24 to it, from
    /// cmdIBMProcVerOpenDef at 1394 to cmdIBMProcVerDefinePackages at 1416.
    /// </summary>
    cmdIBMProcVerActivateVersion = (0x1 << 10) + (0x1 << 8) + (0x1 << 6) + (0x1 << 5) + (0x1 << 4),
    cmdIBMProcVerOpenDef = cmdIBMProcVerActivateVersion + (0x1 << 1),
    cmdIBMProcVerShowScript = cmdIBMProcVerActivateVersion + (0x1 << 2),
    cmdIBMProcVerRun = cmdIBMProcVerActivateVersion + (0x1 << 2) + (0x1 << 1),
    cmdIBMProcVerStepInto = cmdIBMProcVerActivateVersion + (0x1 << 3),
    cmdIBMProcVerEnableDebugging = cmdIBMProcVerActivateVersion + (0x1 << 4),
    cmdIBMProcVerDisableDebugging = cmdIBMProcVerActivateVersion + (0x1 << 4) + (0x1 << 1),
    cmdIBMProcVerDelete = cmdIBMProcVerActivateVersion + (0x1 << 4) + (0x1 << 2),
    cmdIBMProcVerDeploy = cmdIBMProcVerActivateVersion + (0x1 << 4) + (0x1 << 2) + (0x1 << 1),
    cmdIBMProcVerDefinePackages = cmdIBMProcVerActivateVersion + (0x1 << 4) + (0x1 << 3),

    /// <summary>
    /// Bits 9 and 10 give 1536. Function verbs start with the procedure offsets (show data +16,
    /// script +18, delete +48, open definition +64), then clone, cmdIBMFuncMSWS and cmdIBMFuncIBMWS
    /// follow at 1616, 1632 and 1648.
    /// </summary>
    cmdIBMNewFunc = (0x1 << 9) + (0x1 << 10),
    /// <summary>
    /// 1536 + 2 + 4 = 1542. cmdIBMNewWSFunc on the next line is one higher, at 1543.
    /// </summary>
    cmdIBMNewOLEDBTableFunc = cmdIBMNewFunc + (0x1 << 1) + (0x1 << 2),
    cmdIBMNewWSFunc = cmdIBMNewFunc + (0x1 << 1) + (0x1 << 2) + (0x1 << 0),
    cmdIBMShowFuncData = cmdIBMNewFunc + (0x1 << 4),
    cmdIBMShowFuncScript = cmdIBMShowFuncData + (0x1 << 1),
    cmdIBMFuncDelete = cmdIBMShowFuncData + (0x1 << 5),
    cmdIBMFuncOpenDefn = cmdIBMFuncDelete + (0x1 << 4),
    cmdIBMFuncClone = cmdIBMFuncOpenDefn + (0x1 << 4),
    cmdIBMFuncMSWS = cmdIBMFuncClone + (0x1 << 4),
    cmdIBMFuncIBMWS = cmdIBMFuncMSWS + (0x1 << 4),

    /// <summary>
    /// Bits 8 and 10 give 1280, and cmdIBMNewCLRWS is 1296. The next two lines repeat the (1
    /// &lt;&lt; 4) term, so cmdIBMDeleteAll is 1312 and cmdIBMRunIBMWS is 1328. Each later verb is
    /// 16 higher, up to cmdIBMDeleteIBMWS at 1376.
    /// </summary>
    cmdIBMNewDB2WS = (0x1 << 8) + (0x1 << 10),
    cmdIBMNewCLRWS = (0x1 << 8) + (0x1 << 10) + (0x1 << 4),
    cmdIBMDeleteAll = (0x1 << 8) + (0x1 << 10) + (0x1 << 4) + (0x1 << 4),
    cmdIBMRunIBMWS = (0x1 << 8) + (0x1 << 10) + (0x1 << 4) + (0x1 << 4) + (0x1 << 4),
    cmdIBMRedeployIBMWS = cmdIBMRunIBMWS + (0x1 << 4),
    cmdIBMRenameIBMWS = cmdIBMRedeployIBMWS + (0x1 << 4),
    cmdIBMDeleteIBMWS = cmdIBMRenameIBMWS + (0x1 << 4),

    /// <summary>
    /// Bits 8, 9 and 10 give 1792. Unregister, open definition and view schema follow at 1808, 1824
    /// and 1840.
    /// </summary>
    cmdIBMRegisterXSR = (0x1 << 8) + (0x1 << 9) + (0x1 << 10),
    cmdIBMUnRegisterXSR = cmdIBMRegisterXSR + (0x1 << 4),
    cmdIBMOpenXSRDefn = cmdIBMUnRegisterXSR + (0x1 << 4),
    cmdIBMViewXMLSchema = cmdIBMOpenXSRDefn + (0x1 << 4),
    /// <summary>
    /// 1840 + 4 + 1 = 1845.
    /// </summary>
    cmdIBMGenSample = cmdIBMViewXMLSchema + (0x1 << 2) + (0x1 << 0),
    /// <summary>
    /// Addition binds tighter than the shift, so this is (1845 + 1) &lt;&lt; 0 = 1846. A shift of 0
    /// leaves the sum unchanged, but a nonzero shift here would scale the whole sum.
    /// </summary>
    cmdIBMCompareXMLSchemas = cmdIBMGenSample + 0x1 << 0,
    cmdIBMGenerateWebMethod = cmdIBMCompareXMLSchemas + 0x1 << 0,
    /// <summary>
    /// 1847 + 8 + 1 = 1856. This is the base for cmdIBMCompareXSR (1872) and the two dummy ids
    /// below it (1888, 1904).
    /// </summary>
    cmdIBMXSRClone = cmdIBMGenerateWebMethod + (0x1 << 3) + (0x1 << 0),

    /// <summary>
    /// Debug Options
    /// </summary>
    cmdIBMDebugOptions = cmdIBMDropDb + (0x1 << 4),

    /// <summary>
    /// XQuery
    /// </summary>
    cmdIBMNewXQuery = cmdIBMDebugOptions + (0x1 << 4),

    /// <summary>
    /// Command Console
    /// </summary>
    cmdIBMCmdConsole = cmdIBMNewXQuery + (0x1 << 4),

    /// <summary>
    ///  XMLSchema component verbs
    /// </summary>
    cmdIBMCompareXSRs = cmdIBMRegisterXSR + 0x1 << 0,
    /// <summary>
    /// By the same precedence rule, cmdIBMCompareXSRs is 1793. These then run 1794 and 1795, and
    /// cmdGenerateXMLHelperCode is 1796.
    /// </summary>
    cmdIBMDummyXSRs1 = cmdIBMCompareXSRs + 0x1 << 0,
    cmdIBMDummyXSRs2 = cmdIBMDummyXSRs1 + 0x1 << 0,
    cmdGenerateXMLHelperCode = cmdIBMDummyXSRs2 + (0x1 << 0),
    cmdIBMCompareXSR = cmdIBMXSRClone + (0x1 << 4),
    cmdIBMDummyXSR1 = cmdIBMCompareXSR + (0x1 << 4),
    cmdIBMDummyXSR2 = cmdIBMDummyXSR1 + (0x1 << 4),
    
    /// <summary>
    /// 512 + 5 = 517, between new table and show data. The view and procedure wizard ids use the
    /// same +5, giving 773 and 1029.
    /// </summary>
    cmdIBMNewTableWiz = cmdIBMNewTable + 5,
    /// <summary>
    /// 512 + 128 = 640. cmdIBMViewNewXaml below is 768 + 128 = 896.
    /// </summary>
    cmdIBMTableNewXaml = cmdIBMNewTable + (0x1 << 7),

    cmdIBMNewViewWiz = cmdIBMNewView + 5,
    cmdIBMViewNewXaml = cmdIBMNewView + (0x1 << 7),

    cmdIBMNewProcWiz = cmdIBMNewProc + 5,
    /// <summary>
    /// Built from cmdIBMNativeProcAddVersion rather than from the group base: 1174 + 1 = 1175.
    /// </summary>
    cmdIBMProcNewXaml = cmdIBMNativeProcAddVersion + (0x1 << 0),

    #region cmdidIBMTableMSWS
    /// <summary>
    /// 512 + 64 + 32 = 608, with the DWS and IBMWS variants at 609 and 624. The view group repeats
    /// this pattern at 864, 865 and 880.
    /// </summary>
    cmdIBMTableMSWS = cmdIBMNewTable + (0x1 << 6) + (0x1 << 5),
    cmdIBMTableDWS = cmdIBMTableMSWS + (0x1 << 0),
    cmdIBMTableIBMWS = cmdIBMTableMSWS + (0x1 << 4),
    #endregion

    #region cmdidIBMViewMSWS
    cmdIBMViewMSWS = cmdIBMNewView + (0x1 << 6) + (0x1 << 5),
    cmdIBMViewDWS = cmdIBMViewMSWS + (0x1 << 0),
    cmdIBMViewIBMWS = cmdIBMViewMSWS + (0x1 << 4),
    #endregion

    #region cmdidIBMProcMSWS
    /// <summary>
    /// 1024 + 128 = 1152. The entries below follow at 1153, 1168, 1169 and 1170.
    /// </summary>
    cmdIBMProcMSWS = cmdIBMNewProc + (0x1 << 7),
    cmdIBMProcDWS = cmdIBMProcMSWS + (0x1 << 0),
    cmdIBMProcIBMWS = cmdIBMProcMSWS + (0x1 << 4),
    cmdIBMNativeProcDeploy = cmdIBMProcMSWS + (0x1 << 4) + (0x1 << 0),
    cmdIBMNativeProcDefinePackages = cmdIBMProcMSWS + (0x1 << 4) + (0x1 << 1),
    /// <summary>
    /// 1168 + 4 + 1 = 1173.
    /// </summary>
    cmdIBMProcDebugU = cmdIBMProcIBMWS + (0x1 << 2) + (0x1 << 0),
    #endregion

    /// <summary>
    /// 1536 + 1 + 4 = 1541, one below cmdIBMNewOLEDBTableFunc at 1542.
    /// </summary>
    cmdIBMNewFuncWiz = cmdIBMNewFunc + (0x1 << 0) + (0x1 << 2),

    /// <summary>
    /// 1632 + 1 = 1633.
    /// </summary>
    cmdIBMFuncDWS = cmdIBMFuncMSWS + (0x1 << 0),

    /// <summary>
    /// 1312 + 4 + 1 = 1317. So cmdIBMEnableDb and cmdIBMCreateDeployDWS (1318) sit in the 1280
    /// group's range, not with cmdIBMCreateDb at 2048.
    /// </summary>
    cmdIBMEnableDb = cmdIBMDeleteAll + (0x1 << 2) + (0x1 << 0),
    cmdIBMCreateDeployDWS = cmdIBMEnableDb + (0x1 << 0),
    /// <summary>
    /// 1376 + 1 = 1377.
    /// </summary>
    cmdIBMWSOpenDefn = cmdIBMDeleteIBMWS + (0x1 << 0),

    // Feature names the extensions set and query; numbered after the object kinds, below the commands.
    CanAddDWSWebService = WebService + 1,
    /// <summary>
    /// Each feature name is the previous one plus one, from 15 here to 111 at xmlm_dopenxsr. Up to
    /// 144 more names can be added before they reach 256, cmdIBMzOSOptions.
    /// </summary>
    CanAddRETWebMethod,
    CanGenerateDWSCode,
    CanGenerateWSCode,
    CloneView,
    CompareXSRs,
    Constraint,
    DEP_PROCVER_ACTIVATE,
    DEP_PROCVER_DEFINEPKGS,
    DEP_PROCVER_DELETE,
    DEP_PROCVER_DEPLOY,
    DEP_PROCVER_DISABLE_DBG,
    DEP_PROCVER_ENABLE_DBG,
    DEP_PROCVER_OPENDEF,
    DEP_PROCVER_RUN,
    DEP_PROCVER_SHOWSCR,
    DEP_PROCVER_STEP_INTO,
    DataType,
    DbBuildStoredProcedure,
    DbCreateProceduresWithWizard,
    DbRoutineCLRSupport,
    DbRoutineJavaSupport,
    ExplicitParameterStyle,
    FeatureCreateDeployDWS,
    FeatureNewCLRWS,
    FeatureNewDB2WS,
    FeatureNewView,
    FeatureNewViewWiz,
    ForeignKey,
    ForeignKeyColumn,
    ForeignKeyReference,
    Function,
    Function_DWS,
    Function_Data,
    Function_Delete,
    Function_IBMWS,
    Function_MSWS,
    Function_Make_A_Copy,
    Function_Open_Defn,
    Function_Open_SQLBody_In_Editor,
    Function_Quick_Open_Canvas,
    Function_Script,
    Index,
    MultiResultSetProcedures,
    NEW_TABLE,
    NEW_TABLE_WITH_WIZARD,
    NewOLEDBTableFunc,
    NewView,
    NewWebServiceFunc,
    NewWebServiceWizardFunc,
    NewWizWebServiceFunc,
    OpenViewDefinition,
    PKColumn,
    PKReference,
    ParametersWithoutParens,
    PersistSecurityInfoDefaultToFalse,
    PrimaryKey,
    ProcedureInvocationSyntax,
    ProcedureResultSets,
    ProcedureReturnValue,
    QUERYMANAGEMENT_CREATEDB,
    QUERYMANAGEMENT_DROPDB,
    QUERYMANAGEMENT_NEW_XQUERY,
    RegisterXSR,
    ShowViewData,
    StoredProcedure,
    StronglyTypedAccessorModelCodeForSQLProcedures,
    TableAddAsDStudioWebService,
    TableAddAsIBMWebService,
    TableAddAsMSWebService,
    TableColumn,
    TableDDLStudioWebService,
    TableDeleteTable,
    TableNewIndex,
    TableNewTrigger,
    TableNewXaML,
    TableOpenDefinition,
    TableShowData,
    TableShowScript,
    Trigger,
    Type2Refresh,
    UnRegisterXSR,
    UniqueKey,
    UniqueKeyColumn,
    UniqueKeyReference,
    View,
    ViewDelete,
    ViewGenerateToScript,
    ViewIBMWS,
    ViewMSWS,
    ViewNewXaml,
    xmlm_dcharsetencode_common,
    xmlm_dclone,
    xmlm_dcompare,
    xmlm_ddecompmsws,
    xmlm_ddrop,
    xmlm_dgensample,
    xmlm_dopenxsr
  }
}
