/*
 * Describes a saved U2 data connection that XML serialization writes as a DATACONNECTION element
 * with DBPLATFORMNAME and DBPLATFORMVERSION attributes. The three-argument constructor passes the
 * connection and platform details to DataConnDB2, and the parameterless one lets the XmlSerializer
 * create instances when reading. The two properties read from ServerPlatform and ServerVersion but
 * write through to the base, so the serialized values come from those server fields rather than
 * from the last assignment.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System;
using System.Xml.Serialization;

namespace IBM.Data.Tools.Provider.DB2.U2
{
  /// <summary>
  /// DataConn Class 
  /// </summary>
  [XmlRootAttribute("DATACONNECTION", IsNullable = false)]
  public class DataConnU2 : DataConnDB2
  {
    /// <summary>
    /// Initializes a new instance of the DataConnU2 Class.
    /// </summary>
    /// <param name="vsConnU2">VSConnectionU2</param>
    /// <param name="dbPlatformName">Platform Name</param>
    /// <param name="dbPlatformVersion">Platform Version</param>
    public DataConnU2(VSConnectionU2 vsConnU2, string dbPlatformName, string dbPlatformVersion)
      : base(vsConnU2, dbPlatformName, dbPlatformVersion)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::DataConnU2()with 3 Arguments");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::DataConnU2() with 3 Arguments");
    }

    /// <summary>
    /// Initializes a new instance of the DataConnU2 Class.
    /// </summary>
    public DataConnU2()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::DataConnU2()");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::DataConnU2()");
    }

	public override void InitializeModelConnection(ref db2vcxml.h modelConn)
	{
	  VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::InitializeModelConnection()");
	  // A null reference is rejected with ArgumentException before the base method can use it.
	  if (modelConn == null)
		throw new ArgumentException("InitializeModelConnection");
	  // The base setup runs first; the two calls below on modelConn follow it, passing the Uv
	  // platform name value and the UV platform version value.
	  base.InitializeModelConnection(ref modelConn);
	  modelConn.a(db2vcxml.DbPlatformName.Uv);
	  modelConn.a(db2vcxml.DbPlatformVersion.UV);
	  VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "DataConnU2::InitializeModelConnection()");
	}

    /// <summary>
    /// Gets/Sets the dbPlatformVersion.
    /// </summary>
    [XmlAttributeAttribute("DBPLATFORMVERSION")]
    public override string DbPlatformVersion
    {
      get
      {
        // Reads ServerVersion instead of the value stored by the setter, so assigning this
        // property and then reading it can return a different string.
        return this.ServerVersion;
      }
      set
      {
        base.DbPlatformVersion = value;
      }
    }

    /// <summary>
    /// Gets/Sets the dbPlatformName.
    /// </summary>
    [XmlAttributeAttribute("DBPLATFORMNAME")]
    public override string DbPlatformName
    {
      get
      {
        return this.ServerPlatform;
      }
      set
      {
        base.DbPlatformName = value;
      }
    }
  }
}
