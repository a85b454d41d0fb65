// Part 003: the Server Explorer commands. Their start is the extension list (each node id names
// the 003 class whose Click_ handlers the command handler calls); the rules the commands rest on:
// the XML schema's sample document (Generate Sample).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcutl91.util;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part003Tests
	{
		/// <summary>
		/// As in the program, where the provider's package has started before Server Explorer asks
		/// for a node's commands: its tracing is set up (its file in the temporary folder).
		/// </summary>
		public Part003Tests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
		}

		[Fact]
		public void EachServerExplorerNodeGetsThe003ClassOfItsName()
		{
			new MExtensionFactory().InitializeMetaData();

			foreach (string folder in new[] { "Connection", "Schemas", "Tables", "Views", "Procedures", "Functions", "XmlSchemas", "WebServices", "ProcedureVersions" })
			{
				List<MExtension> found = MExtensionManager.GetManager().GetMExtensions(folder);
				Assert.Equal("IBM.Data.Tools.ModelExtension.DbExtension." + folder, Assert.Single(found).GetType().FullName);
			}
			foreach (string node in new[] { "Table", "View", "Procedure", "Function", "XmlSchema", "WebService", "ProcedureVersion", "ProcedureRSet" })
			{
				List<MExtensionBase> found = MExtensionBaseManager.GetManager().GetMExtensionBases(node);
				Assert.Equal("IBM.Data.Tools.ModelExtension.DbExtension." + node, Assert.Single(found).GetType().FullName);
			}
		}

		[Fact]
		public void TheSampleOfASchemaWithOneRootIsThatRootWithItsChildren()
		{
			string xsd = Path.Combine(Path.GetTempPath(), "Part003Order.xsd");
			File.WriteAllText(xsd,
				"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:orders' xmlns='urn:orders' elementFormDefault='qualified'>" +
				"<xs:element name='order'><xs:complexType><xs:sequence>" +
				"<xs:element name='id' type='xs:int'/><xs:element name='customer' type='xs:string'/>" +
				"</xs:sequence></xs:complexType></xs:element></xs:schema>");

			string sample = XMLPatternGen.GenerateSampleXml(xsd);

			XmlDocument doc = new XmlDocument();
			doc.Load(sample);
			Assert.Equal("order", doc.DocumentElement.LocalName);
			Assert.Equal("urn:orders", doc.DocumentElement.NamespaceURI);
			Assert.Equal(new[] { "id", "customer" }, new[] { doc.DocumentElement.ChildNodes[0].LocalName, doc.DocumentElement.ChildNodes[1].LocalName });
		}
	}
}
