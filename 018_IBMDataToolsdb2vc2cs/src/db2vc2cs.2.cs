namespace IBM.Data.Tools.db2vc2cs;

using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using EnvDTE;
using System.Xml;

[ProgId("IBM.db2vc2cs.GeneralWizHelper.2")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("5dadf715-f2ef-4ac5-9e2f-1616e02a279a")]
public class GeneralWizHelper : IGeneralWizHelper
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;

  public GeneralWizHelper()
  {
    TraceScope trace = new TraceScope(global::Module.DecodeString("", 12), component, 1, moduleName, 10);
    trace.Exit(10, 0);
  }

  public void RunNewTableScriptWizard(string context, out string script, out string definition, out int returnCode)
  {
    TraceScope trace = new TraceScope(global::Module.DecodeString("", 0), component, 1, moduleName, 20);
    script = "";
    definition = "";
    returnCode = 1;
    IScriptWizard wizard = new IBM.Data.Tools.db2vwiz.ctable.gui.CreateTableWizard(context);
    if (wizard.ShowWizard() != DialogResult.Cancel)
    {
      script = wizard.GetScript();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(20, 0);
  }

  public void RunNewViewScriptWizard(string context, out string script, out string definition, out int returnCode)
  {
    TraceScope trace = new TraceScope(global::Module.DecodeString("", 1), component, 1, moduleName, 30);
    script = "";
    definition = "";
    returnCode = 1;
    IScriptWizard wizard = new IBM.Data.Tools.db2vwiz.view.gui.CreateViewWizard(context);
    if (wizard.ShowWizard() != DialogResult.Cancel)
    {
      script = wizard.GetScript();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(30, 0);
  }

  public void RunNewTriggerScriptWizard(string context, out string script, out string definition, out int returnCode)
  {
    TraceScope trace = new TraceScope(global::Module.DecodeString("", 5), component, 1, moduleName, 40);
    script = "";
    definition = "";
    returnCode = 1;
    IScriptWizard wizard = new IBM.Data.Tools.db2vwiz.trigger.gui.CreateTriggerWizard(context);
    if (wizard.ShowWizard() != DialogResult.Cancel)
    {
      script = wizard.GetScript();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(40, 0);
  }

  public void RunNewIndexScriptWizard(string context, out string script, out string definition, out int returnCode)
  {
    TraceScope trace = new TraceScope(global::Module.DecodeString("", 12), component, 1, moduleName, 50);
    script = "";
    definition = "";
    returnCode = 1;
    IScriptWizard wizard = new IBM.Data.Tools.db2vwiz.cindx.gui.CreateIndexWizard(context);
    if (wizard.ShowWizard() != DialogResult.Cancel)
    {
      script = wizard.GetScript();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(50, 0);
  }

  static GeneralWizHelper()
  {
    moduleName = global::Module.DecodeString("", 18);
    component = TraceLogger.ComponentId.VSAddIn;
  }
}

[Guid("e1ca723e-42c1-4c35-bc72-3e969ccb6c0b")]
[ClassInterface(ClassInterfaceType.None)]
public class ServerCatalogAccessor : IServerCatalogAccessor
{
  [return: MarshalAs(UnmanagedType.Interface)]
  public ICatalog getCatalogInstance() => ServerCatalogHelper.GetInstance();
}

[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[Guid("77d222a3-2552-496e-bdab-f80588a8d19d")]
public class NewScriptWizard : IDTWizard
{
  void IDTWizard.Execute(
    object Application,
    int hwndOwner,
    ref object[] ContextParams,
    ref object[] CustomParams,
    ref wizardResult retval)
  {
    DTE dte = Application as DTE;
    string itemDirectory = (string) null;
    string itemName = (string) null;
    string str1 = (string) null;
    if (ContextParams == null || ContextParams.Length < 7)
      throw new ArgumentException(global::Module.DecodeString("", 3));
    itemDirectory = ContextParams[3] as string;
    itemName = ContextParams[4] as string;
    str1 = ContextParams[6] as string;
    string str2 = string.Empty;
    if (CustomParams == null)
      throw new ArgumentException(global::Module.DecodeString("", 3));
    foreach (object obj5 in CustomParams)
    {
      string str3 = (string) obj5;
      string[] strArray = str3.Split(new char[1]
      {
        '='
      }, 2);
      string str4 = strArray.Length > 0 ? strArray[0] : "";
      string str5 = strArray.Length <= 1 ? "" : strArray[1];
      if (global::Module.DecodeString("", 3).Equals(str4))
      {
        str2 = str5;
        break;
      }
    }
    string str7 = Path.Combine(itemDirectory, itemName);
    string str6 = (string) null;
    if (str1 != null && str1.Length > 0)
    {
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.XmlResolver = null;
      xmlDocument.LoadXml(str1);
      XmlNode selectSingleNode = xmlDocument.SelectSingleNode(global::Module.DecodeString("", 3));
      if (selectSingleNode == null)
        throw new ArgumentException(global::Module.DecodeString("", 3));
      str6 = selectSingleNode.Value;
    }
    this.CreateScript(dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider, str6, str2, str7);
    retval = wizardResult.wizardResultSuccess;
  }

  private void CreateScript(
    Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp,
    string connectionName,
    string scriptType,
    string destinationFilePath)
  {
    Microsoft.VisualStudio.Shell.Interop.IVsUIShell iVsUiShell = ServiceProviderHelper.GetService<Microsoft.VisualStudio.Shell.Interop.IVsUIShell>(sp);
    iVsUiShell.SetWaitCursor();
    string script = "";
    try
    {
      if (connectionName != null)
      {
        string provider;
        string connectionString;
        if (MVSDataHelpers.ConnectionExists(sp, connectionName))
        {
          if (MVSDataHelpers.GetConnectionInfo(sp, connectionName, out provider, out connectionString))
          {
            VSProviderFactory vsp = new VSProviderFactory();
            VSConnection vsConnection = vsp.CreateConnection(connectionString, provider);
            script = vsConnection.GenerateScript(scriptType);
          }
        }
      }
    }
    catch
    {
    }
    if (script == null || script.Length == 0)
      script = ScriptTemplates.GetDefaultScript(scriptType);
    StreamWriter streamWriter = File.CreateText(destinationFilePath);
    streamWriter.Write(script);
    streamWriter.Close();
  }
}

[Guid("85519b5e-a21a-40a2-a339-ab46060ec106")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("IBM.db2vc2cs.LoadStringHelper.2")]
public class LoadStringHelper : ILoadStringHelper
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;
  private static TraceLogger constructorTrace;
  private static TraceLogger loadStringTrace;
  private string missingString;

  public LoadStringHelper()
  {
    constructorTrace.Entry("LoadStringHelper.LoadStringHelper(): In constructor", component, 1, moduleName, 10);
    this.missingString = CNLS.loadString(global::Module.DecodeString("", 9));
    constructorTrace.Exit(10, 0);
  }

  public bool DoLoadString(string key, out string value)
  {
    loadStringTrace.Entry("LoadStringHelper.DoLoadString(): In method", component, 1, moduleName, 20);
    value = "";
    value = CNLS.loadString(key);
    loadStringTrace.Exit(20, 0);
    return value != this.missingString;
  }

  static LoadStringHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
    constructorTrace = new TraceLogger();
    loadStringTrace = new TraceLogger();
  }
}

[Guid("6c3e205f-a520-4cde-9cee-1a2ec354c61c")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("IBM.db2vc2cs.ServerCatalogHelper.2")]
public class ServerCatalogHelper : ICatalog
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;
  private static ServerCatalogHelper instance;
  private Model model;
  private static TraceLogger constructorTrace;
  private static TraceLogger addListenerTrace;
  private static TraceLogger removeListenerTrace;
  private static TraceLogger getCatalogTrace;
  private static TraceLogger setCatalogTrace;
  private static TraceLogger unescapeTrace;
  private ArrayList listeners = new ArrayList();

  private ServerCatalogHelper()
  {
    constructorTrace.Entry("ServerCatalogHelper.ServerCatalogHelper() static: In constructor", component, 1, moduleName, 10);
    this.model = Model.createMaster();
    constructorTrace.Exit(10, 0);
  }

  public static ServerCatalogHelper GetInstance()
  {
    if (ServerCatalogHelper.instance == null)
      ServerCatalogHelper.instance = new ServerCatalogHelper();
    return ServerCatalogHelper.instance;
  }

  public void addCatalogListener(ICatalogListener listener)
  {
    addListenerTrace.Entry("ServerCatalogHelper.addCatalogListener(): In method", component, 1, moduleName, 20);
    this.listeners.Add((object) listener);
    addListenerTrace.Exit(20, 0);
  }

  public void removeCatalogListener(ICatalogListener listener)
  {
    removeListenerTrace.Entry(global::Module.DecodeString("", 17), component, 1, moduleName, 20);
    this.listeners.Remove((object) listener);
    removeListenerTrace.Exit(20, 0);
  }

  public string getCatalog()
  {
    getCatalogTrace.Entry("ServerCatalogHelper.getCatalog(): In method", component, 1, moduleName, 30);
    Model model = Model.createMaster();
    if (model != null && model.DomInstance != null)
    {
      string str = ServerCatalogHelper.UnescapeXml(model.DomInstance.OuterXml);
      getCatalogTrace.Exit(30, 0);
      return str;
    }
    getCatalogTrace.Exit(30, 0);
    return (string) null;
  }

  public void setCatalog(string catalog)
  {
    setCatalogTrace.Entry("ServerCatalogHelper.setCatalog(): In method", component, 1, moduleName, 40);
    string catalog1 = ServerCatalogHelper.UnescapeXml(catalog);
    foreach (ICatalogListener catalogListener in this.listeners)
      catalogListener.catalogChanged(catalog1);
    setCatalogTrace.Exit(40, 0);
  }

  private static string UnescapeXml(string xml)
  {
    unescapeTrace.Entry("ServerCatalogHelper.unescapeXML(): In method", component, 1, moduleName, 60);
    unescapeTrace.Data(61, xml);
    StringBuilder stringBuilder1 = new StringBuilder(xml.Length);
    int startIndex1 = 0;
    int num3 = 0;
    NumberFormatInfo invariantNumberFormat = CultureInfo.InvariantCulture.NumberFormat;
    NumberStyles numberStyles = NumberStyles.HexNumber;
    while (-1 != (num3 = xml.IndexOf(global::Module.DecodeString("", 4), startIndex1)))
    {
      stringBuilder1.Append(xml, startIndex1, num3 - startIndex1);
      int startIndex2 = num3 + global::Module.DecodeString("", 4).Length;
      int index = startIndex2;
      while (index < xml.Length && ServerCatalogHelper.IsHexDigit(xml[index]))
        ++index;
      if (index < xml.Length && xml[index] == ';')
      {
        string s = xml.Substring(startIndex2, index - startIndex2);
        int result = 0;
        if (int.TryParse(s, numberStyles, (IFormatProvider) invariantNumberFormat, out result) && result < 32 && result != 9 && result != 10 && result != 13)
        {
          stringBuilder1.Append(global::Module.DecodeString("", 4));
          startIndex1 = index + 1;
          continue;
        }
      }
      stringBuilder1.Append(xml[num3]);
      startIndex1 = num3 + 1;
    }
    if (startIndex1 < xml.Length)
      stringBuilder1.Append(xml, startIndex1, xml.Length - startIndex1);
    string str = stringBuilder1.ToString();
    unescapeTrace.Data(68, str);
    unescapeTrace.Exit(69, 0);
    return str;
  }

  private static bool IsHexDigit(char c)
  {
    return c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F';
  }

  static ServerCatalogHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
    constructorTrace = new TraceLogger();
    addListenerTrace = new TraceLogger();
    removeListenerTrace = new TraceLogger();
    getCatalogTrace = new TraceLogger();
    setCatalogTrace = new TraceLogger();
    unescapeTrace = new TraceLogger();
  }
}

[ProgId("IBM.db2vc2cs.SPClassWizHelper.2")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("02f3e948-8f0d-4fe9-81c4-cce341055f56")]
public class SPClassWizHelper : ISPClassWizHelper
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;

  public SPClassWizHelper()
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.SPClassWizHelper(): In constructor", component, 1, moduleName, 10);
    trace.Exit(10, 0);
  }

  public void RunWizard(string input0, string input1, string input2, out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.RunWizard(): In method", component, 1, moduleName, 20);
    returnCode = 0;
    trace.Exit(20, 0);
  }

  public void RunCSProcClassWizard(
    string input,
    out string output,
    out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.RunCSProcClassWizard(): In method", component, 1, moduleName, 30);
    returnCode = 0;
    output = "";
    trace.Exit(30, 0);
  }

  public void RunProcedureScriptWizard(
    string input0,
    string input1,
    string input2,
    string input3,
    string input4,
    string input5,
    string input6,
    string input7,
    out string definition,
    out string command,
    out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.RunProcedureScriptWizard(): In method", component, 1, moduleName, 40);
    returnCode = 0;
    command = "";
    definition = "";
    IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard wizard = new IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard(input0, input1, input2, input3, input4, input5, input6, input7);
    if (wizard.ShowDialog() != DialogResult.Cancel)
    {
      command = wizard.GetCommand();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(40, 0);
  }

  public void RunProcedureScriptWizardAdv(
    string input0,
    string input1,
    string input2,
    string input3,
    string input4,
    string input5,
    string input6,
    string input7,
    out string definition,
    out string command,
    out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.RunProcedureScriptWizardAdv(): In method", component, 1, moduleName, 50);
    definition = (string) null;
    command = (string) null;
    returnCode = 0;
    trace.Exit(50, 0);
  }

  public void ModifyProcedureScriptWizard(string script, out string definition, out string command, out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.ModifyProcedureScriptWizard(): In method", component, 1, moduleName, 60);
    returnCode = 0;
    definition = "";
    command = "";
    IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard wizard = new IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard(script, true);
    if (wizard.ShowDialog() != DialogResult.Cancel)
    {
      command = wizard.GetCommand();
      definition = wizard.GetDefinition();
      returnCode = 0;
    }
    else
      returnCode = 1;
    trace.Exit(60, 0);
  }

  public void ModifyProcedureScriptWizardAdv(
    string script,
    out string definition,
    out string command,
    out int returnCode)
  {
    TraceScope trace = new TraceScope("SPClassWizHelper.ModifyProcedureScriptWizardAdv(): In method", component, 1, moduleName, 70);
    returnCode = 0;
    definition = "";
    command = "";
    trace.Exit(70, 0);
  }

  static SPClassWizHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
  }
}
