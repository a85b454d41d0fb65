/*
 * Lists data access command kinds, with NONE as 0 and the four SQL operations numbered 1 to 4.
 */
using System;

using System.Data.Common;


using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;


namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// <para>Enum for the data access command type.</para>
    /// </summary>
    public enum DACommandTypes
    {
        NONE = 0,
        INSERT = 1,
        UPDATE = 2,
        DELETE = 3,
        SELECT = 4
    }
}
