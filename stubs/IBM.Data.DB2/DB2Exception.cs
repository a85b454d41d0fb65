// Stand-in for the DB2 ADO.NET provider's DB2Exception, DB2ErrorCollection and DB2Error: the errors
// of the PostgreSQL server that stands in for DB2, with DB2's SQLSTATE and SQLCODE where they differ.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Net.Sockets;
using Npgsql;

namespace IBM.Data.DB2
{
	[Serializable]
	public sealed class DB2Exception : DbException
	{
		private readonly DB2ErrorCollection _errors = new DB2ErrorCollection();

		internal DB2Exception(DB2Error error) : this(error, null)
		{
		}

		internal DB2Exception(DB2Error error, Exception inner) : base(error.Message, inner)
		{
			_errors.Add(error);
			HResult = error.NativeError;
		}

		public DB2ErrorCollection Errors
		{
			get { return _errors; }
		}

		public override string Message
		{
			get { return _errors.Count > 0 ? _errors[0].Message : base.Message; }
		}

		/// <summary>
		/// PostgreSQL's SQLSTATE where DB2's differs, with DB2's SQLCODE: {server state, DB2 state, SQLCODE}.
		/// </summary>
		private static readonly string[,] States =
		{
			{ "28P01", "08001", "-30082" },
			{ "28000", "08001", "-30082" },
			{ "3D000", "08004", "-1013" },
			{ "42P01", "42704", "-204" },
			{ "42704", "42704", "-204" },
			{ "3F000", "42704", "-204" },
			{ "42883", "42884", "-440" },
			{ "42703", "42703", "-206" },
			{ "42P07", "42710", "-601" },
			{ "42710", "42710", "-601" },
			{ "42723", "42723", "-454" },
			{ "42724", "42724", "-444" },
			{ "42P06", "42710", "-601" },
			{ "42601", "42601", "-104" },
			{ "42501", "42501", "-551" },
			{ "23505", "23505", "-803" },
			{ "23503", "23503", "-530" },
			{ "23502", "23502", "-407" },
			{ "23514", "23513", "-545" },
			{ "22001", "22001", "-302" },
			{ "22003", "22003", "-413" },
			{ "22P02", "22018", "-420" },
			{ "22012", "22012", "-802" },
			{ "2BP01", "42893", "-478" },
			{ "40P01", "40001", "-911" },
			{ "57014", "57014", "-952" },
		};

		/// <summary>The DB2Exception for an error of the server or of the connection to it.</summary>
		internal static Exception From(Exception e)
		{
			if (e is DB2Exception || e is InvalidOperationException && !(e is NpgsqlOperationInProgressException))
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
				string message = code == -1 ? string.Format("{0}  SQLSTATE={1}", text, state) : string.Format("SQL{0:0000}N  {1}  SQLSTATE={2}", -code, text, state);
				return new DB2Exception(new DB2Error(message, state, code), e);
			}
			if (e is NpgsqlException || e is SocketException || e is TimeoutException)
				return new DB2Exception(new DB2Error(string.Format("SQL30081N  A communication error has been detected. {0}  SQLSTATE=08001", e.Message), "08001", -30081), e);
			return e;
		}
	}

	[Serializable]
	public sealed class DB2Error
	{
		private readonly string _message;
		private readonly string _sqlState;
		private readonly int _nativeError;

		internal DB2Error(string message, string sqlState, int nativeError)
		{
			_message = message;
			_sqlState = sqlState;
			_nativeError = nativeError;
		}

		public string Message { get { return _message; } }
		public string SQLState { get { return _sqlState; } }
		public int NativeError { get { return _nativeError; } }
		public string Source { get { return "IBM.Data.DB2"; } }

		public override string ToString()
		{
			return _message;
		}
	}

	[Serializable]
	public sealed class DB2ErrorCollection : ICollection
	{
		private readonly List<DB2Error> _errors = new List<DB2Error>();

		internal void Add(DB2Error error)
		{
			_errors.Add(error);
		}

		public DB2Error this[int index] { get { return _errors[index]; } }
		public int Count { get { return _errors.Count; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
		public void CopyTo(Array array, int index) { ((ICollection)_errors).CopyTo(array, index); }
		public IEnumerator GetEnumerator() { return _errors.GetEnumerator(); }
	}
}
