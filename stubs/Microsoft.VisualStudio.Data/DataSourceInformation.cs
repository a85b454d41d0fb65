// Stand-in for Visual Studio's DDEX 1.0 data source information
// (Microsoft.VisualStudio.Data.DataSourceInformation), written from the add-in's calls and overrides.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>
	/// Named facts about a connection's data source (quote characters, case rules, ...): a
	/// property added with a value gives that value, one added without is asked of RetrieveValue.
	/// </summary>
	public abstract class DataSourceInformation
	{
		private readonly DataConnection _connection;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private readonly HashSet<string> _retrieved = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		protected DataSourceInformation(DataConnection connection)
		{
			_connection = connection;
		}

		/// <summary>With properties whose values are retrieved when asked for.</summary>
		protected DataSourceInformation(DataConnection connection, ICollection propertyNames)
			: this(connection)
		{
			if (propertyNames != null)
			{
				foreach (object name in propertyNames)
				{
					AddProperty((string)name);
				}
			}
		}

		/// <summary>With properties and their values.</summary>
		protected DataSourceInformation(DataConnection connection, IDictionary properties)
			: this(connection)
		{
			if (properties != null)
			{
				foreach (DictionaryEntry entry in properties)
				{
					AddProperty((string)entry.Key, entry.Value);
				}
			}
		}

		/// <summary>The connection whose data source this describes.</summary>
		protected DataConnection Connection
		{
			get { return _connection; }
		}

		/// <summary>The support of that connection.</summary>
		protected DataConnectionSupport ConnectionSupport
		{
			get { return _connection != null ? _connection.ConnectionSupport : null; }
		}

		/// <summary>The property's value, or null for a property not added.</summary>
		public object this[string propertyName]
		{
			get
			{
				object value;
				if (_values.TryGetValue(propertyName, out value))
				{
					return value;
				}
				if (_retrieved.Contains(propertyName))
				{
					return RetrieveValue(propertyName);
				}
				return null;
			}
		}

		/// <summary>Adds a property whose value RetrieveValue gives when asked for.</summary>
		protected void AddProperty(string propertyName)
		{
			_values.Remove(propertyName);
			_retrieved.Add(propertyName);
		}

		protected void AddProperty(string propertyName, object value)
		{
			_retrieved.Remove(propertyName);
			_values[propertyName] = value;
		}

		/// <summary>Finds the value of a property added without one.</summary>
		protected virtual object RetrieveValue(string propertyName)
		{
			return null;
		}
	}
}
