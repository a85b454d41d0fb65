using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vc2cs
{
	/// <summary>
	/// Summary description for LoadStringHelper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
	[Guid("e54063c1-a486-417d-ac28-f06ebd806e5f")]
	[ProgId("IBM.db2vc2cs.LoadStringHelper.2")]
	public class LoadStringHelper : ILoadStringHelper
	{
		/// <summary>
		/// Text that CNLS returns for a key known to be absent, used as the marker for a missing
		/// resource.
		/// </summary>
		private string m_magicNonExistentStringValue;
		private static string m_thisFile = "LoadStringHelper.cs";

		// trace component
		private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;

		private static CTrace m_LoadStringHelperTrace = new CTrace();
		private static CTrace m_DoLoadStringTrace     = new CTrace();

		///--------------------------------------------------------------------
		/// <summary>
		/// Trace the constructor
		/// </summary>
		///--------------------------------------------------------------------
		public LoadStringHelper()
		{
			m_LoadStringHelperTrace.enter("LoadStringHelper", m_traceComp, 
				(int)CTrace.vrb.REQUIRED, m_thisFile, 10);

			// The key is deliberately never defined, so whatever loadString returns for it is the
			// value it gives for any unknown key; adding this key to the resources would make
			// every lookup report success.
			m_magicNonExistentStringValue = CNLS.loadString("THIS_STRING_RESOURCE_DOES_NOT_EXIST_IN_THE_RESOURCE_FILE_AND_NO_ONE_SHOULD_EVER_ADD_IT_7b17302e-15b6-49be-9285-8044118b049e");
			
			m_LoadStringHelperTrace.exit(10, 0);			
		} // end of LoadStringHelper		
		
		//------------- VS COM Interface (syncronous calls) -------
		
		///--------------------------------------------------------------------
		/// <summary>
		/// Load a string resource; returns false if it does not exist
		/// </summary>
		///--------------------------------------------------------------------
		public bool DoLoadString(string    stringRef, out string outInfo)
		{
			m_DoLoadStringTrace.enter("DoLoadString", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 20);			

			outInfo = "";
			
			// The looked-up text is returned even for a missing key, so callers must check the
			// bool result rather than the string.
			outInfo = CNLS.loadString(stringRef);

			m_DoLoadStringTrace.exit(20, 0);

			// A real resource whose text happens to equal the missing-key marker would also be
			// reported as absent.
			return outInfo != m_magicNonExistentStringValue;
		} // end of DoLoadString
	} // end of LoadStringHelper
}
