using System;
using IBM.VSAI.Install;

// Asks DB2DetectProviderClass, through its COM interface DetectProviderClass, whether a DB2 or
// Informix ADO.NET provider is registered in machine.config; exit code 0 when one is, 1 when not.
class Program
{
   static int Main()
   {
      DetectProviderClass detector = new DB2DetectProviderClass();
      bool installed = detector.isProviderInstalled();
      Console.WriteLine("Provider installed: " + installed);
      return installed ? 0 : 1;
   }
}
