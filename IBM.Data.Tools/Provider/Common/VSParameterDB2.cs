/*
 * Builds a DB2Parameter from every constructor argument and stores it in the inherited
 * dbParameter. IsNullable, Precision and Scale only read and write their own fields, not that
 * parameter.
 */
using System.Data;


using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.Common
{
  public class VSParameterDB2 : VSParameter
  {
    private bool isNullable;
    private byte precision;
    private byte scale;

    /// <summary>
    /// The precision and scale arguments hide the fields with the same names, so they reach only
    /// the DB2Parameter. The fields stay false and zero until the properties are set.
    /// </summary>
    public VSParameterDB2(string szName, DbType vsType, int size, ParameterDirection pdir, bool nullable, byte precision,
                                           byte scale, string colName, DataRowVersion dRowVersion, object val)
    {
      DB2Parameter p = new DB2Parameter(szName, vsType, size, pdir, nullable, precision, scale, colName, dRowVersion, val);
      base.dbParameter = p;

    }

    public bool IsNullable
    {
      get { return isNullable;  }
      set { isNullable = value; }
    }

    public byte Precision
    {
      get { return precision; }
      set { precision = value;}
    }

    public byte Scale
    {
      get { return scale;}
      set { scale = value;}
    }

  }
}
