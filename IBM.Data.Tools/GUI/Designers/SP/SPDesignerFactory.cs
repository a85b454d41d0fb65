/*
 * Points a caller at the stored procedure designer: FactoryID exposes the identifier held in a
 * public static field, and GetDesignerInfo gives the assembly path under the tools folder and the
 * designer's full class name. The factory keeps no state of its own beyond that field.
 */
using System;
using System.ComponentModel.Design;
using IBM.Data.Tools.GUI.Designers;
using System.Reflection;
using IBM.Data.Tools.Extension.Common;
using System.Security.Permissions;
using System.IO;

namespace IBM.Data.Tools.GUI.Designers.SP
{
    /// <summary>
    /// The SPDesigner Factory.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class SPDesignerFactory : IBMVSDesignerFactory
    {
        // Must set the GUID of the factory you are writing
        public static String SPDesignerFactoryID = "D7C2005F-5BD7-4d2d-9186-225EB75A5132";

        public SPDesignerFactory()
        {
        }

        public override string FactoryID
        {
            get
            {
                // The static field is read on each call, so this returns whatever value the field
                // holds at that moment.
                return SPDesignerFactoryID;
            }
        }

        public override void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName)
        {
            designerAssemblyName = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");               
            designerFullyQualifiedClassName = "IBM.Data.Tools.GUI.Designers.SP.SPDesigner";
        }
    }
}
