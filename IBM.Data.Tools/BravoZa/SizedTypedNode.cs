/*
 * A typed node that also reads a size from LENGTH and SCALE. For decimal and numeric types, the
 * length becomes the precision, the scale is kept and the length is set to zero. All other types
 * take the length and ignore the scale.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    [Guid("AFCE58B5-9E39-429d-AB22-516C058B9135")]
    public class SizedTypedNode : TypedNode
    {
        public SizedTypedNode(XmlNode node, XmlNode node1)
            : base(node, node1) { }

        protected override void Initialize()
        {
            this.SetRawName(null);
            this.Kind = DbObject.ObjectKind.Package;
        }

        public override void ParseReference()
        {
            if (referenceNode == null)
                return;

            this.SetRawName(SqlPatternBuilder.getNodeAttribute(referenceNode, "NAME"));

            string ndType = SqlPatternBuilder.getNodeAttribute(referenceNode, "VALUE_TYPE");
            // Without a type name the node keeps only its name, and no size is parsed.
            if (ndType == null)
                return;

            // Both values must parse as integers for every type, because they are read before the
            // type is checked.
            int len = System.Int32.Parse(SqlPatternBuilder.getAttributeValue(referenceNode, "LENGTH"));
            int scale = System.Int32.Parse(SqlPatternBuilder.getAttributeValue(referenceNode, "SCALE"));
            this.DataType = DataType2.createDataType(ndType);
            // For example, DECIMAL with LENGTH 10 and SCALE 2 gives precision 10, scale 2 and
            // length 0, while CHAR with LENGTH 10 gives length 10.
            if (ndType.Equals(DataType2.sm_DECIMAL) || ndType.Equals(DataType2.sm_NUMERIC))
            {
                this.DataType.setLength(0);
                this.DataType.setPrecision(len);
                this.DataType.setScale(scale);
                return;
            }
            this.DataType.setLength(len);
        }
    }
}
