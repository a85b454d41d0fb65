// Stand-in for Visual Studio's DDEX 1.0 ADO.NET connection properties
// (Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetConnectionProperties), written from the add-in's
// calls and overrides.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>
	/// Connection properties kept in the ADO.NET provider's connection string builder (made by
	/// the provider's DbProviderFactory), which parses and builds the connection string.
	/// </summary>
	public class AdoDotNetConnectionProperties : DataConnectionProperties
	{
		private readonly string _providerInvariantName;
		private readonly DbConnectionStringBuilder _builder;

		public AdoDotNetConnectionProperties(string providerInvariantName)
		{
			if (providerInvariantName == null)
			{
				throw new ArgumentNullException("providerInvariantName");
			}
			_providerInvariantName = providerInvariantName;
			_builder = DbProviderFactories.GetFactory(providerInvariantName).CreateConnectionStringBuilder()
				?? new DbConnectionStringBuilder();
		}

		public AdoDotNetConnectionProperties(string providerInvariantName, string connectionString)
			: this(providerInvariantName)
		{
			Parse(connectionString);
		}

		/// <summary>The provider's connection string builder holding the properties.</summary>
		public DbConnectionStringBuilder ConnectionStringBuilder
		{
			get { return _builder; }
		}

		/// <summary>The property's value, or null when it is not set.</summary>
		public override object this[string propertyName]
		{
			get
			{
				object value;
				return _builder.TryGetValue(propertyName, out value) ? value : null;
			}
			set
			{
				if (value == null)
				{
					_builder.Remove(propertyName);
				}
				else
				{
					_builder[propertyName] = value;
				}
			}
		}

		/// <summary>True when the builder takes any keyword (a plain DbConnectionStringBuilder).</summary>
		public override bool IsExtensible
		{
			get { return !_builder.IsFixedSize; }
		}

		/// <summary>True when every basic property has a value.</summary>
		public override bool IsComplete
		{
			get
			{
				string[] basic = GetBasicProperties();
				if (basic.Length == 0)
				{
					return false;
				}
				foreach (string name in basic)
				{
					object value = this[name];
					if (value == null || value.ToString().Length == 0)
					{
						return false;
					}
				}
				return true;
			}
		}

		public override void Parse(string connectionString)
		{
			_builder.ConnectionString = connectionString ?? string.Empty;
		}

		public override string ToFullString()
		{
			return _builder.ConnectionString;
		}

		public override string ToDisplayString()
		{
			DbConnectionStringBuilder display = new DbConnectionStringBuilder();
			foreach (string key in _builder.Keys)
			{
				if (!IsSensitive(key) && _builder.ShouldSerialize(key))
				{
					display[key] = _builder[key];
				}
			}
			return display.ConnectionString;
		}

		/// <summary>The properties the connection string gives.</summary>
		public override string[] GetBasicProperties()
		{
			List<string> names = new List<string>();
			foreach (string key in _builder.Keys)
			{
				if (_builder.ShouldSerialize(key))
				{
					names.Add(key);
				}
			}
			return names.ToArray();
		}

		public override string[] GetSynonyms(string propertyName)
		{
			return new string[] { propertyName };
		}

		/// <summary>A password: named so, or marked as password text by the builder.</summary>
		public override bool IsSensitive(string propertyName)
		{
			if (string.Equals(propertyName, "Password", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(propertyName, "Pwd", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_builder).Find(propertyName, true);
			if (descriptor == null)
			{
				return false;
			}
			PasswordPropertyTextAttribute password = descriptor.Attributes[typeof(PasswordPropertyTextAttribute)] as PasswordPropertyTextAttribute;
			return password != null && password.Password;
		}

		public override bool EquivalentTo(DataConnectionProperties connectionProperties)
		{
			AdoDotNetConnectionProperties other = connectionProperties as AdoDotNetConnectionProperties;
			if (other == null)
			{
				return false;
			}
			return _builder.EquivalentTo(other._builder);
		}

		/// <summary>Opens and closes a connection of the provider with the connection string.</summary>
		public override void Test()
		{
			using (DbConnection connection = DbProviderFactories.GetFactory(_providerInvariantName).CreateConnection())
			{
				connection.ConnectionString = ToFullString();
				connection.Open();
			}
		}

		public override IEnumerator GetEnumerator()
		{
			return ((IEnumerable)_builder).GetEnumerator();
		}
	}
}
