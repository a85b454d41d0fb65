// Stand-in for the DB2 ADO.NET provider's DB2Command: runs the statement on the PostgreSQL server that
// stands in for DB2; ? markers take the parameters in order (@NAME markers the parameter of that
// name), DB2 forms (and the CREATE PROCEDURE statement a call of SYSPROC.DSNTPSMP hands on) are
// mapped by StandIn.SqlText and StandIn.SqlRoutine. The commands of one connection from several
// threads run one at a time, as DB2's client runs them.
using System;
using System.Collections.Generic;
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
		private readonly List<DB2Parameter> _bound = new List<DB2Parameter>();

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
			List<string> names;
			lock (Serial)
			{
				_connection.Release();
				using (NpgsqlCommand cmd = new NpgsqlCommand(ServerText(_commandText, out markers, out names), _connection.ServerConnection))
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
			}
			return markers;
		}

		/// <summary>
		/// What a command holds while it runs: its connection's server connection, so that the
		/// commands of one connection (and their readers' reads) from two threads run one after the
		/// other, as DB2's client runs them.
		/// </summary>
		private object Serial
		{
			get { return _connection == null || _connection.ServerConnection == null ? (object)this : _connection.ServerConnection; }
		}

		/// <summary>
		/// The server's text of a DB2 statement: its own forms (StandIn/SqlRoutine.cs: routines, specific
		/// names, ..., ALTER PROCEDURE as the connection's server has it) or the mapped text (StandIn/SqlText.cs).
		/// </summary>
		private string ServerText(string text, out int markers, out List<string> names)
		{
			// A COMMIT or ROLLBACK in a transaction ends its unit of work and the transaction goes on, as on DB2.
			string end = text.Trim().TrimEnd(';').Trim().ToUpperInvariant();
			if ((end == "COMMIT" || end == "ROLLBACK") && _connection.Transaction != null && _connection.Transaction.Connection != null)
				text = end + " AND CHAIN";
			string routine = SqlRoutine.Translate(text, _connection.eServerType == DB2ServerType.DB2_400);
			if (routine == null)
				return SqlText.Translate(text, out markers, out names);
			markers = 0;
			names = new List<string>();
			return routine;
		}

		/// <summary>
		/// The PostgreSQL command for this one: the text mapped, parameters in marker order (a named
		/// marker takes the parameter of its name).
		/// </summary>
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
			List<string> names;
			_connection.Release();
			_connection.Debugged |= text.IndexOf("PSMD_SET_SESSION", StringComparison.OrdinalIgnoreCase) >= 0;
			NpgsqlCommand cmd = new NpgsqlCommand(ServerText(text, out markers, out names), _connection.ServerConnection);
			// A command of a debug session never times out (DB2ConnPool.InternalOperation11).
			cmd.CommandTimeout = DB2ConnPool.DebugCommandTimeout > 0 && _connection.InternalProperty2.Length > 0 ? 0 : _commandTimeout;
			_bound.Clear();
			bool build = SqlRoutine.IsBuild(text);
			int next = 0;
			for (int marker = 1; marker <= markers; marker++)
			{
				DB2Parameter p = names[marker - 1] == null ? null : Named(names[marker - 1]);
				while (p == null && next < _parameters.Count)
					if (_parameters[next++].Direction != ParameterDirection.ReturnValue)
						p = _parameters[next - 1];
				if (p == null)
					throw new DB2Exception(new DB2Error("Wrong number of parameters: the statement has " + markers + " markers.", "07004", -313));
				_bound.Add(p);
				NpgsqlParameter value = p.ToServer(SqlText.MarkerName(marker));
				// SYSPROC.DSNTPSMP's source goes to the server's text, as the statement sent alone does
				// (an ALTER_REBUILD's, the procedure's new body).
				if (build && marker == 3 && value.Value is string)
					value.Value = (Convert.ToString(_bound[0].Value).StartsWith("ALTER_REBUILD") ? SqlRoutine.Rebuild((string)value.Value) : SqlRoutine.Translate((string)value.Value)) ?? value.Value;
				cmd.Parameters.Add(value);
			}
			return cmd;
		}

		/// <summary>The parameter a named marker (@NAME) takes: named @NAME or NAME.</summary>
		private DB2Parameter Named(string marker)
		{
			foreach (DB2Parameter p in _parameters)
				if (string.Equals(p.ParameterName, marker, StringComparison.OrdinalIgnoreCase) || string.Equals(p.ParameterName, marker.Substring(1), StringComparison.OrdinalIgnoreCase))
					return p;
			return null;
		}

		/// <summary>
		/// Whether the command calls a procedure (a CALL statement, or a stored procedure's name); not
		/// U2's CALL *PROGRAM, a query.
		/// </summary>
		private bool IsCall
		{
			get
			{
				List<SqlText.Token> t = SqlText.Tokenize(_commandText);
				int first = SqlText.Next(t, -1), next = SqlText.Next(t, first);
				return _commandType == CommandType.StoredProcedure || SqlText.IsWord(t, first, "CALL") && !(next >= 0 && t[next].Text == "*");
			}
		}

		/// <summary>
		/// Runs a CALL: the row it gives back holds the procedure's OUT and INOUT values, which go to
		/// the output parameters bound to its markers, in order, and the cursors it left open WITH
		/// RETURN (its refcursor values), whose rows are the reader's result sets. The cursors live in
		/// a transaction: the call's own when the connection is in none (rolled back when only the
		/// result sets' schema is asked for).
		/// </summary>
		private DB2DataReader Call(NpgsqlCommand cmd, CommandBehavior behavior)
		{
			NpgsqlTransaction own = null;
			try
			{
				own = _connection.ServerConnection.BeginTransaction();
			}
			catch (InvalidOperationException)
			{
			}
			try
			{
				List<string> cursors = new List<string>();
				using (NpgsqlDataReader r = cmd.ExecuteReader())
				{
					List<DB2Parameter> outputs = _bound.FindAll(p => p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput);
					for (int i = 0, k = 0, row = r.FieldCount > 0 && r.Read() ? r.FieldCount : 0; i < row; i++)
					{
						if (r.GetDataTypeName(i) == "refcursor")
						{
							if (!r.IsDBNull(i))
								cursors.Add(r.GetString(i));
						}
						else if (k < outputs.Count)
							outputs[k++].Value = r.GetValue(i);
					}
				}
				DB2DataReader result = new DB2DataReader(null, null, null, _connection.CacheData);
				if (cursors.Count > 0)
				{
					StringBuilder fetch = new StringBuilder(), close = new StringBuilder();
					foreach (string cursor in cursors)
					{
						fetch.Append("FETCH ALL FROM \"").Append(cursor.Replace("\"", "\"\"")).Append("\";");
						close.Append("CLOSE \"").Append(cursor.Replace("\"", "\"\"")).Append("\";");
					}
					NpgsqlCommand rows = new NpgsqlCommand(fetch.ToString(), _connection.ServerConnection);
					result = new DB2DataReader(rows, rows.ExecuteReader(), null, _connection.CacheData);
					result.Buffer();
					if (own == null)
						using (NpgsqlCommand done = new NpgsqlCommand(close.ToString(), _connection.ServerConnection))
							done.ExecuteNonQuery();
				}
				if (own != null && (behavior & CommandBehavior.SchemaOnly) != 0)
					own.Rollback();
				else if (own != null)
					own.Commit();
				return result;
			}
			catch
			{
				if (own != null && own.Connection != null)
					own.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Runs a statement as DB2 does in a transaction: a statement that fails is undone alone and
		/// the transaction goes on (PostgreSQL would abort the whole transaction), through a savepoint.
		/// </summary>
		private T Statement<T>(Func<T> run)
		{
			NpgsqlTransaction transaction = _connection.Transaction;
			if (transaction == null || transaction.Connection == null)
				return run();
			transaction.Save("db2statement");
			try
			{
				return run();
			}
			catch (PostgresException)
			{
				transaction.Rollback("db2statement");
				throw;
			}
		}

		public override int ExecuteNonQuery()
		{
			lock (Serial)
			using (NpgsqlCommand cmd = Build())
			{
				try
				{
					_running = cmd;
					if (IsCall)
					{
						using (DB2DataReader r = Statement(() => Call(cmd, CommandBehavior.Default)))
							return -1;
					}
					return Statement(cmd.ExecuteNonQuery);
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
			lock (Serial)
			{
				NpgsqlCommand cmd = Build();
				try
				{
					DB2DataReader reader;
					if (IsCall)
					{
						using (cmd)
							reader = Statement(() => Call(cmd, behavior));
						reader.CloseWith((behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null);
					}
					else
						reader = new DB2DataReader(cmd, Statement(() => cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection)), (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null, _connection.CacheData);
					_connection.Reading(reader);
					return reader;
				}
				catch (Exception e)
				{
					cmd.Dispose();
					throw DB2Exception.From(e);
				}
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
