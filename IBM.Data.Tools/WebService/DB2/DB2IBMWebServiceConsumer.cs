/*
 * Converts parameter types between XML schema and DB2 names through DadxUtil, falling back to a
 * fixed default on null or empty input or when the lookup throws.
 */
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.Provider.Common;

/// <summary>
/// Summary description for DB2IBMWebServiceConsumer.cs
/// 
/// This class utilizes the Interfaces defined in IBM.Data.Tools.WebService.Common package
/// 
/// </summary>

namespace IBM.Data.Tools.WebService.DB2
{
    internal class DB2IBMWebServiceConsumer : IBMWebServiceConsumer
    {
        public DB2IBMWebServiceConsumer(VSConnection vsConn): base (vsConn) {  }

        /// <summary>
        /// VARCHAR stays unless a non-empty type is given and DAGetDbType returns without throwing;
        /// the empty catch discards any exception.
        /// </summary>
        public override string GetParamDB2Types(string xmlType)
        {
            string parmDB2Type = "VARCHAR";

            try
            {
                if ((xmlType != null) && (xmlType.Length > 0))
                {
                    parmDB2Type = DadxUtil.DAGetDbType(xmlType);
                }

            }
            catch
            {
            }

            return parmDB2Type;
        }

        /// <summary>
        /// Mirrors GetParamDB2Types, with xsd:String as the default.
        /// </summary>
        public override string GetParamXmlTypes(string db2Type)
        {
            string xmlType = "xsd:String";

            try
            {
                if ((db2Type != null) && (db2Type.Length > 0))
                {
                    xmlType = DadxUtil.DAGetXmlType(db2Type);
                }
            }
            catch
            {
            }

            return xmlType;
        }
    }
}
