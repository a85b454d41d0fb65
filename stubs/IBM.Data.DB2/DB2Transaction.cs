// Stand-in for the DB2 ADO.NET provider's DB2Transaction: a transaction on the PostgreSQL server
// that stands in for DB2.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2
{
	public sealed class DB2Transaction : DbTransaction
	{
		private readonly DB2Connection _connection;
		private readonly NpgsqlTransaction _transaction;

		internal DB2Transaction(DB2Connection connection, NpgsqlTransaction transaction)
		{
			_connection = connection;
			_transaction = transaction;
		}

		public new DB2Connection Connection
		{
			get { return _connection; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return _transaction.IsolationLevel; }
		}

		public override void Commit()
		{
			try
			{
				_transaction.Commit();
			}
			catch (Exception e)
			{
				throw DB2Exception.From(e);
			}
		}

		public override void Rollback()
		{
			try
			{
				_transaction.Rollback();
			}
			catch (Exception e)
			{
				throw DB2Exception.From(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_transaction.Dispose();
			base.Dispose(disposing);
		}
	}
}
