using System;
using System.Xml;
using System.Xml.Serialization;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Summary description for DataConnLUW.
	/// </summary>
	[System.Xml.Serialization.XmlRoot("DATACONNECTION",IsNullable=false)]
	public class DataConnLUW : DataConnDB2
	{
		#region "Constructor"
		/// <summary>
		/// create an instance of the object, and initialize with a 
		/// specific version
		/// </summary>
		/// <param name="dbPlatformName">platform name, DB2</param>
		/// <param name="dbPlatformVersion">Version V7, V8, V9, AS V5R1, ect</param>
		public DataConnLUW(VSConnectionLUW vsConnDB2, string dbPlatformName, string dbPlatformVersion) : base (vsConnDB2, dbPlatformName, dbPlatformVersion)
		{
		}
		
		/// <summary>
		/// create an instance of the DataConnLUW object
		/// </summary>
		public DataConnLUW () 
		{
		}
		#endregion

		#region "XML utilities"
		/// <summary>
		/// used to initialize the platform model object to create 
		/// DB specific sql commands for the DB2 platform
		/// </summary>
		/// <param name="modelConn"></param>
		/// <exception cref="ArgumentException"> if the method parameter is null</exception>
		public override void InitializeModelConnection (ref ModelConn modelConn)
		{
			
			if (modelConn==null)
			{
				throw new ArgumentException("InitializeModelConnection");
			}			
			base.InitializeModelConnection (ref modelConn);
			modelConn.PlatformName = IBM.Data.Tools.db2vcxml.DbPlatformName.LUW;

			// Only the first two characters of ServerVersion are checked. For a version other than
			// 07, 08 or 09, PlatformVersion is left as the base call set it.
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
		}
		#endregion
		
		#region "Property implementation"		

		/// <summary>
		/// version of the server, V9 or V8; any other version is reported as unknown
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBPLATFORMVERSION")]
		public override string DbPlatformVersion
		{
			get
			{
				// V7 is not listed here, so a 07 server reports NONE, even though
				// InitializeModelConnection maps it to V7.
				if (this.ServerVersion.StartsWith("09"))
				{
					return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_9.ToString ();
				}
				if (this.ServerVersion.StartsWith("08"))
				{
					return IBM.Data.Tools.db2vcxml.DbPlatformVersion.DB_VERSION_8.ToString ();
				}
				return IBM.Data.Tools.db2vcxml.DbPlatformVersion.NONE.ToString ();
			}
			set
			{
				// The setter passes the value to the base class only. The getter always derives
				// the version from ServerVersion, so a value set here is never read back.
				base.DbPlatformVersion = value;
			}
		}

		/// <summary>
		/// UW is the platform name of every DB2 server this class connects to
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBPLATFORMNAME")]
		public override string DbPlatformName
		{
			get
			{
				return IBM.Data.Tools.db2vcxml.DbPlatformName.UW.ToString ();
			}
			set
			{
				// The getter always returns UW, whatever value is set.
				base.DbPlatformName = value;
			}
		}

		#endregion 
	}

}
