using System;
using System.Xml;
using IBM.Data.Tools.Extension.Common;
using System.Xml.Serialization;

namespace IBM.Data.Tools.Extension.Common
{
	/// <summary>
	/// This is the top-level type corresponding to the top-level element
	/// (ExtensionDefinition, holding one or more Assembly elements) in the extension meta-data.
	///</summary>
	public class ExtensionDefinition
	{
		#region local fields
		/// <summary>
		/// Name of the extension.
		/// </summary>
		private string _name;
		/// <summary>
		/// Version of the extension.
		/// </summary>
		private string _version;
		/// <summary>
		/// Minimum assembly file version of the extension.
		/// </summary>
		private string _minAssemblyFileVersion;
		#endregion local fields

		#region XSD Mappinging attribute definitions

		/// <summary>
		/// Extension Name.
		/// </summary>
		[XmlAttribute("name")]
		public string name
		{
			// Values come straight from the XML attribute; an absent attribute leaves this null
			// rather than empty.
			get {return _name;}
			set {_name = value;}
		}
		
		/// <summary>
		/// Extension Version.
		/// </summary>
		[XmlAttribute("version")]
		public string version
		{
			get {return _version;}
			set {_version = value;}
		}

		/// <summary>
		/// Minimum assembly file version.
		/// </summary>
		[XmlAttribute("minAssemblyFileVersion")]
		public string minAssemblyFileVersion
		{
			get {return _minAssemblyFileVersion;}
			set {_minAssemblyFileVersion = value;}
		}

		/// <summary>
		/// Each Assembly child element becomes one entry; the serializer leaves this null when the
		/// document has no Assembly element, so callers must check before iterating.
		/// </summary>
		[XmlElement("Assembly", IsNullable=false)]
		public AssemblyDefinition[]  IBMAssemblyDefinition;
		#endregion XSD Mappinging attribute definitions

		#region Constructors
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build this type while
		/// deserializing.
		/// </summary>
		public ExtensionDefinition()
		{

		}
		#endregion Constructors
		

	}

	/// <summary>
	/// Defines an extension assembly.
	/// </summary>
	[XmlType]
	public class AssemblyDefinition
	{
		#region local fields
		/// <summary>
		/// Friendly Name.
		/// </summary>
		private string _friendlyName;
		/// <summary>
		/// Name of the extension assembly.
		/// </summary>
		private string _name;
		/// <summary>
		/// URL Codebase.
		/// </summary>
		private string _codebase;
		/// <summary>
		/// Class Name.
		/// </summary>
		private string _className;
		#endregion local fields

		#region XSD Mappinging attribute definitions

		/// <summary>
		/// Extension Friendly Name.
		/// </summary>
		[XmlAttribute("friendlyName")]
		public string friendlyName
		{
			get {return _friendlyName;}
			set {_friendlyName = value;}
		}

		/// <summary>
		/// Extension Assembly Name.
		/// </summary>
		[XmlAttribute("name")]
		public string name
		{
			get {return _name;}
			set {_name = value;}
		}
		
		/// <summary>
		/// URL Codebase.
		/// </summary>
		[XmlAttribute("codebase")]
		public string codebase
		{
			get {return _codebase;}
			set {_codebase = value;}
		}

		/// <summary>
		/// Class Name
		/// </summary>
		[XmlAttribute("className")]
		public string className
		{
			get {return _className;}
			set {_className = value;}
		}
		#endregion XSD Mappinging attribute definitions

        #region Constructors
        /// <summary>
        /// Required by XmlSerializer, which creates instances through a public parameterless
        /// constructor.
        /// </summary>
        public AssemblyDefinition()
		{
		}
		#endregion Constructors
		

	}
}
