/*
 * Tells the designer framework how to reach the XSR designer. FactoryID returns the identifier
 * kept in a static field, and GetDesignerInfo fills out parameters with the LandaNex.dll path
 * under the tools location and the designer's full class name.
 */
using System;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.XMLSchema
{
    /// <summary>
    /// Designer Factory for XSR Designer.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class XSRDesignerFactory : IBMVSDesignerFactory
    {
		/// <summary>
		/// Public and static, so other code can read the identifier without a factory instance;
		/// FactoryID returns this field.
		/// </summary>
		public static String XSRDesignerFactoryID = "B555C92E-3889-4182-AFA3-C41821E8E356";

        public XSRDesignerFactory()
            : base()
        {
        }

        public override string FactoryID
        {
            get
            {
				return XSRDesignerFactoryID;
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {

			designerAssemblyName = System.IO.Path.Combine(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation,  "LandaNex.dll");
			designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.XMLSchema.XSRDesigner";
        }

    }
}
