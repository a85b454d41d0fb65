/*
 * Points the designer framework at the command console designer. FactoryID returns a fixed
 * identifier, and GetDesignerInfo supplies the path of LandaNex.dll under the tools location plus
 * the designer's full class name.
 */
using System;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.CmdConsol
{
    /// <summary>
    /// Summary description for CmdConsoleFactory.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class CmdConsoleFactory : IBMVSDesignerFactory
    {
        public static String CmdConsoleDesignerFactoryID = "F25FF209-14E3-468A-98FB-C1F4DC64AB5C";
        
        public CmdConsoleFactory()
            : base()
        {
        }

        public override string FactoryID
        {
            get
            {
                return CmdConsoleDesignerFactoryID;
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            designerAssemblyName = System.IO.Path.Combine(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation,  "LandaNex.dll");
            // The designer class lives in namespace CmdConsoleDesign, not in this factory's
            // CmdConsol namespace, and this string has to name that namespace exactly.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.CmdConsoleDesign.CmdConsoleDesigner";
        }

    }
}
