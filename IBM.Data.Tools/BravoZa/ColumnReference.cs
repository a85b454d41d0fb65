/*
 * Wraps a column, read from catalog XML or given by name, that belongs to an owning routine, and
 * copies it onto tables. The XML constructor compares the column's ROWTYPE attribute with the
 * owner's isRowTyped flag to mark the column derived. Rebind rebuilds the same column for another
 * routine. AttachTo adds a new column object to a table's three column collections.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Xml;
    using IBM.Data.Tools.db2vcmui.nongui;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    [Guid("BFE57884-8E7D-43c1-90A6-D9A3DF548D28")]
    public class ColumnReference : IStatementIndex
    {
        /// <summary>
        /// True when the column's ROWTYPE disagrees with the owner's row typing, as worked out in
        /// the XML constructor.
        /// </summary>
        public bool IsDerived = false;
        /// <summary>
        /// Set only for columns built from XML, so Rebind can rerun the ROWTYPE check against a new
        /// owner; it stays null for columns built from a name.
        /// </summary>
        private XmlNode mobj_xmlColumnNode = null;
        public RoutineObject Owner;

        public ColumnReference(string Name, RoutineObject tabCore)
            :
            base(Name)
        {
            this.mobj_xmlColumnNode = null;
            this.Owner = tabCore;
        }
        /// <summary>
        /// Prefers the data type's qualified name, then the base full name, and falls back to owner
        /// object name plus column name, e.g. owner T and column C give "T.C".
        /// </summary>
        public string QualifiedName()
        {
            if (((IHasDataType)this).DataType != null)
                return ((IHasDataType)this).DataType.getQualifiedName(true, false);
            
            if (base.GetFullName() == null)
                return ((DbObject)Owner).GetObjectName() + "." + base.GetColumnName();
            return base.GetFullName();
        }
        public ColumnReference(XmlNode xmlColumnNode, RoutineObject tabCore)
            : base(xmlColumnNode)
        {
            this.mobj_xmlColumnNode = xmlColumnNode;
            this.IsDerived = false;
            string rowType = SqlPatternBuilder.getNodeAttribute(xmlColumnNode, "ROWTYPE");
            // An "R" column is derived in a routine that is not row typed, and a "C" column is
            // derived in one that is; any other or missing value leaves it not derived.
            if (rowType != null)
            {
                if (rowType.Equals("R"))
                {
                    if (!tabCore.isRowTyped)
                        this.IsDerived = true;
                }
                else if (rowType.Equals("C"))
                {
                    if (tabCore.isRowTyped)
                        this.IsDerived = true;
                }
            }
            this.Owner = tabCore;
        }

        public ColumnReference Rebind(RoutineObject tabCore) 
        {
            ColumnReference retColumn;
            if(this.mobj_xmlColumnNode != null)
               retColumn = new ColumnReference(this.mobj_xmlColumnNode, tabCore);
            else
                retColumn = new ColumnReference(base.GetColumnName(), tabCore);

            ((IHasDataType)retColumn).DataType = ((IHasDataType)this).DataType.clone();
            // IsDerived is copied only for columns built from a name; columns built from XML keep
            // the value the constructor worked out against the new owner.
            if (this.mobj_xmlColumnNode == null)
                retColumn.IsDerived = this.IsDerived;
            return retColumn;
        }
        
        public ColumnObject AttachTo(TableObject2 obj)
        {
            ColumnObject obj_refCol = new ColumnObject();
            obj_refCol.SetOwnerTable(obj);
            obj_refCol.SetOwnerRoutine(this.Owner);
            obj_refCol.SetRawName(base.GetColumnName());
            obj_refCol.IsNullable = this.Nullable;
            obj_refCol.DataType = ((IHasDataType)this).DataType.clone();

            // The same object goes into all three collections, with columnsByName keyed by raw
            // name, so a change made through one collection is seen through the others.
            obj.indexedColumns.Add(obj_refCol);
            obj.columnsByName.Add(obj_refCol.GetRawName(), obj_refCol);
            obj.Columns.Add(obj_refCol);

            return obj_refCol;
        }        
    }
}
