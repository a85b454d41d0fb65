/*
 * Tells the designer framework where to find the annotated XSR designer. FactoryID returns a fixed
 * identifier string. GetDesignerInfo fills two out parameters: the path of LandaNex.dll under the
 * tools location, and the full name of the designer class inside that assembly.
 */
using System;
using System.Reflection;



namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
    /// <summary>
    /// Designer Factory for Annotated XSR Designer.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class AnnotatedXSRDesignerFactory : IBMVSDesignerFactory
    {
		/// <summary>
		/// Because the field is public and static, other code can read the identifier without
		/// creating a factory, and FactoryID returns this same value.
		/// </summary>
		public static String AnnotatedXSRDesignerFactoryID = "B8F265F8-7EFD-4bd7-BF31-414A6CF49BA7";

        public AnnotatedXSRDesignerFactory()
            : base()
        {
        }

        public override string FactoryID
        {
            get
            {
				return AnnotatedXSRDesignerFactoryID;
            }
        }
        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {

			designerAssemblyName = System.IO.Path.Combine(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation,  "LandaNex.dll");
			designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema.AnnotatedXSRDesigner";
        }

    }
}
