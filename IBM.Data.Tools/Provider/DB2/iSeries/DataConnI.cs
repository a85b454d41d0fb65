using System;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Provider.Common;
using System.Xml.Serialization;

using IBM.Data.DB2;
namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /// <summary>
    /// The platform properties below are serialized as XML attributes of the DATACONNECTION
    /// element.
    /// </summary>
    [XmlRoot("DATACONNECTION", IsNullable = false)]
    public class DataConnI : DataConnDB2
    {
        public DataConnI(VSConnectionI vsConnDB2, 
            string dbPlatformName,
            string dbPlatformVersion) : base(vsConnDB2, dbPlatformName, dbPlatformVersion)
        {
           
        }

        /// <summary>
        /// The parameterless constructor exists for XmlSerializer, which needs one to create
        /// instances.
        /// </summary>
        public DataConnI()
        {
        }

        [XmlAttribute("DBPLATFORMVERSION")]
        public override string DbPlatformVersion
        {
            // Any server version that starts with "05" maps to V95. Every other version, including
            // a different major version, maps to VNone.
            get
            {

                if (ServerVersion.StartsWith("05"))
                {
                    return (IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_5.ToString());
                }
                else
                    return (IBM.Data.Tools.db2vcxml.DbPlatformVersion.NONE.ToString());
            }
        }
            
        [XmlAttribute("DBPLATFORMNAME")]
        public override string DbPlatformName
        {
            get
            {
                return (IBM.Data.Tools.db2vcxml.DbPlatformName.AS400.ToString());
            }
        }

        public override void InitializeModelConnection(ref ModelConn modelConn)
        {
            if (modelConn == null)
            {
                throw (new ArgumentException("InitializeModelConnection"));
            }

            // The base setup runs first, so the platform name set next replaces whatever the base
            // assigned.
            base.InitializeModelConnection(ref modelConn);
            modelConn.PlatformName = IBM.Data.Tools.db2vcxml.DbPlatformName.AS400;

            // The platform version is set only for "05" versions, so for any other version the
            // base class value is kept.
            if (ServerVersion.StartsWith("05"))
            {
                modelConn.PlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_5;
            }
        }
 
    }
}
