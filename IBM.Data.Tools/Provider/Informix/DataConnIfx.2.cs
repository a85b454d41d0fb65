/*
 * Holds two Informix connection settings on top of DataConn, a query timeout and a current schema,
 * and hands both to the model connection when it is initialized. The timeout is written to XML as
 * the TIMEOUT attribute, while the schema is excluded from XML and so is not restored by
 * deserialization.
 */
using System;
using System.Xml.Serialization;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	public class DataConnIfx : DataConn
	{
		private int queryTimeout;
		private string _informixCurrentSchema;

		public DataConnIfx()
		{

		}


		public DataConnIfx(VSConnection vsConn, string dbPlatformName, string dbPlatformVersion)
			: base(vsConn, dbPlatformName, dbPlatformVersion)
		{

		}

		/// <summary>
		/// The base class initializes modelConn first; only then is queryTimeout passed to
		/// modelConn.a and the schema assigned to modelConn.f.
		/// </summary>
		public override void InitializeModelConnection(ref h modelConn)
		{
			if (modelConn == null)
			{
				throw new ArgumentException("InitializeModelConnection");
			}

			base.InitializeModelConnection(ref modelConn);
			modelConn.a(queryTimeout);
			modelConn.f = _informixCurrentSchema;

		}

		[XmlIgnore]
		public string CurrentSchema
		{
			get
			{
				return _informixCurrentSchema;
			}
			set
			{
				_informixCurrentSchema = value;
			}
		}

		[XmlAttribute("TIMEOUT", DataType = "int")]
		public int Timeout
		{
			get { return queryTimeout; }
			set { queryTimeout = value; }
		}

	}
}
