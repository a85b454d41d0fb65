/*
 * Supplies the table designer's identity and location: FactoryID returns a hard-coded identifier,
 * and GetDesignerInfo fills two out parameters with the assembly path and the designer's fully
 * qualified class name.
 */
using System.ComponentModel.Design;
using System.IO;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Extension.Common;
using System.Reflection;
using System.Security.Permissions;


namespace IBM.Data.Tools.GUI.Designers.Table
{
    /// <summary>
    /// The TableDesigner Factory.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class TableDesignerFactory : IBMVSDesignerFactory
    {
        public TableDesignerFactory()
        {
        }

        public override string FactoryID
        {
            get
            {
                return "660CCF19-FB6B-41ab-8EE3-65F76B3F31BF";
            }
        }

        
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
            // Both out parameters are assigned on every call, as C# requires before the method
            // returns, and no value is checked here.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.Table.TableDesigner";
        }
        
    }
}
