using System.Runtime.InteropServices;
using IBM.Data.Tools.db2psmd;

namespace IBM.Data.Tools.db2vdbg
{
  /// <summary>
  /// A routine moniker as the native debug engine sees it (Moniker implements it).
  /// </summary>
  [ComVisible(true)]
  public interface IMoniker2
  {
    string ConnectionString { get; set; }
    string Name { get; set; }
    string ProviderName { get; set; }
    RoutineType RoutineType { get; set; }
    string Schema { get; set; }
    string SpecificName { get; set; }
    string SpecificSchema { get; set; }
    string Version { get; set; }
  }

  /// <summary>
  /// A moniker of a routine's variable (VariableMoniker implements it).
  /// </summary>
  [ComVisible(true)]
  public interface IVariableMoniker2
  {
    string ConnectionString { get; set; }
    string Name { get; set; }
    string ProviderName { get; set; }
    RoutineType RoutineType { get; set; }
    string Schema { get; set; }
    string SpecificName { get; set; }
    string SpecificSchema { get; set; }
    string Version { get; set; }
    string VariableName { get; set; }
    string Moniker { get; }
  }

  /// <summary>
  /// Makes routine monikers (MonikerFactory, ProgId IBM.db2vdbgc.MonikerFactory).
  /// </summary>
  [ComVisible(true)]
  public interface IMonikerFactory
  {
    IMoniker2 CreateMoniker(RoutineType type, string Name, string Schema, string SpecificName, string SpecificSchema, string Version, string ConnectionString, string ProviderName);
    IMoniker2 CreateMonikerFromString(string monikerString);
  }

  /// <summary>
  /// Makes variable monikers (VariableMonikerFactory, ProgId IBM.db2vdbgc.VariableMonikerFactory).
  /// </summary>
  [ComVisible(true)]
  public interface IVariableMonikerFactory
  {
    IVariableMoniker2 CreateMoniker(RoutineType type, string Name, string Schema, string SpecificName, string SpecificSchema, string Version, string ConnectionString, string ProviderName, string VariableName);
    IVariableMoniker2 CreateMonikerFromString(string monikerString);
  }

  /// <summary>
  /// A routine in a debug session (Debugger.Client.Routine implements it).
  /// </summary>
  [ComVisible(true)]
  public interface IRoutine
  {
    string Name { get; }
    string RID { get; }
    RoutineType RoutineType { get; }
    string Schema { get; }
    string Specific { get; }
    string SpecificSchema { get; }
    string Version { get; }
  }

  /// <summary>
  /// Makes routines (RoutineFactory, ProgId IBM.db2vdbgc.RoutineFactory).
  /// </summary>
  [ComVisible(true)]
  public interface IRoutineFactory
  {
    IRoutine CreateRoutine(string RID, string specific, string name, string schema, RoutineType type);
  }

  /// <summary>
  /// Maps routines to the source files and lines the debug engine shows, and back
  /// (RIDTableHelper, ProgId IBM.db2vdbgc.RIDTableHelper.2).
  /// </summary>
  [ComVisible(true)]
  public interface IRIDTableHelper
  {
    uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Specific, out string FileName, out uint StartLine, out uint EndLine);
    uint LookupRoutineByFileName(string FileName, out IRoutine Routine);
  }

  /// <summary>
  /// The second version of IRIDTableHelper: the lookups by routine name, on a named connection or
  /// a connection string.
  /// </summary>
  [ComVisible(true)]
  public interface IRIDTableHelper2
  {
    uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, string Specific, out string FileName, out uint StartLine, out uint EndLine);
    uint GetFileNameAndLineRangeByRoutine(string ConnectionString, string ProviderName, string Schema, string Name, string Specific, out string FileName, out uint StartLine, out uint EndLine);
  }
}
