/*
 * Abstract base that keeps an OleDbConnection handed in through SetConnection.
 */
using System.Data.OleDb;
namespace IBM.Data.Tools.Db2Vdbax
{
	public abstract class ConnectionHolderBase
	{
		public void SetConnection (OleDbConnection connection)
		{
			this.connection = connection;
		}

		private OleDbConnection connection;
	}
}
