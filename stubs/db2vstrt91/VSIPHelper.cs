// Stand-in for the db2vstrt type library of the native DB2 add-in (db2vstrt91): the VSIP helper that
// the native package registers with COM, and the accessor that hands out its global instance.
// The native add-in is not part of this tree: its helper hands out the shell's DTE, as the native
// package does from inside Visual Studio, and its DB2 project system is not there, so the project
// calls fail as COM does for a member not implemented (E_NOTIMPL); the callers take their
// COMException branch.
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vstrt
{
	public interface VSIPHelper
	{
		void ProcessDB2ProjectXML(string projectXml, string scriptContents, out int code, out string outXml);
		string GetAllDB2ProjectNames();
		string GetDB2ProjectCatalog(string projectName);
		object GetDTEInstance();
	}

	public interface IVSIPHelperAccessor
	{
		VSIPHelper GetGlobalVSIPHelper();
	}

	public class VSIPHelperAccessor : IVSIPHelperAccessor
	{
		public VSIPHelper GetGlobalVSIPHelper()
		{
			return new NativeHelper();
		}

		/// <summary>The native add-in's helper: the shell's DTE; no DB2 projects.</summary>
		private class NativeHelper : VSIPHelper
		{
			const int E_NOTIMPL = unchecked((int)0x80004001);

			public void ProcessDB2ProjectXML(string projectXml, string scriptContents, out int code, out string outXml)
			{
				throw new COMException("The native DB2 add-in's project system is not installed.", E_NOTIMPL);
			}

			public string GetAllDB2ProjectNames()
			{
				throw new COMException("The native DB2 add-in's project system is not installed.", E_NOTIMPL);
			}

			public string GetDB2ProjectCatalog(string projectName)
			{
				throw new COMException("The native DB2 add-in's project system is not installed.", E_NOTIMPL);
			}

			public object GetDTEInstance()
			{
				return Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SDTE));
			}
		}
	}

	public class VSIPHelperAccessorClass : VSIPHelperAccessor
	{
	}

	/// <summary>The add-in's own service provider interface; the code only passes it on.</summary>
	public interface IServiceProvider
	{
	}
}
