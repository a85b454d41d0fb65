using System.Data.OleDb;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// This class encapsulates a database MetaData containment object. Utilized
	/// by the data object model.
	/// </summary>
	public abstract class DbCatalog
	{
		/// <summary>
		/// The connection is supplied from outside through setAdoConnection. This class never opens
		/// or closes it.
		/// </summary>
		private OleDbConnection
			adoConn;

		public void setAdoConnection(OleDbConnection usrAdoConn)
		{
			adoConn = usrAdoConn;
		}
		/// <summary>
		/// Protected constructor, keep this object from being instantiated via the
		/// traditional means.
		/// </summary>
		protected DbCatalog()
		{
		}
	} // end public class DbCatalog
} // end namespace IBM.Data.Tools.db2vdbax
