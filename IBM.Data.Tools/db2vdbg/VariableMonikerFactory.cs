/*
 * COM-visible factory that hands out VariableMoniker objects through the IVariableMonikerFactory
 * interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using IBM.Data.Tools.db2psmd;
using IBM.Data.Tools.db2vcxml;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;

namespace IBM.Data.Tools.db2vdbg
{
  [ComVisible(true), ClassInterface(ClassInterfaceType.None), AutomationProxy(true), Guid("a0bab89e-e7c9-4592-8f19-973a7a0da589"), ProgId("IBM.db2vdbgc.VariableMonikerFactory")]
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  public class VariableMonikerFactory : IVariableMonikerFactory
  {
    public IVariableMoniker2 CreateMoniker(RoutineType type, string Name, string Schema,
        string SpecificName, string SpecificSchema, string Version, string ConnectionString, string ProviderName, string VariableName)
    {
      // Argument order here matches the VariableMoniker constructor exactly, so nothing is
      // reordered.
      return new VariableMoniker(type, Name,Schema, SpecificName, SpecificSchema, Version, ConnectionString, ProviderName, VariableName);
    }

    public IVariableMoniker2 CreateMonikerFromString(string monikerString)
    {
        // Unlike MonikerFactory, no exception is translated here; parse errors reach the COM
        // caller exactly as thrown.
        return new VariableMoniker(monikerString);
    }
  }
}
