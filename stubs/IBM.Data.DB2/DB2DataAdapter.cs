// Stand-in for the DB2 ADO.NET provider's DB2DataAdapter and DB2CommandBuilder: fill and update
// through DB2Command on the PostgreSQL server that stands in for DB2.
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
	public sealed class DB2DataAdapter : DbDataAdapter
	{
		/// <summary>
		/// The library's DB2DataAdapter exposes RowUpdating and RowUpdated as public events. In
		/// this stub, RowUpdating is internal, so only code in this assembly, such as
		/// DB2CommandBuilder, can subscribe to it, and no RowUpdated event is declared.
		/// </summary>
		internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

		public DB2DataAdapter()
		{
		}

		public DB2DataAdapter(DB2Command selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public DB2DataAdapter(string selectCommandText, DB2Connection selectConnection)
		{
			SelectCommand = new DB2Command(selectCommandText, selectConnection);
		}

		public DB2DataAdapter(string selectCommandText, string selectConnectionString)
		{
			SelectCommand = new DB2Command(selectCommandText, new DB2Connection(selectConnectionString));
		}

		/// <summary>The tools' description of what the select command gives back (result sets, table mappings), as XML.</summary>
		public string SelectShape { get; set; }

		public new DB2Command SelectCommand
		{
			get { return (DB2Command)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new DB2Command InsertCommand
		{
			get { return (DB2Command)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new DB2Command UpdateCommand
		{
			get { return (DB2Command)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new DB2Command DeleteCommand
		{
			get { return (DB2Command)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			EventHandler<RowUpdatingEventArgs> handler = RowUpdating;
			if (handler != null)
				handler(this, value);
		}
	}

	public sealed class DB2CommandBuilder : DbCommandBuilder
	{
		public DB2CommandBuilder()
		{
			// DB2ConnPool.SetQuoteIgnore(1): identifiers are left unquoted.
			QuotePrefix = DB2ConnPool.QuoteIgnore ? "" : "\"";
			QuoteSuffix = DB2ConnPool.QuoteIgnore ? "" : "\"";
		}

		public DB2CommandBuilder(DB2DataAdapter adapter) : this()
		{
			DataAdapter = adapter;
		}

		public new DB2DataAdapter DataAdapter
		{
			get { return (DB2DataAdapter)base.DataAdapter; }
			set { base.DataAdapter = value; }
		}

		public new DB2Command GetInsertCommand() { return (DB2Command)base.GetInsertCommand(); }
		public new DB2Command GetInsertCommand(bool useColumnsForParameterNames) { return (DB2Command)base.GetInsertCommand(useColumnsForParameterNames); }
		public new DB2Command GetUpdateCommand() { return (DB2Command)base.GetUpdateCommand(); }
		public new DB2Command GetUpdateCommand(bool useColumnsForParameterNames) { return (DB2Command)base.GetUpdateCommand(useColumnsForParameterNames); }
		public new DB2Command GetDeleteCommand() { return (DB2Command)base.GetDeleteCommand(); }
		public new DB2Command GetDeleteCommand(bool useColumnsForParameterNames) { return (DB2Command)base.GetDeleteCommand(useColumnsForParameterNames); }

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			object type = row[SchemaTableColumn.ProviderType];
			if (type is int)
				((DB2Parameter)parameter).DB2Type = (DB2Type)(int)type;
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "?";
		}

		private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			DB2DataAdapter db2 = (DB2DataAdapter)adapter;
			if (db2 == base.DataAdapter)
				db2.RowUpdating -= OnRowUpdating;
			else
				db2.RowUpdating += OnRowUpdating;
		}

		/// <summary>
		/// Fills the parameters of a stored procedure command from the server's catalog
		/// (SYSCAT.ROUTINEPARMS), in their order. A text command is prepared and described by the
		/// server (a wrong statement throws; nothing runs) and gets an input parameter per marker.
		/// </summary>
		public static void DeriveParameters(DB2Command command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.CommandType == CommandType.Text)
			{
				int markers = command.Describe();
				command.Parameters.Clear();
				for (int i = 1; i <= markers; i++)
					command.Parameters.Add(new DB2Parameter("PARAM" + i, DB2Type.VarChar));
				return;
			}
			if (command.CommandType != CommandType.StoredProcedure)
				throw new InvalidOperationException("DeriveParameters requires a command of type StoredProcedure or Text.");
			string name = command.CommandText.Trim();
			string schema = null;
			int dot = name.LastIndexOf('.');
			if (dot > 0)
			{
				schema = Unquote(name.Substring(0, dot));
				name = name.Substring(dot + 1);
			}
			name = Unquote(name);
			DB2Command query = new DB2Command("SELECT PARMNAME, TYPENAME, LENGTH, SCALE, ROWTYPE FROM SYSCAT.ROUTINEPARMS"
				+ " WHERE ROUTINETYPE = 'P' AND ROWTYPE IN ('P', 'O', 'B') AND ROUTINENAME = ?"
				+ " AND ROUTINESCHEMA = " + (schema == null ? "CURRENT SCHEMA" : "?")
				+ " AND SPECIFICNAME = (SELECT MIN(SPECIFICNAME) FROM SYSCAT.ROUTINES R WHERE R.ROUTINETYPE = 'P' AND R.ROUTINENAME = ?"
				+ " AND R.ROUTINESCHEMA = " + (schema == null ? "CURRENT SCHEMA" : "?") + ") ORDER BY ORDINAL", command.Connection);
			query.Parameters.Add("NAME", DB2Type.VarChar).Value = name;
			if (schema != null)
				query.Parameters.Add("SCHEMA", DB2Type.VarChar).Value = schema;
			query.Parameters.Add("NAME2", DB2Type.VarChar).Value = name;
			if (schema != null)
				query.Parameters.Add("SCHEMA2", DB2Type.VarChar).Value = schema;
			command.Parameters.Clear();
			using (DB2DataReader r = query.ExecuteReader())
			{
				while (r.Read())
				{
					DB2Parameter p = new DB2Parameter(r.IsDBNull(0) ? "" : r.GetString(0), DB2DataReader.Db2TypeOf(r.GetString(1).ToLowerInvariant()));
					p.Size = r.IsDBNull(2) ? 0 : r.GetInt32(2);
					// DB2Parameter in this stub does not override Scale, so DbParameter's own
					// property applies: it ignores the value set and reads back 0. Derived
					// parameters therefore carry no scale, unlike the library's DB2Parameter,
					// which keeps it.
					p.Scale = r.IsDBNull(3) ? (byte)0 : (byte)r.GetInt32(3);
					string rowType = r.GetString(4);
					p.Direction = rowType == "O" ? ParameterDirection.Output : rowType == "B" ? ParameterDirection.InputOutput : ParameterDirection.Input;
					command.Parameters.Add(p);
				}
			}
			query.Dispose();
		}

		private static string Unquote(string name)
		{
			name = name.Trim();
			if (name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"')
				return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
			return name.ToUpperInvariant();
		}
	}
}
