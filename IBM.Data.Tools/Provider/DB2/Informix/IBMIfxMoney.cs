using System;
using System.Collections;
using System.Data.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Data type provider for Money.
	/// </summary>
	public class IBMIfxMoney : VSDataTypeIfx
	{
		
		#region Constructor/destructor/cleanup
		public IBMIfxMoney ()
		{
			// MONEY lists only itself as compatible and promotable; precision and scale are the
			// only parts a user can adjust.
			m_type = VSDataType.SQL_TYPE_MONEY;
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}
		#endregion Constructor/destructor/cleanup

		#region Methods
		/// <summary>
		/// ReSet Promotional data type list
		/// </summary>
		/// <returns></returns>
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			//Common DataTypes
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
			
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
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
		
			return m_compatibleDataTypes;
		}

		public override object ConvertValue(string val)
		{
			try
			{
				// Parsing uses the current culture, so the decimal separator depends on the user's
				// locale.
				return Convert.ToDecimal(val);
			}
			catch (System.Exception)
			{
				// Any parse failure, including null or empty text, gives null rather than an
				// exception, so callers must treat null as "not convertible".
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the identifier for the precision of the value. Required property.
		/// </summary>
		/// <value></value>
		public override int Precision
		{
			get
			{
				return m_precision;
			}
			set 
			{
				// Lowering precision below the scale pulls the scale down with it, keeping scale
				// no greater than precision; for example precision 5 with scale 8 leaves scale 5.
				m_precision = value;
				if (m_precision < m_scale)
				{
					m_scale = m_precision;
				}
			}
		}

		/// <summary>
		/// Gets or sets the identifier for the scale of the value. Required property.
		/// </summary>
		/// <value></value>
		public override int Scale
		{
			get
			{
				return m_scale; 
			}
			set 
			{
				// A scale above the current precision is cut down to the precision, so setting
				// precision before scale avoids losing the scale.
				if (value > m_precision)
				{
					value = m_precision;
				}
				m_scale = value;
			}
		}
		
		/// <summary>
		/// Get formal declaration for this data type.
		/// </summary>
		/// <param name="includeDefValue"></param>
		/// <returns></returns>
		public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			string s1 = null;
			// A precision below 1 leaves out the parentheses and the scale, so the plain type name
			// is declared.
			if (Precision < 1)
			{
				s1 = Type;
			}
			else 
			{
				// For example precision 16 and scale 2 give "MONEY ( 16,2 )".
				s1 = Type + " ( " + Precision + "," + Scale + " )";
			}
			if (includeDefValue)
			{
				s1 = s1 + "\tDEFAULT\t" + DefaultValue;
			}

			return s1;
		}
		#endregion Methods publics
	}
}
