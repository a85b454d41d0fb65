using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.Provider.Common; 

namespace IBM.Data.Tools.Provider.DB2
{
	//*******************************************************************
	//!
	//! CLASS:   DB2VSDiscovery
	//! PURPOSE: Implementation of VSDiscovery for DB2 Objects. It
	//!          inherits all of its functionality from VSDiscovery in 
	//!          the provider common library.
	//!
	//*******************************************************************
	public class DB2VSDiscovery : VSDiscovery
	{
		/// <summary>
		/// All behavior comes from VSDiscovery; this type only supplies the provider to the base
		/// constructor.
		/// </summary>
		public DB2VSDiscovery(VSProvider vsProvider)
			: base(vsProvider)
		{
		}
	}
}
