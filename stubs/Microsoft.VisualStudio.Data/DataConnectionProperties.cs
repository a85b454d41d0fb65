// Stand-in for Visual Studio's DDEX 1.0 connection properties and connection dialog parts
// (Microsoft.VisualStudio.Data: DataConnectionProperties, DataConnectionUIControl,
// DataConnectionPromptDialog), written from the add-in's calls and overrides.
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Data.ConnectionUI;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>The properties of a connection (the parts of its connection string) that the connection dialog edits.</summary>
	public abstract class DataConnectionProperties : IDataConnectionProperties
	{
		protected DataConnectionProperties()
		{
		}

		public abstract object this[string propertyName] { get; set; }

		/// <summary>Whether properties beyond the known ones may be added.</summary>
		public abstract bool IsExtensible { get; }

		/// <summary>Whether the properties say enough to connect.</summary>
		public abstract bool IsComplete { get; }

		/// <summary>Takes the properties from a connection string.</summary>
		public abstract void Parse(string connectionString);

		/// <summary>The connection string of all properties.</summary>
		public abstract string ToFullString();

		/// <summary>The connection string without the sensitive properties (passwords).</summary>
		public abstract string ToDisplayString();

		/// <summary>The properties a user must or usually gives.</summary>
		public abstract string[] GetBasicProperties();

		/// <summary>The other names the property goes by, itself first.</summary>
		public abstract string[] GetSynonyms(string propertyName);

		public abstract bool IsSensitive(string propertyName);

		/// <summary>Whether the two reach the same data source in the same way.</summary>
		public abstract bool EquivalentTo(DataConnectionProperties connectionProperties);

		/// <summary>Connects with the properties; throws when that fails.</summary>
		public abstract void Test();

		public abstract IEnumerator GetEnumerator();
	}

	/// <summary>The provider's control in the connection dialog, editing the dialog's connection properties.</summary>
	public class DataConnectionUIControl : UserControl, IDataConnectionUIControl
	{
		private DataConnectionProperties _connectionProperties;

		public DataConnectionUIControl()
		{
		}

		/// <summary>The properties edited.</summary>
		protected DataConnectionProperties ConnectionProperties
		{
			get { return _connectionProperties; }
		}

		public virtual void Initialize(IDataConnectionProperties connectionProperties)
		{
			_connectionProperties = connectionProperties as DataConnectionProperties;
			if (_connectionProperties == null && connectionProperties != null)
			{
				throw new ArgumentException("These are no data connection properties.", "connectionProperties");
			}
		}
	}

	/// <summary>
	/// The provider's dialog that asks for what a connection lacks to open (e.g. a password);
	/// it edits the connection string of the connection support it is given.
	/// </summary>
	public class DataConnectionPromptDialog : Form
	{
		public DataConnectionPromptDialog()
		{
		}

		/// <summary>The support of the connection being opened.</summary>
		public DataConnectionSupport ConnectionSupport { get; set; }
	}
}
