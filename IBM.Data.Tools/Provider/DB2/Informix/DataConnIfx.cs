using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using System;
using System.Xml.Serialization;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
  public class DataConnIfx : IBM.Data.Tools.BravoZa.DataConn
  {
    public DataConnIfx()
    {
      
    }

    public DataConnIfx(VSConnection vsConn, string dbPlatformName, string dbPlatformVersion) :
        base(vsConn, dbPlatformName, dbPlatformVersion)
    {
    }

    public override void InitializeModelConnection(ref ModelConn modelConn)
    {
      if (null == modelConn)
        throw new ArgumentException("InitializeModelConnection");
      // The base runs first. The platform, timeout and default owner set after it override
      // whatever the base assigned.
      base.InitializeModelConnection(ref modelConn);
      modelConn.PlatformName = IBM.Data.Tools.db2vcxml.DbPlatformName.IDS;
      modelConn.Timeout = timeout;
      // The current schema becomes the default owner for unqualified objects in the model
      // connection.
      modelConn.DefaultOwner = currentSchema;
    }

    [XmlAttribute("DBPLATFORMNAME")]
    public override String DbPlatformName
    {
      get
      {
        // This always reports INFORMIX, whatever value was last passed to the setter.
        return IBM.Data.Tools.db2vcxml.DbPlatformName.IDS.ToString();
      }
      set
      {
        base.DbPlatformName = value;
      }
    }
        /// <summary>
        /// This is excluded from XML, so the current schema is not persisted with the connection.
        /// </summary>
        [XmlIgnore]
        public String CurrentSchema
        {
            get
            {
                return currentSchema;
            }
            set
            {
                currentSchema = value;
            }
        }
    [XmlAttribute("TIMEOUT", DataType = "int")]
    public int Timeout
    {
      get
      {
        return this.timeout;
      }
      set
      {
        this.timeout = value;
      }
    }

    private int timeout;
        private string currentSchema;
  }
}
