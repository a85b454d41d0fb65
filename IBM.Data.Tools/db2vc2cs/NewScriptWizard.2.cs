
/*
 * Serves as the Visual Studio IDTWizard entry point that creates a new script item. Execute
 * combines ContextParams[3] and [4] into the destination path and takes a script type from the
 * name=value pairs in CustomParams. It reads a connection name out of the XML in ContextParams[6].
 * CreateScript asks that connection to generate a script of the type, falls back to a template
 * when nothing comes back, and writes the text to the new file.
 */
namespace IBM.Data.Tools.db2vc2cs
{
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
    // Index 6 is read below, so fewer than seven entries, or a null array, throws.
    if (ContextParams == null || ContextParams.Length < 7)
      throw new ArgumentException(global::Module.DecodeString("", 3));
    itemDirectory = ContextParams[3] as string;
    itemName = ContextParams[4] as string;
    str1 = ContextParams[6] as string;
    string str2 = string.Empty;
    if (CustomParams == null)
      throw new ArgumentException(global::Module.DecodeString("", 3));
    // Takes the value of the first pair whose key matches, and a pair without '=' gives an empty
    // value. If no pair matches, the script type stays empty.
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
    // Without context XML the connection name stays null, and CreateScript goes straight to the
    // template.
    if (str1 != null && str1.Length > 0)
    {
      XmlDocument xmlDocument = new XmlDocument();
      // A null resolver stops LoadXml from fetching external DTDs or entities.
      xmlDocument.XmlResolver = null;
      xmlDocument.LoadXml(str1);
      XmlNode selectSingleNode = xmlDocument.SelectSingleNode(global::Module.DecodeString("", 3));
      if (selectSingleNode == null)
        throw new ArgumentException(global::Module.DecodeString("", 3));
      // If the selected node is an element, Value is null and the template is used.
      str6 = selectSingleNode.Value;
    }
    this.CreateScript(dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider, str6, str2, str7);
    // Success is reported only after the file has been written; exceptions from parsing or writing
    // propagate to the caller.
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
    // CreateText creates the file or overwrites an existing one.
    StreamWriter streamWriter = File.CreateText(destinationFilePath);
    streamWriter.Write(script);
    streamWriter.Close();
  }
}
}
