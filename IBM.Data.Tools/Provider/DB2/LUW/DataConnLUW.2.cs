/*
 * Connection settings for LUW servers that serialize to XML and configure a DataConnectionModel.
 * The platform name is always DB2LUW. The platform version comes from the leading two characters
 * of ServerVersion each time it is needed, not from a stored field. InitializeModelConnection runs
 * the base setup first and then overrides the platform fields.
 */
using System;
using System.Xml.Serialization;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// Serialized as a DATACONNECTION element, and the two overridden properties below are written
    /// as its attributes.
    /// </summary>
    [XmlRoot("DATACONNECTION", IsNullable = false)]
    public class DataConnLUW : DataConnDB2
    {
        public DataConnLUW(VSConnectionLUW vsConnDB2, string dbPlatformName, string dbPlatformVersion)
            : base(vsConnDB2, dbPlatformName, dbPlatformVersion)
        {

        }

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to create instances when reading a
        /// saved connection.
        /// </summary>
        public DataConnLUW()
        {
        }

        /// <summary>
        /// A null modelConn throws ArgumentException; otherwise the base settings are applied
        /// first, so the platform values set here replace the base ones.
        /// </summary>
        public override void InitializeModelConnection(ref DataConnectionModel modelConn)
        {
            if (modelConn != null)
            {
                base.InitializeModelConnection(ref modelConn);

                modelConn.SetPlatformName(db2vcxml.DbPlatformName.DB2LUW);

                // Prefix match on ServerVersion: "09.07.0000" maps to V9R5, "08..." to V9R1 and
                // "07..." to V8R2. Any other prefix leaves the version the base call set.
                if (this.ServerVersion.StartsWith("09"))
                {
                    modelConn.SetPlatformVersion(db2vcxml.DbPlatformVersion.LUW_Version_V9R5);
                }
                else if (this.ServerVersion.StartsWith("08"))
                {
                    modelConn.SetPlatformVersion(db2vcxml.DbPlatformVersion.LUW_Version_V9R1);
                }
                else if (this.ServerVersion.StartsWith("07"))
                {
                    modelConn.SetPlatformVersion(db2vcxml.DbPlatformVersion.LUW_Version_V8R2);
                }
            }
            else
            {
                throw new ArgumentException("InitializeModelConnection");

            }
        }

        [XmlAttribute(AttributeName = "DBPLATFORMVERSION")]
        public override string DbPlatformVersion
        {
            get
            {
                // Recomputed from ServerVersion on each read, so the serialized attribute ignores
                // anything passed to the setter. Here "07..." and every other prefix report
                // DEFAULT.
                if (this.ServerVersion.StartsWith("09"))
                {
                    return db2vcxml.DbPlatformVersion.LUW_Version_V9R5.ToString();
                }
                else if (this.ServerVersion.StartsWith("08"))
                {
                    return db2vcxml.DbPlatformVersion.LUW_Version_V9R1.ToString();
                }
                return db2vcxml.DbPlatformVersion.DEFAULT.ToString();
            }
            set
            {
                base.DbPlatformVersion = value;
            }
        }

        [XmlAttribute(AttributeName = "DBPLATFORMNAME")]
        public override string DbPlatformName
        {
            get
            {
                // Always DB2LUW, whatever was assigned through the setter.
                return db2vcxml.DbPlatformName.DB2LUW.ToString();
            }
            set
            {
                base.DbPlatformName = value;
            }
        }
    }
}
