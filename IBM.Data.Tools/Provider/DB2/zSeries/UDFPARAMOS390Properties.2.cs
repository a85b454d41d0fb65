/*
 * Adds two list-valued properties to a function parameter's property sheet, the character subtype
 * and the encoding scheme, each read from and written to flags on m_sp.a.a. Getters test the flags
 * in a fixed order and fall back to no subtype or the default encoding when none is set; setters
 * map the chosen string back to a single flag. CheckWithTheSubClass supplies each property's
 * choice list, matched by localized display name, and AddSubClassPropertyCommands registers both
 * properties by name.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using db2vcnui=IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class UDFPARAMOS390Properties : UDFParamPropertiesDB2
	{
		public UDFPARAMOS390Properties(VSConnection vsConn)
		: base(vsConn)
		{}
		public UDFPARAMOS390Properties(w param)
			: base(param)
		{}

		[DisplayName("UDFPARAM_CHAR_SUBTYPE"),
		TypeConverter(typeof(PropertyList)),
		Category("UDFPARAM_WGT_GENERAL"),
		Description("UDFPARAM_CHAR_SUBTYPE_DESC")]
		public string SubCharDtpe
		{
			get
			{
				// When several flags are true, the first match wins: no subtype, then mixed, SBCS
				// and bit data.
				if(m_sp.a.a.NoCharSubType)
					return VSDataType.CHAR_NO_SUBTYPE;
				else if(m_sp.a.a.ForMixedData)
					return VSDataType.CHAR_FOR_MIXED_DATA;
				else if(m_sp.a.a.ForSBCSData)
					return VSDataType.CHAR_FOR_SBCS_DATA;
				else if(m_sp.a.a.ForBitData)
					return VSDataType.CHAR_FOR_BIT_DATA;
				else
					return VSDataType.CHAR_NO_SUBTYPE;
			}
			set
			{
				// Null and any unrecognized text, such as "XYZ", both select no subtype; this
				// setter clears all subtype flags, then sets only the matched flag to true.
				m_sp.a.a.NoCharSubType = false;
				m_sp.a.a.ForMixedData = false;
				m_sp.a.a.ForSBCSData = false;
				m_sp.a.a.ForBitData = false;
				if (value == null) 
					value=VSDataType.CHAR_NO_SUBTYPE;                    
				
				if (value.Equals(VSDataType.CHAR_NO_SUBTYPE))
					m_sp.a.a.NoCharSubType = true;					
				else if (value.Equals(VSDataType.CHAR_FOR_BIT_DATA)) 
					m_sp.a.a.ForBitData = true;
				else if (value.Equals(VSDataType.CHAR_FOR_SBCS_DATA)) 
					m_sp.a.a.ForSBCSData = true;
				else if (value.Equals(VSDataType.CHAR_FOR_MIXED_DATA)) 
					m_sp.a.a.ForMixedData = true; 
				else
					m_sp.a.a.NoCharSubType = true;
			}
		}

		/// <summary>
		/// Loaded once, when the type is first used, and shared by all instances.
		/// </summary>
		private static string[] charSubTypes = new string[] { CNLS.loadString("CHAR_NO_SUBTYPE"), CNLS.loadString("CHAR_FOR_MIXED_DATA"), 
													CNLS.loadString("CHAR_FOR_SBCS_DATA"), CNLS.loadString("CHAR_FOR_BIT_DATA") };

		private static string[] encodingSchemas = new string[] { VSDataType.ENCODING_DEFAULT, VSDataType.ENCODING_EBCDIC, VSDataType.ENCODING_ASCII };

		protected override object CheckWithTheSubClass(string whichProp)
		{
			// Both tests compare against localized display names, not property names; any other
			// property gets null.
			if(whichProp.Equals(CNLS.loadString("UDFPARAM_CHAR_SUBTYPE")))
			{return charSubTypes;}
			if(whichProp.Equals(CNLS.loadString("UDFPARAM_ENCODING_SCHEMA")))
			{return encodingSchemas;}
			return null;
		}

		protected override void AddSubClassPropertyCommands()
		{
			// The strings match the property names declared in this class.
			base.PropertyCommands.Add(new PropertyCommand("SubCharDtpe", true, false));
			base.PropertyCommands.Add(new PropertyCommand("EncodingSchema", true, false));
		}

		[TypeConverter(typeof(PropertyList)),
		DisplayName("UDFPARAM_ENCODING_SCHEMA"),
		Description("UDFPARAM_ENCODING_SCHEMA_DESC"),
		Category("UDFPARAM_WGT_GENERAL")]
		public string EncodingSchema
		{
			get
			{
				// As with the subtype, the default flag is checked first, then EBCDIC and ASCII;
				// when no flag is set, the default is reported.
				if(m_sp.a.a.DefaultSchema)
					return VSDataType.ENCODING_DEFAULT;
				else if(m_sp.a.a.EBCDICSchema)
					return VSDataType.ENCODING_EBCDIC;
				else if(m_sp.a.a.ASCIISchema)
					return VSDataType.ENCODING_ASCII;
				else
					return VSDataType.ENCODING_DEFAULT;
			}
			set
			{
				// Null and unrecognized values both select the default encoding, and only the
				// matched flag is set.
				m_sp.a.a.DefaultSchema = false;
				m_sp.a.a.EBCDICSchema = false;
				m_sp.a.a.ASCIISchema = false;
				if (value == null) 
					value=VSDataType.ENCODING_DEFAULT.ToString();                    
				
				if (value.Equals(VSDataType.ENCODING_DEFAULT))
					m_sp.a.a.DefaultSchema = true;					
				else if (value.Equals(VSDataType.ENCODING_EBCDIC)) 
					m_sp.a.a.EBCDICSchema = true;
				else if (value.Equals(VSDataType.ENCODING_ASCII)) 
					m_sp.a.a.ASCIISchema = true;
				else
					m_sp.a.a.DefaultSchema = true;
			}
		}
	}
}
