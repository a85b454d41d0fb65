// The DB2 provider's own XML value (DB2Xml), as the provider's reader gives an XML
// column, and the rules of reading it (once unless cached, only on its row).
using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part028Tests
	{
		private static string ConnectionString
		{
			get
			{
				return Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
					?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			}
		}

		[Fact]
		public void AnXmlColumnReadsAsDB2XmlOnceAndOnlyOnItsRow()
		{
			const string document = "<staff><name>Sanders</name></staff>";
			using (DB2Connection conn = new DB2Connection(ConnectionString))
			{
				conn.Open();
				DB2Command cmd = new DB2Command("SELECT XMLPARSE(DOCUMENT CAST(? AS VARCHAR(100))) FROM SYSIBM.SYSDUMMY1 UNION ALL SELECT CAST(NULL AS XML) FROM SYSIBM.SYSDUMMY1", conn);
				cmd.Parameters.Add("DOC", DB2Type.VarChar).Value = document;
				using (DB2DataReader reader = cmd.ExecuteReader())
				{
					Assert.True(reader.Read());
					DB2Xml xml = reader.GetDB2Xml(0);
					Assert.Equal(document, xml.GetString());
					Assert.Throws<InvalidOperationException>(() => xml.GetString());
					Assert.Equal(document, Encoding.UTF8.GetString(reader.GetDB2Xml(0).GetBytes()));
					XmlReader xmlReader = reader.GetDB2Xml(0).GetXmlReader();
					xmlReader.ReadToFollowing("name");
					Assert.Equal("Sanders", xmlReader.ReadElementContentAsString());

					xml = reader.GetDB2Xml(0);
					Assert.True(reader.Read());
					Assert.Throws<InvalidOperationException>(() => xml.GetString());
					Assert.True(reader.GetDB2Xml(0).IsNull);
				}

				// A connection that caches data keeps the value after its row.
				conn.CacheData = true;
				using (DB2DataReader reader = cmd.ExecuteReader())
				{
					reader.Read();
					DB2Xml xml = reader.GetDB2Xml(0);
					reader.Read();
					Assert.Equal(document, xml.GetString());
					Assert.Equal(document, xml.GetString());
				}
			}
		}
	}
}
