namespace IBM.Data.Tools.db2vwiz.clrsp.nongui
{
	/// <summary>
	/// File extensions of the DB2 database projects, in lower case (CLRSPManager compares the
	/// lower-cased project path with them).
	/// </summary>
	public class Constants
	{
		public const string IBM_DB2_PROJ_FILE_EXTENSION = ".db2p";
		public const string IBM_DB2_PROJ_FILE_EXTENSION2 = ".ibmdbp";
	}
}
