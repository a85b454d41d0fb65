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
    CmdConsole,
    /// <summary>
    /// The semicolon after the enum body is allowed in C# and has no effect.
    /// </summary>
    CmdConsoleDesigner
  };
}
