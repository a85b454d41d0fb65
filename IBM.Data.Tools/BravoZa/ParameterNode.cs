/*
 * A routine parameter read from catalog XML or copied from a table column. ParseReference
 * normalizes the name: names starting with ':' or '@' keep that prefix, a blank or "?" raw name
 * gets a generated PARAM_n name, and other names are normalized and formatted as identifiers.
 * CopyFrom takes the type, name and flags from a ColumnObject.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    [Guid("4EB838D4-126F-4dac-8ECC-2C0D604B41CE")]
    public class ParameterNode : TypedNode
    {
        public string ParamName;
        public bool IsInput;
        public bool IsRequired;
        public bool IsOptional;
        public bool IsDefault;
        public int SortRank;
        public bool IsKey;
        public int Precision;
        public int Scale;

        public ParameterNode(XmlNode node, XmlNode node1) : base(node, node1) { }

        protected override void Initialize()
        {
            this.SetRawName(null);
            this.isDeferred = false;
            this.ParamName = null;
            this.IsInput = true;
            this.Kind = DbObject.ObjectKind.Index;
        }

        /// <summary>
        /// Labels the parameter by its qualified type name, and uses ParamName only when there is
        /// no type.
        /// </summary>
        public override string GetLabel()
        {
            if (this.DataType != null)
                return this.DataType.getQualifiedName(true, false);
            return this.ParamName;
        }

        public void CopyFrom(ColumnObject column)
        {
            // The name "<column>_Param", e.g. "ID_Param", replaces the raw name when that name
            // starts with ':' or '@' or the node is not deferred. GetRawName must not be null
            // here.
            if (this.GetRawName().StartsWith(":") || this.GetRawName().StartsWith("@") || !this.isDeferred)
                this.SetRawName(column.GetRawName() + "_Param");

            this.DataType = column.DataType.clone();
            this.ParamName = column.GetRawName();
            this.IsInput = column.IsNullable;
            this.IsDefault = column.IsReadOnly;
            this.IsOptional = column.IsUnique;
            this.IsRequired = column.IsKey;
            this.IsKey = column.IsAutoIncrement;
            this.Precision = column.ReferenceCount;
            this.Scale = column.Rank;
        }

        public override void ParseReference()
        {
            if (referenceNode == null)
                return;

            string name = SqlPatternBuilder.getNodeAttribute(referenceNode, "NAME");
            name = name.Trim();
            string prefix = null;
            // The NAME attribute must be present because Trim is called on it. The prefix is split
            // off so only the rest is normalized and formatted, then it is put back in front, e.g.
            // " @x " keeps "@" and formats "x".
            if (name.StartsWith(":") || name.StartsWith("@"))
            {
                prefix = name.Substring(0, 1);
                name = name.Substring(1);
                this.SetRawName(prefix + SqlPatternBuilder.formatIdentifier(SqlPatternBuilder.normalizeIdentifier(name)));
                return;
            }

            // This tests the NAME just read. A null, blank or "?" NAME
            // takes the shared counter before it increments, so two such calls give e.g.
            // PARAM_3 and then PARAM_4.
            if (name == null
                || name.Trim().Length == 0
                || name.Trim().Equals("?"))
            {
                this.SetRawName("PARAM_" + DbObject.nameCounter++);
                return;
            }

            this.SetRawName(SqlPatternBuilder.formatIdentifier(SqlPatternBuilder.normalizeIdentifier(name)));
        }
    }
}
