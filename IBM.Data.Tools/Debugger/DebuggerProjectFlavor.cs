/*
 * Flavors a Visual Studio project so that it gains a DB2 SQL debugger configuration page and
 * debugger launch settings. ProjectFactory creates it. InitializeForOuter reads a per-project
 * global that can switch the flavor off. SetInnerProject keeps the inner project and its
 * configuration provider, and ReleaseInnerObjects frees them. While the flavor is enabled,
 * GetProperty intercepts the extensibility object and the configuration page list and passes every
 * other property to the base, and CreateProjectFlavorCfg wraps each inner configuration in a
 * DebuggerLauncherCfg.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;

using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.Debugger
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("9e250b48-7e67-4cae-bc81-1bc9a12545be")]
	[ComVisible(false)]
	internal class DebuggerProjectFlavor :
		FlavoredProjectBase,
		IVsProjectFlavorCfgProvider
	{
		private static string flagVariableName = "";
		private static string traceSource = "";

		private DebuggerPackage debuggerPackage;
		/// <summary>
		/// True unless the project global named by flagVariableName holds exactly "true". While it
		/// is false, GetProperty passes every request to the base.
		/// </summary>
		private bool isEnabled;
		private object innerProjectObject;
		private IVsProjectFlavorCfgProvider innerCfgProvider;

		internal DebuggerProjectFlavor(DebuggerPackage package)
		{
			this.isEnabled = true;
			Trace trace = new Trace("constructor", CTrace.traceComponents.Debugger, 3, traceSource);
			this.debuggerPackage = package;
			trace.exit(0, 0);
		}

		protected override void Close()
		{
			Trace trace;
			try
			{
				trace = new Trace("Close", CTrace.traceComponents.Debugger, 3, traceSource);
				trace.exit(0, 0);
			}
			finally
			{
				base.Close();
			}
		}

		protected override void ReleaseInnerObjects()
		{
			Trace trace = new Trace("CloseInner", CTrace.traceComponents.Debugger, 2, traceSource);
			base.ReleaseInnerObjects();
			// The base release runs first. Then the runtime callable wrappers taken in
			// SetInnerProject are released, so this flavor no longer holds the inner COM objects.
			if (Marshal.IsComObject(this.innerProjectObject))
			{
				Marshal.ReleaseComObject(innerProjectObject);
				innerProjectObject = null;
			}
			if (innerCfgProvider != null)
			{
				if (Marshal.IsComObject(this.innerCfgProvider))
				{
					Marshal.ReleaseComObject(innerCfgProvider);
				}
				innerCfgProvider = null;
			}
			trace.exit(0, 0);
		}




		protected override void InitializeForOuter(string fileName, string location, string name, uint flags, ref Guid guidProject, out bool cancel)
		{
			Trace trace = new Trace("InitializeForOuter {0}", CTrace.traceComponents.Debugger, 2, fileName);
			base.InitializeForOuter(fileName, location, name, flags, ref guidProject, out cancel);

			object extObject;
			ErrorHandler.ThrowOnFailure(((IVsHierarchy) this).GetProperty(0xfffffffe, (int) __VSHPROPID.VSHPROPID_ExtObject, out extObject));
			EnvDTE.Project project = (EnvDTE.Project) extObject;
			// Only the exact value "true" (case-sensitive CompareTo) disables the flavor. Any
			// other value, or no such variable, leaves it enabled.
			if (project.Globals.get_VariableExists(flagVariableName))
			{
				string propValue = (string) project.Globals[flagVariableName];
				this.isEnabled = propValue.CompareTo("true") == 0 ? false : true;
			}

			trace.exit(0, 0);
		}

		protected override void SetInnerProject(IntPtr innerIUnknown)
		{
			Trace trace = new Trace("SetInnerProject", CTrace.traceComponents.Debugger, 2, traceSource);
			object inner = null;

			inner = Marshal.GetObjectForIUnknown(innerIUnknown);

			base.SetInnerProject(innerIUnknown);
			this.innerProjectObject = inner;
			// Null when the inner project does not implement IVsProjectFlavorCfgProvider, in which
			// case CreateProjectFlavorCfg passes a null inner configuration.
			this.innerCfgProvider = inner as IVsProjectFlavorCfgProvider;

			trace.exit(0, 0);
		}

		protected override void OnAggregationComplete()
		{
			Trace trace = new Trace("OnAggregationComplete", CTrace.traceComponents.Debugger, 2, traceSource);
			base.OnAggregationComplete();
			trace.exit(0, 0);
		}

		protected override int GetProperty(uint itemId, int propId, out object property)
		{
			Trace trace = new Trace("GetProperty", CTrace.traceComponents.Debugger, 5, traceSource);
			int hr = 0;

			if (!this.isEnabled) 
			{
				hr = base.GetProperty(itemId, propId, out property);
			}
			else
			{
				switch (propId) 
				{

					case (int) __VSHPROPID.VSHPROPID_ExtObject :
						hr = this.GetExtObjectProperty(itemId, propId, out property);
						break;

					case (int) __VSHPROPID2.VSHPROPID_CfgPropertyPagesCLSIDList :
						hr = this.GetConfigPropertyPagesProperty(itemId, propId, out property);
						break;

					default :
						hr = base.GetProperty(itemId, propId, out property);
						break;
				}
			}

			trace.exit(0, hr);
			return hr;
		}

		// System hook, get_ExtObject
		private int GetExtObjectProperty(uint itemId, int propId, out object property)
		{
			Trace trace = new Trace("GetExtObjectProperty", CTrace.traceComponents.Debugger, 5, traceSource);
			int hr = 0;

			// When the base holds an inner hierarchy, the request goes straight to the inner
			// project, so its own automation object is returned.
			if (null != this.innerHierarchy) 
			{
				hr = this.innerHierarchy.GetProperty(itemId, propId, out property);
			}
			else 
			{
				hr = base.GetProperty(itemId, propId, out property);
			}

			trace.exit(0, hr);
			return hr;
		}

		// Adds the debugger page to the configuration property pages
		private int GetConfigPropertyPagesProperty(uint itemId, int propId, out object property)
		{
			Trace trace = new Trace("GetConfigPropertyPagesProperty", CTrace.traceComponents.Debugger, 4, traceSource);
			int hr = 0;
			// A failing HRESULT from the base throws here instead of being returned to the caller.
			ErrorHandler.ThrowOnFailure(base.GetProperty(itemId, propId,  out property));
			string pageList = ((string) property).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			// The existing list is upper-cased with the invariant culture, and the page GUID is
			// appended in braced form. For example "{a1};{b2}" becomes "{A1};{B2};{<page guid>}".
			// An empty list gives a leading semicolon.
			property = pageList + ';' + typeof(DB2SQLDebuggerPropertyPage).GUID.ToString("B");
			hr = VSConstants.S_OK;
			trace.exit(0, hr);
			return hr;
		}

		int IVsProjectFlavorCfgProvider.CreateProjectFlavorCfg(IVsCfg pCfg, out IVsProjectFlavorCfg ppFlavorCfg)
		{
			Trace trace = new Trace("CreateProjectFlavorCfg", CTrace.traceComponents.Debugger, 2, traceSource);
			int hr = 0;

			IVsProjectFlavorCfg innerProjectFlavorCfg = null;

			// hr stays 0 (S_OK) whatever the inner call returns.
			if (this.innerCfgProvider != null)
			    this.innerCfgProvider.CreateProjectFlavorCfg(pCfg, out innerProjectFlavorCfg);

			DebuggerLauncherCfg flavorCfg = new DebuggerLauncherCfg(pCfg, innerProjectFlavorCfg);
			ppFlavorCfg = flavorCfg;

			trace.exit(0, hr);
			return hr;
		}
	}
}
