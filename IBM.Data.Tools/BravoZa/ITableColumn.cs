/*
 * Declares a table column: its data type and that type's schema, a default value, formula, order,
 * identity seed and increment, and flags for primary key, persisted, identity and generated
 * values.
 */
using Context = IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.BravoZa
{
  using System.Xml.Serialization;

  public interface ITableColumn : IColumn
  {
    /// <summary>
    /// Needs a live VSConnection and gives back two strings, the result and colErrStr, so callers
    /// read both.
    /// </summary>
    string GetString(Context.VSConnection vsConn, out string colErrStr);

    bool IsPrimaryKey
    {
      get;
      set;
    }

    bool IsPersisted
    {
      get;
      set;
    }

    bool IsIdentity
    {
      get;
      set;
    }

    string DataTypeSchema
    {
      get;
      set;
    }

    int NumRowsToPersist
    {
      get;
      set;
    }

    [XmlElement(DataType = "string")]
    string Formula
    {
      get;
      set;
    }

    string DefaultValue
    {
      get;
      set;
    }

    int IdentityIncrement
    {
      get;
      set;
    }

    int IdentitySeed
    {
      get;
      set;
    }

    string DataType
    {
      get;
      set;
    }

    bool GenValues
    {
      get;
      set;
    }

    string Order
    {
      get;
      set;
    }
  }
}
