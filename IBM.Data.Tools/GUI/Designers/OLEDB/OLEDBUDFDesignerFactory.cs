/*
 * Names the designer used for OLE DB table functions: FactoryID returns a fixed identifier, and
 * GetDesignerInfo returns the path of the assembly in the tools folder and the class to load from
 * it.
 */
using System.Reflection;
using System.Security.Permissions;
using System.IO;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.GUI.Designers.OLEDB
{
    /// <summary>
    /// The Table Function Designer Factory.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class OLEDBUDFDesignerFactory : IBMVSDesignerFactory
    {
        public OLEDBUDFDesignerFactory()
        {
        }

        public override string FactoryID
        {
            get
            {
                return "B1ED73B1-6094-4355-9071-4E175046CA11";
            }
        }

        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            // The class named here is not the one the factory's name suggests: callers get the
            // table function designer, so this literal must match that type exactly.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.OLEDB.OLEDBTableFunctionDesigner";
        }
    }
}
