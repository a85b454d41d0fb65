// Stand-in for Visual Studio's DDEX 1.0 ADO.NET object enumerator and object factory
// (Microsoft.VisualStudio.Data.AdoDotNet: AdoDotNetObjectEnumerator,
// AdoDotNetProviderObjectFactory), written from the add-in's calls and overrides.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>
	/// Enumerates a connection's data objects through the ADO.NET connection's GetSchema: the
	/// first parameter names the schema collection, the restrictions narrow it.
	/// </summary>
	public class AdoDotNetObjectEnumerator
	{
		public AdoDotNetObjectEnumerator()
		{
		}

		/// <summary>The connection enumerated.</summary>
		public DataConnection Connection { get; set; }

		/// <param name="typeName">The data object type; the collection when no parameter names one.</param>
		/// <param name="items">The properties asked for (all are given).</param>
		/// <param name="restrictions">The collection's restrictions, in its order.</param>
		/// <param name="sort">A sort expression over the collection's columns, or null.</param>
		/// <param name="parameters">parameters[0]: the schema collection's name.</param>
		public virtual DataReader EnumerateObjects(string typeName, object[] items, object[] restrictions, string sort, object[] parameters)
		{
			if (Connection == null)
			{
				throw new InvalidOperationException("The enumerator has no connection.");
			}
			string collection = (parameters != null && parameters.Length > 0 && parameters[0] != null)
				? parameters[0].ToString() : typeName;
			string[] values = null;
			if (restrictions != null)
			{
				values = new string[restrictions.Length];
				for (int i = 0; i < restrictions.Length; i++)
				{
					values[i] = (restrictions[i] == null || restrictions[i] is DBNull) ? null : restrictions[i].ToString();
				}
			}
			if (Connection.State != DataConnectionState.Open)
			{
				Connection.Open();
			}
			DataTable table;
			DbConnection connection = Connection.GetLockedProviderObject(-1) as DbConnection;
			try
			{
				if (connection == null)
				{
					throw new InvalidOperationException("The connection's provider object is no ADO.NET connection.");
				}
				table = values == null ? connection.GetSchema(collection) : connection.GetSchema(collection, values);
			}
			finally
			{
				Connection.UnlockProviderObject();
			}
			if (!string.IsNullOrEmpty(sort))
			{
				DataView view = new DataView(table);
				view.Sort = sort;
				DataTable sorted = view.ToTable();
				sorted.TableName = table.TableName;
				table = sorted;
			}
			return new AdoDotNetDataTableReader(table);
		}
	}

	/// <summary>Base of an ADO.NET provider's object factory.</summary>
	public abstract class AdoDotNetProviderObjectFactory : DataProviderObjectFactory
	{
		protected AdoDotNetProviderObjectFactory()
		{
		}
	}
}
