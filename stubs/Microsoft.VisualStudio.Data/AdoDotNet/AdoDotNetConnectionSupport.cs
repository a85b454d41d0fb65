// Stand-in for Visual Studio's DDEX 1.0 ADO.NET connection support
// (Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetConnectionSupport), written from the overrides
// and calls of the add-in's provider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>
	/// Connection support over an ADO.NET provider: the connection is made by the provider's
	/// DbProviderFactory (found by its invariant name) and commands run on it into DataReaders.
	/// </summary>
	public class AdoDotNetConnectionSupport : DataConnectionSupport
	{
		private readonly string _providerInvariantName;
		private DbProviderFactory _factory;
		private DbConnection _connection;
		private string _connectionString;
		private DbCommand _baseCommand;
		private IDbCommand _executingCommand;
		private readonly List<DbCommand> _preparedCommands = new List<DbCommand>();
		private readonly Stack<DbTransaction> _transactions = new Stack<DbTransaction>();

		public AdoDotNetConnectionSupport(string providerInvariantName)
		{
			if (providerInvariantName == null)
			{
				throw new ArgumentNullException("providerInvariantName");
			}
			_providerInvariantName = providerInvariantName;
		}

		/// <summary>The ADO.NET factory registered under the provider's invariant name.</summary>
		internal DbProviderFactory ProviderFactory
		{
			get
			{
				if (_factory == null)
				{
					_factory = DbProviderFactories.GetFactory(_providerInvariantName);
				}
				return _factory;
			}
		}

		/// <summary>The ADO.NET connection.</summary>
		protected DbConnection Connection
		{
			get { return _connection; }
		}

		/// <summary>The command last made for Execute and the like.</summary>
		protected DbCommand BaseCommand
		{
			get { return _baseCommand; }
		}

		/// <summary>The command running now, or null.</summary>
		protected IDbCommand ExecutingCommand
		{
			get { return _executingCommand; }
			set { _executingCommand = value; }
		}

		/// <summary>The commands prepared by Prepare, run again when their text is executed.</summary>
		protected IList PreparedCommands
		{
			get { return _preparedCommands; }
		}

		/// <summary>The innermost open transaction, or null.</summary>
		protected DbTransaction Transaction
		{
			get { return _transactions.Count > 0 ? _transactions.Peek() : null; }
		}

		public override string ConnectionString
		{
			get { return _connection != null ? _connection.ConnectionString : _connectionString; }
			set
			{
				_connectionString = value;
				if (_connection != null)
				{
					_connection.ConnectionString = value;
				}
			}
		}

		public virtual int CurrentTransactionLevel
		{
			get { return _transactions.Count; }
		}

		public override object ProviderObject
		{
			get { return _connection; }
		}

		public override DataConnectionState State
		{
			get
			{
				return (_connection != null && (_connection.State & ConnectionState.Open) != 0)
					? DataConnectionState.Open : DataConnectionState.Closed;
			}
		}

		/// <summary>
		/// Takes the given ADO.NET connection, or makes one with the provider's factory when
		/// given null; a connection string set before is handed on.
		/// </summary>
		public override void Initialize(object providerObject)
		{
			DbConnection connection;
			if (providerObject == null)
			{
				connection = ProviderFactory.CreateConnection();
			}
			else
			{
				connection = providerObject as DbConnection;
				if (connection == null)
				{
					throw new ArgumentException("The provider object is no ADO.NET connection.", "providerObject");
				}
			}
			if (_connectionString != null && connection.State == ConnectionState.Closed)
			{
				connection.ConnectionString = _connectionString;
			}
			_connection = connection;
		}

		/// <summary>
		/// Opens the ADO.NET connection (made first when there is none); the base cannot tell
		/// which failures the user could mend, so every failure is thrown.
		/// </summary>
		public override bool Open(bool doPromptCheck)
		{
			if (_connection == null)
			{
				Initialize(null);
			}
			if (State != DataConnectionState.Open)
			{
				_connection.Open();
			}
			return true;
		}

		public override void Close()
		{
			while (_transactions.Count > 0)
			{
				_transactions.Pop().Dispose();
			}
			foreach (DbCommand command in _preparedCommands)
			{
				command.Dispose();
			}
			_preparedCommands.Clear();
			if (_connection != null)
			{
				_connection.Close();
			}
		}

		public virtual int BeginTransaction()
		{
			_transactions.Push(_connection.BeginTransaction());
			return _transactions.Count;
		}

		public virtual int CommitTransaction()
		{
			using (DbTransaction transaction = _transactions.Pop())
			{
				transaction.Commit();
			}
			return _transactions.Count;
		}

		public virtual int RollbackTransaction()
		{
			using (DbTransaction transaction = _transactions.Pop())
			{
				transaction.Rollback();
			}
			return _transactions.Count;
		}

		/// <summary>
		/// Compares two dotted version strings part by part (numbers as numbers): -1 when
		/// versionA is older, 0 when equal, 1 when newer.
		/// </summary>
		public virtual int CompareVersions(string versionA, string versionB)
		{
			string[] a = (versionA ?? string.Empty).Split('.');
			string[] b = (versionB ?? string.Empty).Split('.');
			for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
			{
				string partA = i < a.Length ? a[i].Trim() : "0";
				string partB = i < b.Length ? b[i].Trim() : "0";
				long numberA, numberB;
				int result;
				if (long.TryParse(partA, out numberA) && long.TryParse(partB, out numberB))
				{
					result = numberA.CompareTo(numberB);
				}
				else
				{
					result = string.CompareOrdinal(partA, partB);
				}
				if (result != 0)
				{
					return result < 0 ? -1 : 1;
				}
			}
			return 0;
		}

		public virtual DataParameter CreateParameter()
		{
			return new AdoDotNetParameter(_providerInvariantName);
		}

		/// <summary>The parameters of a stored procedure, as the provider's command builder derives them.</summary>
		public virtual DataParameter[] DeriveParameters(string command, int commandType, int commandTimeout)
		{
			DbCommand dbCommand = MakeCommand(command, commandType, null, commandTimeout);
			DbCommandBuilder builder = ProviderFactory.CreateCommandBuilder();
			MethodInfo derive = builder == null ? null : builder.GetType().GetMethod("DeriveParameters",
				BindingFlags.Public | BindingFlags.Static, null, new Type[] { dbCommand.GetType() }, null);
			if (derive == null)
			{
				throw new NotSupportedException("The provider " + _providerInvariantName + " derives no parameters.");
			}
			try
			{
				derive.Invoke(null, new object[] { dbCommand });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			List<DataParameter> parameters = new List<DataParameter>();
			foreach (DbParameter parameter in dbCommand.Parameters)
			{
				parameters.Add(new AdoDotNetParameter(parameter));
			}
			dbCommand.Parameters.Clear();
			return parameters.ToArray();
		}

		/// <summary>The shape of the command's results (one row per column), without running it.</summary>
		public virtual DataReader DeriveSchema(string command, int commandType, DataParameter[] parameters, int commandTimeout)
		{
			DbCommand dbCommand = MakeCommand(command, commandType, parameters, commandTimeout);
			_executingCommand = dbCommand;
			try
			{
				using (DbDataReader reader = dbCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
				{
					DataTable schema = reader.GetSchemaTable() ?? new DataTable();
					return new AdoDotNetDataTableReader(schema);
				}
			}
			finally
			{
				dbCommand.Parameters.Clear();
				_executingCommand = null;
			}
		}

		public virtual DataReader Execute(string command, int commandType, DataParameter[] parameters, int commandTimeout)
		{
			DbCommand dbCommand = MakeCommand(command, commandType, parameters, commandTimeout);
			_executingCommand = dbCommand;
			try
			{
				return new AdoDotNetDataReader(dbCommand.ExecuteReader(), this, dbCommand);
			}
			catch
			{
				dbCommand.Parameters.Clear();
				_executingCommand = null;
				throw;
			}
		}

		/// <summary>Runs the command; gives the number of rows it changed, output parameters filled in.</summary>
		public virtual int ExecuteWithoutResults(string command, int commandType, DataParameter[] parameters, int commandTimeout)
		{
			DbCommand dbCommand = MakeCommand(command, commandType, parameters, commandTimeout);
			_executingCommand = dbCommand;
			try
			{
				return dbCommand.ExecuteNonQuery();
			}
			finally
			{
				// The callers' parameters are the command's own objects: output values stay in them.
				dbCommand.Parameters.Clear();
				_executingCommand = null;
			}
		}

		/// <summary>
		/// Prepares the command on the data source and keeps it; running the same text again
		/// uses it. Gives the text that runs it.
		/// </summary>
		public virtual string Prepare(string command, int commandType, int commandTimeout)
		{
			DbCommand dbCommand = _connection.CreateCommand();
			dbCommand.CommandText = command;
			dbCommand.CommandType = (CommandType)commandType;
			dbCommand.CommandTimeout = commandTimeout;
			dbCommand.Transaction = Transaction;
			dbCommand.Prepare();
			_preparedCommands.Add(dbCommand);
			return command;
		}

		protected virtual DataSourceInformation CreateDataSourceInformation()
		{
			return new AdoDotNetDataSourceInformation(Site);
		}

		protected virtual DataObjectIdentifierConverter CreateObjectIdentifierConverter()
		{
			return new AdoDotNetObjectIdentifierConverter(Site);
		}

		protected virtual DataObjectItemComparer CreateObjectItemComparer()
		{
			return new AdoDotNetObjectItemComparer(Site);
		}

		/// <summary>The connection's own services: data source information, identifier converter, item comparer, version comparer.</summary>
		protected internal override object GetServiceImpl(Type serviceType)
		{
			if (serviceType == typeof(DataSourceInformation))
			{
				return CreateDataSourceInformation();
			}
			if (serviceType == typeof(DataObjectIdentifierConverter))
			{
				return CreateObjectIdentifierConverter();
			}
			if (serviceType == typeof(DataObjectItemComparer))
			{
				return CreateObjectItemComparer();
			}
			if (serviceType == typeof(DataSourceVersionComparer))
			{
				return new DataSourceVersionComparer(this);
			}
			return base.GetServiceImpl(serviceType);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _connection != null)
			{
				Close();
				_connection.Dispose();
				_connection = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>The command for the text: a prepared one of the same text and type, else a new one.</summary>
		private DbCommand MakeCommand(string command, int commandType, DataParameter[] parameters, int commandTimeout)
		{
			if (State != DataConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open.");
			}
			DbCommand dbCommand = _preparedCommands.Find(c => c.CommandText == command && (int)c.CommandType == commandType);
			if (dbCommand == null)
			{
				dbCommand = _connection.CreateCommand();
				dbCommand.CommandText = command;
				dbCommand.CommandType = (CommandType)commandType;
				_baseCommand = dbCommand;
			}
			dbCommand.CommandTimeout = commandTimeout;
			dbCommand.Transaction = Transaction;
			dbCommand.Parameters.Clear();
			if (parameters != null)
			{
				foreach (DataParameter parameter in parameters)
				{
					AdoDotNetParameter adoParameter = parameter as AdoDotNetParameter;
					if (adoParameter == null)
					{
						throw new ArgumentException("Only ADO.NET parameters can be used.", "parameters");
					}
					dbCommand.Parameters.Add(adoParameter.Parameter);
				}
			}
			return dbCommand;
		}

		/// <summary>Called when the reader of an executed command is closed.</summary>
		internal void Finished(DbCommand command)
		{
			command.Parameters.Clear();
			if (_executingCommand == command)
			{
				_executingCommand = null;
			}
		}
	}
}
