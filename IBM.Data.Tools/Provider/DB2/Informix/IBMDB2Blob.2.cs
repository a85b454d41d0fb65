using System;
using System.Collections;
using System.Data.Common;
using System.Text;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for Blobs.
	/// </summary>
	public class IBMDB2Blob : IBMBitClass
	{
		#region Constructor/destructor/cleanup
		public IBMDB2Blob()
			: base ()
		{
			// These run after the base constructor, so they replace its character defaults with
			// BLOB values.
			m_type = VSDataType.SQL_TYPE_BLOB;
			m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH; 
			m_unit = VSDataType.SQL_DEFAULT_BLOB_UNIT ;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;
			m_maxLength = VSDataType.MAX_BLOB_LENGTH;

			//Compatibility Data Type List
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			// The lists are built after the type is set, so they belong to BLOB rather than the
			// inherited character type.
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#endregion Constructor/destructor/cleanup

		#region Methods public
		/// <summary>
		/// Convert object value to specific type value.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val)
		{
			try
			{
				// Text is stored as its UTF-8 bytes; a null string throws inside GetBytes and
				// comes back here as null.
				return Encoding.UTF8.GetBytes( val ); 
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Convert parameter object value to specific type value.
		/// </summary>
		/// <param name="dbParam"></param>
		/// <returns></returns>
		public override string ConvertToString(DbParameter dbParam)
		{
			DB2Parameter parameter = dbParam as DB2Parameter;
			// A null or DBNull parameter value gives null rather than an empty string.
			if (parameter.Value==null || parameter.Value.Equals(System.DBNull.Value))
			{
				return null;
			}
			// A string, such as a CLOB's value, is returned as is; otherwise the value is the byte
			// array made by ConvertValue.
			if (parameter.Value is string)
			{
				return (string)parameter.Value;
			}
			return Encoding.UTF8.GetString( (byte[]) parameter.Value);
		} 
		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			//Common DataTypes
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);

			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// ReSet Compatibility Data Type List
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			//Common DataTypes
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);

			return m_compatibleDataTypes;
		}
		/// <summary>
		/// Get formal declaration for this data type.
		/// </summary>
		/// <param name="includeDefValue"></param>
		/// <returns></returns>
		public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{

			// No length is written here, unlike the base class; only the extra clauses and the
			// optional default follow the type name.
			string s1 = Type ;
			s1 += GetTheExtraDeclParts(excludeExtra);
			if (includeDefValue)
			{
				s1 = s1 + "\tDEFAULT\t" + DefaultValue;
			}

			return s1;
		}
		#endregion Methods public
	}
}
