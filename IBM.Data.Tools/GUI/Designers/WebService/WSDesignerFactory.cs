/*
 * Registers the web service designer. FactoryID returns a literal identifier, and GetDesignerInfo
 * gives, as out parameters, the path of LandaNex.dll in the tools folder and the designer's full
 * class name.
 */
using System.Reflection;



namespace IBM.Data.Tools.GUI.Designers.WebService
{
    /// <summary>
    /// Summary description for WSDesignerFactory.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class WSDesignerFactory : IBMVSDesignerFactory
    {
        public WSDesignerFactory()
            : base()
        {
        }

        public override string FactoryID
        {
            get
            {
                return "963E8E2A-52AC-408a-A8C3-5471BDD56423";
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            // Extension resolves through the enclosing IBM.Data.Tools namespace, so this is the
            // same tools location that the other factories use.
            designerAssemblyName =         
            System.IO.Path.Combine(Extension.Common.ExtensionUtil.ToolsLocation,  "LandaNex.dll");
            // The class named here has to exist in that assembly under this exact namespace.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.WebService.WSDesigner";
        }
    }
}
