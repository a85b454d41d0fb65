namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for DB2Common.
	/// </summary>

	//*******************************************************************
	//!
	//! CLASS:   DB2Common
	//!
	//*******************************************************************
	public class DB2Common
	{
		/// <summary>
		/// This type has no members.
		/// </summary>
		public DB2Common()
		{
		}
	}
}
