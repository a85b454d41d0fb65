/*
 * Supplies the flavor object that Visual Studio aggregates over a project. Each GetFlavoredObject
 * call creates a new DebuggerProjectFlavor that shares this factory's DebuggerPackage.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell.Flavor;

using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger
{
	[Guid("6d7439a7-afd5-49f8-bdc8-42ceec53b260")]
	[ComVisible(false)]
	public class ProjectFactory : FlavoredProjectFactoryBase
	{
		private static string traceSource = "";

		private DebuggerPackage debuggerPackage;

		public ProjectFactory(DebuggerPackage package)
		{
			Trace trace = new Trace("constructor", CTrace.traceComponents.Debugger, 4, traceSource);
			this.debuggerPackage = package;
			trace.exit(0, 0);
		}

		/// <summary>
		/// punkProject is not passed on here; the flavor gets its inner project later through
		/// SetInnerProject.
		/// </summary>
		protected override object GetFlavoredObject(IntPtr punkProject)
		{
			Trace trace = new Trace("GetFlavoredObject", CTrace.traceComponents.Debugger, 2, traceSource);
			DebuggerProjectFlavor provider = new DebuggerProjectFlavor(this.debuggerPackage);
			trace.exit(0, 0);
			return provider;
		}
	}
}
