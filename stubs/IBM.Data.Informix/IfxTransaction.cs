// Stand-in for the Informix ADO.NET provider's IfxTransaction: a transaction on the PostgreSQL
// server that stands in for Informix.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.Informix
{
	public sealed class IfxTransaction : DbTransaction
	{
		private readonly IfxConnection _connection;
		private readonly NpgsqlTransaction _transaction;

		internal IfxTransaction(IfxConnection connection, NpgsqlTransaction transaction)
		{
			_connection = connection;
			_transaction = transaction;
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
				throw IfxException.From(e);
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
				throw IfxException.From(e);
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
