using System;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for DataConnDB2.
	/// </summary>
	public class DataConnDB2 : IBM.Data.Tools.BravoZa.DataConn
	{
		private int timeout;
		private string currentSchema;
		private string serverTypeVersionStr;
	
	//
	// Constructors
	//
		public DataConnDB2() {
		}
		public DataConnDB2(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string dbPlatformName, string dbPlatformVersion)
		       :base(vsConn,dbPlatformName, dbPlatformVersion)
		{
		}

	//
	// Properties
	//
		// Custom attributes can be added to control how this structure serializes.
		[XmlIgnore]
		public override string ServerTypeVersionStr
		{
			get
			{
				// The value is built once and cached; later calls return it even if ServerVersion
				// changes.
				if(serverTypeVersionStr == null || serverTypeVersionStr.Length == 0)
				{
					string tmpStr = ServerVersion;
					if (tmpStr.LastIndexOf(".") != -1)
					{
						// Drops the text after the last dot, e.g. a ServerVersion of "09.01.0002"
						// becomes "09.01" and the result becomes ServerPlatform + "_09.01".
						tmpStr = tmpStr.Substring(0,tmpStr.LastIndexOf("."));
						// [PQ95297] Put strip data in the trace file.
						Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.MsgSaver).TraceError, "FixPack info on version stripped:" + tmpStr);
						Tools.Utilities.Common.VsaiDB2Trace.FncData((int)Tools.Utilities.Common.VsaiDB2Trace.Function.DataConnDB2_ServerTypeVersionStr, 1, "FixPack info on version stripped:" + tmpStr);
					}
					serverTypeVersionStr = this.ServerPlatform + "_" + tmpStr;
				}
				return serverTypeVersionStr;
			}
		}

		//
		// Methods
		//
		public override void InitializeModelConnection(ref Tools.db2vcxml.ModelConn modelConn)
		{
			if(modelConn == null)
			{
				// The base call and the assignments below need a live instance to fill, so a null
				// reference is refused up front.
				throw new ArgumentException("InitializeModelConnection");
			}
			base.InitializeModelConnection(ref modelConn);
			// Timeout and CurrentSchema are applied after the base initialization so they override
			// whatever the base set on modelConn.
			modelConn.Timeout = timeout ;
			modelConn.DefaultOwner = CurrentSchema;
		}

		[XmlIgnore]
		public string CurrentSchema
		{
			get { return currentSchema ;}
			set { currentSchema = value ;}
		}

		/// <summary>
		/// Only Timeout is written to XML, as the TIMEOUT attribute; CurrentSchema is not
		/// serialized and must be set again after loading.
		/// </summary>
		[XmlAttribute(DataType="int",AttributeName="TIMEOUT")]
		public int Timeout
		{
			get { return timeout ;}
			set { timeout = value ;}
		}
	}
}
