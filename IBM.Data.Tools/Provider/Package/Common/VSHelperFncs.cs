using System;
using System.IO;

namespace IBM.Data.Tools.Provider.Package.Common
{
  public sealed partial class VSHelperFncs {
    /// <summary>
    /// The folder of the package's assembly (the Codebase the package is registered with): the
    /// tools, IBMExtensions.xml and the data view and object files stand there, and the message
    /// files two levels above it, in msg\&lt;culture&gt;.
    /// </summary>
    private static String GetToolsLocationFromPackageLocation() {
      return Path.GetDirectoryName(typeof(VSHelperFncs).Assembly.Location);
    }
  } // class
} // nspace
