using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Xml.XPath;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Utilities.Common
{
	/// <summary>
	/// Helpers for turning XML into objects and objects into XML.
	/// </summary>
	public class XmlObjectUtil
	{
		#region constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlObjectUtil()
		{
		}
		#endregion

		/// <summary>
		/// Returns an instance of an object described in the XML.
		/// The XML must conform to the file describe in the type attribute of the section.
		/// </summary>
		/// <param name="section">XML of the object to deserialize.</param>
		/// <returns>Object instance.</returns>
		public static object CreateObject(XmlNode section)
		{
			//make sure node is not null
			if (section == null) 
			{ 
				throw new System.ArgumentException("CreateObject"); 
			}
 
			object obj=null;

			try
			{
				// Create a navigator.
				XPathNavigator nav = section.CreateNavigator();
				// use an xpath expression to get the type name.
				string typeName = (string)nav.Evaluate("string(@type)");
				// The type attribute must be a name Type.GetType can resolve; an empty attribute
				// makes the overload below throw, which is wrapped here.
				obj = CreateObject(section, typeName);			
			}
			catch (Exception ex)
			{
				throw new VSXmlSerializationException(
                    "CreateObject", ex);
			}

			return obj;
		}

		/// <summary>
		/// Returns an instance of an object described in the xml section.
		/// </summary>
		/// <param name="section">XML of the object to deserialize.</param>
		/// <param name="typeName">The type to deserialize the XMl instance into.</param>
		/// <returns>Object instance.</returns>
		public static object CreateObject(XmlNode section, String typeName)
		{
			object obj = null;

			//make sure node anmd type is not null
			if ( (section == null) || (typeName == null) || (typeName.Length == 0))
			{
				throw new System.ArgumentException("CreateObject");
			}
 
			// Without an assembly-qualified name, GetType only searches the calling assembly and
			// mscorlib and returns null otherwise.
			Type typeOfObject = Type.GetType(typeName);
			XmlSerializer serializer = new XmlSerializer(typeOfObject);
			XmlReader reader = new XmlNodeReader(section);

			try
			{
				// Create the object from the file.
				obj = serializer.Deserialize(reader);			
			}
			catch (Exception ex)
			{
				throw new VSXmlSerializationException(
                    "CreateObject(XmlNode section, string typeName)", ex);
			}
			finally
			{
				//release the serializer
				serializer = null;
			}
			return obj;

		}

		#region Serializer methods
		/// <summary>
		/// Creates an XML docuement by serializing the object given.
		/// </summary>
		/// <param name="obj">Object to serialize.</param>
		/// <returns>XmlDocument</returns>
		public static XmlDocument CreateXmlDocument(Object obj)
		{
			//make sure object is not null
			if (obj == null)
			{
				throw new System.ArgumentException("CreateXmlDocument");
			}
			//create serializer
			XmlDocument doc = null;

			try
			{
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				MemoryStream ms = new MemoryStream();

				serializer.Serialize(ms, obj);
				// Rewinds the stream so Load reads the serialized XML from its start.
				ms.Position = 0;
				//create /fill xml document
				doc = new XmlDocument();
				doc.Load(ms);
			}
			catch (Exception ex)
			{
				throw new VSXmlSerializationException(
                    "CreateXmlDocument(object obj)", ex);
			}

			return doc;
		}


		#endregion Serializer methods


		/// <summary>
		/// This creates an instance of type passed in. Cannot be used for generic collections or strings.
		/// </summary>
		/// <typeparam name="T">Type that should not be supplied explicitly.</typeparam>
		/// <param name="section">XmlNode containing XMl that is to be deserialized into the type given.</param>
		/// <returns>Instance of type created.</returns>
		public static T CreateObject<T>(XmlNode section)
			where T : class
		{
			//make sure node is not null
			if (section == null)
			{
				throw new System.ArgumentException("CreateObject");
			}
 
			T obj;

			obj = default(T);

			// Create a navigator.
			section.CreateNavigator();


			XmlSerializer serializer = new XmlSerializer(typeof(T));
            
			XmlReader reader = new XmlNodeReader(section);

			try
			{
				// Create the object from the file.
				obj = (T)serializer.Deserialize(reader);			
			}
			catch (Exception ex)
			{
				throw new VSXmlSerializationException(
                    "CreateXmlDocument(object obj)", ex);
			}
			finally
			{
				//release the serializer
				serializer = null;
			}

			return obj;

		}
		}
}
