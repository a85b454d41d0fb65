/*
 * Wraps a VSDataType built from a type name by the connection's data-type factory, defaulting to
 * VARCHAR. Setting Type rebuilds the wrapped object only when a connection is set. Clone builds a
 * new instance with the same connection and type name, then calls CopyAllAttributes between the
 * two data type objects.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// DataType Object
	/// </summary>
	[Guid("288532CB-497D-436b-8D29-A3FF54410319")]

	public class DataType : Core
	{
		public static string DEFAULT_DTYPE = VSDataType.SQL_TYPE_VARCHAR;
		/// <summary>
		/// The Datatype Object
		/// </summary>
		public VSDataType DataTypeObject;

		// The connection to which this data type belongs to
		private VSConnection vsConnInst = null;
		public VSConnection VsConnInst
		{
			get { return vsConnInst; }
			set { vsConnInst = value; }
		}

		/// <summary>
		/// The connection must not be null, since its factory is used straight away.
		/// </summary>
		public DataType (VSConnection vsConn)
			: base()
		{
			VsConnInst = vsConn;
			DataTypeObject = vsConnInst.VsDataTypeInst._ClassFactory (DEFAULT_DTYPE);
		}

		public DataType (VSConnection vsConn, String name)
			: base()
		{
			VsConnInst = vsConn;
			DataTypeObject = vsConnInst.VsDataTypeInst._ClassFactory (name);
		}

		public string Type
		{
			get
			{
				return DataTypeObject.Type; 
			}
			set
			{
				if (vsConnInst != null)
				{	
					DataTypeObject = vsConnInst.VsDataTypeInst._ClassFactory(value);
				}
			}
		}

		public override Core Clone() 
		{
			DataType dtype = new DataType(VsConnInst, Type);
			this.DataTypeObject.CopyAllAttributes(dtype.DataTypeObject);
			return dtype;
		}
	
	}
}
