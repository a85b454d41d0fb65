// Stand-in for the package framework's FlavoredProjectFactoryBase
// (Microsoft.VisualStudio.Shell.Flavor): the factory of a project flavor (subtype). When the shell
// aggregates a project, it asks the factory for the flavor object that wraps the inner project.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Shell.Flavor
{
    public abstract class FlavoredProjectFactoryBase : IVsAggregatableProjectFactoryCorrected
    {
        /// <summary>
        /// Makes the flavor object for the outer (aggregating) project.
        /// </summary>
        protected abstract object GetFlavoredObject(IntPtr outerProjectIUnknown);

        int IVsAggregatableProjectFactoryCorrected.PreCreateForOuter(IntPtr outerProjectIUnknown, out IntPtr projectIUnknown)
        {
            projectIUnknown = IntPtr.Zero;
            object flavor = GetFlavoredObject(outerProjectIUnknown);
            if (flavor == null)
            {
                return VSConstants.E_FAIL;
            }
            projectIUnknown = Marshal.GetIUnknownForObject(flavor);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The shell asks the factory of the base project, not a flavor's, for the project type
        /// list of a file.
        /// </summary>
        int IVsAggregatableProjectFactoryCorrected.GetAggregateProjectType(string fileName, out string projectTypeGuid)
        {
            projectTypeGuid = null;
            return VSConstants.E_NOTIMPL;
        }
    }
}
