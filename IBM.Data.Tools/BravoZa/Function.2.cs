/*
 * Reads a routine's name, schema and row-typing flag from its catalog XML definition node.
 * ParseDefinition sets the name and schema from FUNCNAME and FUNCSCHEMA and sets isRowTyped from
 * TYPE. ColumnReference reads that flag to decide whether each column is derived.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    [Guid("61CF27A4-981B-4676-93E5-93FD5269FC3E")]
    public class Function : RoutineObject
    {
        public Function(XmlNode table, XmlNode tabNameNode)
            : base(table, tabNameNode) { }

        protected override void Initialize()
        {
            base.Initialize();
            this.isRowTyped = true;
            this.Kind = DbObject.ObjectKind.Function;
        }

        protected override void ParseDefinition()
        {
            this.SetRawName(SqlPatternBuilder.getNodeAttribute(this.definitionNode, "FUNCNAME"));
            this.SetSchema(SqlPatternBuilder.getNodeAttribute(this.definitionNode, "FUNCSCHEMA")); 
            string type = SqlPatternBuilder.getNodeAttribute(this.definitionNode, "TYPE");
            // Only the exact value "S" marks the routine row typed; any other value, or a missing
            // TYPE attribute, clears the flag that Initialize set to true.
            if (type != null)
                this.isRowTyped = type.Equals("S");
            else
                this.isRowTyped = false;
        }
    }
}
