// Stand-in for the native debug engine's debug project factory (db2vdbg91, class 3012ca30-…): the
// debugger package creates it through the shell's local registry and hands itself to it (Init)
// before wrapping it as its project factory. The add-in calls nothing else on it; the stand-in
// keeps the package it was given, as the factory does for the projects it makes.
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;

namespace db2vdbg91
{
    [ComVisible(true)]
    [Guid("3012ca30-a75b-4559-baf3-6bae9103b2ed")]
    public class DebugProjectFactory : IDebugProjectFactoryInit
    {
        private object package;

        public void Init(object package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }
            this.package = package;
        }
    }
}
