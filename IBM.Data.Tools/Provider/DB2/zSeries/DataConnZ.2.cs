/*
 * Keeps connection settings for the z platform, saved as XML under a DATACONNECTION root, and adds
 * a zOptions object of build settings to what the base connection holds. InitializeModelConnection
 * runs the base setup first, then passes the z platform name and a version chosen from the leading
 * characters of ServerVersion to the model connection. DbPlatformName and DbPlatformVersion report
 * the same choices as strings, so the two version mappings must stay in step.
 */
using System;
using System.Xml.Serialization;

using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	[XmlRoot("DATACONNECTION", IsNullable=false)]
	public class DataConnZ : DataConnDB2
	{

        /// <summary>
        /// Only the three-argument constructor creates an empty zOptions; an object built through
        /// the parameterless constructor, as XmlSerializer does, keeps null here unless the saved
        /// XML supplies it.
        /// </summary>
        zOptions options = null;

        public zOptions Options
        {
        	get 
            { 
                return options; 
            }

            set 
            { 
                options = value; 
            }
        }

        public DataConnZ()
        {
        }

        public DataConnZ(VSConnectionZ vsConnDB2, String dbPlatformName, String dbPlatformVersion)
            : base(vsConnDB2, dbPlatformName, dbPlatformVersion)
        {
        	options = new zOptions();
        }

        /// <summary>
        /// A null modelConn raises ArgumentException before any base setup runs. The version is
        /// matched on the first two characters of ServerVersion, so "08.01.0005" picks V8; a
        /// version outside 06 to 09 sets no version here, while DbPlatformVersion reports Default
        /// for it.
        /// </summary>
        public override void InitializeModelConnection(ref h modelConn)
        {
            if (modelConn != null)
            {
                base.InitializeModelConnection(ref modelConn);

                modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformName.z);

                if (ServerVersion.StartsWith("06"))
                {
                    modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformVersion.V6);
                }
                else if (ServerVersion.StartsWith("07"))
                {
                    modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformVersion.V7);
                }
                else if (ServerVersion.StartsWith("08"))
                {
                    modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformVersion.V8);
                }
                else if (ServerVersion.StartsWith("09"))
                {
                    modelConn.a(IBM.Data.Tools.db2vcxml.DbPlatformVersion.V9);
                }
            }
            else
            {
                throw new ArgumentException("InitializeModelConnection");
            }
        }


        [XmlAttribute("DBPLATFORMVERSION")]
        public override String DbPlatformVersion
        {
            get
            {
                if (ServerVersion.StartsWith("06"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V6.ToString();
                }
                else if (ServerVersion.StartsWith("07"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V7.ToString();
                }
                else if (ServerVersion.StartsWith("08"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V8.ToString();
                }
                else if (ServerVersion.StartsWith("09"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.V9.ToString();
                }
                // Reached for any version that does not start with 06 to 09, for example one
                // starting with "10".
                return IBM.Data.Tools.db2vcxml.DbPlatformVersion.Default.ToString();
            }
        }

        [XmlAttribute("DBPLATFORMNAME")]
        public override String DbPlatformName
        {
			get 
            {              
                return IBM.Data.Tools.db2vcxml.DbPlatformName.z.ToString(); 
            }
        }
	}
}
