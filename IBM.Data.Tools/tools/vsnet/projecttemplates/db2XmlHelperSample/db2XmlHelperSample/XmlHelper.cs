// The DB2 XML helper: reads the XML documents a query gives and the XML schemas registered in the
// server's XML schema repository, and checks a document against a schema.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2;

namespace db2XmlHelperSample
{
	public static class XmlHelper
	{
		/// <summary>The documents of the query's first column (an XML column), one per row.</summary>
		public static List<XmlDocument> ReadDocuments(DB2Connection connection, string query)
		{
			List<XmlDocument> documents = new List<XmlDocument>();
			using (DB2Command command = new DB2Command(query, connection))
			using (DB2DataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					XmlDocument document = new XmlDocument();
					document.LoadXml(reader.GetString(0));
					documents.Add(document);
				}
			}
			return documents;
		}

		/// <summary>The primary document of the XML schema registered as schema.name.</summary>
		public static XmlSchema ReadRegisteredSchema(DB2Connection connection, string schema, string name)
		{
			string query = "SELECT C.COMPONENT FROM SYSCAT.XSROBJECTCOMPONENTS C, SYSCAT.XSROBJECTHIERARCHIES H " +
				"WHERE C.OBJECTSCHEMA = ? AND C.OBJECTNAME = ? AND H.OBJECTID = C.OBJECTID AND H.COMPONENTID = C.COMPONENTID AND H.HTYPE = 'P'";
			using (DB2Command command = new DB2Command(query, connection))
			{
				command.Parameters.Add("schema", DB2Type.VarChar).Value = schema;
				command.Parameters.Add("name", DB2Type.VarChar).Value = name;
				byte[] component = command.ExecuteScalar() as byte[];
				if (component == null)
				{
					throw new ArgumentException("No XML schema is registered as " + schema + "." + name + ".");
				}
				return XmlSchema.Read(new MemoryStream(component), null);
			}
		}

		/// <summary>What the document breaks of the schema; an empty list when it is valid.</summary>
		public static List<string> Validate(XmlDocument document, XmlSchema schema)
		{
			List<string> errors = new List<string>();
			document.Schemas.Add(schema);
			document.Validate(delegate(object sender, ValidationEventArgs e) { errors.Add(e.Message); });
			return errors;
		}
	}
}
