/*
 * Defines the double-precision floating-point column type. The constructor sets its type code,
 * default length and default value, then fills the inherited compatibility and promotion lists,
 * each of which holds only the double-precision type itself. ConvertValue parses text into a
 * double.
 */
using System;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.DataType.Common;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Implements IBM VSDataType for Double Precision.
	/// </summary>
	public class IBMIfxDoublePrecision : VSDataTypeIfx
	{
		/// <summary> Initializes all the necessary fields.</summary>
		public IBMIfxDoublePrecision() : base()
		{
			m_type = VSDataType.SQL_TYPE_DOUBLE_PRECISION;
			m_length = VSDataType.SQL_DEFAULT_DOUBLE_LENGTH;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DOUBLE;

			//load the compatible and promotional datatype list
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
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
				// Parses with the current culture; e.g. "1.5" gives 1.5, while "abc" or a value
				// beyond the double range throws, and the catch turns that into null. A null
				// string gives 0, not null.
				return Convert.ToDouble(val);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Sets the list of datatypes with which this datatype can   
		/// be promoted.</summary>
		/// <returns>A SortedList representing the list of promotional 
		/// datatypes.</returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			//clear prior entries 
			m_PromotionalDataTypes.Clear();

			//populates the list 
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);

			return m_PromotionalDataTypes;
		}

		/// <summary>Sets the list of datatypes with which this datatype can   
		/// be replaced.</summary>
		/// <returns>A SortedList representing the list of compatible datatypes.</returns>
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			//clear prior entries 
			m_compatibleDataTypes.Clear();

			//populate the list
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);
			// Like the promotion list, the compatibility list holds only this type, so no other
			// type can replace it.
			return m_compatibleDataTypes;
		}
	}
}
