using System;

using EnvDTE;

namespace IBM.Data.Tools.Designer.Common
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// Loads Designer DLL - will try to get these via the DTE.Globals to share with
  /// other assemblies loaded in the same AppDomain...
  /// </summary>
  [Guid("1F2BD362-8194-4611-97D4-48A511F47598")]
  public interface IDesignerManagerLoader
  {
    /// <summary>
    /// Gives callers the EnvDTE root object of the environment that hosts the loader.
    /// </summary>
    _DTE GetDTE();

      /// <summary>
      /// Load
      /// </summary>
    bool Load(string listOfDesignerXmlFactories);
  }
}
