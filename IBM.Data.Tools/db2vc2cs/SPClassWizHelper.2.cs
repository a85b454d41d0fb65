
/*
 * Exposes the CLR procedure wizard helpers to COM. RunProcedureScriptWizard builds the wizard from
 * eight strings, and ModifyProcedureScriptWizard builds it from an existing script with a true
 * flag. Both return the wizard's command and definition with code 0, or code 1 and empty strings
 * on Cancel. The other methods show no dialog and report code 0. Each method traces under its own
 * id, from 10 to 70, opening and exiting the scope with that same id.
 */
namespace IBM.Data.Tools.db2vc2cs
{
[ProgId("IBM.db2vc2cs.SPClassWizHelper.2")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("02f3e948-8f0d-4fe9-81c4-cce341055f56")]
public class SPClassWizHelper : ISPClassWizHelper
{
  /// <summary>
  /// Set to "db2vc2cs" by the static constructor and passed to every trace scope.
  /// </summary>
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
    // This preset 0 is replaced by 1 in the else branch when the dialog is cancelled.
    returnCode = 0;
    command = "";
    definition = "";
    // The eight inputs reach the wizard in the order received. ISPClassWizHelper names them
    // solFullPath, clrProjDir, clrProjFile, clrProjExt, db2ProjDir, db2ProjectName, db2ProjExt and
    // db2ConnInfo.
    IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard wizard = new IBM.Data.Tools.db2vwiz.clrsp.gui.ClrProcedureWizard(input0, input1, input2, input3, input4, input5, input6, input7);
    // Any result but Cancel is taken as accepted.
    if (wizard.ShowDialog() != DialogResult.Cancel)
    {
      command = wizard.GetCommand();
      // Per ISPClassWizHelper, definition is outXMLSettings and command is outDB2Script.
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
    // Unlike the other methods, this one returns null rather than empty strings.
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
    // Only the existing script and a true flag are passed, with no project or connection strings.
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

  /// <summary>
  /// Runs before the first instance, so the constructor's trace already has its module name and
  /// component.
  /// </summary>
  static SPClassWizHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
  }
}
}
