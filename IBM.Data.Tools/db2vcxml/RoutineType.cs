using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{

    #region RoutineType

    /// <summary>
    /// SP and UDF share names, but not numeric values, with members of DbObjectType and ObjectType,
    /// so converting between these enums works by name and not by cast.
    /// </summary>
    public enum RoutineType
    {
        NONE,
        SP,
        UDF,
    }
	#endregion
}
