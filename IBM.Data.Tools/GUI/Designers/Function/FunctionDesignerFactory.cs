using System.ComponentModel.Design;
using IBM.Data.Tools.GUI.Designers;
using System.Reflection;
using IBM.Data.Tools.Extension.Common;
using System.Security.Permissions;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.Function
{
  /// <summary>
  /// The FunctionDesigner Factory.
  /// </summary>
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  public class FunctionDesignerFactory : IBMVSDesignerFactory
  {
    public FunctionDesignerFactory()
    {
    }

    public override string FactoryID
    {
        get
        {
            // The identifier is a fixed literal, so every instance reports the same value.
            return "B6C55FCB-23E8-4a26-9B7E-C65459C0DE91";
        }
    }

    /// <summary>
    /// This method is called from the designer host.  It tells the designer host
    /// which designer the factory "creates." The assembly name and class name
    /// are retrieved here.
    /// </summary>
    /// <param name="designerAssemblyName">Output parameter.</param>
    /// <param name="designerFullyQualifiedClassName">Output parameter.</param>
    public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
    {
      // All factories here resolve to the one assembly in the tools folder; Path.Combine fails if
      // ToolsLocation is null.
      designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
      // This must be the exact full name of FunctionDesigner within that assembly.
      designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.Function.FunctionDesigner";
    }

  }
}
