/*
 * Represents one column, loaded from a catalog COLUMN node, from a reference node, or from a row
 * of an ADO.NET schema table. A column may belong to a table, whose schema and full name become
 * its schema and correlation name, or to a routine, whose schema it copies. GetFullName qualifies
 * the name by the owner table when there is one, and otherwise by schema and correlation name. The
 * static typeNameResolver lets callers map a schema row to a type name for every column built from
 * a row.
 */
namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Data;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;

  [Guid("8AF00FFB-4FC7-4d3c-9065-27775C7010DB")]
  public class ColumnObject : DbObject
  {
    public int Position;
    public int KeySequence;
    public bool IsAutoIncrement;
    public bool IsNullable;
    public int SortOrder;
    /// <summary>
    /// Static, so once set, one resolver applies to every ColumnObject built from a DataRow.
    /// </summary>
    private static TypeNameResolver typeNameResolver;
    public int ReferenceCount;
    public int Rank;
    public TableObject2 owner;
    public RoutineObject ownerRoutine;
    private string correlationName;
    public bool IsKey;
    public bool IsUnique;
    public bool IsReadOnly;

    public ColumnObject()
    {
      // The base constructor already ran Initialize through Setup. This second run advances
      // nameCounter again and gives the column a fresh COLUMN_NAME suffix.
      this.Initialize();
    }

    public static void SetTypeNameResolver(TypeNameResolver resolver)
    {
      typeNameResolver = resolver;
    }

    public ColumnObject(System.Data.DataRow row)
    {
      this.SetRawName(row["ColumnName"].ToString());
      // A flag is true only when the field's text is "true" in any case, so DBNull gives false.
      this.IsNullable = row["AllowDBNull"].ToString().ToLower().Equals("true");
      this.SetOwnerRoutine((RoutineObject)null);
      this.IsAutoIncrement = row["IsAutoIncrement"].ToString().ToLower().Equals("true");
      this.IsKey = row["IsKey"].ToString().ToLower().Equals("true");
      this.IsUnique = row["IsUnique"].ToString().ToLower().Equals("true");
      this.IsReadOnly = row["IsReadOnly"].ToString().ToLower().Equals("true");
      string typeName;
      // Without a resolver, the ProviderType field's text is used as the type name.
      if (typeNameResolver == null)
      {
        typeName = row["ProviderType"].ToString();
      }
      else
      {
        typeName = typeNameResolver(row);
      }
      this.DataType = DataType2.a(typeName);
      // Precision, scale and size each fall back to 0 when the field is DBNull or not an integer,
      // because int.Parse then throws.
      try
      {
        this.DataType.a(int.Parse(row["NumericPrecision"].ToString().Trim()));
      }
      catch (System.Exception)
      {
        this.DataType.a(0);
      }
      try
      {
        this.DataType.b(int.Parse(row["NumericScale"].ToString().Trim()));
      }
      catch (System.Exception)
      {
        this.DataType.b(0);
      }
      try
      {
        this.DataType.d(int.Parse(row["ColumnSize"].ToString().Trim()));
      }
      catch (System.Exception)
      {
        this.DataType.d(0);
      }
    }

    /// <summary>
    /// Runs from Setup before any loading. Position and KeySequence are not set here, so they stay
    /// 0 unless loaded.
    /// </summary>
    protected override void Initialize()
    {
      this.SetRawName("COLUMN_NAME" + nameCounter++);
      this.Kind = ObjectKind.Column;
      this.IsNullable = true;
      this.SetOwnerRoutine((RoutineObject)null);
      this.Rank = 0;
      this.ReferenceCount = 0;
      this.IsAutoIncrement = false;
      this.IsKey = false;
      this.IsUnique = false;
      this.IsReadOnly = false;
      this.SortOrder = 0;
    }

    public ColumnObject(System.Xml.XmlNode definition, System.Xml.XmlNode reference) : base(definition, reference)
    {
    }

    public override void Reset()
    {
      this.SetDisplayName(this.GetRawName());
    }

    /// <summary>
    /// Shows the data type text when there is one, otherwise the full name.
    /// </summary>
    public override string GetLabel()
    {
      if (this.DataType != null)
      {
        return this.DataType.a(true, false);
      }
      return this.GetFullName();
    }

    public TableObject2 GetOwnerTable()
    {
      return this.owner;
    }

    /// <summary>
    /// With a table, the column also takes the table's schema and uses its full name, such as
    /// SALES.ORDERS, as the correlation name. A null table clears only the owner.
    /// </summary>
    public void SetOwnerTable(TableObject2 table)
    {
      this.owner = table;
      if (table != null)
      {
        this.SetSchema(table.GetSchema());
        this.SetCorrelationName(table.GetFullName());
      }
    }

    public RoutineObject GetOwnerRoutine()
    {
      return this.ownerRoutine;
    }

    /// <summary>
    /// A null routine clears only the owner; the schema keeps its current value.
    /// </summary>
    public void SetOwnerRoutine(RoutineObject routine)
    {
      this.ownerRoutine = routine;
      if (routine == null)
      {
        return;
      }
      this.SetSchema(routine.GetSchema());
    }

    public string GetCorrelationName()
    {
      return this.correlationName;
    }

    public void SetCorrelationName(string name)
    {
      this.correlationName = SqlPatternBuilder.c(name);
    }

    /// <summary>
    /// With an owner table the result is the table's full name plus the name, for example
    /// SALES.ORDERS.ID. Otherwise a non-blank schema and a non-blank correlation name are prefixed
    /// in that order: schema S, correlation T and name C give S.T.C.
    /// </summary>
    public override string GetFullName()
    {
      string fullName = null;
      if (this.GetOwnerTable() != null)
      {
        return this.GetOwnerTable().GetFullName() + "." + SqlPatternBuilder.c(this.GetRawName());
      }
      if (this.GetSchema() != null)
      {
        if (this.GetSchema().Trim().Length != 0)
        {
          fullName = fullName + this.GetSchema() + ".";
        }
      }
      if (this.GetCorrelationName() != null)
      {
        if (this.GetCorrelationName().Trim().Length != 0)
        {
          fullName = fullName + this.GetCorrelationName() + ".";
        }
      }
      fullName += this.GetRawName();
      return fullName;
    }

    /// <summary>
    /// During construction no owner table is set yet, so the schema comes from UDSCHEMA; the owner
    /// branch applies only when this runs again after SetOwnerTable.
    /// </summary>
    public override void LoadDefinition()
    {
      if (this.definitionNode == null)
      {
        return;
      }
      this.SetRawName(SqlPatternBuilder.b(SqlPatternBuilder.a(this.definitionNode, "COLNAME")));
      this.SetDisplayName(this.GetRawName());
      string columnNumber = SqlPatternBuilder.a(this.definitionNode, "COLNO");
      string keySequence = SqlPatternBuilder.c(this.definitionNode, "KEYSEQ");
      string nulls = SqlPatternBuilder.a(this.definitionNode, "NULLS");
      if (this.GetOwnerTable() != null)
      {
        this.SetSchema(this.GetOwnerTable().GetSchema());
        this.SetCorrelationName(this.GetOwnerTable().GetFullName());
      }
      else
      {
        this.SetSchema(SqlPatternBuilder.b(SqlPatternBuilder.a(this.definitionNode, "UDSCHEMA")));
      }
      // A missing NULLS value means nullable; any value other than Y means not nullable.
      if (nulls != null)
      {
        this.IsNullable = nulls.Equals("Y");
      }
      else
      {
        this.IsNullable = true;
      }
      // A KEYSEQ that is non-blank and not 0 marks the column as a key.
      if (keySequence != null)
      {
        if (keySequence.Trim().Length != 0)
        {
          if (!keySequence.Equals("0"))
          {
            this.IsKey = true;
          }
        }
      }
      // An unparsable COLNO or KEYSEQ leaves Position or KeySequence at its previous value.
      try
      {
        this.Position = int.Parse(columnNumber);
      }
      catch (System.Exception)
      {
      }
      try
      {
        this.KeySequence = int.Parse(keySequence);
      }
      catch (System.Exception)
      {
      }
    }

    public override void LoadReference()
    {
      if (this.referenceNode == null)
      {
        return;
      }
      this.SetRawName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "NAME"))));
      this.SetSchema(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "SCHEMA"))));
      this.SetCorrelationName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "TABLE"))));
      // The display name comes from CORRELATION_NAME and falls back to the raw name.
      this.SetDisplayName(SqlPatternBuilder.b(SqlPatternBuilder.a(SqlPatternBuilder.a(this.referenceNode, "CORRELATION_NAME"))));
      if (this.GetDisplayName() != null)
      {
        return;
      }
      this.SetDisplayName(this.GetRawName());
    }

    /// <summary>
    /// Given a schema-table row, returns the type name that is handed to DataType2.a.
    /// </summary>
    public delegate string TypeNameResolver(System.Data.DataRow row);
  }
}
