// Stand-in for the db2vstrt type library of the native DB2 add-in (db2vstrt91): the VSIP helper that
// the native package registers with COM, and the accessor that hands out its global instance.
// The native add-in is not part of this tree, so asking for the global helper fails as COM does
// when a class is not registered (REGDB_E_CLASSNOTREG); the callers take their COMException branch.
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
		const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public VSIPHelper GetGlobalVSIPHelper()
		{
			throw new COMException("Class not registered: the native DB2 add-in (db2vstrt) is not installed.", REGDB_E_CLASSNOTREG);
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
