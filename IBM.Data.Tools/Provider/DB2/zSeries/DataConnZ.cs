using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Serialized with the root element DATACONNECTION; the two overridden platform properties
    /// below are written as XML attributes.
    /// </summary>
    [XmlRoot("DATACONNECTION", IsNullable = false)]
    public class DataConnZ : DataConnDB2
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, which XmlSerializer needs, so
        /// callers must handle a missing Options.
        /// </summary>
        private zOptions options = null;

        public zOptions Options
        {
            get { return options; }
            set { options = value; }
        }

        public DataConnZ()
            : base()
        {

        }

        public DataConnZ(VSConnectionZ vsConnDB2, string dbPlatformName, string dbPlatformVersion)
            : base(vsConnDB2, dbPlatformName, dbPlatformVersion)
        {
            // Only the connection-based constructor creates build options.
            options = new zOptions();
        }

        /// <summary>
        /// Fills the model connection's platform name and version from this connection's server
        /// version, after the base class has set its own fields.
        /// </summary>
        public override void InitializeModelConnection(ref ModelConn modelConn)
        {
            if (modelConn == null)
            {
                throw new ArgumentException("InitializeModelConnection");
            }

            base.InitializeModelConnection(ref modelConn);

            modelConn.PlatformName = IBM.Data.Tools.db2vcxml.DbPlatformName.OS390;
            // Matching uses only the two-character prefix, so a server version like "08.01.0005"
            // maps to DB_VERSION_8. A prefix other than 06 to 09 leaves whatever PlatformVersion the base
            // call set.
            if (this.ServerVersion.StartsWith("09"))
            {
                modelConn.PlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_9;
            }
            else if (this.ServerVersion.StartsWith("08"))
            {
                modelConn.PlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_8;
            }
            else if (this.ServerVersion.StartsWith("07"))
            {
                modelConn.PlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_7;
            }
            else if (this.ServerVersion.StartsWith("06"))
            {
                modelConn.PlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_6;
            }
        }

        /// <summary>
        /// Uses the same prefix mapping as InitializeModelConnection, but any unknown prefix gives
        /// NONE instead of leaving a value in place. Keep the two lists in step.
        /// </summary>
        [XmlAttribute("DBPLATFORMVERSION")]
        public override string DbPlatformVersion
        {
            get
            {
                if (this.ServerVersion.StartsWith("09"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_9.ToString();
                }
                else if (this.ServerVersion.StartsWith("08"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_8.ToString();
                }
                else if (this.ServerVersion.StartsWith("07"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_7.ToString();
                }
                else if (this.ServerVersion.StartsWith("06"))
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_6.ToString();
                }
                else
                {
                    return IBM.Data.Tools.db2vcxml.DbPlatformVersion.NONE.ToString();
                }
            }
        }

        [XmlAttribute("DBPLATFORMNAME")]
        public override string DbPlatformName
        {
            get
            {
                return IBM.Data.Tools.db2vcxml.DbPlatformName.OS390.ToString();
            }
        }
    }

    /// <summary>
    /// Holds the build and runtime settings for routines as plain strings. Nothing here parses or
    /// checks them.
    /// </summary>
    public class zOptions
    {
        private string runTimeOptions;
        private string wLMEnv;
        private string externalUtility;
        private string stayResident;
        private string buildOwner;
        private string preCompileOptions;
        private string compileOptions;
        private string preLinkOptions;
        private string linkOptions;
        private string bindOptions;
        private string buildUtilityList;
        private string buildUtility;

        #region getter/setter method
        public string RunTimeOptions
        {
            get { return runTimeOptions; }
            set { runTimeOptions = value; }
        }
        public string WLMEnv
        {
            get { return wLMEnv; }
            set { wLMEnv = value; }
        }
        public string ExternalUtility
        {
            get { return externalUtility; }
            set { externalUtility = value; }
        }

        public string StayResident
        {
            get { return stayResident; }
            set { stayResident = value; }
        }

        public string BuildOwner
        {
            get { return buildOwner; }
            set { buildOwner = value; }
        }

        public string PreCompileOptions
        {
            get { return preCompileOptions; }
            set { preCompileOptions = value; }
        }

        public string CompileOptions
        {
            get { return compileOptions; }
            set { compileOptions = value; }
        }

        public string PreLinkOptions
        {
            get { return preLinkOptions; }
            set { preLinkOptions = value; }
        }

        public string LinkOptions
        {
            get { return linkOptions; }
            set { linkOptions = value; }
        }

        public string BindOptions
        {
            get { return bindOptions; }
            set { bindOptions = value; }
        }

        public string BuildUtilityList
        {
            get { return buildUtilityList; }
            set { buildUtilityList = value; }
        }

        public string BuildUtility
        {
            get { return buildUtility; }
            set { buildUtility = value; }
        }
        #endregion
    }
}
