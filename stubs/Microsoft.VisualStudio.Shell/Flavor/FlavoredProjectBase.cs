// Stand-in for the package framework's FlavoredProjectBase (Microsoft.VisualStudio.Shell.Flavor):
// a project flavor (subtype) that the shell aggregates over an inner project. It is the outer
// project's hierarchy: what the flavor does not override is passed on to the inner project.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell.Flavor
{
    /// <summary>
    /// Stands in for a project flavor: it takes the inner project the shell passes to
    /// SetInnerProject and passes hierarchy calls and aggregation steps on to it through virtual
    /// hooks, and Close closes the inner project before dropping both references.
    /// </summary>
    public abstract class FlavoredProjectBase : IVsAggregatableProject, IVsHierarchy
    {
        protected IVsHierarchy innerHierarchy;
        private IVsAggregatableProject innerAggregatable;

        /// <summary>
        /// Takes the inner project the shell made.
        /// </summary>
        protected virtual void SetInnerProject(IntPtr innerIUnknown)
        {
            object inner = Marshal.GetObjectForIUnknown(innerIUnknown);
            this.innerHierarchy = (IVsHierarchy)inner;
            this.innerAggregatable = inner as IVsAggregatableProject;
        }

        /// <summary>
        /// The inner project opens (or makes) the project file.
        /// </summary>
        protected virtual void InitializeForOuter(string fileName, string location, string name, uint flags, ref Guid guidProject, out bool cancel)
        {
            cancel = false;
            if (this.innerAggregatable == null)
            {
                return;
            }
            IntPtr project;
            int canceled;
            // The ErrorHandler stub throws a COMException for every failing HRESULT. The package
            // framework's ErrorHandler throws the exception type that HRESULT maps to, as
            // Marshal.ThrowExceptionForHR does.
            ErrorHandler.ThrowOnFailure(this.innerAggregatable.InitializeForOuter(fileName, location, name, flags, ref guidProject, out project, out canceled));
            if (project != IntPtr.Zero)
            {
                Marshal.Release(project);
            }
            cancel = canceled != 0;
        }

        protected virtual void OnAggregationComplete()
        {
            if (this.innerAggregatable != null)
            {
                ErrorHandler.ThrowOnFailure(this.innerAggregatable.OnAggregationComplete());
            }
        }

        protected virtual int GetProperty(uint itemId, int propId, out object property)
        {
            return this.innerHierarchy.GetProperty(itemId, propId, out property);
        }

        /// <summary>
        /// Closes the inner project, then lets go of it (ReleaseInnerObjects).
        /// </summary>
        protected virtual void Close()
        {
            if (this.innerHierarchy != null)
            {
                ErrorHandler.ThrowOnFailure(this.innerHierarchy.Close());
            }
            ReleaseInnerObjects();
        }

        protected virtual void ReleaseInnerObjects()
        {
            this.innerHierarchy = null;
            this.innerAggregatable = null;
        }

        #region IVsAggregatableProject

        int IVsAggregatableProject.SetInnerProject(object punkInner)
        {
            IntPtr inner = Marshal.GetIUnknownForObject(punkInner);
            try
            {
                SetInnerProject(inner);
            }
            finally
            {
                Marshal.Release(inner);
            }
            return VSConstants.S_OK;
        }

        int IVsAggregatableProject.InitializeForOuter(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
        {
            ppvProject = IntPtr.Zero;
            bool cancel;
            InitializeForOuter(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out cancel);
            pfCanceled = cancel ? 1 : 0;
            if (cancel)
            {
                return VSConstants.S_OK;
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(this);
            try
            {
                return Marshal.QueryInterface(unknown, ref iidProject, out ppvProject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        int IVsAggregatableProject.OnAggregationComplete()
        {
            OnAggregationComplete();
            return VSConstants.S_OK;
        }

        int IVsAggregatableProject.GetAggregateProjectTypeGuids(out string pbstrProjTypeGuids)
        {
            pbstrProjTypeGuids = null;
            return this.innerAggregatable == null ? VSConstants.E_FAIL : this.innerAggregatable.GetAggregateProjectTypeGuids(out pbstrProjTypeGuids);
        }

        int IVsAggregatableProject.SetAggregateProjectTypeGuids(string lpstrProjTypeGuids)
        {
            return this.innerAggregatable == null ? VSConstants.E_FAIL : this.innerAggregatable.SetAggregateProjectTypeGuids(lpstrProjTypeGuids);
        }

        #endregion

        #region IVsHierarchy: passed on to the inner project

        int IVsHierarchy.GetProperty(uint itemid, int propid, out object pvar)
        {
            return GetProperty(itemid, propid, out pvar);
        }

        int IVsHierarchy.Close()
        {
            Close();
            return VSConstants.S_OK;
        }

        int IVsHierarchy.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { return this.innerHierarchy.SetSite(psp); }
        int IVsHierarchy.GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { return this.innerHierarchy.GetSite(out ppSP); }
        int IVsHierarchy.QueryClose(out int pfCanClose) { return this.innerHierarchy.QueryClose(out pfCanClose); }
        int IVsHierarchy.GetGuidProperty(uint itemid, int propid, out Guid pguid) { return this.innerHierarchy.GetGuidProperty(itemid, propid, out pguid); }
        int IVsHierarchy.SetGuidProperty(uint itemid, int propid, ref Guid rguid) { return this.innerHierarchy.SetGuidProperty(itemid, propid, ref rguid); }
        int IVsHierarchy.SetProperty(uint itemid, int propid, object var) { return this.innerHierarchy.SetProperty(itemid, propid, var); }
        int IVsHierarchy.GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) { return this.innerHierarchy.GetNestedHierarchy(itemid, ref iidHierarchyNested, out ppHierarchyNested, out pitemidNested); }
        int IVsHierarchy.GetCanonicalName(uint itemid, out string pbstrName) { return this.innerHierarchy.GetCanonicalName(itemid, out pbstrName); }
        int IVsHierarchy.ParseCanonicalName(string pszName, out uint pitemid) { return this.innerHierarchy.ParseCanonicalName(pszName, out pitemid); }
        int IVsHierarchy.Unused0() { return this.innerHierarchy.Unused0(); }
        int IVsHierarchy.AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { return this.innerHierarchy.AdviseHierarchyEvents(pEventSink, out pdwCookie); }
        int IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { return this.innerHierarchy.UnadviseHierarchyEvents(dwCookie); }
        int IVsHierarchy.Unused1() { return this.innerHierarchy.Unused1(); }
        int IVsHierarchy.Unused2() { return this.innerHierarchy.Unused2(); }
        int IVsHierarchy.Unused3() { return this.innerHierarchy.Unused3(); }
        int IVsHierarchy.Unused4() { return this.innerHierarchy.Unused4(); }

        #endregion
    }
}
