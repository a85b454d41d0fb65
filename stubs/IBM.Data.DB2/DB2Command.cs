// Stand-in for the DB2 ADO.NET provider's DB2Command: runs the statement on the PostgreSQL server that
// stands in for DB2; ? markers take the parameters in order, DB2 forms are mapped by StandIn.SqlText.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.DB2
{
	public sealed class DB2Command : DbCommand, ICloneable
	{
		private string _commandText = "";
		private int _commandTimeout = 30;
		private CommandType _commandType = CommandType.Text;
		private DB2Connection _connection;
		private DB2Transaction _transaction;
		private readonly DB2ParameterCollection _parameters = new DB2ParameterCollection();
		private UpdateRowSource _updatedRowSource = UpdateRowSource.Both;
		private NpgsqlCommand _running;

		public DB2Command()
		{
		}

		public DB2Command(string commandText)
		{
			CommandText = commandText;
		}

		public DB2Command(string commandText, DB2Connection connection)
		{
			CommandText = commandText;
			_connection = connection;
		}

		public DB2Command(string commandText, DB2Connection connection, DB2Transaction transaction)
		{
			CommandText = commandText;
			_connection = connection;
			_transaction = transaction;
		}

		public override string CommandText
		{
			get { return _commandText; }
			set { _commandText = value ?? ""; }
		}

		public override int CommandTimeout
		{
			get { return _commandTimeout; }
			set { _commandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return _commandType; }
			set { _commandType = value; }
		}

		public new DB2Connection Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set { _connection = (DB2Connection)value; }
		}

		public new DB2ParameterCollection Parameters
		{
			get { return _parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		public new DB2Transaction Transaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = (DB2Transaction)value; }
		}

		[Browsable(false), DefaultValue(true), DesignOnly(true)]
		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _updatedRowSource; }
			set { _updatedRowSource = value; }
		}

		public new DB2Parameter CreateParameter()
		{
			return new DB2Parameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		public override void Cancel()
		{
			NpgsqlCommand running = _running;
			if (running != null)
				running.Cancel();
		}

		public override void Prepare()
		{
			if (_connection == null || !_connection.IsOpen)
				throw new InvalidOperationException("Prepare requires an open connection.");
		}

		/// <summary>
		/// Has the server prepare and describe the command's text without running it: a statement
		/// the server rejects throws as running it would. Gives the number of its parameter markers.
		/// </summary>
		internal int Describe()
		{
			if (_connection == null || !_connection.IsOpen)
				throw new InvalidOperationException("The command's connection is not open.");
			int markers;
			using (NpgsqlCommand cmd = new NpgsqlCommand(SqlText.Translate(_commandText, out markers), _connection.ServerConnection))
			{
				for (int i = 1; i <= markers; i++)
					cmd.Parameters.Add(new NpgsqlParameter(SqlText.MarkerName(i), NpgsqlTypes.NpgsqlDbType.Unknown) { Value = DBNull.Value });
				try
				{
					using (cmd.ExecuteReader(CommandBehavior.SchemaOnly))
					{
					}
				}
				catch (Exception e)
				{
					throw DB2Exception.From(e);
				}
			}
			return markers;
		}

		/// <summary>The PostgreSQL command for this one: the text mapped, parameters in marker order.</summary>
		private NpgsqlCommand Build()
		{
			if (_connection == null || !_connection.IsOpen)
				throw new InvalidOperationException("The command's connection is not open.");
			string text = _commandText;
			if (_commandType == CommandType.StoredProcedure)
			{
				StringBuilder call = new StringBuilder("CALL " + text.Trim() + "(");
				int n = 0;
				foreach (DB2Parameter p in _parameters)
				{
					if (p.Direction == ParameterDirection.ReturnValue)
						continue;
					call.Append(n++ == 0 ? "?" : ", ?");
				}
				text = call.Append(")").ToString();
			}
			else if (_commandType == CommandType.TableDirect)
			{
				text = "SELECT * FROM " + text;
			}
			int markers;
			NpgsqlCommand cmd = new NpgsqlCommand(SqlText.Translate(text, out markers), _connection.ServerConnection);
			// A command of a debug session never times out (DB2ConnPool.InternalOperation11).
			cmd.CommandTimeout = DB2ConnPool.DebugCommandTimeout > 0 && _connection.InternalProperty2.Length > 0 ? 0 : _commandTimeout;
			int marker = 0;
			foreach (DB2Parameter p in _parameters)
			{
				if (p.Direction == ParameterDirection.ReturnValue)
					continue;
				if (++marker > markers)
					break;
				cmd.Parameters.Add(p.ToServer(SqlText.MarkerName(marker)));
			}
			if (marker < markers)
				throw new DB2Exception(new DB2Error("Wrong number of parameters: the statement has " + markers + " markers.", "07004", -313));
			return cmd;
		}

		/// <summary>Sets output parameters from the row a CALL gives back.</summary>
		private void SetOutputs(DbDataReader r)
		{
			if (_commandType != CommandType.StoredProcedure || r.FieldCount == 0 || !r.Read())
				return;
			int field = 0;
			foreach (DB2Parameter p in _parameters)
			{
				if (p.Direction != ParameterDirection.Output && p.Direction != ParameterDirection.InputOutput)
					continue;
				if (field < r.FieldCount)
					p.Value = r.GetValue(field++);
			}
		}

		private bool HasOutputs
		{
			get
			{
				foreach (DB2Parameter p in _parameters)
					if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
						return true;
				return false;
			}
		}

		public override int ExecuteNonQuery()
		{
			using (NpgsqlCommand cmd = Build())
			{
				try
				{
					_running = cmd;
					if (HasOutputs)
					{
						using (NpgsqlDataReader r = cmd.ExecuteReader())
						{
							SetOutputs(r);
							return r.RecordsAffected;
						}
					}
					return cmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					throw DB2Exception.From(e);
				}
				finally
				{
					_running = null;
				}
			}
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader r = ExecuteReader())
			{
				return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
			}
		}

		public new DB2DataReader ExecuteReader()
		{
			return (DB2DataReader)ExecuteDbDataReader(CommandBehavior.Default);
		}

		public new DB2DataReader ExecuteReader(CommandBehavior behavior)
		{
			return (DB2DataReader)ExecuteDbDataReader(behavior);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			NpgsqlCommand cmd = Build();
			try
			{
				if (HasOutputs)
				{
					using (NpgsqlDataReader r = cmd.ExecuteReader())
						SetOutputs(r);
					behavior |= CommandBehavior.SchemaOnly;
				}
				return new DB2DataReader(cmd, cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection), (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null, _connection.CacheData);
			}
			catch (Exception e)
			{
				cmd.Dispose();
				throw DB2Exception.From(e);
			}
		}

		public object Clone()
		{
			DB2Command copy = new DB2Command(_commandText, _connection, _transaction);
			copy._commandType = _commandType;
			copy._commandTimeout = _commandTimeout;
			copy._updatedRowSource = _updatedRowSource;
			foreach (DB2Parameter p in _parameters)
				copy._parameters.Add(p.Clone());
			return copy;
		}
	}
}
