using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// Finds the elements and types that a WSDL's message parts name in the service's schemas.
    /// </summary>
    class SchemaParser
    {
        private XmlSchemas schemas;

        public SchemaParser(XmlSchemas schemas)
        {
            this.schemas = schemas;
        }

        /// <summary>
        /// The tree node of the named element or type: its first child's text is the XML type
        /// (e.g. "xsd:string"). A complex type comes back in compound: its sequence or choice of
        /// child elements, or the type itself for an all group; other types give null. An unknown
        /// name gives no node.
        /// </summary>
        public TreeNode Translate(XmlQualifiedName name, out object compound)
        {
            compound = null;
            if (name == null || name.IsEmpty)
            {
                return null;
            }
            XmlQualifiedName typeName = name;
            XmlSchemaType type = null;
            if (name.Namespace != XmlSchema.Namespace)
            {
                XmlSchemaElement element = schemas.Find(name, typeof(XmlSchemaElement)) as XmlSchemaElement;
                if (element != null)
                {
                    type = element.SchemaType;
                    typeName = element.SchemaTypeName;
                }
                if (type == null && typeName.Namespace != XmlSchema.Namespace && !typeName.IsEmpty)
                {
                    type = schemas.Find(typeName, typeof(XmlSchemaType)) as XmlSchemaType;
                }
                if (element == null && type == null)
                {
                    return null;
                }
            }

            TreeNode node = new TreeNode(name.Name);
            XmlSchemaComplexType complexType = type as XmlSchemaComplexType;
            if (complexType != null)
            {
                if (complexType.Particle is XmlSchemaSequence || complexType.Particle is XmlSchemaChoice)
                {
                    compound = complexType.Particle;
                }
                else
                {
                    compound = complexType;
                }
                node.Nodes.Add(typeName.IsEmpty ? name.Name : typeName.Name);
            }
            else if (typeName.Namespace == XmlSchema.Namespace)
            {
                node.Nodes.Add("xsd:" + typeName.Name);
            }
            else
            {
                node.Nodes.Add(typeName.IsEmpty ? name.Name : typeName.Name);
            }
            return node;
        }
    }
}
