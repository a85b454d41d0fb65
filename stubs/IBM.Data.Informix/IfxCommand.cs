// Stand-in for the Informix ADO.NET provider's IfxCommand: runs the statement on the PostgreSQL
// server that stands in for Informix; ? markers take the parameters in order, Informix forms are
// mapped by StandIn.IfxSqlText.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.Informix
{
	/// <summary>
	/// Stands in for the Informix command by running it on a PostgreSQL server through Npgsql.
	/// Build maps the text with IfxSqlText.Translate, turns a stored procedure's name into CALL or
	/// a query of its rows after checking informix.sysprocedures on that server, and binds the
	/// parameters to the markers. Output and return parameters are filled from the one row the
	/// routine gives back.
	/// </summary>
	public sealed class IfxCommand : DbCommand
	{
		private string _commandText = "";
		private int _commandTimeout = 30;
		private CommandType _commandType = CommandType.Text;
		private IfxConnection _connection;
		private IfxTransaction _transaction;
		private readonly IfxParameterCollection _parameters = new IfxParameterCollection();
		private UpdateRowSource _updatedRowSource = UpdateRowSource.Both;
		private NpgsqlCommand _running;

		public IfxCommand()
		{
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

		public new IfxConnection Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set { _connection = (IfxConnection)value; }
		}

		public new IfxParameterCollection Parameters
		{
			get { return _parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = (IfxTransaction)value; }
		}

		[Browsable(false), DefaultValue(true), DesignOnly(true)]
		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _updatedRowSource; }
			set { _updatedRowSource = value; }
		}

		protected override DbParameter CreateDbParameter()
		{
			return new IfxParameter();
		}

		public override void Cancel()
		{
			NpgsqlCommand running = _running;
			if (running != null)
				running.Cancel();
		}

		/// <summary>
		/// Only checks that the connection is open and prepares nothing on the server, unlike the
		/// Informix provider's Prepare, which prepares the statement.
		/// </summary>
		public override void Prepare()
		{
			if (_connection == null || _connection.State != ConnectionState.Open)
				throw new InvalidOperationException("Prepare requires an open connection.");
		}

		/// <summary>
		/// The statement that runs a routine on the server: CALL for a procedure, a query of the
		/// function's rows for a routine that returns values.
		/// </summary>
		private string RoutineCall(int arguments)
		{
			string name = _commandText.Trim();
			StringBuilder call = new StringBuilder(IsProcedure(name, arguments) ? "CALL " : "SELECT * FROM ");
			call.Append(name).Append('(');
			for (int n = 0; n < arguments; n++)
				call.Append(n == 0 ? "?" : ", ?");
			return call.Append(')').ToString();
		}

		/// <summary>Whether the server holds a routine of the name that gives back no rows (a procedure).</summary>
		private bool IsProcedure(string name, int arguments)
		{
			string sql = "SELECT bool_or(prokind = 'p') FROM pg_proc WHERE oid IN (SELECT procid FROM informix.sysprocedures WHERE procname = @n"
				+ (arguments < 0 ? "" : " AND numargs = @c") + ")";
			using (NpgsqlCommand kind = new NpgsqlCommand(sql, _connection.ServerConnection))
			{
				int dot = name.LastIndexOf('.');
				string routine = (dot < 0 ? name : name.Substring(dot + 1)).Trim();
				kind.Parameters.AddWithValue("n", routine.StartsWith("\"") ? routine.Trim('"') : routine.ToLowerInvariant());
				kind.Parameters.AddWithValue("c", arguments);
				object result = kind.ExecuteScalar();
				return result is bool && (bool)result;
			}
		}

		/// <summary>The PostgreSQL command for this one: the text mapped, parameters in marker order.</summary>
		private NpgsqlCommand Build()
		{
			if (_connection == null || _connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The command's connection is not open.");
			string text = _commandText;
			if (_commandType == CommandType.StoredProcedure)
			{
				int arguments = 0;
				foreach (IfxParameter p in _parameters)
					if (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput)
						arguments++;
				text = RoutineCall(arguments);
			}
			else if (_commandType == CommandType.TableDirect)
			{
				text = "SELECT * FROM " + text;
			}
			else if (text.TrimStart().StartsWith("CALL ", StringComparison.OrdinalIgnoreCase) && text.IndexOf('(') > 0)
			{
				// CALL of a routine that gives back values: the server runs it as a query of its rows.
				string body = text.TrimStart().Substring(5);
				if (!IsProcedure(body.Substring(0, body.IndexOf('(')).Trim(), -1))
					text = "SELECT * FROM " + body;
			}
			int markers;
			NpgsqlCommand cmd = new NpgsqlCommand(IfxSqlText.Translate(text, out markers), _connection.ServerConnection);
			cmd.CommandTimeout = _commandTimeout;
			int marker = 0;
			foreach (IfxParameter p in _parameters)
			{
				if (p.Direction == ParameterDirection.ReturnValue || _commandType == CommandType.StoredProcedure && p.Direction == ParameterDirection.Output)
					continue;
				if (++marker > markers)
					break;
				cmd.Parameters.Add(p.ToServer(SqlText.MarkerName(marker)));
			}
			if (marker < markers)
			{
				cmd.Dispose();
				throw new IfxException("ERROR [07001] (-254) Too many or too few host variables given: the statement has " + markers + " markers.  SQLSTATE=07001", -254, null);
			}
			return cmd;
		}

		/// <summary>Sets output and return parameters from the row a routine gives back.</summary>
		private void SetOutputs(DbDataReader r)
		{
			if (_commandType != CommandType.StoredProcedure || r.FieldCount == 0 || !r.Read())
				return;
			int field = 0;
			foreach (IfxParameter p in _parameters)
			{
				if (p.Direction == ParameterDirection.Input)
					continue;
				if (field < r.FieldCount)
					p.Value = r.GetValue(field++);
			}
		}

		private bool HasOutputs
		{
			get
			{
				if (_commandType != CommandType.StoredProcedure)
					return false;
				foreach (IfxParameter p in _parameters)
					if (p.Direction != ParameterDirection.Input)
						return true;
				return false;
			}
		}

		public override int ExecuteNonQuery()
		{
			NpgsqlCommand cmd = null;
			try
			{
				cmd = Build();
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
				throw IfxException.From(e);
			}
			finally
			{
				_running = null;
				if (cmd != null)
					cmd.Dispose();
			}
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader r = ExecuteReader())
			{
				return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			NpgsqlCommand cmd = null;
			try
			{
				cmd = Build();
				if (HasOutputs)
				{
					using (NpgsqlDataReader r = cmd.ExecuteReader())
						SetOutputs(r);
					behavior |= CommandBehavior.SchemaOnly;
				}
				return new IfxDataReader(cmd, cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection), (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null);
			}
			catch (Exception e)
			{
				if (cmd != null)
					cmd.Dispose();
				throw IfxException.From(e);
			}
		}
	}
}
