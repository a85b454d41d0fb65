/*
 * Reports which designer handles SQL views: FactoryID returns a fixed identifier string, and
 * GetDesignerInfo returns an assembly path and class name for the caller to load.
 */
using System.ComponentModel.Design;
using IBM.Data.Tools.GUI.Designers;
using System.Reflection;
using IBM.Data.Tools.Extension.Common;
using System.Security.Permissions;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.SQLView
{
    /// <summary>
    /// The SQLViewDesigner Factory.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class SQLViewDesignerFactory : IBMVSDesignerFactory
    {
        public SQLViewDesignerFactory()
        {
        }

        public override string FactoryID
        {
            get
            {
                return "B7420DCC-8CB7-4364-8187-47840CB8E8EC";
            }
        }

        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            // Only the folder comes from ExtensionUtil.ToolsLocation and the file name is fixed,
            // so every call yields the same path while that location is unchanged.
            designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.SQLView.SQLViewDesigner";
        }
    }
}
