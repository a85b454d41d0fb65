/*
 * Tells a caller which data view designer to load: FactoryID returns a fixed identifier string,
 * and GetDesignerInfo returns an assembly path and a class name. Nothing is loaded or created
 * here.
 */
using System.ComponentModel.Design;
using IBM.Data.Tools.GUI.Designers;
using System.Reflection;
using IBM.Data.Tools.Extension.Common;
using System.Security.Permissions;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.DataView
{
    /// <summary>
    /// The DataViewDesigner Factory.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class DataViewDesignerFactory : IBMVSDesignerFactory
    {
        // Must set the GUID of the factory you are writing
        public static string DataViewDesignerFactoryID = "68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D";

        public DataViewDesignerFactory()
        {
        }

        public override string FactoryID
        {
            get
            {
                return DataViewDesignerFactoryID;
            }
        }

        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            // Path.Combine adds a separator when needed; for example, a ToolsLocation of C:\Tools
            // yields C:\Tools\LandaNex.dll.
            designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            // This is a plain string that the compiler does not check, so it must be updated if
            // the designer class is renamed or moved.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.DataView.DataViewDesigner";
        }
    }
}
