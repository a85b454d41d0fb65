/*
 * Links the data web services designer to the framework. FactoryID gives a fixed identifier, and
 * GetDesignerInfo gives the LandaNex.dll path under the tools location together with the
 * designer's full class name.
 */
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.DSWS
{
    /// <summary>
    /// Designer factory for the Data Web Services Designer.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class DSWSDesignerFactory : IBMVSDesignerFactory
    {
        public DSWSDesignerFactory()
            : base()
        {
        }

        public override string FactoryID
        {
            get
            {
                // Unlike the factories that keep their identifier in a static field, this one
                // returns a literal straight from the getter.
                return "18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC";
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            designerAssemblyName = System.IO.Path.Combine(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation, "LandaNex.dll");
            // The designer is DataWebSvceDesigner in the DWS namespace, which differs from this
            // factory's DSWS namespace.
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.DWS.DataWebSvceDesigner";
        }
    }
}
