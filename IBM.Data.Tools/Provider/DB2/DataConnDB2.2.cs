/*
 * Extends the base connection with a timeout, saved as the TIMEOUT XML attribute, and a current
 * schema that is kept only in memory. InitializeModelConnection passes both to the model
 * connection after the base class has run its own setup, and ServerTypeVersionStr builds a key
 * from ServerPlatform and ServerVersion.
 */
using System;
using System.Xml.Serialization;

using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2
{
	public class DataConnDB2 : DataConn
	{

        private  int timeout = 0;

        private  String currentSchema = null;

        private String _serverVersionStr = null;

        public DataConnDB2()
        {
        }

        public DataConnDB2(VSConnection vsConn, String dbPlatformName, String dbPlatformVersion)
            : base(vsConn, dbPlatformName, dbPlatformVersion)
        {
        }

        [XmlIgnore]
        public override String ServerTypeVersionStr
        {
			get 
            { 
                // Built on first use and cached, so later changes to ServerVersion do not show.
                // Everything after the last dot is dropped: "08.01.0005" gives "08.01", and the
                // key becomes ServerPlatform + "_08.01". A version with no dot is used whole.
                if (_serverVersionStr == null || _serverVersionStr.Length == 0)
                {
                    string vstr = ServerVersion;
                    
                    if (vstr.LastIndexOf(".") != -1)
                    {
                        vstr = vstr.Substring(0, vstr.LastIndexOf("."));
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONSOLE).TraceError, "FixPack info on version stripped:" + vstr);
                    }

                    _serverVersionStr = base.ServerPlatform + "_" + vstr;
                }
                return _serverVersionStr;
            }
        }

        public override void InitializeModelConnection(ref h modelConn)
        {
            // Checked before the base call; timeout and schema are applied only after the base
            // setup has run.
            if (modelConn == null)
            {
                throw new ArgumentException("InitializeModelConnection");
            }

            base.InitializeModelConnection(ref modelConn);

            modelConn.a(timeout);
            modelConn.f = currentSchema;
        }

        /// <summary>
        /// Not written to XML, so after deserialization it stays null until it is set again.
        /// </summary>
        [XmlIgnore]
        public String CurrentSchema
        {
			get { return currentSchema; }
			set { currentSchema = value; }
        }

        [XmlAttribute("TIMEOUT", DataType="int")]
        public int Timeout
        {
			get { return timeout; }
			set { timeout = value; }
        }
	}
}
