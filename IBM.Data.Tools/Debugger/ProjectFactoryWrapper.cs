/*
 * Wraps a base project factory COM object and forwards project creation and project flavoring
 * calls to it. The constructor creates the object through the shell's local registry, initializes
 * it with the debugger package, and keeps two interface views of that single object. Every
 * forwarding method uses one of these views, so construction must have succeeded first. Dispose
 * releases the object once and clears both views.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.VSHelp;

namespace IBM.Data.Tools.Debugger
{
  [ComVisible(false)]
  [Guid("0D86F5D8-5DB6-40bf-8BBD-844F30599E35")]
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  public class ProjectFactoryWrapper : IVsProjectFactory, 
                               Microsoft.VisualStudio.Shell.Flavor.IVsAggregatableProjectFactoryCorrected,
                               IDisposable
  {
    public ProjectFactoryWrapper(DebuggerPackage pkg)
    {
      // create the factory implemented by the base package class
      Guid baseProjectFactoryGuid = new Guid("3012ca30-a75b-4559-baf3-6bae9103b2ed");
      // Requesting IUnknown gives a raw pointer that is wrapped into a runtime object below.
      Guid unkwn = VSConstants.IID_IUnknown;
      // Passed as the class context flags; 1 is CLSCTX_INPROC_SERVER, so the object is created in
      // process.
      uint index = 1;
      IntPtr ppv = IntPtr.Zero;

      ILocalRegistry pLocalRegistry = 
        (ILocalRegistry)Package.GetGlobalService(typeof(SLocalRegistry));
      // The local registry service is required to create the factory; without it construction
      // fails at once.
      if (pLocalRegistry == null)
      {
        throw new InvalidOperationException();
      }
      // A null outer object means the factory is not aggregated; a failing HRESULT throws before
      // ppv is used.
      ErrorHandler.ThrowOnFailure(pLocalRegistry.CreateInstance(baseProjectFactoryGuid, null, ref unkwn, index, out ppv));
      
      object factory = Marshal.GetObjectForIUnknown(ppv);
      IDebugProjectFactoryInit pInit = factory as IDebugProjectFactoryInit;
      // Initializes the factory with the package before either interface view is taken.
      pInit.Init(pkg);
      // Both casts start from the same reference, so whenever both succeed the two fields hold the
      // same wrapper.
      this.internalAggregatableFactory = factory as Microsoft.VisualStudio.Shell.Flavor.IVsAggregatableProjectFactoryCorrected;
      this.internalFactory = factory as IVsProjectFactory;

      // The runtime wrapper keeps its own reference, so the raw pointer's reference from
      // CreateInstance is released here.
      Marshal.Release(ppv);
    }

    #region IVsAggregatableProjectFactory Members

    /// <summary>
    /// Flavoring calls go to the aggregatable view, while the project factory members below use the
    /// factory view.
    /// </summary>
    public int GetAggregateProjectType(string fileName, out string projectTypeGuid)
    {
      return internalAggregatableFactory.GetAggregateProjectType(fileName, out projectTypeGuid);
    }
    public int PreCreateForOuter(IntPtr outerProjectIUnknown, out IntPtr projectIUnknown)
    {
      return internalAggregatableFactory.PreCreateForOuter(outerProjectIUnknown, out projectIUnknown);
    }

    #endregion

    #region IVsProjectFactory Members

    public int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
    {
      return internalFactory.CanCreateProject(pszFilename, grfCreateFlags, out pfCanCreate);
    }

    public int Close()
    {
      return internalFactory.Close();
    }

    public int CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
    {
      return internalFactory.CreateProject(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out ppvProject, out pfCanceled);
    }

    public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
    {
      return internalFactory.SetSite(psp);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Both fields refer to the same COM object through different interfaces; that object is released
    /// once here, and nulling them makes a second Dispose call do nothing.
    /// </summary>
    public void Dispose()
    {
      if (internalFactory != null)
      {
        Marshal.ReleaseComObject(internalFactory);
        // Because both fields came from the same reference, this test is true whenever both are
        // set, which stops the object being released twice.
        if (ReferenceEquals(internalAggregatableFactory, internalFactory)) internalAggregatableFactory = null;
        internalFactory = null;
      }
      // Holds a value here only if internalFactory was already null, such as when the object did
      // not match IVsProjectFactory in the constructor.
      if (internalAggregatableFactory != null)
      {
        Marshal.ReleaseComObject(internalAggregatableFactory);
        internalAggregatableFactory = null;
      }
    }

    #endregion

    /// <summary>
    /// Factory view used by CanCreateProject, Close, CreateProject and SetSite.
    /// </summary>
    private IVsProjectFactory internalFactory = null;
    /// <summary>
    /// Aggregatable view used by the two flavoring methods; it refers to the same object as
    /// internalFactory.
    /// </summary>
    private Microsoft.VisualStudio.Shell.Flavor.IVsAggregatableProjectFactoryCorrected internalAggregatableFactory = null;
  }
}
