// Stand-in for Visual Studio's DDEX 1.0 provider descriptions and helpers (Microsoft.VisualStudio.Data:
// DataViewSupport, DataObjectSupport, DataObjectConceptMapper, DataSourceSpecializer,
// DSRefBuilder), written from the add-in's calls and overrides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>The provider's data views (the explorer's tree of nodes), as XML read from a file.</summary>
	public abstract class DataViewSupport
	{
		private readonly string _fileName;
		private readonly string _path;

		/// <param name="fileName">The XML file.</param>
		/// <param name="path">The folder that holds it.</param>
		protected DataViewSupport(string fileName, string path)
		{
			_fileName = fileName;
			_path = path;
		}

		/// <summary>The data views' XML, read from the file.</summary>
		public virtual Stream GetDataViews()
		{
			return File.OpenRead(Path.Combine(_path ?? string.Empty, _fileName));
		}
	}

	/// <summary>The provider's data object types, as XML read from a file.</summary>
	public abstract class DataObjectSupport
	{
		private readonly string _fileName;
		private readonly string _path;

		protected DataObjectSupport()
		{
		}

		/// <param name="fileName">The XML file.</param>
		/// <param name="path">The folder that holds it.</param>
		protected DataObjectSupport(string fileName, string path)
		{
			_fileName = fileName;
			_path = path;
		}

		/// <summary>The data object types' XML, read from the file.</summary>
		public virtual Stream GetDataObjectTypes()
		{
			if (_fileName == null)
			{
				throw new InvalidOperationException("No data object types file was given.");
			}
			return File.OpenRead(Path.Combine(_path ?? string.Empty, _fileName));
		}
	}

	/// <summary>Maps a data object's property values onto a concept (e.g. a provider's type onto "ProviderDbType").</summary>
	public abstract class DataObjectConceptMapper
	{
		protected DataObjectConceptMapper()
		{
		}

		/// <summary>The connection the mapper works for.</summary>
		public DataConnection Site { get; set; }

		public abstract object MapValuesToConcept(string typeName, string conceptName, object[] values);
	}

	/// <summary>
	/// Picks a provider's data source for a connection and makes its objects; the base knows no
	/// particular data source.
	/// </summary>
	public abstract class DataSourceSpecializer
	{
		protected DataSourceSpecializer()
		{
		}

		/// <summary>The data source a connection string reaches: Guid.Empty when none is told apart.</summary>
		public virtual Guid DeriveDataSource(string connectionString)
		{
			return Guid.Empty;
		}

		/// <summary>An object of the type made for that data source: null when it has none of its own.</summary>
		public virtual object CreateObject(Guid dataSource, Type objType)
		{
			return null;
		}

		/// <summary>Loads the named assembly for that data source.</summary>
		public virtual Assembly GetAssembly(Guid dataSource, string assemblyString)
		{
			return Assembly.Load(assemblyString);
		}
	}

	/// <summary>
	/// Builds data source references (DSRefs): the path of typed, named nodes by which an object
	/// of the data source is found.
	/// </summary>
	public abstract class DSRefBuilder
	{
		protected DSRefBuilder()
		{
		}

		/// <summary>A reference to the object: a root with the object's node appended.</summary>
		public object BuildDSRef(string typeName, object[] identifier, object[] parameters)
		{
			DSRef root = new DSRef(null, null);
			AppendToDSRef(root, typeName, identifier, parameters);
			return root;
		}

		/// <summary>Appends the object's node (its type and identifier) to the reference.</summary>
		public virtual void AppendToDSRef(object dsRef, string typeName, object[] identifier, object[] parameters)
		{
			DSRef parent = dsRef as DSRef;
			if (parent == null)
			{
				throw new ArgumentException("This is no data source reference.", "dsRef");
			}
			parent.Children.Add(new DSRef(typeName, identifier == null ? null : (object[])identifier.Clone()));
		}
	}

	/// <summary>A node of a data source reference.</summary>
	internal sealed class DSRef
	{
		internal DSRef(string typeName, object[] identifier)
		{
			TypeName = typeName;
			Identifier = identifier;
			Children = new List<DSRef>();
		}

		internal string TypeName { get; private set; }

		internal object[] Identifier { get; private set; }

		internal List<DSRef> Children { get; private set; }
	}
}
