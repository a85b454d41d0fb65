/*
 * Declares a table as a columns-holding server object with a table space and one primary key.
 * Foreign keys, indexes, unique keys and check constraints are each kept in their own SortedList.
 */
using System.Collections;
using System.Xml.Serialization;

namespace IBM.Data.Tools.BravoZa
{
  public interface ITable : IColumnsCore
  {
    string TableSpace
    {
      get;
      set;
    }

    SortedList ForeignKeyListProp
    {
      get;
      set;
    }

    SortedList IndexListProp
    {
      get;
      set;
    }

    SortedList UniqueKeyListProp
    {
      get;
      set;
    }

    SortedList CheckConstraintListProp
    {
      get;
      set;
    }

    IPrimaryKey PrimaryKeyProp
    {
      get;
      set;
    }
  }
}
