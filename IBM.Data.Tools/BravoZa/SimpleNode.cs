/*
 * A nameless node whose only setup is to clear its raw name and set its Kind during Initialize; it
 * adds no parsing of its own.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using System.Runtime.InteropServices;

    [Guid("89663535-B18F-4812-9298-893FACBEE875")]
    public class SimpleNode : DbObject
    {
        public SimpleNode(XmlNode node, XmlNode node1) : base(node, node1) { }

        protected override void Initialize() 
        {
            this.SetRawName(null);
            this.Kind = DbObject.ObjectKind.Tablespace;        
        }
    }
}
