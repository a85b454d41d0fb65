/*
 * Models one table column for generated DDL: nullability, ordinal, an optional data type schema,
 * its own action flag and the connection it belongs to. Size, precision, scale, default and other
 * type details aren't stored here. Each of those accessors reads or writes the nested
 * DataType.DataType object, which must be set before any of them is used. BuildColumnDefinition
 * turns the column into its declaration text, and Clone gives the copy its own data type object.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Property;
using System.Xml.Serialization;

namespace IBM.Data.Tools.BravoZa
{
  public class TableColumn : Core, IColumn
  {
    #region DATA MEMBERS 
    /// <summary>
    /// Defaults to false, so a new column is NOT NULL in DB2 UDB definitions until
    /// SetNullable(true) is called.
    /// </summary>
    protected bool Nullable = false;
    public DataTypeObject DataType = null;
    protected string DataTypeSchemaValue = null;
    /// <summary>
    /// XmlSerializer writes this as an element of XML Schema type int.
    /// </summary>
    [XmlElementAttribute(DataType="int")]
    public int Ordinal;
    /// <summary>
    /// TableColumn derives from Core, not ServerObject, so it keeps this flag separately; the
    /// constructor starts it at "CREATE".
    /// </summary>
    protected string ActionFlagValue = null;
    private VSConnection m_vs = null;
    #endregion

    public VSConnection GetConnection()
    {
      return m_vs;
    }

    public void SetConnection(VSConnection value)
    {
      m_vs = value;
    }

    /// <summary>
    /// The DataTypeObject is created from the same connection the column stores.
    /// </summary>
    public TableColumn(VSConnection p_VSconn)
      : base()
    {
      SetConnection(p_VSconn);
      this.DataType = new DataTypeObject(p_VSconn);
      initializeMembers();
    }

    private void initializeMembers()
    {
      this.ActionFlagValue = ServerObject.ACTION_FLAG.CREATE.ToString();
    }

    #region ACCESSORS
    string IColumn.ActionFlag
    {
      get
      {
        return ActionFlagValue;
      }
      set
      {
        ActionFlagValue = value;
      }
    }

    public bool GetNullable()
    {
      return Nullable;
    }

    public void SetNullable(bool value)
    {
      Nullable = value;
    }

    public string DataTypeSchema
    {
      get
      {
        return DataTypeSchemaValue;
      }
      // Null, empty and whitespace-only names clear the schema; other names are stored decorated.
      set
      {
        if ((value == null) || (value.Trim().Length == 0))
        {
          DataTypeSchemaValue = null;
        }
        else
        {
          DataTypeSchemaValue = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.DecoratedString(value);
        }
      }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Returns an empty string when the data type, its inner type or the connection is missing.
    /// Before building the text, it copies the column's schema into the inner type, blanking it
    /// when it equals the connection's built-in type schema. A null schema leaves the inner type's
    /// previous schema in place, so the method changes that object as a side effect.
    /// </summary>
    public string BuildColumnDefinition(VSConnection p_conn, bool isDB2_UDB)
    {
      if (this.DataType != null)
      {
        if (this.DataType.DataType != null)
        {
          if (p_conn != null)
          {
            if (DataTypeSchema != null)
            {
              string builtInSchema = p_conn.GetBuiltInDataTypeSchema();
              if (DataTypeSchema.Equals(builtInSchema))
              {
                this.DataType.DataType.DataTypeSchema = "";
              }
              else
              {
                this.DataType.DataType.DataTypeSchema = DataTypeSchema;
              }
            }
            string colStr = this.DataType.DataType.GetFormalDecl(false, false);
            // For example, a declaration of VARCHAR(20) for a non-nullable column on DB2 UDB
            // becomes VARCHAR(20) NOT NULL. Other servers and nullable columns get the declaration
            // alone.
            if (isDB2_UDB && !GetNullable())
            {
              colStr = colStr + " NOT NULL";
            }
            return colStr;
          }
        }
      }
      return "";
    }

    /// <summary>
    /// These accessors read and write straight through DataType.DataType, so changes are visible to
    /// anything else holding that object.
    /// </summary>
    public int GetLength()
    {
      return DataType.DataType.Length;
    }

    public void SetLength(int p_intVal)
    {
      DataType.DataType.Length = p_intVal;
    }

    public int GetPrecision()
    {
      return DataType.DataType.Precision;
    }

    public void SetPrecision(int value)
    {
      DataType.DataType.Precision = value;
    }

    public int GetScale()
    {
      return DataType.DataType.Scale;
    }

    public void SetScale(int value)
    {
      DataType.DataType.Scale = value;
    }

    public virtual string GetDefaultValue()
    {
      return DataType.DataType.DefaultValue;
    }

    public virtual void SetDefaultValue(string value)
    {
      DataType.DataType.DefaultValue = value;
    }

    public string GetUnit()
    {
      return DataType.DataType.Unit;
    }

    public void SetUnit(string value)
    {
      DataType.DataType.Unit = value;
    }

    public bool GetForBitData()
    {
      return DataType.DataType.ForBitData;
    }

    public void SetForBitData(bool value)
    {
      DataType.DataType.ForBitData = value;
    }

    public int GetStartIndexForSerial()
    {
      return DataType.DataType.StartIndexForSerial;
    }

    public void SetStartIndexForSerial(int value)
    {
      DataType.DataType.StartIndexForSerial = value;
    }

    public string GetTimeQualifierForDateTime()
    {
      return DataType.DataType.TimeQualifierForDateTime;
    }

    public void SetTimeQualifierForDateTime(string value)
    {
      DataType.DataType.TimeQualifierForDateTime = value;
    }

    public string GetStorageForTextByte()
    {
      return DataType.DataType.StorageForTextByte;
    }

    public void SetStorageForTextByte(string value)
    {
      DataType.DataType.StorageForTextByte = value;
    }

    public int GetReserveForNVarchar()
    {
      return DataType.DataType.ReserveForNVarchar;
    }

    public void SetReserveForNVarchar(int value)
    {
      DataType.DataType.ReserveForNVarchar = value;
    }
    #endregion

    #region OVERRIDE METHODS
    public override Core Clone()
    {
      // Replaces the copied DataType reference with the result of DataType.Clone(), so setters on
      // the copy don't write into the original's data type object.
      TableColumn cloneNewCol = base.Clone() as TableColumn; cloneNewCol.DataType = (DataTypeObject)this.DataType.Clone();
      return cloneNewCol;
    }
    #endregion
  }
}
