/*
 * Holds internal string constants: a culture value, a directory name, two .NET Framework runtime
 * versions and a tools version.
 */
namespace IBM.Data.Tools
{
    class VsMacCfgConstants
    {
        internal const string VSTOOLS_CULTURE = "";
        internal const string VER20_DIR = "netf20";
        internal const string FW20_VERSION = "2.0.50727";
        internal const string FW40_VERSION = "4.0.30319";
    internal const string VSTOOLS_VERSION = "9.1.0.0";
    }
    
}
