/*
 * Defines the CLOB character large-object column type on top of the BLOB type. Its constructor
 * replaces the inherited type code, length, unit, default value and maximum length with CLOB
 * values, then rebuilds the inherited compatibility and promotion lists.
 */
using System;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.DataType.Common;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Implements an IBM Data Server CLOB data type.
	/// </summary>
	public class IBMDB2Clob : IBMDB2Blob
	{
		/// <summary> Initializes all the necessary fields.</summary>
		public IBMDB2Clob() : base()
		{
			m_type = VSDataType.SQL_TYPE_CLOB;
			m_length = VSDataType.SQL_DEFAULT_CLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CLOB;
			m_maxLength = VSDataType.MAX_CLOB_LENGTH;

			//load the compatible and promotional datatype list
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			// Both ReSet methods clear and refill the inherited lists in place and return them, so
			// these assignments keep the same list objects; the lists must already exist when this
			// constructor runs.
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		/// <summary>
		/// Converts the value passed.
		/// </summary>
		/// <param name="val">A string representing the value.</param>
		/// <returns>The converted value, or null if the value is not valid.</returns>
		public override object ConvertValue(string val)
		{
			try
			{
				// Character data needs no conversion, so the input string is returned unchanged,
				// including null.
				return val;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Sets the list of datatypes with which this datatype can   
		/// be promoted.</summary>
		/// <returns>A SortedList representing the list of promotional datatypes.</returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			//clear prior entries 
			m_PromotionalDataTypes.Clear();

			//populates the list 
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			// Promotion is allowed only to CLOB itself. Clearing first matters, because
			// SortedList.Add throws on a key that is already present.
			return m_PromotionalDataTypes;
		}

		/// <summary>Sets the list of datatypes with which this datatype can   
		/// be replaced.</summary>
		/// <returns> A SortedList representing the list of compatible datatypes.</returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			//clear prior entries 
			m_compatibleDataTypes.Clear();

			//populate the list
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
			// Besides itself, CLOB can be replaced by CHARACTER, VARCHAR and LONGVARCHAR; type
			// codes serve as both key and value.
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
			return m_compatibleDataTypes;
		}
	}
}
