/*
 * Registers the web service UDF designer. FactoryID returns a literal identifier, and
 * GetDesignerInfo fills out parameters with the LandaNex.dll path under the tools folder and the
 * designer's full class name.
 */
using System.Reflection;


namespace IBM.Data.Tools.GUI.Designers.WebService
{
    /// <summary>
    /// Designer factory for Web Service UDF Designer
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class WSUDFDesignerFactory : IBMVSDesignerFactory
    {
        public WSUDFDesignerFactory()
            : base()
        {

        }

        public override string FactoryID
        {
            get
            {
                return "EC1137DA-FD41-4f09-83CD-BBC62EF64EE5";
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {

            // Extension resolves through the enclosing IBM.Data.Tools namespace, which gives the
            // same tools folder the other factories use.
            designerAssemblyName =         
            System.IO.Path.Combine(Extension.Common.ExtensionUtil.ToolsLocation,  "LandaNex.dll");
            // This must match the designer's namespace and class name inside LandaNex.dll exactly.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.WebService.WSUDFDesigner";
        }
    }
}
