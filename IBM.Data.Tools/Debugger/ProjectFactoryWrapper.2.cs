/*
 * Wraps a debug project factory COM object and forwards project factory and upgrade calls to it.
 * The constructor creates the object through the shell's local registry, initializes it with the
 * owning package, and keeps two interface views of that one object. Each forwarding method calls
 * one of these views, so the constructor must succeed before any call. Dispose releases both views
 * and sets them to null, so the wrapper must not be used after that.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell; 
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Debugger
{
  [ComVisible(false)]
  [Guid("6d7439a7-afd5-49f8-bdc8-42ceec53b260")]
  public class ProjectFactoryWrapper:
    IVsProjectFactory,
    IVsProjectUpgrade,
    IDisposable
  {
    private IVsProjectFactory m_Factory = null;  
    private IVsProjectUpgrade m_Upgrade = null;

    public ProjectFactoryWrapper(DebuggerPackage owner)
    {
      // creates an instance of debug project factory COM component...
      Guid guidSDMProjectFactoryCLSID   = new Guid(DPConstants.DebugProjectFactory);
      // Asking for IUnknown yields a raw pointer that GetObjectForIUnknown can wrap below.
      Guid riid       = Microsoft.VisualStudio.VSConstants.IID_IUnknown;
      // Passed as the class context flags; 1 is CLSCTX_INPROC_SERVER, so the factory is created in
      // this process.
      uint num        = 1;
      IntPtr intPtr   = IntPtr.Zero;
      
      ILocalRegistry localRegistry = (ILocalRegistry)Package.GetGlobalService(typeof(SLocalRegistry));
      // Without the local registry service the factory cannot be created, so construction stops
      // here.
      if (localRegistry == null) throw new InvalidOperationException();
      // ThrowOnFailure turns a failing HRESULT into an exception, so intPtr is only used after
      // CreateInstance succeeds.
      Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(localRegistry.CreateInstance(
        guidSDMProjectFactoryCLSID,
        IntPtr.Zero,
        ref riid,
        num,
        out intPtr));
      Object factory = Marshal.GetObjectForIUnknown(intPtr);

      // initialize the debug factory ...
      IDebugProjectFactoryInit factoryInit = factory as IDebugProjectFactoryInit;
      // The factory is initialized with the owning package before any of its interfaces are used.
      factoryInit.Init(owner);

      // Both fields point to the same object; a cast that does not match leaves its field null.
      m_Upgrade = factory as IVsProjectUpgrade;
      m_Factory = factory as IVsProjectFactory;
      // The runtime wrapper holds its own reference, so the raw reference from CreateInstance is
      // released here once the views are taken.
      Marshal.Release(intPtr);
    }

    #region IVsProjectFactory Members

    /// <summary>
    /// The two name and id mapping calls go to the upgrade view; the other members go to the
    /// factory view.
    /// </summary>
    public int MapProjectName(string bstrMkDocument, out string pbstrEditorCaption)
    {
      return m_Upgrade.MapProjectName(bstrMkDocument, out pbstrEditorCaption);
    }

    public int MapProjectId(IntPtr pProject, out IntPtr ppvRelease)
    {
      return m_Upgrade.MapProjectId(pProject, out ppvRelease);
    }

    public int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
    {
      return m_Factory.CanCreateProject(pszFilename, grfCreateFlags, out pfCanCreate);
    }

    public int Close()
    {
      return m_Factory.Close();
    }

    public int CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
    {
      return m_Factory.CreateProject(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out ppvProject, out pfCanceled);
    }


    public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
    {
      return this.m_Factory.SetSite(psp);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Each field is released and cleared on its own, so a second Dispose call finds both null and
    /// does nothing.
    /// </summary>
    public void Dispose()
    {
      if (m_Factory != null)
      {
        Marshal.ReleaseComObject(m_Factory);
        m_Factory = null;
      }

      if (m_Upgrade != null)
      {
        Marshal.ReleaseComObject(m_Upgrade);
        m_Upgrade = null;
      }
    }

    #endregion
  }
}
