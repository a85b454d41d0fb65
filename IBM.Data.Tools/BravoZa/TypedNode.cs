/*
 * A named, typed node read from catalog XML. Initialize clears the name. When a reference node is
 * present, ParseReference takes the name from NAME and builds the data type from the VALUE_TYPE
 * text; SizedTypedNode and ParameterNode extend this parsing.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    
    [Guid("1195125D-F763-4373-86E4-FC1806641E56")]
    public class TypedNode : DbObject
    {
        public TypedNode(XmlNode node, XmlNode node1) : base(node, node1) { }
        
        protected override void Initialize()
        {
            this.SetRawName(null);
            this.Kind = DbObject.ObjectKind.Alias;     
        }

        public override void ParseReference()
        {
            if (referenceNode == null)
                return;
            this.SetRawName(SqlPatternBuilder.getNodeAttribute(referenceNode, "NAME"));

            this.DataType = DataType2.createDataType(SqlPatternBuilder.getNodeAttribute(referenceNode, "VALUE_TYPE"));           
        }    
    }
}
