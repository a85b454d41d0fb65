/*
 * COM-visible factory that hands out Moniker objects through the IMonikerFactory interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using IBM.Data.Tools.db2psmd;
using IBM.Data.Tools.db2vcxml;
using System.Security;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;

namespace IBM.Data.Tools.db2vdbg
{
  [ComVisible(true), ClassInterface(ClassInterfaceType.None), AutomationProxy(true), Guid("0dbd508c-b387-4613-bab4-a09a274f8283"), ProgId("IBM.db2vdbgc.MonikerFactory"), Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  public class MonikerFactory : IMonikerFactory
  {
    public IMoniker2 CreateMoniker(RoutineType type, string Name,
      string Schema, string SpecificName, string SpecificSchema, string Version, string ConnectionString, string ProviderName)
    {
      // The factory takes SpecificSchema and Version before ConnectionString and ProviderName, but
      // the Moniker constructor wants them after, so they are reordered here.
      return new Moniker(type, Name,Schema, SpecificName, ConnectionString, ProviderName, SpecificSchema, Version);
    }

    public IMoniker2 CreateMonikerFromString(string monikerString)
    {
      try
      {
        return new Moniker(monikerString);
      }
      catch (MonikerFormatException e)
      {
        // MonikerFormatException can't be converted into a COM exception because unofortonatly the
        // STUBS that marshall the exceptions don't know about the requirement to implement _Exception...
        throw new COMException(e.Message, unchecked((int)0x80040201));
      }
    }
  }
}
