/*
 * Holds the connection timeout and current schema for a connection to the Informix platform.
 * InitializeModelConnection copies both values, along with the fixed platform name, into a
 * ModelConnection. The timeout is written as the TIMEOUT XML attribute, but the current schema is
 * kept in memory only. After deserialisation CurrentSchema is therefore null until it is set
 * again.
 */
using System;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common.Model;
using IBM.Data.Tools.Provider.DB2Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
 /// <summary>
 /// This class provides information about an Informix connection
 /// </summary>
 public class DataConnIfx:DataConn
 {
  int m_timeout;
  string m_currentSchema;

  /// <summary>
  /// constructor
  /// </summary>
  public DataConnIfx()
  {
  }

  /// <summary>
  /// General constructor
  /// </summary>
  /// <param name="vsConn">IBM.Data.Tools.Provider.Common.VSConnection</param>
  /// <param name="dbPlatformName">'DB2/6000' or 'DB2/NT' etc.</param>
  /// <param name="dbPlatformVersion">'7.2.0' or '8.2.0' etc</param>
  public DataConnIfx(VSConnection vsConn, string dbPlatformName, string dbPlatformVersion)
     : base(vsConn, dbPlatformName, dbPlatformVersion)
  {
  }

  public override void InitializeModelConnection(ref ModelConnection modelConn)
  {
    // A null reference is rejected before the base call, with an ArgumentException naming the
    // method.
    if (modelConn == null)
      throw new ArgumentException("InitializeModelConnection");

    // The base initialisation runs first, so the three assignments after it override whatever it
    // set for platform, timeout and schema.
    base.InitializeModelConnection(ref modelConn);
    modelConn.DbPlatformName = db2vcxml.DbPlatformName.Informix;
    modelConn.Timeout = m_timeout;
    modelConn.m_currentSchema = m_currentSchema;
  }

  /// <summary>
  /// Represents the name of a platform!
  /// </summary>
  [System.Xml.Serialization.XmlAttribute("DBPLATFORMNAME")]
  public override string DbPlatformName
  {
   get
   {
    // The getter ignores any stored value and always reports Informix, while the setter only
    // forwards to the base property; serialised platform names therefore read back as Informix.
    return db2vcxml.DbPlatformName.Informix.ToString();
   }
   set
   {
    base.DbPlatformName = value;
   }
  }

  /// <summary>CurrentSchema This does not need to stored to the Server Model XML</summary>
  [System.Xml.Serialization.XmlIgnore]
  public string CurrentSchema
  {
   get
   {
    return m_currentSchema;
   }
   set
   {
    m_currentSchema = value;
   }
  }

  /// <summary>current connection timeout</summary>
  [System.Xml.Serialization.XmlAttribute("TIMEOUT", DataType="int")]
  public int Timeout
  {
   get
   {
    return m_timeout;
   }
   set
   {
    m_timeout = value;
   }
  }
 }
}
