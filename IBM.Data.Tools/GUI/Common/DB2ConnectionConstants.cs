using System;

namespace IBM.Data.Tools.GUI.Common
{
    /// <summary>
    /// Names of the DB2 data provider the tools make connections with.
    /// </summary>
    public static class DB2ConnectionConstants
    {
        /// <summary>
        /// The provider's invariant name, by which VSProviderFactory makes its connections.
        /// </summary>
        public const string DB2_PROVIDER_CLASS = "IBM.Data.DB2";
    }
}
