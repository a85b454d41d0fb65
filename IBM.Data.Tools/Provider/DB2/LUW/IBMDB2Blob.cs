/*
 * Describes the DB2 BLOB column type. The constructor sets the type, length, unit, default and
 * maximum length, then fills the compatible and promotional type lists through the virtual ReSet
 * methods. ConvertValue turns pasted text into UTF-8 bytes, ConvertToString turns them back, and
 * GetFormalDecl builds the declaration text.
 */
using System;
using IBM.Data.DB2;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.Tools.DataType.Common ;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class IBMDB2Blob.
	/// </summary>
	public class IBMDB2Blob : IBMBitClass
	{
		public IBMDB2Blob()
		{
			m_type = VSDataType.SQL_TYPE_BLOB;
			m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_BLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;
			m_maxLength = VSDataType.MAX_BLOB_LENGTH;
			// The ReSet methods are virtual, so when a CLOB or DBCLOB object is built, this
			// constructor already fills the lists with that subclass's entries, and the subclass
			// constructor then rebuilds them.
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		#region abstract methods

		//for d&d or copy&paste to transfer string value into special DbParameter value  
			public override object ConvertValue(string val)
			{
				try
				{
					// A null string makes GetBytes throw, and the catch turns that into null; "AB"
					// gives the bytes 0x41 0x42.
					return Encoding.UTF8.GetBytes(val);
				}
				catch(Exception)
				{
					return null;
				}
			}

			public override string ConvertToString(System.Data.Common.DbParameter dbParam)
			{
				// Null or DBNull values give null, and a string is returned as is; otherwise the
				// value is assumed to be the byte array made by ConvertValue.
				DB2Parameter param = dbParam as DB2Parameter;
				if(param.Value == null || param.Value.Equals(DBNull.Value))
				{
					return null;
				}
				if(param.Value is string)
				{
					return (string)param.Value;
				}

				return Encoding.UTF8.GetString((byte[])param.Value);
			}

		public override System.Collections.SortedList ReSetPromotionalDataTypeList()
		{
			// The list is cleared first because SortedList.Add throws on a key that is already
			// present, so a repeated call would otherwise fail.
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
			return m_PromotionalDataTypes;
		}

		public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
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
		/// Only Unit's first letter is used, upper-cased: Length 2 with Unit "m" gives Type + " (
		/// 2M ) ", a unit starting with B adds no letter, and an empty Unit fails on the index.
		/// </summary>
		public override string  GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			/*BLOB (2147483647  [K | M | G ]])*/
			string formalDecl = Type + " ( " + Length;  

			// change unit for writing BLOB
			if (Unit.ToUpperInvariant()[0] != 'B')
				formalDecl += new string( Unit.ToUpperInvariant()[0],1);

			if (TypeStringUnits != null)
				formalDecl = formalDecl + " " + TypeStringUnits;  
			formalDecl +=  " ) " ;
			formalDecl +=  GetTheExtraDeclParts(excludeExtra) ;

			if (includeDefValue)
				formalDecl = formalDecl + "\tDEFAULT\t" + DefaultValue;

			return formalDecl; 
		}
		#endregion
	}
}
