using System.Reflection;
using IBM.Data.Tools.GUI.Designers;
using System.Security.Permissions;
using IBM.Data.Tools.Extension.Common;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.ScriptView
{
  /// <summary>
  /// The ScriptViewDesigner Factory
  /// </summary>
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  public class ScriptViewDesignerFactory : IBMVSDesignerFactory
  {

    // Must set the GUID of the factory you are writing
    public static string ScriptViewDesignerFactoryID = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70";

    ///-------------------------------------------------------------------------
    /// <summary>
    /// ScriptViewDesignerFactory constructor.
    /// </summary>
    ///-------------------------------------------------------------------------

    public ScriptViewDesignerFactory()
    {
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Property to get the designer factory's ID (GUID).
    /// </summary>
    /// <value>The designer factory id GUID that was set at the top of the file.
    /// </value>
    ///-------------------------------------------------------------------------
    public override string FactoryID
    {
      get
      {
        // This returns the field's current value, which any code can reassign because the field is
        // public and not readonly.
        return ScriptViewDesignerFactoryID;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// This method is called from the designer host.  It tells the designer host
    /// which designer the factory "creates." The assembly name and class name
    /// are retrieved here.
    /// </summary>
    /// <param name="designerAssemblyName">Output parameter.</param>
    /// <param name="designerFullyQualifiedClassName">Output parameter.</param>
    ///-------------------------------------------------------------------------
    public override void GetDesignerInfo(out string designerAssemblyName, 
                                         out string designerFullyQualifiedClassName)
    {
      // The path is built from ExtensionUtil.ToolsLocation each time this runs, so a later change
      // to that location is picked up. Path.Combine throws if ToolsLocation is null.
      designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
      // The host needs the full namespace and class name of a type inside the assembly above; a
      // short name or a renamed namespace will not match.
      designerFullyQualifiedClassName = 
         "IBM.Data.Tools.GUI.Designers.ScriptView.ScriptViewDesigner";
    }
  }


}
