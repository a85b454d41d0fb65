using System;
using System.Data.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Data type provider for Chars.
	/// </summary>
	public class IBMBitClass : VSDataTypeDB2
	{
		#region Constructor/destructor/cleanup
		public IBMBitClass()
		{
			// These defaults describe a fixed character column; subclasses such as the BLOB class
			// overwrite type, length and default afterwards.
			m_type = VSDataType.SQL_TYPE_CHARACTER;
			m_length  = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH; 
			// Setting ForBitData through the property also sets DefaultSchema and clears the other
			// character subtypes, so the start state is "for bit data" with no schema.
			ForBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;

			DefaultSchema = true;
			m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
			// CCSIDLength clamps any value to the min/max range, so this "not applicable" marker
			// ends up stored only if it lies within that range.
			CCSIDLength = VSDataType.SQL_NOT_APPLICABLE; 
		}
		#endregion Constructor/destructor/cleanup

		/// <summary>
		/// Convert object value to specific type value.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public override object ConvertValue(string val)
		{
			// Text is passed through unchanged; subclasses that hold binary data override this.
			return val;
		}

        /// <summary>
        /// Get formal declaration for this data type.
        /// </summary>
        /// <param name="includeDefValue"></param>
        /// <returns></returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string s1;
            s1 = Type + " ( " + Length + " )";
            // The extra clauses come straight after the length and before DEFAULT, and
            // excludeExtra is handed on to decide whether they are written.
            s1 += GetTheExtraDeclParts(excludeExtra); 
            if (includeDefValue)
            {
                s1 = s1 + "\tDEFAULT\t" + DefaultValue;
            }

            return s1;
        }

		/// <summary>
		/// Identifier for the DefaultSchema.
		/// </summary>
		/// <value></value>
		public override bool DefaultSchema
		{	
			get 
			{  
				// DefaultSchema is not stored; it is true only when neither ASCII nor EBCDIC is
				// selected.
				if ((!ASCIISchema) && (!EBCDICSchema))
				{ return true;}
				else
				{ return false;} 
			}
			set
			{
				// Setting false does nothing, because no single schema can be chosen from it;
				// choose ASCII or EBCDIC directly instead.
				if (value)
				{
					ASCIISchema = false;
					EBCDICSchema = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the ASCIISchema.
		/// </summary>
		/// <value></value>
		public override bool ASCIISchema
		{
			get 
			{  
				return m_ASCIISchema;
			}
			set
			{
				m_ASCIISchema = value;
				// ASCII and EBCDIC exclude each other, so turning one on turns the other off.
				if (value)
				{
					EBCDICSchema = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the EBCDICSchema.
		/// </summary>
		/// <value></value>
		public override bool EBCDICSchema
		{
			get 
			{  
				return m_EBCDICSchema;
			}
			set
			{
				m_EBCDICSchema = value;
				// Setting this to true clears ASCII; the ASCII setter then sets nothing back
				// because it receives false, so there is no loop.
				if (value)
				{
					ASCIISchema = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the ForSBCSData.
		/// </summary>
		/// <value></value>
		public override bool ForSBCSData
		{
			get 
			{  
				return m_forSBCSData;
			}
			set
			{
				m_forSBCSData = value;
				// SBCS, mixed, bit data and CCSID are mutually exclusive; turning one on clears
				// the other three.
				if (value)
				{
					ForMixedData = false;
					ForBitData = false;
					CCSID = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the ForMixedData.
		/// </summary>
		/// <value></value>
		public override bool ForMixedData
		{
			get 
			{  
				return m_forMixedData;
			}
			set
			{
				m_forMixedData = value;
				if (value)
				{
					ForSBCSData = false;
					ForBitData = false;
					CCSID = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the ForBitData.
		/// </summary>
		/// <value></value>
		public override bool ForBitData
		{
			get 
			{  
				return m_forBitData;
			}
			set
			{
				m_forBitData = value;
				if (value)
				{
					// Bit data also resets the schema to none, so neither ASCII nor EBCDIC stays
					// set with it.
					DefaultSchema = true;
					ForSBCSData = false;
					ForMixedData = false;
					CCSID = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the NoCharSubType.
		/// </summary>
		/// <value></value>
		public override bool NoCharSubType
		{
			get 
			{  
				// NoCharSubType is derived, true only when none of the four subtype flags is set.
				if (! m_forSBCSData && ! m_forMixedData && ! m_forBitData && ! m_CCSID )
				{ return true; }
				else
				{ return false; }
			}
			set
			{
				// Setting false does nothing because it names no subtype to select.
				if (value)
				{
					ForSBCSData = false;
					ForMixedData = false;
					ForBitData = false;
					CCSID = false;
				}
			}
		}
		/// <summary>
		/// Identifier for the CCSID.
		/// </summary>
		/// <value></value>
		public override bool CCSID
		{
			get 
			{  
				return m_CCSID;
			}
			set
			{
				// The field is stored before the other flags are cleared, so their setters, which
				// only act on true, cannot undo it.
				m_CCSID = value;
				if (value)
				{
					ForBitData = false;
					ForMixedData = false;
					ForBitData = false;
					ForSBCSData = false;
					NoCharSubType = false;
					// Turning CCSID on gives an unset length the minimum length so the declaration
					// has a usable value.
					if (CCSIDLength == VSDataType.SQL_NOT_APPLICABLE)
					{
						CCSIDLength = VSDataType.MIN_CCSID_LENGTH;
					}
				}
				else
				{
					// Turning CCSID off writes the field directly, skipping the setter, and resets
					// the length to the minimum.
					m_CCSIDLength = VSDataType.MIN_CCSID_LENGTH;
				}
			}
		}
		/// <summary>
		/// Identifier for the CCSIDLength.
		/// </summary>
		/// <value></value>
		public override int CCSIDLength
		{
			get 
			{  
				return m_CCSIDLength;
			}
			set
			{
                // Values are clamped, not rejected: too large becomes the maximum, too small
                // becomes the minimum.
                if (value > VSDataType.MAX_CCSID_LENGTH) value = VSDataType.MAX_CCSID_LENGTH;
				if (value < VSDataType.MIN_CCSID_LENGTH) value = VSDataType.MIN_CCSID_LENGTH;
				m_CCSIDLength = value;
			}
		}
	}
}
