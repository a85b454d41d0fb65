/*
 * Records the platform name and version for a data connection, taken from the server version
 * prefix. These values are exposed as XML attributes and pushed into the model connection.
 */
using System;
using System.Xml.Serialization;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
  [XmlRoot("DATACONNECTION", IsNullable = false)]
    public class DataConnI : Provider.DB2.DataConnDB2
    {
        public DataConnI(VSConnectionI vsConnDB2, string dbPlatformName, string dbPlatformVersion)
            : base(vsConnDB2, dbPlatformName, dbPlatformVersion)
        {

        }

        public DataConnI() : base()
        {

        }

        /// <summary>
        /// Base initialization runs first, then the platform name is overwritten. The version is
        /// set only for "05" prefixes. Any other prefix keeps what the base assigned, even though
        /// the property reports V4R1.
        /// </summary>
        public override void InitializeModelConnection(ref IBM.Data.Tools.db2vcxml.h modelConn)
        {
            if (modelConn != null)
            {
                base.InitializeModelConnection(ref modelConn);
                modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformName.iSeries);
                if (base.ServerVersion.StartsWith("05"))
                    modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformVersion.V5R1);
            }
            else
                throw new ArgumentException("InitializeModelConnection");
        }

        /// <summary>
        /// A server version of "05…" reports V5R1. Any other value, for example "07…", reports
        /// V4R1.
        /// </summary>
        [XmlAttribute("DBPLATFORMVERSION")]
        public override string DbPlatformVersion
        {
            get
            {
                if (base.ServerVersion.StartsWith("05"))
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V5R1.ToString();
                else
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V4R1.ToString();
            }
        }

        [XmlAttribute("DBPLATFORMNAME")]
        public override string DbPlatformName
        {
            get { return IBM.Data.Tools.db2vcxml.DbPlatformName.iSeries.ToString(); }
        }
    }
    
}
