// The DB2 XML helper sample: prints the documents of an XML column and, given a registered XML
// schema, whether each is valid against it.
//
//   db2XmlHelperSample CONNECTIONSTRING QUERY [SCHEMA.NAME]
using System;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2;

namespace db2XmlHelperSample
{
	class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("db2XmlHelperSample CONNECTIONSTRING QUERY [SCHEMA.NAME]");
				return 2;
			}
			using (DB2Connection connection = new DB2Connection(args[0]))
			{
				connection.Open();
				XmlSchema schema = null;
				if (args.Length > 2)
				{
					string[] name = args[2].Split('.');
					schema = XmlHelper.ReadRegisteredSchema(connection, name[0], name[1]);
				}
				foreach (XmlDocument document in XmlHelper.ReadDocuments(connection, args[1]))
				{
					Console.WriteLine(document.OuterXml);
					if (schema != null)
					{
						foreach (string error in XmlHelper.Validate(document, schema))
						{
							Console.WriteLine("  " + error);
						}
					}
				}
			}
			return 0;
		}
	}
}
