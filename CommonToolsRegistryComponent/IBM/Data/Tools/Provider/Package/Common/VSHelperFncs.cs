using System;
using System.IO;

namespace IBM.Data.Tools.Provider.Package.Common
{
   /// <summary>
   /// The programs' piece of the add-in's VSHelperFncs: the one member that DB2Resource (linked from
   /// the add-in for CNLS) calls. The tools stand in INSTALLDIR\bin\netf40, the -toolspath that
   /// RegisterIBMDatabaseAddIns hands to macconfigchange; DB2Resource reads the message file two
   /// levels above it, INSTALLDIR\msg\&lt;culture&gt;\db2vsnls.xml. INSTALLDIR is the value that
   /// CommonToolReg writes under HKEY_LOCAL_MACHINE\SOFTWARE\IBM\CommonTools; without it the result
   /// is null.
   /// </summary>
   public sealed partial class VSHelperFncs
   {
      public static String GetToolsInstallPath()
      {
         String installDir = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\IBM\\CommonTools", "INSTALLDIR", null);
         if (installDir == null || installDir.Trim().Length == 0)
            return null;
         return Path.Combine(Path.Combine(installDir.Trim(), "bin"), "netf40");
      }
   }
}
