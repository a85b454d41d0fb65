/*
 * Gathers read-only identifiers used across the package: two provider invariant names, the tools
 * assembly file name, the provider factory type name and a command set GUID. The private
 * constructor keeps the class from being instantiated.
 */
using System;

namespace IBM.Data.Tools.Provider.Package.Common
{
    public sealed class DMVSCommon
    {
        private DMVSCommon()
        {
        }

        public static readonly string InvariantName_DB2 = "IBM.Data.DB2";
        public static readonly string InvariantName_DB2e = "IBM.Data.DB2e";
        public static readonly string ToolsCommonAssemblyName = "IBM.Data.Tools.Provider.Common.dll";
        public static readonly string ToolsProviderFactoryName = "IBM.Data.Tools.Provider.Common.VSProviderFactory";
        public static readonly Guid guidDB2VSPackageCmdSet = new Guid("{1A44F6EB-4368-4D38-A05B-2C328420EDE2}");
    } // class DMVSCommon

} // namespace IBM.Data.Tools.Provider.Package.Common
