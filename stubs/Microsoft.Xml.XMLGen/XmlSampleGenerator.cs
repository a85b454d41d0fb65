// Stand-in for Microsoft.Xml.XMLGen's XmlSampleGenerator (the XSD sample instance generator):
// writes a sample instance document for one global element of a schema, as the XML pattern
// screens OpenSourceForm (RenbeVio.XML) and XMLPatternGen (db2vcmui) ask for. The schema is compiled in an
// XmlSchemaSet, whose compiled element, type, particle and attribute structure drives the output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace Microsoft.Xml.XMLGen
{
    public class XmlSampleGenerator
    {
        private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly XmlSchemaSet m_Schemas;
        private readonly XmlQualifiedName m_Root;
        private readonly List<XmlSchemaElement> m_Open = new List<XmlSchemaElement>();
        private int m_IdCount;

        /// <summary>
        /// Compiles the schema (with what it includes or imports); a schema error throws here.
        /// </summary>
        public XmlSampleGenerator(XmlSchema schema, XmlQualifiedName rootElem)
        {
            m_Schemas = new XmlSchemaSet();
            m_Schemas.ValidationEventHandler += delegate(object sender, ValidationEventArgs e)
            {
                if (e.Severity == XmlSeverityType.Error)
                    throw e.Exception;
            };
            m_Schemas.Add(schema);
            m_Schemas.Compile();
            m_Root = rootElem;
            ListLength = 1;
            MaxThreshold = 1;
        }

        /// <summary>How many items a value of a list type holds.</summary>
        public int ListLength { get; set; }

        /// <summary>How often at most a repeating particle is written (its minOccurs still holds).</summary>
        public int MaxThreshold { get; set; }

        /// <summary>Writes the sample document for the root element to the writer.</summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSchemaElement root = m_Schemas.GlobalElements[m_Root] as XmlSchemaElement;
            if (root == null)
                throw new ArgumentException("The schema has no global element " + m_Root + ".");
            m_IdCount = 0;
            writer.WriteStartDocument();
            WriteElement(writer, root, true);
            writer.WriteEndDocument();
            writer.Flush();
        }

        private void WriteElement(XmlWriter w, XmlSchemaElement element, bool isRoot)
        {
            if (!element.RefName.IsEmpty)
                element = (XmlSchemaElement)m_Schemas.GlobalElements[element.RefName];
            if (element.IsAbstract)
            {
                element = FindSubstitute(element);
                if (element == null)
                    return;
            }
            XmlSchemaType type = element.ElementSchemaType;
            XmlSchemaType written = type;
            if (type != null && type.Name != null && type is XmlSchemaComplexType && ((XmlSchemaComplexType)type).IsAbstract)
            {
                written = FindDerivedType(type);
                if (written == null)
                    return;
            }

            m_Open.Add(element);
            w.WriteStartElement(element.QualifiedName.Name, element.QualifiedName.Namespace);
            XmlSchema owner = SchemaOf(element);
            if (isRoot && owner != null)
            {
                // Puts the schema's namespace prefixes on the root so descendants reuse them.
                foreach (XmlQualifiedName ns in owner.Namespaces.ToArray())
                {
                    if (ns.Name.Length > 0 && ns.Namespace != XmlSchema.Namespace && ns.Namespace != XmlSchema.InstanceNamespace)
                        w.WriteAttributeString("xmlns", ns.Name, null, ns.Namespace);
                }
            }
            if (written != type)
            {
                string prefix = w.LookupPrefix(written.QualifiedName.Namespace);
                w.WriteStartAttribute("xsi", "type", XsiNamespace);
                w.WriteString(string.IsNullOrEmpty(prefix) ? written.QualifiedName.Name : prefix + ":" + written.QualifiedName.Name);
                w.WriteEndAttribute();
            }

            XmlSchemaComplexType complex = written as XmlSchemaComplexType;
            if (complex == null)
            {
                w.WriteString(Value(written as XmlSchemaSimpleType, element.FixedValue ?? element.DefaultValue, element.QualifiedName.Name));
            }
            else
            {
                foreach (XmlSchemaAttribute attribute in complex.AttributeUses.Values)
                {
                    if (attribute.Use == XmlSchemaUse.Prohibited)
                        continue;
                    w.WriteAttributeString(attribute.QualifiedName.Name, attribute.QualifiedName.Namespace,
                        Value(attribute.AttributeSchemaType, attribute.FixedValue ?? attribute.DefaultValue, attribute.QualifiedName.Name));
                }
                switch (complex.ContentType)
                {
                    case XmlSchemaContentType.TextOnly:
                        w.WriteString(Value(SimpleContentType(complex), element.FixedValue ?? element.DefaultValue, element.QualifiedName.Name));
                        break;
                    case XmlSchemaContentType.Mixed:
                        w.WriteString(element.QualifiedName.Name);
                        WriteParticle(w, complex.ContentTypeParticle);
                        break;
                    case XmlSchemaContentType.ElementOnly:
                        WriteParticle(w, complex.ContentTypeParticle);
                        break;
                }
            }
            w.WriteEndElement();
            m_Open.RemoveAt(m_Open.Count - 1);
        }

        private void WriteParticle(XmlWriter w, XmlSchemaParticle particle)
        {
            if (particle == null || particle.MaxOccurs == 0)
                return;
            XmlSchemaElement element = particle as XmlSchemaElement;
            if (element != null && IsOpen(element))
            {
                // A recursive element is written again only where it is required, and only once.
                if (particle.MinOccurs == 0 || OpenCount(element) > 1)
                    return;
            }
            int count = (int)Math.Max(particle.MinOccurs, Math.Min(particle.MaxOccurs, Math.Max(MaxThreshold, 1)));
            for (int i = 0; i < count; i++)
            {
                if (element != null)
                {
                    WriteElement(w, element, false);
                }
                else if (particle is XmlSchemaChoice)
                {
                    // Each repetition takes the next choice, so repeated choices show each option.
                    XmlSchemaObjectCollection items = ((XmlSchemaChoice)particle).Items;
                    if (items.Count > 0)
                        WriteParticle(w, (XmlSchemaParticle)items[i % items.Count]);
                }
                else if (particle is XmlSchemaGroupBase)
                {
                    foreach (XmlSchemaParticle item in ((XmlSchemaGroupBase)particle).Items)
                        WriteParticle(w, item);
                }
                // xs:any (XmlSchemaAny) allows anything and needs nothing, so it is left empty.
            }
        }

        private bool IsOpen(XmlSchemaElement element)
        {
            return OpenCount(element) > 0;
        }

        private int OpenCount(XmlSchemaElement element)
        {
            XmlQualifiedName name = element.RefName.IsEmpty ? element.QualifiedName : element.RefName;
            int n = 0;
            foreach (XmlSchemaElement open in m_Open)
            {
                if (open.QualifiedName == name)
                    n++;
            }
            return n;
        }

        private XmlSchemaElement FindSubstitute(XmlSchemaElement head)
        {
            foreach (XmlSchemaElement candidate in m_Schemas.GlobalElements.Values)
            {
                if (candidate.IsAbstract)
                    continue;
                XmlSchemaElement e = candidate;
                while (e != null && !e.SubstitutionGroup.IsEmpty)
                {
                    if (e.SubstitutionGroup == head.QualifiedName)
                        return candidate;
                    e = m_Schemas.GlobalElements[e.SubstitutionGroup] as XmlSchemaElement;
                }
            }
            return null;
        }

        private XmlSchemaType FindDerivedType(XmlSchemaType baseType)
        {
            foreach (XmlSchemaType candidate in m_Schemas.GlobalTypes.Values)
            {
                XmlSchemaComplexType complex = candidate as XmlSchemaComplexType;
                if (complex == null || complex.IsAbstract)
                    continue;
                for (XmlSchemaType t = complex.BaseXmlSchemaType; t != null; t = t.BaseXmlSchemaType)
                {
                    if (t == baseType)
                        return complex;
                }
            }
            return null;
        }

        private XmlSchema SchemaOf(XmlSchemaObject o)
        {
            while (o != null && !(o is XmlSchema))
                o = o.Parent;
            return (XmlSchema)o;
        }

        private static XmlSchemaSimpleType SimpleContentType(XmlSchemaComplexType complex)
        {
            XmlSchemaType t = complex.BaseXmlSchemaType;
            while (t != null && !(t is XmlSchemaSimpleType))
                t = t.BaseXmlSchemaType;
            return t as XmlSchemaSimpleType ?? XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String);
        }

        /// <summary>
        /// A value of the simple type: the fixed or default value where there is one, else the
        /// first of the type's enumeration values and the values made for its base type that the
        /// type (with its facets) accepts.
        /// </summary>
        private string Value(XmlSchemaSimpleType type, string given, string name)
        {
            if (given != null)
                return given;
            if (type == null)
                return name;
            XmlSchemaSimpleTypeList list = type.Content as XmlSchemaSimpleTypeList;
            if (list != null)
            {
                string[] items = new string[Math.Max(ListLength, 1)];
                for (int i = 0; i < items.Length; i++)
                    items[i] = Value(list.BaseItemType, null, name);
                return string.Join(" ", items);
            }
            XmlSchemaSimpleTypeUnion union = type.Content as XmlSchemaSimpleTypeUnion;
            if (union != null && union.BaseMemberTypes != null && union.BaseMemberTypes.Length > 0)
                return Value(union.BaseMemberTypes[0], null, name);

            List<string> candidates = new List<string>();
            List<XmlSchemaFacet> facets = new List<XmlSchemaFacet>();
            for (XmlSchemaSimpleType t = type; t != null; t = t.BaseXmlSchemaType as XmlSchemaSimpleType)
            {
                XmlSchemaSimpleTypeRestriction restriction = t.Content as XmlSchemaSimpleTypeRestriction;
                if (restriction == null)
                    continue;
                foreach (XmlSchemaObject o in restriction.Facets)
                {
                    if (o is XmlSchemaEnumerationFacet)
                        candidates.Add(((XmlSchemaFacet)o).Value);
                    else if (o is XmlSchemaFacet)
                        facets.Add((XmlSchemaFacet)o);
                }
                if (candidates.Count > 0)
                    break;
            }
            if (candidates.Count == 0)
            {
                string basic = BasicValue(type.TypeCode, name);
                candidates.Add(basic);
                foreach (XmlSchemaFacet facet in facets)
                    candidates.Add(FitToFacet(basic, facet, type.TypeCode));
            }
            foreach (string candidate in candidates)
            {
                if (Accepts(type, candidate))
                    return candidate;
            }
            return candidates[0];
        }

        private static bool Accepts(XmlSchemaSimpleType type, string value)
        {
            try
            {
                type.Datatype.ParseValue(value, new NameTable(), null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A value of the facet's bound or length, for a base value outside it.</summary>
        private static string FitToFacet(string basic, XmlSchemaFacet facet, XmlTypeCode code)
        {
            int length;
            if (facet is XmlSchemaLengthFacet || facet is XmlSchemaMinLengthFacet)
            {
                length = int.Parse(facet.Value, CultureInfo.InvariantCulture);
                return code == XmlTypeCode.HexBinary ? new string('0', length * 2) : basic.PadRight(length, 'x').Substring(0, length);
            }
            if (facet is XmlSchemaMaxLengthFacet)
            {
                length = int.Parse(facet.Value, CultureInfo.InvariantCulture);
                return basic.Length > length ? basic.Substring(0, length) : basic;
            }
            if (facet is XmlSchemaMinInclusiveFacet || facet is XmlSchemaMaxInclusiveFacet)
                return facet.Value;
            if (facet is XmlSchemaMinExclusiveFacet || facet is XmlSchemaMaxExclusiveFacet)
            {
                decimal bound;
                if (decimal.TryParse(facet.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out bound))
                    return (facet is XmlSchemaMinExclusiveFacet ? bound + 1 : bound - 1).ToString(CultureInfo.InvariantCulture);
            }
            return basic;
        }

        /// <summary>A plain value of a built-in type; names are made from the element or attribute's name.</summary>
        private string BasicValue(XmlTypeCode code, string name)
        {
            DateTime now = DateTime.Now;
            switch (code)
            {
                case XmlTypeCode.Boolean:
                    return "true";
                case XmlTypeCode.Decimal:
                case XmlTypeCode.Float:
                case XmlTypeCode.Double:
                case XmlTypeCode.Integer:
                case XmlTypeCode.NonNegativeInteger:
                case XmlTypeCode.PositiveInteger:
                case XmlTypeCode.Long:
                case XmlTypeCode.Int:
                case XmlTypeCode.Short:
                case XmlTypeCode.Byte:
                case XmlTypeCode.UnsignedLong:
                case XmlTypeCode.UnsignedInt:
                case XmlTypeCode.UnsignedShort:
                case XmlTypeCode.UnsignedByte:
                    return "1";
                case XmlTypeCode.NonPositiveInteger:
                    return "0";
                case XmlTypeCode.NegativeInteger:
                    return "-1";
                case XmlTypeCode.DateTime:
                    return XmlConvert.ToString(now, "yyyy-MM-ddTHH:mm:ss");
                case XmlTypeCode.Date:
                    return XmlConvert.ToString(now, "yyyy-MM-dd");
                case XmlTypeCode.Time:
                    return XmlConvert.ToString(now, "HH:mm:ss");
                case XmlTypeCode.GYear:
                    return XmlConvert.ToString(now, "yyyy");
                case XmlTypeCode.GYearMonth:
                    return XmlConvert.ToString(now, "yyyy-MM");
                case XmlTypeCode.GMonth:
                    return XmlConvert.ToString(now, "--MM");
                case XmlTypeCode.GMonthDay:
                    return XmlConvert.ToString(now, "--MM-dd");
                case XmlTypeCode.GDay:
                    return XmlConvert.ToString(now, "---dd");
                case XmlTypeCode.Duration:
                case XmlTypeCode.DayTimeDuration:
                    return "P1D";
                case XmlTypeCode.YearMonthDuration:
                    return "P1M";
                case XmlTypeCode.HexBinary:
                    return BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(name)).Replace("-", "");
                case XmlTypeCode.Base64Binary:
                    return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(name));
                case XmlTypeCode.AnyUri:
                    return "urn:" + XmlConvert.EncodeLocalName(name);
                case XmlTypeCode.Language:
                    return "en";
                case XmlTypeCode.Id:
                    // Each ID is new; an IDREF points at the last ID written.
                    return "id" + (++m_IdCount).ToString(CultureInfo.InvariantCulture);
                case XmlTypeCode.Idref:
                    return "id" + Math.Max(m_IdCount, 1).ToString(CultureInfo.InvariantCulture);
                case XmlTypeCode.QName:
                case XmlTypeCode.Notation:
                case XmlTypeCode.NCName:
                case XmlTypeCode.Name:
                case XmlTypeCode.Entity:
                    return XmlConvert.EncodeLocalName(name);
                case XmlTypeCode.NmToken:
                    return XmlConvert.EncodeNmToken(name);
                default:
                    return name;
            }
        }
    }
}
