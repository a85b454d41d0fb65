using System.Data;


using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.Common
{
  public class VSParameterDB2 : VSParameter
  {
    public VSParameterDB2(string szName, DbType vsType, int size, ParameterDirection pdir, bool nullable, byte precision,
                                           byte scale, string colName, DataRowVersion dRowVersion, object val)
    {
      // All the arguments go to the provider's own parameter, which is kept as the base class's
      // dbParameter.
      DB2Parameter p = new DB2Parameter(szName, vsType, size, pdir, nullable, precision, scale, colName, dRowVersion, val);
      base.dbParameter = p;

    }

    /// <summary>
    /// These properties read and write the provider parameter built above.
    /// </summary>
    public bool IsNullable
    {
      get { return ((DB2Parameter)dbParameter).IsNullable; }
      set { ((DB2Parameter)dbParameter).IsNullable = value; }
    }

    public byte Precision
    {
      get { return ((DB2Parameter)dbParameter).Precision; }
      set { ((DB2Parameter)dbParameter).Precision = value; }
    }

    public byte Scale
    {
      get { return ((DB2Parameter)dbParameter).Scale; }
      set { ((DB2Parameter)dbParameter).Scale = value; }
    }

  }
}
