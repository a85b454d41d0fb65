// Stand-in for the Informix ADO.NET provider's IfxDataAdapter and IfxCommandBuilder: fill and
// update through IfxCommand on the PostgreSQL server that stands in for Informix.
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Informix
{
	/// <summary>
	/// Fill and update run through DbDataAdapter's own logic with IfxCommand. The real
	/// IfxDataAdapter also has constructors that take a command text with a connection or a
	/// connection string, and it exposes public RowUpdating and RowUpdated events. This stub has
	/// only the parameterless and IfxCommand constructors, and only an internal RowUpdating event,
	/// which the command builder hooks.
	/// </summary>
	public sealed class IfxDataAdapter : DbDataAdapter
	{
		internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

		public IfxDataAdapter()
		{
		}

		public IfxDataAdapter(IfxCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			EventHandler<RowUpdatingEventArgs> handler = RowUpdating;
			if (handler != null)
				handler(this, value);
		}
	}

	public sealed class IfxCommandBuilder : DbCommandBuilder
	{
		public IfxCommandBuilder()
		{
			QuotePrefix = "\"";
			QuoteSuffix = "\"";
		}

		public IfxCommandBuilder(IfxDataAdapter adapter) : this()
		{
			DataAdapter = adapter;
		}

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			object type = row[SchemaTableColumn.ProviderType];
			if (type is int)
				((IfxParameter)parameter).IfxType = (IfxType)(int)type;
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
			IfxDataAdapter ifx = (IfxDataAdapter)adapter;
			if (ifx == base.DataAdapter)
				ifx.RowUpdating -= OnRowUpdating;
			else
				ifx.RowUpdating += OnRowUpdating;
		}

		/// <summary>The IfxType of an Informix column type code (syscolumns.coltype, sysproccolumns.paramtype).</summary>
		private static IfxType TypeOfCode(int code)
		{
			switch (code % 256)
			{
			case 0: return IfxType.Char;
			case 1: return IfxType.SmallInt;
			case 2: case 6: return IfxType.Integer;
			case 3: return IfxType.Float;
			case 4: return IfxType.SmallFloat;
			case 5: return IfxType.Decimal;
			case 7: return IfxType.Date;
			case 8: return IfxType.Money;
			case 10: return IfxType.Timestamp;
			case 11: return IfxType.Byte;
			case 12: return IfxType.Text;
			case 17: case 18: return IfxType.Int8;
			case 43: return IfxType.LVarChar;
			case 45: return IfxType.Boolean;
			case 52: case 53: return IfxType.BigInt;
			default: return IfxType.VarChar;
			}
		}

		/// <summary>
		/// Fills the parameters of a stored procedure command from the server's catalog
		/// (informix.sysproccolumns), in their order; the values a routine returns are not parameters.
		/// </summary>
		public static void DeriveParameters(IfxCommand command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.CommandType != CommandType.StoredProcedure)
				throw new InvalidOperationException("DeriveParameters requires a command of type StoredProcedure.");
			string name = command.CommandText.Trim();
			string owner = null;
			int dot = name.LastIndexOf('.');
			if (dot > 0)
			{
				owner = Unquote(name.Substring(0, dot));
				name = name.Substring(dot + 1);
			}
			name = Unquote(name);
			IfxCommand query = new IfxCommand();
			query.Connection = command.Connection;
			query.CommandText = "SELECT c.paramname, c.paramtype, c.paramlen, c.paramattr FROM informix.sysproccolumns c"
				+ " WHERE c.paramattr IN (1, 2, 4) AND c.procid = (SELECT MIN(p.procid) FROM informix.sysprocedures p WHERE p.procname = ?"
				+ (owner == null ? "" : " AND p.owner = ?") + ") ORDER BY c.paramid";
			IfxParameter nameParameter = new IfxParameter();
			nameParameter.Value = name;
			query.Parameters.Add(nameParameter);
			if (owner != null)
			{
				IfxParameter ownerParameter = new IfxParameter();
				ownerParameter.Value = owner;
				query.Parameters.Add(ownerParameter);
			}
			command.Parameters.Clear();
			using (DbDataReader r = query.ExecuteReader())
			{
				while (r.Read())
				{
					IfxParameter p = new IfxParameter();
					p.ParameterName = r.IsDBNull(0) ? "" : r.GetString(0);
					p.IfxType = TypeOfCode(r.GetInt32(1));
					p.Size = r.IsDBNull(2) ? 0 : r.GetInt32(2);
					int attr = r.GetInt32(3);
					p.Direction = attr == 4 ? ParameterDirection.Output : attr == 2 ? ParameterDirection.InputOutput : ParameterDirection.Input;
					command.Parameters.Add(p);
				}
			}
			query.Dispose();
		}

		/// <summary>A name as the catalog holds it: quoted as written, else folded to lower case.</summary>
		private static string Unquote(string name)
		{
			name = name.Trim();
			if (name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"')
				return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
			return name.ToLowerInvariant();
		}
	}
}
