// Stand-in for Visual Studio's DDEX 1.0 ADO.NET readers (Microsoft.VisualStudio.Data.AdoDotNet:
// AdoDotNetDataTableReader, and the reader over a command's results), written from the add-in's
// calls.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>A DataReader over the rows of a DataTable.</summary>
	public class AdoDotNetDataTableReader : DataReader
	{
		private readonly DataTable _table;
		private readonly DataTableReader _reader;

		public AdoDotNetDataTableReader(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			_table = dataTable;
			_reader = dataTable.CreateDataReader();
		}

		/// <summary>The table read.</summary>
		public DataTable InnerDataTable
		{
			get { return _table; }
		}

		public override bool Read()
		{
			return _reader.Read();
		}

		public override bool NextResult()
		{
			return _reader.NextResult();
		}

		public override void Close()
		{
			_reader.Close();
		}
	}

	/// <summary>A DataReader over the results of a command run by the connection support.</summary>
	internal sealed class AdoDotNetDataReader : DataReader
	{
		private readonly DbDataReader _reader;
		private readonly AdoDotNetConnectionSupport _support;
		private readonly DbCommand _command;

		internal AdoDotNetDataReader(DbDataReader reader, AdoDotNetConnectionSupport support, DbCommand command)
		{
			_reader = reader;
			_support = support;
			_command = command;
		}

		public override bool Read()
		{
			return _reader.Read();
		}

		public override bool NextResult()
		{
			return _reader.NextResult();
		}

		public override void Close()
		{
			if (!_reader.IsClosed)
			{
				_reader.Close();
				_support.Finished(_command);
			}
		}
	}
}
