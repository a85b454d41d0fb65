using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Designer;


namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// VS Connection Class for iSeries(AS400) V5R3.
	/// This class handles all the aspects of connection between VS and iSeries(AS400) database.
	/// </summary>
	public class	VSConnectionIv53	: VSConnectionI
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public		VSConnectionIv53()
		{
		}
		
		/// <summary>
		/// This function initializes provider specific data and initiates connection  to the database.
		/// </summary>
		/// <param name="vsProvider">VSProevider that created this connection.</param>
		/// <param name="dbConnection">Database connection object for the connection to the database. </param>
		override public void	InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
		{
			// Trace entry and exit bracket the whole setup so a failure in the base call shows up
			// between them.
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent._UTILS_AS400).TraceInfo);

			// The base connection must be set up first, because the DataConn built next takes this
			// connection as its owner.
			base.InitializeConnection(vsProvider, dbConnection);
			// Added the DataConn
			base.DataConn	=	new DataConnI(this,"AS", "05.03.0000"); 

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent._UTILS_AS400).TraceInfo);
		}
	}
	//	end of Public Class ...
}
