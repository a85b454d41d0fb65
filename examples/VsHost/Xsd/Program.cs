// VsHost: stands in for the Windows SDK's XML schema tool (xsd.exe), as far as the add-in runs it:
// a document's schema, inferred as a DataSet reads the document (`xsd FILE.xml /outputdir:DIR`),
// and a schema's classes, one for each global element and the types below it (`xsd FILE.xsd
// /classes /language:CS /outputdir:DIR`), written as the Windows SDK's tool writes them: in no
// namespace, under `using System.Xml.Serialization;` (Mono's xsd puts them in namespace Schemas
// without that line).
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VsHost.Xsd
{
    static class Program
    {
        static int Main(string[] args)
        {
            string input = null, language = "CS", outputDir = Directory.GetCurrentDirectory();
            bool classes = false;
            foreach (string arg in args)
            {
                // A file named from its root starts with '/', as an option does.
                if (File.Exists(arg))
                    input = arg;
                else if (arg == "/classes")
                    classes = true;
                else if (arg.StartsWith("/language:"))
                    language = arg.Substring(arg.IndexOf(':') + 1);
                else if (arg.StartsWith("/outputdir:"))
                    outputDir = arg.Substring(arg.IndexOf(':') + 1);
            }
            if (input == null || (!classes && Path.GetExtension(input) == ".xsd"))
            {
                Console.WriteLine("xsd: FILE.xml [/outputdir:DIR] | FILE.xsd /classes [/language:CS|VB] [/outputdir:DIR]");
                return 1;
            }
            string output = Path.Combine(outputDir, Path.GetFileNameWithoutExtension(input));
            if (!classes)
            {
                DataSet data = new DataSet();
                data.ReadXml(input);
                data.WriteXmlSchema(output + ".xsd");
                Console.WriteLine("Writing file '" + output + ".xsd'.");
                return 0;
            }
            XmlSchemas schemas = new XmlSchemas();
            using (XmlReader reader = XmlReader.Create(input))
            {
                schemas.Add(XmlSchema.Read(reader, null));
            }
            schemas.Compile(null, true);
            CodeNamespace code = new CodeNamespace("");
            code.Imports.Add(new CodeNamespaceImport("System.Xml.Serialization"));
            XmlSchemaImporter importer = new XmlSchemaImporter(schemas);
            XmlCodeExporter exporter = new XmlCodeExporter(code);
            foreach (XmlSchema schema in schemas)
            {
                foreach (XmlSchemaElement element in schema.Elements.Values)
                {
                    exporter.ExportTypeMapping(importer.ImportTypeMapping(element.QualifiedName));
                }
            }
            CodeDomProvider provider = CodeDomProvider.CreateProvider(language);
            output += "." + provider.FileExtension;
            using (StreamWriter writer = new StreamWriter(output))
            {
                provider.GenerateCodeFromNamespace(code, writer, new CodeGeneratorOptions());
            }
            Console.WriteLine("Writing file '" + output + "'.");
            return 0;
        }
    }
}
