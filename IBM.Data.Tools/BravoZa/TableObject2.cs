/*
 * Holds a table and its columns. It is built either from a catalog XML node, through
 * LoadDefinition and then LoadColumns, or from an ADO.NET schema table row followed by one
 * AddColumn call per column row. Columns keeps catalog position order, columnsByName indexes
 * columns by raw name, orderedColumns lists key columns in key order, and indexedColumns numbers
 * the columns added through AddColumn. nameCounts is used only by AddColumn, to make repeated
 * column names unique.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;
  using IBM.Data.Tools.Utilities.Common;

  [Guid("879ABABE-9A3A-41e4-8370-CFD247474FC5")]
  public class TableObject2 : DbObject
  {
    public ArrayList Columns;
    /// <summary>
    /// Maps a raw column name to the number of repeats seen so far. It is initialized at
    /// declaration, so it exists before the base constructor calls Initialize.
    /// </summary>
    private SortedList nameCounts = new SortedList();
    public SortedList columnsByName;
    public ArrayList orderedColumns;
    public ArrayList indexedColumns;

    public TableObject2(System.Xml.XmlNode definition, System.Xml.XmlNode reference) : base(definition, reference)
    {
    }

    /// <summary>
    /// Takes BaseTableName and BaseSchemaName from a schema-table row. Initialize has already run
    /// in the base constructor, so the collections exist.
    /// </summary>
    public TableObject2(System.Data.DataRow row)
    {
      this.SetRawName(row["BaseTableName"].ToString());
      this.SetSchema(row["BaseSchemaName"].ToString());
    }

    /// <summary>
    /// A column named 1 through 8 is renamed to a resource name with 1 appended. A non-numeric name
    /// makes Convert throw; the exception is swallowed, so the column keeps its name.
    /// </summary>
    public ColumnObject AddColumn(System.Data.DataRow row)
    {
      ColumnObject column = new ColumnObject(row);
      try
      {
        if (System.Convert.ToInt32(column.GetRawName()) > 0)
        {
          if (System.Convert.ToInt32(column.GetRawName()) < 9)
          {
            column.SetRawName(ResourceStrings.loadString("UDF_DEFAULT_RTNTYPE_NAME") + 1);
          }
        }
      }
      catch (System.Exception)
      {
      }
      // A repeated name gets its repeat count appended: ID, ID, ID become ID, ID1, ID2. The
      // renamed form itself is not recorded in nameCounts.
      if (this.nameCounts.Contains(column.GetRawName()))
      {
        int count = (int)this.nameCounts[column.GetRawName()];
        ++count;
        this.nameCounts.Remove(column.GetRawName());
        this.nameCounts.Add(column.GetRawName(), count);
        column.SetRawName(column.GetRawName() + count.ToString());
      }
      else
      {
        this.nameCounts.Add(column.GetRawName(), 0);
      }
      column.SetSchema(this.GetSchema());
      // Position is the zero-based order of addition since the last Reset, which empties
      // indexedColumns.
      column.Position = this.indexedColumns.Count;
      this.indexedColumns.Add(column);
      this.columnsByName.Add(column.GetRawName(), column);
      this.Columns.Add(column);
      // Also sets the column's correlation name to this table's full name.
      column.SetOwnerTable(this);
      return column;
    }

    protected override void Initialize()
    {
      this.Kind = ObjectKind.Table;
      this.SetRawName("TABLE_NAME" + nameCounter++);
      this.SetDisplayName((string)null);
      this.SetSchema((string)null);
      this.Columns = new ArrayList();
      this.columnsByName = new SortedList();
      this.orderedColumns = new ArrayList();
      this.indexedColumns = new ArrayList();
    }

    /// <summary>
    /// Yields SCHEMA.NAME, or just the name when the schema is null.
    /// </summary>
    public override string GetFullName()
    {
      string fullName = null;
      if (this.GetSchema() != null)
      {
        fullName = this.GetSchema() + ".";
      }
      fullName += this.GetRawName();
      return fullName;
    }

    /// <summary>
    /// Only indexedColumns is emptied, so AddColumn positions restart at 0. Columns and
    /// columnsByName keep their entries.
    /// </summary>
    public override void Reset()
    {
      this.SetDisplayName(this.GetRawName());
      this.indexedColumns.Clear();
      this.Description = null;
      foreach (ColumnObject column in this.Columns)
      {
        column.Reset();
      }
    }

    public override void LoadDefinition()
    {
      if (this.definitionNode == null)
      {
        return;
      }
      this.SetRawName(SqlPatternBuilder.b(SqlPatternBuilder.a(this.definitionNode, "TABNAME")));
      // A blank TABNAME leaves the raw name null and skips loading the schema and columns.
      if (this.GetRawName() == null || this.GetRawName().Trim().Length == 0)
      {
        this.SetRawName((string)null);
        return;
      }
      this.SetDisplayName(this.GetRawName());
      this.SetSchema(SqlPatternBuilder.b(SqlPatternBuilder.a(this.definitionNode, "TABSCHEMA")));
      System.Xml.XmlNodeList columnNodes = this.definitionNode.SelectNodes("COLUMNS/COLUMN");
      this.LoadColumns(columnNodes);
    }

    public override void LoadReference()
    {
      if (this.referenceNode == null)
      {
        return;
      }
      this.SetRawName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "NAME"))));
      this.SetDisplayName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "CORRELATION_NAME"))));
      this.SetSchema(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "SCHEMA"))));
    }

    /// <summary>
    /// positionedColumns is a SortedList keyed by Position, so Columns is appended in ascending
    /// position order. Key columns are keyed by KeySequence minus 1, so sequence 1 lands at key 0,
    /// and orderedColumns lists them in key order. Both SortedLists and columnsByName throw on a
    /// repeated key.
    /// </summary>
    public void LoadColumns(System.Xml.XmlNodeList columnNodes)
    {
      SortedList keyedColumns = new SortedList();
      SortedList positionedColumns = new SortedList();
      int index = -1;
      foreach (System.Xml.XmlNode columnNode in columnNodes)
      {
        ColumnObject column = new ColumnObject(columnNode, null);
        ++index;
        column.SetOwnerTable(this);
        string columnNumber = SqlPatternBuilder.a(columnNode, "COLNO");
        // When the COLNO lookup is blank, the column takes its zero-based place in the node list
        // as its position.
        if (columnNumber == null || columnNumber.Trim().Length == 0)
        {
          column.Position = index;
        }
        positionedColumns.Add(column.Position, column);
        this.columnsByName.Add(column.GetRawName(), column);
        // A KeySequence of 0 means the column is not part of the key.
        if (column.KeySequence == 0)
        {
          continue;
        }
        keyedColumns.Add(column.KeySequence - 1, column);
      }
      int keyIndex = 0;
      while (keyIndex < keyedColumns.Count)
      {
        // The integer is looked up as a key, not as an index into the list.
        this.orderedColumns.Add(keyedColumns[keyIndex]);
        ++keyIndex;
      }
      foreach (int position in positionedColumns.Keys)
      {
        this.Columns.Add(positionedColumns[position]);
      }
    }
  }
}
