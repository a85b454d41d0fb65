using System;
using System.Xml.Serialization;
using IBM.Data.DB2;
using System.Xml;
using IBM.Data.Tools;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Serialized as a DATACONNECTION element; the parameterless constructor is what XmlSerializer
	/// uses when reading it back.
	/// </summary>
	[XmlRoot("DATACONNECTION",IsNullable=false)]
	public class DataConnU2 : DataConnDB2
	{
		public DataConnU2(VSConnectionU2 vsConnU2, String dbPlatformName, String dbPlatformVersion) : base(vsConnU2, dbPlatformName, dbPlatformVersion)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::DataConnU2()with 3 Arguments");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::DataConnU2() with 3 Arguments");
		}

		public DataConnU2()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::DataConnU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::DataConnU2()");
		}

		/// <summary>
		/// Fills the model connection through the DB2 base first, then overwrites the platform name
		/// and version with the U2 values (the model has no U2 platform: none), so the base must not
		/// run after these assignments.
		/// </summary>
		public override void InitializeModelConnection(ref ModelConn modelConn)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::InitializeModelConnection()");
			// Throws ArgumentException, not ArgumentNullException, for a null model connection.
			if (modelConn == null)
				throw new ArgumentException("InitializeModelConnection");

			base.InitializeModelConnection(ref modelConn);

			modelConn.PlatformName = db2vcxml.DbPlatformName.NONE;

			modelConn.PlatformVersion = db2vcxml.DbPlatformVersion.NONE;

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "DataConnU2::InitializeModelConnection()");
		}

		/// <summary>
		/// The getter reads ServerVersion rather than the value given to the setter, so a value
		/// read back need not match the one just assigned.
		/// </summary>
		[XmlAttribute("DBPLATFORMVERSION")]
		public override string DbPlatformVersion
		{
			set { base.DbPlatformVersion = value; }
			get { return base.ServerVersion; }
		}

		/// <summary>
		/// As with the version, the getter returns ServerPlatform rather than what was set.
		/// </summary>
		[XmlAttribute("DBPLATFORMNAME")]
		public override string DbPlatformName
		{
			set { base.DbPlatformName = value; }
			get { return base.ServerPlatform; }
		}

	}
}
