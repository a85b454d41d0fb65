
/*
 * Exposes to COM four launchers for the table, view, trigger and index wizards. Each builds its
 * wizard from the caller's context string, shows it, and returns the wizard's script and
 * definition through out parameters. A return code of 0 means the wizard closed with anything but
 * Cancel; 1 means it was cancelled, and then script and definition stay empty. Every method opens
 * a trace scope with the module name and component that the static constructor sets, and exits it
 * with the same id.
 */
namespace IBM.Data.Tools.db2vc2cs
{
[ProgId("IBM.db2vc2cs.GeneralWizHelper.2")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("5dadf715-f2ef-4ac5-9e2f-1616e02a279a")]
public class GeneralWizHelper : IGeneralWizHelper
{
  /// <summary>
  /// Shared by every trace scope in the class and assigned only in the static constructor.
  /// </summary>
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
    // Preset so that a cancelled wizard returns empty strings; the else branch below sets the same
    // code 1 again.
    script = "";
    definition = "";
    returnCode = 1;
    IScriptWizard wizard = new IBM.Data.Tools.db2vwiz.ctable.gui.CreateTableWizard(context);
    // Only Cancel counts as a refusal; any other result, OK or otherwise, takes the script and
    // definition.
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

  /// <summary>
  /// Runs before the first instance is built, so the instance constructor's trace already has the
  /// module name and component.
  /// </summary>
  static GeneralWizHelper()
  {
    moduleName = global::Module.DecodeString("", 18);
    component = TraceLogger.ComponentId.VSAddIn;
  }
}
}
