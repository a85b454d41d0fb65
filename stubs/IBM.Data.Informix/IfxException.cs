// Stand-in for the Informix ADO.NET provider's IfxException: the errors of the PostgreSQL server
// that stands in for Informix, with Informix's SQLSTATE and error number where they differ.
using System;
using System.Data.Common;
using System.Net.Sockets;
using Npgsql;

namespace IBM.Data.Informix
{
	[Serializable]
	public sealed class IfxException : DbException
	{
		internal IfxException(string message, int errorCode, Exception inner) : base(message, inner)
		{
			HResult = errorCode;
		}

		/// <summary>
		/// PostgreSQL's SQLSTATE where Informix's differs, with Informix's error number:
		/// {server state, Informix state, error number}.
		/// </summary>
		private static readonly string[,] States =
		{
			{ "28P01", "28000", "-951" },
			{ "28000", "28000", "-951" },
			{ "3D000", "08004", "-329" },
			{ "42P01", "42S02", "-206" },
			{ "42703", "42S22", "-217" },
			{ "42883", "42000", "-674" },
			{ "42P07", "42S01", "-310" },
			{ "42710", "42S01", "-310" },
			{ "42601", "42000", "-201" },
			{ "42501", "42000", "-272" },
			{ "23505", "23000", "-268" },
			{ "23503", "23000", "-691" },
			{ "23502", "23000", "-391" },
			{ "22P02", "22018", "-1213" },
			{ "22012", "22012", "-1202" },
			{ "40P01", "40001", "-143" },
			{ "57014", "HY008", "-213" },
		};

		/// <summary>The IfxException for an error of the server or of the connection to it.</summary>
		internal static Exception From(Exception e)
		{
			if (e is IfxException || e is InvalidOperationException && !(e is NpgsqlOperationInProgressException))
				return e;
			PostgresException pe = e as PostgresException;
			if (pe != null)
			{
				string state = pe.SqlState;
				int code = -1;
				for (int i = 0; i < States.GetLength(0); i++)
				{
					if (States[i, 0] == state)
					{
						state = States[i, 1];
						code = int.Parse(States[i, 2]);
						break;
					}
				}
				string text = pe.MessageText + (pe.Detail != null ? " " + pe.Detail : "");
				return new IfxException(string.Format("ERROR [{0}] ({1}) {2}  SQLSTATE={0}", state, code, text), code, e);
			}
			if (e is NpgsqlException || e is SocketException || e is TimeoutException)
				return new IfxException(string.Format("ERROR [08001] (-908) Attempt to connect to the database server failed. {0}  SQLSTATE=08001", e.Message), -908, e);
			return e;
		}
	}
}
