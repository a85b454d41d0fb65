/*
 * The marks VSConnectionU2 carries: the tools offering it serves (ExportConnection), the classes
 * that give its connection properties and data source information, and the dialog files that go
 * with it (AssociatedFile). Each keeps what it is given, for whoever reads the class's attributes.
 */
using System;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExportConnectionAttribute : Attribute
	{
		private string version;

		public ExportConnectionAttribute(string version)
		{
			this.version = version;
		}

		public string Version
		{
			get { return version; }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExportConnectionPropertiesAttribute : Attribute
	{
		private Type providerType;
		private string extensionName;

		public ExportConnectionPropertiesAttribute(Type providerType, string extensionName)
		{
			this.providerType = providerType;
			this.extensionName = extensionName;
		}

		public Type ProviderType
		{
			get { return providerType; }
		}

		public string ExtensionName
		{
			get { return extensionName; }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExportDataSourceInformationAttribute : Attribute
	{
		private Type informationType;

		public ExportDataSourceInformationAttribute(Type informationType)
		{
			this.informationType = informationType;
		}

		public Type InformationType
		{
			get { return informationType; }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class AssociatedFileAttribute : Attribute
	{
		private string name;
		private string kind;
		private string extension;
		private string folder;

		public AssociatedFileAttribute(string name, string kind, string extension, string folder)
		{
			this.name = name;
			this.kind = kind;
			this.extension = extension;
			this.folder = folder;
		}

		public string Name
		{
			get { return name; }
		}

		public string Kind
		{
			get { return kind; }
		}

		public string Extension
		{
			get { return extension; }
		}

		public string Folder
		{
			get { return folder; }
		}
	}
}
